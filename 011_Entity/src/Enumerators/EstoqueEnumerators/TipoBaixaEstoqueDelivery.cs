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
        AoDarBaixa = 3
    }
}
