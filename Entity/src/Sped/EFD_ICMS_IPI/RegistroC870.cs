/*
 * Holds an item line with a decimal quantity and integer CFOP, and owns exactly one RegistroC880.
 * QuantRegistros adds that child's 0 or 1 to its own count, so a filled instance gives 1 or 2.
 */
using System;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class RegistroC870
    {
        public string REG_001 { get; set; }
        public string COD_ITEM_002 { get; set; }
        public Decimal QTD_003 { get; set; }
        public string UNID_004 { get; set; }
        public string CST_ICMS_005 { get; set; }
        public Int32 CFOP_006 { get; set; }

        public RegistroC880 C880 { get; set; }

        /// <summary>
        /// C880 is created here as a single object, not a list, so RegistroC860 reaches it through
        /// this record's count.
        /// </summary>
        public RegistroC870()
        {
            C880 = new RegistroC880();
        }

        public int QuantRegistros
        {
            get
            {
                if (REG_001.isEmpty())
                    return 0;

                return 1 + C880.QuantRegistros;
            }
        }

        /// <summary>
        /// Excludes C880, giving only 0 or 1.
        /// </summary>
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
