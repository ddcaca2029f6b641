/*
 * Holds three non-nullable decimals that default to 0, and counts one line when REG_001 is filled.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class RegistroC101
    {
        public string REG_001 { get; set; }

        public decimal VL_FCP_UF_DEST_002 { get; set; }

        public decimal VL_ICMS_UF_DEST_003 { get; set; }

        public decimal VL_ICMS_UF_REM_004 { get; set; }

        public int QuantRegistros => StringExtension.isEmpty(this.REG_001)? 0 : 1;
    }
}
