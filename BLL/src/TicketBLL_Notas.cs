/*
 * Prints ticket-style reports on the configured ticket printer. It covers a period summary of
 * NFC-e totals by payment type, a per-day breakdown of the same data, and blocks of cash-register
 * amounts, and it routes NFC-e and CF-e printing by the branch's configured layout. Each public
 * report builds its own PrintDocument, requires a ticket printer name, and draws everything inside
 * one PrintPage handler. That handler first loads the class's shared static drawing state
 * (graphics, margins, height, width) before calling the print helpers. The private blocks read and
 * change that same height and width, so their output depends on what the running handler has set.
 * Columns are fixed-width strings whose field sizes are derived from width.
 */
using Entity;
using Entity.Reports;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace BLL
{
    public partial class TicketBLL : System.Drawing.Printing.PrintDocument
    {
        /// <summary>
        /// Prints one summary ticket for the period, with one grand total per payment type across
        /// every entry of lo and all of its daily rows.
        /// </summary>
        public static void printRelResumoNotaPorPagamento(List<RelVendasPorRecebimento> lo, DateTime dtInicial, DateTime dtFinal)
        {
            try
            {
                System.Drawing.Font fontBold = new System.Drawing.Font("Courier New", 8, System.Drawing.FontStyle.Bold);
                System.Drawing.Font fontNormal = new System.Drawing.Font("Courier New", 8, System.Drawing.FontStyle.Regular);

                // A fresh document is built for each call, so the handler below is attached only
                // once and fires only for this print.
                System.Drawing.Printing.PrintDocument print = new System.Drawing.Printing.PrintDocument();
                string printer = Impressoras.printTicket;
                // Fails before anything is queued when no ticket printer is configured; the
                // rethrowing catch lets this exception reach the caller unchanged.
                if (string.IsNullOrEmpty(printer))
                    throw new Util.Exceptions.ExceptionFP("Não existe impressora configurada para impressão de Ticket");
                print.PrinterSettings.PrinterName = printer;
                // HasMorePages is never set to true, so the whole report is drawn on a single
                // page.
                print.PrintPage += (sender1, e) =>
                {
                    // These statics are shared with the other print helpers of the class. They are
                    // reset on every page, so values left by an earlier report are overwritten
                    // here.
                    g = e.Graphics;
                    marginWidth = e.MarginBounds.Width;
                    marginLeft = e.MarginBounds.Left;
                    height = 10;
                    width = Impressoras.widthTicket;

                    printLogoDefault();
                    printDefault(Login.get.Filial.Razao, System.Drawing.FontStyle.Bold);
                    printDefault(Login.get.Filial.Endereco + "," + Login.get.Filial.Num + " - " + Login.get.Filial.Comp, System.Drawing.FontStyle.Bold);
                    printDefault(Login.get.Filial.Bairro + " - " + Login.get.Filial.Cidade + " - " + Login.get.Filial.UF, System.Drawing.FontStyle.Bold);
                    printDefault("\n", System.Drawing.FontStyle.Bold);
                    printDefault("\n", System.Drawing.FontStyle.Bold);
                    printCenter("Resumo de NFC-e emitidas", fontBold);
                    printDefault("\n", System.Drawing.FontStyle.Bold);
                    printCenter("Período de " + dtInicial.ToString("dd/MM/yyyy a " + dtFinal.ToString("dd/MM/yyyy")), fontNormal);
                    printDefault("\n", System.Drawing.FontStyle.Bold);

                    // A line is printed only when its total is above zero, so zero and negative
                    // totals are skipped. An empty lo sums to zero and prints no payment lines.
                    // The label plus its field always add up to width: with width 48, "DINHEIRO"
                    // (8 chars) gets a value field of 40.
                    if (lo.Sum(i => i.Total_Diario.Sum(k => k.getDinheiro)) > decimal.Zero)
                        printDefault("DINHEIRO" + formatStringPrint(lo.Sum(i => i.Total_Diario.Sum(k => k.getDinheiro)).ToString("n"), width - 8, false), System.Drawing.FontStyle.Bold);
                    if (lo.Sum(i => i.Total_Diario.Sum(k => k.Cheque)) > decimal.Zero)
                        printDefault("CHEQUE" + formatStringPrint(lo.Sum(i => i.Total_Diario.Sum(k => k.Cheque)).ToString("n"), width - 6, false), System.Drawing.FontStyle.Bold);
                    // The card line merges credit (Cartao) and debit (CartaoDebito) into a single
                    // amount.
                    if (lo.Sum(i => i.Total_Diario.Sum(k => k.Cartao + k.CartaoDebito)) > decimal.Zero)
                        printDefault("CARTÃO" + formatStringPrint(lo.Sum(i => i.Total_Diario.Sum(k => k.Cartao + k.CartaoDebito)).ToString("n"), width - 6, false), System.Drawing.FontStyle.Bold);
                    if (lo.Sum(i => i.Total_Diario.Sum(k => k.Parcelado)) > decimal.Zero)
                        printDefault("PARCELADO" + formatStringPrint(lo.Sum(i => i.Total_Diario.Sum(k => k.Parcelado)).ToString("n"), width - 9, false), System.Drawing.FontStyle.Bold);
                    if (lo.Sum(i => i.Total_Diario.Sum(k => k.Outro)) > decimal.Zero)
                        printDefault("OUTRO" + formatStringPrint(lo.Sum(i => i.Total_Diario.Sum(k => k.Outro)).ToString("n"), width - 5, false), System.Drawing.FontStyle.Bold);

                    // Height is pulled back by 10 before the dotted rule and restored after the
                    // second one, so the net offset of the total block stays unchanged.
                    height -= 10;
                    printDash(new string('.', width));
                    // The TOTAL line sums Total_Dia directly. It is not rebuilt from the payment
                    // lines printed above.
                    if (lo.Sum(i => i.Total_Diario.Sum(k => k.Total_Dia)) > decimal.Zero)
                        printDefault("TOTAL" + formatStringPrint(lo.Sum(i => i.Total_Diario.Sum(k => k.Total_Dia)).ToString("n"), width - 5, false), System.Drawing.FontStyle.Bold);
                    printDash(new string('.', width));
                    height += 10;

                    printCenter(footerPromocional, fontPromocional);
                };
                print.Print();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Prints, for each entry of lo, a table of its daily rows followed by a subtotal row. The
        /// columns are date, cash, card, others and total.
        /// </summary>
        public static void printRelResumoNotaPorPagamentoDiario(List<RelVendasPorRecebimento> lo, DateTime dtInicial, DateTime dtFinal)
        {
            try
            {
                System.Drawing.Font fontBold = new System.Drawing.Font("Courier New", 8, System.Drawing.FontStyle.Bold);
                System.Drawing.Font fontNormal = new System.Drawing.Font("Courier New", 8, System.Drawing.FontStyle.Regular);

                System.Drawing.Printing.PrintDocument print = new System.Drawing.Printing.PrintDocument();
                string printer = Impressoras.printTicket;
                if (string.IsNullOrEmpty(printer))
                    throw new Util.Exceptions.ExceptionFP("Não existe impressora configurada para impressão de Ticket");
                print.PrinterSettings.PrinterName = printer;
                print.PrintPage += (sender1, e) =>
                {
                    g = e.Graphics;
                    marginWidth = e.MarginBounds.Width;
                    marginLeft = e.MarginBounds.Left;
                    height = 10;
                    width = Impressoras.widthTicket;

                    printLogoDefault();

                    // Here the company name goes through printDash instead of printDefault, unlike
                    // the summary report.
                    printDash(Login.get.Filial.Razao);
                    printDefault(Login.get.Filial.Endereco + "," + Login.get.Filial.Num + " - " + Login.get.Filial.Comp, System.Drawing.FontStyle.Bold);
                    printDefault(Login.get.Filial.Bairro + " - " + Login.get.Filial.Cidade + " - " + Login.get.Filial.UF, System.Drawing.FontStyle.Bold);
                    height += 10;
                    printCenter("NFC-e diário por pagamento", fontBold);
                    height += 5;
                    printCenter("Período de " + dtInicial.ToString("dd/MM/yyyy a " + dtFinal.ToString("dd/MM/yyyy")), fontNormal);
                    height += 5;
                    foreach (var pagto in lo)
                    {
                        // Each table switches to font size 6 and widens the character count by
                        // 1.325, which lets the 52-character row (6+12+12+9+13) fit. For example,
                        // widthTicket 40 gives (int)53.0 = 53 dots per rule. Both values are
                        // restored after the loop.
                        fontSize = 6;
                        width = (int)(Impressoras.widthTicket * 1.325m);
                        // "DATA  " is six characters so that the header lines up with the
                        // six-character date field of the rows.
                        printDefault("DATA  " + formatStringPrint("DINHEIRO", 12, false) + formatStringPrint("CARTÃO", 12, false) + formatStringPrint("OUTROS", 9, false) + formatStringPrint("TOTAL", 13, false), System.Drawing.FontStyle.Bold);
                        height -= 5;
                        printDash(new string('.', width));
                        foreach (var i in pagto.Total_Diario)
                        {
                            // The OUTROS column merges Cheque, Parcelado and Outro, and the card
                            // column merges Cartao and CartaoDebito, so these five columns hold
                            // every payment type in three money columns plus the total.
                            printDefault(formatStringPrint(i.Data.ToString("dd/MM"), 6, true) + formatStringPrint(i.getDinheiro.ToString("n"), 12, false) + formatStringPrint((i.Cartao + i.CartaoDebito).ToString("n"), 12, false) + formatStringPrint((i.Cheque + i.Parcelado + i.Outro).ToString("n"), 9, false) + formatStringPrint(i.Total_Dia.ToString("n"), 13, false), System.Drawing.FontStyle.Bold);
                        }
                        height -= 5;
                        printDash(new string('.', width));
                        // The subtotal row leaves the date field empty and sums each column over
                        // this entry's daily rows only, not over the whole list.
                        printDefault(formatStringPrint(string.Empty, 6, true) + formatStringPrint(pagto.Total_Diario.Sum(i => i.getDinheiro).ToString("n"), 12, false) + formatStringPrint(pagto.Total_Diario.Sum(i => (i.Cartao + i.CartaoDebito)).ToString("n"), 12, false) + formatStringPrint((pagto.Total_Diario.Sum(i => i.Cheque) + pagto.Total_Diario.Sum(i => i.Parcelado) + pagto.Total_Diario.Sum(i => i.Outro)).ToString("n"), 9, false) + formatStringPrint(pagto.Total_Diario.Sum(i => i.Total_Dia).ToString("n"), 13, false), System.Drawing.FontStyle.Bold);
                    }
                    // This puts back the font size and width changed for the tables, so the
                    // closing rule and the footer use the normal ticket width.
                    fontSize = 8;
                    width = Impressoras.widthTicket;
                    height += 5;

                    printDash(new string('.', width));

                    height += 10;
                    printCenter(footerPromocional, fontPromocional);
                };
                print.Print();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Prints one line for each nonzero amount of a single register record. Negative values are
        /// printed too, because the test is != zero. Credit and debit lines are indented under the
        /// card line, and the extra spaces are taken off the field width.
        /// </summary>
        private static void printValoresFinanceiroCaixa(Financeiro_Caixa caixa)
        {
            height += 5;
            if (caixa.Dinheiro != decimal.Zero)
                printDefault(" - Dinheiro: " + formatStringPrint(caixa.Dinheiro.ToString("n"), width - 14, false), System.Drawing.FontStyle.Bold);
            if (caixa.Cheque != decimal.Zero)
                printDefault(" - Cheque: " + formatStringPrint(caixa.Cheque.ToString("n"), width - 12, false), System.Drawing.FontStyle.Bold);
            if (caixa.Cartao != decimal.Zero)
                printDefault(" - Cartão: " + formatStringPrint(caixa.Cartao.ToString("n"), width - 12, false), System.Drawing.FontStyle.Bold);
            if (caixa.Cartao_Credito != decimal.Zero)
                printDefault("    - Crédito: " + formatStringPrint(caixa.Cartao_Credito.ToString("n"), width - 16, false), System.Drawing.FontStyle.Bold);
            if (caixa.Cartao_Debito != decimal.Zero)
                printDefault("    - Débito: " + formatStringPrint(caixa.Cartao_Debito.ToString("n"), width - 15, false), System.Drawing.FontStyle.Bold);
            if (caixa.Parcelamento_Boleto != decimal.Zero)
                printDefault(" - Parcelamento Boleto: " + formatStringPrint(caixa.Parcelamento_Boleto.ToString("n"), width - 25, false), System.Drawing.FontStyle.Bold);
            if (caixa.Parcelamento_Carne != decimal.Zero)
                printDefault(" - Parcelamento Carne: " + formatStringPrint(caixa.Parcelamento_Carne.ToString("n"), width - 24, false), System.Drawing.FontStyle.Bold);
            if (caixa.Parcelamento_Carteira != decimal.Zero)
                printDefault(" - Parcelamento Carteira: " + formatStringPrint(caixa.Parcelamento_Carteira.ToString("n"), width - 27, false), System.Drawing.FontStyle.Bold);
            if (caixa.Outros != decimal.Zero)
                printDefault(" - Outros: " + formatStringPrint(caixa.Outros.ToString("n"), width - 12, false), System.Drawing.FontStyle.Bold);
            if (caixa.Troco != decimal.Zero)
                printDefault(" - Troco: " + formatStringPrint(caixa.Troco.ToString("n"), width - 11, false), System.Drawing.FontStyle.Bold);
            height += 5;
        }

        /// <summary>
        /// Does the same as the single-record overload but sums each field over the whole sequence.
        /// An empty sequence sums to zero everywhere and prints only the two height adjustments.
        /// Each Sum enumerates the sequence again, up to twice per field.
        /// </summary>
        private static void printValoresFinanceiroCaixa(IEnumerable<Financeiro_Caixa> caixa)
        {
            height += 5;
            if (caixa.Sum(i => i.Dinheiro) != decimal.Zero)
                printDefault(" - Dinheiro: " + formatStringPrint(caixa.Sum(i => i.Dinheiro).ToString("n"), width - 14, false), System.Drawing.FontStyle.Bold);
            if (caixa.Sum(i => i.Cheque) != decimal.Zero)
                printDefault(" - Cheque: " + formatStringPrint(caixa.Sum(i => i.Cheque).ToString("n"), width - 12, false), System.Drawing.FontStyle.Bold);
            if (caixa.Sum(i => i.Cartao) != decimal.Zero)
                printDefault(" - Cartão: " + formatStringPrint(caixa.Sum(i => i.Cartao).ToString("n"), width - 12, false), System.Drawing.FontStyle.Bold);
            if (caixa.Sum(i => i.Cartao_Credito) != decimal.Zero)
                printDefault("    - Crédito: " + formatStringPrint(caixa.Sum(i => i.Cartao_Credito).ToString("n"), width - 16, false), System.Drawing.FontStyle.Bold);
            if (caixa.Sum(i => i.Cartao_Debito) != decimal.Zero)
                printDefault("    - Débito: " + formatStringPrint(caixa.Sum(i => i.Cartao_Debito).ToString("n"), width - 15, false), System.Drawing.FontStyle.Bold);
            if (caixa.Sum(i => i.Parcelamento_Boleto) != decimal.Zero)
                printDefault(" - Parcelamento Boleto: " + formatStringPrint(caixa.Sum(i => i.Parcelamento_Boleto).ToString("n"), width - 25, false), System.Drawing.FontStyle.Bold);
            if (caixa.Sum(i => i.Parcelamento_Carne) != decimal.Zero)
                printDefault(" - Parcelamento Carne: " + formatStringPrint(caixa.Sum(i => i.Parcelamento_Carne).ToString("n"), width - 24, false), System.Drawing.FontStyle.Bold);
            if (caixa.Sum(i => i.Parcelamento_Carteira) != decimal.Zero)
                printDefault(" - Parcelamento Carteira: " + formatStringPrint(caixa.Sum(i => i.Parcelamento_Carteira).ToString("n"), width - 27, false), System.Drawing.FontStyle.Bold);
            if (caixa.Sum(i => i.Outros) != decimal.Zero)
                printDefault(" - Outros: " + formatStringPrint(caixa.Sum(i => i.Outros).ToString("n"), width - 12, false), System.Drawing.FontStyle.Bold);
            if (caixa.Sum(i => i.Troco) != decimal.Zero)
                printDefault(" - Troco: " + formatStringPrint(caixa.Sum(i => i.Troco).ToString("n"), width - 11, false), System.Drawing.FontStyle.Bold);
            height += 5;
        }

        /// <summary>
        /// Prints one line per record, labelled with its date, time and description and ending with
        /// getTotalLinha. A long label reserves more than one line width of space.
        /// </summary>
        private static void printDetalhamentoRetiradas(List<Financeiro_Caixa> caixa)
        {
            height += 5;
            foreach (var i in caixa)
            {
                string label = i.Data.ToString("dd/MM HH:mm") + " " + i.Descricao;
                // This is a ceiling division giving the number of width-sized lines needed for the
                // label plus 14 characters. For example, a label of 30 with width 40 gives
                // (44+39)/40 = 2 lines.
                int total = ((label.Length + 14) + width - 1) / width;
                // The value field fills the reserved space minus the label and 6 characters. In
                // the same example, 2*40 - (30+6) = 44.
                printDefault(" - " + label + ": " + formatStringPrint(i.getTotalLinha.ToString("n"), (total * width) - (label.Length + 6), false), System.Drawing.FontStyle.Bold);
            }
            height += 5;
        }

        /// <summary>
        /// Picks the NFC-e layout from the branch configuration. The plain ticket model goes to
        /// printTermicaNfce, the multi-line product description model goes to the generic ticket
        /// printer on the NFC-e printer, and any other value throws.
        /// </summary>
        public static void printNfce(Movimento selObj, bool printChaveAcesso = false)
        {
            if (Login.get.Filial.NFCe_ModeloImpressao.Equals(Filial.MODELO_IMPRESSAO_NFCE.TICKET.toInt()))
                printTermicaNfce(selObj, printChaveAcesso);
            else if (Login.get.Filial.NFCe_ModeloImpressao.Equals(Filial.MODELO_IMPRESSAO_NFCE.TICKET_PRODUTO_DESCRICAO_MULTIPLA_LINHAS.toInt()))
                printTermica_Ticket(selObj, Impressoras.printNFCe, LayoutImpressao.TIPO_IMPRESSAO_TICKET.TICKET_DOCUMENTO_FINANCEIRO, false, true);
            else
                throw new Exception("É necessário informar o modelo de layout para impressão de NFCe.");
        }

        /// <summary>
        /// A CF-e using the ticket model is printed through the generic ticket routine on the CF-e
        /// printer. Every other model value falls through to CFeBLL.printTermicaCFe, so this method
        /// never throws for an unknown layout.
        /// </summary>
        public static void printCfe(Movimento selObj, bool printChaveAcesso = false)
        {
            if (Login.get.Filial.CFeModeloImpressao.Equals(Filial.MODELO_IMPRESSAO_CFE.TICKET.toInt()))
                printTermica_Ticket(selObj, Impressoras.printCfe, LayoutImpressao.TIPO_IMPRESSAO_TICKET.TICKET_DOCUMENTO_FINANCEIRO_CFE, false, false);
            else
                CFeBLL.printTermicaCFe(selObj);
        }
    }
}
