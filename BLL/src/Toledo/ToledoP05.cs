using System;
using System.Globalization;
using System.IO.Ports;
using System.Text;
using System.Threading;
using Util.Exceptions;

namespace BLL.Toledo
{
    /// <summary>
    /// The Toledo P05 serial protocol of the checkout scale: the computer sends ENQ and the scale
    /// answers STX, five digits of weight in grams (or IIIII unstable, NNNNN negative, SSSSS overload) and ETX.
    /// </summary>
    public class ToledoP05
    {
        public const byte ENQ = 0x05;
        public const byte STX = 0x02;
        public const byte ETX = 0x03;

        /// <summary>
        /// Reads one weight in kg from the scale on COM{porta}; an unstable reading gives 0.
        /// </summary>
        public static decimal getPeso(int porta, int baudRate, int dataBits, int paridade)
        {
            using (SerialPort serial = new SerialPort("COM" + porta, baudRate, (Parity)paridade, dataBits, StopBits.One))
            {
                serial.ReadTimeout = 1500;
                serial.WriteTimeout = 1500;
                serial.Open();
                return lerPeso(serial);
            }
        }

        /// <summary>
        /// Sends ENQ on the open port and reads the answer up to ETX.
        /// </summary>
        public static decimal lerPeso(SerialPort serial)
        {
            serial.DiscardInBuffer();
            serial.Write(new byte[] { ENQ }, 0, 1);
            Thread.Sleep(100);

            StringBuilder resposta = new StringBuilder();
            int b;
            while ((b = serial.ReadByte()) != ETX)
                if (b != STX) resposta.Append((char)b);
            return interpretar(resposta.ToString());
        }

        /// <summary>
        /// Weight in kg from the answer between STX and ETX: "01234" is 1.234 kg; an unstable
        /// reading (I) is 0; a negative (N) or overloaded (S) one is refused.
        /// </summary>
        public static decimal interpretar(string resposta)
        {
            string valor = resposta.Trim();
            if (valor.Length == 0 || valor.StartsWith("I")) return 0m;
            if (valor.StartsWith("N")) throw new ExceptionFP("Peso negativo na balança.");
            if (valor.StartsWith("S")) throw new ExceptionFP("Sobrecarga na balança.");
            if (!long.TryParse(valor, NumberStyles.None, CultureInfo.InvariantCulture, out long gramas))
                throw new ExceptionFP("Resposta inválida da balança: " + valor);
            return gramas / 1000m;
        }
    }
}
