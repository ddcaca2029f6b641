/*
 * Holds the fuel link's connection type, port text and refresh interval under the key Tela. The
 * constructor leaves Tipo_Conexao at 0, which is neither SOCKET (1) nor SERIAL (2), until it is
 * set.
 */
namespace Entity.Configs
{
    public class Fuel_Config
    {
        public enum TIPO
        {
            SOCKET = 1,
            SERIAL = 2
        }

        public string Tela = "FUEL_CONFIG";
        public int Tipo_Conexao { get; set; }

        public string Porta { get; set; }

        public int Intervalo_Atualizacao { get; set; }

        public Fuel_Config()
        {
            this.Porta = string.Empty;
            this.Intervalo_Atualizacao = 0;
        }

    }
}
