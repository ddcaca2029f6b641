/*
 * Holds the messages for variation types: a required description, unique names, no duplicate or
 * empty selection, and no deleting a type still used by a product variation or a product.
 */
namespace ConstantManager.Exceptions
{
    public class TipoVariacaoExceptionConstant
    {
        public const string DescricaoObrigatorio = "A descrição é obrigatória.";
        public const string TipoVariacaoRelacionada = "Não é possível apagar o tipo de variação, pois existe variação de produto relacionada.";
        public const string ProdutoRelacionado = "Não é possível apagar o tipo de variação, pois existe produto relacionado.";
        public const string TipoVariacaoRepetido = "O tipo de variação está duplicado. Selecione outro.";
        public const string TipoVariacaoNecessario = "Selecione pelo menos um tipo de variação.";
        public const string TipoVariacaoNomeRepetido = "Já existe um tipo de variação com esse nome.";
    }
}
