/*
 * Builds a per-seller sales report with ABC classification. It fills the select, join, where,
 * parameter, group-by and order-by strings of a DAL object and runs the grouped query. It then
 * walks the returned rows in order, adding up quantity or value, and gives each seller class A, B
 * or C from its cumulative percentage of the total, compared against the thresholds in the
 * parameter.
 */
using Entity.Reports;
using DAL.Reports;
using DALCore.Databases;
using DAL.DataRecords.Reports;
using DALCore.Databases.SqlRecords;
using System.Collections.Generic;
using System.Data.SqlClient;
using Util.Extensions;
using Util.Enumerators;
using System.Linq;
using System.Data;
using Entity.Parameters.Reports.Comercial;
using Entity;
using Entity.Parameters.Reports;

namespace BLL.Reports
{
    public class RelVendasPorVendedorAbcBLL
    {


        public static List<RelVendaPorVendedorAbc> listVendaPorVendedorABC(RelVendaPorVendedorAbcParameter parameter)
        {
            RelVendaPorVendedorAbcDAL db = new RelVendaPorVendedorAbcDAL();
            // Each sum wraps its column in a CASE on the movement type. Rows of the SAIDA type add
            // their quantity, commission and final value, and every other type is multiplied by
            // -1, so those movements reduce the same seller's totals.
            db.select =
            SqlField.get(() => db.tbl.VendedorDR.Nome) + @",
                           " + SqlField.get(() => db.tbl.VendedorDR.Codigo) + @",
                           "
                           + SqlFunction.getSum(() => db.tbl.Mov_ProdutoDR.Qtde, null, null, @"CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + @" WHEN '" + Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription() + @"' THEN " + SqlField.tableAndField(() => db.tbl.Mov_ProdutoDR.Qtde) + " ELSE " + SqlField.tableAndField(() => db.tbl.Mov_ProdutoDR.Qtde) + " * - 1 END", true, "", true) + @",
                           " + SqlFunction.getSum(() => db.tbl.Mov_ProdutoDR.Comissao, null, null, @"CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + @" WHEN '" + Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription() + @"' THEN " + SqlField.tableAndField(() => db.tbl.Mov_ProdutoDR.Comissao) + " ELSE " + SqlField.tableAndField(() => db.tbl.Mov_ProdutoDR.Comissao) + " * - 1 END", true, "", true) + @",
                           " + SqlFunction.getSum(() => db.tbl.Mov_ProdutoDR.Valor_Final, null, null, @"CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + @" WHEN '" + Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription() + @"' THEN " + SqlField.tableAndField(() => db.tbl.Mov_ProdutoDR.Valor_Final) + " ELSE " + SqlField.tableAndField(() => db.tbl.Mov_ProdutoDR.Valor_Final) + " * - 1 END", true, "", true);

            // Inner joins link each Mov_Produto row to its Movimento and to its seller, so item
            // rows lacking either are left out.
            db.join =
                SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Mov_ProdutoDR.TABLE_ALIAS, () => db.tbl.Mov_ProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.MovimentoDR.TABLE_ALIAS) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.VendedorDR.TABLE_ALIAS, () => db.tbl.Mov_ProdutoDR.Vendedor__Ide, () => db.tbl.VendedorDR.Ide, "");

            // The "IN" and "FN" suffixes name the start and end date parameters created below, so
            // the filter and the parameter list must use the same suffixes.
            db.where =
                SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data, null, "IN", "FN") + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.Mov_ProdutoDR.Tipo, Entity.Movimento_Produto.listTipoEntradaSaida()) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, Entity.Movimento.tipoOperacaoVendaOuDevolucao());

            // Efetivado is bound to true, Desefetivado to false, and Status to DELETADO for the
            // not-equal filter, so deleted movements are excluded.
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), SqlDbType.Int, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), SqlDbType.Int, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), SqlDbType.Int, Registro.Status.DELETADO.toInt())
            };

            // A branch code of zero skips the branch filter and covers all branches.
            if (parameter.ReportBase.Filial.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + "";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
            }

            db.groupby =
                SqlField.tableAndField(() => db.tbl.VendedorDR.Nome) + @",
                            " + SqlField.tableAndField(() => db.tbl.VendedorDR.Codigo);
            // If OrderBy matches neither option, no ordering is added and the classification below
            // follows the order in which the query returns the rows.
            db.orderby = string.Empty;

            if (parameter.OrderBy.Equals(RelComissaoParameter.ORDEM.QUANTIDADE.toInt()))
            {
                db.orderby += SqlOrderBy.descendingOnlyField(() => db.tbl.Mov_ProdutoDR.Qtde);
            }
            else if (parameter.OrderBy.Equals(RelComissaoParameter.ORDEM.VALOR.toInt()))
            {
                db.orderby += SqlOrderBy.descendingOnlyField(() => db.tbl.Mov_ProdutoDR.Valor_Final);
            }
            List<RelVendaPorVendedorAbc> list = db.listJoinGroupOrderBy();
            List<RelVendaPorVendedorAbc> lst = new List<RelVendaPorVendedorAbc>();

            decimal total = 0, acumulado = 0;

            // The total uses the same measure as the ordering, and any OrderBy other than
            // QUANTIDADE uses Valor. The nullable cast makes an empty list sum to 0.
            if (parameter.OrderBy.Equals(RelComissaoParameter.ORDEM.QUANTIDADE.toInt()))
                total = list.Sum(x => (decimal?)x.Qtde) ?? 0;
            else 
                total = list.Sum(x => (decimal?)x.Valor) ?? 0;

            foreach (RelVendaPorVendedorAbc rel in list)
            {
                // The running sum follows list order, so the classes depend on the descending
                // order set above.
                acumulado += parameter.OrderBy.Equals(RelComissaoParameter.ORDEM.QUANTIDADE.toInt()) ? rel.Qtde : rel.Valor;

                // When the total is zero or negative, no class is assigned, but the row is still
                // added.
                if (total > 0)
                {
                    // Example: rows of 50, 30 and 20 give a total of 100. With ClasseA 60 and
                    // ClasseB 90, the cumulative 50% is A, 80% is B and 100% is C. Because the
                    // comparisons are strict, a row landing exactly on ClasseA becomes B.
                    decimal valor = (acumulado / total) * 100;
                    if (valor < parameter.ClasseA)
                    {

                        rel.ClassificacaoAbc = "A";
                    }
                    else if (valor < parameter.ClasseB)
                    {
                        rel.ClassificacaoAbc = "B";
                    }
                    else
                    {
                        rel.ClassificacaoAbc = "C";
                    }
                }
                // Every row is returned, classified or not.
                lst.Add(rel);
            }
            return lst;
        }
    }
}
