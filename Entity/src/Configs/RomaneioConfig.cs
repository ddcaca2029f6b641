
/*
 * Holds one flag, on by default, for showing prices in the romaneio report.
 */
namespace Entity.Configs
{
    public class RomaneioConfig
    {
        public string TELA = "ROMANEIO_CONFIG";
        public bool ExibirPrecoReport { get; set; }

        public RomaneioConfig()
        {
            this.ExibirPrecoReport = true;
        }
    }
}
