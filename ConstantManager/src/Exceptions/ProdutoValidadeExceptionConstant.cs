/*
 * Holds two Portuguese texts for a repeated expiry date: one already registered and one already
 * inserted.
 */
namespace ConstantManager.Exceptions
{
    public class ProdutoValidadeExceptionConstant
    {
        public const string DATA_CADASTRADA = "Essa data de validade já foi cadastrada.";
        public const string DATA_INSERIDA = "Essa data de validade já foi inserida.";
    }
}
