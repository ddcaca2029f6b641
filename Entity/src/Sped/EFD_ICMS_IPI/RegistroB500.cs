/*
 * Holds receipt and professional totals as strings and owns a list of RegistroB510 entries.
 * QuantRegistros counts this record plus its filled entries, and gives 0 when REG_001.isEmpty() is
 * true.
 */
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class RegistroB500
    {
        public string REG_001 { get; set; }
        public string VL_REC_002 { get; set; }
        public string QTD_PROF_003 { get; set; }
        public string VL_OR_004 { get; set; }

        public List<RegistroB510> b510 { get; set; }

        public RegistroB500()
        {
            b510 = new List<RegistroB510>();
        }

        public int QuantRegistros
        {
            get
            {
                if (REG_001.isEmpty())
                    return 0;

                // With REG_001 set and two filled b510 entries, the result is 1 + 2 = 3.
                return 1 + b510.Sum(i => i.QuantRegistros);
            }
        }
    }
}
