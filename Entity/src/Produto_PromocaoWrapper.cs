/*
 * Groups a product with its price and promotion. Tabela_Preco reads and writes the promotion's
 * table, so Produto_Promocao must be set first.
 */
namespace Entity
{
    [System.Serializable]
    public class Produto_PromocaoWrapper
    {
        public Produto Produto { get; set; }
        public ProdutoPreco Produto_Preco { get; set; }
        public ProdutoPromocao Produto_Promocao { get; set; }
        public TabelaPreco Tabela_Preco { get { return this.Produto_Promocao.Tabela; } set { this.Produto_Promocao.Tabela = value; } }

    }
}
