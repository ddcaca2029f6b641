/*
 * Builds and runs a commission summary with one row per salesperson, covering sales and returns.
 * The single static method fills the select, join, where, group-by and order-by fragments of a
 * RelComissaoResumoPorVendedorDAL instance, adds values to its parameter list, and then calls
 * listJoinGroupOrderBy. Each placeholder that SqlFilter writes into the where text is paired with
 * a SqlParameter named through the matching SqlFilter.get call. Because of this pairing, every
 * clause and its value are added together.
 */
using DAL.Reports;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Parameters.Reports.Comercial;
using System;
using System.Collections.Generic;
using Util.Enumerators;
using Util.Extensions;
using static Entity.Movimento_Produto;
using DAL.DataRecords.Reports;

namespace BLL.Reports
{
    public class RelComissoesResumoPorVendedorBLL
    {
        /// <summary>
        /// The parameter's ReportBase, Filial, DateRange, Vendedor and Produto are all dereferenced
        /// without null checks, so the caller must fill each of them in.
        /// </summary>
        public static List<Entity.Reports.RelComissaoResumoPorVendedor> list(RelComissaoParameter parameter)
        {
            var db = new RelComissaoResumoPorVendedorDAL();

            #region SELECT
            // When MovimentoDR.Tipo is 'S', the row adds its value, commission and quantity; any
            // other type is multiplied by -1. For example, a sale of 100 and a return of 30 give a
            // Valor of 70. Qtde counts distinct Sequencia values, so a movement with three product
            // lines counts once.
            db.select = SqlField.get(() => db.tbl.FuncionarioDR.Codigo) + @",
                           " + SqlField.get(() => db.tbl.FuncionarioDR.Nome) + @",
                           " + SqlField.get(() => db.tbl.FuncionarioDR.Ide) + @",
                           " + SqlFunction.getSum(() => db.tbl.Valor, field: @"CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + " ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + " * - 1 END") + @",
                           " + SqlFunction.getSum(() => db.tbl.Comissao, field: @"CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Comissao) + " ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Comissao) + " * - 1 END") + @",
                           " + SqlFunction.getSum(() => db.tbl.PC, field: @"CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde) + " ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde) + " * - 1 END") + @",
                           " + SqlFunction.getCount(() => db.tbl.Qtde, field: "DISTINCT " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Sequencia)) + @"
                          ";
            #endregion

            #region JOIN
            // Product lines are joined to their movement through Movimento__Ide and to Funcionario
            // through Vendedor__Ide. Because both are inner joins, a line whose salesperson has no
            // Funcionario row drops out of the totals.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.FuncionarioDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Vendedor__Ide, () => db.tbl.FuncionarioDR.Ide, "") + @"
                        ";
            #endregion

            #region WHERE
            // The base filter keeps these rows: operation type in the sale-or-return set, line
            // type from the statically imported getTipoEntradaSaida, effective, not undone, status
            // other than LIBERADO_INTEGRACAO, and the report's branch.
            db.where = SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, Movimento.tipoOperacaoVendaOuDevolucao()) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.Movimento_ProdutoDR.Tipo, getTipoEntradaSaida()) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + @"
                         ";

            // These values bind the Efetivado, Desefetivado, Status and Filial placeholders from
            // the base filter. The where text itself carries no values.
            db.param.AddRange(new List<System.Data.SqlClient.SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), System.Data.SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), System.Data.SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), System.Data.SqlDbType.Int, Registro.Status.LIBERADO_INTEGRACAO.toInt())
            });

            // TipoData decides which column the date range applies to. If it matches none of the
            // three cases, the query has no date filter at all.
            if (parameter.TipoData == TipoData.DATA_EMISSAO)
            {
                db.where += " AND " + SqlFilter.between(() => db.tbl.MovimentoDR.Data);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, SqlFilter.Between.IN), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                // Only this branch passes the end date through endOfDay. The other two branches
                // pass EndDate unchanged.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, SqlFilter.Between.END), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else if (parameter.TipoData == TipoData.PREVISAO_FATURAMENTO)
            {
                // This branch ranges over the same MovimentoDR.Data column as the emission-date
                // branch.
                db.where += " AND " + SqlFilter.between(() => db.tbl.MovimentoDR.Data);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, SqlFilter.Between.IN), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, SqlFilter.Between.END), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate));
            }
            else if (parameter.TipoData == TipoData.DIGITACAO)
            {
                // This branch ranges over the product line's Efetivado_Estoque_Data rather than
                // the movement date.
                db.where += " AND " + SqlFilter.between(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, SqlFilter.Between.IN), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, SqlFilter.Between.END), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate));
            }

            // A zero Codigo means no salesperson filter. When Codigo is set, the filter matches on
            // Vendedor.Ide, so Codigo and Ide must describe the same salesperson.
            if (parameter.Vendedor.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.Vendedor__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Vendedor__Ide), System.Data.SqlDbType.UniqueIdentifier, parameter.Vendedor.Ide));
            }

            // A product filter also constrains the grade, so SelectedGrade must be set whenever
            // Produto.Ide is.
            if (parameter.Produto.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.Produto__Ide) + " AND " + SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.ProdutoGrade__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Produto__Ide), System.Data.SqlDbType.UniqueIdentifier, parameter.Produto.Ide));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.ProdutoGrade__Ide), System.Data.SqlDbType.UniqueIdentifier, parameter.Produto.SelectedGrade.Ide));
            }
            #endregion

            #region GROUP BY E ORDER BY
            // Grouping by Codigo, Ide and Nome gives one row per salesperson. This list must
            // contain every non-aggregated column from the select.
            db.groupby = SqlField.tableAndField(() => db.tbl.FuncionarioDR.Codigo) + @",
                            " + SqlField.tableAndField(() => db.tbl.FuncionarioDR.Ide) + @",
                            " + SqlField.tableAndField(() => db.tbl.FuncionarioDR.Nome) + @"
                           ";

            // If OrderBy matches none of the four options, the order stays empty. Quantity and
            // value sort descending on their aggregate aliases; code and name sort ascending.
            db.orderby = string.Empty;
            if (parameter.OrderBy.Equals(RelComissaoParameter.ORDEM.QUANTIDADE.toInt()))
                db.orderby += SqlOrderBy.descendingOnlyField(() => db.tbl.Qtde);
            else if (parameter.OrderBy.Equals(RelComissaoParameter.ORDEM.VALOR_TOTAL.toInt()))
                db.orderby += SqlOrderBy.descendingOnlyField(() => db.tbl.Valor);
            else if (parameter.OrderBy.Equals(RelComissaoParameter.ORDEM.CODIGO_DO_VENDEDOR.toInt()))
                db.orderby += SqlOrderBy.ascendingOnlyField(() => db.tbl.FuncionarioDR.Codigo);
            else if (parameter.OrderBy.Equals(RelComissaoParameter.ORDEM.NOME_DO_VENDEDOR.toInt()))
                db.orderby += SqlOrderBy.ascendingOnlyField(() => db.tbl.FuncionarioDR.Nome);
            #endregion

            // Runs the assembled fragments with the bound parameters and returns the mapped
            // summary rows.
            return db.listJoinGroupOrderBy();
        }
    }
}
