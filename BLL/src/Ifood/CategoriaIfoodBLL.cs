/*
 * Pushes local merchandise classifications to iFood as categories and stores the remote ids they
 * receive. syncCategorias gathers classifications from the given products, adds those changed
 * since IfoodBLL.DateToSync for other flagged products, and deduplicates them by Ide. It then
 * updates or inserts each one against the remote category list, reads that list again, and writes
 * newly assigned remote ids back through updateIdIfood. listCardapio reads the remote menu back,
 * one item request per category.
 */
using ApiIfood.Providers;
using ApiIfood.Requests;
using ApiIfood.Responses;
using DAL;
using Entity;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System;
using Util.Extensions;
using DALCore.Databases.SqlRecords;
using System.Linq.Expressions;
using DAL.DataRecords;

namespace BLL.Ifood
{
    public class CategoriaIfoodBLL
    {
        #region Métodos públicos

        public static void syncCategorias(List<Produto> listProdutosForIfood)
        {
            IfoodBLL.insertLog("> Iniciando sincronia das Categorias...", true);
            List<Classificacao_Mercadologica> listClassMercAtivasForIfood;
            List<Classificacao_Mercadologica> listClassMercAtualizadas;

            // Keeps products flagged SINCRONIZAR and reduces their classifications to one per Ide,
            // the first seen; three products sharing a classification yield one entry.
            listClassMercAtivasForIfood = listProdutosForIfood
                .Where(i => (Entity.Produto.SINCRONIZAR_IFOOD)i.SincronizarIfood == Entity.Produto.SINCRONIZAR_IFOOD.SINCRONIZAR)
                .Select(i => i.Classificacao_Mercadologica).GroupBy(i => i.Ide).Select(i => i.FirstOrDefault()).ToList();

            // Adds classifications of flagged products outside this list that changed since
            // DateToSync, so a classification edited on its own is still sent.
            listClassMercAtualizadas = listClassMercAtualizadasForIfood(listProdutosForIfood.Select(i => i.Codigo).ToList());

            listClassMercAtivasForIfood.AddRange(listClassMercAtualizadas);
            // Deduplicates again after the merge; entries from the product list come first, so
            // they win over a query row with the same Ide.
            listClassMercAtivasForIfood = listClassMercAtivasForIfood.GroupBy(i => i.Ide).Select(i => i.FirstOrDefault()).ToList();

            if (!listClassMercAtivasForIfood.Any())
                IfoodBLL.insertLog(">------ Não foram encontrados registros para serem sincronizados.", false);
            else
            {
                List<CategoriaResponse> listCategorias = listCategoria();

                foreach (var categoria in listClassMercAtivasForIfood)
                {
                    // Update only when a remote id is stored and iFood lists a category whose
                    // externalCode is the Ide; otherwise post, even if the stored id matches
                    // nothing remote.
                    if (categoria.IdIfood.isNotEmpty() && listCategorias.Any(i => i.externalCode.Equals(categoria.Ide.ToString())))
                        updateCategoria(categoria);
                    else
                        insertCategoria(categoria);
                }

                // Read again so the categories just posted show up with their remote ids.
                listCategorias = listCategoria();

                foreach (var categoria in listClassMercAtivasForIfood.Where(i => i.IdIfood.isEmpty()))
                {
                    // Matched by externalCode, the Ide as string; with no match an empty
                    // CategoriaResponse is used so the id check below still runs.
                    var listCategoryId = listCategorias.FirstOrDefault(i => i.externalCode.Equals(categoria.Ide.ToString())) ?? new CategoriaResponse();
                    // No remote id found: one more PUT is tried, and a 404 from it is ignored.
                    if (listCategoryId.id.isEmpty())
                        updateCategoria(categoria);

                    // Runs whether or not a match was found; the stored value is toGuid of the
                    // remote id.
                    categoria.IdIfood = listCategoryId.id.toGuid();

                    updateIdIfood(categoria);
                }

                IfoodBLL.insertLog(">------ Categorias sincronizadas com sucesso! (" + listClassMercAtivasForIfood.Count + " registros)", false);
            }
        }

