/*
 * Holds the product-supplier link messages: a product must be linked, and manufactured products
 * cannot be linked.
 */
namespace ConstantManager.Exceptions
{
    public class ProdutoFornecedorExceptionConstant
    {
        public const string ProdutoNaoRelacionadoAssociacao = "Produto não foi relacionado à associação.";
        public const string NaoPermiteAssociacaoProdutoFabricado = "Não permite associação de produto fabricado.";
    }
}
