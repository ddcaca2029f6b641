/*
 * Sends local product prices changed within MercosBLL.DateRangeToSync to the platform. Only rows
 * whose product and non-cost price table already carry platform ids are sent. A row with no
 * platform id of its own is inserted and the returned id is saved locally; any other row is
 * updated. upProdutoPreco is the entry point: it runs the sync, appends the outcome to the shared
 * MercosBLL log and error strings, then reports progress and switches the connection back to
 * local.
 */
using DAL;
using DAL.DataRecords;
using DALCore.Databases.SqlRecords;
using Entity;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Util.Extensions;
using ApiMercos.Providers;
using ApiMercos.Requests;
using Util;
using ApiMercos.Responses;
using System.ComponentModel;
using System;
using Util.Enumerators;

namespace BLL.Mercos
{
    public class ProdutoPrecoMercosBLL
    {
        /// <summary>
        /// Exceptions from the sync are caught and written to logHistory and errorHistory instead
        /// of being rethrown. MercosBLL.step advances only on success. Progress is reported through
        /// MercosBLL.worker.
        /// </summary>
        public static void upProdutoPreco(BackgroundWorker workerMercos)
        {
try
            {
                syncProdutoPrecoMercos();
                MercosBLL.step++;
                MercosBLL.logHistory += string.Format("{0}>------ Tabela PRODUTO PRECO sincronizada com sucesso!{1}", MercosBLL.step, Environment.NewLine);
            }
            catch (Exception ex)
            {
                MercosBLL.logHistory += string.Format("{0}>------ Erro: Falha em um produto preco - {1} {2}", MercosBLL.step, ex.getExceptionMessage(), Environment.NewLine);
                MercosBLL.errorHistory += "Erro: Falha em um produto preco - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                MercosBLL.worker.ReportProgress(10);
                // This sits in finally, so the connection returns to local whether the sync
                // succeeded or failed.
                Connection.Instance.changeToLocal();
            }
        }

        public static List<ProdutoPreco> listProdutoPrecoByProdutos(List<Guid> ides)
        {
            var listResult = new List<ProdutoPreco>();

            // With an empty id list no query runs and an empty list is returned, which avoids
            // building an IN filter with no values.
            if (ides.Any())
            {
                var db = new ProdutoPrecoDAL();
                db.select = $@"{db.tbl.allFields()},
                               {db.tbl.TabelaPrecoDR.allFields()}";
                // If the join builder returns null, the join text stays empty instead of being
                // null.
                db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.TabelaPrecoDR.TABLE_ALIAS, () => db.tbl.TabelaPreco__Ide, () => db.tbl.TabelaPrecoDR.Ide, db.tbl.TABLE_ALIAS) ?? "";
                // The Custo parameter is bound to false, so only prices from non-cost tables are
                // returned. Under the left join, a price with no matching table has a NULL Custo
                // and fails this test.
                db.where = $"({SqlFilter.inForGuid(() => db.tbl.Produto__Ide, ides)}) AND ({SqlFilter.equal(() => db.tbl.TabelaPrecoDR.Custo)})";

                db.param = new List<SqlParameter>()
                {
                    SqlDbParameter.create(SqlFilter.get(()=> db.tbl.TabelaPrecoDR.Custo),System.Data.SqlDbType.Bit, false),                    
                };

                listResult = db.listJoin();
            }

            return listResult;
        }

