/*
 * Totals the quantity, commission and final value of service-type product lines, grouped by
 * product, employee and OS type, for the RelOsParameter given. The select, join, where, parameter
 * and group-by text are assigned to a RelOsServicoTecnicoDAL instance, and listJoinGroupBy then
 * runs them. Fixed filters come first. Optional filters are then appended from the parameter, and
 * each one adds both its where clause and its SqlParameter. Lines whose movement Tipo is anything
 * other than 'S' count negatively in every sum.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DAL;
using Entity;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using Util;
using Util.Enumerators;
using Util.Extensions;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

namespace BLL.Reports
{
    public class RelOsServicoTecnicoBLL
    {
        /// <summary>
        /// Returns one row per group. No filter is set from the parameter beyond the date range, OS
        /// type, client, technician, situation and branch.
        /// </summary>
        public static List<RelOsServicoTecnico> list(RelOsParameter parameter) {
            RelOsServicoTecnicoDAL db = new RelOsServicoTecnicoDAL();

            // Each sum wraps the line value in a CASE: a movement Tipo of 'S' adds the value, and
            // any other Tipo adds value * -1. For example, Qtde 3 on an 'S' movement and Qtde 1 on
            // another type total 2.
            db.select = $@"{SqlField.get(() => db.tbl.ProdutoDR.Codigo)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Nome)},
                           {SqlField.get(() => db.tbl.FuncionarioDR.Nome)},
                           {SqlField.get(() => db.tbl.Movimento_OSDR.OS_TipoDR.Nome)},
                           {SqlFunction.getSum(() => db.tbl.Qtde, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde) + " ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde) + " * - 1 END", true, "", true)},
                           {SqlFunction.getSum(() => db.tbl.Comissao, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Comissao) + " ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Comissao) + " * - 1 END", true, "", true)},
                           {SqlFunction.getSum(() => db.tbl.Valor, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + " ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + " * - 1 END", true, "", true)}
                           ";

            // The joins link Movimento to its Movimento_OS, client, OS type, product lines,
            // product and the employee set as Vendedor on each line. Every selected and grouped
            // column comes from these aliases, so they must stay in step with the select.
            db.join = $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.RIGHT_JOIN, db.tbl.Movimento_OSDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Movimento_OS__Ide, () => db.tbl.Movimento_OSDR.Ide, db.tbl.MovimentoDR.TABLE_ALIAS)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Cli_ForDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Cli_For__Ide, () => db.tbl.Cli_ForDR.Ide, "")}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Movimento_OSDR.OS_TipoDR.TABLE_ALIAS, () => db.tbl.Movimento_OSDR.OS_Tipo__Ide, () => db.tbl.Movimento_OSDR.OS_TipoDR.Ide, "")}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Ide, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, "")}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Produto__Codigo, () => db.tbl.ProdutoDR.Codigo, "")}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.FuncionarioDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Vendedor__Ide, () => db.tbl.FuncionarioDR.Ide, "")}
                         ";

            // Removes deleted movements and non-service products, and limits the product line Tipo
            // and the movement Tipo_Operacao to the lists returned by the two entity helpers.
            db.where = $@"{SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status)} AND 
                          {SqlFilter.equal(() => db.tbl.ProdutoDR.Tipo)} AND
                          {SqlFilter.inForString(() => db.tbl.Movimento_ProdutoDR.Tipo, Movimento_Produto.getTipoEntradaSaida())} AND
                          {SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, Movimento.tipoOperacaoVendaOuDevolucao())}";

            // Only the notEqual and equal placeholders above need values here. The names come from
            // SqlFilter.get on the same fields, so they match the placeholders that SqlFilter
            // generated.
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), SqlDbType.Int, Registro.Status.Apagado.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Tipo), SqlDbType.VarChar, Produto.TIPO.Servico.toStringDescription()),
            };

            // At most one date column is filtered. If TipoData matches none of the three cases, no
            // date range is applied at all.
            if (parameter.TipoData.Equals(Movimento_OS.TIPO_DATA_OS.Data))
            {
                db.where += $" AND ({SqlFilter.between(() => db.tbl.MovimentoDR.Data)})";
                // The "IN" and "FN" suffixes name the start and end parameters that
                // SqlFilter.between expects for this field.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                // endOfDay moves the end date to the end of that day, so movements made later on
                // the final day still fall inside the range.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else if (parameter.TipoData.Equals(Movimento_OS.TIPO_DATA_OS.DataConclusao))
            {
                // Same range as above, but on the OS completion date instead of the movement date.
                db.where += $" AND ({SqlFilter.between(() => db.tbl.Movimento_OSDR.Data_Conclusao)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.Data_Conclusao, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.Data_Conclusao, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else if (parameter.TipoData.Equals(Movimento_OS.TIPO_DATA_OS.DataPrevistaConclusao))
            {
                // Same range again, on the OS expected completion date.
                db.where += $" AND ({SqlFilter.between(() => db.tbl.Movimento_OSDR.Data_Prevista_Conclusao)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.Data_Prevista_Conclusao, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.Data_Prevista_Conclusao, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }

            // Each optional filter is skipped when its Ide is empty, so an unset selection means
            // all values.
            if (parameter.TipoOs.Ide.isNotEmpty())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Movimento_OSDR.OS_Tipo__Ide)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.OS_Tipo__Ide), SqlDbType.UniqueIdentifier, parameter.TipoOs.Ide));
            }

            if (parameter.Cliente.Ide.isNotEmpty())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Cli_ForDR.Ide)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_ForDR.Ide), SqlDbType.UniqueIdentifier, parameter.Cliente.Ide));
            }

            if (parameter.Tecnico.Ide.isNotEmpty())
            {
                // The technician is matched against the employee on the product line, not against
                // the movement.
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.Vendedor__Ide)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Vendedor__Ide), SqlDbType.UniqueIdentifier, parameter.Tecnico.Ide));
            }

            if (parameter.Situacao.Ide.isNotEmpty())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Movimento_OSDR.OS_Situacao__Ide)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.OS_Situacao__Ide), SqlDbType.UniqueIdentifier, parameter.Situacao.Ide));
            }

            // A branch Codigo of zero means no branch filter.
            if (parameter.ReportBase.Filial.Codigo.isNotZero())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
            }

            // Lists every non-aggregated column in the select. Adding a plain column to the select
            // without adding it here would make the grouped query invalid.
            db.groupby = $@"{SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo)},
                            {SqlField.tableAndField(() => db.tbl.ProdutoDR.Nome)},
                            {SqlField.tableAndField(() => db.tbl.FuncionarioDR.Nome)},
                            {SqlField.tableAndField(() => db.tbl.Movimento_OSDR.OS_TipoDR.Nome)}
                            ";

            // Runs the assembled query with its parameters and maps each grouped row to a
            // RelOsServicoTecnico.
            return db.listJoinGroupBy();
        }
    }
}
