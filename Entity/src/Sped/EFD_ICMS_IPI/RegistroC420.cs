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
	/// CODIGO REGISTRO: C420     
	/// NOME REGISTRO: Registro dos Totalizadores Parciais da Redução 
	/// </summary>
    public class RegistroC420
    {
        /// <summary>
        /// The list starts empty so the Sum below works on a totalizer that has no items.
        /// </summary>
        public RegistroC420() { C425 = new List<RegistroC425>(); }

        public string REG_001 { get; set; }
        public string COD_TOT_PAR_002 { get; set; }
        public string VLR_ACUM_TOT_003 { get; set; }
        public string NR_TOT_004 { get; set; }
        public string DESCR_NR_TOT_005 { get; set; }
        public List<RegistroC425> C425 { get; set; }

        #region SPED EFD

        /// <summary>
        /// Adds the lines of each C425 item. One C420 with three C425 gives 4.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1 + C425.Sum(i => i.QuantRegistros); } }

        #endregion
    }
}
