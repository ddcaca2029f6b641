/*
 * Holds string and int fields and a decimal ALIQ_ICMS for one record, plus children: lists of
 * 0205, 0210 and 0220 and a single 0206. The constructor builds every child so QuantRegistros can
 * total them without null checks. TIPO_ITEM gives names to the int stored in TIPO_ITEM_007.
 */
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro0200
    {
        /// <summary>
        /// Assigning null to any child afterwards makes QuantRegistros throw.
        /// </summary>
        public Registro0200()
        {
            Lista_Registro0205 = new List<Registro0205>();
            Registro0206 = new Registro0206();
            Lista_Registro0210 = new List<Registro0210>();
            Lista_Registro0220 = new List<Registro0220>();
        }

        public string REG_001 { get; set; }

        public string COD_ITEM_002 { get; set; }

        public string DESCR_ITEM_003 { get; set; }

        public string COD_BARRA_004 { get; set; }

        public string COD_ANT_ITEM_005 { get; set; }

        public string UNID_INV_006 { get; set; }

        public int TIPO_ITEM_007 { get; set; }

        public string COD_NCM_008 { get; set; }

        public string EX_IPI_009 { get; set; }

        public string COD_GEN_010 { get; set; }

        public string COD_LST_011 { get; set; }

        public decimal ALIQ_ICMS_012 { get; set; }

        public string CEST_013 { get; set; }

        public List<Registro0205> Lista_Registro0205 { get; set; }

        public Registro0206 Registro0206 { get; set; }

        public List<Registro0210> Lista_Registro0210 { get; set; }

        public List<Registro0220> Lista_Registro0220 { get; set; }

        /// <summary>
        /// Adds this record's own line to all of its children, whether or not REG_001 is filled.
        /// Example: a filled record, one 0205, an empty 0206 and two 0220 give 1 + 1 + 0 + 2 = 4.
        /// </summary>
        public int QuantRegistros => (StringExtension.isEmpty(this.REG_001) ? 0 : 1) + this.Lista_Registro0205.Sum(i => i.QuantRegistros) + this.Registro0206.QuantRegistros +this.Lista_Registro0210.Sum(i => i.QuantRegistros) + this.Lista_Registro0220.Sum(i => i.QuantRegistros) ;

        #region enum
        /// <summary>
        /// Leading zeros are decimal in C#, so 08 and 09 mean 8 and 9. MERCADO_INTERNO is another
        /// name for 0. TIPO_ITEM_007 is a plain int, so these values need a cast.
        /// </summary>
        public enum TIPO_ITEM
        {
            MERCADORIA_PARA_REVENDA = 00,
            MATERIA_PRIMA =01,
            EMBALAGEM = 02,
            PRODUTO_EM_PROCESSO = 03,
            PRODUTO_ACABADO = 04,
            SUBPRODUTO = 05,
            PRODUTO_INTERMEDIARIO = 06,
            MATERIAL_DE_USO_E_CONSUMO = 07,
            ATIVO_IMOBILIZADO = 08,
            SERVIÇOS = 09,
            OUTROS_INSUMOS = 10,
            OUTRAS = 99,
            MERCADO_INTERNO = MERCADORIA_PARA_REVENDA,
        }
        #endregion
    }
}
