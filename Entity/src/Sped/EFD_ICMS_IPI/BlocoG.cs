/*
 * Holds only the opening and closing records of block G. Its count adds their QuantRegistroUnico
 * values, each 0 or 1, so the total is 0, 1 or 2.
 */
namespace Entity.Sped.EFD_ICMS_IPI
{
    public class BlocoG
    {
        public RegistroG001 g001 { get; set; }
        public RegistroG990 g990 { get; set; }

        public BlocoG()
        {
            g001 = new RegistroG001();
            g990 = new RegistroG990();
        }

        public int QuantRegistros
        {
            get
            {
                return g001.QuantRegistroUnico
                    + g990.QuantRegistroUnico;
            }
        }
    }
}
