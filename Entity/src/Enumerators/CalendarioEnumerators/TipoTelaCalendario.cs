using System.ComponentModel;

namespace Entity.Enumerators.CalendarioEnumerators {

    /// <summary>
    /// Tipos de telas do calendario como aberto, quitado e competencia
    /// </summary>
    public enum TipoTelaCalendario {

        [Description("Aberto")]
        Aberto = 0,

        [Description("Quitado")]
        Quitado = 1,

        [Description("Competencia")]
        Competencia = 2

    }
}
