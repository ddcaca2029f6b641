/*
 * Holds a record with a stored line-count field; QuantRegistros yields 1 when REG_001 is non-empty
 * according to isEmpty, otherwise 0.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    public class RegistroC990
    {
        public string REG_001 { get; set; }
        public int QTD_LIN_C_002 { get; set; }

        public int QuantRegistros
        {
            get
            {
                return
                    (REG_001.isEmpty() ? 0 : 1);
            }
        }

    }

}
