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
	/// CODIGO REGISTRO: C790
	/// NOME REGISTRO: Registro de ITENS POR CST, CFOP e Alíquota e Estados –  Códigos  07 e 08.
	/// </summary>
    public class RegistroC790
    {
        /// <summary>
        /// C791 starts empty so this record can be counted without any UF detail.
        /// </summary>
        public RegistroC790() { C791 = new List<RegistroC791>(); }

        public string REG_001 { get; set; }
        public string CST_ICMS_002 { get; set; }
        public string CFOP_003 { get; set; }
        public string ALIQ_ICMS_004 { get; set; }
        public string VL_OPR_005 { get; set; }
        public string VL_BC_ICMS_006 { get; set; }
        public Decimal VL_ICMS_007 { get; set; }
        public string VL_BC_ICMS_ST_008 { get; set; }
        public string VL_ICMS_ST_009 { get; set; }
        public string VL_RED_BC_010 { get; set; }
        public string COD_OBS_011 { get; set; }
        public List<RegistroC791> C791  { get; set; }

        #region SPED EFD

        /// <summary>
        /// Adds one line for each filled C791. An empty REG_001 drops the C791 children too.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1 + C791.Sum(i => i.QuantRegistros); } }

        #endregion
    }
}
