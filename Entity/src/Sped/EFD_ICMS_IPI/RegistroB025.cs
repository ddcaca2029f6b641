/*
 * Holds detail values as strings, with no numeric parsing here. QuantRegistros is 0 when
 * REG_001.isEmpty() is true and 1 otherwise, which is what RegistroB020 sums.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class RegistroB025
    {
        public string REG_001 { get; set; }
        public string VL_CONT_P_002 { get; set; }
        public string VL_BC_ISS_P_003 { get; set; }
        public string ALIQ_ISS_004 { get; set; }
        public string VL_ISS_P_005 { get; set; }
        public string VL_ISNT_ISS_P_006 { get; set; }
        public string COD_SERV_007 { get; set; }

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
