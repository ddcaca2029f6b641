/*
 * Renders receipt-style reports on ticket printers using System.Drawing printing. The reports are:
 * cancelled items of a cash session, the desefetivação of a movement, products sold in a period,
 * TEF receipt copies and a summary of issued NFe/NFCe. Each public method builds a PrintDocument,
 * sets it to a printer name read from Entity.Impressoras, attaches an anonymous PrintPage handler
 * and then calls Print. Every handler first loads the shared static drawing state (g, marginWidth,
 * marginLeft, height, width) from the page's event arguments, then calls the shared print helpers,
 * changing height between calls to widen or tighten vertical spacing. printDocument1_PrintPage
 * works apart from these, paging through listLinhas and keeping its position in static fields
 * between pages.
 */
using Entity;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using Util.Exceptions;
using Util.Extensions;
using Entity.Parameters.Reports.Comercial;

namespace BLL
{
    public partial class TicketBLL : PrintDocument
    {
        #region Variáveis de Controle
        /// <summary>
        /// Draws listLinhas one row per element in Courier New, starting at the top margin and
        /// continuing across pages. The row step is the font height plus 4: with a 10-unit font
        /// height, top margin 100 and bottom margin 1000, rows start at 100, 114, … and a page
        /// holds 64 rows, since a 65th would end at 1010. When a row would cross the bottom margin
        /// it sets HasMorePages and add and returns without advancing line, so the next call reuses
        /// the same enumerator and draws that row first.
        /// </summary>
        private static void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            Font f = new Font("Courier New", fontSize, FontStyle.Regular);
            float HeightFont = f.GetHeight(e.Graphics) + 4; //espaçamento
            float YPos = e.MarginBounds.Top;
            // Only a fresh print (add false) takes a new enumerator; continued pages reuse the one
            // left by the previous call.
            if (!add) enuLinhas = listLinhas.GetEnumerator();

            // A new enumerator has no current element yet, so it is reset and moved onto the first
            // line before anything is drawn.
            if (enuLinhas.Current == null)
            {
                enuLinhas.Reset();
                enuLinhas.MoveNext();
            }
            // line is a static field, so the loop resumes at the first row not drawn on the
            // previous page.
            for (; line < listLinhas.Count(); line++)
            {
                if (YPos + HeightFont > e.MarginBounds.Bottom)
                {
                    e.HasMorePages = true;
                    YPos = 100;
                    add = true;
                    return;
                }
                // The enumerator and line both advance once per drawn row, keeping Current on the
                // element numbered line.
                e.Graphics.DrawString(enuLinhas.Current.Conteudo, f, System.Drawing.Brushes.Black,
                    new System.Drawing.PointF(e.MarginBounds.Left, YPos));
                enuLinhas.MoveNext();
                YPos += HeightFont;
            }
            // Only reaching the end of the list ends the job.
            e.HasMorePages = false;
        }
        #endregion

