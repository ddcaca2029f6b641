/*
 * Keeps QTD_COMP and PERDA as strings, not numbers, and counts one line when REG_001 is filled.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro0210
    {
        public string REG_001 { get; set; }

        public string COD_ITEM_COMP_002 { get; set; }

        public string QTD_COMP_003 { get; set; }

        public string PERDA_004 { get; set; }

        public int QuantRegistros =>  StringExtension.isEmpty(this.REG_001)? 0 : 1;

    }
}
