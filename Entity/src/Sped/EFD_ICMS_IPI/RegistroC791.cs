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
	/// CODIGO REGISTRO: C791
	/// NOME REGISTRO: Registro de Informações da Substituição Tributária por UF , vinculado ao registro C790
	/// </summary>
    public class RegistroC791
    {
        public string REG_001 { get; set; }
        public string UF_002 { get; set; }
        public string VL_BC_ICMS_ST_003 { get; set; }
        public string VL_ICMS_ST_004 { get; set; }


        #region SPED EFD

        /// <summary>
        /// A leaf under C790, counted 1 or 0.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1; } }

        #endregion    
    }
}
