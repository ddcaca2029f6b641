/*
 * Holds an int COD_INF and a TXT_COMPL string, and owns lists of C111 through C116 created in the
 * constructor. QuantRegistros returns 0 for the whole branch when REG_001 is empty. Otherwise it
 * adds this record's own line to each child's count.
 */
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class RegistroC110
    {
        public RegistroC110()
        {
            C111 = new List<RegistroC111>();
            C112 = new List<RegistroC112>();
            C113 = new List<RegistroC113>();
            C114 = new List<RegistroC114>();
            C115 = new List<RegistroC115>();
            C116 = new List<RegistroC116>();

        }

        public string REG_001 { get; set; }

        public int COD_INF_002 { get; set; }

        public string TXT_COMPL_003 { get; set; }

        public List<RegistroC111> C111 { get; set; }

        public List<RegistroC112> C112 { get; set; }

        public List<RegistroC113> C113 { get; set; }

        public List<RegistroC114> C114 { get; set; }

        public List<RegistroC115> C115 { get; set; }

        public List<RegistroC116> C116 { get; set; }

        /// <summary>
        /// Example: a filled record with two filled C111 and one filled C113 gives 1 + 2 + 1 = 4.
        /// Clearing REG_001 drops the result to 0 whatever the children hold.
        /// </summary>
        public int QuantRegistros => StringExtension.isEmpty(this.REG_001)? 0 :  1 + this.C111.Sum(i => i.QuantRegistros) + this.C112.Sum(i => i.QuantRegistros) + this.C113.Sum(i => i.QuantRegistros) + this.C114.Sum(i => i.QuantRegistros) + this.C115.Sum(i => i.QuantRegistros) + this.C116.Sum(i => i.QuantRegistros);
    }
}
