/*
 * Renders barcodes, QR codes, logos, NFC-e key and status lines, installment slips and balance
 * lines onto thermal tickets, and drives whole sales and receivables tickets either as one tall
 * page or as paginated pages. The print methods share static state of the partial class: the
 * Graphics g, the running vertical position height, the margins and the Mode switch. In
 * MODO.ENUMERATOR several of them only append a Linha to listLinhas. The paginated entry points
 * first run the layout in that mode, then switch to MODO.IMPRESSAO and replay the list page by
 * page through enuLinhas, calling the same methods again to draw. The continuous entry points skip
 * the list and draw everything in one PrintPage call.
 */
using Entity;
using Util;
using Util.Extensions;
using Util.Exceptions;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Drawing;
using Zen.Barcode;
using System.Linq;
using BLL.NFe;
using BLL.NFe.XML;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraReports.UI;
using System.IO;
using System.Windows.Media.Imaging;

namespace BLL
{
    public partial class TicketBLL : PrintDocument
    {
        /// <summary>
        /// Draws the access key, or the cancellation key when isCancelamento is set, as two stacked
        /// Code128 barcodes of height 30. The key is split into its first 22 characters and the
        /// rest, so each barcode stays narrow enough for the paper. Nothing is drawn and height is
        /// unchanged when there is no Graphics or the key is empty.
        /// </summary>
        public static void printBarCodeCfe(Movimento mov, bool isCancelamento = false)
        {

            string chave = isCancelamento ? mov.Dados_NFe.ChaveAcessoCancelamento : mov.Dados_NFe.Chave_Acesso;
            if (g != null && chave.isNotEmpty())
            {
                BarcodeDraw barcode = BarcodeDrawFactory.Code128WithChecksum;
                System.Drawing.Image img = barcode.Draw(chave.Substring(0, 22), 30);
                // Horizontal centring used throughout this file: marginLeft + marginWidth/2 -
                // imageWidth/2 in integer arithmetic. For example, a left margin of 10, a margin
                // width of 270 and an image 200 wide give 10 + 135 - 100 = 45.
                g.DrawImage(img, (marginLeft + ((marginWidth / 2) - (img.Width / 2))), height);
                height += 40;
                BarcodeDraw barcode_ = BarcodeDrawFactory.Code128WithChecksum;
                System.Drawing.Image img_ = barcode_.Draw(chave.Substring(22), 30);
                g.DrawImage(img_, (marginLeft + ((marginWidth / 2) - (img_.Width / 2))), height);

                // The first barcode advanced height by 40 and this one by 55, so the next content
                // starts below both barcodes with a small gap.
                height += 55;
            }

        }

        private static void printUrlConsultaNfce(Movimento selObj)
        {
            Font printFontNormal = new Font("Courier New", 6, FontStyle.Bold);
            // Prints the QR-code consultation URL held by the web-service table for the logged-in
            // branch's state and NFC-e environment, centred in a small bold font.
            printCenter(NFe_WebServicesBLL.get(Login.get.Filial.UF, Login.get.Filial.NFCe_Ambiente, NFe_WebService.Servico_ID.QrCode).URL, printFontNormal);
        }
        /// <summary>
        /// Prints the formatted key on two centred lines: 29 characters from the start, then 24
        /// characters from index 30, so the character at index 29 goes on neither line. Both parts
        /// must be non-empty or nothing is printed and height is unchanged.
        /// </summary>
        private static void printChaveAcessoFormatada(Movimento selObj, bool isCancelamento = false)
        {
            Font printFontNormal = new Font("Courier New", 6, FontStyle.Bold);

            string chave1 = isCancelamento ? selObj.Dados_NFe.getChave_Acesso_CancelamentoFormatada.formatMaxLenght(0, 29) : selObj.Dados_NFe.getChave_Acesso_Formatada.Substring(0, 29);
            string chave2 = isCancelamento ? selObj.Dados_NFe.getChave_Acesso_CancelamentoFormatada.formatMaxLenght(30, 24) : selObj.Dados_NFe.getChave_Acesso_Formatada.Substring(30, 24);

            if (chave1.isNotEmpty() && chave2.isNotEmpty())
            {
                printCenter(chave1, printFontNormal);
                printCenter(chave2, printFontNormal);
                height += 10;
            }
        }

        /// <summary>
        /// Applies only to NFC-e model documents that have an Ide. A missing authorization protocol
        /// is taken to mean the note was issued in contingency; otherwise the normal-issue label is
        /// printed.
        /// </summary>
        private static void printTipoEmissaoNfce(Movimento selObj)
        {
            Font printFontNormal = new Font("Courier New", 6);
            if (selObj.Dados_NFe.Modelo.Equals(Movimento_NFe.MODELO.NFCe.toInt()) && selObj.Dados_NFe.Ide.isNotEmpty())
            {
                if (selObj.Dados_NFe.Protocolo_Autorizacao.isEmpty())
                    printCenter("EMITIDA EM CONTINGÊNCIA", printFontNormal);
                else
                    printCenter("EMISSÃO NORMAL", printFontNormal);
            }
        }

