/*
 * Holds a REG_BLC string with its int QTD_REG_BLC, and counts itself as one line when REG_001 is
 * filled.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro9900
    {
        public string REG_001 { get; set; }

        public string REG_BLC_002 { get; set; }

        public int QTD_REG_BLC_003 { get; set; }

        public int QuantRegistros =>  StringExtension.isEmpty(this.REG_001)? 0 : 1;

    }
}
