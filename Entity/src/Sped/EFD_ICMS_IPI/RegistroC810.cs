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
	/// CODIGO REGISTRO: C810
	/// NOME REGISTRO: Registro dos itens do Cupom Fiscal Eletrônico –  CFE – CÓDIGO 59
	/// </summary>
    public class RegistroC810
    {
        /// <summary>
        /// C815 is a single object that always exists. It adds 1 only when its REG_001 is set.
        /// </summary>
        public RegistroC810() { C815 = new RegistroC815(); }

        public string REG_001 { get; set; }
        public int NUM_ITEM_002 { get; set; }
        public string COD_ITEM_003 { get; set; }
        public decimal QTD_004 { get; set; }
        public string  UNID_005 { get; set; }
        public decimal VL_ITEM_006 { get; set; }
        public string  CST_ICMS_007 { get; set; }
        public int  CFOP_008 { get; set; }
        public decimal ALIQ_ICMS { get; set; }
        public decimal VL_BC_ICMS { get; set; }
        public decimal VL_ICMS { get; set; }
        public RegistroC815 C815 { get; set; }

        #region SPED EFD

        /// <summary>
        /// The item plus its optional C815: 1 or 2 lines, or 0 if REG_001 is empty.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1 + C815.QuantRegistros; } }

        /// <summary>
        /// The item line alone, leaving out its C815.
        /// </summary>
        public Int32 QuantRegistroUnico { get { return REG_001.isEmpty() ? 0 : 1; } }

        #endregion
    }
}
