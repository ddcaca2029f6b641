/*
 * Business rules for delivery areas: each is a UF, Cidade and Bairro triple with a delivery fee
 * (Valor). Every query builds an AreaEntregaDAL, sets its where, order and parameter fields, then
 * calls one fetch or write method. Reads filter out rows whose Status equals the Excluido code, so
 * soft-deleted areas stay hidden. Write operations that span several rows run inside a transaction
 * opened on the shared DbHelper.get and are rolled back on any exception. Login.get flags decide
 * whether permissions are checked, logs are written, the change date is stamped, and whether a
 * delete is physical or only sets Status.
 */
using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Configs;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace BLL
{
    public class AreaEntregaBLL
    {
        #region VALIDATION

        /// <summary>
        /// Requires UF, Cidade and Bairro to be non-empty, checked in that order, so only the first
        /// missing field is reported to the caller.
        /// </summary>
        private static void isValid(AreaEntrega obj)
        {
            try
            {
                //REGRAS GERAIS
                if (obj.UF.isEmpty()) throw new ExceptionFP("Selecione a UF");
                if (obj.Cidade.isEmpty()) throw new ExceptionFP("Selecione a cidade");
                if (obj.Bairro.isEmpty()) throw new ExceptionFP("Selecione o bairro");
            }
            catch (Exception)
            {
                throw;
            }
        }
        public static void isValidDelete(System.Guid pk)
        {

        }

        #endregion

        #region VAL DELES
        /// <summary>
        /// Tests only by primary key (Ide), not by address, so save uses it to choose between
        /// insert and update.
        /// </summary>
        public static bool valNotExists(AreaEntrega obj)
        {
            AreaEntregaDAL db = new AreaEntregaDAL();

            db.where = $"({SqlFilter.equal(() => db.tbl.Ide, null, null, false)})";

            db.param = new System.Collections.Generic.List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide),System.Data.SqlDbType.UniqueIdentifier,obj.Ide)
            };

            return db.notExists();
        }
        #endregion

        #region CRUD

        /// <summary>
        /// Does not open a transaction or check permissions; saveTransaction and saveList wrap it
        /// with those steps.
        /// </summary>
        public static void save(AreaEntrega obj)
        {
            //
            AreaEntregaDAL db = new AreaEntregaDAL();

            //valida
            isValid(obj);

            // The key is assigned before valNotExists runs, so a new object is looked up by its
            // fresh Guid, is not found, and is inserted.
            if (obj.Ide.isEmpty())
                obj.Ide = System.Guid.NewGuid();

            //PREENCHE DATA DE ALTERAÇÃO
            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = System.DateTime.Now;

            // A supplied Ide that is not in the table is still inserted, keeping the caller's key
            // rather than generating one.
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }
        public static void saveTransaction(AreaEntrega obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                // When IsSyncBridge is set, the permission check and the log entry are both
                // skipped, and save also leaves DataAlteracao as it arrived.
                if (!Login.get.IsSyncBridge)
                {
                    CommonBLL.valPermissao(Tela.AreaEntrega, Tipo.Gravar);
                    LogBLL.save(Tipo.Gravar, Tela.AreaEntrega.logGravou(obj.Ide.ToString()), Tela.AreaEntrega);
                }

                save(obj);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// The whole list is saved in one transaction, so one invalid item rolls back every item
        /// before it; the permission check runs once, while a log entry is written per item.
        /// </summary>
        public static void saveList(List<AreaEntrega> lo)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                if (!Login.get.IsSyncBridge)
                    CommonBLL.valPermissao(Tela.AreaEntrega, Tipo.Gravar);

                foreach (var i in lo)
                {
                    save(i);

                    if (!Login.get.IsSyncBridge)
                        LogBLL.save(Tipo.Gravar, Tela.AreaEntrega.logGravou(i.Ide.ToString()), Tela.AreaEntrega);
                }

                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Returns only non-deleted rows; a soft-deleted key is filtered out by the Status
        /// condition.
        /// </summary>
        public static AreaEntrega get(System.Guid pk)
        {
            AreaEntregaDAL db = new AreaEntregaDAL();

            db.where = $@"({SqlFilter.equal(() => db.tbl.Ide, null, null, false)}) 
                        AND ({SqlFilter.notEqual(() => db.tbl.Status)})";

            db.param = new System.Collections.Generic.List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide),System.Data.SqlDbType.UniqueIdentifier,pk),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status),System.Data.SqlDbType.Int,Registro.Status.Excluido.toInt())
            };

            return db.get();
        }

        /// <summary>
        /// The address comes from the movement's main-or-delivery address, and it must match UF,
        /// Cidade and Bairro with SQL equality plus a non-deleted Status.
        /// </summary>
        public static decimal getValorByEndereco(Movimento movimento)
        {
            AreaEntregaDAL db = new AreaEntregaDAL();

            db.where = $@"({SqlFilter.equal(() => db.tbl.UF)}) AND
                            ({SqlFilter.equal(() => db.tbl.Cidade)}) AND
                            ({SqlFilter.equal(() => db.tbl.Bairro)}) AND
                            ({SqlFilter.notEqual(() => db.tbl.Status)})";

            db.param = new System.Collections.Generic.List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.UF),System.Data.SqlDbType.VarChar,movimento.getEnderecoPrincipalOrEntrega.Uf),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cidade),System.Data.SqlDbType.VarChar,movimento.getEnderecoPrincipalOrEntrega.Cidade),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Bairro),System.Data.SqlDbType.VarChar,movimento.getEnderecoPrincipalOrEntrega.Bairro),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status),System.Data.SqlDbType.Int,Registro.Status.Excluido.toInt())
            };

            return db.get().Valor;
        }

        /// <summary>
        /// Lists neighbourhoods found on customer records that have no delivery area yet, so they
        /// can be offered for registration.
        /// </summary>
        public static List<AreaEntrega> listBairrosNaoRelacionados()
        {
            AreaEntregaDAL areaEntregaDAL = new AreaEntregaDAL();

            Cli_ForDAL db = new Cli_ForDAL();

            // The select, where and group-by fields are set on the customer DAL before
            // listBairrosFromClientes runs, which groups the rows by UF, Cidade and Bairro.
            db.select = $@"{SqlField.get(()=> db.tbl.UF)}, 
                            {SqlField.get(()=> db.tbl.Cidade)},
                            {SqlField.get(()=> db.tbl.Bairro)}";

            db.where = SqlFilter.notEqual(() => db.tbl.Bairro);

            db.param = new System.Collections.Generic.List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Bairro),System.Data.SqlDbType.VarChar,string.Empty)
            };

            db.groupby = $@"{SqlField.tableAndField(()=> db.tbl.UF)}, 
                            {SqlField.tableAndField(()=> db.tbl.Cidade)}, 
                            {SqlField.tableAndField(()=> db.tbl.Bairro)}";

            //LISTA DE BAIRROS JÁ INSERIDOS
            List<AreaEntrega> bairrosAdd = list();

            // The comparison with existing areas is done in memory rather than in SQL.
            List<AreaEntrega> bairrosSistema = db.listBairrosFromClientes();

            // A match needs all three fields equal once accents are removed and case is ignored,
            // so a customer's "São Paulo"/"centro" is dropped when an area for "Sao
            // Paulo"/"Centro" exists.
            bairrosSistema.RemoveAll(i => bairrosAdd.Any(j => i.UF.removeAccents().Equals(j.UF.removeAccents(), StringComparison.InvariantCultureIgnoreCase) &&
                                                              i.Cidade.removeAccents().Equals(j.Cidade.removeAccents(), StringComparison.InvariantCultureIgnoreCase) &&
                                                              i.Bairro.removeAccents().Equals(j.Bairro.removeAccents(), StringComparison.InvariantCultureIgnoreCase)));

            return bairrosSistema;
        }

        /// <summary>
        /// Groups by Valor, so each distinct fee appears once in ascending order, with only Valor
        /// filled in on each item.
        /// </summary>
        public static List<AreaEntrega> listAllAreasValor(int skip = 0, int take = 0)
        {
            AreaEntregaDAL db = new AreaEntregaDAL();

            db.select = $@"{SqlField.get(() => db.tbl.Valor)}";

            db.where = $@"({SqlFilter.notEqual(() => db.tbl.Status)})";

            db.groupby = $@"{SqlField.tableAndField(() => db.tbl.Valor)}";

            db.orderby = $@"{SqlField.tableAndField(() => db.tbl.Valor)}";

            db.param = new System.Collections.Generic.List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status),System.Data.SqlDbType.Int,Registro.Status.Excluido.toInt())
            };

            //PAGINAÇÃO
            db.skip = skip;
            db.take = take;

            return db.listAllAreasValor();
        }

        /// <summary>
        /// Sorted by UF, then Cidade, then Bairro; skip and take are passed through to the DAL's
        /// paging.
        /// </summary>
        public static List<AreaEntrega> list(int skip = 0, int take = 0)
        {
            AreaEntregaDAL db = new AreaEntregaDAL();

            db.where = $@"({SqlFilter.notEqual(() => db.tbl.Status)})";

            db.orderby = $@"{SqlOrderBy.ascending(()=> db.tbl.UF)},
                            {SqlOrderBy.ascending(()=> db.tbl.Cidade)},
                            {SqlOrderBy.ascending(()=> db.tbl.Bairro)}";

            db.param = new System.Collections.Generic.List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status),System.Data.SqlDbType.Int,Registro.Status.Excluido.toInt())
            };

            //PAGINAÇÃO
            db.skip = skip;
            db.take = take;

            return db.listOrderByPagination();
        }


        /// <summary>
        /// Exact decimal match on Valor among non-deleted rows, with the same address ordering as
        /// list.
        /// </summary>
        public static List<AreaEntrega> listByValor(decimal valor)
        {
            AreaEntregaDAL db = new AreaEntregaDAL();

            db.where = $@"({SqlFilter.equal(() => db.tbl.Valor, null, null, false)}) AND 
                            {SqlFilter.notEqual(() => db.tbl.Status)}";

            db.param = new System.Collections.Generic.List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Valor),System.Data.SqlDbType.Decimal,valor),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status),System.Data.SqlDbType.Int,Registro.Status.Excluido.toInt())
            };

            db.orderby = $@"{SqlOrderBy.ascending(()=> db.tbl.UF)},
                            {SqlOrderBy.ascending(()=> db.tbl.Cidade)},
                            {SqlOrderBy.ascending(()=> db.tbl.Bairro)}";

            return db.listOrderBy();
        }

        /// <summary>
        /// Every area with this fee is removed in one transaction, and each removal goes through
        /// del, so a permission failure or a failed row undoes them all.
        /// </summary>
        public static void delAreasByValor(decimal valor)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                var listaor = listByValor(valor);

                foreach (var i in listaor)
                    del(i.Ide);

                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Calls the DAL bulk delete directly, with no permission check, no log entry, no
        /// transaction and no Status filter.
        /// </summary>
        public static void delAll()
        {
            var dal = new AreaEntregaDAL();
            dal.delAll();
        }

        public static void delTransaction(System.Guid pk)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                del(pk);

                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Holds no transaction of its own, so it relies on delTransaction or delAreasByValor for
        /// rollback.
        /// </summary>
        public static void del(System.Guid pk)
        {
            try
            {
                isValidDelete(pk);

                //VALIDA PERMISSÃO DO USUÁRIO
                CommonBLL.valPermissao(Tela.AreaEntrega, Tipo.Apagar);

                //SALVA LOG DE EXCLUSÃO
                LogBLL.save(Tipo.Apagar, Tela.AreaEntrega.logApagou(pk.ToString()), Tela.AreaEntrega);

                // Without the bridge the row is physically removed; with the bridge on, the row is
                // kept and marked Excluido so the deletion can be carried over as an update.
                if (!Login.get.BridgeOn)
                {
                    //DELETA NO BANCO DE DADOS
                    AreaEntregaDAL db = new AreaEntregaDAL();

                    db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.Ide)})";

                    db.param = new System.Collections.Generic.List<SqlParameter>
                    {
                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide),System.Data.SqlDbType.UniqueIdentifier,pk)
                    };

                    db.del();
                }
                else
                {
                    // get filters out rows already marked Excluido, so this branch needs a row
                    // that is still active.
                    AreaEntrega obj = get(pk);

                    obj.Status = Registro.Status.Excluido.toInt();

                    // save stamps DataAlteracao again here (unless IsSyncBridge), and since the
                    // Ide exists it performs an update.
                    save(obj);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Matches the address with SQL equality among non-deleted rows; unlike
        /// listBairrosNaoRelacionados, it does no accent folding in code.
        /// </summary>
        public static bool isAlreadyAdded(AreaEntrega obj)
        {
            AreaEntregaDAL db = new AreaEntregaDAL();

            db.where = $@"{SqlFilter.equal(() => db.tbl.UF)} AND 
                            {SqlFilter.equal(() => db.tbl.Cidade)} AND
                            {SqlFilter.equal(() => db.tbl.Bairro)} AND
                            {SqlFilter.notEqual(() => db.tbl.Status)}";


            db.param = new System.Collections.Generic.List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.UF),System.Data.SqlDbType.VarChar,obj.UF),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cidade),System.Data.SqlDbType.VarChar,obj.Cidade),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Bairro),System.Data.SqlDbType.VarChar,obj.Bairro),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status),System.Data.SqlDbType.Int,Registro.Status.Excluido.toInt())
            };

            return db.exists();
        }

        /// <summary>
        /// Returns true only when fee-by-area delivery is active (Gourmet or PDV config) and no
        /// non-deleted area matches the address; when that mode is off it returns false, so the
        /// missing-area case never triggers.
        /// </summary>
        public static bool hasNotAnyAreaEntregaByAddress(EnderecoPessoa enderecoPessoa)
        {
            // Either configuration is enough: Gourmet needs Delivery_Ativo with
            // Tipo_Cobranca_Taxa_Entrega set to AREAS_ENTREGAS, and PDV needs AtivarDelivery with
            // TipoCobrancaTaxaEntrega set to the same code.
            bool enableToVerify = (Login.get.Gourmet != null && Login.get.Gourmet.Delivery_Ativo && Login.get.Gourmet.Tipo_Cobranca_Taxa_Entrega == Gourmet_Config.COBRANCA_TAXA_ENTREGA.AREAS_ENTREGAS.toInt()) ||
                                    (Login.get.PDV != null && Login.get.PDV.AtivarDelivery && Login.get.PDV.TipoCobrancaTaxaEntrega == Gourmet_Config.COBRANCA_TAXA_ENTREGA.AREAS_ENTREGAS.toInt());

            if (enableToVerify)
            {

                AreaEntregaDAL db = new AreaEntregaDAL();

                db.where = $@"{SqlFilter.equal(() => db.tbl.UF)} AND 
                            {SqlFilter.equal(() => db.tbl.Cidade)} AND
                            {SqlFilter.equal(() => db.tbl.Bairro)} AND
                            {SqlFilter.notEqual(() => db.tbl.Status)}";


                db.param = new System.Collections.Generic.List<SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.UF),System.Data.SqlDbType.VarChar,enderecoPessoa.Uf),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cidade),System.Data.SqlDbType.VarChar,enderecoPessoa.Cidade),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Bairro),System.Data.SqlDbType.VarChar,enderecoPessoa.Bairro),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status),System.Data.SqlDbType.Int,Registro.Status.Excluido.toInt())
                };

                return db.notExists();
            }
            else
                return false;

        }

        /// <summary>
        /// Acts as an upsert keyed by address: an existing area gets the new fee, and a missing one
        /// is created with it.
        /// </summary>
        public static AreaEntrega createNewAreaEntregaIfNotExists(string uf, string cidade, string bairro,decimal taxa)
        {
            // Loads every non-deleted area with no paging and searches in memory.
            List<AreaEntrega> areasEntregas = list();

            // The match uses ordinal, case- and accent-sensitive Equals, so "centro" does not
            // reuse an area saved as "Centro" and a second row is created.
            AreaEntrega newAreaEntrega = areasEntregas.FirstOrDefault(i => i.UF.Equals(uf) && i.Cidade.Equals(cidade) && i.Bairro.Equals(bairro)) ?? new AreaEntrega();

            // The fields are written even on a found area, so its Ide is kept and save updates
            // that row instead of inserting.
            newAreaEntrega.UF = uf;
            newAreaEntrega.Cidade = cidade;
            newAreaEntrega.Bairro = bairro;
            newAreaEntrega.Valor = taxa;

            save(newAreaEntrega);

            return newAreaEntrega;

        }

        #endregion VAL DELES CRUD

    }
}
