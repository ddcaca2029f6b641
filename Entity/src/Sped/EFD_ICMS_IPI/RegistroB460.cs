/*
 * Holds deduction data, all as strings. QuantRegistros gives 1 unless REG_001.isEmpty() is true;
 * BlocoB keeps these in a list and sums them.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class RegistroB460
    {
        public string REG_001 { get; set; }
        public string IND_DED_002 { get; set; }
        public string VL_DED_003 { get; set; }
        public string NUM_PROC_004 { get; set; }
        public string IND_PROC_005 { get; set; }
        public string PROC_006 { get; set; }
        public string COD_INF_OBS_007 { get; set; }
        public string IND_OBR_008 { get; set; }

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
