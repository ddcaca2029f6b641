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
	/// CODIGO REGISTRO: C850
	/// NOME REGISTRO: Analítico do CUPOM FISCAL ELETRÔNICO – CFe (Cod.59) 
	/// </summary>
    public class RegistroC850
    {
        public string REG_001 { get; set; }
        public string CST_ICMS_002 { get; set; }
        public int CFOP_003 { get; set; }
        public decimal ALIQ_ICMS_004 { get; set; }
        public decimal VL_OPR_005 { get; set; }
        public decimal VL_BC_ICMS_006 { get; set; }
        public decimal VL_ICMS_007 { get; set; }
        public string COD_OBS_008 { get; set; }

        #region SPED EFD

        /// <summary>
        /// A leaf under C800, counted 1 or 0 by REG_001.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1; } }

        #endregion
    }
}
