/*
 * Holds the fields of a C500 record, mostly as strings, and owns lists of C510 item records and
 * C590 records. The constructor prepares both lists. QuantRegistros walks them to count this
 * record and every filled child, and each child reports 0 when its own REG_001 is empty. The
 * parent's REG_001 gates the whole subtree: when it is empty the count is 0 even if children hold
 * data.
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
	/// CODIGO REGISTRO: C500
	/// NOME REGISTRO: Registro dos DOCUMENTOS FISCAIS – NOTA FISCAL ( CÓDIGOS 01, 1B, 04 )
	/// </summary>
    public class RegistroC500
    {
        /// <summary>
        /// Creating the lists here lets callers Add children directly and keeps Sum in
        /// QuantRegistros from receiving null.
        /// </summary>
        public RegistroC500()
        {
            C510 = new List<RegistroC510>();
            C590 = new List<RegistroC590>();
        }
        public string REG_001 { get; set; }
        public string IND_OPER_002 { get; set; }
        public string IND_EMIT_003 { get; set; }
        public string COD_PART_004 { get; set; }
        public string COD_MOD_005 { get; set; }
        /// <summary>
        /// COD_SIT_006 is an int while the neighbouring fields are strings, so it is 0 when never
        /// set.
        /// </summary>
        public int COD_SIT_006 { get; set; }
        public string SER_007 { get; set; }
        public string SUB_008 { get; set; }
        public string COD_CONS_009 { get; set; }
        public string NUM_DOC_010 { get; set; }
        public string DT_DOC_011 { get; set; }
        public string DT_E_S_012 { get; set; }
        public string VL_DOC_013 { get; set; }
        public string VL_DESC_014 { get; set; }
        public string VL_FORN_015 { get; set; }
        public string VL_SERV_NT_016 { get; set; }
        public string VL_TERC_017 { get; set; }
        public string VL_DA_018 { get; set; }
        public string VL_BC_ICMS_019 { get; set; }
        public string VL_ICMS_020 { get; set; }
        public string VL_BC_ICMS_ST_021 { get; set; }
        public string VL_ICMS_ST_022 { get; set; }
        public string COD_INF_023 { get; set; }
        public string VL_PIS_024 { get; set; }
        public string VL_COFINS_025 { get; set; }
        public string TP_LIGACAO_026 { get; set; }
        public string COD_GRUPO_TENSAO_027 { get; set; }
        public List<RegistroC510> C510 { get; set; }
        public List<RegistroC590> C590 { get; set; }


        #region SPED EFD

        /// <summary>
        /// Example: REG_001 set with three filled C510 and two filled C590 gives 1 + 3 + 2 = 6.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1 + C510.Sum(i => i.QuantRegistros) + C590.Sum(i => i.QuantRegistros); } }
        #endregion
    }
}
