/*
 * Totals, for each branch and cash register, the payment amounts and the confirmed amounts
 * recorded on cash closing movements in a date range, for a report. The one static method fills
 * the select, join, where, param, groupby and orderby pieces of a DAL object with the SQL helper
 * builders, then calls listJoinGroupBy to run the query and return the rows. The movement table is
 * the base: branch, register and per-movement financial rows are left-joined onto it. The filters
 * are the branch, the closing date range and an optional single register.
 */
using Entity;
using Entity.Parameters.Reports.Financeiro;
using System.Collections.Generic;
using Util.Extensions;
using CaixaRelatorioParameter = Entity.Parameters.Reports.Financeiro.CaixaRelatorioParameter;

namespace BLL.Reports
{
    public class CaixaFechamentoPagamentoRelatorioBLL
    {
        /// <summary>
        /// Reads the branch, date range, date type and register from the parameter and returns
        /// whatever listJoinGroupBy produces. When the date type is SaidaCaixa, it also changes the
        /// caller's DateRange.EndDate, so that change stays after the call returns.
        /// </summary>
        public static List<Entity.Reports.CaixaFechamentoPagamentoRelatorio> listMovimentacao(CaixaRelatorioParameter.CaixaFechamentoFormaPagamentoRelatorioParameter parameter)
        {
            // Each call uses a new DAL instance. Its tbl descriptors supply the columns named in
            // every lambda below, and the string and parameter fields set here are what
            // listJoinGroupBy reads.
            DAL.CaixaFechamentoPagamentoRelatorioDAL db = new();

            if (parameter.TipoData.Equals(Util.Enumerators.TipoData.SaidaCaixa))
                parameter.ReportBase.DateRange.EndDate = parameter.ReportBase.DateRange.EndDate.endOfDay();

            db.select = $@"{DALCore.Databases.SqlRecords.SqlField.get(() => db.tbl.FilialDR.Codigo)},
                           {DALCore.Databases.SqlRecords.SqlField.get(() => db.tbl.CaixaDR.Codigo)},
                           {DALCore.Databases.SqlRecords.SqlField.get(() => db.tbl.CaixaDR.Nome)},
                           {DALCore.Databases.SqlRecords.SqlField.get(() => db.tbl.CaixaDR.Confere_Dinheiro)},
                           {DALCore.Databases.SqlRecords.SqlField.get(() => db.tbl.CaixaDR.Confere_Cheque)},
                           {DALCore.Databases.SqlRecords.SqlField.get(() => db.tbl.CaixaDR.Confere_Cartao)},
                           {DALCore.Databases.SqlRecords.SqlField.get(() => db.tbl.CaixaDR.Confere_Parcelamento_Boleto)},
                           {DALCore.Databases.SqlRecords.SqlField.get(() => db.tbl.CaixaDR.Confere_Parcelamento_Carne)},
                           {DALCore.Databases.SqlRecords.SqlField.get(() => db.tbl.CaixaDR.Confere_Parcelamento_Carteira)},
                           {DALCore.Databases.SqlRecords.SqlField.get(() => db.tbl.CaixaDR.Confere_Outros)},
                           {DALCore.Databases.SqlRecords.SqlFunction.getSum(() => db.tbl.FinanceiroCaixaDR.Dinheiro, () => db.tbl.FinanceiroCaixaDR.Dinheiro)},
                           {DALCore.Databases.SqlRecords.SqlFunction.getSum(() => db.tbl.FinanceiroCaixaDR.Cheque, () => db.tbl.FinanceiroCaixaDR.Cheque)},
                           {DALCore.Databases.SqlRecords.SqlFunction.getSum(() => db.tbl.FinanceiroCaixaDR.Cartao_Credito, () => db.tbl.FinanceiroCaixaDR.Cartao_Credito)},
                           {DALCore.Databases.SqlRecords.SqlFunction.getSum(() => db.tbl.FinanceiroCaixaDR.Cartao_Debito, () => db.tbl.FinanceiroCaixaDR.Cartao_Debito)},
                           {DALCore.Databases.SqlRecords.SqlFunction.getSum(() => db.tbl.FinanceiroCaixaDR.Parcelamento_Boleto, () => db.tbl.FinanceiroCaixaDR.Parcelamento_Boleto)},
                           {DALCore.Databases.SqlRecords.SqlFunction.getSum(() => db.tbl.FinanceiroCaixaDR.Parcelamento_Carne, () => db.tbl.FinanceiroCaixaDR.Parcelamento_Carne)},
                           {DALCore.Databases.SqlRecords.SqlFunction.getSum(() => db.tbl.FinanceiroCaixaDR.Parcelamento_Carteira, () => db.tbl.FinanceiroCaixaDR.Parcelamento_Carteira)},
                           {DALCore.Databases.SqlRecords.SqlFunction.getSum(() => db.tbl.FinanceiroCaixaDR.Outros, () => db.tbl.FinanceiroCaixaDR.Outros)},
                           {DALCore.Databases.SqlRecords.SqlFunction.getSum(() => db.tbl.Financeiro_Caixa_MovDR.Confere_Dinheiro, () => db.tbl.Financeiro_Caixa_MovDR.Confere_Dinheiro)},
                           {DALCore.Databases.SqlRecords.SqlFunction.getSum(() => db.tbl.Financeiro_Caixa_MovDR.Confere_Cheque, () => db.tbl.Financeiro_Caixa_MovDR.Confere_Cheque)},
                           {DALCore.Databases.SqlRecords.SqlFunction.getSum(() => db.tbl.Financeiro_Caixa_MovDR.Confere_Cartao_Credito, () => db.tbl.Financeiro_Caixa_MovDR.Confere_Cartao_Credito)},
                           {DALCore.Databases.SqlRecords.SqlFunction.getSum(() => db.tbl.Financeiro_Caixa_MovDR.Confere_Cartao_Debito, () => db.tbl.Financeiro_Caixa_MovDR.Confere_Cartao_Debito)},
                           {DALCore.Databases.SqlRecords.SqlFunction.getSum(() => db.tbl.Financeiro_Caixa_MovDR.Confere_Parcelamento_Boleto, () => db.tbl.Financeiro_Caixa_MovDR.Confere_Parcelamento_Boleto)},
                           {DALCore.Databases.SqlRecords.SqlFunction.getSum(() => db.tbl.Financeiro_Caixa_MovDR.Confere_Parcelamento_Carne, () => db.tbl.Financeiro_Caixa_MovDR.Confere_Parcelamento_Carne)},
                           {DALCore.Databases.SqlRecords.SqlFunction.getSum(() => db.tbl.Financeiro_Caixa_MovDR.Confere_Parcelamento_Carteira, () => db.tbl.Financeiro_Caixa_MovDR.Confere_Parcelamento_Carteira)},
                           {DALCore.Databases.SqlRecords.SqlFunction.getSum(() => db.tbl.Financeiro_Caixa_MovDR.Confere_Outros, () => db.tbl.Financeiro_Caixa_MovDR.Confere_Outros)}
            ";

            // All three joins are LEFT joins from the movement. The branch matches on the
            // movement's branch code, the register on the movement's Caixa field, and the
            // financial rows on movement Ide = Caixa_MovIde. A movement with several financial
            // rows therefore appears once per row before grouping.
            db.join = $@"{DALCore.Databases.SqlRecords.SqlJoin.join(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.Left, db.tbl.FilialDR.TABLE_ALIAS, () => db.tbl.Financeiro_Caixa_MovDR.FilialObjDR.Codigo, () => db.tbl.FilialDR.Codigo, db.tbl.Financeiro_Caixa_MovDR.TABLE_ALIAS)}
                         {DALCore.Databases.SqlRecords.SqlJoin.join(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.Left, db.tbl.CaixaDR.TABLE_ALIAS, () => db.tbl.Financeiro_Caixa_MovDR.Caixa, () => db.tbl.CaixaDR.Codigo)}
                         {DALCore.Databases.SqlRecords.SqlJoin.join(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.Left, db.tbl.FinanceiroCaixaDR.TABLE_ALIAS, () => db.tbl.Financeiro_Caixa_MovDR.Ide, () => db.tbl.FinanceiroCaixaDR.Caixa_MovIde)}";

            // The filter placeholders come from SqlFilter for the same columns, so they have to
            // line up with the names SqlFilter.get produces in the param list. The between filter
            // uses the "IN" and "FN" suffixes, which the start and end parameters below reuse.
            db.where = $@" {DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.FilialDR.Codigo)}
                       AND {DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.FinanceiroCaixaDR.Tipo_Movimentacao)}
                       AND {DALCore.Databases.SqlRecords.SqlFilter.between(() => db.tbl.Financeiro_Caixa_MovDR.Fechamento, null, "IN", "FN")}";

