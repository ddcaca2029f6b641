/*
 * Tells whether a record refers to no table, a client or a product.
 */
using System.ComponentModel;

namespace Entity.Enumerators {
    /// <summary>
    /// Zero means no table.
    /// </summary>
    public enum TipoTabela {
        [Description("NONE")]
        NONE = 0,
        [Description("CLIENTE")]
        CLIENTE = 1,
        [Description("PRODUTO")]
        PRODUTO = 2,
        /// <summary>
        /// CLI_FOR is 1 and Produto is 2, differing from PRODUTO only in case.
        /// </summary>
        [Description("CLIENTE")] CLI_FOR = CLIENTE,
        [Description("PRODUTO")] Produto = PRODUTO
    }
}
