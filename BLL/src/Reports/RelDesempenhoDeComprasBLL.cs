/*
 * Builds a per-product purchase performance report for one branch: how much was bought and sold
 * over a date range, plus current stock. list is the entry point. It calls listDb, which validates
 * the parameter, composes a grouped SQL query from field expressions, runs it, attaches grade
 * records and sorts the rows. When a Sequencia is given, list runs listDb twice on the same
 * parameter object: first restricted to that sequence for the purchase side, then unrestricted for
 * the sales side. It then copies the sales columns across. Both calls read and change that shared
 * parameter, so the order of the assignments in list matters.
 */
using DAL;
using DAL.DataRecords;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Parameters.Reports.Estoque;
using Entity.Reports;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using Util.Extensions;

namespace BLL.Reports
{
    /// <summary>
    /// Holds only static methods and no state, so every call builds its own DAL object and query
    /// text.
    /// </summary>
    public class RelDesempenhoDeComprasBLL
    {
        /// <summary>
        /// Delegates to the ReportBase validation and checks nothing else on the parameter.
        /// </summary>
        private static void isValid(RelDesempenhoDeComprasParameter parameter)
        {
            parameter.ReportBase.isValid();
           
        }

        /// <summary>
        /// Monta lista de desempenho de compras
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public static List<RelDesempenhoDeCompras> list(RelDesempenhoDeComprasParameter parameter)
        {
            // Without a sequence filter, one query yields both purchase and sales columns for the
            // same movements, so nothing has to be merged.
            if (parameter.Sequencia.isZero()) return listDb(parameter);
            else
            {
                // ShowProdutosSemSaidas is saved and switched off for both queries. Filtering on
                // SaidaQtde before the sales from the second query are copied in would test only
                // the sales of the sequence.
                var semSaidas = parameter.ShowProdutosSemSaidas;
                parameter.ShowProdutosSemSaidas = false;
                // This first query keeps the Sequencia filter, so its purchase columns cover only
                // movements of that sequence.
                var list = listDb(parameter);

                // Clearing Sequencia makes the second query count sales of every sequence in the
                // same range and branch. Sequencia is not set back afterwards, so the caller's
                // parameter object returns with Sequencia 0.
                parameter.Sequencia = 0;
                var listSaida = listDb(parameter);
                parameter.ShowProdutosSemSaidas = semSaidas;

                foreach (var item in list)
                {
                    // A sales row matches by grade code when it has one, otherwise by product
                    // code. Example: a purchase row with grade G1 takes the sales row with grade
                    // G1, and plain product 123 takes the sales row with an empty grade and code
                    // 123. With no match, the sales fields come from a freshly constructed
                    // RelDesempenhoDeCompras.
                    var saida = listSaida.FirstOrDefault(i => (i.Produto__Codigo_Grade.isNotEmpty() && i.Produto__Codigo_Grade.Equals(item.Produto__Codigo_Grade)) || (i.Produto__Codigo_Grade.isEmpty() && i.Produto.Codigo.Equals(item.Produto.Codigo))) ?? new RelDesempenhoDeCompras();
                    item.SaidaQtde = saida.SaidaQtde;
                    item.SaidaValorUnit = saida.SaidaValorUnit;
                    item.SaidaValorTotal = saida.SaidaValorTotal;
                    item.SaidaData = saida.SaidaData;
                }

                // This is the same zero-sales test listDb would have applied, now against sales of
                // all sequences. A product bought in the sequence but sold under another one
                // (SaidaQtde 5) is dropped here.
                if (semSaidas) list = list.Where(i => i.SaidaQtde.isZero()).ToList();

                // The order set by the first listDb call is kept, since the copy loop and Where
                // both preserve element order.
                return list;
            }
        }

