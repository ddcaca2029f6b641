/*
 * Reports product sales of one branch over a date range, netting outgoing movement lines against
 * incoming ones for each calendar date. Both methods fill the select, join, where, param and
 * groupby parts of a fresh RelVendasDiaSemanaDAL and then call listJoinGroupBy to run the
 * assembled grouped query. listResumido then folds the per-date rows into one row per weekday in
 * memory. listDetalhado keeps one row per date and sorts the rows in the order the parameter asks
 * for.
 */
using DAL.Reports;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using DALCore.Databases.SqlRecords;
using DALCore.Databases;
using Entity;
using Entity.Reports;
using DAL.DataRecords;
using System.Data;
using Util.Extensions;
using Util.Enumerators;
using Entity.Parameters.Reports.Comercial;

namespace BLL.Reports
{
    public class VendaPorDiaSemanaRelatorioBLL
    {

        #region "LIST RESUMIDO"

        /// <summary>
        /// Returns one row per weekday found in the range, with net quantity and value summed over
        /// every date that falls on that weekday.
        /// </summary>
        public static List<VendaDiaSemanaRelatorio> listResumido(VendaPorDiaSemanaRelatorioParameter parameter)
        {
            parameter.isValid();

            var db = new RelVendasDiaSemanaDAL();
            // Each date gets signed sums: a line whose movement Tipo equals the SAIDA description
            // adds, and any other Tipo subtracts. For example, on one date a sale of 3 units worth
            // 30 and a return of 1 unit worth 10 give Qtde 2 and Valor 20.
            db.select = SqlFunction.castToDate(() => db.tbl.MovimentoDR.Data) + @" AS MovimentoCoreDR_Data,
                           " + SqlFunction.getSum(() => db.tbl.Qtde, null, null,
                                             @"CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + @" WHEN '"
                                             + Entity.Movimento_Produto.TIPO.SAIDA.toStringDescription() + "' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde) + " ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde) + " * - 1 END") + ",\r\n                           "
                                        + SqlFunction.getSum(() => db.tbl.Valor, null, null,
                                                @"CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + @" WHEN '"
                                                + Entity.Movimento_Produto.TIPO.SAIDA.toStringDescription() + "' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + " ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + " * - 1 END")
                                            + @"
                           ";

            // Inner joins drop movements that have no product lines, and lines whose product code
            // has no matching product row.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Ide, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, db.tbl.MovimentoDR.TABLE_ALIAS)
                         + "\r\n                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Produto__Codigo, () => db.tbl.ProdutoDR.Codigo);
                       
