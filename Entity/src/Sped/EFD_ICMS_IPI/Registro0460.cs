/*
 * Pairs an int COD_OBS with TXT and counts one line when REG_001 is filled.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro0460
    {
        public string REG_001 { get; set; }

        public int COD_OBS_002 { get; set; }

        public string TXT_003 { get; set; }

        public int QuantRegistros =>  StringExtension.isEmpty(this.REG_001)? 0 : 1;

    }
}
