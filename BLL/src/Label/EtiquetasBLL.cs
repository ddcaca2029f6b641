/*
 * Builds product label print jobs and sends them to the printer named in
 * Entity.Impressoras.printLabel. The gondola method builds a single command string and hands it to
 * WinSpool. The other layouts first render each product code as a barcode bitmap file with
 * DevExpress. They then drive ArgoxHelper in a fixed order: openPort, text and image placements,
 * sendPrint with the copy count, closePort. The files code1.BMP to code3.BMP are shared by every
 * layout and rewritten on each call, so a printed image always comes from the most recent
 * generation. The two printEtiquetaArgox overloads choose a layout from TIPO_ETIQUETA_ARGOX.
 */
using BLL.Label.Argox;
using Entity;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Util.Exceptions;
using System.Drawing.Imaging;
using System.Drawing;
using Util.Extensions;
using System.Linq;
using DevExpress.BarCodes;

namespace BLL.Label
{
    public class EtiquetasBLL
    {
        /// <summary>
        /// MOD_1 is 1, MOD_2 is implicitly 2 and JEWEL is 3, and each carries a Description text.
        /// No method in this class reads this enum.
        /// </summary>
        public enum Modelo
        {
            [Description("Modelo 1")]
            MOD_1 = 1,
            [Description("Modelo 2")]
            MOD_2,
            [Description("SLP - Jewel")]
            JEWEL
        }

        /// <summary>
        /// Values run from 3 to 6 and are set explicitly, with no member for 0. A
        /// default(TIPO_ETIQUETA_ARGOX) therefore matches no case in either switch below and prints
        /// nothing.
        /// </summary>
        public enum TIPO_ETIQUETA_ARGOX
        {
            L34A23C3=3,
            L27A14C3=4,
            L33A22C3=5,
            L105A30=6
        }

        /// <summary>
        /// Prints one shelf label through raw commands. The name is cut into at most two
        /// 24-character lines, and the price and code go on their own lines. The whole job is sent
        /// in a single Send_Command call rather than through ArgoxHelper.
        /// </summary>
        public static void printEtiquetaGondola(string codigo, string nome,decimal preco)
        {
            string nomeImpressora = Entity.Impressoras.printLabel;
            if (String.IsNullOrEmpty(nomeImpressora))
                throw new ExceptionFP("Impressora Label não configurada");

            string nome1 = nome;
            string nome2 = String.Empty;
            // Worked example: for a 60-character name, nome1 gets characters 0 to 23. The
            // remainder holds 36 characters, so nome2 gets characters 24 to 47, and characters 48
            // to 59 are not printed. A name of 24 characters or fewer stays whole in nome1.
            if (nome.Length > 24)
            {
                nome1 = nome.Substring(0, 24);
                string nome2_aux = nome.Substring(24);
                if (nome2_aux.Length > 24)
                    nome2 = nome2_aux.Substring(0, 24);
                else
                    nome2 = nome2_aux;
            }

            // The job is accumulated as one string, one command per line, and ends with P1. The
            // nome2 line is appended only when the name needed a second line.
            string texto = "\nN\nq812Q1218,20\n";
            texto += "A0,0,0,4,2,1,N,\"" + nome1 + "\"\n";
            if (!String.IsNullOrEmpty(nome2))
                texto += "A0,40,0,4,2,1,N,\"" + nome2 + "\"\n";
            // The "n" format follows the current culture. For example, 1234.5 becomes "R$
            // 1,234.50" under en-US or "R$ 1.234,50" under pt-BR.
            texto += "A450,120,0,5,1,1,N,\"R$ " + preco.ToString("n") + "\"\n";
            texto += "A0,150,0,3,1,1,N,\"" + codigo + "\"\n";
            texto += "P1\n";
            // The printer name passed here is the same printLabel value checked at the start, so
            // an empty name never reaches the spooler.
            BLL.WinSpool.Driver.Send_Command(texto, Entity.Impressoras.printLabel);
        }

