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
	/// CODIGO REGISTRO: C700
	/// NOME REGISTRO: Registro dos DOCUMENTOS FISCAIS REFERENCIADOS – SERVIÇO DE TRANSPORTE – ICMS -  CÓDIGOS  07 e 08
	/// </summary>
    public class RegistroC700
    {
        /// <summary>
        /// The list starts empty so the Sum below works before any C790 is added.
        /// </summary>
        public RegistroC700() { C790 = new List<RegistroC790>(); }

        public string REG_001 { get; set; }
        public string COD_MOD_002 { get; set; }
        public string SER_003 { get; set; }
        public string NRO_ORD_INI_004 { get; set; }
        public string NRO_ORD_FIN_005 { get; set; }
        public string DT_DOC_INI_006 { get; set; }
        public string DT_DOC_FIN_007 { get; set; }
        public string NOM_MEST_008 { get; set; }
        public string CHV_COD_DIG_009 { get; set; }
        public List<RegistroC790> C790  { get; set; }

        #region SPED EFD

        /// <summary>
        /// Includes each C790 subtree, which in turn includes its C791 lines. One C790 with two
        /// C791 gives 1 + 3 = 4.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1 + C790.Sum(i => i.QuantRegistros); } }

        #endregion
    }
}
