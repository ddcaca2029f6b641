/*
 * Holds account and service values as strings, including QTD_OCOR_005, which is not parsed or used
 * in counting. QuantRegistros is 1 unless REG_001.isEmpty() is true.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class RegistroB350
    {
        public string REG_001 { get; set; }
        public string COD_CTD_002 { get; set; }
        public string CTA_ISS_003 { get; set; }
        public string CTA_COSIF_004 { get; set; }
        public string QTD_OCOR_005 { get; set; }
        public string COD_SERV_006 { get; set; }
        public string VL_CONT_007 { get; set; }
        public string VL_BC_ISS_008 { get; set; }
        public string ALIQ_ISS_009 { get; set; }
        public string VL_ISS_010 { get; set; }
        public string COD_INF_OBS_011 { get; set; }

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
