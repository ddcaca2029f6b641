/*
 * Defines two settings classes. SPED_Config holds the SPED export's path, default operation, IPI
 * contributor class, entry and exit date filters and per-tax CST mapping texts.
 * SPED_Belvevik_Entrada_Config holds that screen's last saved path and operation. Texts start
 * empty and numbers at 0 unless set otherwise below.
 */
using Util.Extensions;

namespace Entity.Configs
{
    public class SPED_Config
    {
        public string TELA = "SPED_CONFIG";
        public string CaminhoPadrao { get; set; }

        public int OperacaoPadrao { get; set; }

        public int ClassificacaoContribuinteIpi { get; set; }

        public int FiltroDataEntrada { get; set; }

        public int FiltroDataSaida { get; set; }
        
        public string ConfiguracaoDeCfop { get; set; }

        public string ConfiguracaoDeIcmsCst { get; set; }
        
        public string ConfiguracaoDePisCst { get; set; }
        
        public string ConfiguracaoDeCofinsCst { get; set; }
        
        public string ConfiguracaoDeIpiCst { get; set; }

        public string ConfiguracaoDeIssCst { get; set; }

        public SPED_Config()
        {
            this.CaminhoPadrao = string.Empty;
            this.OperacaoPadrao = 0;
            // Starts at 9 rather than 0.
            this.ClassificacaoContribuinteIpi = 9;
            // Entries and exits filter on different dates by default: Gravacao for entries and
            // AutorizacaoRecebimento for exits, both stored as ints.
            this.FiltroDataEntrada = Movimento.FiltroDataSpedSintegra.Gravacao.toInt();
            this.FiltroDataSaida = Movimento.FiltroDataSpedSintegra.AutorizacaoRecebimento.toInt();
            this.ConfiguracaoDeCfop = string.Empty;
            this.ConfiguracaoDeIcmsCst = string.Empty;
            this.ConfiguracaoDePisCst = string.Empty;
            this.ConfiguracaoDeCofinsCst = string.Empty;
            this.ConfiguracaoDeIpiCst = string.Empty;
            this.ConfiguracaoDeIssCst = string.Empty;
        }
    }

    public class SPED_Belvevik_Entrada_Config
    {
        public string TELA = "SPED_BELVEVIK_ENTRADA";
        public string UltimoCaminhoSalvo { get; set; }
        public string UltimaOperacao { get; set; }

        public SPED_Belvevik_Entrada_Config()
        {
            this.UltimoCaminhoSalvo = string.Empty;
            this.UltimaOperacao = string.Empty;
        }
    }
}
