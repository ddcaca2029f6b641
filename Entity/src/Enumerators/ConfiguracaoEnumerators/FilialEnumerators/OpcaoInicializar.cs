namespace Entity.Enumerators.ConfiguracaoEnumerators.FilialEnumerators {
    /// <summary>
    /// Opcoes ao inicar o win smart
    /// </summary>
    public enum OpcaoInicializar {

        Bot = 0,

        ConfirmarLiberacao = 1,

        Noticia = 2,

        PendenciasInicio = 3,

        GraficoComercial = 4

    }
}
