/*
 * Holds an operation indicator, participant code and retained amounts as strings. QuantRegistros
 * is 0 or 1, decided by REG_001 only.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class RegistroB440
    {
        public string REG_001 { get; set; }
        public string IND_OPER_002 { get; set; }
        public string COD_PART_003 { get; set; }
        public string VL_CONT_RT_004 { get; set; }
        public string VL_BC_ISS_RT_005 { get; set; }
        public string VL_ISS_RT_006 { get; set; }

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
