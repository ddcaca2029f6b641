/*
 * Builds and runs a detailed service-order report: one row per client, service order and product,
 * with signed totals of quantity, unit value and final value. The single static method fills the
 * select, join, where, parameter and group-by parts of a RelOsDetalhadaDAL in turn, then hands
 * them to listJoinGroupBy. Fixed filters always apply. The report parameter then picks which date
 * column is range-filtered and adds optional equality filters. Every placeholder added to the
 * where text gets a matching SqlParameter appended to db.param.
 */
using Entity;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using System.Collections.Generic;
using System.Data.SqlClient;
using Util.Extensions;
using static Util.Enumerators.Registro;
using System;
using DALCore.Databases.SqlRecords;
using DAL.DataRecords;
using Enumerators = Util.Enumerators;

namespace BLL.Reports
{
    public class RelOsDetalhadaBLL
    {
        /// <summary>
        /// Inputs are read without null checks: parameter, its ReportBase, DateRange, Filial,
        /// TipoOs, Cliente, Tecnico and Situacao must all be non-null.
        /// </summary>
        public static List<RelOsDetalhada> list(RelOsDetalhadaParameter parameter)
        {
            // This DAL instance holds all the query state; it is built fresh on each call, so
            // nothing is shared between report runs.
            var db = new DAL.RelOsDetalhadaDAL();

            // The first twelve columns are plain fields and must match the group-by list below;
            // the last three are aggregates. Each SUM flips the sign of rows whose
            // MovimentoDR.Tipo is not 'S'. For example, an 'S' line with Qtde 3 and another line
            // with Qtde 1 for the same group give 3 + (-1) = 2.
            db.@select = SqlField.get(() => db.tbl.Cli_ForDR.Nome) + @",
                           " + SqlField.get(() => db.tbl.Movimento_OSDR.Codigo_OS) + @",
                           " + SqlField.get(() => db.tbl.Movimento_OSDR.Retirado_Por) + @",
                           " + SqlField.get(() => db.tbl.Movimento_OSDR.Problema_Relatado) + @",
                           " + SqlField.get(() => db.tbl.Movimento_OSDR.Cadastro_Data) + @",
                           " + SqlField.get(() => db.tbl.Movimento_OSDR.Data_Prevista_Conclusao) + @",
                           " + SqlField.get(() => db.tbl.Movimento_OSDR.Data_Conclusao) + @",
                           " + SqlField.get(() => db.tbl.Movimento_OSDR.Data_Retirada) + @",
                           " + SqlField.get(() => db.tbl.Movimento_OSDR.OS_TipoDR.Nome) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Nome) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Tipo) + @",
                           " + SqlFunction.getSum(() => db.tbl.Qtde, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde) + " ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde) + " * - 1 END") + @",
                           " + SqlFunction.getSum(() => db.tbl.ValorUnitario, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Unit) + " ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Unit) + " * - 1 END") + @",
                           " + SqlFunction.getSum(() => db.tbl.ValorFinal, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + " ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + " * - 1 END") + @"
                           ";

            // Movimento_OS is LEFT joined from Movimento, but the later INNER join to OS_Tipo goes
            // through the OS row. A movement with no OS therefore still drops out of the result.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Movimento_OSDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Movimento_OS__Ide, () => db.tbl.Movimento_OSDR.Ide, db.tbl.MovimentoDR.TABLE_ALIAS) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Cli_ForDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Cli_For__Ide, () => db.tbl.Cli_ForDR.Ide) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Movimento_OSDR.OS_TipoDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Movimento_OSDR.OS_Tipo__Ide, () => db.tbl.Movimento_OSDR.OS_TipoDR.Ide) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Ide, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Produto__Codigo, () => db.tbl.ProdutoDR.Codigo) + @"
                         ";

            // The status placeholder here is filled by the CANCELADO value in db.param, so
            // cancelled movements are excluded. The two IN lists limit product lines to the types
            // from getTipoEntradaSaida and movements to the operations from
            // tipoOperacaoVendaOuDevolucao.
            db.where = SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @" AND 
                          " + SqlFilter.inForString(() => db.tbl.Movimento_ProdutoDR.Tipo, Movimento_Produto.getTipoEntradaSaida()) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, Movimento.tipoOperacaoVendaOuDevolucao());

            // The param list starts with the status value only; each optional filter below appends
            // to it, so this must be assigned before those Add calls.
            db.param = new List<SqlParameter>()
            {
               SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), System.Data.SqlDbType.Int,  Enumerators.Registro.Status.CANCELADO.toInt()),
            };

            // Only one date column is filtered, chosen by TipoData. A TipoData outside these three
            // cases adds no date condition, and the report then spans all dates.
            if (parameter.TipoData.Equals(Movimento_OS.TIPO_DATA_OS.CADASTRO))
            {
                // CADASTRO filters on the movement's Data, not on Movimento_OS.Cadastro_Data,
                // although the latter is the one selected.
                db.where += " AND (" + SqlFilter.between(() => db.tbl.MovimentoDR.Data) + ")";
                // The "IN" and "FN" suffixes give the start and end bounds distinct parameter
                // names for the between clause built above.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                // The end bound is the chosen end date passed through endOfDay.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else if (parameter.TipoData.Equals(Movimento_OS.TIPO_DATA_OS.CONCLUSAO))
            {
                // Orders with a null Data_Conclusao fail the between test and drop out under this
                // choice.
                db.where += " AND (" + SqlFilter.between(() => db.tbl.Movimento_OSDR.Data_Conclusao) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.Data_Conclusao, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.Data_Conclusao, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else if (parameter.TipoData.Equals(Movimento_OS.TIPO_DATA_OS.PREVISAO))
            {
                db.where += " AND (" + SqlFilter.between(() => db.tbl.Movimento_OSDR.Data_Prevista_Conclusao) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.Data_Prevista_Conclusao, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.Data_Prevista_Conclusao, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }

            // Each optional filter applies only when its value is set: a non-empty Ide, or, for
            // the branch, a non-zero Codigo. The where clause and its parameter are both built
            // from the same field expression.
            if (parameter.TipoOs.Ide.isNotEmpty())
            {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.Movimento_OSDR.OS_Tipo__Ide) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.OS_Tipo__Ide), System.Data.SqlDbType.UniqueIdentifier, parameter.TipoOs.Ide));
            }

            if (parameter.Cliente.Ide.isNotEmpty())
            {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.Cli_ForDR.Ide) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_ForDR.Ide), System.Data.SqlDbType.UniqueIdentifier, parameter.Cliente.Ide));
            }

            if (parameter.Tecnico.Ide.isNotEmpty())
            {
                // The technician filter is on Vendedor__Ide of the product line, so only that
                // technician's lines enter the sums. Lines belonging to others on the same order
                // are left out.
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.Vendedor__Ide) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Vendedor__Ide), System.Data.SqlDbType.UniqueIdentifier, parameter.Tecnico.Ide));
            }

            if (parameter.Situacao.Ide.isNotEmpty())
            {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.Movimento_OSDR.OS_Situacao__Ide) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.OS_Situacao__Ide), System.Data.SqlDbType.UniqueIdentifier, parameter.Situacao.Ide));
            }

            // Here a zero Codigo means no branch filter, so every branch is reported.
            if (parameter.ReportBase.Filial.Codigo.isNotZero())
            {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
            }

            // Lists the same twelve non-aggregated columns as the select, in the same order. SQL
            // Server rejects the query if a selected plain column is missing here, so both lists
            // must change together.
            db.groupby = SqlField.tableAndField(() => db.tbl.Cli_ForDR.Nome) + @",
                            " + SqlField.tableAndField(() => db.tbl.Movimento_OSDR.Codigo_OS) + @",
                            " + SqlField.tableAndField(() => db.tbl.Movimento_OSDR.Retirado_Por) + @",
                            " + SqlField.tableAndField(() => db.tbl.Movimento_OSDR.Problema_Relatado) + @",
                            " + SqlField.tableAndField(() => db.tbl.Movimento_OSDR.Cadastro_Data) + @",
                            " + SqlField.tableAndField(() => db.tbl.Movimento_OSDR.Data_Prevista_Conclusao) + @",
                            " + SqlField.tableAndField(() => db.tbl.Movimento_OSDR.Data_Conclusao) + @",
                            " + SqlField.tableAndField(() => db.tbl.Movimento_OSDR.Data_Retirada) + @",
                            " + SqlField.tableAndField(() => db.tbl.Movimento_OSDR.OS_TipoDR.Nome) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Nome) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Tipo) + @"
                            ";

            // Executes the assembled select, join, where, parameters and group-by, and returns the
            // grouped rows as RelOsDetalhada items.
            return db.listJoinGroupBy();
        }
    }
}
