
/*
 * Holds the delivery monitor's settings under TELA. The constructor turns off the sound-warning,
 * automatic-confirmation and receivables-hiding flags in one chained assignment and sets the
 * interval to 0 seconds.
 */
namespace Entity.Configs {
    public class MonitorDeliveryConfig {
        public string TELA = "MONITOR_DELIVERY_CONFIG";
        public bool OcultarRecebiveis { get; set; }
        public bool DesabilitarAvisoSonoro { get; set; }
        public int IntervaloSegundos { get; set; }
        public bool ConfirmarIntegracaoAutomatico { get; set; }

        public MonitorDeliveryConfig() {
            this.DesabilitarAvisoSonoro = this.ConfirmarIntegracaoAutomatico = this.OcultarRecebiveis = false;
            this.IntervaloSegundos = 0;
        }
    }
}
