/*
 * Holds the three Portuguese messages for product codes: a code not identified, an invalid code
 * and an invalid sort code.
 */
namespace ConstantManager.Exceptions
{
    public class ProdutoCodigoExceptionConstant
    {
        public const string CODIGO_PRODUTO_OBRIGATORIO = "Código do produto não identificado";
        public const string CODIGO_INVALIDO = "Código inválido";
        public const string CODIGO_ORDENACAO_INVALIDO = "Código ordenação inválido";
    }
}
