/*
 * Builds and runs one grouped SQL query for a profitability-by-sale report. The method fills the
 * select, join, where, parameter, group-by and order-by strings of a RelLucratividadePorVendaDAL
 * object, and only then calls listJoinGroupOrderBy to run them. Quantity, value and cost are
 * summed per movement date, sequence, product name and customer name, with item rows that are not
 * SAIDA counted as negative.
 */
using DAL.DataRecords.Reports;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DALCore.Databases.SqlRecords;
using Util.Extensions;
using static DALCore.Databases.SqlRecords.SqlJoin;
using static Entity.Movimento;
using DAL.Reports;
using Entity.Parameters.Reports.Financeiro;
using Entity.Parameters.Reports;
using Util.Enumerators;

namespace BLL.Reports
{
    public class RelLucratividadePorVendaBLL
    {
        /// <summary>
        /// Reads the branch code and date range from parameter.ReportBase and returns the typed
        /// rows produced by the DAL.
        /// </summary>
        public static List<Entity.Reports.RelLucratividadePorVenda> list(RelLucratividadeParameter parameter)
        {
            var db = new RelLucratividadePorVendaDAL();

            // Each sum flips the sign of non-SAIDA items. For example, a SAIDA item with Qtde 3
            // and another item with Qtde 2 give a summed Qtde of 3 - 2 = 1.
            db.select = $@"{SqlField.get(() => db.tbl.MovimentoDR.Data)},
                           {SqlField.get(() => db.tbl.MovimentoDR.Sequencia)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Nome)},
                           {SqlField.get(() => db.tbl.Cli_ForDR.Nome)},
                           {SqlFunction.getSum(() => db.tbl.Qtde, null, null, $"CASE {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo)} WHEN '{TIPO_MOVIMENTO.SAIDA.toStringDescription()}' THEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde)} ELSE {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde)} * - 1 END", true, "", true)},
                           {SqlFunction.getSum(() => db.tbl.Valor, null, null, $"CASE {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo)} WHEN '{TIPO_MOVIMENTO.SAIDA.toStringDescription()}' THEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final)} ELSE {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final)} * - 1 END", true, "", true)},
                           {SqlFunction.getSum(() => db.tbl.Custo, null, null, $"CASE {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Tipo)} WHEN '{TIPO_MOVIMENTO.SAIDA.toStringDescription()}' THEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Total_Custo)} ELSE {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Total_Custo)} * - 1 END", true, "", true)}
                           ";

            // Movement items join to their movement, products join to items, and customers join to
            // movements. Because all three are inner joins, a row missing any link drops out.
            db.join = $@"{join(TIPO_JOIN.INNER_JOIN, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS)}
                         {join(TIPO_JOIN.INNER_JOIN, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Produto__Ide, () => db.tbl.ProdutoDR.Ide, "")}
                         {join(TIPO_JOIN.INNER_JOIN, db.tbl.Cli_ForDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Cli_For__Ide, () => db.tbl.Cli_ForDR.Ide, "")}";

            // The "IN" and "FN" suffixes on the date filter must match the suffixes used for the
            // two date parameters below. The two inForString filters get no entry in param.
            db.where = $@"{SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo)} AND 
                          {SqlFilter.between(() => db.tbl.MovimentoDR.Data, null, "IN", "FN")} AND 
                          {SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado)} AND 
                          {SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado)} AND 
                          {SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status)} AND 
                          {SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, tipoOperacaoVendaOuDevolucao())} AND
                          {SqlFilter.inForString(() => db.tbl.Movimento_ProdutoDR.Tipo, Entity.Movimento_Produto.getTipoEntradaSaida())}";

            // Each parameter name comes from SqlFilter.get on the same field used in the where
            // clause, so the placeholders and parameters line up. EndDate goes through endOfDay,
            // while StartDate is passed as is.
            db.param = new List<SqlParameter>()
           {
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()),
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), System.Data.SqlDbType.Bit, true),
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), System.Data.SqlDbType.Bit, false),
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
           };

            // These are exactly the four non-aggregated columns in the select, as SQL requires for
            // GROUP BY.
            db.groupby = $@"{SqlField.tableAndField(() => db.tbl.MovimentoDR.Data)},
                            {SqlField.tableAndField(() => db.tbl.MovimentoDR.Sequencia)},
                            {SqlField.tableAndField(() => db.tbl.ProdutoDR.Nome)},
                            {SqlField.tableAndField(() => db.tbl.Cli_ForDR.Nome)}";

            // The null-coalescing fallback keeps orderby a non-null string.
            db.orderby = SqlOrderBy.descending(() => db.tbl.MovimentoDR.Data) ?? "";

            return db.listJoinGroupOrderBy();

        }

    }
}