        /// <summary>
        /// In enumerator mode only the URL is recorded as a QrCode line. When the page is later
        /// replayed in print mode this method runs again and draws it.
        /// </summary>
        private static void printQrCode(string url)
        {
            if (Mode.Equals(MODO.ENUMERATOR))
            {
                listLinhas.Add(new Linha() { Conteudo = url, Tipo = Linha.TIPO.QrCode });
                return;
            }

            if (g != null && url.isNotEmpty())
            {
                // A throwaway report with a single detail band hosts the XRBarCode control, and
                // the control's rendered image is then drawn onto the ticket's Graphics.
                XtraReport report = new XtraReport();
                report.Bands.Add(new DevExpress.XtraReports.UI.DetailBand());

                // The QR symbology uses byte compaction, error-correction level M and version 2.
                QRCodeGenerator qrCodeGen = new QRCodeGenerator
                {
                    CompactionMode = QRCodeCompactionMode.Byte,
                    ErrorCorrectionLevel = QRCodeErrorCorrectionLevel.M,
                    Version = QRCodeVersion.Version2
                };
                // The branch setting is used as both width and height, so the QR image is square.
                // height moves past it plus a 10-unit gap.
                int tamQrCode = Login.get.Filial.NFCe_Tam_QrCode;//tamanho do imagem do qrcode

                var xrbarcode = new DevExpress.XtraReports.UI.XRBarCode();
                report.Bands[0].Controls.Add(xrbarcode);

                xrbarcode.Width = tamQrCode;
                xrbarcode.Height = tamQrCode;
                xrbarcode.AutoModule = true;
                xrbarcode.ShowText = false;
                xrbarcode.Symbology = qrCodeGen;
                xrbarcode.Text = url;

                Image image = xrbarcode.ToImage();

                g.DrawImage(image, (marginLeft + ((marginWidth / 2) - (image.Width / 2))), height);
                height += tamQrCode + 10;
            }
        }

        /// <summary>
        /// Draws the NFC-e QR code at the left edge, x = 10, and prints the customer and note
        /// details in the column to its right. Both start at the same top height, so the text runs
        /// beside the code rather than below it.
        /// </summary>
        private static void printQrCodeNfceMaisInfos(Movimento selObj)
        {
            if (Mode.Equals(MODO.ENUMERATOR))
            {
                listLinhas.Add(new Linha() { Tipo = Linha.TIPO.QrCodeNfceMaisInfos });
                return;
            }

            if (g != null)
            {
                Font printFontNormal = new Font("Courier New", 6, FontStyle.Bold);
                string info = string.Empty;
                // The QR content is built from the movement by NfBLL.getURL_QRCode, unlike
                // printQrCode, which receives a ready URL.
                string url = NfBLL.getURL_QRCode(selObj);
                XtraReport report = new XtraReport();
                report.Bands.Add(new DevExpress.XtraReports.UI.DetailBand());

                QRCodeGenerator qrCodeGen = new QRCodeGenerator
                {
                    CompactionMode = QRCodeCompactionMode.Byte,
                    ErrorCorrectionLevel = QRCodeErrorCorrectionLevel.M,
                    Version = QRCodeVersion.Version2
                };
                int tamQrCode = Login.get.Filial.NFCe_Tam_QrCode;//tamanho do imagem do qrcode

                var xrbarcode = new DevExpress.XtraReports.UI.XRBarCode();
                report.Bands[0].Controls.Add(xrbarcode);

                xrbarcode.Width = tamQrCode;
                xrbarcode.Height = tamQrCode;
                xrbarcode.AutoModule = true;
                xrbarcode.ShowText = false;
                xrbarcode.Symbology = qrCodeGen;
                xrbarcode.Text = url;


                Image image = xrbarcode.ToImage();
                int barWidth = xrbarcode.Width;

                g.DrawImage(image, 10, height);

                // Bottom edge of the QR image, taking the square size from the control width. For
                // example, a top of 300 and a size of 120 give 420.
                int heightMaximo = height + barWidth;
                if (selObj.nfeExigeDestinatario())
                {
                    // The label depends on FisicaJuridica ("F" gives "CPF:", any other value
                    // "CNPJ:"). The number printed after it comes from the CNPJ field in both
                    // cases.
                    string letraCPForCNPJ = (selObj.Cli_For.FisicaJuridica.Equals("F") ? "CPF:" : "CNPJ:");
                    printOnRightSide(selObj.Cli_For.Nome, printFontNormal, barWidth);
                    printOnRightSide(letraCPForCNPJ + " " + selObj.Cli_For.CNPJ, printFontNormal, barWidth);
                    // The address line is added only when the note requires one, and only inside
                    // the identified-customer branch.
                    if (selObj.nfeExigeEndereco())
                        printOnRightSide(selObj.Cli_For.Endereco + ", " + selObj.Cli_For.Numero + " - " + selObj.Cli_For.Bairro + " - " + selObj.Cli_For.Cidade + " - " + selObj.Cli_For.UF, printFontNormal, barWidth);
                }
                else
                    printOnRightSide("Consumidor não identificado", printFontNormal, barWidth);

                height += 5;
                // The info line reads "Seq: n - dd/MM/yyyy HH:mm" when there is a positive
                // sequence, otherwise just the authorization date and time.
                if(selObj.Sequencia.isGreaterThanZero())
                    info = "Seq: " + selObj.Sequencia.ToString();
                info += (selObj.Sequencia.isGreaterThanZero() ? " - " : string.Empty) + selObj.Dados_NFe.getDataAutorizacaoForPrintNfce.ToString("dd/MM/yyyy HH:mm");
                printOnRightSide(info, printFontNormal, barWidth);
                printOnRightSide("Número: " + selObj.Dados_NFe.Numero_Nota.ToString() + " Série: " + selObj.Dados_NFe.Serie.ToString(), printFontNormal, barWidth);
                if (selObj.Dados_NFe.Protocolo_Autorizacao.isNotEmpty())
                    printOnRightSide("P.Aut.: " + selObj.Dados_NFe.Protocolo_Autorizacao, printFontNormal, barWidth);

                // Continuing the example, if the text column ended at 380 height becomes 420 and
                // then 430 after the gap. If the text ended at 450 it stays 450 before the gap.
                height = height > heightMaximo ? height : heightMaximo;//utilizar a maior altura como altura final do imprimir da QrCode + infos do Cliente e Nota Fiscal
                height += 10;
            }
        }

