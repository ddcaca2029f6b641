/*
 * Carries REG_001 and an integer IND_MOV_002. QuantRegistros is 0 when REG_001.isEmpty() is true
 * and 1 otherwise.
 */
using System;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro1001
    {
        public string REG_001 { get; set; }
        public Int32 IND_MOV_002 { get; set; }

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
