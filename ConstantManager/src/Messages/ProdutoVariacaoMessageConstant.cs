/*
 * Two notices for adding and removing product variations.
 */
namespace ConstantManager.Messages
{
    public class ProdutoVariacaoMessageConstant
    {
        public const string CarregandoListaDeProdutoVariacao = "Adicionando produto variação.";
        public const string ProdutoRemovido = "Produto removido da lista";
    }
}
