/*
 * Defines a parent record with three child lists and the leaf types stored in them, and gives each
 * a count that feeds a record tally. Counting rolls up: each leaf returns 1 or 0 from its REG_001.
 * The parent adds these to its own 1 only when its own REG_001 is non-empty according to isEmpty.
 * Field values play no part in any count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    public class RegistroC500
    {
        public string REG_001 { get; set; }
        public string COD_PART_002 { get; set; }
        public string COD_MOD_003 { get; set; }
        public string COD_SIT_004 { get; set; }
        public string SER_005 { get; set; }
        public string SUB_006 { get; set; }
        public string NUM_DOC_007 { get; set; }
        public DateTime DT_DOC_008 { get; set; }
        public DateTime DT_ENT_009 { get; set; }
        public decimal VL_DOC_010 { get; set; }
        public decimal VL_ICMS_011 { get; set; }
        public string COD__INF_012 { get; set; }
        public decimal VL_PIS_013 { get; set; }
        public decimal VL_COFINS_014 { get; set; }
        public string CHV_DOCe_015 { get; set; }

        // Registro Filho
        public List<RegistroC501> C501 { get; set; }
        public List<RegistroC505> C505 { get; set; }
        public List<RegistroC509> C509 { get; set; }

        /// <summary>
        /// Initialising the three lists here lets QuantRegistros sum them on a freshly built
        /// record. Swapping one for null through its public setter would make Enumerable.Sum throw.
        /// </summary>
        public RegistroC500()
        {
            C501 = new List<RegistroC501>();
            C505 = new List<RegistroC505>();
            C509 = new List<RegistroC509>();
        }

        /// <summary>
        /// Returns 0 for an empty REG_001 whatever the children hold, and otherwise 1 plus the
        /// three child sums. Example: two C501 and two C505 with REG_001 set and one C509 with it
        /// empty give 1 + 2 + 2 + 0 = 5.
        /// </summary>
        public int QuantRegistros
        {
            get
            {
                return
                    (REG_001.isEmpty() ? 0 :
                        1 + C501.Sum(i => i.QuantRegistros) + C505.Sum(i => i.QuantRegistros) + C509.Sum(i => i.QuantRegistros));
            }
        }

        /// <summary>
        /// Counts the parent line alone, giving 1 in the example above where the full tally is 5.
        /// </summary>
        public int QuantRegistroUnico
        {
            get
            {
                return
                    (REG_001.isEmpty() ? 0 : 1);
            }
        }

    }

    public class RegistroC501
    {
        public string REG_001 { get; set; }
        public string CST_PIS_002 { get; set; }
        public decimal VL_ITEM_003 { get; set; }
        public string NAT_BC_CRED_004 { get; set; }
        public decimal VL_BC_PIS_005 { get; set; }
        public decimal ALIQ_PIS_006 { get; set; }
        public decimal VL_PIS_007 { get; set; }
        public string COD_CTA_008 { get; set; }

        /// <summary>
        /// Gated on REG_001 only, so a C501 with every other field left at its default still counts
        /// as 1.
        /// </summary>
        public int QuantRegistros
        {
            get
            {
                return
                    (REG_001.isEmpty() ? 0 : 1);
            }
        }

    }

    public class RegistroC505
    {
        public string REG_001 { get; set; }
        public string CST_COFINS_002 { get; set; }
        public decimal VL_ITEM_003 { get; set; }
        public string NAT_BC_CRED_004 { get; set; }
        public decimal VL_BC_COFINS_005 { get; set; }
        public decimal ALIQ_COFINS_006 { get; set; }
        public decimal VL_COFINS_007 { get; set; }
        public string COD_CTA_008 { get; set; }

        public int QuantRegistros
        {
            get
            {
                return
                    (REG_001.isEmpty() ? 0 : 1);
            }
        }

    }

    public class RegistroC509
    {
        public string REG_001 { get; set; }
        public string NUM_PROC_002 { get; set; }
        public decimal IND_PROC_003 { get; set; }

        public int QuantRegistros
        {
            get
            {
                return
                    (REG_001.isEmpty() ? 0 : 1);
            }
        }

    }

}
