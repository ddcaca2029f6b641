/*
 * Builds a per-day report of payment types for one branch and date range. A grouped SQL query sums
 * payment amounts and counts per day and operation type, and return amounts come out already
 * negative. In memory, each day's return rows are then folded into that day's sale row. Each
 * netted day is then split by fillTipoMovimentoFinanceiro into one row per payment type whose net
 * amount is not zero. listTicketMedio sets every query piece on a RelTicketMedioDAL instance
 * (select, join, groupby, having, param, orderby) before the single call to
 * listJoinMovimentoFinanceiro. No state is kept between calls: each call makes its own DAL object
 * and lists.
 */
using DAL.DataRecords;
using DAL.Reports;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Reports;
using Entity.Parameters.Reports.Comercial;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Util.Enumerators;
using Util.Extensions;

namespace BLL.Reports
{
    /// <summary>
    /// Has no fields and only static methods, so separate calls share nothing.
    /// </summary>
    public class RelTicketMedioBLL
    {
        /// <summary>
        /// Reads the branch code and the start and end dates from parameter.ReportBase, so Filial
        /// and DateRange must be filled in before the call. The result is built in five steps: one
        /// grouped query, a split into sale and return rows, netting of returns into sales by
        /// calendar day, a sort by date, and expansion of each day into payment-type rows. If the
        /// query returns no rows, the result is an empty list.
        /// </summary>
        public static List<RelTicketMedio> listTicketMedio(RelVendasTicketMedioParameter parameter)
        {
            // The DAL object carries the query as separate string and list fields. Every one of
            // them is assigned below before listJoinMovimentoFinanceiro reads them, so a new
            // filter or column must be set before that call.
            RelTicketMedioDAL db = new RelTicketMedioDAL();

            // Each amount column is a SUM over a CASE that keeps only rows of one financial type.
            // It takes Valor, negated when the group's Tipo_Operacao is V_DEVOLUCAO, and 0 for
            // rows of any other type. Tipo_Operacao is grouped, so the sign is the same for a
            // whole group. Card rows are split by the card administrator's type, credit into
            // Cartao and debit into CartaoDebito. CREDITO and CASH_BACK rows both feed Credito.
            // Count columns use the same tests but add 1 or -1 per row. For example, cash sale
            // rows of 100 and 200 give Dinheiro 300 and QtdDinheiro 2, and a 50 cash return gives
            // -50 and -1.
            db.select = @"" + SqlFunction.castToDate<int>(() => db.tbl.MovimentoDR.Data) + @" AS " + SqlField.asTableAndField<int>(() => db.tbl.Data) + @",
                            " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" AS " + SqlField.asTableAndField<int>(() => db.tbl.Tipo_Operacao) + @", 
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.DINHEIRO.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN (" + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" * -1) ELSE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.Dinheiro) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.CHEQUE.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN (" + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" * -1) ELSE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.Cheque) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.CARTAO.toStringDescription() + @"' AND " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.AdministradoraCartaoDR.Tipo) + @" = '" + AdministradoraCartao.TIPO_CARTAO.CREDITO.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN (" + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" * -1) ELSE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.Cartao) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.CARTAO.toStringDescription() + @"' AND " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.AdministradoraCartaoDR.Tipo) + @" = '" + AdministradoraCartao.TIPO_CARTAO.DEBITO.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN (" + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" * -1) ELSE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.CartaoDebito) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.PARCELADO.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN (" + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" * -1) ELSE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.Parcelado) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.OUTRO.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN (" + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" * -1) ELSE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.Outro) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.TROCO.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN (" + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" * -1) ELSE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.Troco) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" IN ('" + Movimento_Financeiro.TIPO.CREDITO.toStringDescription() + @"', '" + Movimento_Financeiro.TIPO.CASH_BACK.toStringDescription() + @"') THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN (" + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" * -1) ELSE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.Credito) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.CONTA_BANCARIA.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN (" + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" * -1) ELSE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.ContaBancaria) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.ENTRADA_DINHEIRO.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN (" + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" * -1) ELSE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.Entrada_Dinheiro) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.CONTA_PAGAR.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN (" + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" * -1) ELSE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.ContaPagar) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.TROCO_ENTRADA.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN (" + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" * -1) ELSE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.TrocoEntrada) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.CREDITO_TROCA.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN (" + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" * -1) ELSE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.Credito_Troca) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.CREDITO_DEVOLUCAO.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN (" + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" * -1) ELSE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.Credito_Devolucao) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.CONTA_BANCARIA_ENTRADA.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN (" + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" * -1) ELSE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.ContaBancariaEntrada) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.CREDITO_DEVOLUCAO_ENTRADA.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN (" + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" * -1) ELSE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + @" END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.Credito_Devolucao) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.DINHEIRO.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN -1 ELSE 1 END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.QtdDinheiro) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.CHEQUE.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN -1 ELSE 1 END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.QtdCheque) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.CARTAO.toStringDescription() + @"' AND " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.AdministradoraCartaoDR.Tipo) + @" = '" + AdministradoraCartao.TIPO_CARTAO.CREDITO.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN -1 ELSE 1 END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.QtdCartao) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.CARTAO.toStringDescription() + @"' AND " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.AdministradoraCartaoDR.Tipo) + @" = '" + AdministradoraCartao.TIPO_CARTAO.DEBITO.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN -1 ELSE 1 END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.QtdCartaoDebito) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.PARCELADO.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN -1 ELSE 1 END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.QtdParcelado) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.OUTRO.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN -1 ELSE 1 END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.QtdOutro) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.TROCO.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN -1 ELSE 1 END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.QtdTroco) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" IN ('" + Movimento_Financeiro.TIPO.CREDITO.toStringDescription() + @"', '" + Movimento_Financeiro.TIPO.CASH_BACK.toStringDescription() + @"') THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN -1 ELSE 1 END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.QtdCredito) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.CONTA_BANCARIA.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN -1 ELSE 1 END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.QtdContaBancaria) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.ENTRADA_DINHEIRO.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN -1 ELSE 1 END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.QtdEntrada_Dinheiro) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.CONTA_PAGAR.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN -1 ELSE 1 END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.QtdContaPagar) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.TROCO_ENTRADA.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN -1 ELSE 1 END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.QtdTrocoEntrada) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.CREDITO_TROCA.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN -1 ELSE 1 END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.QtdCredito_Troca) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.CREDITO_DEVOLUCAO.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN -1 ELSE 1 END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.QtdCredito_Devolucao) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.CONTA_BANCARIA_ENTRADA.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN -1 ELSE 1 END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.QtdContaBancariaEntrada) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + @" = '" + Movimento_Financeiro.TIPO.CREDITO_DEVOLUCAO_ENTRADA.toStringDescription() + @"' THEN (CASE " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @" WHEN '" + Operacao.TIPO.V_DEVOLUCAO.toStringDescription() + @"' THEN -1 ELSE 1 END) ELSE 0 END) AS " + SqlField.asTableAndField<int>(() => db.tbl.QtdCredito_Devolucao) + @"
                            ";
            // Both joins are LEFT. Financial rows attach to their movement through Movimento.Ide =
            // Movimento_Financeiro.Movimento__Ide, and each financial row attaches to its card
            // administrator by code. A movement with several financial rows adds each of them to
            // the sums, so counts are counts of financial rows, not of movements. A financial row
            // with no matching administrator has a null card type, so it matches neither card CASE
            // and adds to neither Cartao nor CartaoDebito.
            db.join = @"" + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.MovimentoDR.Movimento_FinanceiroDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Ide, () => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Movimento__Ide, db.tbl.MovimentoDR.TABLE_ALIAS) + @"
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.MovimentoDR.Movimento_FinanceiroDR.AdministradoraCartaoDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Movimento_FinanceiroDR.AdministradoraCartao__Codigo, () => db.tbl.MovimentoDR.Movimento_FinanceiroDR.AdministradoraCartaoDR.Codigo, "");
            // Groups by calendar day, branch, operation type and the four flag and status columns.
            // SQL lets HAVING use only grouped columns or aggregates, which is why the filter
            // columns appear here. Because the status columns are grouped, one day and operation
            // type can return more than one row when those values differ among records that are
            // not excluded.
            db.groupby = @"" + SqlFunction.castToDate<int>(() => db.tbl.MovimentoDR.Data) + @",
                            " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Filial__Codigo) + @",
                            " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Tipo_Operacao) + @",
                            " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Efetivado) + @",
                            " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Status) + @",
                            " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Desefetivado) + @",
                            " + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Status);
            // All filters sit in HAVING and use only grouped columns. They keep one branch, days
            // between the IN and FN dates, operations in the sale-or-return set from
            // Movimento.tipoOperacaoVendaOuDevolucao, the Efetivado and Desefetivado values bound
            // in param, and movements and financial rows whose status is not the bound one. The
            // suffixes "IN" and "FN" name the two date placeholders and must match the suffixes
            // passed to SqlFilter.get for the dates in param.
            db.having = @"" + SqlFilter.equal<int>(() => db.tbl.MovimentoDR.Filial__Codigo) + @" AND
                           " + SqlFilter.betweenOnlyDate<int>(() => db.tbl.MovimentoDR.Data, null, "IN", "FN") + @" AND
                           " + SqlFilter.inForString<int>(() => db.tbl.MovimentoDR.Tipo_Operacao, Movimento.tipoOperacaoVendaOuDevolucao()) + @" AND
                           " + SqlFilter.equal<int>(() => db.tbl.MovimentoDR.Efetivado) + @" AND
                           " + SqlFilter.equal<int>(() => db.tbl.MovimentoDR.Desefetivado) + @" AND
                           " + SqlFilter.notEqual<int>(() => db.tbl.MovimentoDR.Status) + @" AND
                           " + SqlFilter.notEqual<int>(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Status) + @"
                        ";

            // Each name comes from SqlFilter.get on the same field expression as its filter, so
            // names line up with the placeholders in the HAVING text. Efetivado is bound to true
            // and Desefetivado to false. Both status filters receive EXCLUIDO as an int and are
            // used with notEqual, so rows marked excluded at either level drop out. The branch
            // code is bound as Int and both dates as DateTime.
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), System.Data.SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), System.Data.SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Status), System.Data.SqlDbType.Int, Registro.Status.EXCLUIDO.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), System.Data.SqlDbType.Int, Registro.Status.EXCLUIDO.toInt())
            };

            // Sorts by calendar day only, so rows of the same day, such as a sale row and a return
            // row, come back in no fixed order relative to each other. The netting below does not
            // rely on that order.
            db.orderby = @"CAST(" + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Data) + @" AS DATE)";

            // Runs the query once. Each grouped row becomes one RelTicketMedio, with sales and
            // returns of the same day still in separate rows.
            List<RelTicketMedio> listTicketMedio = db.listJoinMovimentoFinanceiro();

            // Working list: it starts with every sale row and gains one new row for each day that
            // has returns but no sale.
            List<RelTicketMedio> listTicketMedioAux = new List<RelTicketMedio>();
            // Receives the payment-type rows of each day, in ascending date order.
            List<RelTicketMedio> listTicketMedioFinal = new List<RelTicketMedio>();

            /* Faz subtraçao do Registro  normal com a DEVOLUÇÃO */
            listTicketMedioAux.AddRange(listTicketMedio.Where(i => i.Tipo__Operacao.Equals(Operacao.TIPO.VENDA.toStringDescription())).ToList());
            // Rows whose operation is neither VENDA nor V_DEVOLUCAO are dropped by these two
            // filters. The comparison is an exact, case-sensitive string match against each enum's
            // description.
            List<RelTicketMedio> listTicketMedioDevolucao = listTicketMedio.Where(i => i.Tipo__Operacao.Equals(Operacao.TIPO.V_DEVOLUCAO.toStringDescription())).ToList();

            // Each return row is folded into the sale row of its calendar day. Return rows are
            // never added to the output themselves.
            foreach (RelTicketMedio devolucao in listTicketMedioDevolucao)
            {
                // Matches on Data.Date, so the time of day is ignored. FirstOrDefault takes the
                // first match in list order, so when grouping left a day with more than one sale
                // row, all of that day's returns fold into the first one.
                RelTicketMedio normal = listTicketMedioAux.FirstOrDefault(i => (i.Data.Date == devolucao.Data.Date));
                // A day with returns but no sales still gets a row, so its returns still reach the
                // report, as negative totals.
                if (normal == null)
                {
                    // The new row starts with all totals and counts at their defaults. The
                    // additions below then become its only content.
                    normal = new RelTicketMedio
                    {
                        Data = devolucao.Data
                    };
                    // Adding the new row to the working list lets a later return row of the same
                    // day find it, so a day does not get a second row.
                    listTicketMedioAux.Add(normal);
                }

                // Each field of the return row is added to the same field of the sale row.
                // The return values arrive from the query already negated, so this deducts them.
                // A field left out here is left out of the netting.
                normal.Dinheiro += devolucao.Dinheiro;
                // For example, cheque sales of 400 and a returned cheque of 150 arrive as 400 and
                // -150, and Cheque ends at 250.
                normal.Cheque += devolucao.Cheque;
                // Cartao holds credit card payments only. Debit card payments were put in
                // CartaoDebito by the query and net on their own.
                normal.Cartao += devolucao.Cartao;
                normal.CartaoDebito += devolucao.CartaoDebito;
                normal.Parcelado += devolucao.Parcelado;
                normal.Outro += devolucao.Outro;
                normal.Troco += devolucao.Troco;
                // Credito already merges CREDITO and CASH_BACK amounts from the query, so both net
                // together here.
                normal.Credito += devolucao.Credito;
                normal.Entrada_Dinheiro += devolucao.Entrada_Dinheiro;
                normal.Credito_Troca += devolucao.Credito_Troca;
                normal.Credito_Devolucao += devolucao.Credito_Devolucao;
                normal.ContaBancaria += devolucao.ContaBancaria;
                normal.ContaBancariaEntrada += devolucao.ContaBancariaEntrada;
                normal.TrocoEntrada += devolucao.TrocoEntrada;
                normal.ContaPagar += devolucao.ContaPagar;
                // Counts net the same way. Three cash sale rows and one cash return row give
                // QtdDinheiro 3 + (-1) = 2.
                normal.QtdDinheiro += devolucao.QtdDinheiro;
                normal.QtdCheque += devolucao.QtdCheque;
                normal.QtdCartao += devolucao.QtdCartao;
                normal.QtdCartaoDebito += devolucao.QtdCartaoDebito;
                normal.QtdParcelado += devolucao.QtdParcelado;
                normal.QtdOutro += devolucao.QtdOutro;
                normal.QtdTroco += devolucao.QtdTroco;
                // QtdCredito counts CREDITO and CASH_BACK rows together, like its amount.
                normal.QtdCredito += devolucao.QtdCredito;
                normal.QtdEntrada_Dinheiro += devolucao.QtdEntrada_Dinheiro;
                normal.QtdCredito_Troca += devolucao.QtdCredito_Troca;
                normal.QtdCredito_Devolucao += devolucao.QtdCredito_Devolucao;
                normal.QtdContaBancaria += devolucao.QtdContaBancaria;
                normal.QtdContaBancariaEntrada += devolucao.QtdContaBancariaEntrada;
                normal.QtdTrocoEntrada += devolucao.QtdTrocoEntrada;
                normal.QtdContaPagar += devolucao.QtdContaPagar;
            }

            // The sort is needed because rows created for days with only returns were appended at
            // the end of the working list. OrderBy is stable, so rows with equal Data keep their
            // relative order.
            listTicketMedioAux = listTicketMedioAux.OrderBy(i => i.Data).ToList();

            // Each day expands into zero to six rows. A day whose six reported amounts are all
            // zero adds nothing to the result.
            foreach (RelTicketMedio relTicket in listTicketMedioAux)
                listTicketMedioFinal.AddRange(fillTipoMovimentoFinanceiro(relTicket));

            // Holds the rows of all days in ascending date order. Within a day the order of
            // payment types is fixed by fillTipoMovimentoFinanceiro. The result is an empty list,
            // not null, when nothing matched.
            return listTicketMedioFinal;
        }

        /// <summary>
        /// Turns one netted day into one row per receipt type, in a fixed order: cash, cheque,
        /// credit card, debit card, instalment, others. A type is skipped when its net amount is
        /// zero. Only the amount decides, not the count: two cash sales of 25 and one cash return
        /// of 50 net to 0 with count 1, and no cash row is produced. Other netted columns, such as
        /// Troco or Credito, are not passed on here as their own rows.
        /// </summary>
        private static List<RelTicketMedio> fillTipoMovimentoFinanceiro(RelTicketMedio relTicket)
        {
            // A new list on every call. The caller appends its contents to the final list.
            List<RelTicketMedio> list = new List<RelTicketMedio>();

            // Cash takes its amount and count from getDinheiro and getQtdDinheiro, not from the
            // raw Dinheiro and QtdDinheiro fields. The zero test uses the same getter as the
            // amount it emits.
            if (!relTicket.getDinheiro.Equals(0))
                list.Add(new RelTicketMedio(relTicket.Data, RelTicketMedio.TIPO_RECEBIMENTO.DINHEIRO, relTicket.getDinheiro, relTicket.getQtdDinheiro));
            // Cheque amounts and counts are passed on as netted, with no getter.
            if (!relTicket.Cheque.Equals(0))
                list.Add(new RelTicketMedio(relTicket.Data, RelTicketMedio.TIPO_RECEBIMENTO.CHEQUE, relTicket.Cheque, relTicket.QtdCheque));
            // Cartao is the credit-card bucket from the query, so this row is for credit cards.
            if (!relTicket.Cartao.Equals(0))
                list.Add(new RelTicketMedio(relTicket.Data, RelTicketMedio.TIPO_RECEBIMENTO.CARTAO, relTicket.Cartao, relTicket.QtdCartao));
            // Debit card payments get a row of their own, separate from credit cards.
            if (!relTicket.CartaoDebito.Equals(0))
                list.Add(new RelTicketMedio(relTicket.Data, RelTicketMedio.TIPO_RECEBIMENTO.CARTAO_DEBITO, relTicket.CartaoDebito, relTicket.QtdCartaoDebito));
            // A negative net, for a day whose instalment returns outweigh its sales, still
            // produces a row because only zero is skipped.
            if (!relTicket.Parcelado.Equals(0))
                list.Add(new RelTicketMedio(relTicket.Data, RelTicketMedio.TIPO_RECEBIMENTO.PARCELADO, relTicket.Parcelado, relTicket.QtdParcelado));
            // Others take their amount and count from getOutros and getQtdOutros, not from the
            // Outro and QtdOutro fields.
            if (!relTicket.getOutros.Equals(0))
                list.Add(new RelTicketMedio(relTicket.Data, RelTicketMedio.TIPO_RECEBIMENTO.OUTROS, relTicket.getOutros, relTicket.getQtdOutros));

            // Empty when every one of the six amounts is zero.
            return list;
        }
    }
}
