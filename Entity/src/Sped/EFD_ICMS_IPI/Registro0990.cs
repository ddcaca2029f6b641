/*
 * Holds an int QTD_LIN_0 and counts one line when REG_001 is filled.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro0990
    {
        public string REG_001 { get; set; }

        public int QTD_LIN_0_002 { get; set; }

        public int QuantRegistros =>  StringExtension.isEmpty(this.REG_001)? 0 : 1;

    }
}