        /// <summary>
        /// Prints two products side by side, in columns starting at x 20 and x 240. Each column
        /// shows the branch's Fantasia, the name in up to two 30-character lines and the same
        /// barcode image three times. A code appears under each barcode, and a price appears beside
        /// the lower two barcodes.
        /// </summary>
        public static void printEtiqueta(Entity.Produto obj, Entity.Produto obj2, int qtde)
        {
            string nomeImpressora = Entity.Impressoras.printLabel;
            if (String.IsNullOrEmpty(nomeImpressora))
              throw new ExceptionFP("Impressora Label não configurada");

            string nome1 = obj.getNome;
            string nome2 = String.Empty;
            string nome1_2 = obj2.getNome;
            string nome2_2 = String.Empty;
            // Worked example: a 45-character name gives nome1 characters 0 to 29 and nome2
            // characters 30 to 44. Anything past character 59 is dropped.
            if (nome1.Length > 30)
            {
                nome1 = obj.getNome.Substring(0, 30);
                string nome2_aux = obj.getNome.Substring(30);
                if (nome2_aux.Length > 30)
                    nome2 = nome2_aux.Substring(0, 30);
                else
                    nome2 = nome2_aux;
            }
            if (nome1_2.Length > 30)
            {
                nome1_2 = obj2.getNome.Substring(0, 30);
                string nome2_aux = obj2.getNome.Substring(30);
                if (nome2_aux.Length > 30)
                    nome2_2 = nome2_aux.Substring(0, 30);
                else
                    nome2_2 = nome2_aux;
            }

            #region Código de barras Produtos
            #region Produto1
            // A relative path, so the bitmap lands in the current working directory and replaces
            // any earlier code1.BMP. printIMG below reads this file back, so it must be saved
            // before the port work starts.
            string file = "code1.BMP"; 
            BarCode barCode = new BarCode();
            barCode.ImageWidth = 600;
            barCode.ImageHeight = 200;
            barCode.Symbology = Symbology.Code128;
            barCode.CodeText = obj.getCodigo_PadraoFilial;
            barCode.Options.Code128.ShowCodeText = false;
            // The Bitmap(Image, Size) constructor scales the 600x200 render down to 220x85, and
            // that smaller image is what gets printed.
            Bitmap oBitmap = new Bitmap(barCode.BarCodeImage, new Size(220, 85));
            oBitmap.Save(file, ImageFormat.Bmp);
            #endregion Produto1
            #region Produto2
            string file2 = "code2.BMP";
            BarCode barCode2 = new BarCode();
            barCode2.ImageWidth = 600;
            barCode2.ImageHeight = 200;
            barCode2.Symbology = Symbology.Code128;
            barCode2.CodeText = obj2.getCodigo_PadraoFilial;
            barCode2.Options.Code128.ShowCodeText = false;
            Bitmap oBitmap2 = new Bitmap(barCode2.BarCodeImage, new Size(220, 85));
            oBitmap2.Save(file2, ImageFormat.Bmp);
            #endregion Produto2
            #endregion Código de barras Produtos

            // Every print call below happens between openPort and closePort. The layout is only
            // committed by sendPrint near the end.
            ArgoxHelper.openPort();
            // The branch Fantasia name heads both columns, once at x 20 and once at x 240, at the
            // same y.
            ArgoxHelper.printTextFormat(20, 240, 60, "Arial", 1, 400, 0, 0, 0, "AA", Login.get.Filial.Fantasia,1);
            ArgoxHelper.printTextFormat(240, 240, 60, "Arial", 1, 400, 0, 0, 0, "AA", Login.get.Filial.Fantasia, 1);
            
            ArgoxHelper.printText(20, 230, 1, 2, 0, 1, 1, 'N', 2, nome1);
            ArgoxHelper.printText(235, 230, 1, 2, 0, 1, 1, 'N', 2, nome1_2);
            if (nome2.Length > 0)
            {
                ArgoxHelper.printText(20, 215, 1, 2, 0, 1, 1, 'N', 2, nome2);
                ArgoxHelper.printText(235, 215, 1, 2, 0, 1, 1, 'N', 2, nome2_2);
            }

            // The rows repeat the pattern with barcodes at y 160, 90 and 10. The code text sits
            // above each image, at 205, 140 and 60. Only the rows at 90 and 10 add the price,
            // formatted with "n" at x 150 and 370.
            ArgoxHelper.printIMG(20, 160, file);
            ArgoxHelper.printText(20, 205, 1, 1, 0, 1, 1, 'N', 2, obj.getCodigo_PadraoFilial);
            ArgoxHelper.printIMG(240, 160, file2);
            ArgoxHelper.printText(240, 205, 1, 1, 0, 1, 1, 'N', 2, obj2.getCodigo_PadraoFilial);

            ArgoxHelper.printIMG(20, 90, file);
            ArgoxHelper.printText(20, 140, 1, 2, 0, 1, 1, 'N', 2, obj.getCodigo_PadraoFilial);
            ArgoxHelper.printText(150, 140, 1, 2, 0, 1, 1, 'N', 2, obj.getPrecoTabela().ToString("n"));
            ArgoxHelper.printIMG(240, 90, file2);
            ArgoxHelper.printText(240, 140, 1, 2, 0, 1, 1, 'N', 2, obj2.getCodigo_PadraoFilial);
            ArgoxHelper.printText(370, 140, 1, 2, 0, 1, 1, 'N', 2, obj2.getPrecoTabela().ToString("n"));


            ArgoxHelper.printIMG(20, 10, file);
            ArgoxHelper.printText(20, 60, 1, 2, 0, 1, 1, 'N', 2, obj.getCodigo_PadraoFilial);
            ArgoxHelper.printText(150, 60, 1, 2, 0, 1, 1, 'N', 2, obj.getPrecoTabela().ToString("n"));
            ArgoxHelper.printIMG(240, 10, file2);
            ArgoxHelper.printText(240, 60, 1, 2, 0, 1, 1, 'N', 2, obj2.getCodigo_PadraoFilial);
            ArgoxHelper.printText(370, 60, 1, 2, 0, 1, 1, 'N', 2, obj2.getPrecoTabela().ToString("n"));
            // qtde is passed to sendPrint only after every field is placed, then the port is
            // closed.
            ArgoxHelper.sendPrint(qtde);
            ArgoxHelper.closePort();
        }

