/*
 * Holds a range of service documents as text fields and owns RegistroB035 detail records.
 * QuantRegistros counts this record plus its filled details, and gives 0 outright when REG_001 is
 * null or empty.
 */
using System.Collections.Generic;
using System.Linq;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class RegistroB030
    {
        public string REG_001 { get; set; }
        public string COD_MOD_002 { get; set; }
        public string SER_003 { get; set; }
        public string NUM_DOC_INI_004 { get; set; }
        public string NUM_DOC_FIN_005 { get; set; }
        public string DT_DOC_006 { get; set; }
        public string QTD_CANC_007 { get; set; }
        public string VL_CONT_008 { get; set; }
        public string VL_ISNT_ISS_009 { get; set; }
        public string VL_BC_ISS_010 { get; set; }
        public string VL_ISS_011 { get; set; }
        public string COD_INF_OBS_012 { get; set; }

        public List<RegistroB035> b035 { get; set; }

        public RegistroB030()
        {
            b035 = new List<RegistroB035>();
        }

        /// <summary>
        /// With REG_001 set and one filled and one empty b035, the result is 1 + 1 + 0 = 2.
        /// </summary>
        public int QuantRegistros
        {
            get
            {
                if (string.IsNullOrEmpty(REG_001))
                    return 0;

                return 1 + b035.Sum(i => i.QuantRegistros);
            }
        }
    }
}
