/*
 * Holds twelve string fields plus an int COD_MUN. QuantRegistros counts one line when REG_001 is
 * filled and zero otherwise. No child records are added, so the result is always 0 or 1.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro0100
    {
        public string REG_001 { get; set; }

        public string NOME_002 { get; set; }

        public string CPF_003 { get; set; }

        public string CRC_004 { get; set; }

        public string CNPJ_005 { get; set; }

        public string CEP_006 { get; set; }

        public string END_007 { get; set; }

        public string NUM_008 { get; set; }

        public string COMPL_009 { get; set; }

        public string BAIRRO_010 { get; set; }

        public string FONE_011 { get; set; }

        public string FAX_012 { get; set; }

        public string EMAIL_013 { get; set; }

        public int COD_MUN_014 { get; set; }

        public int QuantRegistros =>  StringExtension.isEmpty(this.REG_001)? 0 : 1;

    }
}
