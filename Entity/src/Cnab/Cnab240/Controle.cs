/*
 * Banco, Lote and Registro numbers placed on each Cnab240 record class, all starting at zero.
 */
namespace Entity.Cnab.Cnab240
{
    public class Controle
    {
        public int Banco { get; set; }
        public int Lote { get; set; }
        public int Registro { get; set; }
        public Controle()
        {
            Banco = 0;
            Lote = 0;
            Registro = 0;
        }
    }
}
