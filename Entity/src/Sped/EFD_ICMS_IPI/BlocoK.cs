/*
 * Holds only the opening and closing records of block K. Its count adds their QuantRegistroUnico
 * values, each 0 or 1, so the total is 0, 1 or 2.
 */
namespace Entity.Sped.EFD_ICMS_IPI
{
    public class BlocoK
    {
        public RegistroK001 k001 { get; set; }
        public RegistroK990 k990 { get; set; }

        public BlocoK()
        {
            k001 = new RegistroK001();
            k990 = new RegistroK990();
        }

        public int QuantRegistros
        {
            get
            {
                return k001.QuantRegistroUnico
                    + k990.QuantRegistroUnico;
            }
        }
    }
}
