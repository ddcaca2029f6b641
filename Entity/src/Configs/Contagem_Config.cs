
/*
 * Holds the stock-count screen's last saved path and last effectivation value, both starting as
 * empty strings, with the screen key kept in the writable field TELA.
 */
namespace Entity.Configs
{
    public class Contagem_Config
    {
        public string TELA = "CONTAGEM_ESTOQUE";
        public string UltimoCaminhoSalvo { get; set; }
        public string UltimaEfetivacao { get; set; }

        public Contagem_Config()
        {
            this.UltimoCaminhoSalvo = string.Empty;
            this.UltimaEfetivacao = string.Empty;
        }
    }
}
