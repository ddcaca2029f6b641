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
    /// CODIGO REGISTRO: C590
    /// NOME REGISTRO: Registro de ITENS DO DOCUMENTO (CÓDIGOS 01, 1B, 04 e 55), POR CST, CFOP E ALÍQUOTA.
    /// </summary>
    public class RegistroC590
    {
        public string REG_001 { get; set; }
        public string CST_ICMS_002 { get; set; }
        public string CFOP_003 { get; set; }
        public string ALIQ_ICMS_004 { get; set; }
        public string VL_OPR_005 { get; set; }
        public string VL_BC_ICMS_006 { get; set; }
        /// <summary>
        /// VL_ICMS_007 is numeric (Decimal) and never empty; it defaults to 0.
        /// </summary>
        public Decimal VL_ICMS_007 { get; set; }
        public string VL_BC_ICMS_ST_008 { get; set; }
        public string VL_ICMS_ST_009 { get; set; }
        public string VL_RED_BC_010 { get; set; }
        public string COD_OBS_011 { get; set; }

        #region SPED EFD

        /// <summary>
        /// A leaf under C500. It counts 1 when REG_001 is filled.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1; } }

        #endregion
    }
}
