/*
 * Sends raw command strings straight to a Windows printer through the winspool API. AcionaGavetaNF
 * picks a character sequence by the configured printer model and passes it to Send_Command for the
 * printer named in Impressoras.gavetaPrint. Send_Command opens the printer, starts a RAW document
 * and page, writes the bytes, and then ends the page, ends the document and closes the printer, in
 * that order. The printer handle lives in one static field, so every call goes through the same
 * handle.
 */
using System;
using Entity;
using System.Windows;

namespace BLL.WinSpool
{
    public class Driver
    {
        /// <summary>
        /// Set by OpenPrinter and reset to IntPtr.Zero only after the page, the document and the
        /// printer have all closed successfully.
        /// </summary>
        private static IntPtr HandlePrinter;

        //Structure and API declarions:
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public class DOCINFOA
        {
            /// <summary>
            /// The fields are marshalled as ANSI strings in this order, matching the DOC_INFO_1
            /// layout that StartDocPrinter expects at level 1.
            /// </summary>
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string pDocName;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string pOutputFile;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string pDataType;
        }

        //Structure and API declarions:
        [System.Runtime.InteropServices.DllImport("winspool.Drv", EntryPoint = "OpenPrinterA", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern bool OpenPrinter([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string szPrinter, out IntPtr hPrinter, IntPtr pd);

        [System.Runtime.InteropServices.DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern bool ClosePrinter(IntPtr hPrinter);

        [System.Runtime.InteropServices.DllImport("winspool.Drv", EntryPoint = "StartDocPrinterA", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern bool StartDocPrinter(IntPtr hPrinter, Int32 level, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStruct)] DOCINFOA di);

        [System.Runtime.InteropServices.DllImport("winspool.Drv", EntryPoint = "EndDocPrinter", SetLastError = true, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern bool EndDocPrinter(IntPtr hPrinter);

        [System.Runtime.InteropServices.DllImport("winspool.Drv", EntryPoint = "StartPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern bool StartPagePrinter(IntPtr hPrinter);

        [System.Runtime.InteropServices.DllImport("winspool.Drv", EntryPoint = "EndPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern bool EndPagePrinter(IntPtr hPrinter);

        /// <summary>
        /// Sends dwCount bytes from pBytes to the open job and reports in dwWritten how many were
        /// actually written.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("winspool.Drv", EntryPoint = "WritePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, Int32 dwCount, out Int32 dwWritten);

        /// <summary>
        /// Builds a model-specific command string from character codes and sends it. The catch only
        /// rethrows, so any exception reaches the caller.
        /// </summary>
        public static void AcionaGavetaNF()
        {
            try
            {
                string Text;

                switch (Impressoras.gavetaPrint_Modelo)
                {
                    case Impressoras.MODELOS.Elgin:
                        Text = Convert.ToChar(27).ToString() + Convert.ToChar(112) + Convert.ToChar(0) + Convert.ToChar(48) + Convert.ToChar(0) + Convert.ToChar(255);
                        Send_Command(Text, Impressoras.gavetaPrint);
                        break;
                    case Impressoras.MODELOS.Generico:
                        Text = Convert.ToChar(27).ToString() + Convert.ToChar(112);
                        Send_Command(Text, Impressoras.gavetaPrint);
                        break;
                    case Impressoras.MODELOS.Epson:
                        Text = Convert.ToChar(27).ToString() + Convert.ToChar(112) + Convert.ToChar(0) + Convert.ToChar(48) + Convert.ToChar(255);
                        Send_Command(Text, Impressoras.gavetaPrint);
                        break;
                    case Impressoras.MODELOS.Star:
                        Text = Convert.ToChar(27).ToString() + Convert.ToChar(112) + Convert.ToChar(0) + Convert.ToChar(25) + Convert.ToChar(30);
                        Send_Command(Text, Impressoras.gavetaPrint);
                        break;
                    default:
                        // Models without their own case get four different sequences. Each
                        // Send_Command opens and closes its own job, so these go out as four
                        // separate documents.
                        Text = Convert.ToChar(27).ToString() + Convert.ToChar(118) + "2";
                        Send_Command(Text, Impressoras.gavetaPrint);

                        Text = Convert.ToChar(27).ToString() + Convert.ToChar(118) + Convert.ToChar(140);
                        Send_Command(Text, Impressoras.gavetaPrint);

                        Text = Convert.ToChar(27).ToString() + Convert.ToChar(112);
                        Send_Command(Text, Impressoras.gavetaPrint);

                        Text = Convert.ToChar(27).ToString() + Convert.ToChar(112) + Convert.ToChar(0) + Convert.ToChar(48) + Convert.ToChar(0) + Convert.ToChar(255);
                        Send_Command(Text, Impressoras.gavetaPrint);
                        break;
                }
                
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Sends cmdText unchanged as one RAW job to the named printer. If OpenPrinter fails, the
        /// method returns without any message.
        /// </summary>
        public static void Send_Command(string cmdText, string printName)
        {
            try
            {
                bool lReturn = OpenPrinter(printName, out HandlePrinter, IntPtr.Zero);
                if (lReturn == false)
                {
                    return;
                }

                DOCINFOA lDocInfo = new DOCINFOA();
                lDocInfo.pDocName = "Comando";
                lDocInfo.pOutputFile = null;
                // The RAW data type makes the spooler hand the bytes to the printer without driver
                // formatting.
                lDocInfo.pDataType = "RAW";

                // Start a document. 
                if (StartDocPrinter(HandlePrinter, 1, lDocInfo) == true)
                {
                    // Start a page. 
                    StartPagePrinter(HandlePrinter);
                }

                if (HandlePrinter == IntPtr.Zero)
                    return;
                // Send print job. 

                IntPtr lpBytes = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(cmdText);
                int dwBytesWritten = 0;
                // The string was copied to unmanaged memory as ANSI, and its character count is
                // passed as the byte count.
                bool lSucess = WritePrinter(HandlePrinter, lpBytes, cmdText.Length, out dwBytesWritten);
                // Blocks the calling thread for half a second after each write. The default branch
                // of AcionaGavetaNF makes four sends, so it takes at least two seconds.
                System.Threading.Thread.Sleep(500);
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(lpBytes);
                // A nonzero value from Marshal.GetExceptionCode is shown to the user in a message
                // box, and the job is still ended afterwards.
                int lastError = System.Runtime.InteropServices.Marshal.GetExceptionCode();
                if (lastError != 0)
                {
                    MessageBox.Show("Erro codigo: " + lastError.ToString() + " enviando linha para impressora.");
                }

                if (HandlePrinter == IntPtr.Zero)
                    return;
                // The three closing steps are chained: each runs only if the previous one returned
                // true, and HandlePrinter is cleared only when all three succeed.
                if (EndPagePrinter(HandlePrinter) == true)
                {
                    // End a document. 
                    if (EndDocPrinter(HandlePrinter) == true)
                    {
                        // Close the printer. 
                        if (ClosePrinter(HandlePrinter) == true)
                        {
                            HandlePrinter = IntPtr.Zero;
                            return;
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

    }
}