        /// <summary>
        /// Prints the payment-book section only when part of the sale was paid in installments and
        /// at least one active financial entry has installment type "T" or "C". Inside, only
        /// entries of Tipo "P" whose installment type is not "B" get a slip, listed from the latest
        /// due date to the earliest.
        /// </summary>
        private static void printParcelasCodebar(LayoutImpressaoField field, Movimento selObj)
        {
            if (selObj.Recebido_Parcelamento > 0 && selObj.FinanceiroOnlyAtivos.Any(i => i.Tipo_Parcelamento.Equals("T") || i.Tipo_Parcelamento.Equals("C")))
            {
                Font printFontNormal = new Font("Courier New", 6);
                printDash(new string('.', width), true);
                string info = "*** DETALHAMENTO CARNÊ ***";
                printCenter(info, printFontNormal);
                // The customer code is printed once as a barcode, with its text, to head the
                // section.
                printCodeBar(selObj.Cli_For.Codigo.ToString());
                printDash(new string('=', width), true);
                foreach (var parcela in selObj.FinanceiroOnlyAtivos.OrderByDescending(x => x.Vencimento))
                {
                    if (parcela.Tipo.Equals("P") && (!parcela.Tipo_Parcelamento.Equals("B")))
                    {
                        // Loads the account record for this movement, line and installment type.
                        // Its compressed identifier, full Ide and installment description feed the
                        // slip.
                        Financeiro_Conta finConta = Financeiro_ContaBLL.get(selObj.Ide, parcela.Linha, parcela.Tipo_Parcelamento);

                        string compress = finConta.getIdeCompress;
                        // Compressed identifiers of two characters or fewer get no barcode. Only
                        // the text lines below are printed for them.
                        if (compress.Length > 2)
                        {
                            // Long compressed IDs are split into two barcodes so each fits the
                            // paper width; with 15 characters, 7.5 is cut to 7 (Decimal.ToInt32
                            // truncates), giving 7 and 8 characters.
                            int valPercent = Decimal.ToInt32(((decimal)compress.Length / 2));
                            // The barcodes are drawn without their text, because printCodeBar then
                            // adds no height after the image. The caller has to step past each one
                            // itself.
                            printCodeBar(compress.Substring(0, valPercent), false);
                            height += 65;
                            printCodeBar(compress.Substring(valPercent), false);
                        }
                        height += 65;//refrente ao height definido no método printCodeBar
                        // The compressed identifier and the full Ide are printed as readable text
                        // under the barcodes.
                        printCenter(finConta.getIdeCompress.ToString(), printFontNormal);
                        printCenter(finConta.Ide.ToString(), printFontNormal);

                        // Example slip line: "PARC: 2/3 - VENC: <short date> - VALOR: 150.00",
                        // with the date and number in the current culture's format.
                        string txtparcela = "PARC: " + finConta.Parcela_Descricao
                            + " - VENC: " + parcela.Vencimento.ToShortDateString()
                            + " - VALOR: " + parcela.Valor.ToString("n");
                        printCenter(txtparcela, printFontNormal);

                        printDash(new string('=', width), true);
                    }
                }
            }
        }

