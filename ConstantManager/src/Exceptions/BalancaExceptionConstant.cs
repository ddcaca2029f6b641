/*
 * Holds the scale (balança) error messages as string constants: zero weight, no configuration, no
 * response, an unstable reading, a required weight confirmation and a configuration error.
 */
namespace ConstantManager.Exceptions
{
    public class BalancaExceptionConstant
    {
        public const string MSG_ERRO_PESO_ZERADO = "Peso zerado.";
        public const string MSG_ERRO_NAO_CONFIGURADA = "Balança não configurada";
        public const string MSG_ERRO_NAO_RESPONDE = "A Balança não responde.";
        public const string MSG_ERRO_NAO_ESTABILIZADO = "A Balança não está estabilizada.";

        public const string CONFIRMACAO_PESO_OBRIGATORIA = "A confirmação de peso é obrigatória.";
        public const string ErroConfiguracao = "Erro de configuração da balança";
    }
}
