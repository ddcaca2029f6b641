/*
 * Keeps DT_ALT as a string next to two code strings, and counts one line when REG_001 is filled.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro0600
    {
        public string REG_001 { get; set; }

        public string DT_ALT_002 { get; set; }

        public string COD_CCUS_003 { get; set; }

        public string CCUS_004 { get; set; }

        public int QuantRegistros =>  StringExtension.isEmpty(this.REG_001)? 0 : 1;

    }
}