        /// <summary>
        /// syncCategorias passes the codes of every product it received. Returns classifications
        /// whose products are flagged and not Adicional, whose status is not EXCLUIDO, and where
        /// the classification or its Classe, Subclasse, Grupo or Familia changed on or after
        /// DateToSync.
        /// </summary>
        public static List<Classificacao_Mercadologica> listClassMercAtualizadasForIfood(List<string> listCodigoProdutoIgnorado)
        {
            Classificacao_MercadologicaDAL db = new Classificacao_MercadologicaDAL();
            // The join and filters below read ProdutoDR's alias and columns, so it is set first.
            db.tbl.ProdutoDR = new DALCore.DataRecords.ProdutoCoreDR();

            db.select = db.tbl.allFields() + ", " +
                        db.tbl.ClasseDR.allFields() + ", " +
                        db.tbl.SubclasseDR.allFields() + ", " +
                        db.tbl.GrupoDR.allFields() + ", " +
                        db.tbl.FamiliaDR.allFields();

            // Plain joins: a classification comes back once per matching product, and one missing
            // any hierarchy level is left out.
            db.join = @"
                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.JOIN, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Ide, () => db.tbl.ProdutoDR.Classificacao_Mercadologica__Ide, db.tbl.TABLE_ALIAS) + @"
                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.JOIN, db.tbl.ClasseDR.TABLE_ALIAS, () => db.tbl.ClasseId, () => db.tbl.ClasseDR.Codigo) + @"
                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.JOIN, db.tbl.SubclasseDR.TABLE_ALIAS, () => db.tbl.SubclasseId, () => db.tbl.SubclasseDR.Codigo) + @"
                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.JOIN, db.tbl.GrupoDR.TABLE_ALIAS, () => db.tbl.GrupoId, () => db.tbl.GrupoDR.Codigo) + @"
                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.JOIN, db.tbl.FamiliaDR.TABLE_ALIAS, () => db.tbl.FamiliaId, () => db.tbl.FamiliaDR.Codigo) + @"
                        ";

            // Parentheses keep the OR group of five change dates from binding to the product
            // conditions.
            db.where = "(" + SqlFilter.equal(() => db.tbl.ProdutoDR.SincronizarIfood) + @" AND 
                          " + SqlFilter.equal(() => db.tbl.ProdutoDR.Adicional) + @" AND 
                          " + SqlFilter.notEqual(() => db.tbl.Status) + @") AND 
                          (" + SqlFilter.greaterEqual(() => db.tbl.DataAlteracao) + @" OR 
                          " + SqlFilter.greaterEqual(() => db.tbl.ClasseDR.DataAlteracao) + @" OR 
                          " + SqlFilter.greaterEqual(() => db.tbl.SubclasseDR.DataAlteracao) + @" OR 
                          " + SqlFilter.greaterEqual(() => db.tbl.GrupoDR.DataAlteracao) + @" OR
                          " + SqlFilter.greaterEqual(() => db.tbl.FamiliaDR.DataAlteracao) + @")";

            // Skipped for an empty list so no empty exclusion is added.
            if (listCodigoProdutoIgnorado.Any())
                db.where += " AND " + SqlFilter.notInForString(() => db.tbl.ProdutoDR.Codigo, listCodigoProdutoIgnorado);

            // Each parameter is named from the same field expression as its filter; all five dates
            // carry IfoodBLL.DateToSync.
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.SincronizarIfood), System.Data.SqlDbType.Int, ((int)Produto.SINCRONIZAR_IFOOD.SINCRONIZAR)),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Adicional), System.Data.SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.EXCLUIDO.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao), System.Data.SqlDbType.DateTime, IfoodBLL.DateToSync),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClasseDR.DataAlteracao), System.Data.SqlDbType.DateTime, IfoodBLL.DateToSync),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.SubclasseDR.DataAlteracao), System.Data.SqlDbType.DateTime, IfoodBLL.DateToSync),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.GrupoDR.DataAlteracao), System.Data.SqlDbType.DateTime, IfoodBLL.DateToSync),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.FamiliaDR.DataAlteracao), System.Data.SqlDbType.DateTime, IfoodBLL.DateToSync),
            };

            return db.listJoinWithoutFoto();
        }

        /// <summary>
        /// Writes only IdIfood on the row matching obj.Ide; both are bound as GUIDs.
        /// </summary>
        public static void updateIdIfood(Classificacao_Mercadologica obj)
        {
            Classificacao_MercadologicaDAL db = new Classificacao_MercadologicaDAL();

            db.field = SqlFilter.equalOnlyField(() => db.tbl.IdIfood) ?? "";
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.IdIfood), System.Data.SqlDbType.UniqueIdentifier, obj.IdIfood),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            };

            db.updateField();
        }

        #endregion

        #region Métodos privados

        private static List<CategoriaResponse> listCategoria()
        {
            return new CategoriaProvider().listCategoria();
        }

        private static void updateCategoria(Classificacao_Mercadologica categoria)
        {
            try
            {
                var request = new CategoriaRequest().createRequestForUpdate(categoria);
                new CategoriaProvider().putCategoria(request);
            }
            catch (Exception e)
            {
                // A 404 means the category is missing remotely and is skipped; any other failure
                // is rethrown with its original stack.
                if (e.getExceptionMessage().Contains("404")) return;
                throw;
            }
        }

        /// <summary>
        /// No catch, so a POST failure stops the remaining categories in syncCategorias.
        /// </summary>
        private static void insertCategoria(Classificacao_Mercadologica categoria)
        {
            var request = new CategoriaRequest().createRequestForInsert(categoria);
            new CategoriaProvider().postCategoria(request);
        }
        #endregion

        #region Métodos Públicos

        public static List<ProdutoResponse> listItensByCategoria(CategoriaResponse category)
        {
            // A null skus collection becomes an empty list, so callers can always iterate the
            // result.
            var listItens = new CategoriaProvider().listItensByCategoria(category.id.ToString()).skus ?? new List<ProdutoResponse>();
            return listItens;
        }

        /// <summary>
        /// Makes one list request plus one item request per category and fills each response's skus
        /// in place.
        /// </summary>
        public static List<CategoriaResponse> listCardapio()
        {
            var listCategorias = listCategoria();

            foreach (var category in listCategorias)
                category.skus = listItensByCategoria(category);

            return listCategorias;
        }
        #endregion
    }
}