        #region Termica
        /// <summary>
        /// Prints the cancelled-items report of one cash session. The header shows branch,
        /// register, session and opening data, plus closing data when the session is closed. Each
        /// cancelled item takes three lines, followed by totals of count, quantity and value. Data
        /// is loaded once before printing, and the handler only reads it.
        /// </summary>
        public static void printTermica_ItensCancelados(Entity.Financeiro_Caixa_Mov caixaMov)
        {
          string printerName = Entity.Impressoras.printTicket;
          List<MovimentoWrapper> listMovFinan = Financeiro_CaixaBLL.old_getByNotasCanceladas(caixaMov.Ide);
          List<Entity.Movimento_ProdutoWrapper> itensCancelados = Financeiro_CaixaBLL.old_getItemCancelado(caixaMov.Ide);
                       
          decimal valorItensCancelados = 0.00M;
          decimal quantItensCancelados = 0.00M;
          int totItensCancelados = itensCancelados.Count();
          // Sums run only when there are items; otherwise the totals below print the literal
          // "0,00".
          if(totItensCancelados!=0)
          {
            valorItensCancelados = itensCancelados.Sum(i => i.Movimento_Produto.Valor_Final);
            quantItensCancelados = itensCancelados.Sum(i => i.Movimento_Produto.Qtde);
          }          
          decimal descontoMov = MovimentoBLL.old_getDescontoByCaixaMov(caixaMov.Ide);
          PrintDocument document = new PrintDocument();
          // PaperSize is in hundredths of an inch, making the page 2.9 in wide and 900 in tall, so
          // the report fits on one page and the handler never sets HasMorePages.
          PaperSize paperSize = new PaperSize { Width = 290, Height = 90000 };
          document.DefaultPageSettings.PaperSize = paperSize;
          document.PrinterSettings.PrinterName = printerName;
          document.PrintPage += delegate(object sender1, PrintPageEventArgs e)
          {
            g = e.Graphics;
            marginWidth = e.MarginBounds.Width;
            marginLeft = e.MarginBounds.Left;
            height = 5;
            width = Entity.Impressoras.widthTicket;

            Font fonteMenor = new Font("Courier New", fontSize, FontStyle.Regular);
            Font fonteBold = new Font("Courier New", fontSize, FontStyle.Bold);

            printLogoDefault(true);
            height = height + 10;
            printCenter("*** RELATÓRIO ITENS CANCELADOS ***", fonteBold);
            height = height + 5;
            printDefault("Filial:     " + caixaMov.FilialObj.Codigo.ToString() + " - " + caixaMov.FilialObj.Nome, FontStyle.Bold);
            printDefault("Caixa:      " + caixaMov.CaixaObj.Codigo.ToString() + " - " + caixaMov.CaixaObj.Nome, FontStyle.Bold);
            printDefault("Mov:        " + caixaMov.Mov_Caixa.ToString(), FontStyle.Bold);
            printDefault("Abertura:   " + caixaMov.Abertura.ToString("dd/MM/yyyy HH:mm:ss"), FontStyle.Bold);
            printDefault("Operador:   " + caixaMov.Abertura_UsuarioObj.Codigo.ToString() + " - " + caixaMov.Abertura_UsuarioObj.Apelido, FontStyle.Bold);
            if (caixaMov.isFechado())
            {
              printDefault("Fechamento: " + caixaMov.Fechamento.ToString("dd/MM/yyyy HH:mm:ss"), FontStyle.Bold);
              printDefault("Operador:   " + caixaMov.Fechamento_UsuarioObj.Codigo.ToString() + " - " + caixaMov.Fechamento_UsuarioObj.Apelido, FontStyle.Bold);
            }

            height = height + 15;
            printDash("".PadLeft(width, '.'), true);
            height = height + 5;
            printDefault(formatStringPrint("CÓDIGO", 13, true) + formatStringPrint("DESCRICAO", 10, true), FontStyle.Bold);
            // Column widths add up to width - 1. With a ticket width of 48, SEQ takes 18
            // characters, then 6 for quantity, 9 for unit price and 14 for final price. Item rows
            // below use the same widths so values line up under these headings.
            printDefault(formatStringPrint("SEQ", width - 30, true) + formatStringPrint("QTDE", 6, false) + formatStringPrint("P.UNIT", 9, false) + formatStringPrint("P.FINAL", 14, false), FontStyle.Bold);
            printDefault(formatStringPrint("USUARIO", 10, true) + formatStringPrint("MOTIVO", 12, true), FontStyle.Bold);
            // Pulling height back before the rule keeps it close to the header text; the same step
            // precedes each item's separator.
            height = height - 5;
            printDash("".PadLeft(width, '.'), true);

            foreach (var item in itensCancelados)
            {
              height = height - 5;
              printDash("".PadLeft(width, '.'), true);
              printDefault(formatStringPrint(item.Produto.getCodigo_PadraoFilial, 13, true) + item.Produto.getNome, FontStyle.Bold);
              // Quantity and unit price use the product's own format masks, while the final price
              // uses the "n" numeric format.
              printDefault(formatStringPrint(item.Movimento.Sequencia.ToString(), width - 30, true) + formatStringPrint(item.Movimento_Produto.Qtde.ToString(item.Produto.getMaskQtde), 6, false) + formatStringPrint(item.Movimento_Produto.Valor_Unit.ToString(item.Produto.getMaskValor), 9, false) + formatStringPrint(item.Movimento_Produto.Valor_Final.ToString("n"), 14, false), FontStyle.Bold);
              printDefault(formatStringPrint(item.Funcionario_Cancelado.Apelido, 10, true) + item.Movimento_Produto.Cancelado_Comentario, FontStyle.Bold);
            }
            printDash("".PadLeft(width, '.'), true);
            height = height + 5;

            height = height + 5;
            // The 23-character label plus a field of width - 24 fills the same width - 1
            // characters as the item rows.
            printDefault("Total itens cancelados:" + formatStringPrint(totItensCancelados.ToString("n0"), width - 24, false), FontStyle.Bold);
            height = height + 5;
            printDefault("Quant itens cancelados:" + formatStringPrint(totItensCancelados!=0 ? quantItensCancelados.ToString("n") : "0,00", width - 24, false), FontStyle.Bold);
            height = height + 5;
            printDefault("Valor itens cancelados:" + formatStringPrint(totItensCancelados != 0 ? valorItensCancelados.ToString("n") : "0,00", width - 24, false), FontStyle.Bold);
            height = height + 5;

            printDash("".PadLeft(width, '.'), true);
            height = height + 10;
            printCenter(footerPromocional, fontPromocional);
          };

          document.Print();
        }
        /// <summary>
        /// Prints the desefetivação receipt of one movement: branch, register, sequence, both
        /// dates, the employee who undid it and the final total. The payment summary and the
        /// promotional footer follow.
        /// </summary>
        public static void printTermica_Desefetivacao(Entity.Movimento selMov)
        {
          string printerName = Entity.Impressoras.printTicket; 
          PrintDocument document = new PrintDocument();
          PaperSize paperSize = new PaperSize { Width = 290, Height = 90000 };
          document.DefaultPageSettings.PaperSize = paperSize;
          document.PrinterSettings.PrinterName = printerName;
          document.PrintPage += delegate(object sender1, PrintPageEventArgs e)
          {
            g = e.Graphics;
            marginWidth = e.MarginBounds.Width;
            marginLeft = e.MarginBounds.Left;
            height = 5;
            width = Entity.Impressoras.widthTicket;

            Font fonteMenor = new Font("Courier New", fontSize, FontStyle.Regular);
            Font fonteBold = new Font("Courier New", fontSize, FontStyle.Bold);

            printLogoDefault(true);
            height = height + 10;
            printCenter("*** DESEFETIVAÇÂO ***", fonteBold);
            height = height + 5;
            printDefault("Filial:       " + selMov.Filial.Codigo.ToString() + " - " + selMov.Filial.Nome, FontStyle.Bold);
            printDefault("Caixa:        " + selMov.Caixa.Codigo.ToString() + " - " + selMov.Caixa.Nome, FontStyle.Bold);
            printDefault("Seq:          " + selMov.Sequencia.ToString(), FontStyle.Bold);
            printDefault("Efetivado:    " + selMov.Efetivado_Data.ToString("dd/MM/yyyy HH:mm:ss"), FontStyle.Bold);
            printDefault("Desefetivado: " + selMov.Desefetivado_Data.ToString("dd/MM/yyyy HH:mm:ss"), FontStyle.Bold);
            printDefault("Desefet. por: " + selMov.Funcionario_Desefetivacao.Nome, FontStyle.Bold);
            printDefault("Total:        " + selMov.Total_Final.ToString(), FontStyle.Bold);

            height = height + 5;
            // The payment summary is drawn with a new, default-constructed LayoutImpressaoField.
            printResumoPagamento(new LayoutImpressaoField() , selMov);
            height = height + 5;

            printDash("".PadLeft(width, '.'), true);
            height = height + 10;
            printCenter(footerPromocional, fontPromocional);
          };

          document.Print();
        }
        /// <summary>
        /// Prints the products-sold report for the branch and period in parameter. Each entry of
        /// Vendas is listed with code, name, quantity and total, followed by the summed quantity
        /// and value. Underscore rules frame the header and the list, and dotted rules separate
        /// items.
        /// </summary>
        public static void printTermica_ProdutosVendidos(RelVendaParameter parameter, List<Entity.Reports.RelVendas> Vendas)
        {
          string printerName = Entity.Impressoras.printTicket;
          PrintDocument document = new PrintDocument();
          PaperSize paperSize = new PaperSize { Width = 290, Height = 90000 };
          document.DefaultPageSettings.PaperSize = paperSize;
          document.PrinterSettings.PrinterName = printerName;
          document.PrintPage += delegate(object sender1, PrintPageEventArgs e)
          {
            g = e.Graphics;
            marginWidth = e.MarginBounds.Width;
            marginLeft = e.MarginBounds.Left;
            height = 5;
            width = Entity.Impressoras.widthTicket;

            Font fonteMenor = new Font("Courier New", fontSize, FontStyle.Regular);
            Font fonteBold = new Font("Courier New", fontSize, FontStyle.Bold);

            printLogoDefault(true);
            height = height + 10;
            printCenter("*** RELATÓRIO PRODUTOS VENDIDOS ***", fonteBold);
            height = height + 5;
            printDefault("Filial:     " + parameter.ReportBase.Filial.Codigo.ToString() + " - " + parameter.ReportBase.Filial.Nome, FontStyle.Bold);
            printDefault("Período inicio:" + parameter.ReportBase.DateRange.StartDate.ToString("dd/MM/yyyy HH:mm:ss"), FontStyle.Bold);
            printDefault("        fim:   " + parameter.ReportBase.DateRange.EndDate.ToString("dd/MM/yyyy HH:mm:ss"), FontStyle.Bold);
            // The operator line appears only when an operator code is set.
            if (parameter.OperadorCaixa.Codigo.isNotZero()) printDefault("Operador:   " + parameter.OperadorCaixa.Codigo.ToString() + " - " + parameter.OperadorCaixa.Apelido, FontStyle.Bold);

            height = height + 5;
            printDash("".PadLeft(width, '_'), true);
            height = height + 5;
            printDefault(formatStringPrint("CÓDIGO", 13, true) + formatStringPrint("DESCRICAO", 10, true), FontStyle.Bold);
            // A blank field of width - 21 pushes QTDE (6) and P.FINAL (14) to the right, totalling
            // width - 1 characters.
            printDefault(formatStringPrint(" ", width-21, true) + formatStringPrint("QTDE", 6, false) + formatStringPrint("P.FINAL", 14, false), FontStyle.Bold);
            height = height - 5;
            printDash("".PadLeft(width, '_'), true);

            foreach (var o in Vendas)
            {
              height = height + 2;
              printDefault(formatStringPrint(o.Produto.getCodigo_PadraoFilial, 13, true) + o.Produto.getNome, FontStyle.Bold);
              printDefault(formatStringPrint("", width-21, true) + formatStringPrint(o.Qtde.ToString(o.Produto.getMaskQtde), 6, false) + formatStringPrint(o.Total.ToString("n"), 14, false), FontStyle.Bold);
              // The dotted separator is skipped after the last entry because the closing
              // underscore rule follows it.
              if (o != Vendas.Last())
              {
                height = height - 2;
                printDash("".PadLeft(width, '.'), true);
              }
            }
            printDash("".PadLeft(width, '_'), true);
            height = height + 5;

            height = height + 5;
            // Quantities are summed and shown with "n0", so a fractional total is displayed with
            // no decimals; an empty Vendas prints 0.
            printDefault("Total itens:" + formatStringPrint(Vendas.Sum(i => i.Qtde).ToString("n0"), width - 13, false), FontStyle.Bold);
            height = height + 5;
            printDefault("Valor itens:" + formatStringPrint(Vendas.Sum(i => i.Total).ToString("n"), width - 13, false), FontStyle.Bold);
            height = height + 5;

            printDash("".PadLeft(width, '_'), true);
            height = height + 10;
            printCenter(footerPromocional, fontPromocional);
          };

          document.Print();
        }
        /// <summary>
        /// Prints a TEF receipt on the NFCe printer, one bold line per entry of comprovante,
        /// repeating the whole print vias times. Any failure, including the missing-printer check,
        /// is rethrown as an ExceptionFP with a generic printer message and the original kept as
        /// inner exception.
        /// </summary>
        public static void printTermica_ComprovanteTEF(List<string> comprovante, int vias = 1)
        {
          try
          {
            // fontSize is a shared static field, so this smaller size stays in effect for later
            // reports drawn by this class.
            fontSize = 6;

            PrintDocument d = new PrintDocument();
            string impressora = Entity.Impressoras.printNFCe;

            // The printer name is checked before any settings are applied, so nothing is queued
            // without one.
            if (impressora.isEmpty()) throw new ExceptionFP("Não existe impressora configurada para impressão de Ticket");

            d.PrinterSettings.PrinterName = impressora;

            d.PrintPage += delegate(object sender1, PrintPageEventArgs e)
            {
              g = e.Graphics;
              marginWidth = e.MarginBounds.Width;
              marginLeft = e.MarginBounds.Left;
              height = 5;
              // The receipt width is fixed at 40 characters instead of the configured ticket
              // width.
              width = 40;

              foreach (string linha in comprovante)
              {
                printDefault(linha, FontStyle.Bold);
              }
            };

            // Each pass calls Print again, sending a separate job per copy; vias of 0 or less
            // prints nothing.
            for (int i = 1; i <= vias; i++)
              d.Print();
          }
          catch (Exception ex)
          {
            throw new ExceptionFP("Erro ao imprimir este ticket. Verifique a impressora.", ex);
          }
        }

