/*
 * Builds the sales-by-receipt report: totals per day and per cash register for each payment kind,
 * with returns deducted from sales. listRelVendasPorRecebimentoDiario puts together a grouped SQL
 * query through the DAL helpers and returns one row per date, register and operation type (sale or
 * return). calculaAbatimentos then folds each return row into the sales row for the same date.
 * list applies that folding to the whole result, while listAgrupadoCaixa first splits the rows by
 * register so folding stays within each register. The relatNFAutorizadas pair reads rows from a
 * separate DAL call and adjusts the Outro column so the payment columns add up to each row's
 * movement total.
 */
using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Util;
using Util.Enumerators;
using Util.Extensions;
using static Entity.Movimento_Financeiro;

namespace BLL.Reports
{
    /// <summary>
    /// Holds only static methods and no fields; each query call creates its own DAL object, so
    /// calls share no state.
    /// </summary>
    public class RelVendasPorRecebimentoBLL
    {
        /// <summary>
        /// calculaAbatimentos matches returns to sales by calendar date alone, so rows from several
        /// registers on the same date are not kept apart here; the result keeps query order
        /// (register, then date), and days that only have returns are appended at the end.
        /// </summary>
        public static List<RelVendasPorRecebimentoDiario> list(RelVendaPorRecebimentoParameter parameter)
        {
            return calculaAbatimentos(listRelVendasPorRecebimentoDiario(parameter));
        }

        /// <summary>
        /// Each result entry is one register, and its Total_Diario holds that register's daily rows
        /// after returns are deducted; registers come out in ascending code order.
        /// </summary>
        public static List<RelVendasPorRecebimento> listAgrupadoCaixa(RelVendaPorRecebimentoParameter parameter)
        {
            // The query runs once, and every register's rows are then filtered from this in-memory
            // list.
            List<RelVendasPorRecebimentoDiario> listTemp = listRelVendasPorRecebimentoDiario(parameter);
            List<RelVendasPorRecebimento> list = new List<RelVendasPorRecebimento>();
            // Grouping on both code and name yields the distinct registers, and only Caixa is
            // filled in at this step; Total_Diario is set in the loop below.
            list.AddRange(listTemp.GroupBy(i => new { i.Caixa.Codigo, i.Caixa.Nome })
                                        .Select(i => new RelVendasPorRecebimento
                                        {
                                            Caixa = new Caixa
                                                        {
                                                            Codigo = i.Key.Codigo,
                                                            Nome = i.Key.Nome
                                                        }
                                        })
                                        .OrderBy(i => i.Caixa.Codigo)
                                        .ToList());

            foreach (RelVendasPorRecebimento obj in list)
            {
                // Filtering to one register before folding matters because calculaAbatimentos
                // matches on date only. Ordering by date first keeps the sales rows chronological,
                // although return-only days are still appended after them.
                obj.Total_Diario = calculaAbatimentos(listTemp.Where(i => i.Caixa.Codigo.Equals(obj.Caixa.Codigo))
                                                        .OrderBy(i => i.Data)
                                                        .ToList());
            }

            return list;
        }

