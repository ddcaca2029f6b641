/*
 * Defines a parent record with three child lists and the leaf types they contain, each reporting a
 * record count. A leaf reports 1 when its REG_001 is non-empty according to the isEmpty extension
 * and 0 otherwise. The parent applies the same test to itself and, if it passes, adds the three
 * child sums to its own 1. QuantRegistroUnico gives the parent's share without the children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    public class RegistroC860
    {
        public string REG_001 { get; set; }
        public string COD_MOD_002 { get; set; }
        public string NR_SAT_003 { get; set; }
        public DateTime DT_DOC_004 { get; set; }
        public DateTime DOC_INI_005 { get; set; }
        public DateTime DOC_FIM_006 { get; set; }

        // Registro Filho
        public List<RegistroC870> C870 { get; set; }
        public List<RegistroC880> C880 { get; set; }
        public List<RegistroC890> C890 { get; set; }

        /// <summary>
        /// Because all three lists are created here, QuantRegistros can sum them on any newly built
        /// record. Setting one to null through its setter would make Sum throw.
        /// </summary>
        public RegistroC860()
        {
            C870 = new List<RegistroC870>();
            C880 = new List<RegistroC880>();
            C890 = new List<RegistroC890>();
        }

        /// <summary>
        /// Example: REG_001 set, two C870 and three C880 with REG_001 set, and one C890 whose
        /// REG_001 is empty give 1 + 2 + 3 + 0 = 6. An empty parent REG_001 yields 0 without
        /// looking at the lists.
        /// </summary>
        public int QuantRegistros
        {
            get
            {
                return
                    (REG_001.isEmpty() ? 0 :
                        1 + C870.Sum(i => i.QuantRegistros) + C880.Sum(i => i.QuantRegistros) + C890.Sum(i => i.QuantRegistros));
            }
        }

        /// <summary>
        /// Yields 1 for the parent in the example above, not 6.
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

    public class RegistroC870
    {
        public string REG_001 { get; set; }
        public string COD_ITEM_002 { get; set; }
        public string CFOP_003 { get; set; }
        public decimal VL_ITEM_004 { get; set; }
        public decimal VL_DESC_005 { get; set; }
        public string CST_PIS_006 { get; set; }
        public decimal VL_BC_PIS_007 { get; set; }
        public decimal ALIQ_PIS_008 { get; set; }
        public decimal VL_PIS_009 { get; set; }
        public string CST_COFINS_010 { get; set; }
        public decimal VL_BC_COFINS_011 { get; set; }
        public decimal ALIQ_COFINS_012 { get; set; }
        public decimal VL_COFINS_013 { get; set; }
        public string COD_CTA_014 { get; set; }

        /// <summary>
        /// The child count comes from REG_001 alone, so a C870 whose amounts are all zero still
        /// adds 1.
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

    public class RegistroC880
    {
        public string REG_001 { get; set; }
        public string COD_ITEM_002 { get; set; }
        public string CFOP_003 { get; set; }
        public decimal VL_ITEM_004 { get; set; }
        public decimal VL_DESC_005 { get; set; }
        public string CST_PIS_006 { get; set; }
        public decimal QUANT_BC_PIS_007 { get; set; }
        public decimal ALIQ_PIS_QUANT_008 { get; set; }
        public decimal VL_PIS_009 { get; set; }
        public string CST_COFINS_010 { get; set; }
        public decimal QUANT_BC_COFINS_011 { get; set; }
        public decimal ALIQ_COFINS_QUANT_012 { get; set; }
        public decimal VL_COFINS_013 { get; set; }
        public string COD_CTA_014 { get; set; }

        public int QuantRegistros
        {
            get
            {
                return
                    (REG_001.isEmpty() ? 0 : 1);
            }
        }

    }

    public class RegistroC890
    {
        public string REG_001 { get; set; }
        public string NUM_PROC_002 { get; set; }
        public string IND_PROC_003 { get; set; }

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
