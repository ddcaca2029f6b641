/*
 * Holds one message, ending in a space so the caller appends the product that uses the brand.
 */
namespace ConstantManager.Exceptions
{
    public class MarcaExceptionConstant
    {
        public const string NaoPodeSerExcluido = "A Marca não pode ser excluida pois está em uso no produto ";
    }
}