        /// <summary>
        /// Prints three products in columns near x 28, 161 and 293. Each column has a Code128
        /// barcode, the code, a name truncated to 25 characters and, when imprimePreco is true, a
        /// price line.
        /// </summary>
        public static void printEtiquetaL34A23C3(Entity.Produto obj, Entity.Produto obj2, Entity.Produto obj3, int qtde, bool imprimePreco)
        {
            string nomeImpressora = Entity.Impressoras.printLabel;
            if (String.IsNullOrEmpty(nomeImpressora))
                throw new ExceptionFP("Impressora Label não configurada");

            #region Código de barras Produtos
            #region Produto1
            string file = "code1.BMP";
            BarCode barCode = new BarCode();
            barCode.ImageWidth = 700;
            barCode.ImageHeight = 200;
            barCode.Symbology = Symbology.Code128;
            barCode.CodeText = obj.getCodigo_PadraoFilial;
            barCode.Options.Code128.ShowCodeText = false;
            // The barcode is rendered at 700x200 and squeezed to 180x60. The width shrinks to
            // about 26 percent and the height to 30 percent, so the bars keep their relative
            // widths but change aspect.
            Bitmap oBitmap = new Bitmap(barCode.BarCodeImage, new Size(180, 60));
            oBitmap.Save(file, ImageFormat.Bmp);
            #endregion Produto1
            #region Produto2
            string file2 = "code2.BMP";
            BarCode barCode2 = new BarCode();
            barCode2.ImageWidth = 700;
            barCode2.ImageHeight = 200;
            barCode2.Symbology = Symbology.Code128;
            barCode2.CodeText = obj2.getCodigo_PadraoFilial;
            barCode2.Options.Code128.ShowCodeText = false;
            Bitmap oBitmap2 = new Bitmap(barCode2.BarCodeImage, new Size(180, 60));
            oBitmap2.Save(file2, ImageFormat.Bmp);
            #endregion Produto2
            #region Produto3
            string file3 = "code3.BMP";
            BarCode barCode3 = new BarCode();
            barCode3.ImageWidth = 700;
            barCode3.ImageHeight = 200;
            barCode3.Symbology = Symbology.Code128;
            barCode3.CodeText = obj3.getCodigo_PadraoFilial;
            barCode3.Options.Code128.ShowCodeText = false;
            Bitmap oBitmap3 = new Bitmap(barCode3.BarCodeImage, new Size(180, 60));
            oBitmap3.Save(file3, ImageFormat.Bmp);
            #endregion Produto3
            #endregion Código de barras Produtos

            ArgoxHelper.openPort();

            ArgoxHelper.printIMG(28, 50, file);
            ArgoxHelper.printIMG(161, 50, file2);
            ArgoxHelper.printIMG(293, 50, file3);

            ArgoxHelper.printText(55, 39, 1, 2, 0, 1, 1, 'N', 2, obj.getCodigo_PadraoFilial);
            ArgoxHelper.printText(192, 39, 1, 2, 0, 1, 1, 'N', 2, obj2.getCodigo_PadraoFilial);
            ArgoxHelper.printText(330, 39, 1, 2, 0, 1, 1, 'N', 2, obj3.getCodigo_PadraoFilial);

            // Truncation only, with no second line. For example, a 40-character name prints its
            // first 25 characters, and a shorter name prints whole.
            string nome1 =obj.getNome.Length>25 ? obj.getNome.Substring(0, 25):obj.getNome;
            string nome2 = obj2.getNome.Length > 25 ? obj2.getNome.Substring(0, 25) : obj2.getNome;
            string nome3 = obj3.getNome.Length > 25 ? obj3.getNome.Substring(0, 25) : obj3.getNome;

            ArgoxHelper.printTextFormat(15, 23, 18, "Arial Black", 1, 800, 0, 0, 0, "A1", nome1, 1);
            ArgoxHelper.printTextFormat(145, 23, 18, "Arial Black", 1, 300, 0, 0, 0, "A2", nome2, 1);
            ArgoxHelper.printTextFormat(281, 23, 19, "Arial Black", 1, 300, 0, 0, 0, "A3", nome3, 1);
            // The "n2" format always gives two decimals, so 5 prints as "R$ 5.00" or "R$ 5,00"
            // depending on the current culture.
            if (imprimePreco)
            {
                ArgoxHelper.printTextFormat(15, 6, 28, "Arial", 1, 800, 0, 0, 0, "B1", "R$ " + obj.getPrecoTabela().ToString("n2"), 1);
                ArgoxHelper.printTextFormat(145, 6, 28, "Arial", 1, 800, 0, 0, 0, "B2", "R$ " + obj2.getPrecoTabela().ToString("n2"), 1);
                ArgoxHelper.printTextFormat(281, 6, 28, "Arial", 1, 800, 0, 0, 0, "B3", "R$ " + obj3.getPrecoTabela().ToString("n2"), 1);
            }

            ArgoxHelper.sendPrint(qtde);
            ArgoxHelper.closePort();
        }

