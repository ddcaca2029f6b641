/*
 * Holds a start and end document number as strings, with no ordering check between them.
 * QuantRegistros is 0 when REG_001.isEmpty() is true, else 1.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro1710
    {
        public string REG_001 { get; set; }
        public string NUM_DOC_INI_002 { get; set; }
        public string NUM_DOC_FIN_003 { get; set; }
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
