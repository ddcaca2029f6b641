/*
 * Holds the C815 complement of a C810 item. All values are strings except
 * VL_UNIT_ICMS_OP_CONV_007. It has no children, and its count is added to its parent C810's count.
 */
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
	/// CODIGO REGISTRO: C815
	/// NOME REGISTRO: Registro dos Itens C810 Complementação – CÓD. 59
	/// </summary>
    public class RegistroC815
    {
        public string REG_001 { get; set; }
        public string  COD_MOT_REST_COMPL_002 { get; set; }
        public string QUANT_CONV_003 { get; set; }
        public string UNID_004 { get; set; }
        public string VL_UNIT_CONV_005 { get; set; }
        public string VL_UNIT_ICMS_NA_OPERACAO_CONV_006 { get; set; }
        /// <summary>
        /// Unlike its neighbours, this field is a non-nullable decimal, so it is 0 when unset
        /// rather than null.
        /// </summary>
        public decimal VL_UNIT_ICMS_OP_CONV_007 { get; set; }
        public string VL_UNIT_ICMS_OP_ESTOQUE_CONV_008 { get; set; }
        public string VL_UNIT_ICMS_ST_ESTOQUE_CONV_009 { get; set; }
        public string VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_010 { get; set; }
        public string VL_UNIT_ICMS_ST_CONV_REST_011 { get; set; }
        public string VL_UNIT_FCP_ST_CONV_REST_012 { get; set; }
        public string VL_UNIT_ICMS_ST_CONV_COMPL_013 { get; set; }
        public string VL_UNIT_FCP_ST_CONV_COMPL_014 { get; set; }

        #region SPED EFD

        /// <summary>
        /// Yields 1 when REG_001 is filled and 0 otherwise. Each C810 creates one C815 object, and
        /// this check decides whether that object counts.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1; } }

        #endregion
    }
}
