/*
 * Builds a stock-position report per product for one branch and price table, estimating each
 * product's quantity at the report date. The current stock row is adjusted by reversing every
 * effected stock movement dated after that date, up to today. The query is assembled piece by
 * piece on one data-access object: select, join, where, parameters, group by and an optional
 * having. It must be complete before one of the two list calls runs. The rows are then
 * post-processed in memory for grade variants and manufactured items, and sorted. A second method
 * totals the resulting rows by tax class.
 */
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Parameters.Reports.Estoque;
using Entity.Reports;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Util.Extensions;

namespace BLL.Reports
{
    /// <summary>
    /// Stateless report service; both methods are static and share nothing between calls.
    /// </summary>
    public class RelModeloP7BLL
    {
        /// <summary>
        /// Returns one row per product and grade with its reconstructed quantity, price and tax
        /// class, filtered and ordered by the options in the parameter object.
        /// </summary>
        public static List<RelModeloP7> list(RelModeloP7Parameter parameter)
        {
            // Each call uses a fresh data-access object, so the SQL fragments and parameters
            // appended below never leak between reports.
            DAL.Reports.RelModeloP7DAL db = new DAL.Reports.RelModeloP7DAL();
            // The last column is current stock plus a signed sum over later movements, undoing
            // them. An exit adds its quantity back and an entry subtracts it. A transfer with an
            // empty related id subtracts. A related transfer adds its quantity when the
            // composition says it alters the parent stock. Otherwise it adds quantity times the
            // related movement's quantity. Example: current 10, a later exit of 3 and a later
            // entry of 5 give 10 + 3 - 5 = 8.
            db.select =
                // Id
                SqlField.get(() => db.tbl.ProdutoDR.Ide) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Ordenacao) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Nome) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1_Ordenacao) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2_Ordenacao) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN_Ordenacao) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Tipo) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Fabricado) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Unidade_VendaDR.Unidade) + @",
                           " + SqlField.get(() => db.tbl.Estoque_AtualDR.Produto__Codigo_Grade) + @",
                           " + SqlField.get(() => db.tbl.Estoque_AtualDR.Qtde) + @",
                           " + SqlField.get(() => db.tbl.Produto_PrecoDR.Preco) + @",
                           " + SqlField.get(() => db.tbl.ClasseImpostoDR.Ide) + @",
                           " + SqlField.get(() => db.tbl.ClasseImpostoDR.Codigo) + @",
                           " + SqlField.get(() => db.tbl.ClasseImpostoDR.Nome) + @",
                           " + SqlField.tableAndField(() => db.tbl.Estoque_AtualDR.Qtde) + @" + 
                                " + SqlFunction.getSum(() => db.tbl.Qtde, null, null, $@"CASE {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo)} WHEN '{Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription()}' THEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde)} ELSE 
                                  (CASE {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo)} WHEN '{Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()}' THEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde)} * - 1 ELSE 
                                  (CASE WHEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo)} = '{Movimento.TIPO_MOVIMENTO.TRANSFERENCIA.toStringDescription()}' AND {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Relacionado__Ide)} = '{Guid.Empty}' THEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde)} * - 1 ELSE 
                                  (CASE WHEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo)} = '{Movimento.TIPO_MOVIMENTO.TRANSFERENCIA.toStringDescription()}' AND {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Relacionado__Ide)} <> '{Guid.Empty}' AND {SqlField.tableAndField(() => db.tbl.ProdutoComposicaoDR.TipoBaixaComposicao)} = {ProdutoComposicao.TIPO_BAIXA.AlteraEstoquePai.toInt()} THEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde)} ELSE
                                  (CASE WHEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo)} = '{Movimento.TIPO_MOVIMENTO.TRANSFERENCIA.toStringDescription()}' AND {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Relacionado__Ide)} <> '{Guid.Empty}' AND {SqlField.tableAndField(() => db.tbl.ProdutoComposicaoDR.TipoBaixaComposicao)} = {ProdutoComposicao.TIPO_BAIXA.NaoAlteraEstoquePai.toInt()} THEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde)} * {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde, "relacionado")} END) END) END) END) END", true, "", true) + @"
                          "
            ;
            // Price and tax class are inner joins, so a product with no price in the chosen table
            // or no tax class is left out. Movements are left joined with their headers. Only
            // those in the date window, for the branch, effected and not reversed are counted. A
            // second copy aliased relacionado fetches the linked movement used by the transfer
            // branches.
            db.join =
                $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.UnidadeDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Unidade_Venda__Ide, () => db.tbl.UnidadeDR.Ide, db.tbl.ProdutoDR.TABLE_ALIAS)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Estoque_AtualDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Codigo, () => db.tbl.Estoque_AtualDR.Produto, "")} AND {SqlFilter.equal(() => db.tbl.Estoque_AtualDR.Filial)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Produto_PrecoDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Codigo, () => db.tbl.Produto_PrecoDR.Produto__Codigo, "")}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ClasseImpostoDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.ClasseImposto__Ide, () => db.tbl.ClasseImpostoDR.Ide, "")}
                         LEFT JOIN ({db.tbl.Movimento_ProdutoDR.TABLE_ALIAS} INNER JOIN {db.tbl.MovimentoDR.TABLE_ALIAS} ON ({SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Movimento__Ide)} = {SqlField.tableAndField(() => db.tbl.MovimentoDR.Ide)} 
                         AND {SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data, null, "IN", "FN")} AND {SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque)} AND {SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.Desefetivado_Estoque)} AND {SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo)})) ON {SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo)} = {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Produto__Codigo)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Relacionado__Ide, () => db.tbl.Movimento_ProdutoDR.Ide, "", null, "relacionado")} AND {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Relacionado__Ide)} <> '{Guid.Empty}'
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoComposicaoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Produto__Ide, () => db.tbl.ProdutoComposicaoDR.Produto__Ide, "", "relacionado")}
                        "
            ;
            // The status filter is paired below with the Removido value through notEqual, so
            // removed products never appear.
            db.where +=
                SqlFilter.equal(() => db.tbl.Estoque_AtualDR.Filial) + @" AND
                           " + SqlFilter.equal(() => db.tbl.Produto_PrecoDR.TabelaPreco__Ide) + @" AND
                           " + SqlFilter.notEqual(() => db.tbl.ProdutoDR.Status) + @"
                          "
            ;
            // The branch code is bound twice because the stock filter and the movement-header
            // filter use different parameter names. The window starts at the day after the report
            // date and runs to the end of today. Movements on or before the report date are kept
            // in the estimate.
            db.param.AddRange(new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Estoque_AtualDR.Filial), SqlDbType.Int, parameter.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, parameter.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto_PrecoDR.TabelaPreco__Ide), SqlDbType.UniqueIdentifier, parameter.TabelaPreco.Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Removido.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque), SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Desefetivado_Estoque), SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), SqlDbType.DateTime, parameter.Data.AddDays(1).endOfDay()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), SqlDbType.DateTime, DateTime.Now.Date.endOfDay())
            });
            // An empty tax-class list means no restriction; otherwise only the listed tax-class
            // ids pass.
            if (parameter.ListClasseImposto.Any())
                db.where += " AND " + SqlFilter.inForGuid(() => db.tbl.ClasseImpostoDR.Ide, parameter.ListClasseImposto.Select(i => i.Ide).ToList());
            // Every non-aggregated selected column must appear here, including the current stock
            // quantity that the computed column adds to. A column added to the select has to be
            // added here as well, or the grouped query will not run.
            db.groupby =
                SqlField.tableAndField(() => db.tbl.ProdutoDR.Ide) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Ordenacao) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Nome) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante1) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante1_Ordenacao) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante2) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante2_Ordenacao) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_EAN) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_EAN_Ordenacao) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Tipo) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Fabricado) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Unidade_VendaDR.Unidade) + @",
                            " + SqlField.tableAndField(() => db.tbl.Estoque_AtualDR.Produto__Codigo_Grade) + @",
                            " + SqlField.tableAndField(() => db.tbl.Estoque_AtualDR.Qtde) + @",
                            " + SqlField.tableAndField(() => db.tbl.Produto_PrecoDR.Preco) + @",
                            " + SqlField.tableAndField(() => db.tbl.Produto_PrecoDR.TabelaPreco__Ide) + @",
                            " + SqlField.tableAndField(() => db.tbl.ClasseImpostoDR.Ide) + @",
                            " + SqlField.tableAndField(() => db.tbl.ClasseImpostoDR.Codigo) + @",
                            " + SqlField.tableAndField(() => db.tbl.ClasseImpostoDR.Nome) + @"
                           "
            ;
            // Starts empty so the two optional conditions below can tell whether they are first.
            db.having = string.Empty;
            // Repeats the select's signed-sum expression, because the having clause cannot refer
            // to the column alias. The condition keeps products whose reconstructed quantity is
            // zero or more.
            if (parameter.EstoqueNegativo)
            {
                // Only the second of two conditions needs a joining AND; the first starts an empty
                // clause.
                string having = db.having.isNotEmpty() ? "AND" : string.Empty;
                db.having += @" " + having + @" " + SqlField.tableAndField(() => db.tbl.Estoque_AtualDR.Qtde) + @" + " + SqlFunction.getSum(() => db.tbl.Qtde, null, null, $@"CASE {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo)} WHEN '{Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription()}' THEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde)} ELSE 
                                  (CASE {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo)} WHEN '{Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()}' THEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde)} * - 1 ELSE 
                                  (CASE WHEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo)} = '{Movimento.TIPO_MOVIMENTO.TRANSFERENCIA.toStringDescription()}' AND {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Relacionado__Ide)} = '{Guid.Empty}' THEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde)} * - 1 ELSE 
                                  (CASE WHEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo)} = '{Movimento.TIPO_MOVIMENTO.TRANSFERENCIA.toStringDescription()}' AND {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Relacionado__Ide)} <> '{Guid.Empty}' AND {SqlField.tableAndField(() => db.tbl.ProdutoComposicaoDR.TipoBaixaComposicao)} = {ProdutoComposicao.TIPO_BAIXA.AlteraEstoquePai.toInt()} THEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde)} ELSE
                                  (CASE WHEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo)} = '{Movimento.TIPO_MOVIMENTO.TRANSFERENCIA.toStringDescription()}' AND {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Relacionado__Ide)} <> '{Guid.Empty}' AND {SqlField.tableAndField(() => db.tbl.ProdutoComposicaoDR.TipoBaixaComposicao)} = {ProdutoComposicao.TIPO_BAIXA.NaoAlteraEstoquePai.toInt()} THEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde)} * {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde, "relacionado")} END) END) END) END) END", true, "", false) + @" >= 0";
            }
            // Keeps products whose reconstructed quantity is anything but zero. If both flags are
            // set, only strictly positive quantities remain.
            if (parameter.ProdutosZerados)
            {
                string having = db.having.isNotEmpty() ? "AND" : string.Empty;
                db.having += @" " + having + @" " + SqlField.tableAndField(() => db.tbl.Estoque_AtualDR.Qtde) + @" + " + SqlFunction.getSum(() => db.tbl.Qtde, null, null, $@"CASE {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo)} WHEN '{Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription()}' THEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde)} ELSE 
                                  (CASE {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo)} WHEN '{Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()}' THEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde)} * - 1 ELSE 
                                  (CASE WHEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo)} = '{Movimento.TIPO_MOVIMENTO.TRANSFERENCIA.toStringDescription()}' AND {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Relacionado__Ide)} = '{Guid.Empty}' THEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde)} * - 1 ELSE 
                                  (CASE WHEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo)} = '{Movimento.TIPO_MOVIMENTO.TRANSFERENCIA.toStringDescription()}' AND {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Relacionado__Ide)} <> '{Guid.Empty}' AND {SqlField.tableAndField(() => db.tbl.ProdutoComposicaoDR.TipoBaixaComposicao)} = {ProdutoComposicao.TIPO_BAIXA.AlteraEstoquePai.toInt()} THEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde)} ELSE
                                  (CASE WHEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo)} = '{Movimento.TIPO_MOVIMENTO.TRANSFERENCIA.toStringDescription()}' AND {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Relacionado__Ide)} <> '{Guid.Empty}' AND {SqlField.tableAndField(() => db.tbl.ProdutoComposicaoDR.TipoBaixaComposicao)} = {ProdutoComposicao.TIPO_BAIXA.NaoAlteraEstoquePai.toInt()} THEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde)} * {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde, "relacionado")} END) END) END) END) END", true, "", false) + @" <> 0";
            }

            // The filter and its parameter are added together, excluding products flagged
            // inactive.
            if (parameter.NaoIncluirProdutosInativos)
            {
                db.where += " AND " + SqlFilter.notEqual(() => db.tbl.ProdutoDR.Inativo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Inativo), SqlDbType.Bit, true));
            }
            // The data-access call differs only in whether a having clause is sent, so the empty
            // check chooses it.
            List<RelModeloP7> list = new List<RelModeloP7>();
            if (db.having.isEmpty())
                list = db.listJoinGroupBy();
            else
                list = db.listJoinGroupHaving();            

            // Grade data is fetched only when at least one row carries a grade code.
            if (list.Any(i => i.Produto__Codigo_Grade.isNotEmpty()))
            {
                List<RelModeloP7> listGrade = list.Where(i => i.Produto__Codigo_Grade.isNotEmpty()).ToList();
                // Distinct grade codes are looked up in a single call rather than once per row.
                List<ProdutoGrade> listProductGradeByProduct = ProdutoGradeBLL.listByCodigosGrade(listGrade.GroupBy(i => i.Produto__Codigo_Grade).Select(i => i.First().Produto__Codigo_Grade).ToList());
                // A row whose code has no match gets an empty grade object, so later code can read
                // SelectedGrade without a null check.
                foreach (RelModeloP7 item in listGrade)
                    item.Produto.SelectedGrade = listProductGradeByProduct.FirstOrDefault(i => i.Codigo.Equals(item.Produto__Codigo_Grade)) ?? new ProdutoGrade();

                // Grade-type products without a grade code are summary rows with no stock of their
                // own and are dropped. This removal only runs inside this block.
                list.RemoveAll(i => i.Produto.Tipo.Equals(Produto.TIPO.Grade.toStringDescription()) && i.Produto__Codigo_Grade.isEmpty());
            }

            // Manufactured items are checked against compositions that lower stock on sale,
            // because their stock is not held on the product itself.
            if (list.Any(i => i.Produto.Fabricado))
            {
                // One call returns the compositions for all manufactured product ids at once;
                // their product ids mark the items to adjust.
                List<ProdutoComposicao> listComposition = ProdutoComposicaoBLL.listBaixaEstoqueVendaByIdeProduto(list.Where(i => i.Produto.Fabricado).Select(i => i.Produto.Ide).ToList());
                IEnumerable<Guid> listIdeProdutosPorBaixaNaVenda = listComposition.Select(i => i.Produto__Ide);
                // The matches are copied with ToList before the loop, so removing items from the
                // list inside the loop does not disturb the enumeration.
                list.Where(i => listIdeProdutosPorBaixaNaVenda.Contains(i.Produto.Ide)).ToList().ForEach(p7Item =>
                {
                    // Under the non-negative filter such items are removed outright; otherwise
                    // they stay with quantity forced to zero.
                    if (parameter.EstoqueNegativo)
                        list.Remove(p7Item);
                    else
                        p7Item.Qtde = 0;
                });
            }

            // Stock order is highest quantity first. Code and description orders are ascending.
            // Any other value keeps the order the query returned.
            if (parameter.OrderBy.Equals(RelModeloP7Parameter.ORDEM.Estoque.toInt()))
                list = list.OrderByDescending(i => i.Qtde).ToList();
            else if (parameter.OrderBy.Equals(RelModeloP7Parameter.ORDEM.Codigo.toInt()))
                list = list.OrderBy(i => i.Produto.getCodigo_PadraoFilialOrdenado).ToList();
            else if (parameter.OrderBy.Equals(RelModeloP7Parameter.ORDEM.Descricao.toInt()))
                list = list.OrderBy(i => i.Produto.getNome).ToList();
            // The list can be empty when no product passes the joins, filters and having clause.
            return list;
        }

        /// <summary>
        /// Totals the report rows per tax class, one entry per distinct tax-class code, taking the
        /// class object from the group's first row.
        /// </summary>
        public static List<RelModeloP7ClasseImposto> sumaryByClasseImposto(List<RelModeloP7> lo)
        {
            // Grouping is by code, so rows whose tax-class objects differ but share a code fall
            // into one group.
            IEnumerable<IGrouping<int, RelModeloP7>> query = lo.GroupBy(i => i.ClasseImposto.Codigo);
            // Each group has at least one row, so the first row is never missing. An empty input
            // list gives an empty result. Each total is the sum of the rows' getValorTotal values.
            return query != null ? query.Select(i => new RelModeloP7ClasseImposto() { ClasseImposto = i.FirstOrDefault().ClasseImposto, Valor = i.Sum(j => j.getValorTotal) }).ToList() : new List<RelModeloP7ClasseImposto>();
        }
    }
}
