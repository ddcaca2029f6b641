/*
 * Holds the NUM_PROC and IND_PROC strings and counts one line when REG_001 is filled.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class RegistroC111
    {
        public string REG_001 { get; set; }

        public string NUM_PROC_002 { get; set; }

        public string IND_PROC_003 { get; set; }

        public int QuantRegistros => StringExtension.isEmpty(this.REG_001)? 0 : 1;
    }
}
