/*
 * Holds a shared Portuguese message for when a device license cannot be validated.
 */
namespace EntityDroid.Constants
{
    public static class CommonDroidConstant
    {
        public const string TOKEN_DE_REQUISICAO_INVALIDO_EXCEPTION = @"Não foi possível validar a licença do seu dispositivo.";
    }
}
