/*
 * Models a C600 record whose fields are all strings and which owns three child lists: C601, C610
 * and C690. The constructor creates the lists, callers fill them, and QuantRegistros adds this
 * record to the sum of each child's count. Each of these child types counts only itself, so the
 * total is one plus the number of children whose REG_001 is filled.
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
	/// CODIGO REGISTRO: C600     
	/// NOME REGISTRO: Consolidação Diária das Notas Fiscais de Venda a Consumidor – Código 02 (cupom fiscal emitido por PAF-ECF)
	/// </summary>
    public class RegistroC600
    {
        /// <summary>
        /// The three lists must exist before QuantRegistros runs, because Sum on a null list
        /// throws. Replacing one of them with null breaks the count.
        /// </summary>
        public RegistroC600() 
        {
            C601 = new List<RegistroC601>();
            C610 = new List<RegistroC610>();
            C690 = new List<RegistroC690>();
        }

        public string REG_001 { get; set; }
        public string COD_MOD_002 { get; set; }
        public string COD_MUN_003 { get; set; }
        public string SER_004 { get; set; }
        public string SUB_005 { get; set; }
        public string COD_CONS_006 { get; set; }
        public string QTD_CONS_007 { get; set; }
        public string QTD_CANC_008 { get; set; }
        public string DT_DOC_009 { get; set; }
        public string VL_DOC_010 { get; set; }
        public string VL_DESC_011 { get; set; }
        public string CONS_012 { get; set; }
        public string VL_FORN_013 { get; set; }
        public string VL_SERV_NT_014 { get; set; }
        public string VL_TERC_015 { get; set; }
        public string VL_DA_016 { get; set; }
        public string VL_BC_ICMS_017 { get; set; }
        public string VL_ICMS_018 { get; set; }
        public string VL_BC_ICMS_ST_019 { get; set; }
        public string VL_ICMS_ST_020 { get; set; }
        public string VL_PIS_021 { get; set; }
        public string VL_COFINS_022 { get; set; }
        public List<RegistroC601> C601 { get; set; }
        public List<RegistroC610> C610 { get; set; }
        public List<RegistroC690> C690 { get; set; }

        #region SPED EFD

        /// <summary>
        /// Example: REG_001 set with two C601, four C610 and one C690, all filled, gives 1 + 2 + 4
        /// + 1 = 8. An empty REG_001 returns 0 without reading the lists.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1 + C601.Sum(i => i.QuantRegistros) + C610.Sum(i => i.QuantRegistros) + C690.Sum(i => i.QuantRegistros); } }

        #endregion
    }
}
