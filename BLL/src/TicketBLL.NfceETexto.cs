/*
 * Lays out thermal-printer receipts with System.Drawing.Printing. printTermicaNfce draws the NFC-e
 * auxiliary document and can redirect it to a PDF file, and printRelatorioEntregasResumido prints
 * a delivery summary. All helpers share static state from the rest of TicketBLL: g is the Graphics
 * target, height is a vertical cursor that every helper advances, and width and fontSize set the
 * column count and default font size. heightDefault is the line step, and marginLeft and
 * marginWidth give the page margins. Each PrintPage handler must set g, the margins and height
 * before calling any helper. Many helpers either draw on g when Mode is IMPRESSAO or append a
 * Linha to listLinhas instead.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using Entity;
using Util.Exceptions;
using Util.Extensions;
using Zen.Barcode;

namespace BLL
{
    public partial class TicketBLL : PrintDocument
    {
        /// <summary>
        /// Builds one PrintDocument for the sale and prints it once per configured copy, drawing
        /// everything inside the PrintPage handler. It returns the PDF path when bypassPrint is
        /// true and an empty string otherwise. printChaveAcesso adds the access key as barcodes at
        /// the bottom.
        /// </summary>
        public static string printTermicaNfce(Movimento selObj, bool printChaveAcesso = false, bool bypassPrint = false)
        {
            PrintDocument docPrnt = new PrintDocument();
            string dir = string.Empty;
            // Resets the shared layout fields before printing. width 55 is the character column
            // count used for wrapping and for rule lines, and fontSize 6 is the default size used
            // by printDefault and printDash.
            height = 0;
            width = 55;
            fontSize = 6;

            // PaperSize units are hundredths of an inch, so the page is about 2.9 inches wide. The
            // very tall height lets the whole receipt fit on one page, which matches HasMorePages
            // being set to false.
            PaperSize psize = new PaperSize { Width = 290, Height = 90000 };
            docPrnt.DefaultPageSettings.PaperSize = psize;

            // In PDF mode the file name comes from selObj.Ide, for example Ide 42 gives
            // "nfce42.pdf" in the current directory. ExceptionFP is thrown before printing if that
            // printer is not installed.
            if (bypassPrint)
            {
                string nomeArquivoPdf = "nfce" + selObj.Ide.ToString();
                dir = Path.Combine(Environment.CurrentDirectory, nomeArquivoPdf + ".pdf");

                if (!Util.Tool.validImpressoraInstalled("Microsoft Print to PDF"))
                    throw new ExceptionFP("Impressora não encontrada.");

                docPrnt.PrinterSettings = new PrinterSettings()
                {
                    PrinterName = "Microsoft Print to PDF",
                    PrintToFile = true,
                    PrintFileName = dir
                };
            }
            else
                docPrnt.PrinterSettings.PrinterName = Entity.Impressoras.printNFCe;

            string fontName = "Corrier New";

            Font printFontDadosCancel = new Font("Courier New", 12);
            Font printFontTitulo1 = new Font("Courier New", 6);
            Font printFontTitulo2 = new Font("Arial", 9, FontStyle.Bold);
            Font printFontNormal = new Font("Courier New", 6, FontStyle.Bold);

            // Runs on each Print call. It rebinds g and the margins because the helpers read them
            // from static fields, and it restarts height at 10 so that every copy starts at the
            // top.
            docPrnt.PrintPage += delegate (object sender1, PrintPageEventArgs e)
            {
                string title = string.Empty;

                g = e.Graphics;
                marginWidth = e.MarginBounds.Width;
                marginLeft = e.MarginBounds.Left;
                height = 10;

                #region Logotipo
                printLogoDefault();
                #endregion

                int heightRodape = 40;

                // Height reserved above a 40-pixel footer. It uses the page bounds when
                // alturaPagina is zero in PDF mode and alturaPagina minus 40 otherwise.
                int print_Height = (alturaPagina.isZero() && bypassPrint ? e.PageBounds.Size.Height - heightRodape : alturaPagina - heightRodape);
                height += 10;

                #region Cabeçalho da Empresa

                printCenter("NFC-e", new Font(fontName, 10));
                height += 10;
                printDefault(selObj.Filial.Razao, FontStyle.Bold);
                printDefault("CNPJ: " + selObj.Filial.CNPJ + "   IE: " + selObj.Filial.Inscricao_Estadual, FontStyle.Bold);
                printDefault(selObj.Filial.Endereco + ", " + selObj.Filial.Num + " - " + selObj.Filial.Cidade + " - " + selObj.Filial.UF, FontStyle.Bold);
                printDefault("Doc. Auxiliar da Nota Fiscal de Consumidor Eletrônica", FontStyle.Bold);
                // The sequence height -= 9, printDash(..., false), height += 8 pulls the
                // underscore rule up under the previous text line. printDash adds 2 before and 2
                // after drawing, so the net advance is -9 + 2 + 2 + 8 = 3 pixels.
                height -= 9;
                printDash(new string('_', width), false);
                height += 8;
                #endregion

                #region Itens da Venda
                printDefault("Cod.          Descrição", FontStyle.Bold);
                printDefault("Qtd.Un.           V.Uni.        Desc.          V.Final", FontStyle.Bold);
                height -= 9;
                printDash(new string('_', width), false);
                height += 8;

                // Uses the grouped item list when the operation asks for grouped printing.
                // Otherwise only entry and exit items are printed.
                List<Movimento_Produto> itens =
                    (selObj.Operacao.Imprime_Agrupado ? selObj.ProdutosAgrupadosToPrint() : selObj.ProdutosOnlyEntradaSaida);

                foreach (var item in itens)
                {
                    // Each item takes two lines. The first has the code in 13 columns and the
                    // description in 40. The second has the quantity right-aligned in 7, the unit
                    // in 2, the unit price in 5 using the product's mask, the discount in 5 and
                    // the final value in 15. formatStringPrint cuts any value longer than its
                    // field to the field width.
                    printDefault(formatStringPrint(item.Produto.getCodigo_PadraoFilial, 13, true) + " " + formatStringPrint(item.Produto.getNomeNota, 40, true), FontStyle.Bold);
                    printDefault(formatStringPrint(item.getQtde_str, 7, false) +
                        formatStringPrint(item.Produto.Unidade.Unidade, 2, true) +
                        "          " +
                        formatStringPrint(item.getValor_UnitToNFCe.ToString(item.Produto.getMaskValor), 5, true) +
                        "       " +
                        formatStringPrint(item.getValorDescontoTotal.ToString("n"), 5, false) +
                        "   " +
                        formatStringPrint(item.Valor_Final.ToString("n"), 15, false), FontStyle.Bold);
                }

                height -= 9;
                printDash(new string('_', width), false);
                height += 8;

                // Counts items with Tipo "E" or "S" over all of selObj.Produtos, not over the
                // possibly grouped itens list. Each label plus its field width adds up to 54
                // columns: here 20 + 34, and 15 + 39 for the value lines below.
                printDefault("QTD. TOTAL DE ITENS " + formatStringPrint(selObj.Produtos.Where(i => i.Tipo.Equals('E'.ToString()) || i.Tipo.Equals('S'.ToString())).Count().ToString(), 34, false), FontStyle.Bold);
                printDefault("VALOR TOTAL R$ " + formatStringPrint(selObj.Total_Produtos.ToString("n"), 39, false), FontStyle.Bold);
                if (selObj.getTotalDescontoAndPromocao > 0)
                    printDefault("VALOR DESCONTO R$ " + formatStringPrint(selObj.getTotalDescontoAndPromocao.ToString("n"), 36, false), FontStyle.Bold);

                if (selObj.getValorFreteNfe.isGreaterThanZero())
                    printDefault("VALOR FRETE R$ " + formatStringPrint(selObj.getValorFreteNfe.ToString("n"), 39, false), FontStyle.Bold);

                printDefault("VALOR FINAL R$ " + formatStringPrint(selObj.Total_Final.ToString("n"), 39, false), FontStyle.Bold);

                printDefault("FORMA DE PAGAMENTO" + formatStringPrint("Valor pago R$", 36, false), FontStyle.Bold);

                // Each payment line is printed only when its amount is positive. The label length
                // plus the field width stays at 54, for example "Dinheiro" (8 characters) + 46.
                if (selObj.Recebido_Dinheiro > 0)
                    printDefault("Dinheiro" + formatStringPrint(selObj.Recebido_Dinheiro.ToString("n"), 46, false), FontStyle.Bold);

                if (selObj.Recebido_Cheques > 0)
                    printDefault("Cheque" + formatStringPrint(selObj.Recebido_Cheques.ToString("n"), 48, false), FontStyle.Bold);

                if (selObj.Recebido_Parcelamento > 0)
                    printDefault("Crédito Loja" + formatStringPrint(selObj.Recebido_Parcelamento.ToString("n"), 42, false), FontStyle.Bold);

                if (selObj.Recebido_CartaoCredito > 0)
                    printDefault("Cartão Crédito" + formatStringPrint(selObj.Recebido_CartaoCredito.ToString("n"), 40, false), FontStyle.Bold);

                if (selObj.Recebido_CartaoDebito > 0)
                    printDefault("Cartão Débito" + formatStringPrint(selObj.Recebido_CartaoDebito.ToString("n"), 41, false), FontStyle.Bold);

                if (selObj.Recebido_OutroPrintNFe > 0)
                    printDefault("Outros" + formatStringPrint(selObj.Recebido_OutroPrintNFe.ToString("n"), 48, false), FontStyle.Bold);

                if (selObj.Recebido_Troco > 0)
                    printDefault("Troco" + formatStringPrint(selObj.Recebido_Troco.ToString("n"), 49, false), FontStyle.Bold);

                // The tax line is always printed. When the value is zero or negative, a fixed zero
                // amount is printed instead.
                if (selObj.Valor_Aprox_Trib > 0)
                    printDefault("Trib Totais Incid. (Lei Fed. 12.741/2012): R$ " + formatStringPrint(selObj.Valor_Aprox_Trib.ToString("n"), 8, false), FontStyle.Bold);
                else
                    printDefault("Trib Totais Incid. (Lei Fed. 12.741/2012): R$     0,00", FontStyle.Bold);

                height -= 9;
                printDash(new string('_', width), false);
                height += 8;
                #endregion

                #region Observacoes
                // Observations print only when not empty. printDefault splits them on line breaks
                // and wraps each piece at width characters.
                if (selObj.Observacoes_Nota_Print.isNotEmpty())
                {
                    height += 10;
                    title = "OBSERVAÇÕES";
                    printCenter(title, printFontTitulo2);
                    height += 5;
                    printDefault(selObj.Observacoes_Nota_Print, FontStyle.Bold);
                    height -= 9;
                    printDash(new string('_', width), false);
                    height += 10;
                }
                #endregion

                #region Mensagem Fiscal
                printCenter("Consulte pela Chave de Acesso em: ", printFontNormal);
                // The consultation URL is looked up by the logged-in branch's UF and NFC-e
                // environment, not by selObj.Filial.
                printCenter(NFe_WebServicesBLL.get(Login.get.Filial.UF, Login.get.Filial.NFCe_Ambiente, NFe_WebService.Servico_ID.ConsultaChavNFe).URL, printFontNormal);
                printCenter(selObj.Dados_NFe.getChave_Acesso_Formatada, printFontNormal);

                // xMsg holds several messages separated by '|'. Each piece is centred on its own
                // line.
                if (selObj.Dados_NFe.xMsg.isNotEmpty())
                {
                    height += 10;
                    foreach (string param in selObj.Dados_NFe.xMsg.Split('|'))
                    {
                        printCenter(param, printFontNormal);
                    }
                }
                #endregion

                //QRCODE EM IMAGEM
                height += 15;

                // Renders the QR code through an XRBarCode placed in a throwaway report band so
                // that ToImage can produce a bitmap. It uses byte compaction, error-correction
                // level L and version 2. The image is square, with both sides set to the branch's
                // NFCe_Tam_QrCode.
                string url = BLL.NFe.XML.NfBLL.getURL_QRCode(selObj);

                DevExpress.XtraReports.UI.XtraReport rep1 = new DevExpress.XtraReports.UI.XtraReport();
                rep1.Bands.Add(new DevExpress.XtraReports.UI.DetailBand());

                DevExpress.XtraPrinting.BarCode.QRCodeGenerator qrCode = new DevExpress.XtraPrinting.BarCode.QRCodeGenerator();
                qrCode.CompactionMode = DevExpress.XtraPrinting.BarCode.QRCodeCompactionMode.Byte;
                qrCode.ErrorCorrectionLevel = DevExpress.XtraPrinting.BarCode.QRCodeErrorCorrectionLevel.L;
                qrCode.Version = DevExpress.XtraPrinting.BarCode.QRCodeVersion.Version2;

                DevExpress.XtraReports.UI.XRBarCode qrcodeIcon = new DevExpress.XtraReports.UI.XRBarCode();
                rep1.Bands[0].Controls.Add(qrcodeIcon);
                qrcodeIcon.Width = selObj.Filial.NFCe_Tam_QrCode;
                qrcodeIcon.Height = selObj.Filial.NFCe_Tam_QrCode;
                qrcodeIcon.AutoModule = true;
                qrcodeIcon.ShowText = false;
                qrcodeIcon.Symbology = qrCode;
                qrcodeIcon.Text = url;

                Image objectImage1 = qrcodeIcon.ToImage();
                int widthHeight = qrcodeIcon.Width;
                // The QR code is drawn at x 10 on the current line. The consumer and note details
                // below are written to its right by printOnRightSide, offset by widthHeight.
                // Because those calls advance height from the QR code's top, the two columns sit
                // side by side.
                e.Graphics.DrawImage(objectImage1, 10, height, qrcodeIcon.Width, qrcodeIcon.Height);
                #region Informacoes dos dados NFCe
                // Bottom edge of the QR code, used afterwards to continue below whichever column
                // ends lower.
                int calcAltQrCode = height + widthHeight;

                //IDENTIFICAÇÃO DO CONSUMIDOR
                if (selObj.nfeExigeDestinatario())
                {
                    // FisicaJuridica "F" gets the CPF label, and any other value gets CNPJ.
                    string tipoPessoaCNPJ = selObj.Cli_For.FisicaJuridica.Equals("F") ? "CPF:" : "CNPJ:";

                    printOnRightSide(selObj.Cli_For.Nome, printFontNormal, widthHeight);
                    printOnRightSide(tipoPessoaCNPJ + " " + selObj.Cli_For.CNPJ, printFontNormal, widthHeight);
                    if (selObj.nfeExigeEndereco())
                        printOnRightSide(selObj.Cli_For.Endereco + ", " + selObj.Cli_For.Numero + " - " + selObj.Cli_For.Bairro + " - " + selObj.Cli_For.Cidade + " - " + selObj.Cli_For.UF, printFontNormal, widthHeight);
                }
                else
                    printOnRightSide("Consumidor não identificado", printFontNormal, widthHeight);

                height += 5;

                if (selObj.Sequencia > 0) title = "Seq: " + selObj.Sequencia.ToString();
                else title = string.Empty;

                // With Sequencia 7 the line reads "Seq: 7 - " followed by the formatted
                // authorisation date and time. With Sequencia 0 or less, only the date and time
                // are printed.
                title = title + (selObj.Sequencia > 0 ? " - " : string.Empty) + selObj.Dados_NFe.getDataAutorizacaoForPrintNfce.ToString("dd/MM/yyyy HH:mm");
                printOnRightSide(title, printFontNormal, widthHeight);

                printOnRightSide("Número: " + selObj.Dados_NFe.Numero_Nota.ToString() + " Série: " + selObj.Dados_NFe.Serie.ToString(), printFontNormal, widthHeight);
                if (selObj.Dados_NFe.Protocolo_Autorizacao.isNotEmpty())
                    printOnRightSide("P.Aut.: " + selObj.Dados_NFe.Protocolo_Autorizacao, printFontNormal, widthHeight);
                #endregion

                // Resumes below the lower of the two columns, the right-side text or the QR code,
                // plus 10 pixels.
                height = (height > calcAltQrCode ? height : calcAltQrCode) + 10;

                #region Titulo da NFC-e
                // An empty authorisation protocol marks the note as issued in contingency.
                if (selObj.Dados_NFe.Protocolo_Autorizacao.isEmpty())
                    printCenter("EMITIDA EM CONTINGÊNCIA", printFontTitulo1);
                else
                    printCenter("EMISSÃO NORMAL", printFontTitulo1);
                #endregion

                #region Chave de Acesso Produzida em Código de barras
                // Runs only when printChaveAcesso is set and the key has at least 44 characters.
                // The first 22 characters and the remainder are drawn as two Code 128 barcodes,
                // each 30 high, centred in the margin bounds and placed 45 pixels apart. The
                // formatted key is printed beneath them.
                if (printChaveAcesso &&
                    selObj.Dados_NFe.Chave_Acesso.Length > 43)
                {
                    height += 10;
                    printDash(new string('=', width), false);
                    height += 20;

                    Code128BarcodeDraw barcode =
                        BarcodeDrawFactory.Code128WithChecksum;
                    Image objectImage =
                        barcode.Draw(selObj.Dados_NFe.Chave_Acesso.Substring(0, 22), 30);
                    e.Graphics.DrawImage(objectImage,
                        (e.MarginBounds.Left + (e.MarginBounds.Width / 2) - (objectImage.Width / 2)),
                        height, objectImage.Width, objectImage.Height);

                    height += 45;

                    objectImage =
                        barcode.Draw(selObj.Dados_NFe.Chave_Acesso.Substring(22), 30);
                    e.Graphics.DrawImage(objectImage,
                        (e.MarginBounds.Left + (e.MarginBounds.Width / 2) - (objectImage.Width / 2)),
                        height, objectImage.Width, objectImage.Height);

                    height += 45;
                    printCenter(selObj.Dados_NFe.getChave_Acesso_Formatada, printFontTitulo1);
                }
                #endregion

                // The whole receipt is one page.
                e.HasMorePages = false;
            };

            // A missing PDV gives 1 copy. The loop below also treats zero or negative counts as 1,
            // so at least one copy is always printed.
            int QtdCopias = Login.get.PDV?.QtdCopiasImpressaoNFCe ?? 1;

            for (int i = 0; i < (QtdCopias.isLessThanEqualToZero() ? 1 : QtdCopias); i++)
                docPrnt.Print();

            // Holds the PDF path only in bypass mode and is otherwise empty.
            return dir;
        }

        /// <summary>
        /// Writes value in slices at x = widthLeftItem + 20, moving 10 pixels down per slice. Slice
        /// length is 55 minus one fifth of that x. For example, a QR width of 100 gives x 120 and
        /// 55 - 24 = 31 characters per line, so a 70-character name prints as 31, 31 and 8
        /// characters.
        /// </summary>
        private static void printOnRightSide(string value, Font printFont, int widthLeftItem)
        {
            int alignWidth = widthLeftItem + 20;
            for (int subStringWidth = (55 - (alignWidth / 5)), j = 0; j <= value.Length; j += subStringWidth)
            {
                string substri;
                if (value.Length < subStringWidth)
                    substri = value;
                else if (j + subStringWidth < value.Length)
                    substri = value.Substring(j, subStringWidth);
                else if (j + subStringWidth >= value.Length)
                    substri = value.Substring(j, (value.Length - j));
                else
                    substri = value;

                g.DrawString(substri, printFont, Brushes.Black, alignWidth, height);
                height += 10;
            }
        }

        /// <summary>
        /// Moves down by heightDefault, or by only 2 pixels when topMargin is false. It then draws
        /// value at recuoEsquerda in bold Courier New at fontSize, or records it as a text Linha
        /// outside IMPRESSAO mode. It always moves another 2 pixels afterwards.
        /// </summary>
        private static void printDash(string value, bool topMargin = true)
        {
            if (topMargin)
                height += heightDefault;
            else
                height += 2;
            Font printFont = new Font("Courier New", fontSize, FontStyle.Bold);
            if (Mode.Equals(MODO.IMPRESSAO))
                g.DrawString(value, printFont, Brushes.Black, recuoEsquerda, height);
            else
                listLinhas.Add(
                    new Linha
                    {
                        Conteudo = value,
                        Tipo = Linha.TIPO.TEXTO
                    }
                );

            height += 2;
        }

        /// <summary>
        /// Prints a rule whose filler characters span the gap between the two words, with each
        /// word's length capped at max. Below it, word1 is left-aligned in max columns and word2 is
        /// right-aligned in the remaining width - max columns. For example, with width 48 and
        /// widthTicket 48, max is 15. The words "Total" and "10,00" then give 5 spaces, 38 filler
        /// characters and 5 spaces.
        /// </summary>
        private static void printWordDashWord(string word1Value, char dashValue, string word2Value, bool topMargin = true)
        {
            if (topMargin)
                height += heightDefault;
            else
                height += 2;

            int max = (Entity.Impressoras.widthTicket / 2) - 9;

            printDash(new string(' ', (word1Value.Length > max ? max : word1Value.Length)) +
                new string(dashValue, width - ((word1Value.Length > max ? max : word1Value.Length) + (word2Value.Length > max ? max : word2Value.Length))) +
                new string(' ', (word2Value.Length > max ? max : word2Value.Length)), true);

            printDefault(formatStringPrint(word1Value, (max), true) +
                formatStringPrint(word2Value, (width - (max)), false), FontStyle.Bold);
            height += 2;
        }

        /// <summary>
        /// This overload always draws, whatever the Mode. It moves down fontSize + 2 before drawing
        /// and fontSize / 4 after, using integer division, so size 6 adds 8 and then 1.
        /// </summary>
        private static void printDash(string value, int fontSize)
        {
            height += fontSize + 2;
            Font printFont = new Font("Courier New", fontSize, FontStyle.Bold);
            g.DrawString(value, printFont, Brushes.Black, recuoEsquerda, height);
            height += (fontSize / 4);
        }

        private static void printDefault(string value, LayoutImpressaoField field, float recuo = 1)
        {
            // The font comes from the layout field's family description, size and style.
            printDefault(value, new Font(((LayoutImpressaoField.FONT_FAMILY)field.FontFamily).toStringDescription(), field.FontSize, (FontStyle)field.FontStyle), recuo);
        }

        private static void printDefault(string value, FontStyle fontStyle = FontStyle.Bold, float recuo = 1)
        {
            printDefault(value, new Font("Courier New", fontSize, fontStyle), recuo);
        }

        /// <summary>
        /// Unless Mode is ENUMERATOR, heightDefault is re-measured from this font. The line step
        /// used later by printCenter and printDash therefore follows the last font printed here.
        /// </summary>
        private static void printDefault(string value, Font printFont, float recuo = 1)
        {
            if (!Mode.Equals(MODO.ENUMERATOR))
                heightDefault = (int)Math.Ceiling(g.MeasureString("###", printFont).Height);

            // Splits on CR LF, CR or LF so that embedded line breaks start new lines. Each piece
            // is then cut into chunks of width characters, so with width 55 a 120-character line
            // prints as 55, 55 and 10.
            List<string> values = value.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None).ToList();
            foreach (var val in values)
            {
                // The val.isEmpty() condition lets an empty piece run the body once. It emits a
                // blank line and then breaks, so blank lines keep their vertical spacing.
                for (int i = width, j = 0; j < val.Length || val.isEmpty(); j += i)
                {
                    string substri = string.Empty;
                    if (val.Length < i)
                        substri = val;
                    else if (j + i <= val.Length)
                        substri = val.Substring(j, i);
                    else if (j + i >= val.Length)
                        substri = val.Substring(j, (val.Length - j));
                    else
                        substri = val;

                    if (Mode.Equals(MODO.IMPRESSAO))
                        g.DrawString(substri, printFont, Brushes.Black, recuoEsquerda, height);
                    else
                        listLinhas.Add(
                            new Linha
                            {
                                Conteudo = substri,
                                Tipo = Linha.TIPO.TEXTO,
                                Font = printFont
                            }
                        );

                    height += heightDefault;

                    if (val.isEmpty())
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Always draws, whatever the Mode. It moves down heightDefault before each slice of max
        /// characters and uses regular Courier New at fontSize.
        /// </summary>
        private static void printDefault(string value, int fontSize, int max)
        {
            for (int j = 0; j <= value.Length; j += max)
            {
                height += heightDefault;
                Font printFont = new Font("Courier New", fontSize, FontStyle.Regular);
                string substri = string.Empty;
                if (value.Length < max)
                    substri = value;
                else if (j + max <= value.Length)
                    substri = value.Substring(j, max);
                else if (j + max > value.Length)
                    substri = value.Substring(j, (value.Length - j));
                else
                    substri = value;

                g.DrawString(substri, printFont, Brushes.Black, recuoEsquerda, height);

            }
        }

        private static void printDefault(string value, int fontSize)
        {
            // The line step here is fontSize + 2 instead of heightDefault. Slices are width
            // characters long, and drawing always happens, whatever the Mode.
            for (int i = width, j = 0; j <= value.Length; j += i)
            {
                height += fontSize + 2;
                Font printFont = new Font("Courier New", fontSize, FontStyle.Regular);
                string substri = string.Empty;
                if (value.Length < i)
                    substri = value;
                else if (j + i <= value.Length)
                    substri = value.Substring(j, i);
                else if (j + i > value.Length)
                    substri = value.Substring(j, (value.Length - j));
                else
                    substri = value;

                g.DrawString(substri, printFont, Brushes.Black, recuoEsquerda, height);
            }
        }

        /// <summary>
        /// Returns exactly max characters. Longer text is cut, and shorter text is padded on the
        /// right for left alignment or on the left otherwise. A negative max becomes 1. For
        /// example, "12,50" with max 8 and right alignment gives "   12,50". printRight (padding
        /// printed on the right) is the cash report's name for left alignment.
        /// </summary>
        private static string formatStringPrint(string value, int max, bool alignLeft = false, bool printRight = false)
        {
            if (max < 0)
                max = 1;
            if (value.Length > max)
                return value.Substring(0, max);
            else
            {
                if (alignLeft || printRight)
                    return value.PadRight(max);
                else
                    return value.PadLeft(max);
            }
        }

        private static void printCenter(string value, Font font)
        {
            // Moves down before drawing. The StringFormat centres the text both ways on the point
            // (marginLeft + marginWidth / 2, height), so the text straddles the cursor line
            // instead of hanging below it.
            height += heightDefault;

            using (StringFormat sf = new StringFormat())
            {
                sf.LineAlignment = StringAlignment.Center;
                sf.Alignment = StringAlignment.Center;
                if (Mode.Equals(MODO.IMPRESSAO))
                    g.DrawString(value, font, Brushes.Black, (marginLeft + (marginWidth / 2)), height, sf);
                else
                    listLinhas.Add(
                        new Linha
                        {
                            Conteudo = value,
                            Tipo = Linha.TIPO.TEXTO,
                            Alinhamento = LayoutImpressaoField.ALINHAMENTO.CENTRALIZADO,
                            Font = font
                        }
                    );
            }
        }

        private static void printCenter(string value, int fontSize)
        {
            // Same as the Font overload, but builds a regular Courier New font of the given size.
            height += heightDefault;

            Font printFont = new Font("Courier New", fontSize, FontStyle.Regular);

            using (StringFormat sf = new StringFormat())
            {
                sf.LineAlignment = StringAlignment.Center;
                sf.Alignment = StringAlignment.Center;
                if (Mode.Equals(MODO.IMPRESSAO))
                    g.DrawString(value, printFont, Brushes.Black, (marginLeft + (marginWidth / 2)), height, sf);
                else
                    listLinhas.Add(
                        new Linha
                        {
                            Conteudo = value,
                            Tipo = Linha.TIPO.TEXTO,
                            Alinhamento = LayoutImpressaoField.ALINHAMENTO.CENTRALIZADO,
                            Font = printFont
                        }
                    );
            }
        }

        public static void printImgRodape()
        {
            // The footer image is loaded once into layout.FotoRodape when it is empty, and later
            // calls reuse it. Images 1 pixel tall or less are skipped.
            if (layout.FotoRodape.Length == 0)
                layout.FotoRodape = LayoutImpressaoBLL.getImgRodape(layout.Ide);

            Image objImgPrint = layout.FotoRodape.toImage();
            if (objImgPrint != null &&
                objImgPrint.Size.Height > 1)
            {
                if (Mode.Equals(MODO.ENUMERATOR))
                {
                    listLinhas.Add(
                        new Linha
                        {
                            Tipo = Linha.TIPO.IMAGEM_RODAPE
                        }
                    );
                }
                else
                {
                    objImgPrint = new Bitmap(objImgPrint); //maneira de contornar o problema de uma print preview

                    int widthHeight = 5;

                    // Drawn at x 5 and 15 pixels below the cursor. The cursor then advances by the
                    // image height only.
                    g.DrawImage(objImgPrint,
                        widthHeight,
                        height + 15);

                    height += objImgPrint.Height;
                }
            }
        }

        public static void printImgCabecalho()
        {
            // The header image is loaded lazily the same way as the footer image.
            if (layout.FotoCabecalho.Length.isZero())
                layout.FotoCabecalho = LayoutImpressaoBLL.getImgCabecalho(layout.Ide);

            Image objImgPrint = layout.FotoCabecalho.toImage();
            if (objImgPrint != null &&
                objImgPrint.Size.Height > 1)
            {
                if (Mode.Equals(MODO.ENUMERATOR))
                {
                    listLinhas.Add(
                        new Linha
                        {
                            Tipo = Linha.TIPO.IMAGEM_CABECALHO
                        }
                    );
                }
                else
                {
                    objImgPrint = new Bitmap(objImgPrint); //maneira de contornar o problema de uma print preview

                    // Resets the cursor to heightDefault, which discards anything positioned
                    // earlier. This call is therefore meant to come first on a page.
                    height = heightDefault;

                    g.DrawImage(objImgPrint,
                        recuoEsquerda,
                        height);

                    height += objImgPrint.Height + 15;
                }
            }
        }

        /// <summary>
        /// Draws the branch logo, or the built-in logo when the branch has none. Nothing is drawn
        /// when printLogoMelleTia is false or when the branch logo is 1 pixel tall or less.
        /// </summary>
        public static void printLogoDefault(bool printLogoMelleTia = true)
        {
            //Imagem da loja
            Image logoFilial = FilialBLL.getLogoForTicket(Entity.Login.get.Filial.Codigo);

            //Logotipo padrão do sistema
            if ((logoFilial == null) &
                printLogoMelleTia)
            {
                // With no branch logo, the built-in resource image is drawn centred, followed by a
                // centred caption. Together these advance the cursor by heightDefault + 5, the
                // image height + 25, another heightDefault inside printCenter, and 20.
                if (Mode.Equals(MODO.ENUMERATOR))
                {
                    listLinhas.Add(
                        new Linha
                        {
                            Tipo = Linha.TIPO.IMAGEM_LOGOTIPO
                        }
                    );
                }
                else
                {
                    Font fontNormal =
                        new Font("Courier New", 12, FontStyle.Bold);

                    logoFilial = Properties.Resource1.logo_vr;

                    height += heightDefault + 5;

                    g.DrawImage(logoFilial,
                        (marginLeft + ((marginWidth / 2) - (logoFilial.Width / 2))),
                        height);

                    height += logoFilial.Height + 25;

                    string str = "lumen software";
                    printCenter(str, fontNormal);
                    height += 20;
                }
            }
            else if ((logoFilial != null &&
                logoFilial.Size.Height > 1) &
                printLogoMelleTia)
            {
                if (Mode.Equals(MODO.ENUMERATOR))
                {
                    listLinhas.Add(
                        new Linha
                        {
                            Tipo = Linha.TIPO.IMAGEM_LOGOTIPO
                        }
                    );
                }
                else
                {
                    // A branch logo is scaled to 80×80 and centred. Leaving 85 pixels below its
                    // top gives a 5-pixel gap.
                    logoFilial = new Bitmap(logoFilial, new Size(80, 80));

                    height += heightDefault;

                    g.DrawImage(logoFilial,
                        (marginLeft + ((marginWidth / 2) - (logoFilial.Width / 2))),
                        height);

                    height += 85;
                }
            }
        }

        #region Relatorios

        /// <summary>
        /// Prints a delivery summary on the ticket printer and throws ExceptionFP when none is
        /// configured. Column width comes from widthTicket. Labels get width - 9 columns and values
        /// get the last 9, so a width of 48 splits into 39 and 9.
        /// </summary>
        public static void printRelatorioEntregasResumido(List<Entity.Reports.Rel_Entregas_Resumido> lo,
            DateTime dtIni, DateTime dtFin)
        {
            PrintDocument docPrnt = new PrintDocument();

            string ImpressoraTicket = Entity.Impressoras.printTicket;

            if (string.IsNullOrEmpty(ImpressoraTicket))
                throw new ExceptionFP("Não existe impressora configurada para impressão de Ticket");

            docPrnt.PrinterSettings.PrinterName = ImpressoraTicket;

            Font fontTitulo = new Font("Courier New", 8, FontStyle.Bold);

            docPrnt.PrintPage += delegate (object sender1, PrintPageEventArgs e)
            {
                g = e.Graphics;
                marginWidth = e.MarginBounds.Width;
                marginLeft = e.MarginBounds.Left;

                height = 10;

                width = Entity.Impressoras.widthTicket;
                int posicao = width - 9;

                printLogoDefault();

                printDefault(Entity.Login.get.Filial.Razao, FontStyle.Bold);
                printDefault(Entity.Login.get.Filial.Fantasia, FontStyle.Bold);

                printDash(new string(' ', width));

                printCenter("Relatório de Entregas - Resumido", fontTitulo);

                printDash(new string(' ', width));

                printDefault("Período:  " + dtIni.ToString("dd/MM/yyyy - HH:mm:ss"), FontStyle.Bold);
                printDefault("    até   " + dtFin.ToString("dd/MM/yyyy - HH:mm:ss"), FontStyle.Bold);
                printDefault("Emissão:  " + DateTime.Now.ToString("dd/MM/yyyy - HH:mm"), FontStyle.Bold);

                printDash(new string('.', width));

                // The extra heightDefault added before the header row is taken back after it. The
                // row gets a gap above it while the following rule keeps its usual spacing.
                height += heightDefault;
                printDefault(
                    formatStringPrint("Entregador", posicao, true) +
                    formatStringPrint("Valor", width - posicao, false), FontStyle.Bold);
                height -= heightDefault;

                printDash(new string('.', width));


                foreach (Entity.Reports.Rel_Entregas_Resumido rel in lo)
                {
                    printDefault(formatStringPrint(rel.Entregador.Apelido, posicao, true) +
                        formatStringPrint(rel.Valor.ToString("n"), width - posicao, false), FontStyle.Bold);
                }

                printDash(new string('.', width));

                height += heightDefault;
                // Totals sum QtdeEntrega and Valor over every row, and an empty list prints 0 for
                // both.
                printDefault(formatStringPrint("Qtde de entregas", posicao, true) +
                    formatStringPrint(lo.Sum(i => i.QtdeEntrega).ToString(), width - posicao, false), FontStyle.Bold);

                printDefault(formatStringPrint("Valor total", posicao, true) +
                    formatStringPrint(lo.Sum(i => i.Valor).ToString("n"), width - posicao, false), FontStyle.Bold);

                e.HasMorePages = false;
            };

            // Prints a single copy, unlike the NFC-e, which repeats per configured copy count.
            docPrnt.Print();
        }

        #endregion
    }
}