        /// <summary>
        /// Prints a summary of the NFe/NFCe movements in lo for the period from dtInicial to
        /// dtFinal. The header comes from the logged-in branch's company data. Each movement gets
        /// one row with number, status, issue date and total, and the sum of all totals closes the
        /// list. A missing ticket printer raises ExceptionFP before anything is queued.
        /// </summary>
        public static void printRelResumoNota(List<Movimento> lo, DateTime dtInicial, DateTime dtFinal)
        {
          try
          {
            Font fontBold = new Font("Courier New", 8, FontStyle.Bold);
            Font fontNormal = new Font("Courier New", 8, FontStyle.Regular);

            System.Drawing.Printing.PrintDocument PrintDocument1 = new System.Drawing.Printing.PrintDocument();
            string printerName = Entity.Impressoras.printTicket;

            if (string.IsNullOrEmpty(printerName)) throw new Util.Exceptions.ExceptionFP("Não existe impressora de ticket configurada");

            PrintDocument1.PrinterSettings.PrinterName = printerName;

            PrintDocument1.PrintPage += delegate (object sender1, PrintPageEventArgs e)
            {
              g = e.Graphics;
              marginWidth = e.MarginBounds.Width;
              marginLeft = e.MarginBounds.Left;
              // This report starts its cursor at 10, lower than the 5 used by the other reports.
              height = 10;
              width = Entity.Impressoras.widthTicket;

              //Desenha os dados do cabeçalho
              printLogoDefault(true);
              printDefault(Entity.Login.get.Filial.Razao, FontStyle.Bold);
              printDefault(Entity.Login.get.Filial.Endereco + "," + Entity.Login.get.Filial.Num + " " + Entity.Login.get.Filial.Comp, FontStyle.Bold);
              printDefault(Entity.Login.get.Filial.Bairro + "-" + Entity.Login.get.Filial.Cidade + "/" + Entity.Login.get.Filial.UF, FontStyle.Bold);
              printDefault("\n", FontStyle.Bold);
              printDefault("\n", FontStyle.Bold);
              printCenter("NFe/ NFCe Emitidas - Resumido", fontBold);
              printDefault("\n", FontStyle.Bold);
              printCenter("Período de " + dtInicial.ToString("dd/MM/yy") + " a " + dtFinal.ToString("dd/MM/yy"), fontNormal);

              printDefault("\n", FontStyle.Bold);
              printDefault(formatStringPrint("NFCe", 9, true) + "Status      Data      Total(R$)", FontStyle.Bold);
              height = height - 5;

              printDash("".PadLeft(width, '.'), true);

              lo.ForEach(i =>
              {
                // Rows use an overload taking size 6 and widthToFontSize6, and their fields add up
                // to 53 characters (11 + 1 + 16 + 8 + 17).
                printDefault(formatStringPrint(i.Dados_NFe.Numero_Nota.ToString(), 11, true) + " " + formatStringPrint(i.Dados_NFe.getNFe_Situacao, 16, true) + formatStringPrint(i.Dados_NFe.Data_Emissao.ToString("dd/MM/yy"), 8, true) + formatStringPrint(i.Total_Final.ToString("n2"), 17, false), 6, widthToFontSize6);
              });

              printDash("".PadLeft(width, '.'), true);
              printDefault("\n", FontStyle.Bold);
              // vlIFOOD holds the sum of Total_Final over every movement in lo, formatted with two
              // decimals; an empty list gives zero.
              string vlIFOOD = lo.Sum(i => i.Total_Final).ToString("n2");

              // The label field (17) and value field (23) make a 40-character total line.
              printDefault(formatStringPrint("Total das NFCe's:", 17, true) + formatStringPrint(vlIFOOD, 23, false), FontStyle.Bold);

              printDefault("\n", FontStyle.Bold);
              printDefault("\n", FontStyle.Bold);

              printDash("".PadLeft(width, '.'), true);
              height = height + 10;
              printCenter(footerPromocional, fontPromocional);
            };

            PrintDocument1.Print();
          }
          catch
          {
            throw;
          }
        }
        #endregion
    }
}
