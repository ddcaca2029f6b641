/*
 * Status texts shown while branch data, RPS data and the digital certificate are sent to or looked
 * up on the NFS-e server. Each one is a full sentence ending in a period.
 */
namespace ConstantManager.Messages
{
    public class FilialMessageConstant
    {
        public const string ATUALIZANDO_FILIAL_NFSE = "Atualizando a Filial no servidor da NFS-e.";
        public const string CONSULTANDO_CERTIFICADO_NFSE = "Consultando certificado digital atrelado à este CPF.";
        public const string ATUALIZANDO_RPS_NFSE = "Atualizando dados de RPS no servidor da NFS-e.";
        public const string ATUALIZANDO_CERTIFICADO_NFSE = "Atualizando certificado digital no servidor da NFS-e.";
    }
}
