/*
 * Holds a UNID_CONV string and a decimal FAT_CONV, and counts one line when REG_001 is filled.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro0220
    {
        public string REG_001 { get; set; }

        public string UNID_CONV_002 { get; set; }

        public decimal FAT_CONV_003 { get; set; }

        public int QuantRegistros =>  StringExtension.isEmpty(this.REG_001)? 0 : 1;

    }
}
