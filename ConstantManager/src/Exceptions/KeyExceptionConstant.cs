/*
 * Holds licence and session messages: the user dropped from the active-user list, a feature not
 * available to the current module, and a missing or non-main serial.
 */
namespace ConstantManager.Exceptions
{
    public class KeyExceptionConstant
    {

        public const string DESCONECTADO_LISTA_USUARIO = "Você foi desconectado da lista de usuários ativos, entre no sistema novamente!";
        public const string FUNCIONALIDADE_NAO_DISPONIVEL_MODULO = "Essa funcionalidade não está disponível para o seu módulo. Entre em contato com o setor comercial";
        public const string SerialObrigatorio = "Serial é obrigatório.";
        public const string NaoESerialPrincipal = "Não é um serial principal.";
    }
}
