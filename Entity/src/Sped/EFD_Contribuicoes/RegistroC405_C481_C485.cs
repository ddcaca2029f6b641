/*
 * Models a parent record type with two child lists, plus a standalone leaf type, and gives each a
 * count used to tally records. A parent counts itself plus whatever its children report, so totals
 * roll up from the leaves. Every count depends on REG_001 being non-empty according to the isEmpty
 * extension. RegistroC489 keeps its own count and is not held in either list here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    public class RegistroC405
    {
        public string REG_001 { get; set; }
        public DateTime DT_DOC_002 { get; set; }
        public string CRO_003 { get; set; }
        public string CRZ_004 { get; set; }
        public string NUM_COO_FIN_005 { get; set; }
        public decimal GT_FIN_006 { get; set; }
        public decimal VL_BRT_007 { get; set; }

        // Registro Filho
        public List<RegistroC481> C481 { get; set; }
        public List<RegistroC485> C485 { get; set; }

        /// <summary>
        /// Creates both child lists up front so QuantRegistros can call Sum on them without a null
        /// check. Replacing a list with null through its setter makes that getter throw
        /// ArgumentNullException.
        /// </summary>
        public RegistroC405()
        {
            C481 = new List<RegistroC481>();
            C485 = new List<RegistroC485>();
        }

        /// <summary>
        /// Total for this record and its children: 0 when REG_001 is empty, even if children exist,
        /// and otherwise 1 plus each child's count. Example: REG_001 set, two C481 with REG_001 set
        /// and one C485 with it empty gives 1 + 2 + 0 = 3.
        /// </summary>
        public int QuantRegistros
        {
            get
            {
                return
                    (REG_001.isEmpty() ? 0 :
                        1 + C481.Sum(i => i.QuantRegistros) + C485.Sum(i => i.QuantRegistros));
            }
        }

        /// <summary>
        /// Counts only this record and ignores the children, so it stays 1 where QuantRegistros
        /// above gives 3.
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

    public class RegistroC481
    {
        public string REG_001 { get; set; }
        public string CST_PIS_002 { get; set; }
        public decimal VL_ITEM_003 { get; set; }
        public decimal VL_BC_PIS_004 { get; set; }
        public decimal ALIQ_PIS_005 { get; set; }
        public decimal QUANT_BC_PIS_006 { get; set; }
        public decimal ALIQ_PIS_QUANT_007 { get; set; }
        public decimal VL_PIS_008 { get; set; }
        public string COD_ITEM_009 { get; set; }
        public string COD_CTA_010 { get; set; }

        public int QuantRegistros
        {
            get
            {
                return
                    (REG_001.isEmpty() ? 0 : 1);
            }
        }

    }

    public class RegistroC485
    {
        public string REG_001 { get; set; }
        public string CST_COFINS_002 { get; set; }
        public decimal VL_ITEM_003 { get; set; }
        public decimal VL_BC_COFINS_004 { get; set; }
        public decimal ALIQ_COFINS_005 { get; set; }
        public decimal QUANT_BC_COFINS_006 { get; set; }
        public decimal ALIQ_COFINS_QUANT_007 { get; set; }
        public decimal VL_COFINS_008 { get; set; }
        public string COD_ITEM_009 { get; set; }
        public string COD_CTA_010 { get; set; }

        public int QuantRegistros
        {
            get
            {
                return
                    (REG_001.isEmpty() ? 0 : 1);
            }
        }

    }

    public class RegistroC489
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
