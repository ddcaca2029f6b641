/*
 * Models a parent record that holds three lists of child records. Each child is a flat set of
 * fields that counts as one record when its REG_001 is non-empty. The parent's QuantRegistros adds
 * its own 1 to the children's counts, while QuantRegistroUnico reports the parent alone. Both
 * return 0 when the parent's REG_001 is empty according to the isEmpty extension.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    public class RegistroC490
    {
        public string REG_001 { get; set; }
        public DateTime DT_DOC_INI_002 { get; set; }
        public DateTime DT_DOC_FIN_003 { get; set; }
        public string COD_MOD_004 { get; set; }

        // Registro Filho
        public List<RegistroC491> C491 { get; set; }
        public List<RegistroC495> C495 { get; set; }
        public List<RegistroC499> C499 { get; set; }

        /// <summary>
        /// Lists start empty rather than null because QuantRegistros sums them directly. A null
        /// assigned later would make Enumerable.Sum throw.
        /// </summary>
        public RegistroC490()
        {
            C491 = new List<RegistroC491>();
            C495 = new List<RegistroC495>();
            C499 = new List<RegistroC499>();
        }

        /// <summary>
        /// A parent with REG_001 set, one C491, two C495 and no C499, all children with REG_001
        /// set, counts 1 + 1 + 2 + 0 = 4. Clearing the parent's REG_001 drops the result to 0
        /// whatever the children hold.
        /// </summary>
        public int QuantRegistros
        {
            get
            {
                return
                    (REG_001.isEmpty() ? 0 :
                        1 + C491.Sum(i => i.QuantRegistros) + C495.Sum(i => i.QuantRegistros) + C499.Sum(i => i.QuantRegistros));
            }
        }

        /// <summary>
        /// Uses the same gate as QuantRegistros but leaves out the children, so the example above
        /// gives 1.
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

    public class RegistroC491
    {
        public string REG_001 { get; set; }
        public string COD_ITEM_002 { get; set; }
        public string CST_PIS_003 { get; set; }
        public string CFOP_004 { get; set; }
        public decimal VL_ITEM_005 { get; set; }
        public decimal VL_BC_PIS_006 { get; set; }
        public decimal ALIQ_PIS_007 { get; set; }
        public decimal QUANT_BC_PIS_008 { get; set; }
        public decimal ALIQ_PIS_QUANT_009 { get; set; }
        public decimal VL_PIS_010 { get; set; }
        public string COD_CTA_011 { get; set; }

        /// <summary>
        /// A child counts 1 or 0 from its own REG_001 alone; the values in its other fields do not
        /// affect the tally.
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

    public class RegistroC495
    {
        public string REG_001 { get; set; }
        public string COD_ITEM_002 { get; set; }
        public string CST_COFINS_003 { get; set; }
        public string CFOP_004 { get; set; }
        public decimal VL_ITEM_005 { get; set; }
        public decimal VL_BC_COFINS_006 { get; set; }
        public decimal ALIQ_COFINS_007 { get; set; }
        public decimal QUANT_BC_COFINS_008 { get; set; }
        public decimal ALIQ_COFINS_QUANT_009 { get; set; }
        public decimal VL_COFINS_010 { get; set; }
        public string COD_CTA_011 { get; set; }

        public int QuantRegistros
        {
            get
            {
                return
                    (REG_001.isEmpty() ? 0 : 1);
            }
        }

    }

    public class RegistroC499
    {
        public string REG_001 { get; set; }
        public int NUM_PROC_002 { get; set; }
        public decimal COD_MOD_003 { get; set; }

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
