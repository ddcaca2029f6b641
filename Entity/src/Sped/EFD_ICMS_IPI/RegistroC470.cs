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
	/// CODIGO REGISTRO: C470     
	/// NOME REGISTRO: Registro dos ITENS – CÓDIGOS 2D e 59 (Emitidos por ECF) e 60 
	/// </summary>
    public class RegistroC470
    {
        public string REG_001 { get; set; }
        public string COD_ITEM_002 { get; set; }
        public string QTD_003 { get; set; }
        public string QTD_CANC_004 { get; set; }
        public string UNID_005 { get; set; }
        public string VL_ITEM_006 { get; set; }
        public string CST_ICMS_007 { get; set; }
        public string CFOP_008 { get; set; }
        public string ALIQ_ICMS_009 { get; set; }
        public string VL_PIS_010 { get; set; }
        public string VL_COFINS_011 { get; set; }

        #region SPED EFD

        /// <summary>
        /// A leaf item of C460. It is 1 when REG_001 is filled and 0 when it is empty.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1; } }

        #endregion
    }
}
