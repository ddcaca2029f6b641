/*
 * Carries a composition ingredient's id, composition id, quantity and current stock together.
 */
namespace Entity
{
    public class ProdutoInsumoWrapper
    {
        public System.Guid Ide { get; set; }
        public System.Guid Produtos_ComposicaoIde { get; set; }
        public decimal Qtde { get; set; }
        public decimal Estoque_Atual { get; set; }
    }
}
