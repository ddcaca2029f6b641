/*
 * Batch header service data (Operacao, TipoServico, Cnab, LayoutLote), zero or empty on
 * construction; detail segments use Servico instead.
 */
namespace Entity.Cnab.Cnab240
{
    public class ServicoHeader
    {
        public string Operacao { get; set; }
        public int TipoServico { get; set; }
        public string Cnab { get; set; }
        public int LayoutLote { get; set; }
        public ServicoHeader()
        {
            Operacao = string.Empty;
            TipoServico = 0;
            Cnab = string.Empty;
            LayoutLote = 0;
        }
    }
}
