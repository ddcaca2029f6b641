/*
 * Holds the postal-code (CEP) messages for a badly formatted code and a code not found.
 */
namespace ConstantManager.Exceptions
{
    public class EnderecoExceptionConstant
    {
        public const string FORMATO_CEP_INCORRETO = "Formato de CEP incorreto";
        public const string CEP_NAO_ENCONTRADO = "CEP não encontrado";
    }
}
