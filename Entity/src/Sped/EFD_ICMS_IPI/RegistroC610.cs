/*
 * Holds one C610 item line of a C600 record, with all values stored as strings and no child
 * records of its own.
 */
using System;
using System.Windows.Forms;
using Util;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
	/// CODIGO BLOCO: C
	/// NOME BLOCO: Itens dos Documentos Fiscais 
	/// **************************************
	/// CODIGO REGISTRO: C610     
	/// NOME REGISTRO: Itens do Documento (Código 02, 2D, 59 e 60)
	/// </summary>
    public class RegistroC610
    {
        /// <summary>
        /// An empty REG_001 makes this item count as 0, even when its value fields are set.
        /// </summary>
        public string REG_001 { get; set; }
        public string COD_CLASS_002 { get; set; }
        public string COD_ITEM_003 { get; set; }
        public string QTD_004 { get; set; }
        public string UNID_005 { get; set; }
        public string VL_ITEM_006 { get; set; }
        public string VL_DESC_007 { get; set; }
        public string CST_ICMS_008 { get; set; }
        public string CFOP_009 { get; set; }
        public string ALIQ_ICMS_010 { get; set; }
        public string VL_BC_ICMS_011 { get; set; }
        public string VL_ICMS_012 { get; set; }
        public string VL_BC_ICMS_ST_013 { get; set; }
        public string VL_ICMS_ST_014 { get; set; }
        public string VL_PIS_015 { get; set; }
        public string VL_COFINS_016 { get; set; }
        public string COD_CTA_017 { get; set; }

        #region SPED EFD

        /// <summary>
        /// Always returns 0 or 1. C600 sums these across its C610 list, so an item with REG_001
        /// unset adds nothing.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1; } }

        #endregion
    }
}
