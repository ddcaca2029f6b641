/*
 * Prints the cash-register closing or interim report for one or more register movements, either to
 * a printer or to a PDF file. The method first loads the movements and works out the summary
 * totals. It then attaches a PrintPage handler that draws each section through the class's static
 * drawing state: g, height as the vertical cursor, width in characters and fontSize. Each section
 * is switched on by a flag on the register. Mode and the static line list are set before printing,
 * and Mode, add and line are reset after it, so two reports must never print at the same time.
 * Sections that switch to the narrow font widen width and restore Impressoras.widthTicket before
 * the next section.
 */
using DAL;
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using Util;
using Util.Extensions;
using Zen.Barcode;

namespace BLL
{
    public partial class TicketBLL : PrintDocument
    {
        /// <summary>
        /// Builds the cash closing/interim report for the given cash movements and prints it;
        /// returns the PDF path when printing to a file, otherwise an empty string.
        /// </summary>
        public static string printTermica_FechamentoCaixa(List<Guid> idesCaixaMov, bool byPassPrint = false, bool printMultiplosCaixas = false)
        {
            // Every total below is summed across all loaded movements, so one id and many ids
            // follow the same path.
            List<Financeiro_Caixa_Mov> caixasMov = Financeiro_Caixa_MovBLL.listAndFillMovimentos(idesCaixaMov);

            var impressora_relatorios = Impressoras.printFechamentoCaixa;
            // Falls back to the ticket printer when no dedicated report printer is configured.
            if (impressora_relatorios.isEmpty()) impressora_relatorios = Impressoras.printTicket;

            // The sale count, cancelled notes and cancelled items are fetched once, before
            // printing, and only read later in the RESUMO DE CAIXA section.
            int qtdVenda = Financeiro_CaixaBLL.getTotalVendasByCaixaMov(idesCaixaMov);
            var notasCanceladas = MovimentoBLL.listNotasCanceladasByCaixaMovIde(idesCaixaMov);
            var itensCancelados = Financeiro_Caixa_MovBLL.getItensCancelados(idesCaixaMov);

            // The keys "Desconto" and "Promocao" are matched exactly, so any other spelling reads
            // as zero.
            var descontos = MovimentoBLL.getDescontoByCaixaMov(idesCaixaMov);

            // FirstOrDefault on a key/value sequence yields a default pair when the key is absent,
            // so a missing "Desconto" entry becomes zero instead of throwing.
            var totalDesconto = descontos.Where((i) => i.Key.Equals("Desconto")).FirstOrDefault().Value;
            var totalPromocao = descontos.Where((i) => i.Key.Equals("Promocao")).FirstOrDefault().Value;
            int qtdPessoasAtendidas = Financeiro_CaixaBLL.getTotalPessoasAtendidas(idesCaixaMov);
            var totalComissao = MovimentoBLL.getComissaoByCaixaMov(idesCaixaMov);

            // The cancelled amounts start at zero and are filled only when the matching count is
            // non-zero, so an empty result never contributes a sum.
            decimal valorTotalCancelados = 0.00M;
            int qtdeMovsCancelados = notasCanceladas.Count();
            decimal valorItensCancelados = 0.00M;
            int qtdeItensCancelados = itensCancelados.QtdeItensCancelados;

            if (qtdeMovsCancelados != 0)
                valorTotalCancelados = notasCanceladas.Sum((i) => i.Total_Final);

            if (qtdeItensCancelados != 0)
                valorItensCancelados = itensCancelados.ValorItensCancelados;

            // Return lines are summed and then negated, so totalDevolucao holds the returned
            // amount as a positive number, assuming return lines carry a negative total.
            decimal totalDevolucao = caixasMov.SelectMany((i) => i.Movimentacao.Where((j) => j.isDevolucao())).Sum((i) => i.getTotalLinha) * -1;
            // Discount and promotion are added back onto the sale lines so the gross figure
            // reflects prices before those reductions. Example: sales 90 + discount 6 + promotion
            // 4 gives a gross of 100.
            decimal totalBruto = caixasMov.SelectMany((i) => i.Movimentacao.Where((j) => j.isVenda())).Sum((i) => i.getTotalLinha) + totalDesconto + totalPromocao;
            // Undoes the add-back above and subtracts returns. Example: 100 - 6 - 4 - 3 gives 87.
            decimal totalVendasLiquido = totalBruto - totalDesconto - totalPromocao - totalDevolucao;
            // The net figure deducts commission from net sales. Example: 87 - 5 gives 82.
            decimal totalLucro = totalVendasLiquido - totalComissao;

            // A new PrintDocument is created on every call, while the drawing state its handler
            // writes to is static on TicketBLL and shared by all reports.
            PrintDocument printDocument1 = new PrintDocument();
            // PaperSize uses hundredths of an inch, so 290 is 2.9 inches wide and 90000 makes one
            // very long page.
            PaperSize tamanhoPapel = new PaperSize
            {
                Width = 290,
                Height = 90000
            };

            // Either flag switches the shared printing state to the enumerator mode; it is reset
            // to the print mode after printing.
            if (byPassPrint | printMultiplosCaixas)
                Mode = MODO.ENUMERATOR;
            else
                Mode = MODO.IMPRESSAO;

            // The long custom paper size (290 wide, 90000 tall) is applied only for a
            // single-register print, so the ticket is one continuous page.
            if (!printMultiplosCaixas)
                printDocument1.DefaultPageSettings.PaperSize = tamanhoPapel;

            // In file mode this name is replaced further down; otherwise output goes to the report
            // printer chosen above, or to the ticket printer when none is set.
            printDocument1.PrinterSettings.PrinterName = impressora_relatorios;

            // Linha state is shared through static fields; the previous enumerator is released and
            // the line list is rebuilt before each report.
            if (enuLinhas != null) enuLinhas.Dispose();
            listLinhas = new List<Entity.Linha>();

            // The handler writes through the static drawing state (g, width, height, fontSize), so
            // every section that changes fontSize or width must restore them before the next
            // section.
            printDocument1.PrintPage += (sender1, e) =>
            {
                // g is the page's Graphics object and is replaced on every PrintPage call, so the
                // drawing helpers must only run inside this handler.
                g = e.Graphics;

                marginWidth = e.MarginBounds.Width;
                marginLeft = e.MarginBounds.Left;
                // width counts characters per ticket line and is reset from the printer setting at
                // the start of every page, before any section widens it.
                width = Impressoras.widthTicket;

                // font and fontBold are created once per page from fontSize at that moment, so
                // section titles drawn with fontBold keep that size even while a section has
                // fontSize at 6.
                Font font = new System.Drawing.Font("Courier New", fontSize, FontStyle.Regular);
                Font fontBold = new System.Drawing.Font("Courier New", fontSize, FontStyle.Bold);

                // height starts at one text line measured in the current font and is then used as
                // the vertical cursor for all following output.
                height = (int)Math.Ceiling(g.MeasureString("###", font).Height);
                // Content is drawn only on the first pass; when add is set, the handler draws
                // nothing, which keeps the report from being repeated on a second pass.
                if (!add)
                {
                    // The explicit height increments throughout the handler only add spacing
                    // between blocks, on top of whatever the print helpers do.
                    printLogoDefault(true);
                    height += 5;
                    // The title says closing only when every selected register is closed; a single
                    // open one makes it an interim report.
                    if (caixasMov.All((i) => i.isFechado()))
                        printCenter("*** FECHAMENTO DE CAIXA ***", fontBold);
                    else
                        printCenter("*** RELATÓRIO DE CAIXA ***", fontBold);

                    // The register, movement and operator header is printed only when exactly one
                    // register is reported, because those fields belong to a single register.
                    if (caixasMov.Count.Equals(1))
                    {
                        height += 5;

                        // With exactly one register, FirstOrDefault is that register, so the
                        // property reads below always have an object to work on.
                        var caixa = caixasMov.FirstOrDefault();

                        printDefault("Filial:     " + caixa.FilialObj.Codigo + " - " + caixa.FilialObj.Nome, FontStyle.Bold);
                        printDefault("Caixa:      " + caixa.CaixaObj.Codigo + " - " + caixa.CaixaObj.Nome, FontStyle.Bold);
                        printDefault("Mov:        " + caixa.Mov_Caixa, FontStyle.Bold);
                        printDefault("Abertura:   " + caixa.Abertura.toStringDateTimeOrEmpty(), FontStyle.Bold);
                        printDefault("Operador:   " + caixa.Abertura_UsuarioObj.Codigo + " - " + caixa.Abertura_UsuarioObj.Apelido, FontStyle.Bold);

                        // The closing time and closing operator appear only for a closed register;
                        // an open one shows only its opening data.
                        if (caixa.isFechado())
                        {
                            printDefault("Fechamento: " + caixa.Fechamento.toStringDateTimeOrEmpty(), FontStyle.Bold);
                            printDefault("Operador:   " + caixa.Fechamento_UsuarioObj.Codigo + " - " + caixa.Fechamento_UsuarioObj.Apelido, FontStyle.Bold);
                        }

                        height += 10;
                    }

                    // Every dotted rule is built from the current width, so it spans the ticket at
                    // whatever character width is active when it is drawn.
                    printDash(new string('.', width));
                    height += 10;

                    #region Financeiro

                    // Cash-closing entries are left out so each payment type sums only the money
                    // actually taken in.
                    var financeiro = new Financeiro_Caixa()
                    {
                        Dinheiro = caixasMov.SelectMany((i) => i.Movimentacao.Where((j) => j.isNotFechamentoCaixa())).Sum((i) => i.Dinheiro),
                        Cheque = caixasMov.SelectMany((i) => i.Movimentacao.Where((j) => j.isNotFechamentoCaixa())).Sum((i) => i.Cheque),
                        Cartao = caixasMov.SelectMany((i) => i.Movimentacao.Where((j) => j.isNotFechamentoCaixa())).Sum((i) => i.Cartao),
                        Cartao_Credito = caixasMov.SelectMany((i) => i.Movimentacao.Where((j) => j.isNotFechamentoCaixa())).Sum((i) => i.Cartao_Credito),
                        Cartao_Debito = caixasMov.SelectMany((i) => i.Movimentacao.Where((j) => j.isNotFechamentoCaixa())).Sum((i) => i.Cartao_Debito),
                        Parcelamento_Boleto = caixasMov.SelectMany((i) => i.Movimentacao.Where((j) => j.isNotFechamentoCaixa())).Sum((i) => i.Parcelamento_Boleto),
                        Parcelamento_Carne = caixasMov.SelectMany((i) => i.Movimentacao.Where((j) => j.isNotFechamentoCaixa())).Sum((i) => i.Parcelamento_Carne),
                        Parcelamento_Carteira = caixasMov.SelectMany((i) => i.Movimentacao.Where((j) => j.isNotFechamentoCaixa())).Sum((i) => i.Parcelamento_Carteira),
                        Outros = caixasMov.SelectMany((i) => i.Movimentacao.Where((j) => j.isNotFechamentoCaixa())).Sum((i) => i.Outros),
                    };

                    // Dropping to font size 6 and widening the column count by 1.325 fits more
                    // characters per line. Example: a width of 40 becomes 53.
                    fontSize = 6;
                    // width goes through decimal to be multiplied and the int cast truncates the
                    // result. Example: a width of 41 gives 54.325, which prints as 54 columns.
                    width = (int)(decimal.Parse(width.ToString()) * 1.325M);

                    // The counted and difference columns are printed only when every register is
                    // closed, since counts exist only after closing.
                    if (caixasMov.All((i) => i.isFechado()))
                    {
                        // The fixed columns take 12 + 12 + 13 = 37 characters, and the label
                        // column takes the rest (width - 38).
                        printDefault(formatStringPrint("Tipo pagamento", width - 38, true) +
                            formatStringPrint("Disponível", 12, false) +
                            formatStringPrint("Contagem", 12, false) +
                            formatStringPrint("Consolidado", 13, false), FontStyle.Bold);

                        // A row is printed when either the system amount or any counted amount is
                        // non-zero, so a type that was counted but never recorded still appears.
                        if (financeiro.Dinheiro.isNotZero() || caixasMov.Any((i) => i.Confere_Dinheiro.isNotZero()))
                            printDefault(formatStringPrint("- Dinheiro: ", width - 38, true) +
                                formatStringPrint(financeiro.Dinheiro.ToString("n"), 12, false) +
                                formatStringPrint(caixasMov.Sum((i) => i.Confere_Dinheiro).ToString("n"), 12, false) +
                                formatStringPrint((caixasMov.Sum((i) => i.Confere_Dinheiro) - financeiro.Dinheiro).ToString("n"), 13, false), FontStyle.Bold);

                        // Each payment type repeats the cash pattern: the system amount, the
                        // counted amounts summed across registers, and counted minus system as the
                        // difference. Example: a system amount of 100.00 and a count of 95.00
                        // print a difference of -5.00.
                        if (financeiro.Cheque.isNotZero() || caixasMov.Any((i) => i.Confere_Cheque.isNotZero()))
                            printDefault(formatStringPrint("- Cheque: ", width - 38, true) +
                                formatStringPrint(financeiro.Cheque.ToString("n"), 12, false) +
                                formatStringPrint(caixasMov.Sum((i) => i.Confere_Cheque).ToString("n"), 12, false) +
                                formatStringPrint((caixasMov.Sum((i) => i.Confere_Cheque) - financeiro.Cheque).ToString("n"), 13, false), FontStyle.Bold);

                        // The card line stands on its own, and credit and debit follow as indented
                        // lines, each with its own counted amount and difference.
                        if (financeiro.Cartao.isNotZero() || caixasMov.Any((i) => i.Confere_Cartao.isNotZero()))
                            printDefault(formatStringPrint("- Cartão: ", width - 38, true) +
                                formatStringPrint(financeiro.Cartao.ToString("n"), 12, false) +
                                formatStringPrint(caixasMov.Sum((i) => i.Confere_Cartao).ToString("n"), 12, false) +
                                formatStringPrint((caixasMov.Sum((i) => i.Confere_Cartao) - financeiro.Cartao).ToString("n"), 13, false), FontStyle.Bold);

                        if (financeiro.Cartao_Credito.isNotZero() || caixasMov.Any((i) => i.Confere_Cartao_Credito.isNotZero()))
                            printDefault(formatStringPrint("   - Crédito: ", width - 38, true) +
                                formatStringPrint(financeiro.Cartao_Credito.ToString("n"), 12, false) +
                                formatStringPrint(caixasMov.Sum((i) => i.Confere_Cartao_Credito).ToString("n"), 12, false) +
                                formatStringPrint((caixasMov.Sum((i) => i.Confere_Cartao_Credito) - financeiro.Cartao_Credito).ToString("n"), 13, false), FontStyle.Bold);

                        if (financeiro.Cartao_Debito.isNotZero() || caixasMov.Any((i) => i.Confere_Cartao_Debito.isNotZero()))
                            printDefault(formatStringPrint("   - Débito: ", width - 38, true) +
                                formatStringPrint(financeiro.Cartao_Debito.ToString("n"), 12, false) +
                                formatStringPrint(caixasMov.Sum((i) => i.Confere_Cartao_Debito).ToString("n"), 12, false) +
                                formatStringPrint((caixasMov.Sum((i) => i.Confere_Cartao_Debito) - financeiro.Cartao_Debito).ToString("n"), 13, false), FontStyle.Bold);

                        if (financeiro.Parcelamento_Boleto.isNotZero() || caixasMov.Any((i) => i.Confere_Parcelamento_Boleto.isNotZero()))
                            printDefault(formatStringPrint("- Boleto: ", width - 38, true) +
                                formatStringPrint(financeiro.Parcelamento_Boleto.ToString("n"), 12, false) +
                                formatStringPrint(caixasMov.Sum((i) => i.Confere_Parcelamento_Boleto).ToString("n"), 12, false) +
                                formatStringPrint((caixasMov.Sum((i) => i.Confere_Parcelamento_Boleto) - financeiro.Parcelamento_Boleto).ToString("n"), 13, false), FontStyle.Bold);

                        if (financeiro.Parcelamento_Carne.isNotZero() || caixasMov.Any((i) => i.Confere_Parcelamento_Carne.isNotZero()))
                            printDefault(formatStringPrint("- Carnê: ", width - 38, true) +
                                formatStringPrint(financeiro.Parcelamento_Carne.ToString("n"), 12, false) +
                                formatStringPrint(caixasMov.Sum((i) => i.Confere_Parcelamento_Carne).ToString("n"), 12, false) +
                                formatStringPrint((caixasMov.Sum((i) => i.Confere_Parcelamento_Carne) - financeiro.Parcelamento_Carne).ToString("n"), 13, false), FontStyle.Bold);

                        if (financeiro.Parcelamento_Carteira.isNotZero() || caixasMov.Any((i) => i.Confere_Parcelamento_Carteira.isNotZero()))
                            printDefault(formatStringPrint("- Carteira: ", width - 38, true) +
                                formatStringPrint(financeiro.Parcelamento_Carteira.ToString("n"), 12, false) +
                                formatStringPrint(caixasMov.Sum((i) => i.Confere_Parcelamento_Carteira).ToString("n"), 12, false) +
                                formatStringPrint((caixasMov.Sum((i) => i.Confere_Parcelamento_Carteira) - financeiro.Parcelamento_Carteira).ToString("n"), 13, false), FontStyle.Bold);

                        if (financeiro.Outros.isNotZero() || caixasMov.Any((i) => i.Confere_Outros.isNotZero()))
                            printDefault(formatStringPrint("- Outros: ", width - 38, true) +
                                formatStringPrint(financeiro.Outros.ToString("n"), 12, false) +
                                formatStringPrint(caixasMov.Sum((i) => i.Confere_Outros).ToString("n"), 12, false) +
                                formatStringPrint((caixasMov.Sum((i) => i.Confere_Outros) - financeiro.Outros).ToString("n"), 13, false), FontStyle.Bold);

                        // Totals use getTotalLinha on the aggregated values and on the movements,
                        // so the difference matches the per-type columns only when getTotalLinha
                        // covers the same fields.
                        printDefault(formatStringPrint("Total: ", width - 38, true) +
                            formatStringPrint(financeiro.getTotalLinha.ToString("n"), 12, false) +
                            formatStringPrint(caixasMov.Sum((i) => i.getTotalLinha).ToString("n"), 12, false) +
                            formatStringPrint((caixasMov.Sum((i) => i.getTotalLinha) - financeiro.getTotalLinha).ToString("n"), 13, false), FontStyle.Bold);
                    }
                    else
                    {
                        // When any register is still open only the system amount is shown, in a
                        // 12-character column after a label of width - 12.
                        printDefault(formatStringPrint("Tipo pagamento", width - 12, true) +
                            formatStringPrint("Disponível", 12, false), FontStyle.Bold);

                        // Here a type is printed only when its system amount is non-zero, because
                        // counted amounts are not considered in this layout.
                        if (financeiro.Dinheiro != 0.00M)
                            printDefault(formatStringPrint("- Dinheiro: ", width - 12, true) +
                                formatStringPrint(financeiro.Dinheiro.ToString("n"), 12, false), FontStyle.Bold);

                        if (financeiro.Cheque != 0.00M)
                            printDefault(formatStringPrint("- Cheque: ", width - 12, true) +
                                formatStringPrint(financeiro.Cheque.ToString("n"), 12, false), FontStyle.Bold);

                        if (financeiro.Cartao != 0.00M)
                            printDefault(formatStringPrint("- Cartão: ", width - 12, true) +
                                formatStringPrint(financeiro.Cartao.ToString("n"), 12, false), FontStyle.Bold);

                        if (financeiro.Cartao_Credito != 0.00M)
                            printDefault(formatStringPrint("   - Crédito: ", width - 12, true) +
                                formatStringPrint(financeiro.Cartao_Credito.ToString("n"), 12, false), FontStyle.Bold);

                        if (financeiro.Cartao_Debito != 0.00M)
                            printDefault(formatStringPrint("   - Débito: ", width - 12, true) +
                                formatStringPrint(financeiro.Cartao_Debito.ToString("n"), 12, false), FontStyle.Bold);

                        if (financeiro.Parcelamento_Boleto != 0.00M)
                            printDefault(formatStringPrint("- Boleto: ", width - 12, true) +
                                formatStringPrint(financeiro.Parcelamento_Boleto.ToString("n"), 12, false), FontStyle.Bold);

                        if (financeiro.Parcelamento_Carne != 0.00M)
                            printDefault(formatStringPrint("- Carnê: ", width - 12, true) +
                                formatStringPrint(financeiro.Parcelamento_Carne.ToString("n"), 12, false), FontStyle.Bold);

                        if (financeiro.Parcelamento_Carteira != 0.00M)
                            printDefault(formatStringPrint("- Carteira: ", width - 12, true) +
                                formatStringPrint(financeiro.Parcelamento_Carteira.ToString("n"), 12, false), FontStyle.Bold);

                        if (financeiro.Outros != 0.00M)
                            printDefault(formatStringPrint("- Outros: ", width - 12, true) +
                                formatStringPrint(financeiro.Outros.ToString("n"), 12, false), FontStyle.Bold);

                        // The total is printed even when every payment type is zero.
                        printDefault(formatStringPrint("Total: ", width - 12, true) +
                            formatStringPrint(financeiro.getTotalLinha.ToString("n"), 12, false), FontStyle.Bold);
                    }
                    height += 5;

                    // The payment-form summary appears when any selected register enables it, and
                    // groups amounts by payment form rather than by the fixed payment types above.
                    if (caixasMov.Any((i) => i.CaixaObj.ResumoFormaPagamento))
                    {
                        // The same query runs with true in the DELIVERY section below; here it
                        // runs with false.
                        var fp = Movimento_FinanceiroBLL.listResumoFormasPagamentoByCaixaMov(idesCaixaMov, false);
                        if (fp.Any())
                        {
                            // The cash entry is changed in place by subtracting the change total,
                            // so both its row and the sum below reflect it; when no cash form is
                            // in the list, nothing is subtracted.
                            printDefault(formatStringPrint("Forma pagamento", width - 13, true) +
                                formatStringPrint("Disponível", 12, false), FontStyle.Bold);

                            // Change is taken out of the cash line only when every register
                            // enables that option; otherwise a note is printed saying change is
                            // not accounted for.
                            if (!caixasMov.All((i) => i.CaixaObj.ResumoFormaPagamentoTrocoAbateDinheiro))
                                printDefault("*Não considera troco e outros recebimentos sem Forma.", FontStyle.Bold);
                            else
                                if (fp.Any((i) => i.Forma_Pagamento.isDinheiro()))
                                fp.Where((i) => i.Forma_Pagamento.isDinheiro()).FirstOrDefault().Valor -= Movimento_FinanceiroBLL.getTotalTrocoByCaixaMov(idesCaixaMov);

                            height += 5;

                            // Zero-valued forms are hidden, but the total still sums every form.
                            foreach (var item in fp.Where((i) => i.Valor.isNotZero()))
                            {
                                printDefault(formatStringPrint("- " + item.Forma_Pagamento.Descricao + ": ", width - 13, true) +
                                    formatStringPrint(item.Valor.ToString("n"), 12, false), FontStyle.Bold);
                            }

                            printDefault(formatStringPrint("Total: ", width - 13, true) +
                                formatStringPrint(fp.Sum((i) => i.Valor).ToString("n"), 12, false), FontStyle.Bold);
                        }
                    }

                    #endregion

                    // Restores the normal font and ticket width after the narrow payment tables.
                    fontSize = 8;
                    width = Impressoras.widthTicket;

                    height += 10;

                    #region COMPUTADO

                    // Computed totals leave out negative manual movements (withdrawals) and
                    // closing entries, keeping opening, sales, deposits and receipts.
                    if (caixasMov.Any((i) => i.CaixaObj.Computado))
                    {
                        printCenter("COMPUTADO (FT+VND+ENT+RCBT)", fontBold);
                        height += 5;

                        // Each line is kept unless it is a manual movement with a negative total,
                        // and closing entries are dropped. Example: an opening of 100, a sale of
                        // 50 and a withdrawal of -30 give a total of 150.
                        printDefault("Total:" + formatStringPrint(caixasMov.SelectMany((i) => i.Movimentacao.Where((j) => (!j.isMovimentacaoManual() || !j.getTotalLinha.isLessThanZero()) && j.isNotFechamentoCaixa())).Sum((i) => i.getTotalLinha).ToString("n"), width - 7, false), FontStyle.Bold);
                        height += 5;

                        // The breakdown receives exactly the lines that make up the total above,
                        // so both describe the same set.
                        printValoresFinanceiroCaixa(caixasMov.SelectMany((i) => i.Movimentacao.Where((j) => (!j.isMovimentacaoManual() || !j.getTotalLinha.isLessThanZero()) && j.isNotFechamentoCaixa())).ToList());
                        printDash(new string('.', width));
                        height += 5;
                    }

                    #endregion

                    #region Fundo de Troco

                    // The opening float is the sum of the cash-opening movements.
                    if (caixasMov.Any((i) => i.CaixaObj.Fundo_Troco))
                    {
                        // This block considers only the opening movements, summed and then broken
                        // down with the same helper the other sections use.
                        printCenter("FUNDO DE TROCO", fontBold);
                        height += 5;

                        // For single-value lines the value column is width minus the label length
                        // minus one. "Fundo total:" has 12 characters, so its value gets width -
                        // 13, and the same rule sizes the other single-value lines in the report.
                        printDefault("Fundo total:" + formatStringPrint(caixasMov.SelectMany((i) => i.Movimentacao.Where((j) => j.isAberturaCaixa())).Sum((i) => i.getTotalLinha).ToString("n"), width - 13, false), FontStyle.Bold);
                        printValoresFinanceiroCaixa(caixasMov.SelectMany((i) => i.Movimentacao.Where((j) => j.isAberturaCaixa())).ToList());
                        printDash(new string('.', width));

                        height += 5;
                    }

                    #endregion

                    #region VENDAS

                    // The ENTRADA, RECEBIMENTOS and RETIRADA blocks live inside this condition, so
                    // turning off Resumo_Vendas hides all four blocks.
                    if (caixasMov.Any((i) => i.CaixaObj.Resumo_Vendas))
                    {
                        printCenter("VENDAS", fontBold);

                        // Only sale lines count here, before discount, promotion or returns; this
                        // is the same sum that totalBruto starts from.
                        printDefault("Vendas total:" + formatStringPrint(caixasMov.SelectMany((i) => i.Movimentacao.Where((j) => j.isVenda())).Sum((i) => i.getTotalLinha).ToString("n"), width - 14, false), FontStyle.Bold);
                        printValoresFinanceiroCaixa(caixasMov.SelectMany((i) => i.Movimentacao.Where((j) => j.isVenda())).ToList());
                        printDash(new string('.', width));

                        height += 5;

                        // The deposit and withdrawal blocks are printed only when at least one
                        // manual movement exists.
                        var isUtilizadoMovimentacoes = caixasMov.Any((i) => i.Movimentacao.Any((j) => j.isMovimentacaoManual()));

                        if (isUtilizadoMovimentacoes)
                        {
                            // ENTRADA prints before RECEBIMENTOS and RETIRADA prints after it,
                            // each block under its own condition.
                            printCenter("ENTRADA", fontBold);
                            height += 5;

                            // A positive manual movement counts as a deposit and a negative one as
                            // a withdrawal; zero-valued manual movements appear in neither.
                            printDefault("Total:" + formatStringPrint(caixasMov.SelectMany((i) => i.Movimentacao.Where((j) => j.isMovimentacaoManual() && j.getTotalLinha.isGreaterThanZero())).Sum((i) => i.getTotalLinha).ToString("n"), width - 7, false), FontStyle.Bold);
                            height += 5;

                            printValoresFinanceiroCaixa(caixasMov.SelectMany((i) => i.Movimentacao.Where((j) => j.isMovimentacaoManual() && j.getTotalLinha.isGreaterThanZero())));
                            printDash(new string('.', width));

                            height += 5;
                        }


                        // Receipts get their block whenever any receipt line exists, whether or
                        // not manual movements exist.
                        var isUtilizadoRecebimentos = caixasMov.Any((i) => i.Movimentacao.Any((j) => j.isRecebimento()));

                        if ((isUtilizadoRecebimentos))
                        {
                            printCenter("RECEBIMENTOS", fontBold);
                            height += 5;

                            printDefault("Total recebimentos:" + formatStringPrint(caixasMov.SelectMany((i) => i.Movimentacao.Where((j) => j.isRecebimento())).Sum((i) => i.getTotalLinha).ToString("n"), width - 20, false), FontStyle.Bold);
                            printValoresFinanceiroCaixa(caixasMov.SelectMany((i) => i.Movimentacao.Where((j) => j.isRecebimento())));
                            printDash(new string('.', width));

                            height += 5;
                        }

                        if (isUtilizadoMovimentacoes)
                        {
                            printCenter("RETIRADA", fontBold);
                            height += 5;

                            // Withdrawals are the negative manual lines, so this total prints as a
                            // negative amount. Example: withdrawals of -20 and -15 print -35.00.
                            printDefault("Total:" + formatStringPrint(caixasMov.SelectMany((i) => i.Movimentacao.Where((j) => j.isMovimentacaoManual() && j.getTotalLinha.isLessThanZero())).Sum((i) => i.getTotalLinha).ToString("n"), width - 7, false), FontStyle.Bold);
                            height += 5;

                            printValoresFinanceiroCaixa(caixasMov.SelectMany((i) => i.Movimentacao.Where((j) => j.isMovimentacaoManual() && j.getTotalLinha.isLessThanZero())).ToList());
                            printDash(new string('.', width));

                            height += 5;
                        }
                    }
                    #endregion

                    #region DETALHAMENTO DE RETIRADAS

                    // Uses the same withdrawal filter as above, so this total matches the
                    // withdrawal section.
                    if (caixasMov.Any((i) => i.CaixaObj.DetalhamentoRetiradas))
                    {
                        // This section depends only on its own flag, so it still prints, with a
                        // total of zero, when there are no withdrawals.
                        printCenter("DETALHAMENTO DE RETIRADA", fontBold);
                        height += 5;

                        printDefault("Total:" + formatStringPrint(caixasMov.SelectMany((i) => i.Movimentacao.Where((j) => j.isMovimentacaoManual() && j.getTotalLinha.isLessThanZero())).Sum((i) => i.getTotalLinha).ToString("n"), width - 7, false), FontStyle.Bold);
                        height += 5;

                        // The detail receives the same withdrawal lines that make up the total
                        // above.
                        printDetalhamentoRetiradas(caixasMov.SelectMany((i) => i.Movimentacao.Where((j) => j.isMovimentacaoManual() && j.getTotalLinha.isLessThanZero())).ToList());
                        printDash(new string('.', width));

                        height += 5;
                    }
                    #endregion

                    #region RESUMO POR VENDEDOR

                    if (caixasMov.Any((i) => i.CaixaObj.Resumo_Vendedor))
                    {
                        // Each section below fetches its own data and prints nothing, not even its
                        // header, when the result is empty.
                        var vend = MovimentoBLL.listResumoVendedorByCaixaMov(idesCaixaMov);
                        if (vend.Any())
                        {
                            // The title is drawn before the switch to the narrow font, so it keeps
                            // the page-start size of fontBold.
                            printCenter("RESUMO POR VENDEDOR", fontBold);
                            height += 5;

                            fontSize = 6;
                            // Widening starts from the current width, which the earlier sections
                            // have restored to the ticket width; a width left widened would be
                            // widened a second time here.
                            width = (int)(decimal.Parse(width.ToString()) * 1.325M);

                            // The header and rows share the layout label + 14 + 14, with the label
                            // column at width - 29.
                            printDefault(formatStringPrint("Funcionários", width - 29, true) +
                            formatStringPrint("Total Venda", 14, false) +
                            formatStringPrint("Comissão", 14, false), FontStyle.Bold);
                            height += 5;

                            // Every seller returned is printed, even one with zero totals; the
                            // consumption-mode sections below skip such rows.
                            vend.ForEach(delegate (Movimento i)
                            {
                                // Seller rows are labelled with the seller's Apelido.
                                printDefault(formatStringPrint(i.Vendedor.Apelido, width - 29, true) +
                            formatStringPrint(i.ValorTotalVenda.ToString("n"), 14, false) +
                            formatStringPrint(i.ValorTotalComissao.ToString("n"), 14, false), FontStyle.Bold);
                                height += 5;
                            });

                            fontSize = 8;
                            width = Impressoras.widthTicket;
                            printDash(new string('.', width));
                            height += 5;
                        }
                    }

                    #endregion

                    #region RESUMO POR MODO DE CONSUMO

                    if (caixasMov.Any((i) => i.CaixaObj.Resumo_Modo_Consumo))
                    {
                        var modoConsumo = MovimentoBLL.listResumoModoConsumoByCaixaMov(idesCaixaMov);

                        if (modoConsumo.Any())
                        {
                            printCenter("RESUMO POR MODO DE CONSUMO", fontBold);
                            height += 5;

                            fontSize = 6;
                            width = (int)(decimal.Parse(width.ToString()) * 1.325M);

                            printDefault(formatStringPrint("Modo Consumo", width - 29, true) +
                            formatStringPrint("Total Venda", 14, false) +
                            formatStringPrint("Comissão", 14, false), FontStyle.Bold);
                            height += 5;

                            modoConsumo.ForEach(delegate (Movimento i)
                            {
                                // Rows where both sale and commission are zero are skipped.
                                if (!i.ValorTotalVenda.Equals(0) || !i.ValorTotalComissao.Equals(0))
                                {
                                    printDefault(formatStringPrint(i.Modo_Consumo, width - 29, true) +
                                    formatStringPrint(i.ValorTotalVenda.ToString("n"), 14, false) +
                                    formatStringPrint(i.ValorTotalComissao.ToString("n"), 14, false), FontStyle.Bold);
                                    height += 5;
                                }
                            });

                            fontSize = 8;
                            width = Impressoras.widthTicket;
                            printDash(new string('.', width));
                            height += 5;
                        }
                    }

                    #endregion

                    #region RESUMO DE MOVIMENTO EM ABERTO POR MODO DE CONSUMO

                    if (caixasMov.Any((i) => i.CaixaObj.Resumo_Movimento_Aberto))
                    {
                        // This query receives the loaded movements instead of the ids, unlike the
                        // other summaries.
                        var modoConsumoMovEmAberto = MovimentoBLL.listResumoMovAbertoByCaixaMov(caixasMov);

                        if (modoConsumoMovEmAberto.Any())
                        {
                            printCenter("RESUMO DE MOVIMENTO EM ABERTO", fontBold);
                            height += 5;

                            fontSize = 6;
                            width = (int)(decimal.Parse(width.ToString()) * 1.325M);

                            printDefault(formatStringPrint("Modo Consumo", width - 29, true) +
                            formatStringPrint("Total Venda", 14, false) +
                            formatStringPrint("Comissão", 14, false), FontStyle.Bold);
                            height += 5;

                            modoConsumoMovEmAberto.ForEach(delegate (Movimento i)
                            {
                                // Filters on Total_Comissao but prints ValorTotalComissao.
                                if (!i.ValorTotalVenda.isZero() || !i.Total_Comissao.isZero())
                                {
                                    printDefault(formatStringPrint(i.Modo_Consumo, width - 29, true) +
                                    formatStringPrint(i.ValorTotalVenda.ToString("n"), 14, false) +
                                    formatStringPrint(i.ValorTotalComissao.ToString("n"), 14, false), FontStyle.Bold);
                                    height += 5;
                                }
                            });

                            fontSize = 8;
                            width = Impressoras.widthTicket;
                            printDash(new string('.', width));
                            height += 5;
                        }
                    }

                    #endregion

                    #region DETALHAMENTO CANCELAMENTO DE MOVIMENTO

                    if (caixasMov.Any((i) => i.CaixaObj.Detalhamento_Cancelamento_Mov))
                    {
                        var canceladosMov = MovimentoBLL.listResumoMovCanceladosByCaixaMov(idesCaixaMov);
                        if (canceladosMov.Any())
                        {
                            printCenter("DETALHAMENTO CANCELAMENTO DE MOVIMENTO", fontBold);
                            height += 5;

                            fontSize = 6;
                            width = (int)(decimal.Parse(width.ToString()) * 1.325M);

                            // The columns are a label of width - 40, then date, employee and value
                            // at 13 characters each, so a full row takes width - 1 characters.
                            printDefault(formatStringPrint("Mesa/Seq.", width - 40, true) +
                                formatStringPrint("Data", 13, true) +
                                formatStringPrint("Funcionário", 13, true) +
                                formatStringPrint("Valor", 13, false), FontStyle.Bold);
                            height += 5;

                            // Rows print in the order the query returns them, and no sorting is
                            // applied here.
                            canceladosMov.ForEach(delegate (Movimento i)
                            {
                                // Shows the table number when the movement has a table, otherwise
                                // the movement sequence.
                                printDefault(formatStringPrint((i.Movimento_Mesa.Mesa.Ide.isEmpty() ? i.Sequencia : i.Movimento_Mesa.Mesa.Numero).ToString(), width - 40, true) +
                                        formatStringPrint(i.Desefetivado_Data.ToString("dd/MM HH:mm"), 13, true) +
                                        formatStringPrint(i.Funcionario_Desefetivacao.Apelido, 13, true) +
                                        formatStringPrint(i.Total_Final.ToString("n"), 13, false), FontStyle.Bold);
                                height += 5;
                            });

                            fontSize = 8;
                            width = Impressoras.widthTicket;
                            printDash(new string('.', width));
                            height += 5;
                        }
                    }

                    #endregion

                    #region DETALHAMENTO CANCELAMENTO DE ITENS

                    if (caixasMov.Any((i) => i.CaixaObj.Detalhamento_Cancelamento_Item))
                    {
                        var canceladosItem = MovimentoBLL.listResumoItensCanceladosByCaixaMov(idesCaixaMov);
                        if (canceladosItem.Any())
                        {
                            printCenter("DETALHAMENTO CANCELAMENTO DE ITENS", fontBold);
                            height += 5;

                            fontSize = 6;
                            width = (int)(decimal.Parse(width.ToString()) * 1.325M);

                            // The three header rows match the three lines printed for each item
                            // below, so each heading sits above its field.
                            printDefault(formatStringPrint("Mesa/Seq.", width - 40, true) +
                                formatStringPrint("Data", 13, true) +
                                formatStringPrint("Funcionário", 13, true) +
                                formatStringPrint("Valor", 13, false), FontStyle.Bold);

                            printDefault(formatStringPrint("Código", width - 40, true) +
                                formatStringPrint("Nome", 13, true), FontStyle.Bold);

                            printDefault(formatStringPrint("Motivo", width - 40, true), FontStyle.Bold);
                            height += 5;

                            canceladosItem.ForEach(delegate (Movimento i)
                            {
                                // Null checks guard against movements with no table before reading
                                // its identifier; the sequence is used otherwise.
                                var mesaSeq = (i.Movimento_Mesa != null && i.Movimento_Mesa.Mesa != null && !i.Movimento_Mesa.Mesa.Ide.isEmpty()) ?
                                i.Movimento_Mesa.Mesa.Numero : i.Sequencia;

                                // Three lines are printed per cancelled product: where and who,
                                // then code and name, then the reason.
                                foreach (var j in i.Produtos)
                                {
                                    printDefault(formatStringPrint(mesaSeq.ToString(), width - 40, true) +
                                        formatStringPrint(j.Cancelado_Data.ToString("dd/MM HH:mm"), 13, true) +
                                        formatStringPrint(j.Cancelado_FuncionarioObj.Apelido, 13, true) +
                                        formatStringPrint(j.Valor_Final.ToString("n"), 13, false), FontStyle.Bold);

                                    // The product name column is 39 characters, the combined width
                                    // of the three 13-character columns above.
                                    printDefault(formatStringPrint(j.Produto.Codigo, width - 40, true) +
                                        formatStringPrint(j.Produto.Nome, 39, true), FontStyle.Bold);

                                    // The reason is printed in a 30-character column.
                                    printDefault(formatStringPrint(j.Cancelado_Comentario, 30, true), FontStyle.Bold);

                                    height += 5;
                                }
                            });

                            fontSize = 8;
                            width = Impressoras.widthTicket;
                            printDash(new string('.', width));
                            height += 5;
                        }
                    }

                    #endregion

                    #region ISENÇÃO TAXA DE SERVIÇO

                    if (caixasMov.Any((i) => i.CaixaObj.Isencao_Taxa_Servico))
                    {
                        var isencoes = MovimentoBLL.listResumoIsencaoTaxaServicoByCaixaMov(idesCaixaMov);
                        if (isencoes.Any())
                        {
                            printCenter("ISENÇÃO TAXA DE SERVIÇO", fontBold);
                            height += 5;

                            fontSize = 6;
                            width = (int)(decimal.Parse(width.ToString()) * 1.325M);

                            // Only two columns are used: the table number, then the movement total
                            // in a 28-character column, which is the width of the two 14-character
                            // columns used elsewhere.
                            printDefault(formatStringPrint("Mesa", width - 29, true) +
                                formatStringPrint("Total Venda", 28, false), FontStyle.Bold);
                            height += 5;

                            isencoes.ForEach(delegate (Movimento i)
                            {
                                printDefault(formatStringPrint(i.Movimento_Mesa.Mesa.Numero.ToString(), width - 29, true) +
                                formatStringPrint(i.Total_Final.ToString("n"), 28, false), FontStyle.Bold);
                                height += 5;
                            });

                            fontSize = 8;
                            width = Impressoras.widthTicket;
                            printDash(new string('.', width));
                            height += 5;
                        }
                    }

                    #endregion

                    #region RESUMO DE PRODUTOS VENDIDOS

                    if (caixasMov.Any((i) => i.CaixaObj.Resumo_Produtos_Vendidos))
                    {
                        // index counts the classes as they are printed, so the first one can be
                        // told apart from the rest.
                        int index = 0;
                        var resumoProdutosVendidos = MovimentoBLL.listResumoProdutosVendidosByCaixaMov(idesCaixaMov);
                        if (resumoProdutosVendidos.Any())
                        {
                            // Classes are made distinct by code and sorted by code; code zero is
                            // printed as "SEM CLASSE".
                            var classes = resumoProdutosVendidos.Select((i) => i.Produto.objClasse).distinctBy((j) => j.Codigo).OrderBy((i) => i.Codigo).ToList();
                            int qtdeClasses = classes.Count();

                            printCenter("RESUMO DE PRODUTOS VENDIDOS", fontBold);
                            height += 5;

                            classes.ForEach(delegate (Classe i)
                            {
                                index++;

                                var nomeClasse = i.Codigo.isZero() ? "SEM CLASSE" : i.Nome.ToUpper();
                                // Products are matched to a class by code, so classes that share a
                                // code are printed once with their products combined.
                                var produtosByClasse = resumoProdutosVendidos.Where((j) => j.Produto.objClasse.Codigo.Equals(i.Codigo)).ToList();

                                // The quantity and value totals of the class feed the average and
                                // total lines printed after the product rows.
                                var qtdeRegistrosProdutoByClasse = produtosByClasse.Sum((j) => j.Qtde);
                                var valorFinalRegistrosProdutoByClasse = produtosByClasse.Sum((j) => j.Valor_Final);

                                // A dash separator is printed before every class except the first.
                                if (!index.Equals(1))
                                    printDash(new string('-', width));
                                // The class name uses the normal size, because the narrow font is
                                // set only after this line.
                                printDefault(nomeClasse, FontStyle.Bold);
                                height += 10;

                                // The width is widened inside each class and restored at the end
                                // of the same iteration, so the next class starts from the ticket
                                // width again.
                                fontSize = 6;
                                width = (int)(decimal.Parse(width.ToString()) * 1.325M);

                                // Product rows start with two spaces, and the two-space indent
                                // plus two 14-character columns leave width - 32 for the product
                                // name.
                                printDefault("  " + formatStringPrint("Produto", width - 32, true) +
                                        formatStringPrint("Qtde", 14, false) +
                                        formatStringPrint("Valor", 14, false), FontStyle.Bold
                                    );
                                height += 5;

                                produtosByClasse.ForEach(delegate (Movimento_Produto j)
                                {
                                    printDefault("  " + formatStringPrint(j.Produto.Nome, width - 32, true) +
                                        formatStringPrint(j.Qtde.ToString("n"), 14, false) +
                                        formatStringPrint(j.Valor_Final.ToString("n"), 14, false), FontStyle.Bold
                                    );
                                    height += 5;
                                });

                                fontSize = 8;
                                width = Impressoras.widthTicket;
                                height += 5;

                                // Average ticket per class is value divided by quantity, guarded
                                // against zero. Example: 50.00 over 4 units gives 12.50.
                                printDefault("Ticket médio da classe:" + formatStringPrint((qtdeRegistrosProdutoByClasse.isNotZero() ? (valorFinalRegistrosProdutoByClasse / qtdeRegistrosProdutoByClasse).ToString("n") : "0,00"), width - 24, false), FontStyle.Bold);
                                height += 5;
                                // The class total is the same sum of Valor_Final that is divided
                                // for the average above.
                                printDefault("Total da classe:" + formatStringPrint(valorFinalRegistrosProdutoByClasse.ToString("n"), width - 17, false), FontStyle.Bold);
                            });

                            // These resets repeat the ones at the end of each class, so the
                            // closing dotted rule uses the normal ticket width.
                            fontSize = 8;
                            width = Impressoras.widthTicket;

                            printDash(new string('.', width));
                            height += 5;
                        }
                    }

                    #endregion

                    #region DELIVERY

                    if (caixasMov.Any((i) => i.CaixaObj.ResumoDelivery))
                    {
                        // Only forms with a non-zero value are listed under the total.
                        var formasDelivery = Movimento_FinanceiroBLL.listResumoFormasPagamentoByCaixaMov(idesCaixaMov, true);
                        if (formasDelivery.Any())
                        {
                            printCenter("DELIVERY", fontBold);
                            height += 5;

                            // This total is printed with plain ToString rather than the "n" format
                            // used elsewhere.
                            printDefault(formatStringPrint("Delivery total:", width - 13, true) +
                            formatStringPrint(formasDelivery.Sum((i) => i.Valor).ToString(), 12, false), FontStyle.Bold);
                            height += 5;

                            foreach (var item in formasDelivery)
                            {
                                if (item.Valor.isNotZero())
                                    printDefault(formatStringPrint(" - " + item.Forma_Pagamento.getNomeTipo() + ": ", width - 13, true) +
                                    formatStringPrint(item.Valor.ToString("n"), 12, false), FontStyle.Bold);
                            }

                            // No narrow font was set in this block, so these resets leave fontSize
                            // and width unchanged.
                            fontSize = 8;
                            width = Impressoras.widthTicket;
                            printDash(new string('.', width));
                            height += 5;
                        }
                    }

                    // The delivery fee and marketplace blocks print even when the total is zero,
                    // unlike the delivery payment-form block above.
                    if (caixasMov.Any((i) => i.CaixaObj.ResumoTotalTaxaEntrega))
                    {
                        // The fee total is printed with plain ToString, with an extra space
                        // between the label column and the value.
                        var totalDelivery = MovimentoBLL.getTotalDeliveryByCaixaMov(idesCaixaMov);
                        printCenter("DELIVERY", fontBold);
                        height += 5;

                        printDefault(formatStringPrint("Total taxa entrega:", width - 13, true) +
                            " " + formatStringPrint(totalDelivery.ToString(), 12, false), FontStyle.Bold);
                        height += 5;

                        fontSize = 8;
                        width = Impressoras.widthTicket;
                        printDash(new string('.', width));
                        height += 5;
                    }

                    if (caixasMov.Any((i) => i.CaixaObj.VendasIfood))
                    {
                        // This total uses the same layout as the fee total above and also prints
                        // when it is zero.
                        var totalIfood = MovimentoBLL.getTotalVendasIfood(idesCaixaMov);
                        printCenter("IFOOD", fontBold);
                        height += 5;

                        printDefault(formatStringPrint("Total:", width - 13, true) +
                            " " + formatStringPrint(totalIfood.ToString(), 12, false), FontStyle.Bold);
                        height += 5;

                        fontSize = 8;
                        width = Impressoras.widthTicket;
                        printDash(new string('.', width));
                        height += 5;
                    }
                    #endregion

                    #region RESUMO DE CAIXA

                    // This section uses only the totals computed before printing and makes no
                    // further queries.
                    if (caixasMov.Any((i) => i.CaixaObj.Resumo_Caixa))
                    {
                        printCenter("RESUMO DE CAIXA", fontBold);
                        height += 5;

                        // Counts use the "n0" format, so they print with thousand separators and
                        // no decimals.
                        printDefault("Total notas canceladas:" + formatStringPrint(qtdeMovsCancelados.ToString("n0"), width - 24, false), FontStyle.Bold);
                        height += 5;

                        // When there are no cancellations, a literal "0,00" is printed instead of
                        // formatting the sum.
                        printDefault("Valor notas canceladas:" + formatStringPrint((qtdeMovsCancelados.isNotZero() ? valorTotalCancelados.ToString("n") : "0,00"), width - 24, false), FontStyle.Bold);
                        height += 5;

                        printDefault("Total itens cancelados:" + formatStringPrint(qtdeItensCancelados.ToString("n0"), width - 24, false), FontStyle.Bold);
                        height += 5;

                        printDefault("Valor itens cancelados:" + formatStringPrint((qtdeItensCancelados.Equals(0) ? "0,00" : valorItensCancelados.ToString("n")), width - 24, false), FontStyle.Bold);
                        height += 5;

                        printDefault("Total bruto:" + formatStringPrint(totalBruto.ToString("n"), width - 13, false), FontStyle.Bold);
                        height += 5;

                        printDefault("(VND + Troca + Desc + Promo + Comissão)", FontStyle.Bold);
                        height += 5;

                        printDefault("Total troca:" + formatStringPrint(totalDevolucao.ToString("n"), width - 13, false), FontStyle.Bold);
                        height += 5;

                        // Discount and promotion use "n2", which always gives two decimals, while
                        // most amounts use "n" with the culture's default number of decimals.
                        printDefault("Total desconto:" + formatStringPrint(totalDesconto.ToString("n2"), width - 16, false), FontStyle.Bold);
                        height += 5;

                        printDefault("Total promoção:" + formatStringPrint(totalPromocao.ToString("n2"), width - 16, false), FontStyle.Bold);
                        height += 5;

                        printDefault("Total desc+promo:" + formatStringPrint((totalDesconto + totalPromocao).ToString("n2"), width - 18, false), FontStyle.Bold);
                        height += 5;

                        printDefault("Total vendas:" + formatStringPrint(totalVendasLiquido.ToString("n"), width - 14, false), FontStyle.Bold);
                        height += 5;

                        printDefault("(VND + Comissão - Troca - Desc - Promo)", FontStyle.Bold);
                        height += 5;

                        printDefault("Total de comissões:" + formatStringPrint(totalComissao.ToString("n"), width - 20, false), FontStyle.Bold);
                        height += 5;

                        printDefault("Total liquido:" + formatStringPrint(totalLucro.ToString("n"), width - 15, false), FontStyle.Bold);
                        height += 5;

                        printDefault("(Total vendas - Comissão)", FontStyle.Bold);
                        height += 5;

                        // The number of people served and the per-person average appear only
                        // inside RESUMO DE CAIXA, and only when some register enables them.
                        if (caixasMov.Any((i) => i.CaixaObj.Informacao_Sobre_Pessoas))
                        {
                            printDefault("Total de pessoas atendidas:" + formatStringPrint(qtdPessoasAtendidas.ToString("n0"), width - 28, false), FontStyle.Bold);
                            height += 5;

                            // The average per person uses raw sale lines, without discount,
                            // promotion or returns, divided by the number of people served.
                            printDefault("Ticket médio por pessoas:" + formatStringPrint((qtdPessoasAtendidas.isNotZero() ? (caixasMov.SelectMany((i) => i.Movimentacao.Where((j) => j.isVenda())).Sum((i) => i.getTotalLinha) / qtdPessoasAtendidas).ToString("n") : "0,00"), width - 26, false), FontStyle.Bold);
                            height += 5;
                        }

                        // The sale count here is also the divisor for the average ticket below.
                        // Example: a net figure of 82.00 over 4 sales gives 20.50.
                        printDefault("Atendimentos:" + formatStringPrint(qtdVenda.ToString("n0"), width - 14, false), FontStyle.Bold);
                        height += 5;

                        // The overall average ticket divides the net figure (after commission) by
                        // the sale count, guarded against zero.
                        printDefault("Ticket médio:" + formatStringPrint((qtdVenda != 0 ? (totalLucro / qtdVenda).ToString("n") : "0,00"), width - 14, false), FontStyle.Bold);

                        printDash(new string('.', width));
                        height += 5;
                    }

                    #endregion

                    // An extra separator is printed unless some register has every listed section
                    // enabled.
                    if (!caixasMov.Any((i) =>
                        i.CaixaObj.Computado &&
                        i.CaixaObj.Fundo_Troco &&
                        i.CaixaObj.Resumo_Vendas &&
                        i.CaixaObj.Resumo_Vendedor &&
                        i.CaixaObj.Resumo_Modo_Consumo &&
                        i.CaixaObj.Resumo_Caixa &&
                        i.CaixaObj.Resumo_Movimento_Aberto &&
                        i.CaixaObj.Detalhamento_Cancelamento_Mov &&
                        i.CaixaObj.Detalhamento_Cancelamento_Item &&
                        i.CaixaObj.Resumo_Produtos_Vendidos))
                    {
                        printDash(new string('.', width));
                        height += 5;
                    }

                    // This closing rule always prints, so when the condition above holds the
                    // report ends with two rules in a row before the footer.
                    printDash(new string('.', width));
                    height += 10;
                    // The promotional footer closes every report.
                    printCenter(footerPromocional, fontPromocional);
                }
            };

            // The path stays empty for a direct print, and that empty string is what the caller
            // receives.
            string _filePath = string.Empty;
            if (byPassPrint | printMultiplosCaixas)
            {
                // In file and multi-register modes a second page handler is attached; it runs
                // after the report handler on every page.
                printDocument1.PrintPage += new PrintPageEventHandler(printDocument1_PrintPage);

                #region Erro ao localizar impressora Microsoft Print to PDF
                // Printing to a file needs the Windows PDF printer; without it the method throws
                // instead of printing to the default device.
                if (byPassPrint && !Tool.validImpressoraInstalled("Microsoft Print to PDF"))
                    throw new Util.Exceptions.ExceptionFP("Impressora não encontrada.");
                #endregion

                // Ticks in the file name keep each PDF unique in the working directory.
                _filePath = Path.Combine(Environment.CurrentDirectory, printDocument1.DocumentName + "Paginado" + DateTime.Now.Ticks.ToString() + ".pdf");

                if (byPassPrint)
                {
                    // Replacing PrinterSettings discards the printer name set earlier and sends
                    // output to the PDF file.
                    printDocument1.PrinterSettings = new PrinterSettings
                    {
                        PrinterName = "Microsoft Print to PDF",
                        PrintToFile = true,
                        PrintFileName = _filePath
                    };
                }
                // Print runs the page handlers before it returns, so the state reset below happens
                // only after every page has been drawn.
                printDocument1.Print();
            }
            else
                printDocument1.Print();

            // Static state is reset so the next print starts from the first pass and the first
            // line.
            Mode = MODO.IMPRESSAO;
            add = false;
            line = 0;

            // The path is returned in file mode and in multi-register mode, and an empty string
            // otherwise.
            return _filePath;
        }
    }
}
