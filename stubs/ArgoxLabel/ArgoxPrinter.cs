// Stand-in for the API that the 32- and 64-bit Argox label printer DLLs share (not served by any registry): no printer is attached, so every printer call answers NO_PRINTER.
using System;

namespace ArgoxLabel
{
    public abstract class ArgoxPrinter
    {
        /// <summary>Any result other than 0 is a failure.</summary>
        const Int32 NO_PRINTER = -1;

        public static IntPtr A_Get_DLL_Version(int nShowMessage) => IntPtr.Zero;

        /// <summary>No USB printer is attached, so the enumeration is empty.</summary>
        public static Int32 A_GetUSBBufferLen() => 0;

        public static Int32 A_EnumUSB(Byte[] buf) => NO_PRINTER;

        public static Int32 A_GetUSBDeviceInfo(Int32 nPort, Byte[] pDeviceName, out Int32 pDeviceNameLen, Byte[] pDevicePath, out Int32 pDevicePathLen)
        {
            pDeviceNameLen = 0;
            pDevicePathLen = 0;
            return NO_PRINTER;
        }

        public static Int32 A_CreatePrn(Int32 selection, String filename) => NO_PRINTER;

        public static Int32 A_CreateUSBPort(Int32 nPort) => NO_PRINTER;

        public static Int32 A_Print_Out(Int32 width, Int32 height, Int32 copies, Int32 amount) => NO_PRINTER;

        /// <summary>Nothing was opened, so there is nothing to close.</summary>
        public static void A_ClosePrn() { }

        public static int A_Prn_Text(Int32 x, Int32 y, Int32 ori, Int32 font, Int32 type, Int32 hor_factor, Int32 ver_factor, Char mode, Int32 numeric, String data) => NO_PRINTER;

        public static Int32 A_Prn_Text_TrueType(Int32 x, Int32 y, Int32 FSize, String FType, Int32 Fspin, Int32 FWeight, Int32 FItalic, Int32 FUnline, Int32 FStrikeOut, String id_name, String data, Int32 mem_mode) => NO_PRINTER;

        public static Int32 A_Prn_Barcode(Int32 x, Int32 y, Int32 ori, Char type, Int32 narrow, Int32 width, Int32 height, Char mode, Int32 numeric, String data) => NO_PRINTER;

        public static Int32 A_Get_Graphic_ColorBMP(Int32 x, Int32 y, Int32 mem_mode, Char format, String filename) => NO_PRINTER;
    }
}
