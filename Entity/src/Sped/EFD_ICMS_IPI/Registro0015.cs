/*
 * Holds the UF_ST and IE_ST strings and counts one line when REG_001 is filled.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro0015
    {
        public string REG_001 { get; set; }

        public string UF_ST_002 { get; set; }

        public string IE_ST_003 { get; set; }

        public int QuantRegistros =>  StringExtension.isEmpty(this.REG_001)? 0 : 1;

    }
}
