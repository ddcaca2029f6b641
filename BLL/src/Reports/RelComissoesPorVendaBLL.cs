/*
 * Builds a commission report of sales and returns lines, one row per sale date, sequence,
 * salesperson and client, with item values and commissions summed. The single method fills the
 * select, join, where, parameter and group-by fields of a report DAL object and then runs it. The
 * base filters are always applied. A date-range filter is added for one of three date choices, and
 * a salesperson filter is added only when one is chosen. Every named placeholder in the where text
 * needs a matching SqlParameter in db.param.
 */
using DAL.Reports;
using Entity.Parameters.Reports.Comercial;
using System;
using System.Collections.Generic;
using static DALCore.Databases.SqlRecords.SqlField;
using static DALCore.Databases.SqlRecords.SqlJoin;
using static DALCore.Databases.SqlRecords.SqlFunction;
using static DALCore.Databases.SqlRecords.SqlFilter;
using Util.Extensions;
using System.Data;
using DALCore.Databases.SqlRecords;
using System.Data.SqlClient;

namespace BLL.Reports
{
    public class RelComissoesPorVendaBLL
    {
        public static List<Entity.Reports.RelComissoesPorVenda> list(RelComissaoParameter parameter)
        {
            RelComissoesPorVendaDAL db = new RelComissoesPorVendaDAL();
            // Both sums turn the item value or commission negative unless the sale's Tipo is 'S'.
            // For example, an item worth 100 on a Tipo 'E' movement adds -100, so returns reduce
            // the totals.
            db.select = @$"DISTINCT {SqlField.get(() => db.tbl.MovimentoDR.Data)},
                               {SqlField.get(() => db.tbl.MovimentoDR.Sequencia)},
                               {SqlField.get(() => db.tbl.VendedorDR.Codigo)},
                               {SqlField.get(() => db.tbl.VendedorDR.Nome)},
                               {SqlField.get(() => db.tbl.ClienteDR.Nome)},
                               {SqlField.get(() => db.tbl.ClienteDR.Codigo)},
                               {getSum(() => db.tbl.Valor_Final, null, null, $"CASE {tableAndField(() => db.tbl.MovimentoDR.Tipo)} WHEN 'S' THEN {tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final)} ELSE {tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final)} * - 1 END")}, 
                               {getSum(() => db.tbl.Comissao_Final, null, null, $"CASE {tableAndField(() => db.tbl.MovimentoDR.Tipo)} WHEN 'S' THEN {tableAndField(() => db.tbl.Movimento_ProdutoDR.Comissao)} ELSE {tableAndField(() => db.tbl.Movimento_ProdutoDR.Comissao)} * - 1 END")}";

            // The LEFT joins keep items whose sale or salesperson row is missing. The INNER joins
            // drop items that have no matching product or client row.
            db.join = join(TIPO_JOIN.LEFT, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide,
                                   db.tbl.Movimento_ProdutoDR.TABLE_ALIAS) + "\r\n                             " +
                             join(TIPO_JOIN.LEFT, db.tbl.VendedorDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Vendedor__Ide, () => db.tbl.VendedorDR.Ide) + "\r\n                             " +
                             join(TIPO_JOIN.INNER, db.tbl.Movimento_ProdutoDR.ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Produto__Ide, () => db.tbl.Movimento_ProdutoDR.ProdutoDR.Ide) + "\r\n                             " +
                             join(TIPO_JOIN.INNER, db.tbl.MovimentoDR.Cli_ForDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Cli_For__Ide, () => db.tbl.MovimentoDR.Cli_ForDR.Ide);

            // The filters keep posted sales of the branch that are not cancelled and not
            // un-posted. They also restrict the operation type and item type to the allowed lists.
            db.where = equal(() => db.tbl.MovimentoDR.Filial__Codigo) + @" AND
                              (" + equal(() => db.tbl.MovimentoDR.Efetivado) + @" AND
                              " + notEqual(() => db.tbl.MovimentoDR.Status) + @" AND
                              " + equal(() => db.tbl.MovimentoDR.Desefetivado) + @") AND
                              " + inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, Entity.Movimento.tipoOperacaoVendaOuDevolucao()) + @" AND
                              " + inForString(() => db.tbl.Movimento_ProdutoDR.Tipo, Entity.Movimento_Produto.getTipoEntradaSaida());

            // The placeholders are named by SqlFilter.get on the same field that equal and
            // notEqual used. A mismatched field would leave a placeholder in the SQL with no
            // parameter.
            db.param = new List<SqlParameter>
            { SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), SqlDbType.Bit, true),
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), SqlDbType.Bit, false),
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Cancelado.toInt())
            };
            // If TipoData matches none of the three options, no date filter is added and every
            // date is included.
            if (parameter.TipoData.Equals(Util.Enumerators.TipoData.Emissao))
            {
                // The "IN" and "FN" suffixes give the start and end bounds two distinct parameter
                // names on the same field.
                db.where += " AND " + between(() => db.tbl.MovimentoDR.Data, null, "IN", "FN");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                // If the end date is taken at midnight, records from later that day are missed.
                // Moving it to the end of the day includes them.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else if (parameter.TipoData.Equals(Util.Enumerators.TipoData.Saida))
            {
                // This branch filters on the same field as the issue-date branch, with the end
                // date moved to end of day the same way.
                db.where += " AND " + between(() => db.tbl.MovimentoDR.Data, null, "IN", "FN");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else if (parameter.TipoData.Equals(Util.Enumerators.TipoData.EstoqueEfetivado))
            {
                // This filters on the item's stock-posting date rather than the sale's date. The
                // end date is moved to end of day.
                db.where += " AND " + between(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, null, "IN", "FN");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            // The test uses the salesperson's Ide, but the filter compares the item's salesperson
            // code with parameter.Vendedor.Codigo.
            if (parameter.Vendedor.Ide.isNotEmpty())
            {
                db.where += " AND " + equal(() => db.tbl.Movimento_ProdutoDR.Vendedor__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Vendedor__Codigo), SqlDbType.Int, parameter.Vendedor.Codigo));
            }

            // Every column that is selected and not summed must be listed here. Otherwise SQL
            // Server rejects the query.
            db.groupby = @$"{tableAndField(() => db.tbl.MovimentoDR.Data)},
                                 {tableAndField(() => db.tbl.MovimentoDR.Sequencia)},
                                 {tableAndField(() => db.tbl.ClienteDR.Nome)},
                                 {tableAndField(() => db.tbl.ClienteDR.Codigo)},
                                 {tableAndField(() => db.tbl.VendedorDR.Codigo)},
                                 {tableAndField(() => db.tbl.VendedorDR.Nome)}";
            // The assembled clauses and parameters run as one query that returns the report rows.
            return db.listJoinGroupBy();
        }

    }
}
