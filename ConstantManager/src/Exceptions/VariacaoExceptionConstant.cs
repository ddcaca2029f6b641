/*
 * Holds the messages for variations: a required type, no deleting one in use, no variable product
 * picked, no product linked twice, and unique names within a type.
 */
namespace ConstantManager.Exceptions
{
    public class VariacaoExceptionConstant
    {
        public const string TipoObrigatorio = "Selecione um tipo de variação.";
        public const string RelacionadaNoProdutoVariacao = "Não foi possível excluir, essa variação está sendo utilizada.";
        public const string ProdutoTipoVariavel = "O produto selecionado é um produto variável.";
        public const string ProdutoVariavelJaRelacionado = "O produto selecionado já foi relacionado.";
        public const string VariacaoJaExisteNome = "Já existe uma variação com o mesmo nome relacionada à esse tipo.";
    }
}
