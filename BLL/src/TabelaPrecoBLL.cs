/*
 * Business rules for price tables (TabelaPreco): validation, saving, deletion, lookups and
 * filtered listings, each built on a fresh TabelaPrecoDAL whose where text and parameter list are
 * assembled per call. A row whose Status equals Status.all.toInt() is treated as removed: lookups
 * and most listings exclude it, and del sets it when the bridge is on instead of deleting. save
 * runs isValid and then chooses insert or update through valExists. The transactional entry points
 * saveTransaction and del wrap their work in DbHelper.get transactions, rolling back and
 * rethrowing on any exception. The session values in Login.get decide default cost tables, the
 * bridge soft delete and whether DataAlteracao is stamped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entity;
using DAL;
using Util.Extensions;
using DALCore.Databases.SqlRecords;
using Util.Exceptions;
using DAL.Repositorys;
using System.Data;
using System.Data.SqlClient;
using static Util.Enumerators.Registro;
using DALCore.Databases;

namespace BLL
{
    /// <summary>
    /// Stateless: every method is static and builds its own DAL instance, so no query state leaks
    /// between calls.
    /// </summary>
    public class TabelaPrecoBLL
    {
        public static void isValid(TabelaPreco obj)
        {
            if (string.IsNullOrWhiteSpace(obj.Nome)) throw new ExceptionFP("Nome é obrigatório");
            // The name check is skipped for rows carrying the removed marker, so the soft delete
            // in del can save a row even if its name now clashes with another table.
            if (!obj.Status.Equals(Status.all.toInt()) && validNomeExiste(obj)) throw new ExceptionFP("Nome já existe, escolha um nome diferente");
            if (obj.CustoMedio && !obj.Custo) throw new ExceptionFP("A tabela de custo médio não está marcada como custo.");
            // Only an inactivation is blocked here; an active default average cost table passes.
            if (obj.CustoMedio && obj.Inativo && obj.Ide.Equals(Login.get.TabelaPrecoCustoMedioPadrao__Ide)) throw new ExceptionFP("Não é possível inativar. Está configurada como tabela de custo médio padrão da filial.");
        }

        public static bool valExists(TabelaPreco obj)
        {
            var db = new TabelaPrecoDAL();
            // The filter matches on Ide alone, so a row carrying the removed marker still counts
            // as existing and is updated rather than inserted again.
            db.where = SqlFilter.equal(() => db.tbl.Ide) ?? "";
            db.param = new List<SqlParameter>()
            {
                db.p(() => db.tbl.Ide, obj.Ide),
            };

            return db.exists();
        }

        /// <summary>
        /// Checks run in a fixed order and the first match throws, so the message names only the
        /// first reference found among products, movements, the configured cost default, the branch
        /// average cost default and the iFood default.
        /// </summary>
        static void validDelete(Guid tabelaIde)
        {
            if (ProdutoPrecoBLL.valExistsByTabela(tabelaIde)) throw new ExceptionFP("Não é possível excluir esta tabela. Ela está relacionada a um ou mais produtos.");
            if (Movimento_ProdutoBLL.valExisteMovProdutoByTabelaPreco(tabelaIde)) throw new ExceptionFP("Não é possível excluir esta tabela. Ela está relacionada a um ou mais movimentos.");
            if (ConfiguracaoBLL.IsTabelaPadrao(tabelaIde)) throw new ExceptionFP("Não é possível excluir esta tabela. Ela está configurada como tabela de custo padrão.");
            if (tabelaIde.Equals(Login.get.TabelaPrecoCustoMedioPadrao__Ide)) throw new ExceptionFP("Não é possível excluir esta tabela. Ela está configurada como tabela de custo médio padrão da filial.");
            if (Configs.Bridge_ConfigBLL.isTabelaPadraoIfood(tabelaIde)) throw new ExceptionFP("Não é possível excluir esta tabela. Ela está configurada como tabela de custo padrão no iFood.");
        }

        public static bool validNomeExiste(TabelaPreco obj)
        {
            var db = new TabelaPrecoDAL();
            // Matches another table (different Ide) with the same name that is not marked removed,
            // so saving a table under its own current name passes.
            db.where = SqlFilter.notEqual(() => db.tbl.Ide) + " AND " + SqlFilter.notEqual(() => db.tbl.Status) + " AND " + SqlFilter.equal(() => db.tbl.Nome);
            db.param = new List<SqlParameter>()
            {
                db.p(() => db.tbl.Ide, obj.Ide),
                db.p(() => db.tbl.Status, Status.all.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, obj.Nome.ToString()),
            };

            return db.exists();
        }

        public static void save(TabelaPreco obj)
        {
            // A new Guid makes valExists return false below, so the object is inserted.
            if (obj.Ide.Equals(Guid.Empty))
                obj.Ide = Guid.NewGuid();

            isValid(obj);
            // DataAlteracao is the column listAllBridge filters on; during a bridge sync the value
            // already carried by obj is stored unchanged.
            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = DateTime.Now;
            var db = new TabelaPrecoDAL();
            if (valExists(obj))
                db.update(obj);
            else
                db.insert(obj);
        }

        public static void saveTransaction(TabelaPreco obj)
        {
            try
            {
                // The permission check, log entry and save all run after the transaction begins;
                // any exception rolls all of it back and is rethrown.
                DbHelper.get.BeginTransaction();
                CommonBLL.valPermissao(Tela.Tabela_Preco, Tipo.Gravar);
                LogBLL.save(Tipo.Gravar, Tela.Tabela_Preco.logGravou(obj.Nome), Tela.Tabela_Preco);
                save(obj);
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        public static void del(Guid ide)
        {
            try
            {
                var db = new TabelaPrecoDAL();
                // Reference checks and the delete permission run before BeginTransaction, but
                // inside the try, so a failure there also reaches the Rollback call.
                validDelete(ide);
                CommonBLL.valPermissao(Tela.Tabela_Preco, Tipo.Apagar);

                DbHelper.get.BeginTransaction();
                LogBLL.save(Tipo.Apagar, Tela.Tabela_Preco.logApagou(ide.ToString()), Tela.Tabela_Preco);
                // With the bridge off the row is physically deleted; with it on, the row is kept
                // and marked removed so it still appears in listAllBridge.
                if (!Login.get.BridgeOn)
                {
                    db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
                    db.param = new List<SqlParameter>()
                {
                    db.p(() => db.tbl.Ide, ide),
                };
                    db.del();
                }
                else
                {
                    // get excludes rows already marked removed; the marked row then goes through
                    // save, which stamps DataAlteracao unless a bridge sync is running.
                    var tblPreco = get(ide);
                    tblPreco.Status = Status.all.toInt();
                    save(tblPreco);
                }
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Deletes every row through the DAL with no reference checks, permission check, log entry
        /// or transaction of its own.
        /// </summary>
        public static void delAll()
        {
            var db = new TabelaPrecoDAL();
            db.delAll();
        }

        public static void del(string nomeTabela)
        {
            // Resolves the name through get(string) and then follows the same checks and branches
            // as del(Guid).
            del(get(nomeTabela).Ide);
        }

        public static TabelaPreco get(Guid ide)
        {
            TabelaPrecoDAL db = new TabelaPrecoDAL();

            // Both conditions are required, so a table marked removed is not returned even when
            // its Ide matches.
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                db.p(() => db.tbl.Ide, ide),
                db.p(() => db.tbl.Status, Status.all.toInt()),
            };
            return db.get();
        }

        public static TabelaPreco getByIdMercos(int id)
        {
            var db = new TabelaPrecoDAL();

            // Unlike get, there is no Status filter, so a row marked removed can be returned for
            // its IdMercos.
            db.where = "(" + SqlFilter.equal(() => db.tbl.IdMercos) + ")";
            db.param = new List<SqlParameter>()
            {
                db.p(() => db.tbl.IdMercos, id),
            };
            return db.get();
        }

        public static TabelaPreco getTabela_Padrao_Custo()
        {

            // Reads the default cost table Ide from the price table configuration and loads it
            // through get(Guid), so a removed default is not returned.
            return get(BLL.Configs.Tabela_Preco_ConfigBLL.get().Tabela_Padrao_Custo);
        }

        public static TabelaPreco get(String nome)
        {
            TabelaPrecoDAL db = new TabelaPrecoDAL();

            // Name and marker filters combine; the name comparison uses SqlFilter.upperEqual
            // rather than a plain equal.
            db.where = "(" + SqlFilter.upperEqual(() => db.tbl.Nome) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                db.p(() => db.tbl.Nome, nome),
                db.p(() => db.tbl.Status, Status.all.toInt()),
            };
            return db.get();
        }

        /// <summary>
        /// Valida se o guid Ide de uma tabela está vazio.
        /// Caso esteja, lança exeção, caso contrário, retorna a tabela.
        /// </summary>
        /// <param name="ide">Guid da tabela</param>
        /// <returns>Retorna a tabela</returns>
        public static TabelaPreco getAndValidTabelaPadrao(Guid ide)
        {

            var tblPreco = get(ide);
            if (tblPreco.Ide.isEmpty())
                throw new ExceptionFP("Não foi possível identificar a tabela de preço selecionada.");

            return tblPreco;
        }

        public static List<TabelaPreco> list(string search_criteria, string order_by = "", int skip = 0, int take = 0)
        {

            TabelaPrecoDAL db = new TabelaPrecoDAL();
            db.skip = skip;
            db.take = take;
            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            // An empty order_by falls back to ascending by Nome; a non-empty one is used as given.
            db.orderby = string.IsNullOrEmpty(order_by) ? SqlOrderBy.ascending(() => db.tbl.Nome) ?? "" : order_by;

            db.param = new List<SqlParameter>()
            {
                db.p(()=>db.tbl.Status, Status.all.toInt()),
            };

            if (!string.IsNullOrEmpty(search_criteria))
            {
                // A leading asterisk switches to multi-term search: "*ab*cd" becomes the list
                // ["AB", "CD"] passed to likeAll; any other text is a prefix match, so "Var" is
                // bound as "Var%".
                if (search_criteria.Substring(0, 1).Equals("*"))
                {
                    var params_search = search_criteria.ToUpper().Substring(1).Split('*').ToList();
                    db.where += " AND " + SqlFilter.likeAll(() => db.tbl.Nome, params_search, true);
                }
                else
                {
                    db.where += " AND " + SqlFilter.like(() => db.tbl.Nome);
                    db.param.Add(db.p(() => db.tbl.Nome, search_criteria + "%"));
                }
            }

            // skip and take set above are handed to the DAL for paging along with the ordering.
            return db.listOrderByPagination();
        }

        public static List<TabelaPreco> listAll(bool mostrarCusto, bool listarInativos = false, bool mostrarCustoMedio = true)
        {
            TabelaPrecoDAL db = new TabelaPrecoDAL();
            db.where = SqlFilter.notEqual(() => db.tbl.Status) ?? "";

            db.param = new List<SqlParameter>()
            {
                db.p(()=>db.tbl.Status, Status.all.toInt()),
            };

            // A false flag adds an equality to false, hiding cost tables; a true flag adds no
            // filter, so both kinds are listed.
            if (!mostrarCusto)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Custo);
                db.param.Add(db.p(() => db.tbl.Custo, mostrarCusto));
            }

            //AJUSTANDO A BUSCA PARA APARECER/NÃO APARECER A TABELA DE CUSTO MÉDIO
            if (!mostrarCustoMedio)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.CustoMedio);
                db.param.Add(db.p(() => db.tbl.CustoMedio, mostrarCustoMedio));
            }

            // Inactive tables are hidden by excluding Inativo = true unless listarInativos is set.
            if (!listarInativos)
            {
                db.where += " AND " + SqlFilter.notEqual(() => db.tbl.Inativo);
                db.param.Add(db.p(() => db.tbl.Inativo, true));
            }

            return db.list();
        }

        public static List<TabelaPreco> listAll(TabelaPreco.TipoTabela tipoTabela)
        {
            TabelaPrecoDAL db = new TabelaPrecoDAL();

            db.where = SqlFilter.notEqual(() => db.tbl.Status) + @" AND 
                          " + SqlFilter.notEqual(() => db.tbl.Inativo);

            db.param = new List<SqlParameter>()
            {
                db.p(()=>db.tbl.Status, Status.all.toInt()),
                db.p(()=>db.tbl.Inativo, true),
            };

            // Venda adds no Custo filter and lists every active table; Custo filters to cost
            // tables, and any other value filters to Custo = false.
            if (!tipoTabela.Equals(TabelaPreco.TipoTabela.Venda))
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Custo);
                db.param.Add(db.p(() => db.tbl.Custo, tipoTabela.Equals(TabelaPreco.TipoTabela.Custo)));
            }

            return db.list();
        }

        public static List<TabelaPreco> listWithCusto()
        {
            TabelaPrecoDAL db = new TabelaPrecoDAL();

            // The suffixes custoFalse, ideCusto and ideCustoMedio give distinct parameter names,
            // so the same column can be bound more than once in one query.
            db.where = $@" {SqlFilter.notEqual(() => db.tbl.Ide)} 
                       AND {SqlFilter.equal(() => db.tbl.Custo, "custoFalse")} 
                       AND {SqlFilter.equal(() => db.tbl.Inativo)} ";

            db.param = new List<SqlParameter>()
            {
                db.p(()=>db.tbl.Ide,Guid.Empty),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Custo, "custoFalse"), SqlDbType.Bit, false),
                db.p(()=>db.tbl.Inativo, false),
            };
            if (Login.get.TabelaPrecoCustoPadrao__Ide.isNotEmpty())
            {
                // SQL binds AND before OR, so the session's default cost table is returned even if
                // it is a cost table or inactive; the same holds for the average cost default
                // below. This listing has no Status filter.
                db.where += " OR (" + SqlFilter.equal(() => db.tbl.Ide, "ideCusto") + ") ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide, "ideCusto"), SqlDbType.UniqueIdentifier, Login.get.TabelaPrecoCustoPadrao__Ide));
            }

            if (Login.get.TabelaPrecoCustoMedioPadrao__Ide.isNotEmpty())
            {
                db.where += " OR (" + SqlFilter.equal(() => db.tbl.Ide, "ideCustoMedio") + ") ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide, "ideCustoMedio"), SqlDbType.UniqueIdentifier, Login.get.TabelaPrecoCustoMedioPadrao__Ide));
            }

            db.orderby = SqlOrderBy.ascending(() => db.tbl.Nome) ?? "";
            return db.listOrderBy();
        }

        /// <summary>
        /// Este metodo lista as tabelas de custo, filtrando pela marcação de custo médio
        /// </summary>
        public static List<TabelaPreco> listCustosAndCustoMedio(bool listarInativos = false, bool filterCustoMedio = false)
        {
            TabelaPrecoDAL db = new TabelaPrecoDAL();
            // Custo is fixed to true and CustoMedio must equal filterCustoMedio, so the default
            // call returns only cost tables not marked as average cost.
            db.where = SqlFilter.equal(() => db.tbl.Custo) + @" AND 
                          " + SqlFilter.equal(() => db.tbl.CustoMedio) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.Status);

            db.param = new List<SqlParameter>()
            {
                db.p(()=>db.tbl.Custo, true),
                db.p(()=>db.tbl.CustoMedio, filterCustoMedio),
                db.p(()=>db.tbl.Status, Status.all.toInt()),
            };

            if (!listarInativos)
            {
                db.where += " AND " + SqlFilter.notEqual(() => db.tbl.Inativo);
                db.param.Add(db.p(() => db.tbl.Inativo, true));
            }

            return db.list();
        }

        /// <summary>
        /// Este metodo lista todas as tabelas de custo
        /// </summary>
        public static List<TabelaPreco> listCustos(bool listarInativos = false)
        {
            TabelaPrecoDAL db = new TabelaPrecoDAL();
            // No CustoMedio condition here, so plain cost tables and average cost tables are both
            // returned.
            db.where = SqlFilter.equal(() => db.tbl.Custo) + @" AND 
                          " + SqlFilter.notEqual(() => db.tbl.Status);

            db.param = new List<SqlParameter>()
            {
                db.p(()=>db.tbl.Custo, true),
                db.p(()=>db.tbl.Status, Status.all.toInt()),
            };

            if (!listarInativos)
            {
                db.where += " AND " + SqlFilter.notEqual(() => db.tbl.Inativo);
                db.param.Add(db.p(() => db.tbl.Inativo, true));
            }

            return db.list();
        }

        public static List<TabelaPreco> listAllBridge()
        {
            var db = new TabelaPrecoDAL();
            // Selects rows whose DataAlteracao lies between the start and end of
            // BridgeBLL.DateRangeToSync; with no Status filter, rows marked removed by del are
            // included.
            db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao, "IN", "FN") + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate),
            };
            return db.list();
        }

        public static bool valTabelaPrecoVendaUnico()
        {
            TabelaPrecoDAL db = new TabelaPrecoDAL();
            db.where = SqlFilter.equal(() => db.tbl.Custo) + @" AND
                          " + SqlFilter.equal(() => db.tbl.Inativo) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.Status);

            db.param = new List<SqlParameter>()
            {
                db.p(()=>db.tbl.Custo, false),
                db.p(()=>db.tbl.Inativo, false),
                db.p(()=>db.tbl.Status, Status.all.toInt()),
            };
            // True only when exactly one active, non-cost, not-removed table exists; zero or two
            // or more give false.
            return db.count().Equals(1);
        }

        #region Metodo Antigo

        [Obsolete("Método substituido pelo get, que foi migrado para a nova camada. Este está mantido pq trabalha com o Unit of Work")]
        public static TabelaPreco old_Get(Guid ide, UnitOfWork unitOfWork)
        {
            // With no unit of work the repository is queried directly, otherwise through the unit
            // of work's Context; a missing row yields a new empty TabelaPreco instead of null.
            var repository = new Tabela_PrecoRepository();
            return unitOfWork == null ?
                repository.First(i => i.Ide.Equals(ide)) ?? new TabelaPreco() :
                repository.First(i => i.Ide.Equals(ide), unitOfWork.Context) ?? new TabelaPreco();
        }

        #endregion
    }
}