        /// <summary>
        /// The barcode is printed only for a positive sequence and shows getSeqOrIde with its text.
        /// The Ide line below is printed in every case.
        /// </summary>
        private static void printSequenciaCodebar(LayoutImpressaoField field, Movimento selObj)
        {
            Font printFontNormal = new Font("Courier New", 6);

            if (selObj.Sequencia > 0)
                printCodeBar(selObj.getSeqOrIde.ToString(), true);
            printCenter(selObj.Ide.ToString(), printFontNormal);
        }

        /// <summary>
        /// Prints nothing when Id is zero. fillPreImpressao loads the Id beforehand when the layout
        /// contains the ID_CODEBAR field.
        /// </summary>
        private static void printIdCodebar(LayoutImpressaoField field, Movimento selObj)
        {
            if (selObj.Id > 0)
                printCodeBar(selObj.getIdCompress.ToString());
        }

        private static void printPartnerLogo()
        {
            // The logo is checked before the mode switch, so in enumerator mode a line is recorded
            // only if a usable image exists (height above 1). On replay the logo is fetched and
            // checked again.
            Image img = PartnerBLL.getLogoForTicket();
            if (img != null && img.Size.Height > 1)
            {
                if (Mode.Equals(MODO.ENUMERATOR))
                {
                    listLinhas.Add(new Linha() { Tipo = Linha.TIPO.LogoParceiro });
                    return;
                }

                // The logo is scaled to 80x80. height advances one default line before it and 85
                // after it, which covers the 80-unit image plus a 5-unit gap.
                img = new Bitmap(img, new Size(80, 80));
                height += heightDefault;
                g.DrawImage(img, (marginLeft + ((marginWidth / 2) - (img.Width / 2))), height);
                height += 85;
            }
        }

        /// <summary>
        /// Draws a fixed logo loaded from the application's embedded resources as a WPF BitmapImage
        /// decoded at 79x69 pixels. It is converted to a System.Drawing image, centred, and
        /// followed by a bold caption line.
        /// </summary>
        private static void printMelleTiaLogo()
        {
            if (Mode.Equals(MODO.ENUMERATOR))
            {
                listLinhas.Add(new Linha() { Tipo = Linha.TIPO.LogoMelleTia });
                return;
            }
            Font printFontBold = new Font("Courier New", 12, FontStyle.Bold);
            Uri test = new Uri("pack://application:,,,/Resources/img/icons/logo_vr.jpg");
            BitmapImage bvrToSystem = new BitmapImage();
            bvrToSystem.BeginInit();
            bvrToSystem.UriSource = test;
            bvrToSystem.DecodePixelHeight = 69;
            bvrToSystem.DecodePixelWidth = 79;
            bvrToSystem.EndInit();

            Image imgVrToSystem = ImageException.toBitmap(bvrToSystem);

            height += heightDefault + 5;
            g.DrawImage(imgVrToSystem, (marginLeft + ((marginWidth / 2) - (imgVrToSystem.Width / 2))), height);
            // Advances by the converted image's own height plus 15, then by 20 more after the
            // caption.
            height += imgVrToSystem.Height + 15;

            string linhaVr = "melletia";
            printCenter(linhaVr, printFontBold);
            height += 20;
        }

        /// <summary>
        /// Unlike the partner logo, the mode check comes first. The branch code is stored as text
        /// in Conteudo, and the replay loop converts it back with toInt before calling this method
        /// in print mode.
        /// </summary>
        private static void printFilialLogo(int filialCodigo)
        {
            if (Mode.Equals(MODO.ENUMERATOR))
            {
                listLinhas.Add(new Linha() { Tipo = Linha.TIPO.LogoFilial, Conteudo = filialCodigo.ToString() });
                return;
            }

            Image img = FilialBLL.getLogoForTicket(filialCodigo);
            if (img != null && img.Size.Height > 1)
            {
                img = new Bitmap(img, new Size(80, 80));
                height += heightDefault;
                g.DrawImage(img, (marginLeft + ((marginWidth / 2) - (img.Width / 2))), height);
                height += 85;
            }
        }

        private static void printDataImpressao(LayoutImpressaoField field)
        {
            // Uses the current clock at the moment this runs, not a time stored on the movement.
            printDefault(string.Format("{0:dd/MM/yyyy HH:mm:ss}", DateTime.Now), field, 1);
        }

        private static void printLimiteCreditoDisponivel(LayoutImpressaoField field, Cli_For cliente)
        {
            // Available limit is the customer's credit limit minus the outstanding debit fetched
            // from the server. A limit of 1000 and a debt of 250.50 print 749.50. The result is
            // negative when the debt exceeds the limit.
            decimal saldoDevedor = Financeiro_ContaBLL.getTotalDebitoServer(cliente, Financeiro_Conta.TIPO.CLIENTE.toStringDescription());
            decimal limiteDisponivel = cliente.Limite_Credito - saldoDevedor;
            printDefault("Limite disponível: R$" + limiteDisponivel.ToString("n2"), field, 1);
        }

