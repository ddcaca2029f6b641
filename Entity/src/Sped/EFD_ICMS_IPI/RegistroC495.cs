/*
 * Holds one record line as strings and counts it for the file: QuantRegistros gives 1 when REG_001
 * is filled and 0 otherwise. It has no child records, so its count is never above one.
 */
using System;
using System.Windows.Forms;
using Util;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class RegistroC495
    {
        /// <summary>
        /// Only this field decides the count; an object with REG_001 empty counts 0 even if every
        /// other field is filled.
        /// </summary>
        public string REG_001 { get; set; }
        public string ALIQ_ICMS_002 { get; set; }
        public string COD_ITEM_003 { get; set; }
        public string QTD_004 { get; set; }
        public string QTD_CANC_005 { get; set; }
        public string UNID_006 { get; set; }
        public string VL_ITEM_007 { get; set; }
        public string VL_DESC_008 { get; set; }
        public string VL_CANC_009 { get; set; }
        public string VL_ACMO_010 { get; set; }
        public string VL_BC_ICMS_011 { get; set; }
        public string VL_ICMS_012 { get; set; }
        public string VL_ISEN_013 { get; set; }
        public string VL_NT_014 { get; set; }
        public string VL_ICMS_ST_015 { get; set; }

        #region SPED EFD

        /// <summary>
        /// Counts 1 or 0 by REG_001.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1; } }

        #endregion
    }
}
