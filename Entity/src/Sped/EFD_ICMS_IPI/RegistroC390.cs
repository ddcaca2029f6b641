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
	/// CODIGO REGISTRO: C390     
	/// NOME REGISTRO: Registro de ITENS DO DOCUMENTO (CÓDIGO 01, 1B, 04 e 55), POR CST, CFOP E ALÍQUOTA
	/// </summary>
    public class RegistroC390
    {
        public string REG_001 { get; set; }
        public string CST_ICMS_002 { get; set; }
        public string CFOP_003 { get; set; }
        public string ALIQ_ICMS_004 { get; set; }
        public string VL_OPR_005 { get; set; }
        public string VL_BC_ICMS_006 { get; set; }
        /// <summary>
        /// VL_ICMS_007 is a Decimal while its sibling values are strings, so callers format it
        /// differently from the other fields.
        /// </summary>
        public Decimal VL_ICMS_007 { get; set; }
        public string VL_RED_BC_008 { get; set; }
        public string COD_OBS_009 { get; set; }

        #region SPED EFD

        /// <summary>
        /// Has no children, so the count is just whether REG_001 is filled: 1 or 0.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1; } }

        #endregion

    }
}
