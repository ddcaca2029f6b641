/*
 * Holds the business rules for add-on records (Adicional): validating them, saving them, deleting
 * them and reading them by product, by market classification, as kit parts, for a sync date window
 * and for the iFood export. Each query method creates its own AdicionalDAL, fills its where and
 * param (and select and join for joined reads), then makes one DAL call. How a delete works
 * depends on Login.get.BridgeOn. When it is off, rows are removed physically. When it is on, the
 * records are read again, marked Status Apagado with Ordem 0, and saved back. The transactional
 * wrappers begin a transaction, do the work, write a LogBLL entry and commit; on any exception
 * they roll back and rethrow. Kit editing goes in two steps: arrangeComposicaoKitForGrid groups
 * the kit rows by classification for a grid, and saveAdicionaisForKit turns the edited
 * classifications back into rows and saves or deletes each of them in one transaction.
 */
using DAL;
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Util.Exceptions;
using Util.Extensions;
using static Util.Enumerators.Registro;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Adc = Entity.Adicional;

namespace BLL
{
    /// <summary>
    /// Every member is static and the class keeps no fields, so calls share no state except the
    /// ambient DbHelper transaction and the Login flags they read.
    /// </summary>
    public class AdicionalBLL
    {
        public static void isValid(Adicional obj)
        {

        }

        public static void isValidDelete(Guid pk)
        {

        }

        /// <summary>
        /// Checks a product before it is attached as an add-on, throwing ExceptionFP on the first
        /// rule that fails. The product must have an Ide. On the Adicional_Produto screen it may
        /// not be the product that receives it. The UNICO type, asking for an observation and
        /// asking for a quantity each rule out auto-include.
        /// </summary>
        public static void isValidProdutoParaIncluirNovoAdicional(Produto adicionalSerValidado, Produto produtoQueRecebeAdicional, Tela tela, int tipo, bool autoIncluir, bool solicitarObs, bool solicitarQtde)
        {
            if (adicionalSerValidado.Ide.isEmpty())
                throw new ExceptionFP("Informe um produto");

            // This self-reference check runs only on the Adicional_Produto screen; on other
            // screens the two Ides are not compared.
            if (tela.Equals(Tela.Adicional_Produto) && produtoQueRecebeAdicional.Ide.Equals(adicionalSerValidado.Ide))
                throw new ExceptionFP("Não permite incluir um produto adicional que já foi inserido como produto.");

            // Any one of the three options together with autoIncluir is rejected. For example,
            // tipo UNICO with autoIncluir true throws even when solicitarObs and solicitarQtde are
            // both false; OPCIONAL with neither request passes.
            if (tipo.Equals(Adicional.TIPO_ADICIONAL.UNICO.toInt()) || solicitarObs || solicitarQtde)
                if (autoIncluir)
                    throw new ExceptionFP("Essas opções não são permitidas com o Auto Incluir.");
        }

