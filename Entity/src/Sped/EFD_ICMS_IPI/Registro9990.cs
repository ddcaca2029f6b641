/*
 * Holds an int QTD_LIN_9 and counts one line when REG_001 is filled.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro9990
    {
        public string REG_001 { get; set; }

        public int QTD_LIN_9_002 { get; set; }

        public int QuantRegistros =>  StringExtension.isEmpty(this.REG_001)? 0 : 1;

    }
}