            // There is one parameter per placeholder in the where clause. The excluded movement
            // type is bound as the description string of TIPO_MOVIMENTACAO.Fechamento. The range
            // is bound as StartDate for "IN" and EndDate for "FN".
            db.param = new()
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.FilialDR.Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.FinanceiroCaixaDR.Tipo_Movimentacao), System.Data.SqlDbType.VarChar, Financeiro_Caixa.TIPO_MOVIMENTACAO.Fechamento.toStringDescription()),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Financeiro_Caixa_MovDR.Fechamento, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Financeiro_Caixa_MovDR.Fechamento, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate)
            };

            // A register code of zero adds no register filter, so the report covers every register
            // of the branch. Any other code appends the filter and its parameter together. These
            // two lines must stay paired, or the placeholder would have no bound value.
            if (parameter.Caixa.Codigo.isNotZero())
            {
                db.where += $" AND {DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.CaixaDR.Codigo)}";
                db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.CaixaDR.Codigo), System.Data.SqlDbType.Int, parameter.Caixa.Codigo));
            }

            // These are the same ten non-aggregated columns as the select, written in table.field
            // form, so each result row is one branch and register combination.
            db.groupby = $@"{DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.FilialDR.Codigo)},
                            {DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.CaixaDR.Codigo)},
                            {DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.CaixaDR.Nome)},
                            {DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.CaixaDR.Confere_Dinheiro)},
                            {DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.CaixaDR.Confere_Cheque)},
                            {DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.CaixaDR.Confere_Cartao)},
                            {DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.CaixaDR.Confere_Parcelamento_Boleto)},
                            {DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.CaixaDR.Confere_Parcelamento_Carne)},
                            {DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.CaixaDR.Confere_Parcelamento_Carteira)},
                            {DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.CaixaDR.Confere_Outros)}
                           ";

            // The ?? "" guards against a null result from ascending, so orderby is always a
            // string.
            db.orderby = DALCore.Databases.SqlRecords.SqlOrderBy.ascending(() => db.tbl.CaixaDR.Codigo) ?? "";

            // Runs the query from the pieces set above and returns the list of report rows.
            return db.listJoinGroupBy();
        }

    }
}