        private static void printSaldoDevedor(LayoutImpressaoField field, Cli_For cliente)
        {
            decimal saldoDevedor = Financeiro_ContaBLL.getTotalDebitoServer(cliente, Financeiro_Conta.TIPO.CLIENTE.toStringDescription());
            printDefault("Saldo devedor (sem juros): R$" + saldoDevedor.ToString("n2"), field, 1);
        }

        private static void printCaixaMovIde(LayoutImpressaoField field, Guid caixaMovIde)
        {
            Financeiro_Caixa_Mov caixaMov = Financeiro_Caixa_MovBLL.get(caixaMovIde);
            printDefault("Caixa Mov: " + caixaMov.getMov_CaixaOrIde, field, 1);
        }

        /// <summary>
        /// Zero or negative values print nothing. Otherwise the label and a colon take
        /// tipoValor.Length + 1 columns and the value takes the rest of width. For example, "Troco"
        /// with width 40 gives 6 columns for the label and 34 for the value.
        /// </summary>
        private static void printValorIfGreaterThanZero(LayoutImpressaoField field, string tipoValor, decimal valor)
        {
            if (valor.isGreaterThanZero())
                printDefault(formatStringPrint(tipoValor + ":", tipoValor.Length + 1, true) + formatStringPrint(valor.ToString("n2"), width - (tipoValor.Length + 1), false), field, 1);
        }

        private static void printCreditoCliente(LayoutImpressaoField field, Movimento selObj)
        {
            // Reads the customer's credit total from the server at print time. fillPreImpressao
            // copies the same value onto Cli_For.CreditoDisponivel only for layouts that use that
            // field.
            decimal creditoDisp = Financeiro_ContaBLL.getTotalCreditoServer(selObj.Cli_For, true);
            printDefault("Crédito disponível: R$" + creditoDisp.ToString("n2"), field, 1);
        }

        /// <summary>
        /// In enumerator mode only the value is recorded. On replay the CodeBar line is drawn
        /// through this same method with showTextCode left at its default.
        /// </summary>
        public static void printCodeBar(string valor, bool showTextCode = true)
        {
            if (Mode.Equals(MODO.ENUMERATOR))
            {
                listLinhas.Add(new Linha() { Conteudo = valor, Tipo = Linha.TIPO.CodeBar });
                return;
            }

            // The value is upper-cased before encoding, so the barcode and the text under it both
            // show the upper-case form.
            valor = valor.ToUpper();
            Font printFontNormal = new Font("Courier New", fontSize);

            // height advances one default line before the barcode is drawn. It advances again only
            // when the text is shown (45, then the text line), so callers passing false must move
            // height past the 30-unit image themselves.
            height += heightDefault;

            BarcodeDraw barcode = BarcodeDrawFactory.Code128WithChecksum;
            System.Drawing.Image img = barcode.Draw(valor, 30);
            g.DrawImage(img, (marginLeft + ((marginWidth / 2) - (img.Width / 2))), height);//alterado para resolver a impressão fora da área central

            if (showTextCode)
            {
                height += 45;
                string seq = valor.ToString();
                printCenter(seq, printFontNormal);
            }
        }

        /// <summary>
        /// Precisa ser executada antes da impressão do ticket,
        /// uma vez que é responsável por preencher informações extras
        /// que são necessárias para impressão.
        /// </summary>
        private static void fillPreImpressao(Movimento movimento, string printName)
        {
            // An empty layout and an empty printer name both abort with an ExceptionFP before any
            // printing starts.
            if (!layout.Fields.Any())
                throw new ExceptionFP("Selecione um layout de ticket!");
            if (printName.isEmpty())
                throw new ExceptionFP("Não existe impressora configurada para impressão de Ticket");

            // The Id is fetched only when the layout prints the ID barcode and the movement has
            // none yet. The lookup also matches deleted movements.
            if (layout.Fields.Any(i => i.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.ID_CODEBAR.ToString())) && movimento.Id.isZero())
                movimento.Id = MovimentoBLL.getOnlyMovimentoMesmoApagado(movimento.Ide).Id;

            // The customer's available credit is filled in only when the layout contains the
            // Cliente field named after CreditoDisponivel, so the server query runs only for such
            // layouts.
            if (layout.Fields.Any(i => i.Nome.Equals("Cliente." + Tool.GETNAME((decimal x) => movimento.Cli_For.CreditoDisponivel))))
                movimento.Cli_For.CreditoDisponivel = Financeiro_ContaBLL.getTotalCreditoServer(movimento.Cli_For, true);
        }

