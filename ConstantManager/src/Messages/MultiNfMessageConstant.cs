/*
 * Log texts for sending pending fiscal documents. '> ' opens each step, '>------ ' marks an
 * authorized-document result, and the two waiting texts have no prefix.
 */
namespace ConstantManager.Messages
{
    public class MultiNfMessageConstant
    {
        public const string VERIFICANDO_DFE_PENDENTE = "> Verificando documentos fiscais com o envio pendente...";
        public const string DFE_PENDENTE_NAO_ENCONTRADAS = "> Não foram encontradas documentos fiscais para serem enviados.";
        public const string ENVIANDO_DFE_PENDENTE = "> Enviando documentos fiscais pendentes...";
        public const string CORRIGINDO_DFE_JA_AUTORIZADO = "> Corrigindo documentos fiscais já autorizados que estejam com o status de pendente...";
        public const string DFE_AUTORIZADO = ">------ Documento fiscal autorizado e disponível para impressão.";
        /// <summary>
        /// Ends with a colon and no space, so callers append what follows.
        /// </summary>
        public const string AGUARDANDO_RETORNO = "Aguardando o retorno do Multi-NF:";
        public const string MULTINF_SEM_RETORNO = "Não houve resposta do Multi-NF, tente novamente mais tarde.";
    }
}
