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
	/// CODIGO REGISTRO: C490     
	/// NOME REGISTRO: Registro de ITENS de acordo com a CST, CFOP e Alíquota, do Equipamento ECF (Código 2D e 59) e do Equipamento SAT-CF-e (Código 59) 
	/// </summary>
    public class RegistroC490
    {
        public string REG_001 { get; set; }
        public string CST_ICMS_002 { get; set; }
        public string CFOP_003 { get; set; }
        public string ALIQ_ICMS_004 { get; set; }
        public string VL_OPR_005 { get; set; }
        public string VL_BC_ICMS_006 { get; set; }
        /// <summary>
        /// VL_ICMS_007 is the only Decimal here; the other values stay as strings.
        /// </summary>
        public Decimal VL_ICMS_007 { get; set; }
        public string COD_OBS_008 { get; set; }
        

        #region SPED EFD

        /// <summary>
        /// Has no children, so it contributes at most one line.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1; } }

        #endregion
    }
}
