/*
 * Holds a document range with typed values and owns two child lists, C870 and C890. QuantRegistros
 * counts this record with every nested level, while QuantRegistroUnico counts this record alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class RegistroC860
    {
        public string REG_001 { get; set; }
        public Int32 COD_MOD_002 { get; set; }
        public Int32 NR_SAT_003 { get; set; }
        public DateTime DT_DOC_004 { get; set; }
        public Int32 DOC_INI_005 { get; set; }
        public Int32 DOC_FIM_006 { get; set; }

        public List<RegistroC870> C870 { get; set; }
        public List<RegistroC890> C890 { get; set; }

        /// <summary>
        /// Both lists start empty so the two Sum calls in QuantRegistros never meet null.
        /// </summary>
        public RegistroC860()
        {
            C870 = new List<RegistroC870>();
            C890 = new List<RegistroC890>();
        }

        /// <summary>
        /// Each C870 adds its own C880 too. With REG_001 set, two filled C870 items where one has a
        /// filled C880, and one filled C890, the result is 1 + (2 + 1) + 1 = 5.
        /// </summary>
        public int QuantRegistros
        {
            get
            {
                if (REG_001.isEmpty())
                    return 0;

                return 1 + C870.Sum(i => i.QuantRegistros) + C890.Sum(i => i.QuantRegistros);
            }
        }

        /// <summary>
        /// Use this when a caller wants this record without its children; the result is 0 or 1.
        /// </summary>
        public int QuantRegistroUnico
        {
            get
            {
                if (REG_001.isEmpty())
                    return 0;

                return 1;
            }
        }
    }
}
