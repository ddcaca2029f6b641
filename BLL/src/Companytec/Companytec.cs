/*
 * Declares P/Invoke entry points in companytec.dll for opening and closing serial or socket
 * connections, reading state, sales and totals, and setting prices per bico. Wrappers convert the
 * native ANSI string pointers to .NET strings and treat a reply as valid only when it contains a
 * parenthesis. getHistoricoAbastecimento advances the native sale cursor after each valid reply,
 * so repeated calls walk through the stored sales.
 */
using System;
using System.Text;
using System.Resources;
using System.Runtime.InteropServices;
using System.Data;
using System.Text.RegularExpressions;
using Entity;
using Util;
using Util.Extensions;

namespace BLL.Companytec
{
    public class Companytec
    {
        [DllImport("companytec.dll")]
        public static extern int C_OpenSerial(int porta);

        [DllImport("companytec.dll")]
        public static extern int C_CloseSerial();

        [DllImport("companytec.dll")]
        public static extern int C_OpenSocket(string ip);

        [DllImport("companytec.dll")]
        public static extern int C_CloseSocket();

        [DllImport("companytec.dll")]
        public static extern void C_NextSale();

        [DllImport("companytec.dll")]
        private static extern IntPtr C_readState();

        [DllImport("companytec.dll")]
        private static extern IntPtr C_Visualize();

        [DllImport("companytec.dll")]
        private static extern IntPtr C_GetSalePAF();

        [DllImport("companytec.dll")]
        private static extern Int32 C_ReadTotalsVolume(IntPtr bico);

        [DllImport("companytec.dll")]
        private static extern Int32 C_ReadTotalsCash(IntPtr bico);

        [DllImport("companytec.dll")]
        private static extern Int32 C_PresetPump(IntPtr bico, IntPtr valor);

        [DllImport("companytec.dll")]
        private static extern Int32 C_SetPrice(IntPtr bico, IntPtr valor);

        [DllImport("companytec.dll")]
        private static extern String C_SendReceiveText(String command);

        public static string getHistoricoAbastecimento()
        {
            // A reply with "(" or ")" counts as a sale, and C_NextSale moves on so the next call
            // returns the following one; any other reply leaves the cursor where it is.
            string valor = Marshal.PtrToStringAnsi(C_GetSalePAF());
            if (Regex.IsMatch(valor, "[()]"))
                C_NextSale();
            return valor;
        }

        public static void sendCommand(String command)
        {
            C_SendReceiveText(command);
        }

        /// <summary>
        /// Sums the ASCII bytes, keeps the low 8 bits and formats them as two uppercase hex digits:
        /// "AB" gives 65 + 66 = 131, returned as "83".
        /// </summary>
        private static string CalculateChecksum(string dataToCalculate)
        {
            byte[] byteToCalculate = Encoding.ASCII.GetBytes(dataToCalculate);
            int checksum = 0;
            foreach (byte singlebyte in byteToCalculate)
            {
                checksum += singlebyte;
            }
            checksum = (checksum & 0xFF);
            return checksum.ToString("X2");
        }

        public static string getStatusCanais()
        {
            IntPtr RawString = C_readState();
            String canais = Marshal.PtrToStringAnsi(RawString);
            // Replies without a parenthesis are reported as the literal "FALHA".
            if (Regex.IsMatch(canais, "[()]"))
                return canais;
            else
                return "FALHA";
        }

        public static string getAbastecimentosVisualize()
        {
            IntPtr RawString = C_Visualize();
            String abastecimentos = Marshal.PtrToStringAnsi(RawString);
            // Needs a parenthesis and more than three characters; anything else becomes an empty
            // string.
            if (Regex.IsMatch(abastecimentos, "[()]") && abastecimentos.Length > 3)
                return abastecimentos;
            else
                return string.Empty;
        }

        public static bool setPriceOnBico(string bico, decimal preco)
        {
            // Scales the price by 1000 and keeps the first four characters of its text, so 4.599
            // becomes "4599.000" and then "4599".
            string valor = (preco * 1000).ToString().Substring(0, 4);
            IntPtr pBico = Marshal.StringToCoTaskMemAnsi(bico);
            IntPtr valorfinal = Marshal.StringToCoTaskMemAnsi(valor);
            int retorno = C_SetPrice(pBico, valorfinal);
            // Success is a native return of exactly 1.
            return (retorno == 1);
        }
    }
}
