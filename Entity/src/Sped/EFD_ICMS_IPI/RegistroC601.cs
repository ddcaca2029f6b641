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
	/// CODIGO REGISTRO: C601
	/// NOME REGISTRO: Detalhamento de Documentos Cancelados – Código 02 com ECF autorizado 
	/// </summary>
    public class RegistroC601
    {
        public string REG_001 { get; set; }
        public string NUM_DOC_CANC_002 { get; set; }

        #region SPED EFD

        /// <summary>
        /// A leaf under C600, counted as 1 or 0.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1; } }

        #endregion
    }
}
