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
	/// CODIGO REGISTRO: C370     
	/// NOME REGISTRO: Registro dos ITENS do DOCUMENTO (CÓDIGO 01, 1B, 04 e 55).
	/// </summary>
    public class RegistroC370
    {
        public string REG_001 { get; set; }
        public string NUM_ITEM_002 { get; set; }
        public string COD_ITEM_003 { get; set; }
        public string QTD_004 { get; set; }
        public string UNID_005 { get; set; }
        public string VL_ITEM_006 { get; set; }
        public string VL_DESC_007 { get; set; }
        /// <summary>
        /// Gives 1 when REG_001 has a value and 0 otherwise, because C370 has no child records to
        /// add.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1; } }
    }
}
