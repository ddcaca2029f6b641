/*
 * Company data used in the file header, the batch header and each SegmentoP. It holds an
 * Inscricao, Convenio text with a separate int DigitoConvenio, a ContaCorrente, a Nome, and
 * Carteira with VariacaoCarteira. The constructor creates every child object.
 */
namespace Entity.Cnab.Cnab240
{
    public class Empresa
    {
        public Inscricao Inscricao { get; set; }
        public string Convenio { get; set; }
        public ContaCorrente ContaCorrente { get; set; }
        public string Nome { get; set; }
        public int DigitoConvenio { get; set; }
        public int Carteira { get; set; }
        public int VariacaoCarteira { get; set; }

        public Empresa()
        {
            Inscricao = new Inscricao();
            Convenio = string.Empty;
            ContaCorrente = new ContaCorrente();
            Nome = string.Empty;
            DigitoConvenio = 0;
            Carteira = 0;
            VariacaoCarteira = 0;
        }
    }
}
