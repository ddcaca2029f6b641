/*
 * Keeps the Portuguese messages for service-order movements, covering the required identifier,
 * reported problem, code, status, type and priority, closed or open state, and custom fields.
 */
namespace ConstantManager.Exceptions
{
    public class MovimentoOsExceptionConstant
    {
        public const string EXCEPTION_MOVIMENTO_OS_IDE = "Não foi gerado identificador para o Movimento OS.";
        public const string EXCEPTION_MOVIMENTO_OS_PROBLEMA_RELATADO = "Problema relatado é obrigatório.";
        public const string EXCEPTION_MOVIMENTO_OS_CODIGO_OS = "Código de OS é obrigatório fora do modo Bridge.";
        public const string EXCEPTION_MOVIMENTO_OS_SITUACAO = "Situação da OS é obrigatória.";
        public const string EXCEPTION_MOVIMENTO_OS_TIPO = "Tipo da OS é obrigatória.";
        public const string EXCEPTION_MOVIMENTO_OS_PRIORIDADE = "Prioridade da OS é obrigatória.";
        /// <summary>
        /// EXCEPTION_MOVIMENTO_OS_JA_FECHADO and EXCEPTION_MOVIMENTO_OS_NAO_FECHADO are opposite
        /// states, so an action meant for open orders and one meant for closed orders each have a
        /// message.
        /// </summary>
        public const string EXCEPTION_MOVIMENTO_OS_JA_FECHADO = "Ordem de serviço já se encontra fechada.";
        public const string EXCEPTION_MOVIMENTO_OS_NAO_FECHADO = "Ordem de serviço não se encontra fechada";
        public const string EXCEPTION_MOVIMENTO_ALTERAR_OS_FECHADO = "Não é possível alterar ordem de serviço fechada";
        public const string EXCEPTION_MOVIMENTO_OS_NAO_ENCONTRADO = "Encontre ou grave um movimento de ordem de serviço antes";
        public const string CAMPO_PERSONALIZADO_OBRIGATORIO = "O campo personalizado foi marcado como obrigatório.";
        public const string TIPO_CAMPO_PERSONALIZADO_INVALIDO = "O tipo do campo personalizado está inválido.";
        /// <summary>
        /// The last two members use lower camel case, unlike the rest of the class, and must be
        /// referenced with that exact casing.
        /// </summary>
        public const string informeCodigoOS = "Informe um código de OS";
        public const string codigoNaoCorrespondeOS = "Código não corresponde a uma ordem de serviço.";
    }
}
