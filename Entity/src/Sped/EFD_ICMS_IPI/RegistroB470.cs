/*
 * Holds fifteen string properties of totals; no value is computed or checked against other records
 * here. BlocoB keeps one instance, so it adds at most 1 to the block count.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class RegistroB470
    {
        public string REG_001 { get; set; }
        public string VL_CONT_002 { get; set; }
        public string VL_MAT_TERC_003 { get; set; }
        public string VL_MAT_PROP_004 { get; set; }
        public string VL_SUB_005 { get; set; }
        public string VL_ISNT_006 { get; set; }
        public string VL_DED_BC_007 { get; set; }
        public string VL_BC_ISS_008 { get; set; }
        public string VL_BC_ISS_RT_009 { get; set; }
        public string VL_ISS_010 { get; set; }
        public string VL_ISS_RT_011 { get; set; }
        public string VL_DED_012 { get; set; }
        public string VL_ISS_REC_013 { get; set; }
        public string VL_ISS_ST_014 { get; set; }
        public string VL_ISS_REC_UNI_015 { get; set; }

        /// <summary>
        /// Only REG_001 decides the result; amounts filled without it still count as 0.
        /// </summary>
        public int QuantRegistros
        {
            get
            {
                if (REG_001.isEmpty())
                    return 0;

                return 1;
            }
        }
    }
}
