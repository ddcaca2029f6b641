/*
 * Pairs a participant code with decimal credit and debit totals. QuantRegistros is 1 unless
 * REG_001.isEmpty() is true; the totals never affect the count.
 */
using System;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro1600
    {
        public string REG_001 { get; set; }
        public string COD_PART_002 { get; set; }
        public Decimal TOT_CREDITO_003 { get; set; }
        public Decimal TOT_DEBITO_004 { get; set; }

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