            // Because the movement Tipo is limited to the entrada/saída list, the ELSE branch of
            // the CASE above only subtracts entry movements. Rows with the APAGADO status are
            // excluded through the notEqual filter.
            db.where = SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, Entity.Movimento.tipoOperacaoVendaOuDevolucao()) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo, Entity.Movimento_Produto.listTipoEntradaSaida()) + @" AND 
                          " + SqlFilter.inForString(() => db.tbl.Movimento_ProdutoDR.Tipo, Entity.Movimento_Produto.listTipoEntradaSaida());

            // Supplies the values for the where clause comparisons; the inForString filters take
            // their lists directly and get no entry here. Both range ends drop their time of day
            // through .Date before binding.
            db.param.AddRange(new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.MovimentoDR.Data , "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate.Date),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.MovimentoDR.Data , "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.Date),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.MovimentoDR.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.MovimentoDR.Efetivado), System.Data.SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.MovimentoDR.Desefetivado), System.Data.SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.MovimentoDR.Status), System.Data.SqlDbType.Int, Registro.Status.APAGADO.toInt()),
            });

            // Grouping on the date cast without its time merges all movements of one day into a
            // single row.
            db.groupby = SqlFunction.castToDate(() => db.tbl.MovimentoDR.Data) ?? "";

            // Runs the query; each row carries one date with its net Qtde and Valor.
            List<VendaDiaSemanaRelatorio> listAux = db.listJoinGroupBy();

            // Groups the per-date rows by DiaSemana, sums Qtde and Valor, and sorts by the
            // DayOfWeek of the group's first date, so Sunday (0) comes first and Saturday (6)
            // last. For example, two Mondays with Qtde 5 and 7 become one row with Qtde 12, placed
            // after the Sunday row.
            listAux = listAux.GroupBy(i => i.DiaSemana).Select(i => new VendaDiaSemanaRelatorio { DiaSemanaForOrder = (int)i.First().Data.DayOfWeek, Dia = i.First().DiaSemana, Qtde = i.Sum(g => g.Qtde), Valor = i.Sum(g => g.Valor) }).ToList().OrderBy(i => i.DiaSemanaForOrder).ToList();

            return listAux;
        }

        #endregion


        #region "LIST DETALHADO"

        /// <summary>
        /// Returns one row per date with net quantity and value, sorted according to
        /// parameter.Ordem.
        /// </summary>
        public static List<VendaDiaSemanaRelatorio> listDetalhado(RelVendaParameter parameter)
        {
            var db = new RelVendasDiaSemanaDAL();
            // The sign of the quantity follows the movement Tipo compared with the literal 'S'.
            // The value also returns 0 for any line whose own Tipo is 'A', so such a line still
            // counts toward Qtde but adds nothing to Valor.
            db.select = SqlFunction.castToDate(() => db.tbl.MovimentoDR.Data) + @" AS MovimentoCoreDR_Data,
                           " + SqlFunction.getSum(() => db.tbl.Qtde, null, null,
                                             @"CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + @" WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde) + " ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde) + " * - 1 END") + ",\r\n                           "
                                        + SqlFunction.getSum(() => db.tbl.Valor, null, null,
                                                @"(CASE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo) + @" WHEN 'A' THEN 0 ELSE (CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + @" WHEN 'S' THEN "
                                                + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + " ELSE "
                                                + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + " * - 1 END) END)")
                                            + @"
                           ";

            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Ide, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, db.tbl.MovimentoDR.TABLE_ALIAS)
                         + "\r\n                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Produto__Codigo, () => db.tbl.ProdutoDR.Codigo);

            // Unlike the summary query, this filter set has no status condition and checks the
            // entrada/saída list only on the line Tipo. Any movement Tipo other than 'S' is
            // therefore subtracted by the CASE.
            db.where = SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, Entity.Movimento.tipoOperacaoVendaOuDevolucao()) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.Movimento_ProdutoDR.Tipo, Entity.Movimento_Produto.listTipoEntradaSaida());

            // Binds five values: the two range ends, the branch code, Efetivado true and
            // Desefetivado false.
            db.param.AddRange(new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.MovimentoDR.Data , "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate.Date),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.MovimentoDR.Data , "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.Date),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.MovimentoDR.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.MovimentoDR.Efetivado), System.Data.SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.MovimentoDR.Desefetivado), System.Data.SqlDbType.Bit, false),
            });

            db.groupby = SqlFunction.castToDate(() => db.tbl.MovimentoDR.Data) ?? "";

            List<VendaDiaSemanaRelatorio> listAux = db.listJoinGroupBy();
            // MAIOR_QUANTIDADE sorts by Qtde and MAIOR_VALOR by Valor, both in descending order;
            // any other Ordem falls back to ascending date.
            if (parameter.Ordem.Equals(RelVendaParameter.ORDEM_REL_VENDA.MAIOR_QUANTIDADE))
                listAux = listAux.OrderByDescending(i => i.Qtde).ToList();
            else if (parameter.Ordem.Equals(RelVendaParameter.ORDEM_REL_VENDA.MAIOR_VALOR))
                listAux = listAux.OrderByDescending(i => i.Valor).ToList();
            else listAux = listAux.OrderBy(i => i.Data).ToList();

            return listAux;
        }

        #endregion
    }
}
