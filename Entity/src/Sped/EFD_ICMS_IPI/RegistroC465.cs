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
	/// CODIGO REGISTRO: C465     
	/// NOME REGISTRO: Registro de Complemento de Documentos (Códigos 2D e 59 e 60)
	/// </summary>
    public class RegistroC465
    {
        public string REG_001 { get; set; }
        public string CHV_CFE_002 { get; set; }
        public string NUM_CCF_003 { get; set; }

        #region SPED EFD

        /// <summary>
        /// This count is the only way the parent C460 can tell whether the complement exists.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1; } }

        #endregion
    }
}
