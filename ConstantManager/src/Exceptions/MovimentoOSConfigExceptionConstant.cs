/*
 * Holds a single message requiring a field name in the service-order configuration.
 */
namespace ConstantManager.Exceptions
{
    public class MovimentoOSConfigExceptionConstant
    {
        public const string NOME_CAMPO = "Nome do campo é obrigatório.";
    }
}
