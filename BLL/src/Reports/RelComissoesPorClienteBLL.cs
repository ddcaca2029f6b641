/*
 * Builds and runs the commission-by-client report query. The list method fills a
 * RelComissoesPorClienteDAL with select, join, where, parameter, group-by and order-by text, then
 * has it run them through listJoinGroupOrderBy. Movement headers are joined to their product
 * lines, to their client and, optionally, to the product, and line values and commissions are
 * summed per movement. The fixed filters always apply, the date filter depends on the chosen date
 * type, and the client filter applies only when a client id is given.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DAL.Reports;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using DAL.DataRecords.Reports;
using Util.Extensions;
using DALCore.Databases;
using Util.Enumerators;
using Entity;
using DALCore.Databases.SqlRecords;

namespace BLL.Reports
{
    /// <summary>
    /// Holds no state: every call to list builds its own DAL object, so calls share nothing.
    /// </summary>
    public class RelComissoesPorClienteBLL
    {
        //----------------------------------------------------------------------
        //----------------------------------------------------------------------
        public static List<RelComissoesPorCliente> list(RelComissaoClienteParameter parameter)
        {
            // The select sums line values and commissions with a sign taken from the header Tipo.
            // 'S' adds them as stored and any other Tipo negates them, so a non-'S' movement with
            // lines of 100 and 50 reports -150. The product join is a LEFT JOIN, so lines without
            // a matching product are kept. The movement and client joins are inner, so a movement
            // without a matching client drops out. The fixed parameters bind the branch code,
            // Efetivado true, Desefetivado false and the Cancelado status used by the not-equal
            // Status filters.
            RelComissoesPorClienteDAL db = new RelComissoesPorClienteDAL();
            //
            // Select ------------------------------------------------------------------------
            //
            db.select = $@"DISTINCT {SqlField.get(() => db.tbl.MovimentoDR.Data)},
                               {SqlField.get(() => db.tbl.MovimentoDR.Sequencia)},
                               {SqlField.get(() => db.tbl.Cli_ForDR.Codigo)},
                               {SqlField.get(() => db.tbl.Cli_ForDR.Nome)},
                               {SqlFunction.getSum(() => db.tbl.Valor_Final, null, "", $"CASE {SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo)} WHEN 'S' THEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final)} ELSE {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final)} * - 1 END", true, "", true)}, 
                               {SqlFunction.getSum(() => db.tbl.Comissao_Final, null, "", $"CASE {SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo)} WHEN 'S' THEN {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Comissao)} ELSE {SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Comissao)} * - 1 END", true, "", true)}";
            //
            // Join --------------------------------------------------------------------------
            //
            db.join = $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Cli_ForDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Cli_For__Ide, () => db.tbl.Cli_ForDR.Ide, "")}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.Movimento_ProdutoDR.ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Produto__Ide, () => db.tbl.Movimento_ProdutoDR.ProdutoDR.Ide, "")}";
            //
            // Where -------------------------------------------------------------------------
            //
            db.where = $@"{SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo)} AND
                          {SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado)} AND
                          {SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status)} AND
                          {SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status)} AND
                          {SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado)} AND
                          {SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, Movimento.tipoOperacaoVendaOuDevolucao())} AND
                          {SqlFilter.inForString(() => db.tbl.Movimento_ProdutoDR.Tipo, Movimento_Produto.getTipoEntradaSaida())}";
            //
            // Adiciona os Parametros --------------------------------------------------------
            //
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), System.Data.SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), System.Data.SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Cancelado.toInt())
            };
            //
            // Tipo Data -> DataEmissao | DataDePrevisaoOuEntrega | DataEfetivado -------------
            //
            if (parameter.TipoData.Equals(TipoData.DATA_EMISSAO))
            {
                // When TipoData matches none of the three options, no date condition is added and
                // movements of any date qualify.
                db.where += $" AND {SqlFilter.between(() => db.tbl.MovimentoDR.Data)}";
                // The start date is bound as given, under the "IN" suffixed name of the header
                // date field.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                // The end date goes through endOfDay before binding, under the "FN" suffixed name
                // of the same field, so the pair supplies both ends of the between condition.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else if (parameter.TipoData.Equals(TipoData.DATA_PREVISAO_OU_ENTREGA))
            {
                // This uses the same header date field, and the same end-of-day end date, as the
                // issue-date option.
                db.where += $" AND {SqlFilter.between(() => db.tbl.MovimentoDR.Data)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else if (parameter.TipoData.Equals(TipoData.DATA_EFETIVADO))
            {
                // Filters by the product line's stock effective date instead of the header date.
                // Only lines inside the range reach the sums, so a movement can be partly counted.
                db.where += $" AND {SqlFilter.between(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            //
            // Filtro do Cliente -------------------------------------------------------------
            //
            if (parameter.Cliente.Ide.isNotEmpty())
            {
                // Added only when the client id is not empty; otherwise movements of all clients
                // are listed.
                db.where += $" AND {SqlFilter.equal(() => db.tbl.MovimentoDR.Cli_For__Ide)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Cli_For__Ide), System.Data.SqlDbType.UniqueIdentifier, parameter.Cliente.Ide));
            }
            // Grouping by header date, sequence, client code and name gives one row per movement
            // and client. The sums above are therefore per movement, not one total per client.
            db.groupby = $@"{SqlField.tableAndField(() => db.tbl.MovimentoDR.Data)},
                            {SqlField.tableAndField(() => db.tbl.MovimentoDR.Sequencia)},
                            {SqlField.tableAndField(() => db.tbl.Cli_ForDR.Codigo)},
                            {SqlField.tableAndField(() => db.tbl.Cli_ForDR.Nome)}";
            // Uses += to append to whatever order text the DAL already holds, sorting the rows by
            // client code ascending.
            db.orderby += SqlOrderBy.ascendingOnlyField(() => db.tbl.Cli_ForDR.Codigo);
            // Runs the assembled parts. The parameter names built with SqlFilter.get above must
            // line up with the placeholders that the filter helpers wrote into the where text.
            return db.listJoinGroupOrderBy();
        }
        //----------------------------------------------------------------------

    }
}
