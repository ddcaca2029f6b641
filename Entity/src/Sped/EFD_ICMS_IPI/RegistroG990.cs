/*
 * Carries integer QTD_LIN_G_002, which callers must set. Its only count, QuantRegistroUnico, gives
 * 0 or 1 by REG_001, and BlocoG adds it.
 */
using System;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class RegistroG990
    {
        public string REG_001 { get; set; }
        public Int32 QTD_LIN_G_002 { get; set; }

        public int QuantRegistroUnico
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
