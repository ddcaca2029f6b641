/*
 * Builds a per-product profitability report for one branch and date range by assembling SQL
 * select, join, filter, parameter and group-by text on a RelLucratividadePorProdutoDAL and running
 * it with listJoinGroupBy. The query sums quantity, final value and total cost per movement and
 * product line, counting SAIDA lines as positive and all other line types as negative. When a cost
 * price table is chosen, each row's cost, profit and profit percentage are then recomputed from
 * that table's price. Finally, rows whose product type is GRADE get their selected grade loaded.
 */
using DAL.Reports;
using Entity.Parameters.Reports.Financeiro;
using Entity.Reports;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;
using Util.Enumerators;
using DAL.DataRecords.Reports;
using Entity;
using DALCore.Databases.SqlRecords;
using DALCore.Databases;
using System.Data.SqlClient;
using System;
using System.Data;

using static DAL.DataRecords.Reports.RelLucratividadePorProdutoDR;
using static Entity.Movimento_Produto;

namespace BLL.Reports
{
    public class RelLucratividadePorProdutoBLL
    {
        /// <summary>
        /// The fields on db must all be set before listJoinGroupBy runs, since each one supplies a
        /// separate clause of the same query.
        /// </summary>
        public static List<RelLucratividadePorProduto> listLucratividadePorProduto(RelLucratividadeParameter parameter)
        {
            RelLucratividadePorProdutoDAL db = new RelLucratividadePorProdutoDAL();
            // Each sum signs its value by line type. For example, a product with a SAIDA line of 5
            // and another line of 2 in the same group yields Qtde 3, and Valor and Custo net out
            // the same way.
            db.select = SqlField.get(() => db.tbl.MovimentoDR.Data) + @",
                           " + SqlField.get(() => db.tbl.MovimentoDR.Sequencia) + @",
                           " + SqlField.get(() => db.tbl.MovimentoDR.Tipo) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Nome) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Tipo) + @",
                           " + SqlField.get(() => db.tbl.Movimento_ProdutoDR.Produto__Codigo_Grade) + @",
                           " + SqlFunction.getSum(() => db.tbl.Qtde, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo) + @" WHEN '" + Entity.Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription() + @"' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde) + @" ELSE  " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde) + @" * - 1 END") + @",
                           " + SqlFunction.getSum(() => db.tbl.Valor, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo) + @" WHEN '" + Entity.Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription() + @"' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + @" ELSE  " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + @" * - 1 END") + @",
                           " + SqlFunction.getSum(() => db.tbl.Custo, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo) + @" WHEN '" + Entity.Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription() + @"' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Total_Custo) + @" ELSE  " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Total_Custo) + @" * - 1 END");

            // Joins Movimento to each Movimento_Produto line and each line to its Produto, so only
            // lines with both a movement and a product appear.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Produto__Ide, () => db.tbl.ProdutoDR.Ide);

            // Keeps movements of the requested branch and period that are flagged Efetivado and
            // Desefetivado as bound below, whose Status differs from the bound value and whose
            // operation is a sale or a return. Product lines are limited to the types returned by
            // getTipoEntradaSaida.
            db.where =
                             SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + @" AND 
                          " + SqlFilter.between(() => db.tbl.MovimentoDR.Data, null, "IN", "FN") + @" AND 
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @" AND 
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @" AND 
                          " + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @" AND 
                          " + SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, Entity.Movimento.tipoOperacaoVendaOuDevolucao()) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.Movimento_ProdutoDR.Tipo, getTipoEntradaSaida());

            // Parameter names come from SqlFilter.get with the same fields and suffixes used in
            // the where clause, so "IN" and "FN" must match the between filter. The end date is
            // moved to end of day so movements later on the last day still fall inside the range.
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), SqlDbType.Int, (Registro.Status.Apagado).toInt()),
            };

            // Lists exactly the non-aggregated columns of the select, in the same order, as SQL
            // requires for the three sums.
            db.groupby = SqlField.tableAndField(() => db.tbl.MovimentoDR.Data) + @",
                            " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Sequencia) + @",
                            " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_EAN) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante1) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante2) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Nome) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Tipo) + @",
                            " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Produto__Codigo_Grade);

            var list = db.listJoinGroupBy();

            // Runs only when a price table is chosen; otherwise the rows keep the values the query
            // returned.
            if (parameter.TabelaPrecoCusto.Ide.isNotEmpty())
            {
                foreach(var item in list)
                {
                    // Cost is the table price rounded to two places times the net quantity, so a
                    // price of 10.00 with Qtde 3 gives Custo 30.00, and with a Valor of 45.00 that
                    // yields Lucro 15.00.
                    decimal CustoOld = ProdutoPrecoBLL.get(item.Codigo_Produto, parameter.TabelaPrecoCusto.Ide).Preco.getRound(2, TipoArredondamento.Automatico) * item.Qtde;
                    item.Custo = CustoOld;
                    item.Lucro = item.Valor - item.Custo;
                    // Skips the percentage when Valor is zero to avoid dividing by zero; in that
                    // case Lucro_Perc keeps the value it already had.
                    if (item.Valor.isNotZero())
                        item.Lucro_Perc = ((item.Lucro / item.Valor) * 100);
                }
            }

            // ToList takes a snapshot of the matching rows before they are changed, and a grade
            // lookup runs once for each GRADE row.
            foreach (var i in list.Where(i => i.Tipo_Grade.Equals(Produto.TIPO.GRADE.toStringDescription())).ToList())
                i.Produto.SelectedGrade = ProdutoGradeBLL.get(i.Codigo_Grade);

            return list;
        }
    }
}
