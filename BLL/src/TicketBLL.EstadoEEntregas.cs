/*
 * Prints two narrow tickets: a delivery report and a message for a kitchen or area printer. Each
 * public method builds a PrintDocument with a 290 by 90000 paper size and selects a printer. It
 * attaches a PrintPage handler that resets the class's static layout fields and then writes lines
 * through the shared print helpers; Print() then raises that handler. The report lists delivery
 * charges grouped by deliverer, with per-deliverer and grand totals. The message is word-wrapped
 * under the branch header. Because the layout state is static, each handler resets it before
 * drawing, and prints running at the same time would share it.
 */
using Entity;
using Entity.Reports;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    public partial class TicketBLL : PrintDocument
    {
        /// <summary>
        /// Static layout state used by the print helpers; it keeps its values between prints, which
        /// is why every PrintPage handler below reassigns height, width and the margins first.
        /// </summary>
        private static int height = 0;
        private static int width = 0;
        private static int heightDefault = 10;
        private static int marginLeft = 0;
        private static int marginWidth = 0;
        private static int fontSize = 8;
        private static int widthToFontSize6 = 54;
        private static string footerPromocional = "VR SYSTEM - https://melletia.info";
        private static Font fontPromocional = new Font("Courier New", 8f, FontStyle.Regular);
        private static List<Movimento_Produto> insumosRestantes = new List<Movimento_Produto>();
        private static float recuoEsquerda = 1f;
        private static int line = 0;
        private static bool add = false;
        private static List<Linha> listLinhas = new List<Linha>();
        private static int tipoTicket = 0;
        private static int alturaPagina = 0;
        private static int larguraPagina = 0;
        private static int recuoDireita = 0;
        private static MODO Mode = MODO.IMPRESSAO;

        private enum MODO {
            IMPRESSAO,
            ENUMERATOR,
        }
        private static int currentLine = 0;
        private static string texto = string.Empty;

        /// <summary>
        /// The running totals assume rows for the same deliverer are contiguous in lo. If they are
        /// not, that deliverer's header is printed again, and each subtotal still sums all of their
        /// rows across the whole list.
        /// </summary>
        public static void printRelatorioEntregasDetalhado(List<Rel_Entregas_Detalhado> lo, DateTime dtIni, DateTime dtFin)
        {
            PrintDocument print = new PrintDocument();


            string impressora = Impressoras.printTicket;
            if (string.IsNullOrEmpty(impressora))
                throw new ExceptionFP("Não existe impressora configurada para impressão de Ticket");

            // PaperSize is measured in hundredths of an inch, so this is 2.9 inches wide and 900
            // inches tall, enough for the whole report on one page.
            PaperSize customSize = new PaperSize
            {
                Width = 290,
                Height = 90000
            };
            print.DefaultPageSettings.PaperSize = customSize;
            print.PrinterSettings.PrinterName = impressora;
            Font fontTitulo = new Font("Courier New", fontSize, FontStyle.Bold);

            // Runs once per page during Print(); height restarts at heightDefault so a repeated
            // print does not continue below the previous one.
            print.PrintPage += delegate (object sender1, PrintPageEventArgs e)
            {
                g = e.Graphics;
                marginWidth = e.MarginBounds.Width;
                marginLeft = e.MarginBounds.Left;
                height = heightDefault;
                width = Impressoras.widthTicket;
                // Splits the total line into a label column and a 9-character value column; with
                // width 40 the label gets 31 characters and the value 9.
                int tamanhoUltimaColuna = width - 9;

                printLogoDefault();
                printDefault(Login.get.Filial.Razao, FontStyle.Bold);
                printDefault(Login.get.Filial.Fantasia, FontStyle.Bold);
                printDash(new string(' ', width), true);
                printCenter("Relatório de Entregas - Detalhado", fontTitulo);
                printDash(new string(' ', width), true);
                printDefault("Período:  " + dtIni.ToString("dd/MM/yyyy - HH:mm:ss") + " a " + dtFin.ToString("dd/MM/yyyy - HH:mm:ss"), FontStyle.Bold);
                printDefault("Emissão:  " + DateTime.Now.ToString("dd/MM/yyyy - HH:mm:ss"), FontStyle.Bold);
                printDash(new string('*', width), true);
                bool cabecalhoEntregador = false;
                // With an empty list only the headers and a grand total are printed, since Sum
                // over no rows gives zero.
                if (lo.Any())
                {
                    Funcionario entregadorAtual = lo[0].Entregador;
                    foreach (var item in lo)
                    {
                        // A change of deliverer code closes the previous group: its subtotal is
                        // printed and entregadorAtual moves to the new deliverer before the new
                        // header.
                        if (item.Entregador.Codigo != entregadorAtual.Codigo)
                        {
                            imprimirTotal(lo, item, ref entregadorAtual);
                            cabecalhoEntregador = false;
                        }
                        if (!cabecalhoEntregador)
                        {
                            printDefault("Entregador: " + item.Entregador.Apelido + " ", FontStyle.Bold);
                            printDash(new string(' ', width), true);
                            cabecalhoEntregador = true;
                        }

                        printDefault("Data: " + item.Delivery.Data.ToString("dd/MM/yyyy") + " ", FontStyle.Bold);
                        printDefault($"Sequência: {item.Movimento.Sequencia} ", FontStyle.Bold);
                        printDefault("Cliente: " + item.Cliente.Nome + " ", FontStyle.Bold);
                        printDefault("Bairro: " + item.Cliente.Bairro + " ", FontStyle.Bold);
                        printDefault($"Valor: R${item.Movimento.Valor_Frete:n2} ", FontStyle.Bold);
                        printDash(new string(' ', width), true);

                        // The last row closes the final group, because no later change of code
                        // would trigger the subtotal.
                        if (item.Equals(lo.Last()))
                            imprimirTotal(lo, item, ref entregadorAtual);
                    }
                }

                printDefault(formatStringPrint("Total geral", tamanhoUltimaColuna, true) +
                             formatStringPrint((lo.Sum(i => i.Movimento.Valor_Frete)).ToString("n"), width - tamanhoUltimaColuna),
                             FontStyle.Bold);

                // Everything is drawn on the single tall page, so no further PrintPage call is
                // requested.
                e.HasMorePages = false;
            };
            print.Print();
        }

        /// <summary>
        /// Sums the freight of every row whose deliverer code matches entregadorAtual. It then sets
        /// entregadorAtual, through ref, to the deliverer of item. When called on a change of
        /// deliverer, this advances to the new one; when called on the last row, it stays the same.
        /// </summary>
        private static void imprimirTotal(List<Rel_Entregas_Detalhado> lo, Rel_Entregas_Detalhado item, ref Funcionario entregadorAtual)
        {
            // The code is copied to a local so the lambda compares against the value before
            // entregadorAtual is reassigned below.
            int cod = entregadorAtual.Codigo;
            decimal total = lo.Where(i => i.Entregador.Codigo.Equals(cod)).Sum(i => i.Movimento.Valor_Frete);
            printDefault($"Valor Total: R${total:n2} ", FontStyle.Bold);
            entregadorAtual = item.Entregador;
            printDash(new string('*', width), true);
        }

        /// <summary>
        /// Shows a maximized preview at 100% zoom with the multi-page view buttons removed from the
        /// dialog's toolbar, which this code expects at Controls[1].
        /// </summary>
        private static void openPrintPreview(PrintDocument document)
        {
            PrintPreviewDialog printPreviewDialog = new PrintPreviewDialog();
            printPreviewDialog.BringToFront();
            printPreviewDialog.WindowState = FormWindowState.Maximized;
            printPreviewDialog.MinimumSize = new System.Drawing.Size(1200, 800);
            printPreviewDialog.Icon = Properties.Resource1.MibeVio;
            (printPreviewDialog.Controls[1] as ToolStrip).Items.RemoveByKey("separatorToolStripSeparator");
            (printPreviewDialog.Controls[1] as ToolStrip).Items.RemoveByKey("onepageToolStripButton");
            (printPreviewDialog.Controls[1] as ToolStrip).Items.RemoveByKey("twopagesToolStripButton");
            (printPreviewDialog.Controls[1] as ToolStrip).Items.RemoveByKey("threepagesToolStripButton");
            (printPreviewDialog.Controls[1] as ToolStrip).Items.RemoveByKey("fourpagesToolStripButton");
            (printPreviewDialog.Controls[1] as ToolStrip).Items.RemoveByKey("sixpagesToolStripButton");
            (printPreviewDialog.Controls[1] as ToolStrip).Items.RemoveByKey("separatorToolStripSeparator1");

            printPreviewDialog.PrintPreviewControl.Zoom = 1;

            // Documents at least 750 wide are widened to 840 before being shown.
            if (document.DefaultPageSettings.PaperSize.Width >= 750)
            {
                document.DefaultPageSettings.PaperSize.Width = 840;
            }
            printPreviewDialog.Document = document;
            printPreviewDialog.ShowDialog();
        }

        /// <summary>
        /// Unlike the report, the printer name comes from the caller and is not checked for
        /// emptiness here. With the default area the banner names the printer. With numeroMesa 0
        /// the table line is skipped.
        /// </summary>
        public static void enviarPrintCozinha(string mensagem, string impressora, int numeroMesa = 0, string area = "")
        {
            Font fontBold = new Font("Courier New", fontSize, FontStyle.Bold);
            Font fontTitulo = new Font("Courier New", fontSize + 10, FontStyle.Bold);
            PrintDocument print = new PrintDocument();

            PaperSize customSize = new PaperSize
            {
                Width = 290,
                Height = 90000
            };
            print.DefaultPageSettings.PaperSize = customSize;
            print.PrinterSettings.PrinterName = impressora;

            print.PrintPage += delegate (object sender1, PrintPageEventArgs e)
            {
                g = e.Graphics;
                marginWidth = e.MarginBounds.Width;
                marginLeft = e.MarginBounds.Left;
                height = heightDefault;
                width = Impressoras.widthTicket;

                printLogoDefault();
                printDefault(Login.get.Filial.Razao, FontStyle.Bold);
                printDefault(Login.get.Filial.Endereco + "," + Login.get.Filial.Num + " - " + Login.get.Filial.Comp, FontStyle.Bold);
                printDefault(Login.get.Filial.Bairro + " - " + Login.get.Filial.Cidade + " - " + Login.get.Filial.UF, FontStyle.Bold);
                printDefault("\n", FontStyle.Bold);
                if (area.isNotEmpty())
                    printCenter("*** MENSAGEM PARA " + area.ToUpper() + " ***", fontBold);
                else
                    printCenter("*** MENSAGEM PARA " + impressora.ToUpper() + " ***", fontBold);


                printDash(new string('.', width), true);
                printDefault("\n", FontStyle.Bold);
                printDefault("Data: " + DateTime.Now.toStringDateTimeOrEmpty(), FontStyle.Bold);
                printDefault("De: " + Login.get.User.Nome, FontStyle.Bold);
                if (numeroMesa.isNotZero())
                    printDefault($"Mesa: {numeroMesa.ToString()}", FontStyle.Bold);

                printDash(new string('.', width), true);
                printDefault("\n", FontStyle.Bold);
                // This local texto hides the static field of the same name, so the wrapped message
                // is built only here.
                string texto = string.Empty;
                string[] letras = mensagem.Split(' ');
                // linhaTamanhoMaximo is the room left on the current line; texto is empty here, so
                // it starts at width.
                int linhaTamanhoMaximo = width - texto.Length;

                // Each word is appended after a space while it fits the remaining room. With width
                // 40, "Pedido" leaves 34 and texto becomes " Pedido". A word longer than the
                // remaining room starts a new line and resets the room to the full width, without
                // subtracting that word.
                foreach (string palavra in letras)
                {
                    palavra.TrimStart();
                    // When the text after the last '\n' already exceeds width, the room is forced
                    // to zero so the next plain word starts a new line.
                    if (texto.Length - texto.LastIndexOf('\n') - 1 > width)
                        linhaTamanhoMaximo = 0;

                    // Words carrying their own line break are appended without a separating space,
                    // and the room becomes width minus 4.
                    if (palavra.Contains("\n") || palavra.Contains("\r"))
                    {
                        texto += palavra;
                        linhaTamanhoMaximo = width - 4;
                    }
                    else if (linhaTamanhoMaximo < palavra.Length)
                    {
                        texto = texto + Environment.NewLine + palavra;
                        linhaTamanhoMaximo = width;
                    }
                    else
                    {
                        texto = texto + " " + palavra;
                        linhaTamanhoMaximo -= palavra.Length;
                    }
                }
                // The whole wrapped message, with its embedded line breaks, is handed to
                // printDefault as one string.
                printDefault(texto, FontStyle.Bold);
            };
            print.Print();
        }
    }
}
