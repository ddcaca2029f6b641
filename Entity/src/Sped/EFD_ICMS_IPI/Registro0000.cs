/*
 * Holds the header record's fields: int codes, two DateTime fields and string identifiers. The
 * enums give named values for COD_VER and COD_FIN. QuantRegistros reports whether the record takes
 * a line.
 */
using Util.Extensions;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro0000
    {
        public string REG_001 { get; set; }

        public int COD_VER_002 { get; set; }

        public int COD_FIN_003 { get; set; }

        public DateTime DT_INI_004 { get; set; }

        public DateTime DT_FIN_005 { get; set; }

        public string NOME_006 { get; set; }

        public string CNPJ_007 { get; set; }

        public string CPF_008 { get; set; }

        public string UF_009 { get; set; }

        public string IE_010 { get; set; }

        public int COD_MUN_011 { get; set; }

        public string IM_012 { get; set; }

        public string SUFRAMA_013 { get; set; }

        public string IND_PERFIL_014 { get; set; }

        public int IND_ATIV_015 { get; set; }

        /// <summary>
        /// Each value has more than one name: VERSAO_014, V014 and _201 all equal 14. Converting 14
        /// back to a name may therefore return any of them.
        /// </summary>
        public enum CODIGO_VERSAO
        {
            VERSAO_13 = 13,
            VERSAO_14 = 14,
            VERSAO_15 = 15,
            VERSAO_013 = VERSAO_13,
            VERSAO_014 = VERSAO_14,
            V014 = VERSAO_14,
            _201 = VERSAO_14,
            VERSAO_015 = VERSAO_15,
        }

        /// <summary>
        /// REMESSA_ARQUIVO_ORIGINAL is another name for 0 and repeats its description.
        /// </summary>
        public enum FINALIDADE_ARQUIVO
        {
            [Description("Remessa do arquivo original")]
            REMESSA_ORIGINAL = 0,
            [Description("Remessa do arquivo substituto")]
            REMESSA_SUBSTITUTA = 1,
            [Description("Remessa do arquivo original")]
            REMESSA_ARQUIVO_ORIGINAL = REMESSA_ORIGINAL,
        }

        /// <summary>
        /// Returns 1 when REG_001 is filled and 0 otherwise; the record has no children to add.
        /// </summary>
        public int QuantRegistros => StringExtension.isEmpty(this.REG_001)? 0 : 1;

    }

}