        /// <summary>
        /// Three-column layout with EAN-13 barcodes and up to three name lines per product. It
        /// takes no imprimePreco parameter and never prints a price.
        /// </summary>
        public static void printEtiquetaL33A22C3(Entity.Produto obj, Entity.Produto obj2, Entity.Produto obj3, int qtde)
        {
            string nomeImpressora = Entity.Impressoras.printLabel;
            if (String.IsNullOrEmpty(nomeImpressora))
              throw new ExceptionFP("Impressora Label não configurada");

            #region Código de barras Produtos
            #region Produto1
            string file = "code1.BMP";
            BarCode barCode = new BarCode();
            barCode.ImageWidth = 700;
            barCode.ImageHeight = 200;
            // EAN-13 encodes only digits, 12 or 13 of them with the check digit. This layout
            // therefore expects getCodigo_PadraoFilial to hold such a code, unlike the Code128
            // layouts, which encode general text.
            barCode.Symbology = Symbology.EAN13;
            barCode.CodeText = obj.getCodigo_PadraoFilial;
            barCode.Options.EAN13.ShowCodeText = false;
            Bitmap oBitmap = new Bitmap(barCode.BarCodeImage, new Size(210, 55));
            oBitmap.Save(file, ImageFormat.Bmp);
            #endregion Produto1
            #region Produto2
            string file2 = "code2.BMP";
            BarCode barCode2 = new BarCode();
            barCode2.ImageWidth = 700;
            barCode2.ImageHeight = 200;
            barCode2.Symbology = Symbology.EAN13;
            barCode2.CodeText = obj2.getCodigo_PadraoFilial;
            barCode2.Options.EAN13.ShowCodeText = false;
            Bitmap oBitmap2 = new Bitmap(barCode2.BarCodeImage, new Size(210, 55));
            oBitmap2.Save(file2, ImageFormat.Bmp);
            #endregion Produto2
            #region Produto3
            string file3 = "code3.BMP";
            BarCode barCode3 = new BarCode();
            barCode3.ImageWidth = 700;
            barCode3.ImageHeight = 200;
            barCode3.Symbology = Symbology.EAN13;
            barCode3.CodeText = obj3.getCodigo_PadraoFilial;
            barCode3.Options.EAN13.ShowCodeText = false;
            Bitmap oBitmap3 = new Bitmap(barCode3.BarCodeImage, new Size(210, 55));
            oBitmap3.Save(file3, ImageFormat.Bmp);
            #endregion Produto3
            #endregion Código de barras Produtos

            ArgoxHelper.openPort();

            ArgoxHelper.printText(17, 68, 1, 2, 0, 1, 1, 'N', 2, obj.getCodigo_PadraoFilial);
            ArgoxHelper.printText(159, 68, 1, 2, 0, 1, 1, 'N', 2, obj2.getCodigo_PadraoFilial);
            ArgoxHelper.printText(301, 68, 1, 2, 0, 1, 1, 'N', 2, obj3.getCodigo_PadraoFilial);

            // The name pieces come from splitString(24). The lines below index element 0 directly,
            // so they rely on the list having at least one element.
            List<string> nomes_prod_1 = obj.getNome.splitString(24);
            List<string> nomes_prod_2 = obj2.getNome.splitString(24);
            List<string> nomes_prod_3 = obj3.getNome.splitString(24);

            ArgoxHelper.printTextFormat(17, 55, 17, "Courier", 1, 850, 0, 0, 0, "A1", nomes_prod_1[0], 1);
            ArgoxHelper.printTextFormat(159, 55, 17, "Courier", 1, 850, 0, 0, 0, "A2", nomes_prod_2[0], 1);
            ArgoxHelper.printTextFormat(301, 55, 17, "Courier", 1, 850, 0, 0, 0, "A3", nomes_prod_3[0], 1);
            // For a List<string>, ElementAtOrDefault returns null past the end of the list, so the
            // second name line prints only when splitString produced one. The third-line checks
            // below work the same way, and any piece after index 2 is not printed.
            if (nomes_prod_1.ElementAtOrDefault(1) != null)
                ArgoxHelper.printTextFormat(17, 46, 17, "Courier", 1, 850, 0, 0, 0, "B1", nomes_prod_1[1], 1);
            if (nomes_prod_2.ElementAtOrDefault(1) != null)
                ArgoxHelper.printTextFormat(159, 46, 17, "Courier", 1, 850, 0, 0, 0, "B2", nomes_prod_2[1], 1);
            if (nomes_prod_3.ElementAtOrDefault(1) != null)
                ArgoxHelper.printTextFormat(301, 46, 17, "Courier", 1, 850, 0, 0, 0, "B3", nomes_prod_3[1], 1);

            if (nomes_prod_1.ElementAtOrDefault(2) != null)
                ArgoxHelper.printTextFormat(17, 37, 17, "Courier", 1, 850, 0, 0, 0, "C1", nomes_prod_1[2], 1);
            if (nomes_prod_2.ElementAtOrDefault(2) != null)
                ArgoxHelper.printTextFormat(159, 37, 17, "Courier", 1, 850, 0, 0, 0, "C2", nomes_prod_2[2], 1);
            if (nomes_prod_3.ElementAtOrDefault(2) != null)
                ArgoxHelper.printTextFormat(301, 37, 17, "Courier", 1, 850, 0, 0, 0, "C3", nomes_prod_3[2], 1);

           

            // The barcodes are placed last, at y 3, beneath the code and name lines. Each is
            // offset 5 dots right of its column's text.
            ArgoxHelper.printIMG(22, 3, file);
            ArgoxHelper.printIMG(164, 3, file2);
            ArgoxHelper.printIMG(306, 3, file3);

            ArgoxHelper.sendPrint(qtde);
            ArgoxHelper.closePort();
        }

