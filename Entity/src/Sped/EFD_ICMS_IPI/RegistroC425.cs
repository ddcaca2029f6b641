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
	/// CODIGO REGISTRO: C425    
	/// NOME REGISTRO: Registro de ITENS DE PRODUTOS e TOTALIZAÇÃO DE PIS/PASEP NA REDUÇÃO Z.
	/// </summary>
    public class RegistroC425
    {
        public string REG_001 { get; set; }
        public string COD_ITEM_002 { get; set; }
        public string QTD_003 { get; set; }
        public string UNID_004 { get; set; }
        public string VL_ITEM_005 { get; set; }
        public string VL_PIS_006 { get; set; }
        public string VL_COFINS_007 { get; set; }

        #region SPED EFD

        /// <summary>
        /// A leaf under C420. It counts 1 if REG_001 is filled, else 0.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1; } }

        #endregion
    }
}
