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
        FinanceiroConta = 3,
        // The discount/surcharge frame: Desconto over the whole movement (no item), Acrescimo over a picked item.
        [Description("Movimento")]
        Desconto = Movimento,
        [Description("Movimento produto")]
        Acrescimo = MovimentoProduto,
        [Description("Movimento")]
        MOVIMENTO = Movimento,
        [Description("Movimento produto")]
        ITEM = MovimentoProduto,
        // MibeVio's discount window (Desconto_PDV).
        [Description("Movimento produto")]
        ProdutoMovimento = MovimentoProduto,
        [Description("Financeiro conta")]
        Contas = FinanceiroConta
    }
}
