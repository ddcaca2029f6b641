/*
 * Holds a release record with an Ide, validity span ValidadeIN to ValidadeFN, serial type number
 * and Cnpj; new instances start empty, with equal fixed dates and type 0.
 */
using System;
using Util.Extensions;

namespace Entity
{
    public class Liberacao
    {
        public Guid Ide { get; set; }
        public DateTime ValidadeIN { get; set; }
        public DateTime ValidadeFN { get; set; }
        public int TipoSerial { get; set; }
        public string Cnpj { get; set; }

        public Liberacao()
        {
            Ide = Guid.Empty;
            ValidadeIN = new DateTime(1900, 1, 1);
            ValidadeFN = new DateTime(1900, 1, 1);
            TipoSerial = Keys.TIPO.MIBEVIO.toInt();
            Cnpj = string.Empty;
        }
    }
}
