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
	/// CODIGO REGISTRO: C400
	/// NOME REGISTRO: Registro do Equipamento Emissor de Cupom Fiscal – ECF (código 02 )
	/// </summary>
    public class RegistroC400
    {
        /// <summary>
        /// C405 is a public field, not a property. It starts as an empty list so the Sum in
        /// QuantRegistros never sees null unless a caller assigns null.
        /// </summary>
        public RegistroC400() { C405 = new List<RegistroC405>(); }

        public string REG_001 { get; set; }
        public string COD_MOD_002 { get; set; }
        public string ECF_MOD_003 { get; set; }
        public string ECF_FAB_004 { get; set; }
        public string ECF_CX_005 { get; set; }
        public List<RegistroC405> C405;

        #region SPED EFD

        /// <summary>
        /// Adds every C405 subtree to this record's own line. One C400 with two Z reductions of 5
        /// lines each gives 1 + 5 + 5 = 11.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1 + C405.Sum(i => i.QuantRegistros); } }

        #endregion
    }
}
