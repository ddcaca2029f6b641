/*
 * Models a C405 record with one C410 child object and C420, C460 and C490 child lists, all created
 * in the constructor. QuantRegistros adds this record to the count each child reports, so nested
 * C425, C465 and C470 records are included through their parents.
 */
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
	/// CODIGO REGISTRO: C405
    /// NOME REGISTRO: Registro de Redução Z
	/// </summary>
    public class RegistroC405
    {
        /// <summary>
        /// C410 is a single object, not a list. Replacing it or any of the lists with null makes
        /// QuantRegistros throw.
        /// </summary>
        public RegistroC405() 
        {
            C410 = new RegistroC410();
            C420 = new List<RegistroC420>();
            C460 = new List<RegistroC460>();
            C490 = new List<RegistroC490>();
        }

        public string REG_001 { get; set; }
        public string DT_DOC_002 { get; set; }
        public string CRO_003 { get; set; }
        public string CRZ_004 { get; set; }
        public string NUM_COO_FIN_005 { get; set; }
        public string GT_FIN_006 { get; set; }
        public string VL_BRT_007 { get; set; }
        public RegistroC410 C410 { get; set; }
        public List<RegistroC420> C420 { get; set; }
        public List<RegistroC460> C460 { get; set; }
        public List<RegistroC490> C490 { get; set; }

        #region SPED EFD

        /// <summary>
        /// Example: REG_001 set, a filled C410, two C420 each with one C425, one C460 with nothing
        /// nested and no C490 give 1 + 1 + 4 + 1 = 7. An empty REG_001 yields 0 whatever the
        /// children hold.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1 + C410.QuantRegistros + C420.Sum(i => i.QuantRegistros) + C460.Sum(i => i.QuantRegistros) + C490.Sum(i => i.QuantRegistros); } }

        #endregion
    }
}
