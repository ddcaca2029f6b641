/*
 * Pushes a four-level product classification hierarchy (Classe, Subclasse, Grupo, Familia) to the
 * NuvemShop store as nested categories, and removes store categories that are no longer used.
 * sendCategories loads the classifications that changed since NuvemShopBLL.DateToSync and are used
 * by products flagged for sync, then sends each row from the top level down. Each level is posted
 * or put with its parent's store id, and any new id is saved locally. The loaded list is shared
 * across rows, so a level sent for one row is marked and skipped for every other row that uses it.
 * limparCategories first clears store ids on unused classifications, then deletes unused Familia,
 * Grupo, Subclasse and Classe categories. Progress and errors go to NuvemShopBLL's static
 * logHistory, errorHistory and worker.
 */
using ApiNuvemShop.Request;
using ApiNuvemShop.Response;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using Util.Extensions;

namespace BLL.NuvemShop
{
    /// <summary>
    /// Holds only static methods with no fields of its own; state travels in the entity objects
    /// passed between methods and in NuvemShopBLL's static members.
    /// </summary>
    public class CategoryNuvemShopBLL
    {
        /// <summary>
        /// Builds and runs one query that returns each classification whose own row, or any of its
        /// four level rows, changed on or after NuvemShopBLL.DateToSync. The classification must
        /// also be used by at least one product that passes the sync, Adicional and Insumo filters.
        /// The level objects come back filled from the joins, which sendClassMercadAsCategory
        /// relies on.
        /// </summary>
        public static List<Classificacao_Mercadologica> listClassificacaoMercadologicaAtualizadas()
        {
            var db = new DAL.Classificacao_MercadologicaDAL();
            // The product record must be assigned before the join and filters below are built,
            // because they read its alias and fields.
            db.tbl.ProdutoDR = new DALCore.DataRecords.ProdutoCoreDR();
            // DISTINCT is needed because the product join yields one row per product. A
            // classification used by three products would otherwise be returned three times.
            db.select = $@"DISTINCT {db.tbl.allFields()}, 
                           {db.tbl.ClasseDR.allFields()}, 
                           {db.tbl.SubclasseDR.allFields()},
                           {db.tbl.GrupoDR.allFields()}, 
                           {db.tbl.FamiliaDR.allFields()}";
            // All joins are inner joins. A classification with no matching product, or whose
            // ClasseId, SubclasseId, GrupoId or FamiliaId has no row with that Codigo, is left out
            // of the result.
            db.join =
                $@"
                        {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Ide, () => db.tbl.ProdutoDR.Classificacao_Mercadologica__Ide, db.tbl.TABLE_ALIAS)}
                        {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ClasseDR.TABLE_ALIAS, () => db.tbl.ClasseId, () => db.tbl.ClasseDR.Codigo, "")}
                        {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.SubclasseDR.TABLE_ALIAS, () => db.tbl.SubclasseId, () => db.tbl.SubclasseDR.Codigo, "")}
                        {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.GrupoDR.TABLE_ALIAS, () => db.tbl.GrupoId, () => db.tbl.GrupoDR.Codigo, "")}
                        {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.FamiliaDR.TABLE_ALIAS, () => db.tbl.FamiliaId, () => db.tbl.FamiliaDR.Codigo, "")}
                        ";
            // The first group fixes the product flags. The second group is an OR, so a change at
            // any single level is enough to resend the whole classification.
            db.where = $@"({SqlFilter.equal(() => db.tbl.ProdutoDR.SincronizarNuvemShop)} AND 
                          {SqlFilter.equal(() => db.tbl.ProdutoDR.Adicional)} AND 
                          {SqlFilter.equal(() => db.tbl.ProdutoDR.Insumo)}) AND 
                          ({SqlFilter.greaterEqual(() => db.tbl.DataAlteracao)} OR 
                          {SqlFilter.greaterEqual(() => db.tbl.ClasseDR.DataAlteracao)} OR 
                          {SqlFilter.greaterEqual(() => db.tbl.SubclasseDR.DataAlteracao)} OR 
                          {SqlFilter.greaterEqual(() => db.tbl.GrupoDR.DataAlteracao)} OR
                          {SqlFilter.greaterEqual(() => db.tbl.FamiliaDR.DataAlteracao)})";
            // Each parameter takes its name from SqlFilter.get for the same field used in the
            // filter above, so the two lists must name the same fields. All five dates share the
            // same DateToSync value.
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.SincronizarNuvemShop), SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Adicional), SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Insumo), SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao), SqlDbType.DateTime, NuvemShopBLL.DateToSync),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClasseDR.DataAlteracao), SqlDbType.DateTime, NuvemShopBLL.DateToSync),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.SubclasseDR.DataAlteracao), SqlDbType.DateTime, NuvemShopBLL.DateToSync),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.GrupoDR.DataAlteracao), SqlDbType.DateTime, NuvemShopBLL.DateToSync),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.FamiliaDR.DataAlteracao), SqlDbType.DateTime, NuvemShopBLL.DateToSync)
            };
            // Uses the join-aware list call, so the Classe, Subclasse, Grupo and Familia records
            // selected above are loaded alongside each classification.
            return db.listJoinWithoutFoto();
        }

        /// <summary>
        /// Returns the classifications that hold a store id but no longer appear among the products
        /// flagged for sync that have a store id of their own. limparClassificacaoMercadologica
        /// then clears the store id on each one.
        /// </summary>
        public static List<Classificacao_Mercadologica> listClassificacaoMercadologicaToDelete()
        {
            var db = new DAL.Classificacao_MercadologicaDAL();
            // Assigned so the subquery below can use the product table alias and fields.
            db.tbl.ProdutoDR = new DALCore.DataRecords.ProdutoCoreDR();
            db.select = $"{db.tbl.allFields()}";
            // The greater filters take 0 from the parameters below, so rows whose IdNuvemShop is 0
            // are excluded both from the outer query and from the subquery.
            db.where = $@"{SqlFilter.greater(() => db.tbl.IdNuvemShop)} AND
                          {SqlField.tableAndField(() => db.tbl.Ide)} NOT IN
                  (SELECT {SqlField.tableAndField(()=>db.tbl.ProdutoDR.Classificacao_Mercadologica__Ide)}
                     FROM {db.tbl.ProdutoDR.TABLE_ALIAS} WHERE
                          {SqlFilter.equal(() => db.tbl.ProdutoDR.SincronizarNuvemShop)} AND 
                          {SqlFilter.greater(() => db.tbl.ProdutoDR.IdNuvemShop)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.IdNuvemShop), SqlDbType.Int, 0),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.SincronizarNuvemShop), SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.IdNuvemShop), SqlDbType.Int, 0)
            };

            return db.list();
        }

        /// <summary>
        /// Returns the families that hold a store id and whose Codigo is not used as FamiliaId by
        /// any classification that still holds a store id. The same query shape is repeated for
        /// Grupo, Subclasse and Classe, with only the matched column changed.
        /// </summary>
        public static List<Familia> listFamiliaToDelete()
        {
            var db = new DAL.FamiliaDAL();
            // The subquery reads the classification table, so its record must exist before the
            // filter text is built.
            db.tbl.Classificacao_MercadologicaCoreDR = new DALCore.DataRecords.Classificacao_MercadologicaCoreDR();
            db.select = $"{db.tbl.allFields()}";
            db.where = $@"{SqlFilter.greater(() => db.tbl.IdNuvemShop)} AND
                          {SqlField.tableAndField(() => db.tbl.Codigo)} NOT IN
                  (SELECT {SqlField.tableAndField(() => db.tbl.Classificacao_MercadologicaCoreDR.FamiliaId)}
                     FROM {db.tbl.Classificacao_MercadologicaCoreDR.TABLE_ALIAS} WHERE
                          {SqlFilter.greater(() => db.tbl.Classificacao_MercadologicaCoreDR.IdNuvemShop)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.IdNuvemShop), SqlDbType.Int, 0),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Classificacao_MercadologicaCoreDR.IdNuvemShop), SqlDbType.Int, 0)
            };

            return db.list();
        }

        /// <summary>
        /// Works like listFamiliaToDelete, but matches Codigo against the classifications' GrupoId.
        /// </summary>
        public static List<Grupo> listGrupoToDelete()
        {
            var db = new DAL.GrupoDAL();
            db.tbl.Classificacao_MercadologicaCoreDR = new DALCore.DataRecords.Classificacao_MercadologicaCoreDR();
            db.select = $"{db.tbl.allFields()}";
            db.where = $@"{SqlFilter.greater(() => db.tbl.IdNuvemShop)} AND
                          {SqlField.tableAndField(() => db.tbl.Codigo)} NOT IN
                  (SELECT {SqlField.tableAndField(() => db.tbl.Classificacao_MercadologicaCoreDR.GrupoId)}
                     FROM {db.tbl.Classificacao_MercadologicaCoreDR.TABLE_ALIAS} WHERE
                          {SqlFilter.greater(() => db.tbl.Classificacao_MercadologicaCoreDR.IdNuvemShop)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.IdNuvemShop), SqlDbType.Int, 0),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Classificacao_MercadologicaCoreDR.IdNuvemShop), SqlDbType.Int, 0)
            };

            return db.list();
        }

        /// <summary>
        /// Works like listFamiliaToDelete, but matches Codigo against the classifications'
        /// SubclasseId.
        /// </summary>
        public static List<Subclasse> listSubclasseToDelete()
        {
            var db = new DAL.SubclasseDAL();
            db.tbl.Classificacao_MercadologicaCoreDR = new DALCore.DataRecords.Classificacao_MercadologicaCoreDR();
            db.select = $"{db.tbl.allFields()}";
            db.where = $@"{SqlFilter.greater(() => db.tbl.IdNuvemShop)} AND
                          {SqlField.tableAndField(() => db.tbl.Codigo)} NOT IN
                  (SELECT {SqlField.tableAndField(() => db.tbl.Classificacao_MercadologicaCoreDR.SubclasseId)}
                     FROM {db.tbl.Classificacao_MercadologicaCoreDR.TABLE_ALIAS} WHERE
                          {SqlFilter.greater(() => db.tbl.Classificacao_MercadologicaCoreDR.IdNuvemShop)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.IdNuvemShop), SqlDbType.Int, 0),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Classificacao_MercadologicaCoreDR.IdNuvemShop), SqlDbType.Int, 0)
            };

            return db.list();
        }

        /// <summary>
        /// Works like listFamiliaToDelete, but matches Codigo against the classifications'
        /// ClasseId.
        /// </summary>
        public static List<Classe> listClasseToDelete()
        {
            var db = new DAL.ClasseDAL();
            db.tbl.Classificacao_MercadologicaCoreDR = new DALCore.DataRecords.Classificacao_MercadologicaCoreDR();
            db.select = $"{db.tbl.allFields()}";
            db.where = $@"{SqlFilter.greater(() => db.tbl.IdNuvemShop)} AND
                          {SqlField.tableAndField(() => db.tbl.Codigo)} NOT IN
                  (SELECT {SqlField.tableAndField(() => db.tbl.Classificacao_MercadologicaCoreDR.ClasseId)}
                     FROM {db.tbl.Classificacao_MercadologicaCoreDR.TABLE_ALIAS} WHERE
                          {SqlFilter.greater(() => db.tbl.Classificacao_MercadologicaCoreDR.IdNuvemShop)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.IdNuvemShop), SqlDbType.Int, 0),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Classificacao_MercadologicaCoreDR.IdNuvemShop), SqlDbType.Int, 0)
            };

            return db.list();
        }

        /// <summary>
        /// Sends every changed classification as a category chain and then logs the count. The list
        /// is loaded once and passed to each send, so marks made while handling one row carry over
        /// to the rows after it.
        /// </summary>
        public static void sendCategories()
        {
            // Declared outside the loop so the catch block can report the Ide of the row that was
            // being processed when the failure happened.
            string ide = string.Empty;
            try
            {
                var listClassMercad = listClassificacaoMercadologicaAtualizadas();
                // An exception thrown here ends the whole ForEach. Rows after the failing one are
                // not sent in this run, and the success line and its count are not logged.
                listClassMercad.ForEach(i =>
                {
                    ide = i.Ide.ToString();
                    sendClassMercadAsCategory(i, listClassMercad);                 
                });

                NuvemShopBLL.logHistory += $"{NuvemShopBLL.step}{">------ Categorias de produtos enviadas para NuvemShop com sucesso!"} " +
                                     $"({listClassMercad.Count} {"registros"}) {Environment.NewLine}";
            }
            catch (Exception ex)
            {
                // The same message goes to both histories. Only the log copy carries the step
                // prefix.
                NuvemShopBLL.logHistory += $"{NuvemShopBLL.step}{">------ Erro: Falha na classificação mercadológica (ide): "} " +
                                     $"{ide} - {ex.getExceptionMessage()} {Environment.NewLine}";
                NuvemShopBLL.errorHistory += $"{"Erro: Falha na classificação mercadológica (ide): "} " +
                                     $"{ide} - {ex.getExceptionMessage()} {Environment.NewLine}";
            }
            finally
            {
                // Runs on success and on failure alike, so this method reports progress exactly
                // once per call.
                NuvemShopBLL.worker.ReportProgress(10);
            }
        }

        /// <summary>
        /// Sends the top level. It always uses parent 0, and only when no earlier row has already
        /// marked this Classe. It posts when the local store id is 0 and puts otherwise. On a
        /// non-empty response id it updates lastId and marks every Classe in lo with the same
        /// Codigo. That set includes classMercad's own Classe, because classMercad comes from lo.
        /// </summary>
        static void sendClasse(Classificacao_Mercadologica classMercad, ref int lastId, List<Classificacao_Mercadologica> lo)
        {
            var result = new CategoryResponse();
            if (!classMercad.Classe.AlreadySyncedNuvemShop)
            {
                // The choice between creating and updating rests only on whether a store id is
                // already stored locally.
                result = classMercad.Classe.IdNuvemShop.isZero()
                ? new ApiNuvemShop.Provider.CategoryProvider().postCategory(CategoryRequest.fillForSave(classMercad.Classe, 0))
                : new ApiNuvemShop.Provider.CategoryProvider().putCategory(CategoryRequest.fillForSave(classMercad.Classe, 0));

                // An empty response id leaves the level unmarked and lastId unchanged. A later row
                // that uses the same Classe will therefore try again.
                if (result.Id.isNotEmpty())
                {
                    // Only a newly created category needs its id saved. On the put path the stored
                    // id is kept.
                    if (classMercad.Classe.IdNuvemShop.isZero())
                    {
                        classMercad.Classe.IdNuvemShop = result.Id.toInt();
                        BLL.ClasseBLL.save(classMercad.Classe);
                    }
                    // For example, with a stored id of 12, a put that returns any id sets lastId
                    // to 12, not to the id in the response.
                    lastId = classMercad.Classe.IdNuvemShop;
                    // Copying the id and the flag into every matching row stops later rows from
                    // sending this Classe again. It also hands them the parent id their Subclasse
                    // needs.
                    lo.Select(i => i.Classe).Where(i => i.Codigo.Equals(classMercad.Classe.Codigo)).ToList().ForEach(i =>
                    {
                        i.AlreadySyncedNuvemShop = true;
                        i.IdNuvemShop = classMercad.Classe.IdNuvemShop;
                    });
                }
            }
        }

        /// <summary>
        /// Same flow as sendClasse for the second level. A Subclasse with a Codigo of 0 or less is
        /// skipped. The parent sent is Classe.IdNuvemShop as it stands after sendClasse, which is 0
        /// if the Classe never received an id.
        /// </summary>
        static void sendSubclasse(Classificacao_Mercadologica classMercad, ref int lastId, List<Classificacao_Mercadologica> lo)
        {
            var result = new CategoryResponse();
            if (classMercad.Subclasse.Codigo.isGreaterThanZero() && !classMercad.Subclasse.AlreadySyncedNuvemShop)
            {
                // The parent id is read from the Classe object that sendClasse may just have
                // filled in, so sendClasse must run first.
                result = classMercad.Subclasse.IdNuvemShop.isZero()
                ? new ApiNuvemShop.Provider.CategoryProvider().postCategory(CategoryRequest.fillForSave(classMercad.Subclasse, classMercad.Classe.IdNuvemShop))
                : new ApiNuvemShop.Provider.CategoryProvider().putCategory(CategoryRequest.fillForSave(classMercad.Subclasse, classMercad.Classe.IdNuvemShop));
                if (result.Id.isNotEmpty())
                {
                    if (classMercad.Subclasse.IdNuvemShop.isZero())
                    {
                        classMercad.Subclasse.IdNuvemShop = result.Id.toInt();
                        BLL.SubclasseBLL.save(classMercad.Subclasse);
                    }
                    lastId = classMercad.Subclasse.IdNuvemShop;
                    lo.Select(i => i.Subclasse).Where(i => i.Codigo.Equals(classMercad.Subclasse.Codigo)).ToList().ForEach(i =>
                    {
                        i.AlreadySyncedNuvemShop = true;
                        i.IdNuvemShop = classMercad.Subclasse.IdNuvemShop;
                    });
                }
            }
        }

        /// <summary>
        /// Same flow for the third level. The parent comes from Subclasse.IdNuvemShop. This is also
        /// true when the Subclasse was skipped for a zero code, in which case its current stored id
        /// is sent.
        /// </summary>
        static void sendGrupo(Classificacao_Mercadologica classMercad, ref int lastId, List<Classificacao_Mercadologica> lo)
        {
            var result = new CategoryResponse();
            if (classMercad.Grupo.Codigo.isGreaterThanZero() && !classMercad.Grupo.AlreadySyncedNuvemShop)
            {
                // Must run after sendSubclasse so a newly created Subclasse id is already set on
                // the object used as parent.
                result = classMercad.Grupo.IdNuvemShop.isZero()
                ? new ApiNuvemShop.Provider.CategoryProvider().postCategory(CategoryRequest.fillForSave(classMercad.Grupo, classMercad.Subclasse.IdNuvemShop))
                : new ApiNuvemShop.Provider.CategoryProvider().putCategory(CategoryRequest.fillForSave(classMercad.Grupo, classMercad.Subclasse.IdNuvemShop));
                if (result.Id.isNotEmpty())
                {
                    if (classMercad.Grupo.IdNuvemShop.isZero())
                    {
                        classMercad.Grupo.IdNuvemShop = result.Id.toInt();
                        BLL.GrupoBLL.save(classMercad.Grupo);
                    }
                    lastId = classMercad.Grupo.IdNuvemShop;
                    lo.Select(i => i.Grupo).Where(i => i.Codigo.Equals(classMercad.Grupo.Codigo)).ToList().ForEach(i =>
                    {
                        i.AlreadySyncedNuvemShop = true;
                        i.IdNuvemShop = classMercad.Grupo.IdNuvemShop;
                    });
                }
            }
        }

        /// <summary>
        /// Same flow for the deepest level, with Grupo.IdNuvemShop as parent. It must therefore run
        /// after sendGrupo.
        /// </summary>
        static void sendFamilia(Classificacao_Mercadologica classMercad, ref int lastId, List<Classificacao_Mercadologica> lo)
        {
            var result = new CategoryResponse();
            if (classMercad.Familia.Codigo.isGreaterThanZero() && !classMercad.Familia.AlreadySyncedNuvemShop)
            {
                // As with the other levels, a stored store id selects put, and 0 selects post.
                result = classMercad.Familia.IdNuvemShop.isZero()
                ? new ApiNuvemShop.Provider.CategoryProvider().postCategory(CategoryRequest.fillForSave(classMercad.Familia, classMercad.Grupo.IdNuvemShop))
                : new ApiNuvemShop.Provider.CategoryProvider().putCategory(CategoryRequest.fillForSave(classMercad.Familia, classMercad.Grupo.IdNuvemShop));
                if (result.Id.isNotEmpty())
                {
                    if (classMercad.Familia.IdNuvemShop.isZero())
                    {
                        classMercad.Familia.IdNuvemShop = result.Id.toInt();
                        BLL.FamiliaBLL.save(classMercad.Familia);
                    }
                    lastId = classMercad.Familia.IdNuvemShop;
                    lo.Select(i => i.Familia).Where(i => i.Codigo.Equals(classMercad.Familia.Codigo)).ToList().ForEach(i =>
                    {
                        i.AlreadySyncedNuvemShop = true;
                        i.IdNuvemShop = classMercad.Familia.IdNuvemShop;
                    });
                }
            }
        }

        /// <summary>
        /// Sends the four levels of one classification in parent-to-child order, then saves on the
        /// classification the store id of the deepest level reached.
        /// </summary>
        static void sendClassMercadAsCategory(Classificacao_Mercadologica classMercad, List<Classificacao_Mercadologica> lo)
        {
            // lastId ends as the store id of the deepest level sent in this call or already marked
            // by an earlier row. Example: Classe was already marked by an earlier row, Subclasse
            // returns 57 and Grupo code is 0, so lastId is 57. If no level is sent or marked, or
            // none returns an id, it stays 0 and the classification is saved with 0.
            int lastId = 0;
            sendClasse(classMercad, ref lastId, lo);
            // The send methods return without touching lastId when a level was marked by an
            // earlier row. This read picks up that level's id, so a child level already present in
            // the store still advances lastId.
            if (classMercad.Classe.AlreadySyncedNuvemShop) lastId = classMercad.Classe.IdNuvemShop;
            sendSubclasse(classMercad, ref lastId, lo);
            if (classMercad.Subclasse.AlreadySyncedNuvemShop) lastId = classMercad.Subclasse.IdNuvemShop;
            sendGrupo(classMercad, ref lastId, lo);
            if (classMercad.Grupo.AlreadySyncedNuvemShop) lastId = classMercad.Grupo.IdNuvemShop;
            sendFamilia(classMercad, ref lastId, lo);
            if (classMercad.Familia.AlreadySyncedNuvemShop) lastId = classMercad.Familia.IdNuvemShop;
            // The value stored here may be 0, as described above. A 0 makes the row look unsent to
            // the delete queries, which only look at ids above 0.
            classMercad.IdNuvemShop = lastId;

            // The method passes a ref to its own parameter, so any replacement of the object made
            // by save stays inside this method.
            BLL.Classificacao_MercadologicaBLL.save(ref classMercad);
        }

        /// <summary>
        /// Runs the clean-up steps in a fixed order. Clearing classification ids comes first
        /// because the four level queries only count classifications whose store id is above 0. A
        /// level used only by a classification cleared in that step becomes eligible for deletion
        /// in the same run. The levels then go from deepest to top.
        /// </summary>
        public static void limparCategories()
        {
            limparClassificacaoMercadologica();
            limparFamilia();
            limparGrupo();
            limparSubclasse();
            limparClasse();
        }

        /// <summary>
        /// Only resets the local store id; no store call is made. An exception stops the remaining
        /// rows, and progress is reported once whatever the outcome.
        /// </summary>
        public static void limparClassificacaoMercadologica()
        {
            string ide = string.Empty;
            try
            {
                // The list is loaded inside the try, so a query failure is logged here rather than
                // passed to the caller.
                var listClassMerc = listClassificacaoMercadologicaToDelete();
                listClassMerc.ForEach(i =>
                {
                    ide = i.Ide.ToString();
                    // Setting 0 takes this row out of the subqueries in listFamiliaToDelete and
                    // its sibling queries.
                    i.IdNuvemShop = 0;
                    Classificacao_MercadologicaBLL.save(ref i);
                });
            }
            catch (Exception ex)
            {
                NuvemShopBLL.logHistory += $"{NuvemShopBLL.step}{">------ Erro: Falha ao limpar a categoria (ide): "} " +
                $"{ide} - {ex.getExceptionMessage()} {Environment.NewLine}";
                NuvemShopBLL.errorHistory += $"{">------ Erro: Falha ao limpar a categoria (ide): "} " +
                $"{ide} - {ex.getExceptionMessage()} {Environment.NewLine}";
            }
            finally
            {
                NuvemShopBLL.worker.ReportProgress(10);
            }
        }

        /// <summary>
        /// Deletes each unused family from the store and clears its local store id. Each item has
        /// its own try, so one failure does not stop the rest, and progress is reported once per
        /// item. The list is loaded outside any try, so a query failure passes to the caller.
        /// </summary>
        public static void limparFamilia()
        {
            string item = string.Empty;
            var list = listFamiliaToDelete();
            foreach (var i in list)
            {
                // Set before the try so both catch blocks can name the item that failed.
                item = i.Codigo.ToString();
                try
                {
                    // The delete request is built with the same helper used for saving, with
                    // parent 0.
                    new ApiNuvemShop.Provider.CategoryProvider().deleteCategory(CategoryRequest.fillForSave(i, 0));
                    i.IdNuvemShop = 0;
                    BLL.FamiliaBLL.save(i);
                }
                catch (ApiNuvemShop.Exceptions.ApiRequestException ex)
                {
                    // A 404 means the store no longer has the category, so the local id is cleared
                    // just as on a successful delete.
                    if (ex.HTTPStatusCode.Equals(HttpStatusCode.NotFound.toInt()))
                    {
                        i.IdNuvemShop = 0;
                        BLL.FamiliaBLL.save(i);
                    }
                    else
                    {
                        // For other API errors the local id is kept, so the family stays above 0
                        // and is picked up again on the next run.
                        NuvemShopBLL.logHistory += $"{NuvemShopBLL.step} - Categoria:{item} - {ex.HTTPStatusCode} {ex.Message} {Environment.NewLine}";
                        NuvemShopBLL.errorHistory += $"{ex.HTTPStatusCode} {ex.Message} {Environment.NewLine}";
                    }
                }
                catch (Exception exe)
                {
                    // Any other exception, including one thrown by the local save, is logged. The
                    // item keeps whatever id it had before the save.
                    NuvemShopBLL.logHistory += $"{NuvemShopBLL.step}{">------ Erro: Falha ao limpar a categoria (ide): "} " +
                        $"{item} - {exe.getExceptionMessage()} {Environment.NewLine}";
                    NuvemShopBLL.errorHistory += $"{">------ Erro: Falha ao limpar a categoria (ide): "} " +
                        $"{item} - {exe.getExceptionMessage()} {Environment.NewLine}";
                }
                finally
                {
                    // Runs once per item, so the total progress reported grows with the number of
                    // families deleted.
                    NuvemShopBLL.worker.ReportProgress(10);
                }
            }
        }

        /// <summary>
        /// Same per-item flow as limparFamilia for groups: a 404 clears the local id, while other
        /// failures are logged and the id is kept.
        /// </summary>
        public static void limparGrupo()
        {
            string item = string.Empty;
            var list = listGrupoToDelete();
            foreach (var i in list)
            {
                item = i.Codigo.ToString();
                try
                {
                    new ApiNuvemShop.Provider.CategoryProvider().deleteCategory(CategoryRequest.fillForSave(i, 0));
                    i.IdNuvemShop = 0;
                    BLL.GrupoBLL.save(i);
                }
                catch (ApiNuvemShop.Exceptions.ApiRequestException ex)
                {
                    if (ex.HTTPStatusCode.Equals(HttpStatusCode.NotFound.toInt()))
                    {
                        i.IdNuvemShop = 0;
                        BLL.GrupoBLL.save(i);
                    }
                    else
                    {
                        NuvemShopBLL.logHistory += $"{NuvemShopBLL.step} - Categoria:{item} - {ex.HTTPStatusCode} {ex.Message} {Environment.NewLine}";
                        NuvemShopBLL.errorHistory += $"{ex.HTTPStatusCode} {ex.Message} {Environment.NewLine}";
                    }
                }
                catch (Exception exe)
                {
                    NuvemShopBLL.logHistory += $"{NuvemShopBLL.step}{">------ Erro: Falha ao limpar a categoria (ide): "} " +
                        $"{item} - {exe.getExceptionMessage()} {Environment.NewLine}";
                    NuvemShopBLL.errorHistory += $"{">------ Erro: Falha ao limpar a categoria (ide): "} " +
                        $"{item} - {exe.getExceptionMessage()} {Environment.NewLine}";
                }
                finally
                {
                    NuvemShopBLL.worker.ReportProgress(10);
                }
            }
        }

        /// <summary>
        /// Same per-item flow as limparFamilia for subclasses, run after the groups that may sit
        /// under them.
        /// </summary>
        public static void limparSubclasse()
        {
            string item = string.Empty;
            var list = listSubclasseToDelete();
            foreach (var i in list)
            {
                item = i.Codigo.ToString();
                try
                {
                    new ApiNuvemShop.Provider.CategoryProvider().deleteCategory(CategoryRequest.fillForSave(i, 0));
                    i.IdNuvemShop = 0;
                    BLL.SubclasseBLL.save(i);
                }
                catch (ApiNuvemShop.Exceptions.ApiRequestException ex)
                {
                    if (ex.HTTPStatusCode.Equals(HttpStatusCode.NotFound.toInt()))
                    {
                        i.IdNuvemShop = 0;
                        BLL.SubclasseBLL.save(i);
                    }
                    else
                    {
                        NuvemShopBLL.logHistory += $"{NuvemShopBLL.step} - Categoria:{item} - {ex.HTTPStatusCode} {ex.Message} {Environment.NewLine}";
                        NuvemShopBLL.errorHistory += $"{ex.HTTPStatusCode} {ex.Message} {Environment.NewLine}";
                    }
                }
                catch (Exception exe)
                {
                    NuvemShopBLL.logHistory += $"{NuvemShopBLL.step}{">------ Erro: Falha ao limpar a categoria (ide): "} " +
                        $"{item} - {exe.getExceptionMessage()} {Environment.NewLine}";
                    NuvemShopBLL.errorHistory += $"{">------ Erro: Falha ao limpar a categoria (ide): "} " +
                        $"{item} - {exe.getExceptionMessage()} {Environment.NewLine}";
                }
                finally
                {
                    NuvemShopBLL.worker.ReportProgress(10);
                }
            }
        }

        /// <summary>
        /// Same per-item flow as limparFamilia for the top level, run last so every lower level has
        /// already been handled.
        /// </summary>
        public static void limparClasse()
        {
            string item = string.Empty;
            var list = listClasseToDelete();
            foreach (var i in list)
            {
                item = i.Codigo.ToString();
                try
                {
                    new ApiNuvemShop.Provider.CategoryProvider().deleteCategory(CategoryRequest.fillForSave(i, 0));
                    i.IdNuvemShop = 0;
                    BLL.ClasseBLL.save(i);
                }
                catch (ApiNuvemShop.Exceptions.ApiRequestException ex)
                {
                    if (ex.HTTPStatusCode.Equals(HttpStatusCode.NotFound.toInt()))
                    {
                        i.IdNuvemShop = 0;
                        BLL.ClasseBLL.save(i);
                    }
                    else
                    {
                        NuvemShopBLL.logHistory += $"{NuvemShopBLL.step} - Categoria:{item} - {ex.HTTPStatusCode} {ex.Message} {Environment.NewLine}";
                        NuvemShopBLL.errorHistory += $"{ex.HTTPStatusCode} {ex.Message} {Environment.NewLine}";
                    }
                }
                catch (Exception exe)
                {
                    NuvemShopBLL.logHistory += $"{NuvemShopBLL.step}{">------ Erro: Falha ao limpar a categoria (ide): "} " +
                        $"{item} - {exe.getExceptionMessage()} {Environment.NewLine}";
                    NuvemShopBLL.errorHistory += $"{">------ Erro: Falha ao limpar a categoria (ide): "} " +
                        $"{item} - {exe.getExceptionMessage()} {Environment.NewLine}";
                }
                finally
                {
                    NuvemShopBLL.worker.ReportProgress(10);
                }
            }
        }
    }
}