        /// <summary>
        /// Prints the whole ticket as a single very tall page. Everything is drawn in one PrintPage
        /// call, and HasMorePages is always false. The handler runs only when Print or the preview
        /// triggers it, so fillPreImpressao has already done its checks and lookups by then.
        /// </summary>
        public static void printTermica_Ticket_Continuo(Movimento selObj, string printName, bool isCancelamento = false, LayoutImpressao.TIPO_IMPRESSAO_TICKET tipoImpressao = LayoutImpressao.TIPO_IMPRESSAO_TICKET.Fiscal, bool visualizarImpressao = false)
        {
            PrintDocument printer = new System.Drawing.Printing.PrintDocument();//printDocument de impressão

            fillPreImpressao(selObj, printName);
            //Definindo largura do papel ticket
            PaperSize ps = new PaperSize() { Width = 290, Height = 90000 };
            printer.DefaultPageSettings.PaperSize = ps;
            //Definindo a impressora ticket
            printer.PrinterSettings.PrinterName = printName;
            Font printFontNormal = new Font("Courier New", fontSize, FontStyle.Bold);
            printer.PrintPage += delegate (object sender1, PrintPageEventArgs e)
            {
                g = e.Graphics;
                marginWidth = e.MarginBounds.Width;
                marginLeft = e.MarginBounds.Left;

                // Indents come from the first layout field in each paging group, with 1 when the
                // layout has none.
                recuoEsquerda = layout.Fields.FirstOrDefault(i => i.Grupo.Equals(LayoutImpressao.GRUPO.Paginacao.toInt()))?.Tamanho ?? 1;
                recuoDireita = layout.Fields.FirstOrDefault(i => i.Grupo.Equals(LayoutImpressao.GRUPO.PaginacaoEsquerda.toInt()))?.Tamanho ?? 1;
                // The default line height is the measured height of "###" in the bold ticket font,
                // rounded up. Drawing starts one such line below the top.
                heightDefault = (int)Math.Ceiling(g.MeasureString("###", printFontNormal).Height);
                height = heightDefault;

                printImgCabecalho();
                printLogoDefault();
                printCabecalho(selObj, e);
                printTroca(selObj);
                printProdutos(selObj.listProdutoAndServicoOrdenados(orderField, isCancelamento, tipoImpressao), selObj);
                printServicos(selObj.listServicoOrdenados(orderField, isCancelamento), selObj);
                printRodape(selObj, e);
                printImgRodape();

                e.HasMorePages = false;
            };
            if (visualizarImpressao)
            {
                openPrintPreview(printer);
                return;
            }

            // Fiscal tickets are printed the number of times set for the PDV, or once when there
            // is no PDV or the setting is zero or negative. Other ticket types print once. A
            // preview has already returned above and prints nothing.
            if (tipoImpressao.Equals(LayoutImpressao.TIPO_IMPRESSAO_TICKET.Fiscal))
            {
                int qtCopies = Login.get.PDV?.QtdCopiasImpressaoNFCe ?? 1;
                for (int i = 0; i < (qtCopies.isLessThanEqualToZero() ? 1 : qtCopies); i++)
                    printer.Print();
            }
            else
                printer.Print();

        }

