using System.ComponentModel;

namespace Entity.Enumerators {
    /// <summary>
    /// Ordenação de consulta de estoque
    /// </summary>
    public enum OrdenacaoEstoque {
        /// <summary>
        /// Ranking de quantidade
        /// </summary>
        [Description("Ranking Qtde")]
        Qtde,
        /// <summary>
        /// Codigo
        /// </summary>
        [Description("Código")]
        Codigo,
        /// <summary>
        /// Nome
        /// </summary>
        [Description("Nome")]
        Nome,
    }
}
