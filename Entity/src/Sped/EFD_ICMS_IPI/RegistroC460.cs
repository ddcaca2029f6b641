using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Util;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
	/// CODIGO BLOCO: C
	/// NOME BLOCO: Itens dos Documentos Fiscais  
	/// **************************************
	/// CODIGO REGISTRO: C460     
	/// NOME REGISTRO: Registro de Documentos Fiscais - CÓDIGO 2D e 59 (Emitidos por ECF) e 60
	/// </summary>
    public class RegistroC460
    {
        public RegistroC460() 
        {
            // C465 is a single object that is always created. It adds nothing until its REG_001 is
            // set, so a document without a complement still counts correctly.
            C465 = new RegistroC465();
            C470 = new List<RegistroC470>();
        }

        public string REG_001 { get; set; }
        public string COD_MOD_002 { get; set; }
        public string COD_SIT_003 { get; set; }
        public string NUM_DOC_004 { get; set; }
        public string DT_DOC_005 { get; set; }
        public string VL_DOC_006 { get; set; }
        public string VL_PIS_007 { get; set; }
        public string VL_COFINS_008 { get; set; }
        public string CPF_CNPJ_009 { get; set; }
        public string NOM_ADQ_010 { get; set; }
        public RegistroC465 C465 { get; set; }
        public List<RegistroC470> C470 { get; set; }

        #region SPED EFD

        /// <summary>
        /// Adds the optional C465 (0 or 1) and all C470 items. For example, 1 + 1 + 4 items = 6.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1 + C465.QuantRegistros + C470.Sum(i => i.QuantRegistros); } }

        #endregion
    }
}
