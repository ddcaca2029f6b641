using System.ComponentModel;

namespace Entity.Enumerators.EstoqueEnumerators {
    /// <summary>
    /// Tipo de baixa no estoque delivery 
    /// </summary>
    public enum TipoBaixaEstoqueDelivery {
        [Description("Ao gravar")]
        AoGravar = 1,
        [Description("Ao receber")]
        AoReceber = 2,
        [Description("Ao dar baixa delivery")]
        AoDarBaixa = 3,
        // Closing the sale: stock goes down when the delivery is dispatched, or at once on receiving.
        [Description("Ao dar baixa delivery")]
        NA_SAIDA_DO_MOVIMENTO = AoDarBaixa,
        [Description("Ao receber")]
        NA_FINALIDADE_DELIVERY = AoReceber,
        // Gourmet's delivery confirmation: stock already taken when the order was pulled (saved),
        // or taken on confirming the receipt.
        [Description("Ao gravar")]
        Aoextrair = AoGravar,
        [Description("Ao receber")]
        Aoconfirmar = AoReceber
    }
}
