/*
 * Defines a parent record with three child lists and the leaf types they hold, each supplying a
 * record count. A parent's QuantRegistros gives 0 when its REG_001 is empty according to the
 * isEmpty extension. Otherwise it gives 1 plus the children's counts, so records with an empty
 * REG_001 drop out of totals at any level. QuantRegistroUnico gives the parent's own 1 or 0
 * without the children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    public class RegistroC600
    {
        public string REG_001 { get; set; }
        public string COD_MOD_002 { get; set; }
        public string COD_MUN_003 { get; set; }
        public string SER_004 { get; set; }
        public string SUB_005 { get; set; }
        public decimal COD_CONS_006 { get; set; }
        public decimal QTD_CONS_007 { get; set; }
        public decimal QTD_CANC_008 { get; set; }
        public DateTime DT_DOC_009 { get; set; }
        public decimal VL_DOC_010 { get; set; }
        public decimal VL_DESC_011 { get; set; }
        public decimal CONS_012 { get; set; }
        public decimal VL_FORN_013 { get; set; }
        public decimal VL_SERV_NT_014 { get; set; }
        public decimal VL_TERC_015 { get; set; }
        public decimal VL_DA_016 { get; set; }
        public decimal VL_BC_ICMS_017 { get; set; }
        public decimal VL_ICMS_018 { get; set; }
        public decimal VL_BC_ICMS_ST_019 { get; set; }
        public decimal VL_ICMS_ST_020 { get; set; }
        public decimal VL_PIS_021 { get; set; }
        public decimal VL_COFINS_022 { get; set; }

        // Registro Filho
        public List<RegistroC601> C601 { get; set; }
        public List<RegistroC605> C605 { get; set; }
        public List<RegistroC609> C609 { get; set; }

        /// <summary>
        /// The lists exist from construction so counting works on a new record. QuantRegistros does
        /// not guard against a list being set to null, which would make Sum throw.
        /// </summary>
        public RegistroC600()
        {
            C601 = new List<RegistroC601>();
            C605 = new List<RegistroC605>();
            C609 = new List<RegistroC609>();
        }

        /// <summary>
        /// Example: REG_001 set, three C601 all with REG_001 set, three C605 of which one has an
        /// empty REG_001, and one C609 with it set give 1 + 3 + 2 + 1 = 7. With REG_001 empty the
        /// answer is 0 and the child lists are not enumerated.
        /// </summary>
        public int QuantRegistros
        {
            get
            {
                return
                    (REG_001.isEmpty() ? 0 :
                        1 + C601.Sum(i => i.QuantRegistros) + C605.Sum(i => i.QuantRegistros) + C609.Sum(i => i.QuantRegistros));
            }
        }

        /// <summary>
        /// Ignores the child lists entirely, so the example above yields 1.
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

    public class RegistroC601
    {
        public string REG_001 { get; set; }
        public string CST_PIS_002 { get; set; }
        public decimal VL_ITEM_003 { get; set; }
        public decimal VL_BC_PIS_004 { get; set; }
        public decimal ALIQ_PIS_005 { get; set; }
        public decimal VL_PIS_006 { get; set; }
        public string COD_CTA_007 { get; set; }

        /// <summary>
        /// Each child adds 1 to its parent's sum when REG_001 is non-empty and 0 otherwise. Amounts
        /// such as VL_PIS_006 are not consulted.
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

    public class RegistroC605
    {
        public string REG_001 { get; set; }
        public string CST_COFINS_002 { get; set; }
        public decimal VL_ITEM_003 { get; set; }
        public decimal VL_BC_COFINS_004 { get; set; }
        public decimal ALIQ_COFINS_005 { get; set; }
        public decimal VL_COFINS_006 { get; set; }
        public string COD_CTA_007 { get; set; }

        public int QuantRegistros
        {
            get
            {
                return
                    (REG_001.isEmpty() ? 0 : 1);
            }
        }

    }

    public class RegistroC609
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
