/*
 * Sync messages for Multi-NF: sync disabled, invalid branch, a negative interval, a sync already
 * running, and the feature disabled.
 */
namespace ConstantManager.Exceptions
{
    public class MultiNfExceptionConstant
    {
        public const string SYNC_MULTINF_DESATIVADO = "A sincronia do Multi-NF está desativada.";
        public const string FILIAL_MULTI_NF_INVALIDA = "Filial do Multi-NF inválida";
        /// <summary>
        /// Counts in seconds, while the bridge interval messages count in minutes.
        /// </summary>
        public const string INTERVALO_MULTI_NF_INFERIOR = "O intervalo de atualização do Multi-NF não pode ser menor que 0 segundos";
        public const string SINCRONIA_MULTINF_EM_EXECUCAO = "Uma sincronia do Multi-NF já está em execução no momento.";
        public const string MULTINF_DESABILITADO = "Multi-NF está desabilitado!";
    }
}
