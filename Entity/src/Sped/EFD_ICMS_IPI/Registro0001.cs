/*
 * Holds an int IND_MOV and counts one line only when REG_001 is filled.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro0001
    {
        public string REG_001 { get; set; }

        public int IND_MOV_002 { get; set; }

        public int QuantRegistros =>  StringExtension.isEmpty(this.REG_001)? 0 : 1;

    }
}
