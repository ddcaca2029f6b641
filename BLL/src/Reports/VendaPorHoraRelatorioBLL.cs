// The sales-by-hour chart list, for GraficoSaidaRelatorioUISourceVendaPorHora
// on VendaPorHoraRelatorioDAL, shaped like VendaPorDiaSemanaRelatorioBLL.listResumido.
using DAL.RelatorioDAL.ComercialRelatorioDAL.GraficoRelatorioDAL;
using System.Collections.Generic;
using System.Data.SqlClient;
using DALCore.Databases.SqlRecords;
using DALCore.Databases;
using Entity.Reports.ComercialRelatorio.GraficoRelatorio;
using Util.Extensions;
using Util.Enumerators;
using Entity.Parameters.Reports.Comercial;

namespace BLL.Reports
{
    /// <summary>
    /// Each call builds its own DAL and fills select, join, where, param, groupby and orderby
    /// before running it. Nothing is kept between calls.
    /// </summary>
    public class VendaPorHoraRelatorioBLL
    {
        #region "LIST"

        /// <summary>
        /// One row per hour of the day (00 to 23) that has sales in the branch and period: the number of sales and
        /// their final value, a return taking its value off its hour. The record's allFields throws, so select is set.
        /// </summary>
        public static List<VendaPorHoraRelatorio> list(VendaPorHoraRelatorioParameter parameter)
        {
            // Validation runs before any query text is built, so an invalid parameter never
            // reaches the database.
            parameter.isValid();

            var db = new VendaPorHoraRelatorioDAL();
            // The same equality test on Tipo is reused inside both CASE expressions, so one
            // parameter decides both counting and sign.
            string saida = SqlFilter.equal(() => db.tbl.MovimentoDR.Tipo);
            string total = SqlField.tableAndField(() => db.tbl.MovimentoDR.Total_Final);

            // Rows of the exit type count 1 and add their Total_Final. Other rows count 0 and
            // subtract. In an hour with a sale of 100 and a return of 30, the row shows QtdeVenda
            // 1 and ValorFinalVenda 70.
            db.select = SqlFunction.castToHour(() => db.tbl.MovimentoDR.Data) + " AS " + SqlField.asTableAndField(() => db.tbl.Hora) + @",
                           " + SqlFunction.getSum(() => db.tbl.QtdeVenda, null, null, "CASE WHEN " + saida + " THEN 1 ELSE 0 END") + @",
                           " + SqlFunction.getSum(() => db.tbl.ValorFinalVenda, null, null, "CASE WHEN " + saida + " THEN " + total + " ELSE " + total + " * - 1 END");

            // There are no joins. The join text is only the movement table's alias, so every
            // column comes from that one table.
            db.join = db.tbl.MovimentoDR.TABLE_ALIAS;

            // Movements must be effected, not undone and not deleted, and their operation must be
            // a sale or a return. Tipo is limited to the entry and exit kinds, which the CASE
            // expressions then tell apart.
            db.where = SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, Entity.Movimento.tipoOperacaoVendaOuDevolucao()) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo, Entity.Movimento_Produto.listTipoEntradaSaida());

            // AddRange appends to the list the DAL already holds. Both date bounds are cut to
            // midnight by .Date before they are passed.
            db.param.AddRange(new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.MovimentoDR.Data , "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate.Date),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.MovimentoDR.Data , "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.Date),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.MovimentoDR.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.MovimentoDR.Efetivado), System.Data.SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.MovimentoDR.Desefetivado), System.Data.SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.MovimentoDR.Status), System.Data.SqlDbType.Int, Registro.Status.APAGADO.toInt()),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.MovimentoDR.Tipo), System.Data.SqlDbType.VarChar, Entity.Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription()),
            });

            // Grouping and ordering use the same hour expression as the select. Each hour appears
            // once, rows run from the earliest hour to the latest, and hours without movements
            // produce no row.
            db.groupby = SqlFunction.castToHour(() => db.tbl.MovimentoDR.Data) ?? "";
            db.orderby = db.groupby;

            return db.listJoinGroupOrderBy();
        }

        #endregion
    }
}