        /// <summary>
        /// Upsert that takes no screen context: it runs the (screen-free) validation, stamps the
        /// record when not syncing, and then inserts or updates depending on whether the Ide is
        /// already stored.
        /// </summary>
        public static void save(Adicional obj)
        {
            isValid(obj);
            // During a bridge sync the incoming Ide and DataAlteracao are kept as received, so a
            // synced row keeps its key and its change time. Outside a sync, a new Ide is created
            // only when it is empty, and the change time is always set to now.
            if (!Login.get.IsSyncBridge)
            {
                if (obj.Ide.isEmpty()) obj.Ide = Guid.NewGuid();
                obj.DataAlteracao = DateTime.Now;
            }

            AdicionalDAL db = new AdicionalDAL();
            // valNotExists ignores Status, so a record that was soft-deleted earlier is updated in
            // place rather than inserted a second time.
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        /// <summary>
        /// Moves every add-on row that points at product Ide ideAntigo over to ideNovo in one
        /// updateField call, with no status filter. db.field names the column being set and
        /// db.where matches the old value.
        /// </summary>
        public static void updateProdutoIde(Guid ideAntigo, Guid ideNovo)
        {
            AdicionalDAL db = new AdicionalDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide) ?? "";
            db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide, "old")})";
            // Both parameters refer to the same Produto__Ide column; the one for the old value is
            // tagged "old" so that it gets a name of its own, separate from the new-value
            // parameter used in the SET part.
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Produto__Ide), SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Produto__Ide, "old"), SqlDbType.UniqueIdentifier, ideAntigo),
            };
            db.updateField();
        }

        /// <summary>
        /// Returns true when no row with obj.Ide is stored, whatever its Status. save uses this
        /// answer to choose between insert and update.
        /// </summary>
        public static bool valNotExists(Adicional obj)
        {
            AdicionalDAL db = new AdicionalDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide),
            };
            return db.notExists();
        }

        /// <summary>
        /// Deletes a single add-on. With BridgeOn false the row is removed by Ide. Otherwise the
        /// record is soft-deleted so the deletion can travel through the date-windowed sync.
        /// </summary>
        public static void del(Adicional adicional)
        {
            try
            {
                isValidDelete(adicional.Ide);

                if (!Login.get.BridgeOn)
                {
                    AdicionalDAL db = new AdicionalDAL();
                    db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.Ide)})";
                    db.param = new List<SqlParameter>()
                    {
                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, adicional.Ide),
                    };
                    db.del();
                }
                else
                {
                    // get leaves out Apagado rows, so a record that is already soft-deleted, or
                    // missing, comes back without an Ide and is skipped instead of being saved
                    // again.
                    Adc adc = get(adicional.Ide);
                    if (adc.Ide.isNotEmpty())
                    {
                        // Ordem is reset to 0 alongside the Apagado status, the same pair that
                        // recalculeOrdemClassificacoes gives to deleted classifications.
                        adc.Ordem = 0;
                        adc.Status = Status.Apagado.toInt();
                        // The one-argument save stamps DataAlteracao unless IsSyncBridge is set,
                        // which puts the soft delete inside the DataAlteracao window that
                        // countAdicional and listByBridge read.
                        save(adc);
                    }
                }
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Deletes all add-ons of one model for a product inside a single transaction. The
        /// permission check comes first, and the delete and its log entry then commit together; if
        /// any step throws, both are rolled back and the exception is passed on.
        /// </summary>
        public static void delByProdutoTransaction(string codProduto, Adicional.MODELO_ADICIONAL modelo)
        {
            try
            {
                CommonBLL.valPermissao(Tela.Adicional_Produto, Tipo.Apagar);
                DbHelper.get.BeginTransaction();
                delByProduto(codProduto, modelo);
                LogBLL.save(Tipo.Apagar, Tela.Adicional_Produto.logApagou("Deletados adicionais para o produto:" + codProduto), Tela.Adicional_Produto);
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Transactional counterpart of delByClassificacaoMercadologica; it has the same order of
        /// permission check, work, log and commit, with a rollback and rethrow on failure.
        /// </summary>
        public static void delByClassificacaoMercadologicaTransaction(Guid ideClassMercad)
        {
            try
            {
                CommonBLL.valPermissao(Tela.Adicional_C_Mercadologica, Tipo.Apagar);
                DbHelper.get.BeginTransaction();
                delByClassificacaoMercadologica(ideClassMercad);
                // The permission is checked against the market classification screen, and the log is
                // written under the same screen with the classification Ide.
                LogBLL.save(Tipo.Apagar, Tela.Adicional_C_Mercadologica.logApagou($"Ide: {ideClassMercad}"), Tela.Adicional_C_Mercadologica, ideClassMercad);
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Removes the add-ons of one model attached to a product code. It opens no transaction of
        /// its own, so it relies on the caller for atomicity, as delByProdutoTransaction provides.
        /// </summary>
        public static void delByProduto(string codProduto, Adicional.MODELO_ADICIONAL modelo)
        {
            try
            {
                if (!Login.get.BridgeOn)
                {
                    AdicionalDAL db = new AdicionalDAL();
                    // The match is on product code plus model (TipoAdc), so deleting the ADICIONAL
                    // rows of a product leaves its KIT rows in place, and the other way round.
                    db.where = $@"({SqlFilter.equalOnlyField(() => db.tbl.Produto__Codigo)}
                               AND {SqlFilter.equalOnlyField(() => db.tbl.TipoAdc)})";
                    db.param = new List<SqlParameter>()
                    {
                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Codigo), SqlDbType.VarChar, codProduto),
                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.TipoAdc), SqlDbType.Int, modelo),
                    };
                    db.del();
                }
                else
                {
                    // listByProdutoCodigo already leaves out Apagado rows, so only live records
                    // are stamped and saved again on the soft path.
                    List<Adc> lstAdc = listByProdutoCodigo(codProduto, modelo);
                    foreach (Adc adc in lstAdc)
                    {
                        if (adc.Ide.isNotEmpty())
                        {
                            adc.Ordem = 0;
                            adc.Status = Status.Apagado.toInt();
                            save(adc);
                        }
                    }
                }
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Removes the add-ons tied to a market classification. The physical branch matches the
        /// classification Ide whatever the model, while the soft branch goes through
        /// listByClassMercadIde, which returns only non-deleted ADICIONAL-model rows.
        /// </summary>
        public static void delByClassificacaoMercadologica(Guid ideClassMercad)
        {
            try
            {
                if (!Login.get.BridgeOn)
                {
                    AdicionalDAL db = new AdicionalDAL();
                    db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.ClassificacaoMercadologica__Ide)})";
                    db.param = new List<SqlParameter>()
                    {
                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClassificacaoMercadologica__Ide), SqlDbType.UniqueIdentifier, ideClassMercad),
                    };
                    db.del();
                }
                else
                {
                    List<Adc> lstAdc = listByClassMercadIde(ideClassMercad);
                    foreach (Adc adc in lstAdc)
                    {
                        if (adc.Ide.isNotEmpty())
                        {
                            adc.Ordem = 0;
                            adc.Status = Status.Apagado.toInt();
                            save(adc);
                        }
                    }
                }
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Returns true when at least one non-deleted ADICIONAL-model row is attached either to the
        /// product's code or to the product's market classification.
        /// </summary>
        public static bool hasAnyAdicional(Produto produto)
        {
            AdicionalDAL db = new AdicionalDAL();
            // The classification branch also requires the stored Ide to differ from Guid.Empty.
            // For a product code "10" whose classification Ide is empty, that branch can never
            // match, so only rows owned by "10" count; without the guard, every row with an empty
            // classification would match.
            db.where = $@"({SqlFilter.equalOnlyField(() => db.tbl.Produto__Codigo)} OR 
                          ({SqlFilter.notEqualOnlyField(() => db.tbl.ClassificacaoMercadologica__Ide, "Empty")} AND {SqlFilter.equalOnlyField(() => db.tbl.ClassificacaoMercadologica__Ide)})) AND
                          {SqlFilter.equalOnlyField(() => db.tbl.TipoAdc)} AND {SqlFilter.notEqualOnlyField(() => db.tbl.Status)}";


            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Produto__Codigo), SqlDbType.VarChar, produto.Codigo),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.ClassificacaoMercadologica__Ide, "Empty"), SqlDbType.UniqueIdentifier, Guid.Empty),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.ClassificacaoMercadologica__Ide), SqlDbType.UniqueIdentifier, produto.Classificacao_Mercadologica__Ide),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.TipoAdc), SqlDbType.Int, Adc.MODELO_ADICIONAL.ADICIONAL.toInt()),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt()),
            };

            return db.exists();
        }

        /// <summary>
        /// Reads one add-on by primary key, treating Apagado rows as absent.
        /// </summary>
        public static Adicional get(Guid pk)
        {
            AdicionalDAL db = new AdicionalDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Ide)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Ide), SqlDbType.UniqueIdentifier, pk),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt()),
            };
            return db.get();
        }

        /// <summary>
        /// Finds the KIT row that links kit product codProdKit to add-on product codProdAdicional.
        /// Requiring a classification Ide other than Guid.Empty limits the match to rows that sit
        /// under a classification of the kit; deleted rows are skipped.
        /// </summary>
        public static Adc getItemKit(string codProdKit, string codProdAdicional)
        {
            AdicionalDAL db = new AdicionalDAL();
            db.where = $@"({SqlFilter.equal(() => db.tbl.Produto__Codigo)}) AND
                              ({SqlFilter.equal(() => db.tbl.Adicional__Codigo)}) AND 
                              ({SqlFilter.equal(() => db.tbl.TipoAdc)}) AND
                              ({SqlFilter.notEqual(() => db.tbl.ClassificacaoMercadologica__Ide)}) AND 
                              ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Produto__Codigo), SqlDbType.VarChar, codProdKit),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Adicional__Codigo), SqlDbType.VarChar, codProdAdicional),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.TipoAdc), SqlDbType.Int, Adc.MODELO_ADICIONAL.KIT.toInt()),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.ClassificacaoMercadologica__Ide), SqlDbType.UniqueIdentifier, Guid.Empty),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt()),
            };
            return db.get();
        }

        /// <summary>
        /// Reads a kit row of codProdKit under the given classification, ignoring deleted rows;
        /// db.get hands back a single record even if several rows match.
        /// </summary>
        public static Adicional getItemKitByClassMerc(string codProdKit, Guid ideClassMerc)
        {
            AdicionalDAL db = new AdicionalDAL();
            db.where = $@"({SqlFilter.equal(() => db.tbl.Produto__Codigo)}) AND
                              ({SqlFilter.equal(() => db.tbl.TipoAdc)}) AND
                              ({SqlFilter.equal(() => db.tbl.ClassificacaoMercadologica__Ide)}) AND 
                              ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Produto__Codigo), SqlDbType.VarChar, codProdKit),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.TipoAdc), SqlDbType.Int, Adc.MODELO_ADICIONAL.KIT.toInt()),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.ClassificacaoMercadologica__Ide), SqlDbType.UniqueIdentifier, ideClassMerc),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt()),
            };
            return db.get();
        }

        /// <summary>
        /// Turns a typed product code into one of the add-ons offered. The product is looked up
        /// first through ProdutoBLL, and the list is then searched on that product's own Codigo
        /// rather than on the raw input. Both failures raise the same message.
        /// </summary>
        public static Adicional getAndValidAdicional(string codigoProdutoAdicional, List<Adc> adicionais)
        {
            Produto produto = ProdutoBLL.getAllCodigoForMovimento_OnlyProduto(codigoProdutoAdicional);
            if (produto.Codigo.isEmpty())
                throw new ExceptionFP("Não foi possível identificar o adicional selecionado.");

            // The ?? new Adc() turns a miss into an empty record, so the Ide check below raises
            // the friendly message instead of a null reference.
            Adc item = adicionais.FirstOrDefault(i => i.ProdutoAdicional.Codigo.Equals(produto.Codigo)) ?? new Adc();
            if (item.Ide.isEmpty())
                throw new ExceptionFP("Não foi possível identificar o adicional selecionado.");

            return item;
        }

        /// <summary>
        /// Keeps the first item for each distinct classification Ide, in input order. For example,
        /// items under classifications A, B, A, C give [A(first), B, C]. Each item is checked
        /// against the list built so far, so the cost grows with the square of the input size.
        /// </summary>
        public static List<Adc> getClassificacoesDoKit(List<Adc> list)
        {
            List<Adc> listClassMerc = new List<Adc>();
            foreach (Adc item in list)
            {
                if (!listClassMerc.Any(i => i.ClassificacaoMercadologica__Ide.Equals(item.ClassificacaoMercadologica__Ide)))
                    listClassMerc.Add(item);
            }

            return listClassMerc;
        }

        /// <summary>
        /// Loads the KIT rows of a product with the add-on product and the full classification tree
        /// (class, subclass, group, family and the photo of each) in one joined query. Optional
        /// filters narrow it to one classification and drop deleted rows.
        /// </summary>
        public static List<Adc> getByProdutoForKit(string codProduto, Classificacao_Mercadologica classMerc = null, bool filtrarApagados = true)
        {
            int tipoadc = Adc.MODELO_ADICIONAL.KIT.toInt();
            int status = Status.Apagado.toInt();

            AdicionalDAL db = new AdicionalDAL();

            db.select = $@"{db.tbl.allFields()}, 
                           {db.tbl.ProdutoAdicionalDR.allFields()}, 
                           {db.tbl.ClassificacaoMercadologicaDR.allFields()},
                           {db.tbl.ClassificacaoMercadologicaDR.ClasseDR.allFields()}, 
                           {db.tbl.ClassificacaoMercadologicaDR.ClasseDR.FotoDR.allFields()}, 
                           {db.tbl.ClassificacaoMercadologicaDR.SubclasseDR.allFields()}, 
                           {db.tbl.ClassificacaoMercadologicaDR.SubclasseDR.Subclasse_FotoDR.allFields()}, 
                           {db.tbl.ClassificacaoMercadologicaDR.GrupoDR.allFields()}, 
                           {db.tbl.ClassificacaoMercadologicaDR.GrupoDR.Grupo_FotoDR.allFields()},
                           {db.tbl.ClassificacaoMercadologicaDR.FamiliaDR.allFields()}, 
                           {db.tbl.ClassificacaoMercadologicaDR.FamiliaDR.Familia_FotoDR.allFields()}";

            // All these joins are INNER, so a row is dropped when any linked record is missing:
            // the add-on product, the classification, a level of the tree, or the photo of a
            // level.
            db.join = $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoAdicionalDR.TABLE_ALIAS, () => db.tbl.Adicional__Codigo, () => db.tbl.ProdutoAdicionalDR.Codigo, db.tbl.TABLE_ALIAS)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ClassificacaoMercadologicaDR.TABLE_ALIAS, () => db.tbl.ClassificacaoMercadologica__Ide, () => db.tbl.ClassificacaoMercadologicaDR.Ide)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ClassificacaoMercadologicaDR.ClasseDR.TABLE_ALIAS, () => db.tbl.ClassificacaoMercadologicaDR.ClasseId, () => db.tbl.ClassificacaoMercadologicaDR.ClasseDR.Codigo)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ClassificacaoMercadologicaDR.ClasseDR.FotoDR.TABLE_ALIAS, () => db.tbl.ClassificacaoMercadologicaDR.ClasseId, () => db.tbl.ClassificacaoMercadologicaDR.ClasseDR.FotoDR.CodigoClasse)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ClassificacaoMercadologicaDR.SubclasseDR.TABLE_ALIAS, () => db.tbl.ClassificacaoMercadologicaDR.SubclasseId, () => db.tbl.ClassificacaoMercadologicaDR.SubclasseDR.Codigo)}                           
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ClassificacaoMercadologicaDR.SubclasseDR.Subclasse_FotoDR.TABLE_ALIAS, () => db.tbl.ClassificacaoMercadologicaDR.SubclasseId, () => db.tbl.ClassificacaoMercadologicaDR.SubclasseDR.Subclasse_FotoDR.CodigoSubclasse)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ClassificacaoMercadologicaDR.GrupoDR.TABLE_ALIAS, () => db.tbl.ClassificacaoMercadologicaDR.GrupoId, () => db.tbl.ClassificacaoMercadologicaDR.GrupoDR.Codigo)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ClassificacaoMercadologicaDR.GrupoDR.Grupo_FotoDR.TABLE_ALIAS, () => db.tbl.ClassificacaoMercadologicaDR.GrupoId, () => db.tbl.ClassificacaoMercadologicaDR.GrupoDR.Grupo_FotoDR.CodigoGrupo)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ClassificacaoMercadologicaDR.FamiliaDR.TABLE_ALIAS, () => db.tbl.ClassificacaoMercadologicaDR.FamiliaId, () => db.tbl.ClassificacaoMercadologicaDR.FamiliaDR.Codigo)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ClassificacaoMercadologicaDR.FamiliaDR.Familia_FotoDR.TABLE_ALIAS, () => db.tbl.ClassificacaoMercadologicaDR.FamiliaId, () => db.tbl.ClassificacaoMercadologicaDR.FamiliaDR.Familia_FotoDR.CodigoFamilia)}";

            db.where = $@"({SqlFilter.equal(() => db.tbl.Produto__Codigo)} 
                              AND {SqlFilter.equal(() => db.tbl.TipoAdc)})";

            List<Adc> result;

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Produto__Codigo), SqlDbType.VarChar, codProduto),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.TipoAdc), SqlDbType.Int, tipoadc)
            };

            // When a classification is given, both its condition and its parameter are appended;
            // the parameter list is built first so this Add has a list to extend.
            if (classMerc != null)
            {
                db.where += $"AND ({SqlFilter.equal(() => db.tbl.ClassificacaoMercadologica__Ide)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(()=> db.tbl.ClassificacaoMercadologica__Ide), SqlDbType.UniqueIdentifier, classMerc.Ide));
            }

            // With filtrarApagados false, rows are returned whatever their Status, Apagado
            // included.
            if (filtrarApagados)
            {
                db.where += $" AND {SqlFilter.notEqual(() => db.tbl.Status)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, status));
            }

            result = db.listJoin();
            // Photos are fetched in one batched call for all related Ides and then shared out.
            // Each add-on product receives the main photos whose RelacionadoIde equals its own
            // Foto__RelacionadoIde, so there is no query per row.
            List<Foto> fotos = FotoBLL.listFotoPrincipal(result.Where(i => i.ProdutoAdicional.Foto__RelacionadoIde.isNotEmpty()).Select(i => i.ProdutoAdicional.Foto__RelacionadoIde).ToList());
            result.ForEach(i => i.ProdutoAdicional.Fotos = fotos.Where(j => j.RelacionadoIde.Equals(i.ProdutoAdicional.Foto__RelacionadoIde)).ToList());

            return result;
        }

        /// <summary>
        /// Flattens kit rows into a list of wrappers for the gourmet screen. A row can add a
        /// classification header wrapper (tree and photos) and a PRODUTO wrapper for its add-on
        /// product. Header wrappers are added only when showClassMerc or enableVerMais is set. The
        /// result is sorted by Tipo.
        /// </summary>
        public static List<Classificacao_MercadologicaWrapper> fillKitForGourmet(List<Adc> lstAdc, bool showClassMerc = false, bool enableVerMais = false)
        {
            List<Classificacao_MercadologicaWrapper> lstContent = new List<Classificacao_MercadologicaWrapper>();

            Classificacao_MercadologicaWrapper classWrapper;

            foreach (Adc item in lstAdc)
            {
                classWrapper = new Classificacao_MercadologicaWrapper();

                // A row is handled here only if no wrapper with the same add-on product code is
                // listed yet; a repeated product goes to the else-if branch, which does something
                // only when the code is empty.
                if (!lstContent.Any(i => i.Produto.Codigo.Equals(item.ProdutoAdicional.Codigo)))
                {
                    // At most one header per classification Ide, and it is built from the
                    // classification already joined onto the row.
                    if (!lstContent.Any(i => i.ClassificacaoMercadologica.Ide.Equals(item.ClassificacaoMercadologica.Ide)))
                    {
                        classWrapper.Classe = item.ClassificacaoMercadologica.Classe;
                        classWrapper.Classe_Foto = item.ClassificacaoMercadologica.Classe.Classe_Foto;
                        classWrapper.Subclasse = item.ClassificacaoMercadologica.Subclasse;
                        classWrapper.Subclasse_Foto = item.ClassificacaoMercadologica.Subclasse.Subclasse_Foto;
                        classWrapper.Grupo = item.ClassificacaoMercadologica.Grupo;
                        classWrapper.Grupo_Foto = item.ClassificacaoMercadologica.Grupo.Grupo_Foto;
                        classWrapper.Familia = item.ClassificacaoMercadologica.Familia;
                        classWrapper.Familia_Foto = item.ClassificacaoMercadologica.Familia.Familia_Foto;
                        classWrapper.Tipo = item.ClassificacaoMercadologica.getTipo;
                        classWrapper.ClassificacaoMercadologica = item.ClassificacaoMercadologica;

                        // Both operands are bool, so the non-short-circuit | gives the same result
                        // as ||.
                        if (showClassMerc | enableVerMais)
                        {
                            // In "see more" mode, the names of all four levels on this header are
                            // replaced with the fixed "Ver mais..." label.
                            if (enableVerMais)
                                classWrapper.Classe.Nome = classWrapper.Subclasse.Nome = classWrapper.Grupo.Nome = classWrapper.Familia.Nome = "Ver mais...";

                            lstContent.Add(classWrapper);
                        }
                    }

                    // Rows with an empty add-on code carry no product, so they add no PRODUTO
                    // wrapper here.
                    if (item.ProdutoAdicional.Codigo.isNotEmpty())
                    {
                        // A new wrapper is built so the header created above, which may already be
                        // in the list, is not changed. The product entry carries only the class
                        // level of the tree, with its photo.
                        classWrapper = new Classificacao_MercadologicaWrapper();
                        classWrapper.Tipo = Classificacao_Mercadologica.TIPO.PRODUTO;
                        classWrapper.Classe = item.ClassificacaoMercadologica.Classe;
                        classWrapper.Classe_Foto = item.ClassificacaoMercadologica.Classe.Classe_Foto;
                        classWrapper.Produto = item.ProdutoAdicional;
                        classWrapper.Fotos = item.ProdutoAdicional.Fotos;
                        classWrapper.ClassificacaoMercadologica = item.ClassificacaoMercadologica;

                        lstContent.Add(classWrapper);
                    }
                }
                else if (string.IsNullOrEmpty(item.ProdutoAdicional.Codigo) && !lstContent.Any(i => i.ClassificacaoMercadologica.Ide.Equals(item.ClassificacaoMercadologica__Ide)))
                {
                    classWrapper = new Classificacao_MercadologicaWrapper();
                    Classificacao_Mercadologica classMerc = Classificacao_MercadologicaBLL.get(item.ClassificacaoMercadologica__Ide);

                    classWrapper.Tipo = classMerc.getTipo;
                    classWrapper.Classe_Foto = classMerc.Classe.Classe_Foto;
                    classWrapper.Classe = classMerc.Classe;
                    classWrapper.Subclasse = classMerc.Subclasse;
                    classWrapper.Subclasse_Foto = classMerc.Subclasse.Subclasse_Foto;
                    classWrapper.Grupo = classMerc.Grupo;
                    classWrapper.Grupo_Foto = classMerc.Grupo.Grupo_Foto;
                    classWrapper.Familia = classMerc.Familia;
                    classWrapper.Familia_Foto = classMerc.Familia.Familia_Foto;
                    classWrapper.ClassificacaoMercadologica = classMerc;
                    lstContent.Add(classWrapper);
                }
            }

            // OrderBy is stable, so entries with equal Tipo keep the order in which they were
            // added. Normal mode sorts Tipo ascending, and "see more" mode sorts it descending.
            if (!enableVerMais)
                lstContent = lstContent.OrderBy(i => i.Tipo).ToList();
            else
                lstContent = lstContent.OrderByDescending(i => i.Tipo).ToList();
            return lstContent;
        }

        /// <summary>
        /// Counts the rows whose DataAlteracao falls in BridgeBLL.DateRangeToSync, with Apagado
        /// rows included. It uses the same filter as listByBridge, so the count agrees with the
        /// rows that can be paged through.
        /// </summary>
        public static int countAdicional()
        {
            try
            {
                AdicionalDAL db = new AdicionalDAL();
                // SqlFilter.between takes the two bounds as parameters on DataAlteracao tagged
                // "IN" (start) and "FN" (end).
                db.where = $"({SqlFilter.between(() => db.tbl.DataAlteracao)})";
                db.param = new List<SqlParameter>()
                {
                    SqlDbParameter.create(SqlFilter.get(()=> db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                    SqlDbParameter.create(SqlFilter.get(()=> db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate),
                };
                return db.count();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns one page of the rows changed inside the sync window, soft deletes included,
        /// using BridgeBLL.SKIP and TAKE.
        /// </summary>
        public static List<Adc> listByBridge()
        {
            AdicionalDAL db = new AdicionalDAL();
            db.where = $"({SqlFilter.between(() => db.tbl.DataAlteracao)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate),
            };
            // Ordering by Id keeps the page boundaries the same across calls, so successive SKIP
            // values neither repeat nor miss rows while the window stays fixed.
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Id) ?? "";
            db.skip = BridgeBLL.SKIP;
            db.take = BridgeBLL.TAKE;
            return db.listPagination();
        }

        /// <summary>
        /// Screen-dependent validation used by the two-argument save. The product code is required
        /// on Adicional_Produto and ProdutoClonar, and the classification Ide is required on
        /// Adicional_C_Mercadologica; other screens pass with no checks.
        /// </summary>
        public static void isValid(Adicional obj, Tela tela)
        {
            if ((tela.Equals(Tela.Adicional_Produto) || tela.Equals(Tela.ProdutoClonar)) && obj.Produto__Codigo.isEmpty())
                throw new ExceptionFP("Informe o produto.");

            if (tela.Equals(Tela.Adicional_C_Mercadologica) && obj.ClassificacaoMercadologica.Ide.isEmpty())
                throw new ExceptionFP("Não foi possível identificar a classificação mercadológica selecionada");
        }

        /// <summary>
        /// Save entry point for the editing screens. With BridgeOn false, a record already marked
        /// Apagado is deleted physically. With BridgeOn true, it is stored with its Apagado status,
        /// which acts as a soft delete.
        /// </summary>
        public static void save(Adicional obj, Tela tela)
        {
            if ((!Login.get.BridgeOn) && obj.Status.Equals(Status.Apagado.toInt()))
                del(obj);
            else
            {
                // The Ide is created before validation and before the existence check, so a new
                // record is inserted under a fresh key. Unlike the one-argument save, this happens
                // during a bridge sync as well.
                obj.Ide = obj.Ide.genGuidIfEmpty();

                isValid(obj, tela);

                if (!Login.get.IsSyncBridge)
                    obj.DataAlteracao = DateTime.Now;

                AdicionalDAL db = new AdicionalDAL();
                if (valNotExists(obj))
                    db.insert(obj);
                else
                    db.update(obj);
            }
        }

        /// <summary>
        /// Renumbers Ordem in list order, from 1 upwards, over the classifications that are not
        /// deleted; deleted ones get 0. For example, [active, deleted, active] becomes 1, 0, 2.
        /// </summary>
        public static void recalculeOrdemClassificacoes(List<Classificacao_Mercadologica> listClassMerc)
        {
            int ordem = 0;
            listClassMerc.ForEach(i =>
             {
                 i.Ordem = 0;

                 if (i.Status.isNotApagado())
                 {
                     ordem++;
                     i.Ordem = ordem;
                 }
             });
        }

        /// <summary>
        /// Builds the grid model for a kit: one classification per distinct Ide, each with its own
        /// kit rows attached. GroupBy returns groups in the order their key first appears, and the
        /// first instance of each is kept.
        /// </summary>
        public static List<Classificacao_Mercadologica> arrangeComposicaoKitForGrid(List<Adc> composicaoKit)
        {
            List<Classificacao_Mercadologica> listClassMerc = composicaoKit.Select(i => i.ClassificacaoMercadologica)
                                                                           .GroupBy(i => i.Ide)
                                                                           .Select(i => i.FirstOrDefault())
                                                                           .ToList();

            listClassMerc.ForEach(i =>
            {
                i.Adicionais = composicaoKit.Where(j => j.ClassificacaoMercadologica__Ide.Equals(i.Ide)).ToList();
                // QtdeMax and Valor come from the first non-deleted row of the classification. If
                // all of its rows are deleted, the classification itself is marked Apagado, which
                // gives it Ordem 0 in the renumbering that follows.
                Adc adc = i.Adicionais.Where(j => j.Status.isNotApagado()).FirstOrDefault() ?? new Adc();
                if (adc.Ide.isNotEmpty())
                {
                    i.QtdeMax = adc.QtdeMax;
                    i.Valor = adc.Valor;
                }
                else i.Status = Status.Apagado.toInt();
            });

            recalculeOrdemClassificacoes(listClassMerc);

            return listClassMerc;
        }

        /// <summary>
        /// Rejects a kit save unless the product uses kits and the non-deleted rows have a total
        /// Valor that is not zero. For example, two active rows of 0 and 0 fail, while 0 and 5
        /// pass.
        /// </summary>
        private static void isValidComposicaoKit(Produto selProduto, List<Adc> listAdicionais)
        {
            if (!selProduto.UtilizaKit)
                throw new ExceptionFP("Só é possível cadastrar produtos do tipo Kit");

            if (listAdicionais.Where(i => !i.Status.Equals(Status.Apagado.toInt())).Sum(i => i.Valor).isZero())
                throw new ExceptionFP("Valor total do kit deve ser superior a zero");
        }

        /// <summary>
        /// Turns the edited grid back into rows to persist. It starts from every add-on attached to
        /// the classifications and then handles each classification's header row, which is the
        /// stored KIT row for that classification with an empty Adicional__Codigo.
        /// </summary>
        private static List<Adc> extractAdicionaisFromClassificacoes(Produto selProduto, List<Classificacao_Mercadologica> listClassMerc)
        {
            AdicionalDAL db = new AdicionalDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Produto__Codigo)} AND {SqlFilter.equal(() => db.tbl.TipoAdc)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Produto__Codigo), SqlDbType.VarChar, selProduto.Codigo),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.TipoAdc), SqlDbType.Int, Adc.MODELO_ADICIONAL.KIT.toInt()),
            };
            // No status filter is applied here, so a header soft-deleted earlier is found and
            // reused rather than duplicated.
            List<Adc> listAdc = db.list();
            List<Adc> novosAdicionais = listClassMerc.SelectMany(i => i.Adicionais).ToList();
            foreach (Classificacao_Mercadologica classMerc in listClassMerc)
            {
                Adc newAdicional = listAdc.FirstOrDefault(i => i.ClassificacaoMercadologica__Ide.Equals(classMerc.Ide) && i.Adicional__Codigo.isEmpty()) ?? new Adc();
                // With no active add-on under the classification, the header row holds the
                // classification's own QtdeMax, Valor, Ordem and Status, so deleting the
                // classification in the grid carries over to its header.
                if (!novosAdicionais.Any(i => i.ClassificacaoMercadologica__Ide.Equals(classMerc.Ide) && i.Status.isNotApagado()))
                {
                    if (newAdicional.Ide.isEmpty())
                        newAdicional.Ide = newAdicional.Ide.genGuidIfEmpty();
                    else
                        novosAdicionais.RemoveAll(i => i.Ide.Equals(newAdicional.Ide));

                    newAdicional.Ordem = classMerc.Ordem;
                    newAdicional.Produto = selProduto;
                    newAdicional.ClassificacaoMercadologica = classMerc;
                    newAdicional.ProdutoAdicional = new Produto();
                    newAdicional.SolicitarObservacao = false;
                    newAdicional.SolicitarQtde = false;
                    newAdicional.TipoAdc = Adc.MODELO_ADICIONAL.KIT.toInt();
                    newAdicional.Status = classMerc.Status;
                    newAdicional.QtdeMax = classMerc.QtdeMax;
                    newAdicional.Valor = classMerc.Valor;
                    novosAdicionais.Add(newAdicional);
                }
                else if (classMerc.AdicionaisNaoApagados.Any() && newAdicional.Ide.isNotEmpty())
                {
                    newAdicional.Ordem = 0;
                    newAdicional.QtdeMax = classMerc.QtdeMax;
                    newAdicional.Valor = classMerc.Valor;
                    newAdicional.Status = Status.Apagado.toInt();
                    novosAdicionais.Add(newAdicional);
                }
            }
            return novosAdicionais;
        }

        /// <summary>
        /// Saves a kit composition. The rows are derived and validated first, then each is saved or
        /// deleted inside one transaction, followed by a log entry. Any failure rolls back and
        /// rethrows.
        /// </summary>
        public static void saveAdicionaisForKit(Produto selProduto, List<Classificacao_Mercadologica> listClassMerc)
        {
            try
            {
                List<Adc> novosAdicionais = extractAdicionaisFromClassificacoes(selProduto, listClassMerc);

                isValidComposicaoKit(selProduto, novosAdicionais);

                DbHelper.get.BeginTransaction();

                foreach (Adc adc in novosAdicionais)
                {
                    // Apagado rows go through del, which removes them physically or soft-deletes
                    // them depending on BridgeOn. The rest use the one-argument save, so each gets
                    // DataAlteracao and, when needed, a fresh Ide.
                    if (adc.Status.isApagado())
                        del(adc);
                    else
                        save(adc);
                }

                LogBLL.save(Tipo.Gravar, Tela.Cadastrar_Kit.logGravou("Gravados adicionais para o produto " + selProduto.Codigo), Tela.Cadastrar_Kit);
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Every add-on of the product, of each model in turn (a clone copies them all).
        /// </summary>
        public static List<Adc> listJoinByProdutoCodigo(string codProduto) =>
            Enum.GetValues(typeof(Adc.MODELO_ADICIONAL)).Cast<Adc.MODELO_ADICIONAL>().Distinct().SelectMany(tipoadc => listJoinByProdutoCodigo(codProduto, tipoadc)).ToList();

        /// <summary>
        /// Returns the non-deleted rows of one model for a product, with the add-on product joined,
        /// sorted by Ordem in memory and with photos attached.
        /// </summary>
        public static List<Adc> listJoinByProdutoCodigo(string codProduto, Adc.MODELO_ADICIONAL tipoadc)
        {
            AdicionalDAL db = new AdicionalDAL();
            db.select = $@"{db.tbl.allFields()}, 
                           {db.tbl.ProdutoAdicionalDR.allFields()}";

            // The LEFT join keeps rows that have no matching product, such as kit header rows with
            // an empty add-on code; for those, ProdutoAdicional comes back unfilled.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoAdicionalDR.TABLE_ALIAS, () => db.tbl.Adicional__Codigo, () => db.tbl.ProdutoAdicionalDR.Codigo, db.tbl.TABLE_ALIAS) ?? "";

            db.where = $"({SqlFilter.equal(() => db.tbl.Produto__Codigo)} " +
                       $"       AND {SqlFilter.equal(() => db.tbl.TipoAdc)} " +
                       $"       AND {SqlFilter.notEqual(() => db.tbl.Status)})";

            List<Adc> result;

            // AddRange extends the param list that a fresh AdicionalDAL already holds, rather than
            // assigning a new list.
            db.param.AddRange(new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Produto__Codigo), SqlDbType.VarChar, codProduto),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.TipoAdc), SqlDbType.Int, tipoadc.toInt()),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt())
            });

            result = db.listJoinProduto().OrderBy(i => i.Ordem).ToList();
            // One batched photo fetch for all add-on products, which are then matched back by
            // RelacionadoIde, as in getByProdutoForKit but through FotoBLL.list with false.
            List<Foto> fotos = FotoBLL.list(result.Where(i => i.ProdutoAdicional.Foto__RelacionadoIde.isNotEmpty()).Select(i => i.ProdutoAdicional.Foto__RelacionadoIde).ToList(), false);
            result.ForEach(i => i.ProdutoAdicional.Fotos = fotos.Where(j => j.RelacionadoIde.Equals(i.ProdutoAdicional.Foto__RelacionadoIde)).ToList());
            return result;
        }

        /// <summary>
        /// Same filter as listJoinByProdutoCodigo but with no join or photos; delByProduto uses it
        /// to find the live rows to soft-delete.
        /// </summary>
        public static List<Adc> listByProdutoCodigo(string codProduto, Adc.MODELO_ADICIONAL tipoadc)
        {
            AdicionalDAL db = new AdicionalDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Produto__Codigo)} " +
                       $"       AND {SqlFilter.equal(() => db.tbl.TipoAdc)} " +
                       $"       AND {SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param.AddRange(new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Produto__Codigo), SqlDbType.VarChar, codProduto),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.TipoAdc), SqlDbType.Int, tipoadc.toInt()),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt())
            });

            return db.list();
        }

        /// <summary>
        /// Returns the non-deleted ADICIONAL-model rows of a market classification, with the add-on
        /// product LEFT-joined and photos attached.
        /// </summary>
        public static List<Adc> listJoinByClassMercadIde(Guid ideClassMercad)
        {
            AdicionalDAL db = new AdicionalDAL();
            db.select = $@"{db.tbl.allFields()}, 
                           {db.tbl.ProdutoAdicionalDR.allFields()}";

            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoAdicionalDR.TABLE_ALIAS, () => db.tbl.Adicional__Codigo, () => db.tbl.ProdutoAdicionalDR.Codigo, db.tbl.TABLE_ALIAS) ?? "";

            db.where = $"({SqlFilter.equal(() => db.tbl.ClassificacaoMercadologica__Ide)} " +
                       $"       AND {SqlFilter.equal(() => db.tbl.TipoAdc)} " +
                       $"       AND {SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param.AddRange(new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.ClassificacaoMercadologica__Ide), SqlDbType.UniqueIdentifier, ideClassMercad),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.TipoAdc), SqlDbType.Int, Adc.MODELO_ADICIONAL.ADICIONAL.toInt()),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt())
            });

            List<Adc> result = db.listJoinProduto();
            List<Foto> fotos = FotoBLL.list(result.Where(i => i.ProdutoAdicional.Foto__RelacionadoIde.isNotEmpty()).Select(i => i.ProdutoAdicional.Foto__RelacionadoIde).ToList(), false);
            result.ForEach(i => i.ProdutoAdicional.Fotos = fotos.Where(j => j.RelacionadoIde.Equals(i.ProdutoAdicional.Foto__RelacionadoIde)).ToList());
            return result;
        }

        /// <summary>
        /// Plain form of listJoinByClassMercadIde with the same filter, used on the soft-delete
        /// path of delByClassificacaoMercadologica.
        /// </summary>
        public static List<Adc> listByClassMercadIde(Guid ideClassMercad)
        {
            AdicionalDAL db = new AdicionalDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.ClassificacaoMercadologica__Ide)} " +
                       $"       AND {SqlFilter.equal(() => db.tbl.TipoAdc)} " +
                       $"       AND {SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param.AddRange(new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.ClassificacaoMercadologica__Ide), SqlDbType.UniqueIdentifier, ideClassMercad),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.TipoAdc), SqlDbType.Int, Adc.MODELO_ADICIONAL.ADICIONAL.toInt()),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt())
            });

            return db.list();
        }

        /// <summary>
        /// Returns the live ADICIONAL-model add-ons a product offers: those attached to its code
        /// and, when it has a classification, those attached to that classification. They come
        /// sorted by add-on product name, with photos.
        /// </summary>
        public static List<Adc> getListAdicionaisToGourmet(Produto produto)
        {
            AdicionalDAL db = new AdicionalDAL();
            db.select = $@"{db.tbl.allFields()}, 
                           {db.tbl.ProdutoAdicionalDR.allFields()}";

            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoAdicionalDR.TABLE_ALIAS, () => db.tbl.Adicional__Codigo, () => db.tbl.ProdutoAdicionalDR.Codigo, db.tbl.TABLE_ALIAS) ?? "";

            string classMercad = string.Empty;
            // With an empty classification Ide, both the OR clause and its parameter are left out.
            // A product "10" without a classification then sees only rows owned by "10", not every
            // row with an empty classification.
            if (produto.Classificacao_Mercadologica.Ide.isNotEmpty())
            {
                classMercad = $" OR {SqlFilter.equal(() => db.tbl.ClassificacaoMercadologica__Ide)}";
                db.param.Add(
                    SqlDbParameter.create(SqlFilter.get(()=>db.tbl.ClassificacaoMercadologica__Ide), SqlDbType.UniqueIdentifier, produto.Classificacao_Mercadologica.Ide)
                );
            }

            // The OR is wrapped in parentheses so the model and status conditions apply to both
            // branches.
            db.where = $"({SqlFilter.equal(() => db.tbl.Produto__Codigo)} {classMercad}) " +
                       $"       AND {SqlFilter.equal(() => db.tbl.TipoAdc)} " +
                       $"       AND {SqlFilter.notEqual(() => db.tbl.Status)}";
            db.param.AddRange(new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Produto__Codigo), SqlDbType.VarChar, produto.Codigo),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.TipoAdc), SqlDbType.Int, Adc.MODELO_ADICIONAL.ADICIONAL.toInt()),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt())
            });

            var listAdicionais = db.listJoinProduto().OrderBy(i => i.ProdutoAdicional.getNome).ToList();

            List<Foto> fotos = FotoBLL.list(listAdicionais.Where(i => i.ProdutoAdicional.Foto__RelacionadoIde.isNotEmpty()).Select(i => i.ProdutoAdicional.Foto__RelacionadoIde).ToList(), false);
            listAdicionais.ForEach(i => i.ProdutoAdicional.Fotos = fotos.Where(j => j.RelacionadoIde.Equals(i.ProdutoAdicional.Foto__RelacionadoIde)).ToList());

            return listAdicionais;
        }

        /// <summary>
        /// Collects the add-ons for the iFood export: ADICIONAL model, OPCIONAL type, an add-on
        /// product flagged Adicional with a non-empty classification, a SincronizarIfood value
        /// other than SIM, and both the product's Ultima_Alteracao and the row's DataAlteracao at
        /// or after IfoodBLL.DateToSync.
        /// </summary>
        public static List<Adc> listAdicionaisForIfood()
        {
            AdicionalDAL db = new AdicionalDAL();
            db.select = $@"
                        {db.tbl.allFields()}, 
                        {db.tbl.ProdutoDR.allFields()}, 
                        {db.tbl.ProdutoAdicionalDR.allFields("Adicional")}, 
                        {db.tbl.ProdutoAdicionalDR.Classificacao_MercadologicaDR.allFields()},
                        {db.tbl.ProdutoAdicionalDR.Classificacao_MercadologicaDR.ClasseDR.allFields()},
                        {db.tbl.ProdutoAdicionalDR.Classificacao_MercadologicaDR.SubclasseDR.allFields()},
                        {db.tbl.ProdutoAdicionalDR.Classificacao_MercadologicaDR.GrupoDR.allFields()},
                        {db.tbl.ProdutoAdicionalDR.Classificacao_MercadologicaDR.FamiliaDR.allFields()}
                        ";

            // The "Adicional" tag keeps the add-on product's join, columns and filters apart from
            // the owning product, which is joined through ProdutoDR. The joins are INNER, so
            // add-on products missing any classification level are left out.
            db.join = $@"
                        {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoAdicionalDR.TABLE_ALIAS, () => db.tbl.Adicional__Codigo, () => db.tbl.ProdutoAdicionalDR.Codigo, db.tbl.TABLE_ALIAS, null, "Adicional")}
                        {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Produto__Codigo, () => db.tbl.ProdutoDR.Codigo)}
                        {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoAdicionalDR.Classificacao_MercadologicaDR.TABLE_ALIAS, () => db.tbl.ProdutoAdicionalDR.Classificacao_Mercadologica__Ide, () => db.tbl.ProdutoAdicionalDR.Classificacao_MercadologicaDR.Ide, "", "Adicional")}
                        {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoAdicionalDR.Classificacao_MercadologicaDR.ClasseDR.TABLE_ALIAS, () => db.tbl.ProdutoAdicionalDR.Classificacao_MercadologicaDR.ClasseId, () => db.tbl.ProdutoAdicionalDR.Classificacao_MercadologicaDR.ClasseDR.Codigo)}
                        {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoAdicionalDR.Classificacao_MercadologicaDR.SubclasseDR.TABLE_ALIAS, () => db.tbl.ProdutoAdicionalDR.Classificacao_MercadologicaDR.SubclasseId, () => db.tbl.ProdutoAdicionalDR.Classificacao_MercadologicaDR.SubclasseDR.Codigo)}
                        {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoAdicionalDR.Classificacao_MercadologicaDR.GrupoDR.TABLE_ALIAS, () => db.tbl.ProdutoAdicionalDR.Classificacao_MercadologicaDR.GrupoId, () => db.tbl.ProdutoAdicionalDR.Classificacao_MercadologicaDR.GrupoDR.Codigo)}
                        {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoAdicionalDR.Classificacao_MercadologicaDR.FamiliaDR.TABLE_ALIAS, () => db.tbl.ProdutoAdicionalDR.Classificacao_MercadologicaDR.FamiliaId, () => db.tbl.ProdutoAdicionalDR.Classificacao_MercadologicaDR.FamiliaDR.Codigo)}
                        ";

            // Row Status is not part of this filter; only the model, the type and the two change
            // dates limit the rows.
            db.where = $@"{SqlFilter.equal(() => db.tbl.TipoAdc)} AND
                          {SqlFilter.equal(() => db.tbl.Tipo)} AND
                          {SqlFilter.equal(() => db.tbl.ProdutoAdicionalDR.Adicional, "Adicional")} AND
                          {SqlFilter.notEqual(() => db.tbl.ProdutoAdicionalDR.SincronizarIfood, "Adicional")} AND
                          {SqlFilter.notEqual(() => db.tbl.ProdutoAdicionalDR.Classificacao_Mercadologica__Ide, "Adicional")} AND
                          {SqlFilter.greaterEqual(() => db.tbl.ProdutoAdicionalDR.Ultima_Alteracao, "Adicional")} AND
                          {SqlFilter.greaterEqual(() => db.tbl.DataAlteracao)}";

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.TipoAdc), SqlDbType.Int, Adc.MODELO_ADICIONAL.ADICIONAL.toInt()),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Tipo), SqlDbType.Int, Adc.TIPO_ADICIONAL.OPCIONAL.toInt()),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.ProdutoAdicionalDR.Adicional, "Adicional"), SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.ProdutoAdicionalDR.SincronizarIfood, "Adicional"), SqlDbType.Int, Produto.SINCRONIZAR_IFOOD.SIM.toInt()),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.ProdutoAdicionalDR.Classificacao_Mercadologica__Ide, "Adicional"), SqlDbType.UniqueIdentifier, Guid.Empty),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.ProdutoAdicionalDR.Ultima_Alteracao, "Adicional"), SqlDbType.DateTime, Ifood.IfoodBLL.DateToSync),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.DataAlteracao), SqlDbType.DateTime, Ifood.IfoodBLL.DateToSync)
            };

            return db.listAdicionaisForIfood();
        }

        /// <summary>
        /// Returns the live ADICIONAL-model add-ons of a product (by code, or by its classification
        /// when it has one), each with the add-on product's price in the given price table, through
        /// getAdicionaisPDV.
        /// </summary>
        public static List<Adc> getListAdicionais(Produto produto, Guid IdeTabelaPreco)
        {
            AdicionalDAL db = new AdicionalDAL();
            db.select = $"{db.tbl.allFields()}, {db.tbl.ProdutoAdicionalDR.allFields()}, {db.tbl.ProdutoAdicionalDR.ProdutoPrecoDR.allFields()}";

            // The price join is INNER, so an add-on with no price in IdeTabelaPreco does not
            // appear.
            db.join = $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoAdicionalDR.TABLE_ALIAS, () => db.tbl.Adicional__Codigo, () => db.tbl.ProdutoAdicionalDR.Codigo, db.tbl.TABLE_ALIAS)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoAdicionalDR.ProdutoPrecoDR.TABLE_ALIAS, () => db.tbl.ProdutoAdicionalDR.Codigo, () => db.tbl.ProdutoAdicionalDR.ProdutoPrecoDR.Produto__Codigo)}";

            // The list is created here, ahead of the optional classification parameter that may be
            // added to it, and the remaining parameters are appended later with AddRange.
            db.param = new List<SqlParameter>();
            string classMercad = string.Empty;
            if (produto.Classificacao_Mercadologica.Ide.isNotEmpty())
            {
                classMercad = $" OR {SqlFilter.equal(() => db.tbl.ClassificacaoMercadologica__Ide)}";
                db.param.Add(
                    SqlDbParameter.create(SqlFilter.get(()=>db.tbl.ClassificacaoMercadologica__Ide), SqlDbType.UniqueIdentifier, produto.Classificacao_Mercadologica.Ide)
                );
            }

            // This filter excludes Apagado rows.
            db.where = $@"({SqlFilter.equal(() => db.tbl.Produto__Codigo)} {classMercad}) AND
                           {SqlFilter.equal(() => db.tbl.TipoAdc)} AND
                           {SqlFilter.equal(() => db.tbl.ProdutoAdicionalDR.ProdutoPrecoDR.TabelaPreco__Ide)} AND
                           {SqlFilter.notEqual(() => db.tbl.Status)}";

            db.param.AddRange(new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Produto__Codigo), SqlDbType.VarChar, produto.Codigo),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.TipoAdc), SqlDbType.Int, Adc.MODELO_ADICIONAL.ADICIONAL.toInt()),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.ProdutoAdicionalDR.ProdutoPrecoDR.TabelaPreco__Ide), SqlDbType.UniqueIdentifier, IdeTabelaPreco),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt()),
            });

            return db.getAdicionaisPDV();
        }

        /// <summary>
        /// Returns true when the code appears in any non-deleted row, either as the owning product
        /// or as the add-on product; the same code is bound to both parameters.
        /// </summary>
        public static bool hasAnyByProduto(string codigo)
        {
            AdicionalDAL db = new AdicionalDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Adicional__Codigo)} OR {SqlFilter.equal(() => db.tbl.Produto__Codigo)})\r\n" +
                       $"       AND {SqlFilter.notEqual(() => db.tbl.Status)} ";

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Adicional__Codigo), SqlDbType.VarChar, codigo),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Produto__Codigo), SqlDbType.VarChar, codigo),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt()),
            };

            return db.exists();
        }
    }
}