        /// <summary>
        /// Single-product layout with no barcode image. It prints up to two name pieces from
        /// splitString(34), the code as formatted text and always the price, with no option to hide
        /// it.
        /// </summary>
        public static void printEtiquetaL105A30(Entity.Produto obj, int qtde)
        {
            string nomeImpressora = Entity.Impressoras.printLabel;
            if (String.IsNullOrEmpty(nomeImpressora))
              throw new ExceptionFP("Impressora Label não configurada");
            ArgoxHelper.openPort();
            List<string> nomes_prod_1 = obj.getNome.splitString(34);

            ArgoxHelper.printTextFormat(18, 75, 45, "Arial", 1, 850, 0, 0, 0, "A1", nomes_prod_1[0], 1);
            if (nomes_prod_1.ElementAtOrDefault(1) != null)
                ArgoxHelper.printTextFormat(18, 58, 45, "Arial", 1, 850, 0, 0, 0, "A2", nomes_prod_1[1], 1);

            ArgoxHelper.printTextFormat(25, 14, 36, "Arial", 1, 850, 0, 0, 0, "B1", obj.getCodigo_PadraoFilial, 1);
            // The spaces after "R$" are part of the printed text and widen the gap before the
            // amount.
            ArgoxHelper.printTextFormat(220, 14, 78, "Arial", 1, 800, 0, 0, 0, "C1", "R$    " + obj.getPrecoTabela().ToString("n2"), 1);

            ArgoxHelper.sendPrint(qtde);
            ArgoxHelper.closePort();
        }

