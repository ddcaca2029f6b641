/*
 * Holds the messages for an external NFS-e issuing service: the branch's city is not approved for
 * sending, no certificate was found, or access was unauthorized.
 */
namespace ConstantManager.Exceptions
{
    public class PlugNotasExceptionConstant
    {
        public const string CIDADE_NAO_HOMOLOGADA = "A cidade desta filial não está homologada para o envio de NFS-e.";
        public const string CERTIFICADO_NAO_ENCONTRADO = "Nenhum certificado encontrado.";
        public const string STATUS_UNAUTHORIZED = "Sem permissão para acessar recurso.";
    }
}
