/*
 * Holds string fields and an int COD_MUN for one record, plus a list of Registro0175 children.
 * QuantRegistros adds this record's own line to the lines its children report.
 */
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro0150
    {
        /// <summary>
        /// The list is created here so that Sum in QuantRegistros only meets null if the property
        /// is reassigned.
        /// </summary>
        public Registro0150()
        {
            Lista_Registro0175 = new List<Registro0175>();
        }

        public string REG_001 { get; set; }

        public string COD_PART_002 { get; set; }

        public string NOME_003 { get; set; }

        public string COD_PAIS_004 { get; set; }

        public string CNPJ_005 { get; set; }

        public string CPF_006 { get; set; }

        public string IE_007 { get; set; }

        public int COD_MUN_008 { get; set; }

        public string SUFRAMA_009 { get; set; }

        public string END_010 { get; set; }

        public string NUM_011 { get; set; }

        public string COMPL_012 { get; set; }

        public string BAIRRO_013 { get; set; }

        public List<Registro0175> Lista_Registro0175 { get; set; }

        /// <summary>
        /// Children are counted even when REG_001 is empty. For example, an empty parent with two
        /// filled 0175 records yields 0 + 2 = 2.
        /// </summary>
        public int QuantRegistros => (StringExtension.isEmpty(this.REG_001)? 0 : 1) +  this.Lista_Registro0175.Sum(i => i.QuantRegistros);

    }
}