        /// <summary>
        /// Builds the ticket as a list of lines, then prints it across pages of larguraPagina x
        /// alturaPagina. With bypassPrint set, it sends the output to the system PDF printer as
        /// ticket{Ide}.pdf in the current directory and returns that path. Otherwise the return
        /// value is an empty string.
        /// </summary>
        public static string printTermica_Ticket_Paginado(Movimento selObj, string printName = "", bool bypassPrint = false, bool isCancelamento = false, bool visualizarImpressao = false, LayoutImpressao.TIPO_IMPRESSAO_TICKET tipoImpressao = LayoutImpressao.TIPO_IMPRESSAO_TICKET.Todos)
        {

            PrintDocument printer = new System.Drawing.Printing.PrintDocument();//printDocument de impressão
            string pdfFile = string.Empty;

            if (bypassPrint)
            {
                string file = string.Format("ticket{0}", selObj.Ide);
                pdfFile = Path.Combine(Environment.CurrentDirectory, file + ".pdf");
                // Throws before anything is printed when the PDF printer is not installed.
                if (!Tool.validImpressoraInstalled("Microsoft Print to PDF"))
                    throw new ExceptionFP("Impressora não encontrada.");

                printer.PrinterSettings = new PrinterSettings() { PrinterName = "Microsoft Print to PDF", PrintToFile = true, PrintFileName = pdfFile };
                printName = "Microsoft Print to PDF";
            }
            else
                printer.PrinterSettings.PrinterName = printName;

            // Runs after the printer is chosen, so in the PDF case the name check is made against
            // the PDF printer's name.
            fillPreImpressao(selObj, printName);

            PaperSize ps = new PaperSize() { Width = larguraPagina, Height = alturaPagina };
            printer.DefaultPageSettings.PaperSize = ps;

            #region preenchimento das linhas a serem impressas

            // The same section methods as the continuous ticket run with null event args in
            // enumerator mode, where the converted methods only record lines. Mode must return to
            // IMPRESSAO before printing, because the replay below calls those methods again to
            // actually draw.
            Mode = MODO.ENUMERATOR;
            listLinhas = new List<Linha>();

            printImgCabecalho();
            printLogoDefault();
            printCabecalho(selObj, null);
            printTroca(selObj);
            printProdutos(selObj.listProdutoAndServicoOrdenados(orderField, isCancelamento, tipoImpressao), selObj);
            printServicos(selObj.listServicoOrdenados(orderField, isCancelamento), selObj);
            printRodape(selObj, null);

            printImgRodape();

            Mode = MODO.IMPRESSAO;

            #endregion
            enuLinhas = null;
            // Positions the enumerator on the first recorded line. Every page handler starts from
            // wherever the previous page stopped.
            enuLinhas = listLinhas.GetEnumerator();
            enuLinhas.Reset();
            enuLinhas.MoveNext();
            Font printFontNormal = new Font("Courier New", fontSize, FontStyle.Bold);
            printer.PrintPage += delegate (object sender1, PrintPageEventArgs e)
            {
                bool result = true;
                int prtPageBoundDefaultHeight = 40; //medida de recuo de baixo
                g = e.Graphics;
                marginWidth = e.MarginBounds.Width;
                marginLeft = e.MarginBounds.Left;

                height = heightDefault = (int)Math.Ceiling(g.MeasureString("###", printFontNormal).Height);
                // Usable page height is alturaPagina minus 40. When alturaPagina is zero and
                // output goes to PDF, the page's own bounds are used instead. For example, 1100
                // gives a limit of 1060.
                int prtPageBoundHeight = (alturaPagina.isZero() && bypassPrint ? e.PageBounds.Size.Height : alturaPagina) - prtPageBoundDefaultHeight;
                do
                {
                    // After a full run the enumerator sits past the end and Current is null, so a
                    // later run, such as printing after a preview, starts again from the first
                    // line.
                    if (enuLinhas.Current == null)
                    {
                        enuLinhas.Reset();
                        enuLinhas.MoveNext();
                    }

                    Linha linha = enuLinhas.Current;

                    // The check comes before drawing and before MoveNext, so the line that does
                    // not fit stays current and is drawn first on the next page. result is still
                    // true at this point, so HasMorePages asks for another page.
                    if (height > prtPageBoundHeight)//se a altura do Ticket for maior que o limite da página e arredondamento do recuo
                    {
                        break;
                    }

                    // Text lines use the font recorded with each line. The other line types call
                    // the drawing methods, which now draw because Mode is IMPRESSAO. Unrecognised
                    // types are skipped but still consume their line.
                    if (linha.Tipo.Equals(Linha.TIPO.Padrao) && linha.Alinhamento.Equals(LayoutImpressaoField.ALINHAMENTO.Centro))
                        printCenter(linha.Conteudo, linha.Font);
                    else if (linha.Tipo.Equals(Linha.TIPO.Padrao))
                        printDefault(linha.Conteudo, linha.Font);
                    else if (linha.Tipo.Equals(Linha.TIPO.Logo))
                        printLogoDefault(true);
                    else if (linha.Tipo.Equals(Linha.TIPO.LogoParceiro))
                        printPartnerLogo();
                    else if (linha.Tipo.Equals(Linha.TIPO.LogoFilial))
                        printFilialLogo(linha.Conteudo.toInt());
                    else if (linha.Tipo.Equals(Linha.TIPO.LogoMelleTia))
                        printMelleTiaLogo();
                    else if (linha.Tipo.Equals(Linha.TIPO.CodeBar))
                        printCodeBar(linha.Conteudo);
                    else if (linha.Tipo.Equals(Linha.TIPO.ImgCabecalho))
                        printImgCabecalho();
                    else if (linha.Tipo.Equals(Linha.TIPO.ImgRodape))
                        printImgRodape();
                    else if (linha.Tipo.Equals(Linha.TIPO.QrCode))
                        printQrCode(linha.Conteudo);
                    else if (linha.Tipo.Equals(Linha.TIPO.QrCodeNfceMaisInfos))
                        printQrCodeNfceMaisInfos(selObj);

                    result = enuLinhas.MoveNext();
                } while (result);
                // MoveNext returned false on the last line, so a page that reaches the end reports
                // no more pages.
                e.HasMorePages = result;
            };

            if (visualizarImpressao) openPrintPreview(printer);
            else printer.Print();

            return pdfFile;
        }

