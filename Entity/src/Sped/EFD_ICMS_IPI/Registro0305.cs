/*
 * Holds the child strings of Registro0300 and counts one line when REG_001 is filled, zero
 * otherwise.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro0305
    {
        public string REG_001 { get; set; }

        public string COD_CCUS_002 { get; set; }

        public string FUNC_003 { get; set; }

        public string VIDA_UTIL_004 { get; set; }

        public int QuantRegistros =>  StringExtension.isEmpty(this.REG_001)? 0 : 1;
    }
}
