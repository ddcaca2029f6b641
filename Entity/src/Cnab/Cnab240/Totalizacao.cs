/*
 * Title count and decimal total for one cobrança kind in Cnab240TraillerLote, starting at zero.
 */
namespace Entity.Cnab.Cnab240
{
    public class Totalizacao
    {
        public int QtdeTitulos { get; set; }
        public decimal ValorTitulos { get; set; }
        public Totalizacao()
        {
            QtdeTitulos = 0;
            ValorTitulos = 0m;
        }
    }
}
