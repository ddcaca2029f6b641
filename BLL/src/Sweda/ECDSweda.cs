/*
 * Declares the native entry points of ecdSweda.dll for managed code: terminal start-up and
 * shutdown, per-terminal connect and disconnect, barcode receipt, price or not-found replies,
 * address conversion, and configuration read and write. Terminals are identified by an stAddress
 * passed by reference. The Win32 BOOL results are mapped to bool by the default marshaller. Text
 * that comes back from the library travels through unmanaged buffers that the caller passes as
 * IntPtr.
 */
using System;
using System.Runtime.InteropServices;

namespace BLL.Sweda
{
    public class ECDSweda
    {
        [DllImport("ecdSweda.dll", CallingConvention = CallingConvention.StdCall)]
        public  static extern  bool bInitialize(IntPtr HWND);


        [DllImport("ecdSweda.dll", CallingConvention = CallingConvention.StdCall )]
        public static extern bool bTerminate();
 
        [DllImport("ecdSweda.dll", CallingConvention = CallingConvention.StdCall )]
        public static extern void vGetMsgWinReceiveDataTC(ref uint MsgWinReg);


        [DllImport("ecdSweda.dll", CallingConvention = CallingConvention.StdCall )]
        public static extern bool bReceiveBarcode(ref stAddress ID, IntPtr BarCode);


        [DllImport("ecdSweda.dll", CallingConvention = CallingConvention.StdCall )]
        public static extern bool bSendProdNotFound(ref stAddress ID);


       [DllImport("ecdSweda.dll", CallingConvention = CallingConvention.StdCall )]
        public static extern bool bSendProdPriceTC50X(ref stAddress ID, String NameProd, String Price);

       [DllImport("ecdSweda.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern bool  bConnect(ref stAddress ID);
 
       /// <summary>
       /// No CallingConvention is given here, so the default Winapi applies, which on Windows x86
       /// is StdCall like the declarations that state it.
       /// </summary>
       [DllImport("ecdSweda.dll")]
        public static extern bool  bDisconnect( ref stAddress ID);
 
       [DllImport("ecdSweda.dll")]
        public static extern bool  CloseTerminal( ref stAddress ID);


       [DllImport("ecdSweda.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void Inet_NtoA(UInt32 IP,IntPtr SIP);


       [DllImport("ecdSweda.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern UInt32 Inet_Addr(String sIP);


       /// <summary>
       /// String parameters with no CharSet are marshalled as null-terminated ANSI strings, and a
       /// null String is passed as a null pointer.
       /// </summary>
       [DllImport("ecdSweda.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern bool SendConfiguration(String ip, String ip_cliente, String ip_server, String mascara, String linha1, String linha2, String linha3, String linha4, String tempo) ;


        /// <summary>
        /// Each parameter after ip is a raw pointer, so every one of these buffers must be
        /// allocated by the caller before the call and released after it.
        /// </summary>
        [DllImport("ecdSweda.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern bool GetConfigurationNew(String ip, IntPtr ip_cliente, IntPtr ip_server, IntPtr mascara, IntPtr linha1, IntPtr linha2, IntPtr linha3, IntPtr linha4, IntPtr tempo, IntPtr gateway, IntPtr linha5, IntPtr linha6, IntPtr linha7, IntPtr linha8);


        [DllImport("ecdSweda.dll")]
        public static extern bool GetConfiguration(String ip, IntPtr dados);
 
        /// <summary>
        /// The fields keep sequential layout, so native code sees the 32-bit Ip followed by the
        /// 16-bit Port; passing it by ref hands the library a pointer to this struct.
        /// </summary>
        public struct stAddress 
        {
           [MarshalAs( UnmanagedType.U4 ) ] public UInt32 Ip ;  
           [MarshalAs( UnmanagedType.U2 ) ] public UInt16 Port;
         };
    }
}
