/*
 * Prints cash-register tickets on the configured thermal printer: a receipt for one cash movement
 * and a continuous cash summary grouped by movement type. Each printing method checks that a
 * ticket printer name is set, builds a PrintDocument and attaches a PrintPage handler. That
 * handler stores the page Graphics, margins, a vertical cursor (height), a character width (width)
 * and a font size (fontSize) in class-level fields that the print helpers share. Print() is then
 * called to send the job. The last method forwards a single movement id to a list-based overload.
 */
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Web;
using Util.Extensions;
using Util.Exceptions;
using System.Net.Sockets;
using System.Drawing.Text;
using System.Windows.Forms;

namespace BLL
{
    public partial class TicketBLL : PrintDocument
    {
        /// <summary>
        /// Prints a receipt for one movement. The header uses the logged-in user's branch data,
        /// followed by the type, date, description and only the payment amounts that are not zero.
        /// Throws ExceptionFP before building anything if no ticket printer is configured.
        /// </summary>
        public static void printTermica_MovCaixaSelecionado(Financeiro_Caixa obj)
        {
            Font font = new Font("Courier New", 8, FontStyle.Bold);
            Font fontTitulo = new Font("Courier New", 14, FontStyle.Bold);


            PrintDocument printTermica = new PrintDocument();
            PrinterSettings ps = new PrinterSettings();

            string printerName = Impressoras.printTicket;

            // The check runs before the handler is attached, so no job is created when the printer
            // name is empty.
            if (printerName.isEmpty())
                throw new ExceptionFP("Sem impressora de Ticket configurada!");

            printTermica.PrinterSettings.PrinterName = printerName;

            printTermica.PrintPage += new PrintPageEventHandler((sender1, e) =>
            {
                // The print helpers take no Graphics argument, so the page's Graphics and margin
                // bounds are stored in the shared fields first, before any helper is called.
                g = e.Graphics;

                marginWidth = e.MarginBounds.Width;
                marginLeft = e.MarginBounds.Left;

                // height works as a vertical cursor that the code advances for spacing, so it is
                // reset for every job. width is the ticket width in characters and is used to
                // build the dotted rules.
                height = 10;
                width = Impressoras.widthTicket;

                printLogoDefault(true);
                printDefault(Login.get.Filial.Razao, FontStyle.Bold);
                printDefault(Login.get.Filial.Endereco + ", " + Login.get.Filial.Num + " - " + Login.get.Filial.Comp, FontStyle.Bold);
                printDefault(Login.get.Filial.Bairro + " - " + Login.get.Filial.Cidade + " - " + Login.get.Filial.UF, FontStyle.Bold);
                // Builds a dotted rule exactly width characters long to separate the header from
                // the movement details.
                printDash(new string('.', width));
                printDefault("Tipo:        " + obj.Tipo_Movimentacao, FontStyle.Bold);
                printDefault($"Data:        {obj.Data}", FontStyle.Bold);
                printDefault("Descrição:   " + obj.Descricao, FontStyle.Bold);
                // Each payment form prints only when its amount is not zero. For example, a
                // cash-only movement with no change shows a Dinheiro line and no other amount
                // lines.
                if (obj.Dinheiro.isNotZero())
                    printDefault($"Dinheiro:    {obj.Dinheiro}", FontStyle.Bold);
                if (obj.Cheque.isNotZero())
                    printDefault($"Cheque:      {obj.Cheque}", FontStyle.Bold);
                if (obj.Parcelamento_Boleto.isNotZero())
                    printDefault($"Boleto:      {obj.Parcelamento_Boleto}", FontStyle.Bold);
                if (obj.Parcelamento_Carne.isNotZero())
                    printDefault($"Carnê:       {obj.Parcelamento_Carne}", FontStyle.Bold);
                if (obj.Parcelamento_Carteira.isNotZero())
                    printDefault($"Carteira:    {obj.Parcelamento_Carteira}", FontStyle.Bold);
                if (obj.Outros.isNotZero())
                    printDefault($"Outros:      {obj.Outros}", FontStyle.Bold);
                if (obj.Troco.isNotZero())
                    printDefault($"Troco:       {obj.Troco}", FontStyle.Bold);
                if (obj.Cartao_Credito.isNotZero())
                    printDefault($"Crédito:     {obj.Cartao_Credito}", FontStyle.Bold);
                if (obj.Cartao_Debito.isNotZero())
                    printDefault($"Débito:      {obj.Cartao_Debito}", FontStyle.Bold);
                printDash(new string('.', width));

                // Adds a gap before the promotional footer so it does not touch the last dotted
                // rule.
                height += 10;
                printCenter(footerPromocional, fontPromocional);
            });

            // The handler runs while the job is rendered, so obj and the login data are read at
            // that moment, not when the handler is attached.
            printTermica.Print();
        }

