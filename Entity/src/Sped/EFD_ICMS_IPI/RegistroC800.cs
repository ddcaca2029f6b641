/*
 * Represents a C800 record with typed fields, several of them nullable, and lists of C810 items
 * and C850 records. QuantRegistros counts the whole subtree and reaches C815 through each C810.
 * QuantRegistroUnico counts only the C800 line itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Util;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
	/// CODIGO BLOCO: C
	/// NOME BLOCO: Itens dos Documentos Fiscais 
	/// **************************************
	/// CODIGO REGISTRO: C800
	/// NOME REGISTRO: Registro de documentos fiscais referenciados – Cupom Fiscal Eletrônico –  CFE – CÓDIGO 59
	/// </summary>
    public class RegistroC800
    {
        /// <summary>
        /// Both lists start empty, so Sum in QuantRegistros never receives null unless a caller
        /// assigns it.
        /// </summary>
        public RegistroC800() 
        {
            C810 = new List<RegistroC810>();
            C850 = new List<RegistroC850>();
        }

        public string REG_001 { get; set; }
        public int COD_MOD_002 { get; set; }
        public int COD_SIT_003 { get; set; }
        public int NUM_CFE_004 { get; set; }
        /// <summary>
        /// The nullable date and amounts can stay unset, while the int fields cannot and are 0 by
        /// default.
        /// </summary>
        public DateTime? DT_DOC_005 { get; set; }
        public decimal? VL_CFE_006 { get; set; }
        public decimal? VL_PIS_007 { get; set; }
        public decimal? VL_COFINS_008 { get; set; }
        public string CNPJ_CPF_009 { get; set; }
        public int NR_SAT_010 { get; set; }
        public string CHV_CFE_011 { get; set; }
        public decimal? VL_DESC_012 { get; set; }
        public decimal? VL_MERC_013 { get; set; }
        public decimal? VL_OUT_DA_014 { get; set; }
        public decimal? VL_ICMS_015 { get; set; }
        public decimal? VL_PIS_ST_016 { get; set; }
        public decimal? VL_COFINS_ST_017 { get; set; }
        public List<RegistroC810> C810 { get; set; }
        public List<RegistroC850> C850 { get; set; }


        #region SPED EFD

        /// <summary>
        /// Example: REG_001 set, two C810 each with a filled C815, and one C850 give 1 + 2 × 2 + 1
        /// = 6.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1 + C810.Sum(i => i.QuantRegistros) + C850.Sum(i => i.QuantRegistros); } }

        /// <summary>
        /// Uses the same REG_001 check as QuantRegistros but ignores the children, so in the
        /// example above it returns 1.
        /// </summary>
        public Int32 QuantRegistroUnico { get { return REG_001.isEmpty() ? 0 : 1; } }

        #endregion
    }
}
