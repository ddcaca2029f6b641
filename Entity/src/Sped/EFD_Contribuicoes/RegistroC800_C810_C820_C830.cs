/*
 * Defines a parent record with three child lists plus the leaf types stored in them, each able to
 * report how many records it represents. Counts roll upward: every leaf yields 1 or 0 from its own
 * REG_001. The parent adds its own 1 to their sum only when its REG_001 is non-empty according to
 * the isEmpty extension. Record totals therefore depend only on which REG_001 values are filled,
 * not on the amounts or codes in other fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    public class RegistroC800
    {
        public string REG_001 { get; set; }
        public string COD_MOD_002 { get; set; }
        public string COD_SIT_003 { get; set; }
        public string NUM_CFE_004 { get; set; }
        public DateTime DT_DOC_005 { get; set; }
        public decimal VL_CFE_006 { get; set; }
        public decimal VL_PIS_007 { get; set; }
        public decimal VL_COFINS_008 { get; set; }
        public string CNPJ_CPF_009 { get; set; }
        public string NR_SAT_010 { get; set; }
        public string CHV_CFE_011 { get; set; }
        public decimal VL_DESC_012 { get; set; }
        public decimal VL_MERC_013 { get; set; }
        public decimal VL_OUT_DA_014 { get; set; }
        public decimal VL_ICMS_015 { get; set; }
        public decimal VL_PIS_ST_016 { get; set; }
        public decimal VL_COFINS_ST_017 { get; set; }

        // Registro Filho
        public List<RegistroC810> C810 { get; set; }
        public List<RegistroC820> C820 { get; set; }
        public List<RegistroC830> C830 { get; set; }

        /// <summary>
        /// Populating the three lists at construction is what lets QuantRegistros call Sum with no
        /// null check. A null assigned later through a setter makes that call throw
        /// ArgumentNullException.
        /// </summary>
        public RegistroC800()
        {
            C810 = new List<RegistroC810>();
            C820 = new List<RegistroC820>();
            C830 = new List<RegistroC830>();
        }

        /// <summary>
        /// Worked case: REG_001 set, four C810 and two C830 entries with REG_001 set, and one C820
        /// entry with an empty REG_001 give 1 + 4 + 0 + 2 = 7. An empty parent REG_001
        /// short-circuits to 0 and the child lists are not enumerated.
        /// </summary>
        public int QuantRegistros
        {
            get
            {
                return
                    (REG_001.isEmpty() ? 0 :
                        1 + C810.Sum(i => i.QuantRegistros) + C820.Sum(i => i.QuantRegistros) + C830.Sum(i => i.QuantRegistros));
            }
        }

        /// <summary>
        /// Returns the parent's own contribution, 1 in the case above, and leaves the children out.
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

    public class RegistroC810
    {
        public string REG_001 { get; set; }
        public string CFOP_002 { get; set; }
        public decimal VL_ITEM_003 { get; set; }
        public string COD_ITEM_004 { get; set; }
        public string CST_PIS_005 { get; set; }
        public decimal VL_BC_PIS_006 { get; set; }
        public decimal ALIQ_PIS_007 { get; set; }
        public decimal VL_PIS_008 { get; set; }
        public string CST_COFINS_009 { get; set; }
        public decimal VL_BC_COFINS_010 { get; set; }
        public decimal ALIQ_COFINS_011 { get; set; }
        public decimal VL_COFINS_012 { get; set; }
        public string COD_CTA_013 { get; set; }

        /// <summary>
        /// A C810 counts as a single record however many PIS and COFINS fields it carries.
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

    public class RegistroC820
    {
        public string REG_001 { get; set; }
        public string CFOP_002 { get; set; }
        public decimal VL_ITEM_003 { get; set; }
        public string COD_ITEM_004 { get; set; }
        public string CST_PIS_005 { get; set; }
        public decimal QUANT_BC_PIS_006 { get; set; }
        public decimal ALIQ_PIS_QUANT_007 { get; set; }
        public decimal VL_PIS_008 { get; set; }
        public string CST_COFINS_009 { get; set; }
        public string QUANT_BC_COFINS_010 { get; set; }
        public decimal ALIQ_COFINS_QUANT_011 { get; set; }
        public decimal VL_COFINS_012 { get; set; }
        public string COD_CTA_013 { get; set; }

        public int QuantRegistros
        {
            get
            {
                return
                    (REG_001.isEmpty() ? 0 : 1);
            }
        }

    }

    public class RegistroC830
    {
        public string REG_001 { get; set; }
        public string NMU_PROC_002 { get; set; }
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
