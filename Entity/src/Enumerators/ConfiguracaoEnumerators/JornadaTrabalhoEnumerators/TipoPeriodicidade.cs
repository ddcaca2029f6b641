namespace Entity.Enumerators.ConfiguracaoEnumerators.JornadaTrabalhoEnumerators {
    /// <summary>
    /// Enumerador de tipo de jornada de trabalho
    /// </summary>
    public enum TipoPeriodicidade {
        None = 0,
        SegundaDomingo = 1,
        DozeTrintaSeis = 2,
        Mensal = 3,
        Irregular = 4
    }
}