        /// <summary>
        /// Runs the aggregate query: one row per cast date, register, operation type and the other
        /// grouped columns. Each amount column sums the values of one financial type, with return
        /// (DEVOLUCAO) movements negated in SQL. Filters for branch, date range, operation type,
        /// effected and cancelled state sit in HAVING, with parameters bound by the names
        /// SqlFilter.get produces; optional register and operation filters are appended at the end.
        /// </summary>
        public static List<RelVendasPorRecebimentoDiario> listRelVendasPorRecebimentoDiario(RelVendaPorRecebimentoParameter parameter)
        {
            RelVendasPorRecebimentoDiarioDAL db = new RelVendasPorRecebimentoDiarioDAL();
            // Each SUM(CASE ...) keeps a value only when the financial type matches the column,
            // and multiplies it by -1 when the movement is a return; other types add 0. For
            // example, a 40 cash sale and a 15 cash return on one day end up in two rows (sale 40,
            // return -15), because the operation type is grouped.
            db.select = SqlFunction.castToDate(() => db.tbl.MovimentoDR.Data) + " AS " + SqlField.asTableAndField(() => db.tbl.Data) + @",
                            " + SqlField.get(() => db.tbl.CaixaDR.Codigo) + @",
                            " + SqlField.get(() => db.tbl.CaixaDR.Nome) + @",
                            " + SqlField.get(() => db.tbl.MovimentoDR.Tipo_Operacao) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + " = '" + TIPO.DINHEIRO.toStringDescription() + "' THEN (CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Operacao.TIPO.DEVOLUCAO.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " * -1) ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " END) ELSE 0 END) AS " + SqlField.asTableAndField(() => db.tbl.Dinheiro) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + " = '" + TIPO.CHEQUE.toStringDescription() + "' THEN (CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Operacao.TIPO.DEVOLUCAO.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " * -1) ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " END) ELSE 0 END) AS " + SqlField.asTableAndField(() => db.tbl.Cheque) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + " = '" + TIPO.CARTAO.toStringDescription() + "' AND " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.AdministradoraCartaoDR.Tipo) + " = '" + AdministradoraCartao.TIPO_CARTAO.CREDITO.toStringDescription() + "' THEN (CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Operacao.TIPO.DEVOLUCAO.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " * -1) ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " END) ELSE 0 END) AS " + SqlField.asTableAndField(() => db.tbl.Cartao) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + " = '" + TIPO.CARTAO.toStringDescription() + "' AND " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.AdministradoraCartaoDR.Tipo) + " = '" + AdministradoraCartao.TIPO_CARTAO.DEBITO.toStringDescription() + "' THEN (CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Operacao.TIPO.DEVOLUCAO.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " * -1) ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " END) ELSE 0 END) AS " + SqlField.asTableAndField(() => db.tbl.CartaoDebito) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + " = '" + TIPO.PARCELADO.toStringDescription() + "' THEN (CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Operacao.TIPO.DEVOLUCAO.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " * -1) ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " END) ELSE 0 END) AS " + SqlField.asTableAndField(() => db.tbl.Parcelado) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + " = '" + TIPO.OUTRO.toStringDescription() + "' THEN (CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Operacao.TIPO.DEVOLUCAO.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " * -1) ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " END) ELSE 0 END) AS " + SqlField.asTableAndField(() => db.tbl.Outro) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + " = '" + TIPO.TROCO.toStringDescription() + "' THEN (CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Operacao.TIPO.DEVOLUCAO.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " * -1) ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " END) ELSE 0 END) AS " + SqlField.asTableAndField(() => db.tbl.Troco) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + " = '" + TIPO.CREDITO.toStringDescription() + "' THEN (CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Operacao.TIPO.DEVOLUCAO.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " * -1) ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " END) ELSE 0 END) AS " + SqlField.asTableAndField(() => db.tbl.Credito) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + " = '" + TIPO.CONTA_BANCARIA.toStringDescription() + "' THEN (CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Operacao.TIPO.DEVOLUCAO.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " * -1) ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " END) ELSE 0 END) AS " + SqlField.asTableAndField(() => db.tbl.ContaBancaria) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + " = '" + TIPO.ENTRADA_DINHEIRO.toStringDescription() + "' THEN (CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Operacao.TIPO.DEVOLUCAO.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " * -1) ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " END) ELSE 0 END) AS " + SqlField.asTableAndField(() => db.tbl.Entrada_Dinheiro) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + " = '" + TIPO.CONTA_PAGAR.toStringDescription() + "' THEN (CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Operacao.TIPO.DEVOLUCAO.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " * -1) ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " END) ELSE 0 END) AS " + SqlField.asTableAndField(() => db.tbl.ContaPagar) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + " = '" + TIPO.TROCO_ENTRADA.toStringDescription() + "' THEN (CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Operacao.TIPO.DEVOLUCAO.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " * -1) ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " END) ELSE 0 END) AS " + SqlField.asTableAndField(() => db.tbl.TrocoEntrada) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + " = '" + TIPO.CREDITO_TROCA.toStringDescription() + "' THEN (CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Operacao.TIPO.DEVOLUCAO.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " * -1) ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " END) ELSE 0 END) AS " + SqlField.asTableAndField(() => db.tbl.Credito_Troca) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + " = '" + TIPO.OUTRO_ENTRADA.toStringDescription() + "' THEN (CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Operacao.TIPO.DEVOLUCAO.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " * -1) ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " END) ELSE 0 END) AS " + SqlField.asTableAndField(() => db.tbl.Outro) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + " = '" + TIPO.CONTA_BANCARIA_ENTRADA.toStringDescription() + "' THEN (CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Operacao.TIPO.DEVOLUCAO.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " * -1) ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " END) ELSE 0 END) AS " + SqlField.asTableAndField(() => db.tbl.ContaBancariaEntrada) + @",
                            SUM(CASE WHEN " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Tipo) + " = '" + TIPO.CREDITO_DEVOLUCAO.toStringDescription() + "' THEN (CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Operacao.TIPO.DEVOLUCAO.toStringDescription() + "' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " * -1) ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " END) ELSE 0 END) AS " + SqlField.asTableAndField(() => db.tbl.Credito_Devolucao) + @"
                        ";

            // The financial-movement and register joins are inner, so movements without either are
            // left out. The card-administrator join is LEFT, so non-card payments are kept, and
            // only the card columns test the administrator's credit or debit type.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.MovimentoDR.Movimento_FinanceiroDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Ide, () => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Movimento__Ide, db.tbl.MovimentoDR.TABLE_ALIAS) + @"
                            " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.CaixaDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Caixa__Codigo, () => db.tbl.CaixaDR.Codigo, "") + @"
                            " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.MovimentoDR.Movimento_FinanceiroDR.AdministradoraCartaoDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Movimento_FinanceiroDR.AdministradoraCartao__Codigo, () => db.tbl.MovimentoDR.Movimento_FinanceiroDR.AdministradoraCartaoDR.Codigo, "");

            // Every column that HAVING filters on is listed here, because HAVING can only
            // reference grouped columns. The status columns are filtered with "not equal", so
            // different non-cancelled status values on one day and register produce separate rows.
            db.groupby = SqlFunction.castToDate(() => db.tbl.MovimentoDR.Data) + @",
                            " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Filial__Codigo) + @",
                            " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + @",
                            " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Efetivado) + @",
                            " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Desefetivado) + @",
                            " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Status) + @",
                            " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Status) + @",
                            " + SqlField.tableAndField(() => db.tbl.CaixaDR.Codigo) + @",
                            " + SqlField.tableAndField(() => db.tbl.CaixaDR.Nome);

            // Date uses a between-on-date-only filter, and operation type is limited to sales
            // (LANCAMENTO) and returns (DEVOLUCAO), which are the only two types
            // calculaAbatimentos reads.
            db.having = "(" + SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + @") AND
                            (" + SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data) + @") AND
                            (" + SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, new List<string> { Entity.Operacao.TIPO.LANCAMENTO.toStringDescription(), Entity.Operacao.TIPO.DEVOLUCAO.toStringDescription() }) + @") AND
                            (" + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @") AND
                            (" + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @") AND
                            (" + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @") AND
                            (" + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Status) + @")
                        ";

            // The date bound names carry the "IN" and "FN" suffixes that the between filter
            // expects for the start and end parameters. Both status parameters are the CANCELADO
            // value used by the notEqual filters, and the bit parameters require Efetivado true
            // and Desefetivado false.
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.Data, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.Efetivado), SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.Desefetivado), SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.Movimento_FinanceiroDR.Status), SqlDbType.Int, Registro.Status.CANCELADO.toInt()),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.Status), SqlDbType.Int, Registro.Status.CANCELADO.toInt())
            };

            // A zero register code means no register filter, so every register in the branch is
            // returned.
            if (parameter.Caixa.Codigo.isNotZero())
            {
                db.having += " AND " + SqlFilter.equal(() => db.tbl.CaixaDR.Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.CaixaDR.Codigo), SqlDbType.Int, parameter.Caixa.Codigo));
            }
            if (parameter.Operacao.Codigo.isNotZero())
            {
                // Operacao__Codigo is not otherwise grouped, so it is added to GROUP BY before
                // HAVING references it.
                db.groupby += ", " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Operacao__Codigo);
                db.having += " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Operacao__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Operacao__Codigo), SqlDbType.Int, parameter.Operacao.Codigo));
            }

            // Sorts by register and then by date, which is the order the list method passes on to
            // calculaAbatimentos.
            db.orderby = SqlOrderBy.ascending(() => db.tbl.CaixaDR.Codigo) + ", CAST(" + SqlField.tableAndField(() => db.tbl.MovimentoDR.Data) + " AS DATE)";

            return db.listRelVendasPorRecebimentoDiario();
        }

        /// <summary>
        /// Deducts returns from sales by date: each return row's amounts, already negative, are
        /// added to the first sales row on the same calendar date. A day with no sales gets a new
        /// row. Rows with any other operation type are dropped. Any new amount column must also be
        /// added to the list below, or returns will not be deducted from it. Example: sale row
        /// Cheque 200 and return row Cheque -50 on the same date give one row with Cheque 150.
        /// </summary>
        public static List<RelVendasPorRecebimentoDiario> calculaAbatimentos(List<RelVendasPorRecebimentoDiario> listRecebimentos)
        {
            List<RelVendasPorRecebimentoDiario> listRec = listRecebimentos.Where(i => i.Tipo__Operacao.Equals(Operacao.TIPO.LANCAMENTO.toStringDescription())).ToList();
            // Returns are processed in date order, so days that only have returns are appended in
            // chronological order.
            List<RelVendasPorRecebimentoDiario> listDev = listRecebimentos.Where(i => i.Tipo__Operacao.Equals(Operacao.TIPO.DEVOLUCAO.toStringDescription())).OrderBy(i => i.Data).ToList();

            foreach (RelVendasPorRecebimentoDiario dev in listDev)
            {
                // Comparison is on the Date part only. If several sales rows share a date (for
                // example from different registers or statuses), only the first one absorbs the
                // return.
                RelVendasPorRecebimentoDiario rec = listRec.FirstOrDefault(i => i.Data.Date.Equals(dev.Data.Date));
                // A day with returns but no sales still gets a row. Its amounts start at zero, so
                // after the addition below they are the negated return amounts.
                if (rec == null)
                {
                    rec = new RelVendasPorRecebimentoDiario()
                    {
                        Data = dev.Data,
                        Caixa = dev.Caixa
                    };
                    // The new row is appended to listRec, so a later return on the same date finds
                    // it and adds to it instead of creating another row.
                    listRec.Add(rec);
                }

                // The SQL has already negated return amounts (Valor * -1), so the amounts in dev
                // are negative. Adding them here deducts the returned value from the day's
                // sales row.
                rec.Dinheiro += dev.Dinheiro;
                rec.Cheque += dev.Cheque;
                rec.Cartao += dev.Cartao;
                rec.CartaoDebito += dev.CartaoDebito;
                rec.Parcelado += dev.Parcelado;
                rec.Outro += dev.Outro;
                rec.Troco += dev.Troco;
                rec.Credito += dev.Credito;
                rec.Entrada_Dinheiro += dev.Entrada_Dinheiro;
                rec.Credito_Troca += dev.Credito_Troca;
                rec.Credito_Devolucao += dev.Credito_Devolucao;
                rec.ContaBancaria += dev.ContaBancaria;
                rec.ContaBancariaEntrada += dev.ContaBancariaEntrada;
                rec.TrocoEntrada += dev.TrocoEntrada;
                rec.ContaPagar += dev.ContaPagar;
            }

            // Only the sales list is returned; the return rows have been merged into it and are
            // not included on their own.
            return listRec;
        }

        /// <summary>
        /// Unpacks branch, date range, document model, status and date type from the parameter
        /// object and delegates to the overload below.
        /// </summary>
        public static List<RelVendasPorRecebimento> relatNFAutorizadas(RelNfePorTipoRecebimentoParameter parameter)
        {
            return relatNFAutorizadas(parameter.ReportBase.Filial, parameter.ReportBase.DateRange.StartDate, parameter.ReportBase.DateRange.EndDate, parameter.ModeloDfe, parameter.Status, parameter.TipoData);
        }

        /**
         * Monta o Relatório de Vendas por Recebimento com os dados das notas autorizadas
         */
        public static List<RelVendasPorRecebimento> relatNFAutorizadas(Entity.Filial filial, DateTime datain, DateTime datafn, Movimento_NFe.MODELO modelo, int status, Movimento_NFe.TIPO_DATA_RELATORIO tipoDataRelatorio = Movimento_NFe.TIPO_DATA_RELATORIO.EMISSAO)
        {
            List<RelVendasPorRecebimento> rels = new List<RelVendasPorRecebimento>();
            RelVendasPorRecebimento dia = new RelVendasPorRecebimento();

            // The single report entry takes all its daily rows from this DAL call, not from the
            // query built in listRelVendasPorRecebimentoDiario.
            dia.Total_Diario = DAL.oldMovimentoDAL.listReceb_DiarioNF(filial, datain, datafn, modelo, status, tipoDataRelatorio);

            foreach (RelVendasPorRecebimentoDiario i in dia.Total_Diario)
            {
                // The sum counts cash minus change plus cheque, credit card, debit card,
                // instalment and Outro; other columns such as Credito or ContaBancaria are not
                // included. When the sum is zero, Outro is replaced by movTotalFinal. Otherwise
                // the difference is added to Outro so the counted columns add up to movTotalFinal.
                // Example: Dinheiro 50, Troco 5, Cartao 30, Outro 0, movTotalFinal 100 gives a sum
                // of 75, so Outro becomes 25.
                if ((i.Dinheiro - i.Troco + i.Cheque + i.Cartao + i.CartaoDebito + i.Parcelado + i.Outro).isZero())
                    i.Outro = i.movTotalFinal;
                else
                    i.Outro += i.movTotalFinal - (i.Dinheiro - i.Troco + i.Cheque + i.Cartao + i.CartaoDebito + i.Parcelado + i.Outro);
            }
            // The entry is not tied to a register, so code that reads Caixa on these results must
            // handle null.
            dia.Caixa = null;

            // The list always contains exactly this one entry, even when the DAL call returns no
            // daily rows.
            rels.Add(dia);

            return rels;
        }
    }
}
