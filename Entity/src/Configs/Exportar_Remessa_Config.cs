
/*
 * Keeps the remittance export's last saved path and last carteira used, both starting as empty
 * strings, under the screen key TELA.
 */
namespace Entity.Configs
{
    public class Exportar_Remessa_Config
    {
        public string TELA = "EXPORTAR_REMESSA_BOLETO";
        public string UltimoCaminhoSalvo { get; set; }
        public string UltimaCarteiraUsada { get; set; }

        public Exportar_Remessa_Config()
        {
            this.UltimoCaminhoSalvo = string.Empty;
            this.UltimaCarteiraUsada = string.Empty;
        }
    }
}
