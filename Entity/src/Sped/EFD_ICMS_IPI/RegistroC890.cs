/*
 * Holds a tax summary line with an integer CFOP and decimal rate and amounts. QuantRegistros is 1
 * unless REG_001.isEmpty() is true; the amounts do not affect counting.
 */
using System;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class RegistroC890
    {
        public string REG_001 { get; set; }
        public string CST_ICMS_002 { get; set; }
        public Int32 CFOP_003 { get; set; }
        public Decimal ALIQ_ICMS_004 { get; set; }
        public Decimal VL_OPR_005 { get; set; }
        public Decimal VL_BC_ICMS_006 { get; set; }
        public Decimal VL_ICMS_007 { get; set; }
        public string COD_OBS_008 { get; set; }

        public int QuantRegistros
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
