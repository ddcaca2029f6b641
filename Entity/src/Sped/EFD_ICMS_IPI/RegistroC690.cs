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
	/// CODIGO REGISTRO: C690     
	/// NOME REGISTRO: Registro de Itens, por CST, CFOP e alíquota, do documento consolidado (Código 02, 2D, 59 e 60
	/// </summary>
    public class RegistroC690
    {
        public string REG_001 { get; set; }
        public string CST_ICMS_002 { get; set; }
        public string CFOP_003 { get; set; }
        public string ALIQ_ICMS_004 { get; set; }
        public string VL_OPR_005 { get; set; }
        public string VL_BC_ICMS_006 { get; set; }
        /// <summary>
        /// VL_ICMS_007 is a Decimal, unlike the string fields around it.
        /// </summary>
        public Decimal VL_ICMS_007 { get; set; }
        public string VL_RED_BC_008 { get; set; }
        public string VL_BC_ICMS_ST_009 { get; set; }
        public string VL_ICMS_ST_010 { get; set; }
        public string COD_OBS_011 { get; set; }

        #region SPED EFD

        /// <summary>
        /// A leaf, so the count is 1 or 0 by REG_001.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1; } }

        #endregion
    }
}
