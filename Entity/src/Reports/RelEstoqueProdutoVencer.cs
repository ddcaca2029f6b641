/*
 * Holds a report row of stock near expiry, pairing a product with its current stock and validity
 * record, each starting as an empty instance rather than null.
 */
namespace Entity.Reports
{
    public class RelEstoqueProdutoVencer
    {
        public Produto Produto { get; set; }
        public Estoque_Atual Estoque { get; set; }
        public ProdutoValidade Validade { get; set; }

        public RelEstoqueProdutoVencer()
        {
            this.Produto = new Produto();
            this.Estoque = new Estoque_Atual();
            this.Validade = new ProdutoValidade();
        }
    }
}
