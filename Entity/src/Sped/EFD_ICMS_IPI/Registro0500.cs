/*
 * Stores every field as a string, including DT_ALT and the level. QuantRegistros counts one line
 * when REG_001 is filled and zero otherwise.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro0500
    {
        public string REG_001 { get; set; }

        public string DT_ALT_002 { get; set; }

        public string COD__003 { get; set; }

        public string IND_CTA_004 { get; set; }

        public string NÍVEL_005 { get; set; }

        public string COD_CTA_006 { get; set; }

        public string NOME_CTA_007 { get; set; }

        public int QuantRegistros =>  StringExtension.isEmpty(this.REG_001)? 0 : 1;
    }
}
