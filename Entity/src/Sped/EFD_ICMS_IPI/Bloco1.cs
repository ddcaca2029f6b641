/*
 * Holds the records of block 1 as one object tree and reports how many of them are filled. The
 * constructor gives every slot an object, so QuantRegistros can be read at once. That property
 * adds each child's own count, and list children are summed item by item.
 */
using System.Collections.Generic;
using System.Linq;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Bloco1
    {
        public Registro1001 R1001 { get; set; }
        public Registro1010 R1010 { get; set; }
        public List<Registro1600> R1600 { get; set; }
        public List<Registro1700> DocumentBooklets { get; set; }
        public Registro1990 R1990 { get; set; }

        /// <summary>
        /// Lists start empty rather than null, because Enumerable.Sum throws on a null source;
        /// single records left with an empty REG_001 add 0.
        /// </summary>
        public Bloco1()
        {
            R1001 = new Registro1001();
            R1010 = new Registro1010();
            R1600 = new List<Registro1600>();
            DocumentBooklets = new List<Registro1700>();
            R1990 = new Registro1990();
        }

        public int QuantRegistros
        {
            get
            {
                // Registro1700 entries also count their BookletRanges, so one filled booklet with
                // two filled ranges adds 3.
                return R1001.QuantRegistros +
                       R1010.QuantRegistros +
                       R1600.Sum(i => i.QuantRegistros) +
                       DocumentBooklets.Sum(i => i.QuantRegistros) +
                       R1990.QuantRegistros;
            }
        }
    }
}
