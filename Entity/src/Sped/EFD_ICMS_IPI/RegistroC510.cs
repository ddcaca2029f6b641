/*
 * Holds one C510 item line of a C500 record. Every field is a string, so values keep whatever
 * formatting the caller assigns. It has no child records, so its count covers only this record.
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
    /// CODIGO REGISTRO: C510
    /// NOME REGISTRO: Registro dos ITENS DO DOCUMENTO FISCAL – NOTA FISCAL (CÓDIGO 01, 1B, 04 )
    /// </summary>
    public class RegistroC510
    {
        /// <summary>
        /// Only REG_001 decides whether the record counts. An item whose other fields are filled
        /// but whose REG_001 is empty adds 0 to its parent C500's count.
        /// </summary>
        public string REG_001 { get; set; }
        public string NUM_ITEM_002 { get; set; }
        public string COD_ITEM_003 { get; set; }
        public string COD_CLASS_004 { get; set; }
        public string QTD_005 { get; set; }
        public string UNID_006 { get; set; }
        public string VL_ITEM_007 { get; set; }
        public string VL_DESC_008 { get; set; }
        public string CST_ICMS_009 { get; set; }
        public string CFOP_010 { get; set; }
        public string VL_BC_ICMS_011 { get; set; }
        public string ALIQ_ICMS_012 { get; set; }
        public string VL_ICMS_013 { get; set; }
        public string VL_BC_ICMS_ST_014 { get; set; }
        public string ALIQ_ST_015 { get; set; }
        public string VL_ICMS_ST_016 { get; set; }
        public string IND_REC_017 { get; set; }
        public string COD_PART_018 { get; set; }
        public string VL_PIS_019 { get; set; }
        public string VL_COFINS_020 { get; set; }
        public string COD_CTA_021 { get; set; }

        #region SPED EFD

        /// <summary>
        /// Yields only 1 or 0, and C500 sums these values across its C510 list.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1 ; } }

        #endregion
    }
}
