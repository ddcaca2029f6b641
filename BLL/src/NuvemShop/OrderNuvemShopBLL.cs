/*
 * Builds a joined list of stock movement rows with each product's classification, brand, price in
 * one price table and stock quantity for the logged-in branch, and writes the outcome into
 * NuvemShopBLL's shared logs. sendOrders calls listJoinForNuvemShop, walks the rows only to track
 * a code for error messages, then appends a success or failure line and reports progress on
 * NuvemShopBLL.worker. The two update helpers each fill a DAL object's field, where and param
 * members and then call updateField, so those three members must be set before that call.
 */
using ApiNuvemShop.Provider;
using ApiNuvemShop.Request;
using ApiNuvemShop.Response;
using BLL.Configs;
using DAL;
using DAL.DataRecords;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using Util;
using Util.Extensions;
using static Entity.Movimento_Produto;

namespace BLL.NuvemShop
{
    /// <summary>
    /// Lists products by price table and branch; the field update helpers below write store ids
    /// back.
    /// </summary>
    public class OrderNuvemShopBLL
    {
        public static void sendOrders(Guid ideTabelaPreco)
        {
            // Declared outside the try so both catch blocks can print it; it stays empty when the
            // failure comes before any row is visited, as in the query.
            string codigo = string.Empty;

            try
            {
                // The query runs inside the try, so a database failure is logged as a product
                // failure with an empty code instead of leaving the method.
                List<Movimento_Produto> mList = listJoinForNuvemShop(ideTabelaPreco);

                // Only records whose Tipo differs from Produto are visited, and each one only sets
                // codigo, so an error message names the last code reached.
                mList.Where(i => !i.Tipo.Equals(TIPO.Produto.toStringDescription())).ToList()
                    .ForEach(i =>
                    {
                        codigo = i.getCodigo_PadraoFilial;
                    });

                // The count covers every joined row, including those the filter above skipped.
                NuvemShopBLL.logHistory += $"{NuvemShopBLL.step}{">------ Produtos enviados para NuvemShop com sucesso!"} ({mList.Count} {"registros"}) {Environment.NewLine}";
            }
            catch (ApiNuvemShop.Exceptions.ApiRequestException ex)
            {
                // This line carries no "Erro" text of its own, so unless the API message contains
                // it, runSyncNuvemShop still saves the last sync date after an API failure.
                NuvemShopBLL.logHistory += $"{NuvemShopBLL.step} - Produto:{codigo} - {ex.HTTPStatusCode} {ex.Message} {Environment.NewLine}";
                NuvemShopBLL.errorHistory += $"{ex.HTTPStatusCode} {ex.Message} {Environment.NewLine}";
            }
            catch (Exception ex)
            {
                // The "Erro" text in this line makes runSyncNuvemShop skip saving the sync date
                // for the run.
                NuvemShopBLL.logHistory += $"{NuvemShopBLL.step}{">------ Erro: Falha no produto (código): "} {codigo} - {ex.getExceptionMessage()} {Environment.NewLine}";
                NuvemShopBLL.errorHistory += $"{"Erro: Falha no produto (código): "} {codigo} - {ex.getExceptionMessage()} {Environment.NewLine}";
            }
            finally
            {
                // Runs on success and on both failure paths, so the shared worker advances once
                // per call either way.
                NuvemShopBLL.worker.ReportProgress(10);
            }
        }

