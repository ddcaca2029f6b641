using System.ComponentModel;

namespace Entity.Enumerators {
    /// <summary>
    /// The combined members print a ticket plus the fiscal receipt.
    /// </summary>
    public enum TipoImpressaoRallenorMovimento {
        [Description("Não imprimir")]
        NaoImprimir = 1,
        [Description("Ticket")]
        Ticket = 2,
        [Description("NFCe")]
        Nfce = 3,
        [Description("CFe")]
        Cfe = 4,
        [Description("Ticket + NFCe")]
        TicketNfce = 5,
        [Description("Ticket + CFe")]
        TicketCfe = 6
    }
}