        /// <summary>
        /// Prints a multi-section summary of all movements in caixa: totals per payment form,
        /// computed totals, change fund, entries and withdrawals, receipts, sales, average ticket
        /// and attendances. totalDesconto is supplied by the caller and printed unchanged.
        /// </summary>
        public static void printTermica_ResumoCaixaContinuo(Filial filial, Caixa caixa, decimal totalDesconto)
        {
            // Counts the movements whose type string equals the Venda description. The count is
            // taken once, outside the handler, and is the divisor for the average ticket and the
            // attendance count.
            int qtdVenda = caixa.Movimentacao.Where(i => i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.Venda.toStringDescription())).Count();
            decimal totDesc = totalDesconto;


            PrintDocument printTermica = new PrintDocument();
            string printerName = Impressoras.printTicket;

            if (String.IsNullOrEmpty(printerName))
                throw new ExceptionFP("Não existe impressora configurada para impressão de Ticket");

            printTermica.PrinterSettings.PrinterName = printerName;

            printTermica.PrintPage += new PrintPageEventHandler((sender1, e) =>
            {
                g = e.Graphics;

                marginWidth = e.MarginBounds.Width;
                marginLeft = e.MarginBounds.Left;

                height = 5;
                width = Impressoras.widthTicket;

                printLogoDefault(true);

                // These fonts capture fontSize at the moment the handler starts, so the later
                // changes to fontSize do not affect them.
                Font fontDefault = new Font("Courier New", fontSize);
                Font fontDefaultB = new Font("Courier New", fontSize, FontStyle.Bold);

                printCenter ("*** RESUMO CAIXA CONTINUO ***", fontDefault);
                printDefault ("Filial: " + filial.Codigo.ToString () + " - " + filial.Nome, FontStyle.Bold);
                printDefault ("Caixa:  " + caixa.Codigo.ToString () + " - " + caixa.Nome, FontStyle.Bold);
                printDefault ("Data: " + DateTime.Now.ToShortDateString (), FontStyle.Bold);
                printDash(new string('.', width));

                // A temporary Financeiro_Caixa holds the sum of each payment form over every
                // movement except those of type Troco. It is used only for its fields and
                // getTotalLinha.
                Financeiro_Caixa totalMov = new Financeiro_Caixa
                {
                    Dinheiro = caixa.Movimentacao.Where(i => i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.Troco.toStringDescription()).Equals(false)).Sum(i => i.Dinheiro),
                    Cheque = caixa.Movimentacao.Where(i => i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.Troco.toStringDescription()).Equals(false)).Sum(i => i.Cheque),
                    Cartao = caixa.Movimentacao.Where(i => i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.Troco.toStringDescription()).Equals(false)).Sum(i => i.Cartao),
                    Cartao_Credito = caixa.Movimentacao.Where(i => i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.Troco.toStringDescription()).Equals(false)).Sum(i => i.Cartao_Credito),
                    Cartao_Debito = caixa.Movimentacao.Where(i => i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.Troco.toStringDescription()).Equals(false)).Sum(i => i.Cartao_Debito),
                    Parcelamento_Boleto = caixa.Movimentacao.Where(i => i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.Troco.toStringDescription()).Equals(false)).Sum(i => i.Parcelamento_Boleto),
                    Parcelamento_Carne = caixa.Movimentacao.Where(i => i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.Troco.toStringDescription()).Equals(false)).Sum(i => i.Parcelamento_Carne),
                    Parcelamento_Carteira = caixa.Movimentacao.Where(i => i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.Troco.toStringDescription()).Equals(false)).Sum(i => i.Parcelamento_Carteira),
                    Outros = caixa.Movimentacao.Where(i => i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.Troco.toStringDescription()).Equals(false)).Sum(i => i.Outros),
                };


                printCenter("RESUMO DE CAIXA", fontDefaultB);

                // Switches to a smaller font size and widens width by 1.325 so that more
                // characters fit on a line. For example, width 40 becomes 53, which gives a
                // 41-character label column and a 12-character value column.
                height += 5;
                fontSize = 6;
                width = (int)(decimal.Parse(width.ToString()) * 1.3250m);
                printDefault(formatStringPrint("Forma pagamento", width - 12, printRight: true) + formatStringPrint("Disponível", 12), FontStyle.Bold);
                // Prints a note explaining what the totals leave out when the caixa flag is false.
                if (caixa.ResumoFormaPagamentoTrocoAbateDinheiro == false)
                    printDefault("*Não considera troco e outros recebimentos sem Forma.", FontStyle.Bold);

                height += 5;
                // As on the receipt, each form line appears only when its summed amount is not
                // zero.
                if (totalMov.Dinheiro != 0)
                    printDefault(formatStringPrint("- Dinheiro: ", width - 12, printRight: true) + formatStringPrint(totalMov.Dinheiro.ToString("n"), 12), FontStyle.Bold);
                if (totalMov.Cheque != 0)
                    printDefault(formatStringPrint("- Cheque: ", width - 12, printRight: true) + formatStringPrint(totalMov.Cheque.ToString("n"), 12), FontStyle.Bold);
                if (totalMov.Cartao != 0)
                    printDefault(formatStringPrint("- Cartão: ", width - 12, printRight: true) + formatStringPrint(totalMov.Cartao.ToString("n"), 12), FontStyle.Bold);
                if (totalMov.Cartao_Credito != 0)
                    printDefault(formatStringPrint("   - Crédito: ", width - 12, printRight: true) + formatStringPrint(totalMov.Cartao_Credito.ToString("n"), 12), FontStyle.Bold);
                if (totalMov.Cartao_Debito != 0)
                    printDefault(formatStringPrint("   - Débito: ", width - 12, printRight: true) + formatStringPrint(totalMov.Cartao_Debito.ToString("n"), 12), FontStyle.Bold);
                if (totalMov.Parcelamento_Boleto != 0)
                    printDefault(formatStringPrint("- Boleto: ", width - 12, printRight: true) + formatStringPrint(totalMov.Parcelamento_Boleto.ToString("n"), 12), FontStyle.Bold);
                if (totalMov.Parcelamento_Carne != 0)
                    printDefault(formatStringPrint("- Carnê: ", width - 12, printRight: true) + formatStringPrint(totalMov.Parcelamento_Carne.ToString("n"), 12), FontStyle.Bold);
                if (totalMov.Parcelamento_Carteira != 0)
                    printDefault(formatStringPrint("- Carteira: ", width - 12, printRight: true) + formatStringPrint(totalMov.Parcelamento_Carteira.ToString("n"), 12), FontStyle.Bold);

                // The total line is always printed, even when every form is zero.
                printDefault(formatStringPrint("Total: ", width - 12, printRight: true) + formatStringPrint(totalMov.getTotalLinha.ToString("n"), 12), FontStyle.Bold);

                // Restores the font size and the original width. All the sections below depend on
                // these values.
                fontSize = 8;
                width = Impressoras.widthTicket;
                height += 5;
                printDash(new string('.', width));

                height += 5;
                printCenter("COMPUTADO (VND+FT+ENT)", fontDefaultB);
                height += 5;
                // Includes every movement except Troco entries and RetiradaReforco entries with a
                // negative total. For example, a reforço of +100 counts and a retirada of -50 does
                // not. The value is padded to width - 7 so that it fills the rest of the line
                // after the label.
                printDefault("Total:" + formatStringPrint(caixa.Movimentacao
                    .Where(i => (i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.RetiradaReforco.toStringDescription()).Equals(false) || (i.getTotalLinha >= 0)) && i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.Troco.toStringDescription()).Equals(false))
                    .Sum(i => i.getTotalLinha).ToString("n"), width - 7, printRight: false), FontStyle.Bold);
                height += 5;

                // Prints the per-form breakdown of the same set of movements used for the total
                // above.
                printValoresFinanceiroCaixa(caixa.Movimentacao
                    .Where(i => (i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.RetiradaReforco.toStringDescription()).Equals(false) || (i.getTotalLinha >= 0)) && i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.Troco.toStringDescription()).Equals(false))
                    ?? new List<Financeiro_Caixa>());
                printDash(new string('.', width));

                height += 5;
                printCenter("FUNDO DE TROCO", fontDefaultB);
                height += 5;
                // Uses only the first Fundo movement. If there is none, an empty Financeiro_Caixa
                // is used, so the line still prints that object's total.
                printDefault("Fundo total:" + formatStringPrint((caixa.Movimentacao
                    .Where(i => i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.Fundo.toStringDescription()))
                    .FirstOrDefault() ?? new Financeiro_Caixa()).getTotalLinha.ToString("n"), width - 13, printRight: false), FontStyle.Bold);
                // The same single Fundo object (or the empty fallback) is passed here, so any
                // extra Fundo movements are left out of both the total and the breakdown.
                printValoresFinanceiroCaixa(caixa.Movimentacao
                    .Where(i => i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.Fundo.toStringDescription()))
                    .FirstOrDefault() ?? new Financeiro_Caixa());
                printDash(new string('.', width));


                height += 5;
                // The ENTRADA and RETIRADA sections print only when at least one RetiradaReforco
                // exists. Positive totals go to ENTRADA and negative totals go to RETIRADA; a zero
                // total appears in neither.
                if (caixa.Movimentacao.Any(i => i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.RetiradaReforco.toStringDescription())))
                {
                    printCenter("ENTRADA", fontDefaultB);
                    height += 5;
                    printDefault("Total:" + formatStringPrint(caixa.Movimentacao
                        .Where(i => i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.RetiradaReforco.toStringDescription()) && i.getTotalLinha > 0)
                        .Sum(i => i.getTotalLinha).ToString("n"), width - 7, printRight: false), FontStyle.Bold);
                    height += 5;
                    printValoresFinanceiroCaixa(caixa.Movimentacao
                        .Where(i => i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.RetiradaReforco.toStringDescription()) && i.getTotalLinha > 0));
                    printDash(new string('.', width));

                    height += 5;
                    printCenter("RETIRADA", fontDefaultB);
                    height += 5;
                    printDefault("Total:" + formatStringPrint(caixa.Movimentacao
                        .Where(i => i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.RetiradaReforco.toStringDescription()) && i.getTotalLinha < 0)
                        .Sum(i => i.getTotalLinha).ToString("n"), width - 7, printRight: false), FontStyle.Bold);
                    height += 5;
                    printValoresFinanceiroCaixa(caixa.Movimentacao
                        .Where(i => i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.RetiradaReforco.toStringDescription()) && i.getTotalLinha < 0));
                    printDash(new string('.', width));

                    height += 5;
                }

                // The RECEBIMENTOS section is skipped entirely when there are no Recebimento
                // movements.
                if (caixa.Movimentacao.Any(i => i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.Recebimento.toStringDescription())))
                {
                    printCenter("RECEBIMENTOS", fontDefaultB);
                    height += 5;
                    printDefault("Total recebimentos:" + formatStringPrint(caixa.Movimentacao
                        .Where(i => i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.Recebimento.toStringDescription()))
                        .Sum(i => i.getTotalLinha).ToString("n"), width - 20, printRight: false), FontStyle.Bold);
                    printValoresFinanceiroCaixa(caixa.Movimentacao
                            .Where(i => i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.Recebimento.toStringDescription())));
                    printDash(new string('.', width));

                    height += 5;
                }

                // The VENDAS section always prints; with no sales the total is the sum of an empty
                // set.
                printCenter("VENDAS", fontDefaultB);
                printDefault("Vendas total:" + formatStringPrint(caixa.Movimentacao
                    .Where(i => i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.Venda.toStringDescription()))
                    .Sum(i => i.getTotalLinha).ToString("n"), width - 14, printRight: false), FontStyle.Bold);
                printValoresFinanceiroCaixa(caixa.Movimentacao
                    .Where(i => i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.Venda.toStringDescription())));
                printDash(new string('.', width));


                height += 5;
                height += 5;
                // The average ticket is the sales total divided by qtdVenda, using decimal
                // division. For example, 3 sales summing to 150 print 50.00 in the current
                // culture's "n" format. When there are no sales, the literal "0,00" is printed so
                // that no division by zero occurs.
                printDefault("Ticket médio:" + formatStringPrint((qtdVenda != 0 ? (caixa.Movimentacao
                        .Where(i => i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.Venda.toStringDescription()))
                        .Sum(i => i.getTotalLinha) / qtdVenda).ToString("n") : "0,00"), width - 14, printRight: false), FontStyle.Bold);
                height += 5;
                // The "n0" format prints the attendance count as a whole number with group
                // separators.
                printDefault("Atendimentos:" + formatStringPrint(qtdVenda.ToString("n0"), width - 14, printRight: false), FontStyle.Bold);
                height += 5;
                printDefault("Desconto total:" + formatStringPrint(totDesc.ToString("n"), width - 16, printRight: false), FontStyle.Bold);
                printDash(new string('.', width));


                height += 5;
                // A blank gap followed by a second dotted rule closes the summary before the
                // footer.
                printDash(new string('.', width));

                height += 10;
                printCenter(footerPromocional, fontPromocional);
            });

            // Sends the job. The movement data, branch data and discount are read while the page
            // renders.
            printTermica.Print();
        }

        /// <summary>
        /// Wraps the single movement id in a one-element list and calls the list overload with both
        /// boolean arguments set to false.
        /// </summary>
        public static void printTermica_FechamentoCaixa(Guid ideCaixaMov)
        {
            printTermica_FechamentoCaixa(new List<Guid>() { ideCaixaMov }, false, false);
        }


    }
}
