/*
 * Carries REG_001 and an integer QTD_LIN_C_002 that callers must set. QuantRegistros gives 0 or 1
 * by REG_001 alone.
 */
using System;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class RegistroC990
    {
        public string REG_001 { get; set; }
        public Int32 QTD_LIN_C_002 { get; set; }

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
