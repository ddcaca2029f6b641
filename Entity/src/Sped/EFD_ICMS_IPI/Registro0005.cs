/*
 * Holds nine string fields, from FANTASIA through EMAIL. QuantRegistros counts one line when
 * REG_001 is filled and zero otherwise; there are no child records.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro0005
    {
        public string REG_001 { get; set; }

        public string FANTASIA_002 { get; set; }

        public string CEP_003 { get; set; }

        public string END_004 { get; set; }

        public string NUM_005 { get; set; }

        public string COMPL_006 { get; set; }

        public string BAIRRO_007 { get; set; }

        public string FONE_008 { get; set; }

        public string FAX_009 { get; set; }

        public string EMAIL_010 { get; set; }

        public int QuantRegistros =>  StringExtension.isEmpty(this.REG_001)? 0 : 1;

    }
}
