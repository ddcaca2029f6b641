// Stand-in for Zen.Barcode (not served by any registry): draws Code 128 barcodes; ZXing.Net encodes the bars (start, data, mod-103 check symbol, stop).
using System.Drawing;
using ZXing.OneD;

namespace Zen.Barcode
{
    public abstract class BarcodeDraw
    {
        /// <summary>Draws the text as a barcode image whose bars are maxBarHeight pixels high.</summary>
        public abstract Image Draw(string text, int maxBarHeight);
    }

    public class Code128BarcodeDraw : BarcodeDraw
    {
        /// <summary>Width of one module in pixels, and of the blank margin on each side in modules.</summary>
        private const int Modulo = 1;
        private const int Margem = 10;

        public override Image Draw(string text, int maxBarHeight)
        {
            bool[] barras = new Code128Writer().encode(text);
            int largura = (barras.Length + 2 * Margem) * Modulo;

            var imagem = new Bitmap(largura, maxBarHeight);
            using (var g = Graphics.FromImage(imagem))
            {
                g.Clear(Color.White);
                for (int i = 0; i < barras.Length; i++)
                    if (barras[i])
                        g.FillRectangle(Brushes.Black, (Margem + i) * Modulo, 0, Modulo, maxBarHeight);
            }
            return imagem;
        }
    }

    public static class BarcodeDrawFactory
    {
        public static Code128BarcodeDraw Code128WithChecksum { get; } = new Code128BarcodeDraw();
    }
}
