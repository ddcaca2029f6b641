/*
 * Holds one message, for a product record without its product Ide.
 */
namespace ConstantManager.Exceptions
{
    public class ProdutoImendesExceptionConstant
    {
        public const string SemIdeProduto = "Sem Ide do produto relacionada";
    }
}
