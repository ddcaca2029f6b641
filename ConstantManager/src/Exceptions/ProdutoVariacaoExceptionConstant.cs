/*
 * Holds the messages for building variations of a product: the product must be of the variant type
 * and saved, every item must be filled, variations must differ, and variant, grid or
 * already-listed products cannot be added.
 */
namespace ConstantManager.Exceptions
{
    public class ProdutoVariacaoExceptionConstant
    {
        public const string NaoTipoVariante = "Produto não é do tipo variante.";
        public const string ItensDevemConterVariacao = "Todos os itens devem ser preenchidos.";
        public const string VariacoesRepetidas = "As variações não podem ser semelhantes ao salvar.";
        public const string PrecisaSalvarProduto = "O produto não foi salvo.";
        public const string TipoVariante = "Produto variante não pode ser adicionado.";
        public const string TipoGrade = "Produto grade não pode ser adicionado.";
        public const string ProdutoJaExisteNaLista = "O produto já existe na lista.";
    }
}
