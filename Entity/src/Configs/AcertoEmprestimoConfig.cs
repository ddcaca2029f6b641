/*
 * Holds four integer operation codes, two for entries and two for exits, which the constructor
 * sets to 0, plus a fixed TELA identifier string.
 */
namespace Entity.Configs
{
    public class AcertoEmprestimoConfig
    {
        public int OperacaoEntradaDevolucao { get; set; }

        public int OperacaoEntradaCompra { get; set; }

        public int OperacaoSaidaVenda { get; set; }

        public int OperacaoSaidaDevolucao { get; set; }

        public string TELA = "ACERTO_EMPRESTIMO_CONFIG";

        public AcertoEmprestimoConfig()
        {
            OperacaoEntradaDevolucao = 0;
            OperacaoEntradaCompra = 0;
            OperacaoSaidaVenda = 0;
            OperacaoSaidaDevolucao = 0;
        }
    }
}