        public static List<ProdutoPreco> listProdutoForPrecoMercos()
        {
            var db = new ProdutoPrecoDAL();
            // ProdutoDR is created first because the select, join and where text below read its
            // alias and fields.
            db.tbl.ProdutoDR = new ProdutoDR();
            db.select = $@"{db.tbl.allFields()},
                           {SqlField.get(()=>db.tbl.TabelaPrecoDR.Ide)},
                           {SqlField.get(()=>db.tbl.TabelaPrecoDR.IdMercos)},
                           {SqlField.get(()=>db.tbl.ProdutoDR.Codigo)},
                           {SqlField.get(()=>db.tbl.ProdutoDR.Tipo)},
                           {SqlField.get(()=>db.tbl.ProdutoDR.IdMercos)}";
            db.join = $@"{SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.TabelaPrecoDR.TABLE_ALIAS, () => db.tbl.TabelaPreco__Ide, () => db.tbl.TabelaPrecoDR.Ide, db.tbl.TABLE_ALIAS)}
                         {SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Produto__Codigo, () => db.tbl.ProdutoDR.Codigo, "")}";
            // Rows qualify only when changed inside the sync date range, not of service type (as in
            // the product upload), marked for web sync, not ignored, and where both the product and
            // the active non-cost price table already carry a platform id; otherwise the request
            // would have no parent to point at.
            db.where = $@"{SqlFilter.between(() => db.tbl.DataAlteracao)} AND
                          {SqlFilter.notEqual(() => db.tbl.ProdutoDR.Tipo)} AND
                          {SqlFilter.equal(() => db.tbl.ProdutoDR.SincronizaWeb)} AND
                          {SqlFilter.notEqual(() => db.tbl.ProdutoDR.IdMercos)} AND
                          {SqlFilter.notEqual(() => db.tbl.ProdutoDR.Status)} AND
                          {SqlFilter.notEqual(() => db.tbl.TabelaPrecoDR.IdMercos)} AND
                          {SqlFilter.equal(() => db.tbl.TabelaPrecoDR.Inativo)} AND
                          {SqlFilter.equal(() => db.tbl.TabelaPrecoDR.Custo)}";
            // "IN" and "FN" bind the start and end of the between range. A value of zero stands
            // for "no platform id" in both IdMercos filters. The service type is compared by its
            // description text.
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.DataAlteracao, "IN"), System.Data.SqlDbType.DateTime,MercosBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.DataAlteracao, "FN"), System.Data.SqlDbType.DateTime,MercosBLL.DateRangeToSync.EndDate),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.ProdutoDR.Tipo), System.Data.SqlDbType.VarChar,Produto.TIPO.SERVIÇO.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.ProdutoDR.SincronizaWeb), System.Data.SqlDbType.Bit,true),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.ProdutoDR.IdMercos), System.Data.SqlDbType.Int, 0),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.ProdutoDR.Status), System.Data.SqlDbType.Int, Registro.Status.Ignorado.toInt()),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.TabelaPrecoDR.IdMercos), System.Data.SqlDbType.Int, 0),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.TabelaPrecoDR.Inativo), System.Data.SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.TabelaPrecoDR.Custo), System.Data.SqlDbType.Bit, false),
            };

            return db.listForMercos();
        }

        public static void syncProdutoPrecoMercos()
        {
            // A null query result is treated as an empty list, so nothing is sent.
            var list = listProdutoForPrecoMercos() ?? new List<ProdutoPreco>();
            // Items are sent one at a time. The first exception ends the loop, and items sent
            // before it stay sent.
            foreach (var item in list)
                saveProdutoPrecoMercos(item);
        }

        public static void saveProdutoPrecoMercos(ProdutoPreco produtoPreco)
        {
            try
            {
                // An IdMercos of zero means the price was never created on the platform.
                if (produtoPreco.IdMercos.isZero())
                    insertProdutoPrecoMercos(produtoPreco);
                else
                    updateProdutoPrecoMercos(produtoPreco);
            }
            catch (Exception err)
            {
                // The original error is wrapped with the price and product Ides so the log shows
                // which row failed. The message reads produtoPreco.Produto, so that must be
                // loaded.
                throw new Exception($"ProdutoPreco: {produtoPreco.Ide} - ProdutoIde: {produtoPreco.Produto.Ide} - error: {err.getCompleteExceptionMessage()}");
            }
        }

        private static void insertProdutoPrecoMercos(ProdutoPreco produtoPreco)
        {
            ProdutoPrecoProvider produtoPrecoProvider = new ProdutoPrecoProvider();

            // The parent ids come from the price table and product fields filled by the sync
            // query.
            ProdutoPrecoResponse produtoPrecoResponse = produtoPrecoProvider.insertProdutoPreco(new ProdutoPrecoRequest().createProdutoPrecoRequest(produtoPreco, produtoPreco.TabelaPreco.IdMercos, produtoPreco.Produto.IdMercos));

            // The returned id is stored only when present, so later runs update this row instead
            // of inserting it again. If no id comes back, the local id stays zero and the next run
            // tries the insert again.
            if (produtoPrecoResponse.IdMercos.isNotEmpty())
            {
                produtoPreco.IdMercos = produtoPrecoResponse.IdMercos.toInt();
                ProdutoPrecoBLL.save(produtoPreco);
            }
            else
                throw new Exception("A integração não está retornando com o valor do Id Mercos, por favor entrar em contato com o suporte.");
        }

        private static void updateProdutoPrecoMercos(ProdutoPreco produtoPreco)
        {
            ProdutoPrecoProvider produtoPrecoProvider = new ProdutoPrecoProvider();
            // The update result is not inspected and nothing is saved locally, so the local row
            // keeps its existing platform id.
            produtoPrecoProvider.putProdutoPreco(new ProdutoPrecoRequest().createProdutoPrecoRequest(produtoPreco, produtoPreco.TabelaPreco.IdMercos, produtoPreco.Produto.IdMercos));
        }
    }
}
