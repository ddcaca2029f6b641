/*
 * Enumerates three product import kinds, numbered 0 to 2.
 */
namespace Entity.Enumerators.EstoqueEnumerators.ProdutoEnumerators {
    public enum ProdutoImportTipo {
        Produto,
        Estoque,
        Tabela
    }
}
