/*
 * Builds and runs a grouped query that totals, per client and service-order type, how many
 * distinct movements fall in a period and their signed product value. A single method fills the
 * select, join, where, param and groupby parts of a RelOsPorClienteDAL and then calls
 * listJoinGroupBy, so every part must be set before that call. Each optional filter appends a
 * clause to where together with its matching parameter, so the two must be changed in step.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq.Expressions;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DAL;
using Entity;
using Util;
using Util.Enumerators;
using MovimentoProdutoDR = DAL.DataRecords.Movimento_ProdutoDR;
using Util.Extensions;
using Entity.Reports;
using DAL.DataRecords;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Comercial;

namespace BLL.Reports
{
    public class RelOsPorClienteBLL
    {
        /// <summary>
        /// Reads TipoData, ReportBase.DateRange, ReportBase.Filial, TipoOs, Cliente, Tecnico and
        /// Situacao from the parameter without null checks, so each must be present even when
        /// unused as a filter.
        /// </summary>
        public static List<Entity.Reports.RelOsPorCliente> list(RelOsParameter parameter)
        {
            RelOsPorClienteDAL db = new RelOsPorClienteDAL();
            db.select =
                           SqlField.get(() => db.tbl.Cli_ForDR.Nome) + @", 
                           " + SqlField.get(() => db.tbl.Cli_ForDR.Codigo) + @", 
                           " + SqlField.get(() => db.tbl.Movimento_OSDR.OS_TipoDR.Nome) + @",
                           " + SqlFunction.getCount(() => db.tbl.QtdeVenda, null, null, "DISTINCT " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Ide), "") + @",
                           " + SqlFunction.getSum(() => db.tbl.Valor, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + 
                                @" WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + 
                                " ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) +  " * - 1 END", true, "", true) + @"
                           ";
            // The OS and product joins are LEFT, but the later INNER join on the OS type compares
            // against the left-joined OS row, so movements without an OS are dropped anyway.
            db.join =
                           SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Movimento_OSDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Movimento_OS__Ide, () => db.tbl.Movimento_OSDR.Ide, db.tbl.MovimentoDR.TABLE_ALIAS) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Ide, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Cli_ForDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Cli_For__Ide, () => db.tbl.Cli_ForDR.Ide) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Movimento_OSDR.OS_TipoDR.TABLE_ALIAS, () => db.tbl.Movimento_OSDR.OS_Tipo__Ide, () => db.tbl.Movimento_OSDR.OS_TipoDR.Ide) + @"
                         ";
            // Excludes cancelled movements; the IN filter on product Tipo also drops movements
            // that have no product row, since a NULL Tipo matches no listed value.
            db.where =
                           SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @" AND 
                          " + SqlFilter.inForString(() => db.tbl.Movimento_ProdutoDR.Tipo, Movimento_Produto.getTipoEntradaSaida()) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, Movimento.tipoOperacaoVendaOuDevolucao()) + @"";
            // Supplies the cancelled status value for the notEqual placeholder on Status.
            db.param = new List<SqlParameter> {
SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), System.Data.SqlDbType.Int, Registro.Status.CANCELADO.toInt()) };

            // Filters by only one date column, chosen by TipoData; if TipoData matches none of the
            // three values, no date filter is added.
            if (parameter.TipoData.Equals(Movimento_OS.TIPO_DATA_OS.Data))
            {
                // The "IN" and "FN" suffixes give distinct start and end parameter names for the
                // same column.
                db.where += " AND (" + SqlFilter.between(() => db.tbl.MovimentoDR.Data, null, "IN", "FN") + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                // The end date is moved to the end of its day so records on the final day are
                // included.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else if (parameter.TipoData.Equals(Movimento_OS.TIPO_DATA_OS.DataConclusao))
            {
                db.where += " AND (" + SqlFilter.between(() => db.tbl.Movimento_OSDR.Data_Conclusao, null, "IN", "FN") + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.Data_Conclusao, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.Data_Conclusao, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else if (parameter.TipoData.Equals(Movimento_OS.TIPO_DATA_OS.DataPrevista))
            {
                db.where += " AND (" + SqlFilter.between(() => db.tbl.Movimento_OSDR.Data_Prevista_Conclusao, null, "IN", "FN") + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.Data_Prevista_Conclusao, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.Data_Prevista_Conclusao, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }

            // Each optional filter is skipped when its id is empty, so an empty selection means
            // all values.
            if (parameter.TipoOs.Ide.isNotEmpty()) 
            {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.Movimento_OSDR.OS_Tipo__Ide, null, null, false, null) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.OS_Tipo__Ide, null), System.Data.SqlDbType.UniqueIdentifier, parameter.TipoOs.Ide));
            }


            if (parameter.Cliente.Ide.isNotEmpty())
            {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.Cli_ForDR.Ide, null, null, false, null) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_ForDR.Ide, null), System.Data.SqlDbType.UniqueIdentifier, parameter.Cliente.Ide));
            }

            if (parameter.Tecnico.Ide.isNotEmpty())
            {
                // The technician is matched against the seller on the product line, not on the
                // movement.
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.Vendedor__Ide, null, null, false, null) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Vendedor__Ide, null), System.Data.SqlDbType.UniqueIdentifier, parameter.Tecnico.Ide));
            }
     
            if (parameter.Situacao.Ide.isNotEmpty())
            {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.Movimento_OSDR.OS_Situacao__Ide, null, null, false, null) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.OS_Situacao__Ide, null), System.Data.SqlDbType.UniqueIdentifier, parameter.Situacao.Ide));
            }

            // A branch code of zero means all branches.
            if (parameter.ReportBase.Filial.Codigo.isNotZero())
            { //Filtro Filial
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo, null, null, false, null) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo, null), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
            }

            // Must list exactly the non-aggregated select columns, or the grouped query fails.
            db.groupby = SqlField.tableAndField(() => db.tbl.Cli_ForDR.Nome) + @", 
                            " + SqlField.tableAndField(() => db.tbl.Cli_ForDR.Codigo) + @", 
                            " + SqlField.tableAndField(() => db.tbl.Movimento_OSDR.OS_TipoDR.Nome) + @"
                            ";
            return db.listJoinGroupBy();
        }
    }
}
