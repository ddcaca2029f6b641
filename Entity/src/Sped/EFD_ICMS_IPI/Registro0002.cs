/*
 * Holds an int CLAS_ESTAB_IND and counts one line when REG_001 is filled.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro0002
    {
        public string REG_001 { get; set; }

        public int CLAS_ESTAB_IND_002 { get; set; }

        public int QuantRegistros =>  StringExtension.isEmpty(this.REG_001)? 0 : 1;

    }
}
