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
	/// CODIGO REGISTRO: C410     
	/// NOME REGISTRO: PIS – CÓDIGOS 02 e 2D
    /// Registro de Totalização de PIS/Pasep na Redução Z.
	/// </summary>
    public class RegistroC410
    {
        public string REG_001 { get; set; }
        public string VL_PIS_002 { get; set; }
        public string VL_COFINS_003 { get; set; }

        #region SPED EFD

        /// <summary>
        /// Because the parent C405 always creates this object, a blank REG_001 is how "no C410" is
        /// expressed. It gives 0 lines.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1; } }

        #endregion
    }
}
