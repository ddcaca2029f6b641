/*
 * Keeps DT_INI and DT_FIM as strings rather than DateTime, and counts one line when REG_001 is
 * filled.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro0205
    {
        public string REG_001 { get; set; }

        public string DESCR_ANT_ITEM_002 { get; set; }

        public string DT_INI_003 { get; set; }

        public string DT_FIM_004 { get; set; }

        public string COD_ANT_ITEM_005 { get; set; }

        public int QuantRegistros =>  StringExtension.isEmpty(this.REG_001)? 0 : 1;

    }
}
