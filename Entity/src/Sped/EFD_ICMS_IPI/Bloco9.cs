/*
 * Groups the 9 block's records: a single 9001, a list of 9900 and a single 9990 and 9999. All of
 * them start empty so that QuantRegistros can total them straight away.
 */
using System.Collections.Generic;
using System.Linq;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Bloco9
    {
        public Bloco9()
        {
            R9001 = new Registro9001();
            R9900 = new List<Registro9900>();
            R9990 = new Registro9990();
            R9999 = new Registro9999();
        }

        public Registro9001 R9001 { get; set; }

        public List<Registro9900> R9900 { get; set; }

        public Registro9990 R9990 { get; set; }

        public Registro9999 R9999 { get; set; }

        /// <summary>
        /// Example: 9001 filled, three filled 9900 and one empty 9900, then 9990 and 9999 filled,
        /// gives 1 + 3 + 1 + 1 = 6.
        /// </summary>
        public int QuantRegistros => R9001.QuantRegistros + this.R9900.Sum(i => i.QuantRegistros) + this.R9990.QuantRegistros + this.R9999.QuantRegistros;
    }
}