        /// <summary>
        /// Three-column layout like printEtiquetaL34A23C3, with the same 25-character name cut and
        /// optional price. Here the barcode is rendered at 180x40 and the bitmap keeps that size.
        /// </summary>
        public static void printEtiquetaL27A14C3(Entity.Produto obj, Entity.Produto obj2, Entity.Produto obj3, int qtde, bool imprimePreco)
        {
            string nomeImpressora = Entity.Impressoras.printLabel;
            if (String.IsNullOrEmpty(nomeImpressora))
                throw new ExceptionFP("Impressora Label não configurada");

            #region Código de barras Produtos
            #region Produto1
            string file = "code1.BMP";
            BarCode barCode = new BarCode();
            // The render size equals the target bitmap size set below, so the Bitmap constructor
            // does not rescale the bars, unlike the 700x200 layouts.
            barCode.ImageWidth = 180;
            barCode.ImageHeight = 40;
            barCode.Symbology = Symbology.Code128;
            barCode.CodeText = obj.getCodigo_PadraoFilial;
            barCode.Options.Code128.ShowCodeText = false;
            Bitmap oBitmap = new Bitmap(barCode.BarCodeImage, new Size(180, 40));
            oBitmap.Save(file, ImageFormat.Bmp);
            #endregion Produto1
            #region Produto2
            string file2 = "code2.BMP";
            BarCode barCode2 = new BarCode();
            barCode2.ImageWidth = 180;
            barCode2.ImageHeight = 40;
            barCode2.Symbology = Symbology.Code128;
            barCode2.CodeText = obj2.getCodigo_PadraoFilial;
            barCode2.Options.Code128.ShowCodeText = false;
            Bitmap oBitmap2 = new Bitmap(barCode2.BarCodeImage, new Size(180, 40));
            oBitmap2.Save(file2, ImageFormat.Bmp);
            #endregion Produto2
            #region Produto3
            string file3 = "code3.BMP";
            BarCode barCode3 = new BarCode();
            barCode3.ImageWidth = 180;
            barCode3.ImageHeight = 40;
            barCode3.Symbology = Symbology.Code128;
            barCode3.CodeText = obj3.getCodigo_PadraoFilial;
            barCode3.Options.Code128.ShowCodeText = false;
            Bitmap oBitmap3 = new Bitmap(barCode3.BarCodeImage, new Size(180, 40));
            oBitmap3.Save(file3, ImageFormat.Bmp);
            #endregion Produto3
            #endregion Código de barras Produtos

            ArgoxHelper.openPort();

            ArgoxHelper.printIMG(8, 34, file);
            ArgoxHelper.printIMG(124, 34, file2);
            ArgoxHelper.printIMG(240, 34, file3);

            ArgoxHelper.printTextFormat(40, 24, 20, "Arial", 1, 100, 0, 0, 0, "C1", obj.getCodigo_PadraoFilial, 1);
            ArgoxHelper.printTextFormat(151, 24, 20, "Arial", 1, 100, 0, 0, 0, "C2", obj2.getCodigo_PadraoFilial, 1);
            ArgoxHelper.printTextFormat(270, 24, 20, "Arial", 1, 100, 0, 0, 0, "C3", obj3.getCodigo_PadraoFilial, 1);

            string nome1 = obj.getNome.Length > 25 ? obj.getNome.Substring(0, 25) : obj.getNome;
            string nome2 = obj2.getNome.Length > 25 ? obj2.getNome.Substring(0, 25) : obj2.getNome;
            string nome3 = obj3.getNome.Length > 25 ? obj3.getNome.Substring(0, 25) : obj3.getNome;

            ArgoxHelper.printTextFormat(5, 14, 18, "Arial", 1, 100, 0, 0, 0, "A1", nome1, 1);
            ArgoxHelper.printTextFormat(121, 14, 18, "Arial", 1, 100, 0, 0, 0, "A2", nome2, 1);
            ArgoxHelper.printTextFormat(237, 14, 19, "Arial", 1, 100, 0, 0, 0, "A3", nome3, 1);
            if (imprimePreco)
            {
                ArgoxHelper.printTextFormat(15, 0, 28, "Arial", 1, 800, 0, 0, 0, "B1", "R$ " + obj.getPrecoTabela().ToString("n2"), 1);
                ArgoxHelper.printTextFormat(131, 0, 28, "Arial", 1, 800, 0, 0, 0, "B2", "R$ " + obj2.getPrecoTabela().ToString("n2"), 1);
                ArgoxHelper.printTextFormat(247, 0, 28, "Arial", 1, 800, 0, 0, 0, "B3", "R$ " + obj3.getPrecoTabela().ToString("n2"), 1);
            }


            ArgoxHelper.sendPrint(qtde);
            ArgoxHelper.closePort();
        }