        /// <summary>
        /// Receivables counterpart of the paginated ticket. It uses the same record-then-replay
        /// scheme with the receivables header, items and footer. The printer name is set only when
        /// one is given, and the returned path is always the empty string declared here.
        /// </summary>
        public static string printTicketRecebivelPaginado(Financeiro_CaixaWrapper selObj, string printerName, bool visualizarImpressao = false)
        {
            PrintDocument printer = new PrintDocument();
            string pdfFile = String.Empty;

            if (printerName.isNotEmpty())
                printer.PrinterSettings.PrinterName = printerName;

            PaperSize ps = new PaperSize() { Width = larguraPagina, Height = alturaPagina };
            printer.DefaultPageSettings.PaperSize = ps;

            #region preenchimento das linhas a serem impressas

            Mode = MODO.ENUMERATOR;
            listLinhas = new List<Linha>();

            printImgCabecalho();
            printLogoDefault();

            printCabecalhoRecebivel(selObj);
            printItensRecebiveis(selObj);
            printRodapeRecebivel(selObj);

            printImgRodape();

            Mode = MODO.IMPRESSAO;

            #endregion
            enuLinhas = null;
            enuLinhas = listLinhas.GetEnumerator();
            enuLinhas.Reset();
            enuLinhas.MoveNext();
            Font printFontNormal = new Font("Courier New", fontSize, FontStyle.Bold);
            printer.PrintPage += delegate (object sender1, PrintPageEventArgs e)
            {
                bool result = true;
                int prtPageBoundDefaultHeight = 40; //medida de recuo de baixo
                g = e.Graphics;
                marginWidth = e.MarginBounds.Width;
                marginLeft = e.MarginBounds.Left;

                height = heightDefault = (int)Math.Ceiling(g.MeasureString("###", printFontNormal).Height);
                // Unlike the sales ticket there is no fallback to the page bounds, so the limit is
                // always alturaPagina minus 40.
                var prtPageBoundHeight = alturaPagina - prtPageBoundDefaultHeight;
                do
                {
                    // As in the sales ticket, a print preview followed by printing runs the pages
                    // again with the enumerator already past the end, so it is rewound here.
                    if (enuLinhas.Current == null)
                    {
                        enuLinhas.Reset();
                        enuLinhas.MoveNext();
                    }

                    Linha linha = enuLinhas.Current;

                    if (height > prtPageBoundHeight)
                    {
                        break;
                    }

                    // Text lines ignore the font recorded with each line and use the bold ticket
                    // font. Only text, logo and header or footer image lines are handled here.
                    if (linha.Tipo.Equals(Linha.TIPO.Padrao) && linha.Alinhamento.Equals(LayoutImpressaoField.ALINHAMENTO.Centro))
                        printCenter(linha.Conteudo, printFontNormal);
                    else if (linha.Tipo.Equals(Linha.TIPO.Padrao))
                        printDefault(linha.Conteudo, FontStyle.Bold);
                    else if (linha.Tipo.Equals(Linha.TIPO.Logo))
                        printLogoDefault();
                    else if (linha.Tipo.Equals(Linha.TIPO.ImgCabecalho))
                        printImgCabecalho();
                    else if (linha.Tipo.Equals(Linha.TIPO.ImgRodape))
                        printImgRodape();

                    result = enuLinhas.MoveNext();
                } while (result);
                e.HasMorePages = result;
            };

            if (visualizarImpressao) openPrintPreview(printer);
            else printer.Print();

            return pdfFile;
        }

        /// <summary>
        /// Receivables ticket printed as one tall 290-wide page in a single PrintPage call. There
        /// is no layout pre-check and no copy count. A preview returns without printing.
        /// </summary>
        public static void printTicketRecebivelContinuo(Financeiro_CaixaWrapper selObj, string printerName, bool visualizarImpressao = false)
        {
            PrintDocument printer = new System.Drawing.Printing.PrintDocument();//printDocument de impressão
            PaperSize ps = new PaperSize() { Width = 290, Height = 90000 };
            printer.DefaultPageSettings.PaperSize = ps;
            printer.PrinterSettings.PrinterName = printerName;
            Font printFontNormal = new Font("Courier New", fontSize, FontStyle.Bold);

            printer.PrintPage += delegate (object sender1, PrintPageEventArgs e)
            {
                g = e.Graphics;
                marginWidth = e.MarginBounds.Width;
                marginLeft = e.MarginBounds.Left;

                heightDefault = (int)Math.Ceiling(g.MeasureString("###", printFontNormal).Height);
                height = heightDefault;

                printImgCabecalho();
                printLogoDefault();
                printCabecalhoRecebivel(selObj);
                printItensRecebiveis(selObj);
                printRodapeRecebivel(selObj);
                printImgRodape();

                e.HasMorePages = false;
            };
            if (visualizarImpressao)
            {
                openPrintPreview(printer);
                return;
            }

            printer.Print();
        }
    }
}
