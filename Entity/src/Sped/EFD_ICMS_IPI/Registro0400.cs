/*
 * Pairs a COD_NAT string with DESCR_NAT and counts one line when REG_001 is filled.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro0400
    {
        public string REG_001 { get; set; }

        public string COD_NAT_002 { get; set; }

        public string DESCR_NAT_003 { get; set; }

        public int QuantRegistros =>  StringExtension.isEmpty(this.REG_001)? 0 : 1;

    }
}