        /// <summary>
        /// Runs one grouped query for the current state of parameter and returns rows already
        /// filtered, given their grades and sorted by parameter.Ordem. Throws when Ordem matches no
        /// case.
        /// </summary>
        private static List<RelDesempenhoDeCompras> listDb(RelDesempenhoDeComprasParameter parameter)
        {
            // Runs on every call, so the two-query path in list validates twice.
            parameter.isValid();

            RelDesempenhoDeComprasDAL db = new RelDesempenhoDeComprasDAL();
            // The plain columns are product data, brand name, current stock and grade code. The
            // aggregates split each movement line by Tipo_Operacao. CompraQtde sums ENTRADA
            // quantities, and SaidaQtde sums SAIDA quantities minus DEVOLUCAO_DE_COMPRA
            // quantities. Example: entry 10, sale 4 and purchase return 1 give CompraQtde 10 and
            // SaidaQtde 3. Value totals follow the same entry versus sale-minus-return split, and
            // the dates take MAX per operation type. Aliases are built from the tbl properties of
            // the same names.
            db.select = "" + SqlField.get(() => db.tbl.ProdutoDR.Codigo) + ",\r\n                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Ordenacao) + ",\r\n                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1) + ",\r\n                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1_Ordenacao) + ",\r\n                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2) + ",\r\n                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2_Ordenacao) + ",\r\n                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN) + ",\r\n                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN_Ordenacao) + ",\r\n                           " + SqlField.get(() => db.tbl.ProdutoDR.Nome) + ",\r\n                           " + SqlField.get(() => db.tbl.ProdutoDR.Tipo) + ",\r\n                           " + SqlField.get(() => db.tbl.ProdutoDR.Fracionado) + ",\r\n                           " + SqlField.get(() => db.tbl.ProdutoDR.Qtde_Decimal) + ",\r\n                           " + SqlField.get(() => db.tbl.ProdutoDR.MarcaDR.Nome) + ",\r\n                           " + SqlField.get(() => db.tbl.EstoqueAtualDR.Qtde) + ",\r\n                           " + SqlField.get(() => db.tbl.EstoqueAtualDR.Produto__Codigo_Grade) + ",\r\n                           SUM(CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Entity.Operacao.TIPO.ENTRADA.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Qtde) + ") ELSE (0) END) AS " + SqlField.asTableAndField(() => db.tbl.CompraQtde) + ",\r\n                           SUM(CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Entity.Operacao.TIPO.SAIDA.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Qtde) + ") ELSE ( \r\n                               CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Entity.Operacao.TIPO.DEVOLUCAO_DE_COMPRA.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Qtde) + " * -1) ELSE (0) END ) END) AS " + SqlField.asTableAndField(() => db.tbl.SaidaQtde) + ",\r\n                           \r\n                           AVG(CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Entity.Operacao.TIPO.ENTRADA.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Unit) + ") ELSE (0) END) AS " + SqlField.asTableAndField(() => db.tbl.CompraValorUnit) + ",\r\n\t\t\t\t\t\t   AVG(CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Entity.Operacao.TIPO.SAIDA.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Unit) + ")  ELSE (\r\n                               CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Entity.Operacao.TIPO.DEVOLUCAO_DE_COMPRA.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Unit) + " * -1) ELSE (0) END) END) AS " + SqlField.asTableAndField(() => db.tbl.SaidaValorUnit) + ",\r\n\r\n                           SUM(CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Entity.Operacao.TIPO.ENTRADA.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Total) + ") ELSE (0) END) AS " + SqlField.asTableAndField(() => db.tbl.CompraValorTotal) + ",\r\n                           SUM(CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Entity.Operacao.TIPO.SAIDA.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Total) + ") ELSE (\r\n                               CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Entity.Operacao.TIPO.DEVOLUCAO_DE_COMPRA.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Total) + " * -1) ELSE (0) END) END) AS " + SqlField.asTableAndField(() => db.tbl.SaidaValorTotal) + ",\r\n\r\n                           MAX(CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Entity.Operacao.TIPO.ENTRADA.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoDR.Data) + ") ELSE (0) END) AS " + SqlField.asTableAndField(() => db.tbl.CompraData) + ",\r\n\t\t\t\t\t\t   MAX(CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Entity.Operacao.TIPO.SAIDA.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoDR.Data) + ") ELSE (0) END) AS " + SqlField.asTableAndField(() => db.tbl.SaidaData) + "\r\n                          ";
            // Must list every non-aggregate column of the select, or the database rejects the
            // query. Because stock quantity and grade code are included, each product and grade
            // pair yields its own row.
            db.groupby = "" + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Ordenacao) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante1) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante1_Ordenacao) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante2) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante2_Ordenacao) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_EAN) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_EAN_Ordenacao) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Nome) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Tipo) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Fracionado) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Qtde_Decimal) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.MarcaDR.Nome) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.EstoqueAtualDR.Qtde) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.EstoqueAtualDR.Produto__Codigo_Grade) + "\r\n                            ";
            // The inner joins require each movement line to have its movement header and its
            // product. Brand and current stock are left joins, so products without a brand or a
            // stock row are still reported. Stock is matched on product, branch and grade
            // together.
            db.join = "" + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.MovimentoProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.MovimentoDR.TABLE_ALIAS) + "\r\n                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoProdutoDR.Produto__Codigo, () => db.tbl.ProdutoDR.Codigo, "") + "\r\n                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.MarcaDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.MarcaDR.Ide, () => db.tbl.ProdutoDR.Marca, "") + "\r\n                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.EstoqueAtualDR.TABLE_ALIAS, new List<Expression<Func<int>>> { () => db.tbl.MovimentoProdutoDR.Produto__Codigo, () => db.tbl.MovimentoDR.Filial__Codigo, () => db.tbl.MovimentoProdutoDR.Produto__Codigo_Grade }, new List<Expression<Func<int>>> { () => db.tbl.EstoqueAtualDR.Produto, () => db.tbl.EstoqueAtualDR.Filial, () => db.tbl.EstoqueAtualDR.Produto__Codigo_Grade }, "", null, null, false) + " \r\n                        ";
            // Only product and kit lines of entries, sales and purchase returns in the report
            // branch are counted. The final OR keeps rows where the stock left join found nothing;
            // the branch equality alone would drop them because the column is null.
            db.where = "(" + SqlFilter.inForString(() => db.tbl.MovimentoProdutoDR.Tipo, new List<String> { Entity.Movimento_Produto.TIPO.PRODUTO.toStringDescription(), Entity.Movimento_Produto.TIPO.KIT.toStringDescription() }) + "\r\n                       AND " + SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, new List<String> { Entity.Operacao.TIPO.SAIDA.toStringDescription(), Entity.Operacao.TIPO.ENTRADA.toStringDescription(), Entity.Operacao.TIPO.DEVOLUCAO_DE_COMPRA.toStringDescription() }) + "\r\n                       AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + "\r\n                       AND " + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + "\r\n                       AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + "\r\n                       AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + "\r\n                       AND (" + SqlFilter.equal(() => db.tbl.EstoqueAtualDR.Filial) + " OR " + SqlFilter.isNull(() => db.tbl.EstoqueAtualDR.Filial) + ") ) ";
            // Status is bound to Apagado and used with notEqual, so deleted movements
            // are excluded. Only movements that are made effective and not undone are counted.
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                                                  SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
                                                  SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), SqlDbType.Bit, true),
                                                  SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), SqlDbType.Bit, false),
                                                  SqlDbParameter.create(SqlFilter.get(() => db.tbl.EstoqueAtualDR.Filial), SqlDbType.Int, parameter.ReportBase.Filial.Codigo)
                                                };

            // TipoDeData picks which date column is filtered. If it matches none of the three
            // values, no date filter is added and all dates are counted.
            if (parameter.TipoDeData.Equals(RelDesempenhoDeComprasParameter.TIPO_DATA.ENTRADA))
            {
                // The names dataIN and dataFN tie the placeholders in this filter to the two
                // parameters added next, so both places must use the same names.
                db.where += " AND (" + SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Nota_Entrada_Emissao, null, "dataIN", "dataFN") + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Nota_Entrada_Emissao, "dataIN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Nota_Entrada_Emissao, "dataFN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate));
            }
            else if (parameter.TipoDeData.Equals(RelDesempenhoDeComprasParameter.TIPO_DATA.MOVIMENTO))
            {
                db.where += " AND (" + SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data, null, "dataIN", "dataFN") + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "dataIN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "dataFN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate));
            }
            else if (parameter.TipoDeData.Equals(RelDesempenhoDeComprasParameter.TIPO_DATA.RECEBIMENTO))
            {
                db.where += " AND (" + SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.NotaEntradaRecebimento, null, "dataIN", "dataFN") + ")";
                // Only the receipt date range is widened to whole days, with the start cut to
                // midnight and the end moved to end of day. The other two date types pass the
                // range values unchanged.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.NotaEntradaRecebimento, "dataIN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate.Date));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.NotaEntradaRecebimento, "dataFN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }

            // The supplier filter adds an inner join to the product-supplier link, so only
            // products registered for that supplier remain.
            if (parameter.Fornecedor.Ide.isNotEmpty())
            {
                db.join += SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoDR.Produto_FornecedorDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Produto_FornecedorDR.Produto__Codigo, () => db.tbl.ProdutoDR.Codigo, "");
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Produto_FornecedorDR.Cli_For__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Produto_FornecedorDR.Cli_For__Ide), SqlDbType.UniqueIdentifier, parameter.Fornecedor.Ide));
            }

            // Active only on the first query from list, since list clears Sequencia before its
            // second call.
            if (parameter.Sequencia.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Sequencia);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Sequencia), SqlDbType.Int, parameter.Sequencia));
            }

            // Each classification level filters on its own. A zero code, or an empty brand id
            // below, means no filter at that level.
            if (parameter.Classificacao.Classe.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Classe);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Classe), SqlDbType.Int, parameter.Classificacao.Classe.Codigo));
            }

            if (parameter.Classificacao.Subclasse.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Subclasse);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Subclasse), SqlDbType.Int, parameter.Classificacao.Subclasse.Codigo));
            }

            if (parameter.Classificacao.Grupo.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Grupo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Grupo), SqlDbType.Int, parameter.Classificacao.Grupo.Codigo));
            }

            if (parameter.Classificacao.Familia.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Familia);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Familia), SqlDbType.Int, parameter.Classificacao.Familia.Codigo));
            }

            if (parameter.Classificacao.Marca.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Marca);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Marca), SqlDbType.UniqueIdentifier, parameter.Classificacao.Marca.Ide));
            }

            // Compares ProdutoDR.Codigo as VarChar against the product code text.
            if (parameter.Produto.getCodigo.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Codigo), SqlDbType.VarChar, parameter.Produto.getCodigo));
            }

            // Executes the composed select, join, where and group by with the collected
            // parameters.
            List<RelDesempenhoDeCompras> result = db.listJoinGroupBy();

            // Applied after grouping, so it keeps only products whose net sales over the range
            // total zero. With a Sequencia set, list turns this off here and applies the same
            // test after copying the sales.
            if (parameter.ShowProdutosSemSaidas) result = result.Where(i => i.SaidaQtde.isZero()).ToList();

            // Grade details are fetched in one call for the distinct grade codes rather than once
            // per row.
            if (result.Any(i => i.Produto__Codigo_Grade.isNotEmpty()))
            {
                var resultComGrade = result.Where(i => i.Produto__Codigo_Grade.isNotEmpty()).ToList();
                // GroupBy followed by First gives each grade code once. For example, rows G1, G1
                // and G2 ask for G1 and G2.
                var listGrade = ProdutoGradeBLL.listByCodigosGrade(resultComGrade.GroupBy(i => i.Produto__Codigo_Grade).Select(i => i.First().Produto__Codigo_Grade).ToList());
                // Every row with a given grade code is assigned the same grade object as its
                // SelectedGrade.
                foreach (var grade in listGrade) foreach (var produto in resultComGrade.Where(i => i.Produto__Codigo_Grade.Equals(grade.Codigo))) produto.Produto.SelectedGrade = grade;
                // Drops rows of grade products that came without a grade code. This runs only
                // inside this block, so when no row has a grade code those rows stay.
                result.RemoveAll(i => i.Produto.isGrade() && i.Produto__Codigo_Grade.isEmpty());
            }

            // Code and description orderings are ascending, while quantity, stock and value
            // orderings are descending so the largest come first.
            switch (parameter.Ordem)
            {
                case RelDesempenhoDeComprasParameter.ORDENACAO.CODIGO:
                    return result.OrderBy(i => i.Produto.getCodigo_PadraoFilialOrdenado).ToList();
                case RelDesempenhoDeComprasParameter.ORDENACAO.LUCRO:
                    // Profit is sorted ascending, so the lowest profit comes first.
                    return result.OrderBy(i => i.getLucroDecimal).ToList();
                case RelDesempenhoDeComprasParameter.ORDENACAO.DESCRICAO:
                    return result.OrderBy(i => i.Produto.Nome).ToList();
                case RelDesempenhoDeComprasParameter.ORDENACAO.COMPRABQTDE:
                    return result.OrderByDescending(i => i.CompraQtde).ToList();
                case RelDesempenhoDeComprasParameter.ORDENACAO.SAIDABQTDE:
                    return result.OrderByDescending(i => i.SaidaQtde).ToList();
                case RelDesempenhoDeComprasParameter.ORDENACAO.SALDOATUAL:
                    return result.OrderByDescending(i => i.EstoqueAtual).ToList();
                case RelDesempenhoDeComprasParameter.ORDENACAO.SAIDABVALOR:
                    return result.OrderByDescending(i => i.SaidaValorTotal).ToList();
                case RelDesempenhoDeComprasParameter.ORDENACAO.COMPRABVALOR:
                    return result.OrderByDescending(i => i.CompraValorTotal).ToList();
                default:
                    // Any Ordem value without a case ends the report with this exception instead
                    // of returning unsorted rows.
                    throw new Exception("Ordem do relatório não encontrada.");
            }
        }
    }
}
