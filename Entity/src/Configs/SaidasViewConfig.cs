/*
 * Holds one flag, off by default, for showing the situation and OS number in the sales view.
 */
namespace Entity.Configs
{
    public class SaidasViewConfig
    {
        public string TELA = "SAIDAS_VIEW_CONFIG";
        public bool ExibirSituacaoENumeroOS { get; set; }

        public SaidasViewConfig()
        {
            this.ExibirSituacaoENumeroOS = false;
        }
    }
}
