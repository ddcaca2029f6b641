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
        TicketCfe = 6,
        // Gourmet's names: the ticket at settlement (Efetivacao), the NFC-e (EfetivacaoFiscal), the
        // CF-e (Conclusao), and each fiscal receipt with the ticket.
        [Description("Ticket")] Efetivacao = Ticket,
        [Description("NFCe")] EfetivacaoFiscal = Nfce,
        [Description("NFCe")] SOMENTE_NFCE = Nfce,
        [Description("CFe")] Conclusao = Cfe,
        [Description("CFe")] SOMENTE_CFE = Cfe,
        [Description("Ticket + NFCe")] ConcluiEfetivacao = TicketNfce,
        [Description("Ticket + CFe")] EfetivaConclui = TicketCfe
    }
}
