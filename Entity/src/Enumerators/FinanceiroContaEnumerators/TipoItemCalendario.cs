/*
 * Calendar item kinds, each tagged with a short Description text; None is 0 with an empty text.
 * Every member from RECEBIVEL on is an alias sharing a base member's number, so turning a value
 * back into a name may give either spelling.
 */
namespace Entity.Enumerators.FinanceiroContaEnumerators {
    public enum TipoItemCalendario {
        [System.ComponentModel.Description("")]
        None,
        [System.ComponentModel.Description("R")]
        Receber,
        [System.ComponentModel.Description("P")]
        Pagar,
        [System.ComponentModel.Description("Lucro")]
        Lucro,
        [System.ComponentModel.Description("Tick.M.")]
        TicketMedio,
        [System.ComponentModel.Description("Qtde")]
        Quantidade,
        /// <summary>
        /// Each alias repeats its base member's Description, so the attribute read through
        /// whichever name a value resolves to yields the same text.
        /// </summary>
        [System.ComponentModel.Description("R")] RECEBIVEL = Receber,
        [System.ComponentModel.Description("R")] ValorReceberAprazo = Receber,
        [System.ComponentModel.Description("P")] APAGAR = Pagar,
        [System.ComponentModel.Description("P")] ValorPagarAprazo = Pagar,
        [System.ComponentModel.Description("Lucro")] VtotalLucro = Lucro,
        [System.ComponentModel.Description("Tick.M.")] VmedioVendas = TicketMedio,
        [System.ComponentModel.Description("Qtde")] TmedioNumVendas = Quantidade,
    }
}
