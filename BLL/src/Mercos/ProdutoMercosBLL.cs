/*
 * Sends locally changed products and their prices to the Mercos API. The entry point runs the
 * whole sync and records the outcome in MercosBLL's shared step counter and log and error
 * histories. The sync loads the products to send with one grouped query, then attaches grade rows
 * and price rows to them in memory. Each product is then created or updated remotely depending on
 * whether it already has a Mercos id. After that its eligible prices are sent. A product created
 * remotely gets the returned id written back to the local table, so later runs update it instead
 * of creating it again.
 */
using ApiMercos.Providers;
using ApiMercos.Requests;
using BLL.Mercos;
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DALCore.DataRecords;
using Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Util.Extensions;

namespace BLL.Mercos
{
    public class ProdutoMercosBLL
    {
        /// <summary>
        /// Any exception from the sync stops the remaining products and lands in the catch, which
        /// appends to both histories without advancing the step counter. The finally block reports
        /// progress and switches the connection back to local whether the sync succeeded or failed.
        /// </summary>
        public static void upProduto(BackgroundWorker workerMercos)
        {
            try
            {
                syncProdutoMercos();
                // The step only advances on success, so an error line reuses the previous step
                // number.
                MercosBLL.step++;
                MercosBLL.logHistory += string.Format("{0}>------ Tabela PRODUTO sincronizada com sucesso!{1}", MercosBLL.step, Environment.NewLine);
            }
            catch (Exception ex)
            {
                MercosBLL.logHistory += string.Format("{0}>------ Erro: Falha em um produto - {1} {2}", MercosBLL.step, ex.getExceptionMessage(), Environment.NewLine);
                MercosBLL.errorHistory += "Erro: Falha em um produto - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                MercosBLL.worker.ReportProgress(10);
                Connection.Instance.changeToLocal();
            }
        }
        /// <summary>
        /// Selects products of the logged-in filial that are not services and are flagged for web
        /// sync. A product qualifies when either the product itself or its stock row changed within
        /// MercosBLL.DateRangeToSync. The rows come back with stock quantities summed, grade rows
        /// attached and prices attached.
        /// </summary>
        public static List<Produto> listProdutoForMercos()
        {
            ProdutoDAL db = new ProdutoDAL();
            // The stock relation is created here before the select, join and filter expressions
            // refer to its fields.
            db.tbl.Estoque_AtualDR = new Estoque_AtualCoreDR();

            db.select = SqlField.get(() => db.tbl.Ide) + ",\r\n                           " +
                        SqlField.get(() => db.tbl.Codigo) + ",\r\n                           " +
                        SqlField.get(() => db.tbl.Codigo_EAN) + ",\r\n                           " +
                        SqlField.get(() => db.tbl.Codigo_Fabricante1) + ",\r\n                           " +
                        SqlField.get(() => db.tbl.Codigo_Fabricante2) + ",\r\n                           " +
                        SqlField.get(() => db.tbl.NCM) + ",\r\n                           " +
                        SqlField.get(() => db.tbl.ClasseImposto__Ide) + ",\r\n                           " +
                        SqlField.get(() => db.tbl.Nome) + ",\r\n                           " +
                        SqlField.get(() => db.tbl.Tipo) + ",\r\n                           " +
                        SqlField.get(() => db.tbl.IdMercos) + ",\r\n                           " +
                        SqlField.get(() => db.tbl.Comissao_Perc) + ",\r\n                           " +
                        SqlField.get(() => db.tbl.Peso_Bruto) + ",\r\n                           " +
                        SqlField.get(() => db.tbl.Inativo) + ",\r\n                           " +
                        SqlField.get(() => db.tbl.Status) + ",\r\n                           " +
                        SqlField.get(() => db.tbl.Obs) + ",\r\n                           " +
                        SqlField.get(() => db.tbl.Unidade_VendaDR.Ide) + ",\r\n                           " +
                        SqlField.get(() => db.tbl.Unidade_VendaDR.Unidade) + ",\r\n                           " +
                        SqlField.get(() => db.tbl.ClasseDR.Codigo) + ",\r\n                           " +
                        SqlField.get(() => db.tbl.ClasseDR.IdMercos) + ",\r\n                           " +
                        SqlFunction.getSum(() => db.tbl.Estoque_AtualDR.Qtde, () => db.tbl.Estoque_AtualDR.Qtde) + "\r\n                           ";
            // These are all inner joins, so a product lacking a sale unit, a class, or a stock row
            // for this filial is left out of the result entirely.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Unidade_VendaDR.TABLE_ALIAS, () => db.tbl.Unidade_Venda__Ide, () => db.tbl.Unidade_VendaDR.Ide, db.tbl.TABLE_ALIAS, null, null) + "\r\n                         " +
                      SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ClasseDR.TABLE_ALIAS, () => db.tbl.Classe, () => db.tbl.ClasseDR.Codigo, "", null, null) + "\r\n                         " +
                      SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Estoque_AtualDR.TABLE_ALIAS, () => db.tbl.Estoque_AtualDR.Produto, () => db.tbl.Codigo, "", null, null) + "\r\n                         ";
            // The two between filters are combined with OR, so a stock-only change inside the date
            // window is enough to resend the product.
            db.where = SqlFilter.equal(() => db.tbl.Estoque_AtualDR.Filial, null, null) + " AND\r\n                          (" + SqlFilter.between(() => db.tbl.Ultima_Alteracao) + " OR " + SqlFilter.between(() => db.tbl.Estoque_AtualDR.Data_Alteracao) + ") AND\r\n                          " + SqlFilter.notEqual(() => db.tbl.Tipo) + " AND\r\n                          " + SqlFilter.equal(() => db.tbl.SincronizaWeb, null, null);
            // The IN and FN variants give the lower and upper bounds of each between filter, both
            // taken from the same sync window.
            db.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Estoque_AtualDR.Filial, null, null), System.Data.SqlDbType.Int, Login.get.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ultima_Alteracao, "IN"), System.Data.SqlDbType.DateTime, MercosBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ultima_Alteracao, "FN"), System.Data.SqlDbType.DateTime, MercosBLL.DateRangeToSync.EndDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Estoque_AtualDR.Data_Alteracao, "IN"), System.Data.SqlDbType.DateTime, MercosBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Estoque_AtualDR.Data_Alteracao, "FN"), System.Data.SqlDbType.DateTime, MercosBLL.DateRangeToSync.EndDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), System.Data.SqlDbType.VarChar, Produto.TIPO.SERVIÇO.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.SincronizaWeb), System.Data.SqlDbType.Bit, true)
            };
            // Every non-aggregated column of the select must appear here, because the stock
            // quantity is summed. Adding a field to the select without adding it here would break
            // the query.
            db.groupby = SqlField.tableAndField(() => db.tbl.Ide) + ",\r\n                            " +
                         SqlField.tableAndField(() => db.tbl.Codigo) + ",\r\n                            " +
                         SqlField.tableAndField(() => db.tbl.Codigo_EAN) + ",\r\n                            " +
                         SqlField.tableAndField(() => db.tbl.Codigo_Fabricante1) + ",\r\n                            " +
                         SqlField.tableAndField(() => db.tbl.Codigo_Fabricante2) + ",\r\n                            " +
                         SqlField.tableAndField(() => db.tbl.NCM) + ",\r\n                            " +
                         SqlField.tableAndField(() => db.tbl.ClasseImposto__Ide) + ",\r\n                            " +
                         SqlField.tableAndField(() => db.tbl.Nome) + ",\r\n                            " +
                         SqlField.tableAndField(() => db.tbl.Tipo) + ",\r\n                            " +
                         SqlField.tableAndField(() => db.tbl.IdMercos) + ",\r\n                            " +
                         SqlField.tableAndField(() => db.tbl.Comissao_Perc) + ",\r\n                            " +
                         SqlField.tableAndField(() => db.tbl.Peso_Bruto) + ",\r\n                            " +
                         SqlField.tableAndField(() => db.tbl.Inativo) + ",\r\n                            " +
                         SqlField.tableAndField(() => db.tbl.Status) + ",\r\n                            " +
                         SqlField.tableAndField(() => db.tbl.Obs) + ",\r\n                            " +
                         SqlField.tableAndField(() => db.tbl.Unidade_VendaDR.Ide) + ",\r\n                            " +
                         SqlField.tableAndField(() => db.tbl.Unidade_VendaDR.Unidade) + ",\r\n                            " +
                         SqlField.tableAndField(() => db.tbl.ClasseDR.Codigo) + ",\r\n                            " +
                         SqlField.tableAndField(() => db.tbl.ClasseDR.IdMercos) + "\r\n                            ";

            List<Produto> prods = db.listForMercos();

            // The grade lookup runs only when at least one product is a grade. It queries by the
            // distinct codes of all returned products, not just the grade ones, and then matches
            // the rows back by Codigo. Non-grade products keep their SelectedGrades untouched.
            if (prods.Any(i => i.isGrade()))
            {
                List<ProdutoGrade> grades = ProdutoGradeBLL.list(prods.GroupBy(i => i.Codigo).Select(i => i.First().Codigo).ToList());

                foreach (var prod in prods.Where(i => i.isGrade()))
                {
                    prod.SelectedGrades = grades.Where(i => i.Produto__Codigo.Equals(prod.Codigo)).ToList();
                }
            }

            fillProdutoPreco(prods);

            return prods;
        }
        /// <summary>
        /// Fetches prices for all products in a single call and then filters them per product by
        /// Ide. A product without prices ends up with an empty list rather than null, which
        /// saveProdutoMercos relies on when it iterates Precos.
        /// </summary>
        private static void fillProdutoPreco(List<Produto> lo)
        {
            var precos = ProdutoPrecoMercosBLL.listProdutoPrecoByProdutos(lo.Select(i => i.Ide).ToList());

            foreach (var p in lo)
                p.Precos = precos.Where(i => i.Produto__Ide.Equals(p.Ide)).ToList();
        }
        public static void syncProdutoMercos()
        {
            // A null result is treated as nothing to send.
            List<Produto> ps = listProdutoForMercos() ?? new List<Produto>();

            foreach (var p in ps)
                saveProdutoMercos(p);
        }
        /// <summary>
        /// The product is sent before its prices. After an insert, the product object already
        /// carries its new IdMercos when each price is handed over through pp.Produto. Only prices
        /// whose table is linked to Mercos (IdMercos above zero) and is active are sent.
        /// </summary>
        public static void saveProdutoMercos(Produto produto)
        {
            if (produto.IdMercos.isZero())
                insertProdutoMercos(produto);
            else
                updateProdutoMercos(produto);

            foreach (var pp in produto.Precos.Where(i => i.TabelaPreco.IdMercos.isGreaterThanZero() && !i.TabelaPreco.Inativo))
            {
                pp.Produto = produto;
                ProdutoPrecoMercosBLL.saveProdutoPrecoMercos(pp);
            }
        }
        /// <summary>
        /// An empty id in the response throws, which aborts the whole product loop in upProduto. On
        /// success, the id is converted to int and persisted by product code.
        /// </summary>
        private static void insertProdutoMercos(Produto produto)
        {
            ProdutoProvider pp = new ProdutoProvider();
            var pres = pp.insertProduto(new ProdutoRequest().createProdutoRequest(produto, produto.Unidade.Unidade, produto.objClasse.IdMercos));

            if (pres.IdMercos.isNotEmpty())
            {
                produto.IdMercos = pres.IdMercos.toInt();
                updateIdMercosProduto(produto);
            }
            else
                throw new Exception("A integração não está retornando com o valor do Id Mercos, por favor entrar em contato com o suporte.");
        }
        private static void updateProdutoMercos(Produto produto)
        {
            ProdutoProvider pp = new ProdutoProvider();
            pp.putProduto(new ProdutoRequest().createProdutoRequest(produto, produto.Unidade.Unidade, produto.objClasse.IdMercos));
        }
        /// <summary>
        /// Updates only the IdMercos column, matching rows by Codigo rather than Ide, so every row
        /// sharing that code receives the id.
        /// </summary>
        public static void updateIdMercosProduto(Produto produto)
        {
            ProdutoDAL db = new ProdutoDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.IdMercos) ?? "";
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Codigo) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.IdMercos), System.Data.SqlDbType.VarChar, produto.IdMercos),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.VarChar, produto.Codigo)
            };
            db.updateField();
        }
    }
}