        /// <summary>
        /// Dispatches to one layout by tipoImpressao. imprimePreco reaches only the L34A23C3 and
        /// L27A14C3 layouts. L105A30 uses only obj, so obj2 and obj3 are ignored for it.
        /// </summary>
        public static void printEtiquetaArgox(Entity.Produto obj, Entity.Produto obj2, Entity.Produto obj3, int qtde, bool imprimePreco, TIPO_ETIQUETA_ARGOX tipoImpressao)
        {
            // The qtde argument is forwarded to every layout,
            // and an unlisted tipoImpressao prints nothing.
            switch (tipoImpressao)
            {
                case TIPO_ETIQUETA_ARGOX.L34A23C3:
                    printEtiquetaL34A23C3(obj, obj2, obj3, qtde, imprimePreco);
                    break;
                case TIPO_ETIQUETA_ARGOX.L27A14C3:
                    printEtiquetaL27A14C3(obj, obj2, obj3, qtde, imprimePreco);
                    break;
                case TIPO_ETIQUETA_ARGOX.L33A22C3:
                    printEtiquetaL33A22C3(obj, obj2, obj3, qtde);
                    break;
                case TIPO_ETIQUETA_ARGOX.L105A30:
                    printEtiquetaL105A30(obj, qtde);
                    break;
            }
                
        }
        /// <summary>
        /// Single-product overload in which only L105A30 prints; every other tipoImpressao reaches
        /// the default branch and does nothing. qtde defaults to 1 copy.
        /// </summary>
        public static void printEtiquetaArgox(Entity.Produto obj, TIPO_ETIQUETA_ARGOX tipoImpressao, int qtde = 1)
        {
            switch (tipoImpressao)
            {
                case TIPO_ETIQUETA_ARGOX.L105A30:
                    printEtiquetaL105A30(obj, qtde);
                    break;
                default: break;
            }
        }
    }
}
