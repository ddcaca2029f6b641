/*
 * Groups the records of block B and reports their total count. Each child record counts itself
 * plus any nested records. QuantRegistros adds single records once and sums list records per item.
 */
using System.Collections.Generic;
using System.Linq;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class BlocoB
    {
        public RegistroB001 b001 { get; set; }
        public List<RegistroB020> b020 { get; set; }
        public List<RegistroB030> b030 { get; set; }
        public List<RegistroB350> b350 { get; set; }
        public List<RegistroB420> b420 { get; set; }
        public List<RegistroB440> b440 { get; set; }
        public List<RegistroB460> b460 { get; set; }
        public RegistroB470 b470 { get; set; }
        public RegistroB500 b500 { get; set; }
        public RegistroB990 b990 { get; set; }

        /// <summary>
        /// Every list and single record is created here so QuantRegistros can walk all of them
        /// without null checks; a single record whose REG_001 stays empty then adds 0.
        /// </summary>
        public BlocoB()
        {
            b001 = new RegistroB001();
            b020 = new List<RegistroB020>();
            b030 = new List<RegistroB030>();
            b350 = new List<RegistroB350>();
            b420 = new List<RegistroB420>();
            b440 = new List<RegistroB440>();
            b460 = new List<RegistroB460>();
            b470 = new RegistroB470();
            b500 = new RegistroB500();
            b990 = new RegistroB990();
        }

        public int QuantRegistros
        {
            get
            {
                // Suppose only b001, b990 and two b020 entries are filled, and one b020 holds
                // three filled b025 children. The empty single records add 0, so the total is 1 +
                // (4 + 1) + 1 = 7.
                return b001.QuantRegistros
                    + b020.Sum(i => i.QuantRegistros)
                    + b030.Sum(i => i.QuantRegistros)
                    + b350.Sum(i => i.QuantRegistros)
                    + b420.Sum(i => i.QuantRegistros)
                    + b440.Sum(i => i.QuantRegistros)
                    + b460.Sum(i => i.QuantRegistros)
                    + b470.QuantRegistros
                    + b500.QuantRegistros
                    + b990.QuantRegistros;
            }
        }
    }
}
