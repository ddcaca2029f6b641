/*
 * Holds one service document as text fields plus a list of RegistroB025 detail records.
 * QuantRegistros counts this record and its filled details, with the details counted only when
 * this record is present.
 */
using System.Collections.Generic;
using System.Linq;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class RegistroB020
    {
        public string REG_001 { get; set; }
        public string IND_OPER_002 { get; set; }
        public string IND_EMIT_003 { get; set; }
        public string COD_PART_004 { get; set; }
        public string COD_MOD_005 { get; set; }
        public string COD_SIT_006 { get; set; }
        public string SER_007 { get; set; }
        public string NUM_DOC_008 { get; set; }
        public string CHV_NFE_009 { get; set; }
        public string DT_DOC_010 { get; set; }
        public string COD_MUN_SERV_011 { get; set; }
        public string VL_CONT_012 { get; set; }
        public string VL_MAT_TERC_013 { get; set; }
        public string VL_SUB_014 { get; set; }
        public string VL_ISNT_ISS_015 { get; set; }
        public string VL_DED_BC_016 { get; set; }
        public string VL_BC_ISS_017 { get; set; }
        public string VL_BC_ISS_RT_018 { get; set; }
        public string VL_ISS_RT_019 { get; set; }
        public string VL_ISS_020 { get; set; }
        public string COD_INF_OBS_021 { get; set; }

        public List<RegistroB025> b025 { get; set; }

        /// <summary>
        /// Starting b025 as an empty list keeps the Sum in QuantRegistros from throwing before
        /// details are added.
        /// </summary>
        public RegistroB020()
        {
            b025 = new List<RegistroB025>();
        }

        /// <summary>
        /// The check uses string.IsNullOrEmpty, so a null or "" REG_001 gives 0 and hides all b025
        /// children. With REG_001 set and two filled b025 items, the result is 1 + 2 = 3.
        /// </summary>
        public int QuantRegistros
        {
            get
            {
                if (string.IsNullOrEmpty(REG_001))
                    return 0;

                return 1 + b025.Sum(i => i.QuantRegistros);
            }
        }
    }
}
