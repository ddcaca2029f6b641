using Util.Exceptions;

namespace BLL.Label.Argox
{
    /// <summary>
    /// The steps of an Argox label job: open the USB port, place texts and images, print the
    /// copies, close the port. Positions are in printer dots.
    /// </summary>
    public class ArgoxHelper
    {
        public static void openPort()
        {
            if (ArgoxDLL.A_CreateUSBPort(1) != 0)
                throw new ExceptionFP("Impressora Argox não encontrada na porta USB");
        }

        public static void printText(int x, int y, int ori, int font, int type, int hor_factor, int ver_factor, char mode, int numeric, string data)
        {
            ArgoxDLL.A_Prn_Text(x, y, ori, font, type, hor_factor, ver_factor, mode, numeric, data);
        }

        /// <summary>Text in a TrueType font; id_name names the field in the printer's memory (mem_mode).</summary>
        public static void printTextFormat(int x, int y, int fontSize, string fontName, int spin, int weight, int italic, int underline, int strikeOut, string id_name, string data, int mem_mode)
        {
            ArgoxDLL.A_Prn_Text_TrueType(x, y, fontSize, fontName, spin, weight, italic, underline, strikeOut, id_name, data, mem_mode);
        }

        /// <summary>Places a BMP file, such as the barcode images the labels save beforehand.</summary>
        public static void printIMG(int x, int y, string file)
        {
            ArgoxDLL.A_Get_Graphic_ColorBMP(x, y, 1, 'B', file);
        }

        public static void sendPrint(int copies)
        {
            ArgoxDLL.A_Print_Out(1, 1, copies, 1);
        }

        public static void closePort()
        {
            ArgoxDLL.A_ClosePrn();
        }
    }
}
