/*
 * Holds indicator fields plus a CPF and name as strings. QuantRegistros is 0 when
 * REG_001.isEmpty() is true and 1 otherwise, which is what RegistroB500 sums.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class RegistroB510
    {
        public string REG_001 { get; set; }
        public string IND_PROF_002 { get; set; }
        public string IND_ESC_003 { get; set; }
        public string IND_SOC_004 { get; set; }
        public string CPF_005 { get; set; }
        public string NOME_006 { get; set; }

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
