/*
 * Holds the Carteira, Cadastramento, EmissaoBoleto and DistribBoleto codes plus Documento text for
 * a SegmentoP. The constructor starts the numbers at zero and Documento empty, so no property is
 * null after construction.
 */
namespace Entity.Cnab.Cnab240
{
    public class CaracteristicaCobranca
    {
        public int Carteira { get; set; }
        public int Cadastramento { get; set; }
        public string Documento { get; set; }
        public int EmissaoBoleto { get; set; }
        public int DistribBoleto { get; set; }
        public CaracteristicaCobranca()
        {
            Carteira = 0;
            Cadastramento = 0;
            Documento = string.Empty;
            EmissaoBoleto = 0;
            DistribBoleto = 0;
        }
    }
}
