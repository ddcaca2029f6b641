using System.ComponentModel;

namespace Entity.Enumerators {
    /// <summary>
    /// Identifies the kind of record a discount or surcharge applies to.
    /// </summary>
    public enum TipoDescontoAcrescimo {
        [Description("Movimento")]
        Movimento = 1,
        [Description("Movimento produto")]
        MovimentoProduto = 2,
        [Description("Financeiro conta")]
        FinanceiroConta = 3
    }
}
