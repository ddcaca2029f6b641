/*
 * Holds a single conferencia setting, the manual entry quantity flag, false by default.
 */
namespace Entity.Configs
{
    public class ConferenciaConfig
    {
        public bool QtdeManualEntrada { get; set; }
        public string TELA = "CONFERENCIA_CONFIG";

        public ConferenciaConfig()
        {
            QtdeManualEntrada = false;
        }
    }
}
