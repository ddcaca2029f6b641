namespace Entity.Enumerators.ConfiguracaoEnumerators.JornadaTrabalhoEnumerators {
    /// <summary>
    /// None is zero, so it is the default.
    /// </summary>
    public enum IntervaloTipo {
        None = 0,
        Fixo = 1,//usado também para dias que não tem intervalos, folga ou mesmo sábado e domingo
        IntervaloFlexivel = 2,
        Flexivel = 3,
        // The work-day window: every time set (TempoTotal), entry and exit with a break length (EntradaSaida), totals typed by hand (Outros).
        TempoTotal = Fixo, EntradaSaida = IntervaloFlexivel, Outros = Flexivel
    }
}
