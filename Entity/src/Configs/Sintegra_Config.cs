/*
 * Holds the Sintegra export's default path, operation, nature of operation, state and entry date
 * filter. Chained assignments start the texts empty and the numbers at 0, and the entry filter
 * starts at Gravacao, as in SPED_Config.
 */
using Util.Extensions;

namespace Entity.Configs
{
    public class Sintegra_Config
    {
        public string TELA = "SINTEGRA_CONFIG";
        public string CaminhoPadrao { get; set; }

        public int OperacaoPadrao { get; set; }

        public int NaturezaOperacao { get; set; }

        public string Uf { get; set; }

        public int FiltroDataEntrada { get; set; }

        public Sintegra_Config()
        {
            this.CaminhoPadrao = this.Uf = string.Empty;
            this.OperacaoPadrao = this.NaturezaOperacao = 0;
            this.FiltroDataEntrada = Movimento.FiltroDataSpedSintegra.Gravacao.toInt();
        }
    }
}