        /// <summary>
        /// Updates only the store id, variant id and change date, found by Ide, leaving other
        /// columns as they are.
        /// </summary>
        private static void updateFieldsProdutoNuvemShop(Produto obj)
        {
            ProdutoDAL db = new ProdutoDAL();

            // Each column named in field and where has a parameter below built from the same
            // column expression; adding a column needs both.
            db.field = $@"{SqlFilter.equalOnlyField(() => db.tbl.IdNuvemShop)},
                          {SqlFilter.equalOnlyField(() => db.tbl.IdVariantNuvemShop)},
                          {SqlFilter.equalOnlyField(() => db.tbl.Ultima_Alteracao)}";
            db.where = $@"({SqlFilter.equalOnlyField(() => db.tbl.Ide)})";
            // The change date is stamped with the current time here, not read from obj.
            db.param = new List<System.Data.SqlClient.SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.IdNuvemShop), System.Data.SqlDbType.Int, obj.IdNuvemShop),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.IdVariantNuvemShop), System.Data.SqlDbType.Int, obj.IdVariantNuvemShop),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ultima_Alteracao), System.Data.SqlDbType.DateTime, DateTime.Now),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
                };

            db.updateField();
        }

        /// <summary>
        /// Same narrow update for a photo: store id and change date, found by Ide.
        /// </summary>
        private static void updateFieldsFotoNuvemShop(Foto obj)
        {
            // Same pattern as the product helper, with DataAlteracao as the photo's change date
            // column.
            FotoDAL db = new FotoDAL();

            db.field = $@"{SqlFilter.equalOnlyField(() => db.tbl.IdNuvemShop)},
                          {SqlFilter.equalOnlyField(() => db.tbl.DataAlteracao)}";
            db.where = $@"({SqlFilter.equalOnlyField(() => db.tbl.Ide)})";
            // As in the product helper, each column named in field and where has a parameter here,
            // and the date is the current time.
            db.param = new List<System.Data.SqlClient.SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.IdNuvemShop), System.Data.SqlDbType.Int, obj.IdNuvemShop),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao), System.Data.SqlDbType.DateTime, DateTime.Now),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
                };

            db.updateField();
        }

        /// <summary>
        /// Inner joins drop products with no classification, brand, price in the table, or stock
        /// row.
        /// </summary>
        public static List<Movimento_Produto> listJoinForNuvemShop(Guid ideTabelaPreco)
        {
            Movimento_ProdutoDAL db = new Movimento_ProdutoDAL();
            // The select and the stock join below read this record's alias and fields, so it must
            // be assigned before they are built.
            db.tbl.ProdutoDR.Estoque_AtualDR = new DALCore.DataRecords.Estoque_AtualCoreDR();

            // Every field of the movement, classification, brand and price records is read, but
            // only Qtde from stock.
            db.select = db.tbl.allFields() + @",
                           " + db.tbl.ProdutoDR.Classificacao_MercadologicaDR.allFields() + @",
                           " + db.tbl.ProdutoDR.MarcaDR.allFields() + @",
                           " + db.tbl.ProdutoDR.ProdutoPrecoDR.allFields() + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Estoque_AtualDR.Qtde);

            // The stock join also requires an equality on ProdutoGrade__Ide, bound to a parameter
            // below; because the join is inner, a product with no stock row meeting it is dropped.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Produto__Ide, () => db.tbl.ProdutoDR.Ide, db.tbl.TABLE_ALIAS) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoDR.Classificacao_MercadologicaDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Classificacao_Mercadologica__Ide, () => db.tbl.ProdutoDR.Classificacao_MercadologicaDR.Ide, "") + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoDR.MarcaDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Marca, () => db.tbl.ProdutoDR.MarcaDR.Ide, "") + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoDR.ProdutoPrecoDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Ide, () => db.tbl.ProdutoDR.ProdutoPrecoDR.Produto__Ide, "") + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoDR.Estoque_AtualDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Ide, () => db.tbl.ProdutoDR.Estoque_AtualDR.Produto__Ide, "") + " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Estoque_AtualDR.ProdutoGrade__Ide);

            // Price is filtered to the given table and stock to the logged-in branch, so the
            // result depends on Login.get.Filial.
            db.where = $@"(
                          {SqlFilter.equal(() => db.tbl.ProdutoDR.ProdutoPrecoDR.TabelaPreco__Ide)} AND
                          {SqlFilter.equal(() => db.tbl.ProdutoDR.Estoque_AtualDR.Filial)})";

            // The ProdutoGrade__Ide parameter serves the stock join condition rather than the
            // where clause; the other two feed the where.
            db.param = new List<System.Data.SqlClient.SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.ProdutoPrecoDR.TabelaPreco__Ide), System.Data.SqlDbType.UniqueIdentifier, ideTabelaPreco),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Estoque_AtualDR.ProdutoGrade__Ide),
                    System.Data.SqlDbType.UniqueIdentifier, Guid.Empty),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Estoque_AtualDR.Filial), System.Data.SqlDbType.Int, Login.get.Filial.Codigo)
                };

            // Runs the assembled select, joins, filter and parameters in one query.
            return db.listJoin();
        }
    }
}
