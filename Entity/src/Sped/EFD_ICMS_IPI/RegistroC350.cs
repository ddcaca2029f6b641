/*
 * Holds one C350 record of SPED EFD ICMS/IPI block C as string fields, with its C370 item records
 * and C390 records as child lists. QuantRegistros gives the number of lines this record and its
 * filled children contribute.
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
	/// CODIGO REGISTRO: C350     
	/// NOME REGISTRO: Registro dos ITENS DO DOCUMENTO FISCAL
	/// </summary>
    public class RegistroC350
    {
        /// <summary>
        /// Both lists start empty so that QuantRegistros can call Sum on them. If a caller later
        /// assigns null to either list, Sum throws.
        /// </summary>
        public RegistroC350() 
        {
            C370 = new List<RegistroC370>();
            C390 = new List<RegistroC390>();
        }

        public string REG_001 { get; set; }
        public string SER_002 { get; set; }
        public string SUB_SER_003 { get; set; }
        public string NUM_DOC_004 { get; set; }
        public string DT_DOC_005 { get; set; }
        public string CNPJ_CPF_006 { get; set; }
        public string VL_MERC_007 { get; set; }
        public string VL_DOC_008 { get; set; }
        public string VL_DESC_009 { get; set; }
        public string VL_PIS_010 { get; set; }
        public string VL_COFINS_011 { get; set; }
        public string COD_CTA_012 { get; set; }
        public List<RegistroC370> C370 { get; set; }
        public List<RegistroC390> C390 { get; set; }

        #region SPED EFD

        /// <summary>
        /// Returns 0 when REG_001 is empty and does not look at the children. Otherwise it returns
        /// 1 plus each child's own count. Example: REG_001 set, two filled C370 and one C390 with
        /// an empty REG_001 give 1 + 2 + 0 = 3.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1 + C370.Sum(i => i.QuantRegistros) + C390.Sum(i => i.QuantRegistros); } }

        #endregion
    }
}
