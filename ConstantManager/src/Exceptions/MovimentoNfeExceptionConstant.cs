/*
 * Collects the Portuguese messages for a movement's electronic fiscal documents. They cover
 * finding the note number, voiding numbers, contingency issuing, printing, XML generation, monthly
 * NFS-e quotas, choosing the send URL and cancellation.
 */
namespace ConstantManager.Exceptions
{
    public class MovimentoNfeExceptionConstant
    {
        public const string NAO_LOCALIZAMOS_NUM_NOTA = "Não conseguimos localizar o número da nota, verifique se gerou a nota.";
        /// <summary>
        /// Lists four states (cancelled, authorized, already voided, not sent) in which voiding is
        /// not allowed, so by this wording only a note in none of them may be voided.
        /// </summary>
        public const string NAO_PERMITE_INUTILIZAR_NOTA_CANC = "Não é permitido inutilizar notas Canceladas, Autorizadas, já Inutilizadas ou Não Enviadas.";
        public const string EMISSAO_DFE_MOVIMENTO_GERADO_NA_ESTACAO = "Movimento gerado em uma estação. Só é possivel enviar documento fiscal pendente ou em contingência.";
        public const string NAO_PERMITE_SAT_EM_CONTINGENCIA = "Não é possível emissão de CF-e-SAT em contingência.";
        public const string DOCUMENTO_FISCAL_NAO_AUTORIZADO = "Documento fiscal deve estar autorizado para impressão";
        public const string SEM_XML_GERADO = "Não conseguimos nem gerar o XML, nada para copiar!";
        /// <summary>
        /// The only entry here that adds advice beyond the error: besides the exceeded monthly
        /// NFS-e count, it warns that a licence upgrade can't later be reversed.
        /// </summary>
        public const string NUMERO_NFSE_EXCEDIDO = "O número de NFS-e mensais foi excedido para essa filial. Entre em contato com o comercial para solicitar um upgrade de licença. Lembre-se que depois não é possível voltar para o limite de emissão atual.";
        public const string ERRO_VALIDAR_TOTAL_NOTAS_EMITIDO = "Validar total de NFSe emitidas";
        public const string NAO_ENCONTRAMOS_SERIAL_NFSE = "Não encontramos serial de NFSe válido";
        /// <summary>
        /// This and the next entry differ only in the final NFe or NFSe, naming the document type
        /// for which no send URL service type was found.
        /// </summary>
        public const string TIPO_SERVICO_URL_NAO_IDENTIFICADO_NFE = "Não foi possível identificar o tipo de serviço para a URL de envio da NFe";
        public const string TIPO_SERVICO_URL_NAO_IDENTIFICADO_NFSE = "Não foi possível identificar o tipo de serviço para a URL de envio da NFSe";
        public const string CIDADE_NAO_AUTORIZADA_CANCELAR_NFSE = "A cidade selecionada não é autorizada a cencelar a Nfse. Procure a prefeitura para efetuar o cancelamento.";
        public const string ErroAoGerarNfeJaRegistradaNoBanco = "DF-e já registrada no banco com identificador diferente";
        public const string NfeGeradoDeTrocaComSaidaNaoEfetivada = "Não permitimos enviar DFe de movimento gerado de troca e com Saída não efetivada. Efetive a Saída antes!";
    }
}
