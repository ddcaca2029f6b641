/*
 * Pairs a UNID string with DESCR and counts one line when REG_001 is filled.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro0190
    {
        public string REG_001 { get; set; }

        public string UNID_002 { get; set; }

        public string DESCR_003 { get; set; }

        public int QuantRegistros =>  StringExtension.isEmpty(this.REG_001)? 0 : 1;

    }
}
