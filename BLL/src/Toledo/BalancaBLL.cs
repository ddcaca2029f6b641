using System.IO.Ports;
using Entity;

namespace BLL.Toledo
{
    /// <summary>
    /// Reads the checkout scale set up in the printer settings (Impressoras: port, baud rate, data
    /// bits, parity) through the Toledo P05 protocol.
    /// </summary>
    public class BalancaBLL
    {
        private readonly StopBits stopBits;
        private readonly Handshake handshake;
        private readonly int readTimeout;
        private readonly int writeTimeout;
        private readonly bool dtrEnable;
        private readonly bool rtsEnable;

        /// <summary>
        /// While set, Read asks again until the scale gives a stable weight above zero; a window
        /// that closes clears it to stop a running read.
        /// </summary>
        public bool continuaLeitura { get; set; } = true;

        public BalancaBLL(StopBits stopBits, Handshake handshake, int readTimeout, int writeTimeout, bool dtrEnable, bool rtsEnable)
        {
            this.stopBits = stopBits == StopBits.None ? StopBits.One : stopBits;
            this.handshake = handshake;
            this.readTimeout = readTimeout;
            this.writeTimeout = writeTimeout;
            this.dtrEnable = dtrEnable;
            this.rtsEnable = rtsEnable;
        }

        /// <summary>
        /// Weight on the scale in kg.
        /// </summary>
        public decimal Read()
        {
            using (SerialPort serial = new SerialPort("COM" + Impressoras.balancaPorta, Impressoras.balancaBaundRate, (Parity)Impressoras.balancaParidade, Impressoras.balancaDataBits, stopBits))
            {
                serial.Handshake = handshake;
                serial.ReadTimeout = readTimeout;
                serial.WriteTimeout = writeTimeout;
                serial.DtrEnable = dtrEnable;
                serial.RtsEnable = rtsEnable;
                serial.Open();

                decimal peso = ToledoP05.lerPeso(serial);
                while (peso <= 0m && continuaLeitura)
                    peso = ToledoP05.lerPeso(serial);
                return peso;
            }
        }
    }
}
