/*
 * Chooses when an item prints: never, on adding it, or on closing the order or leaving the table.
 */
using System.ComponentModel;

namespace Entity.Enumerators {
    /// <summary>
    /// Starts at 1, so a zero value matches no member.
    /// </summary>
    public enum TipoImpressaoRallenorItem {
        [Description("Não imprimir")]
        NaoImprimir = 1,
        [Description("Ao incluir o item")]
        AoIncluirItem = 2,
        [Description("Ao fechar pedido ou sair da mesa")]
        AoFecharPedido = 3,
        /// <summary>
        /// Of the five aliases, two point to 2 and three to 3; none points to NaoImprimir.
        /// </summary>
        [Description("Ao incluir o item")] LANCAMENTO = AoIncluirItem,
        [Description("Ao fechar pedido ou sair da mesa")] SAIDAMESA = AoFecharPedido,
        [Description("Ao fechar pedido ou sair da mesa")] Mesa = AoFecharPedido,
        [Description("Ao incluir o item")] IMPRIME_AO_ADICIONAR = AoIncluirItem,
        [Description("Ao fechar pedido ou sair da mesa")] Finalizacao = AoFecharPedido
    }
}
