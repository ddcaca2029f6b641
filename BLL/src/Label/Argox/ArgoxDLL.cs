/*
 * A static facade that routes every Argox label-printer call to either the 64-bit wrapper
 * (ArgoxLabelx64.Argox64) or the 32-bit wrapper (ArgoxLabel32x.Argox32). Each method makes the
 * same Environment.Is64BitProcess check and passes its arguments to the chosen wrapper unchanged.
 * It returns that wrapper's result as-is. The class holds no state, so it adds no ordering rules
 * of its own; any required call sequence comes from the wrappers.
 */
using System;

namespace BLL.Label.Argox
{
    public class ArgoxDLL
    {
        public static IntPtr A_Get_DLL_Version(int nShowMessage)
        {
            // The choice follows this process's bitness from
            // Environment.Is64BitProcess. It does not depend on the bitness of the
            // operating system.
            if (Environment.Is64BitProcess)
                return ArgoxLabelx64.Argox64.A_Get_DLL_Version(nShowMessage);
            else
                return ArgoxLabel32x.Argox32.A_Get_DLL_Version(nShowMessage);
        }

        /// <summary>
        /// The bitness branch is evaluated again on every call. It still always picks the same
        /// wrapper within one process, because a process's bitness cannot change while it runs.
        /// </summary>
        public static Int32 A_GetUSBBufferLen()
        {
            if (Environment.Is64BitProcess)
                return ArgoxLabelx64.Argox64.A_GetUSBBufferLen();
            else
                return ArgoxLabel32x.Argox32.A_GetUSBBufferLen();
        }

        /// <summary>
        /// The caller owns and sizes buf. Arrays are reference types, so anything the selected
        /// wrapper writes into buf is visible to the caller once this returns.
        /// </summary>
        public static Int32 A_EnumUSB(Byte[] buf)
        {
            if (Environment.Is64BitProcess)
                return ArgoxLabelx64.Argox64.A_EnumUSB(buf);
            else
                return ArgoxLabel32x.Argox32.A_EnumUSB(buf);
        }

        /// <summary>
        /// Both out lengths are assigned by whichever wrapper runs, since C# requires the callee to
        /// set out parameters. The name and path arrays are filled in place, as with A_EnumUSB.
        /// </summary>
        public static Int32 A_GetUSBDeviceInfo(Int32 nPort, Byte[] pDeviceName, out Int32 pDeviceNameLen, Byte[] pDevicePath, out Int32 pDevicePathLen)
        {
            if (Environment.Is64BitProcess)
                return ArgoxLabelx64.Argox64.A_GetUSBDeviceInfo(nPort, pDeviceName, out pDeviceNameLen, pDevicePath, out pDevicePathLen);
            else
                return ArgoxLabel32x.Argox32.A_GetUSBDeviceInfo(nPort, pDeviceName, out pDeviceNameLen, pDevicePath, out pDevicePathLen);
        }

        /// <summary>
        /// The selection and filename values are forwarded untouched. Their meaning and validation
        /// belong entirely to the wrapper.
        /// </summary>
        public static Int32 A_CreatePrn(Int32 selection, String filename)
        {
            if (Environment.Is64BitProcess)
                return ArgoxLabelx64.Argox64.A_CreatePrn(selection, filename);
            else
                return ArgoxLabel32x.Argox32.A_CreatePrn(selection, filename);
        }

        public static Int32 A_CreateUSBPort(Int32 nPort)
        {
            if (Environment.Is64BitProcess)
                return ArgoxLabelx64.Argox64.A_CreateUSBPort(nPort);
            else
                return ArgoxLabel32x.Argox32.A_CreateUSBPort(nPort);
        }

        /// <summary>
        /// The integer status from the wrapper is returned without any interpretation, so callers
        /// must check it themselves.
        /// </summary>
        public static Int32 A_Print_Out(Int32 width, Int32 height, Int32 copies, Int32 amount)
        {
            if (Environment.Is64BitProcess)
                return ArgoxLabelx64.Argox64.A_Print_Out(width, height, copies, amount);
            else
                return ArgoxLabel32x.Argox32.A_Print_Out(width, height, copies, amount);
        }

        /// <summary>
        /// This has no return value, so no close status from either wrapper reaches the caller.
        /// </summary>
        public static void A_ClosePrn()
        {
            if (Environment.Is64BitProcess)
                ArgoxLabelx64.Argox64.A_ClosePrn();
            else
                ArgoxLabel32x.Argox32.A_ClosePrn();
        }

        /// <summary>
        /// The Char mode and the String data are passed as managed types. Any conversion to native
        /// form happens inside the wrapper.
        /// </summary>
        public static int A_Prn_Text(Int32 x, Int32 y, Int32 ori, Int32 font, Int32 type, Int32 hor_factor, Int32 ver_factor, Char mode, Int32 numeric, String data)
        {
            if (Environment.Is64BitProcess)
                return ArgoxLabelx64.Argox64.A_Prn_Text(x, y, ori, font, type, hor_factor, ver_factor, mode, numeric, data);
            else
                return ArgoxLabel32x.Argox32.A_Prn_Text(x, y, ori, font, type, hor_factor, ver_factor, mode, numeric, data);
        }

        public static Int32 A_Prn_Text_TrueType(Int32 x, Int32 y, Int32 FSize, String FType, Int32 Fspin, Int32 FWeight, Int32 FItalic, Int32 FUnline, Int32 FStrikeOut, String id_name, String data, Int32 mem_mode)
        {
            if (Environment.Is64BitProcess)
                return ArgoxLabelx64.Argox64.A_Prn_Text_TrueType(x, y, FSize, FType, Fspin, FWeight, FItalic, FUnline, FStrikeOut, id_name, data, mem_mode);
            else
                return ArgoxLabel32x.Argox32.A_Prn_Text_TrueType(x, y, FSize, FType, Fspin, FWeight, FItalic, FUnline, FStrikeOut, id_name, data, mem_mode);
        }

        /// <summary>
        /// The barcode type is a Char, and so is the mode. Both are forwarded exactly as received,
        /// the same as in A_Prn_Text.
        /// </summary>
        public static Int32 A_Prn_Barcode(Int32 x, Int32 y, Int32 ori, Char type, Int32 narrow, Int32 width, Int32 height, Char mode, Int32 numeric, String data)
        {
            if (Environment.Is64BitProcess)
                return ArgoxLabelx64.Argox64.A_Prn_Barcode(x, y, ori, type, narrow, width, height, mode, numeric, data);
            else
                return ArgoxLabel32x.Argox32.A_Prn_Barcode(x, y, ori, type, narrow, width, height, mode, numeric, data);
        }

        /// <summary>
        /// The filename is forwarded as-is. Path resolution is left to the wrapper.
        /// </summary>
        public static Int32 A_Get_Graphic_ColorBMP(Int32 x, Int32 y, Int32 mem_mode, Char format, String filename)
        {
            if (Environment.Is64BitProcess)
                return ArgoxLabelx64.Argox64.A_Get_Graphic_ColorBMP(x, y, mem_mode, format, filename);
            else
                return ArgoxLabel32x.Argox32.A_Get_Graphic_ColorBMP(x, y, mem_mode, format, filename);
        }
  
    }
}
