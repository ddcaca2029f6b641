/*
 * Keeps Portuguese message texts for an external sync as const strings: a sync already running or
 * disabled, required credentials and settings, request failures, and required movement and item
 * fields. No text holds placeholders, and the numeric limits appear inside the sentences
 * themselves.
 */
namespace ConstantManager.Exceptions
{
    public class ScanntechExceptionConstant
    {
        public const string SINCRONIA_SCANNTECH_EM_EXECUCAO = "Uma sincronia do Scanntech já está em execução no momento.";
        public const string SYNC_SCANNTECH_DESATIVADO = "A sincronia do Scanntech está desativada.";
        public const string SYNC_SCANNTECH_MODO_BRIDGE = "Não é possível sincronizar o Scanntech em micros com o bridge ativo.";
        public const string USUARIO_SCANNTECH_OBRIGATORIO = "O nome de usuário do Scanntech é obrigatório";
        public const string SENHA_SCANNTECH_OBRIGATORIA = "Informe a senha do Scanntech";
        public const string ID_EMPRESA_SCANNTECH_OBRIGATORIO = "O id da empresa do Scanntech é obrigatório";
        /// <summary>
        /// Together with the next text, it describes an update interval from 0 to 30 minutes: 45
        /// minutes matches this message, and a negative value matches the next one.
        /// </summary>
        public const string INTERVALO_SCANNTECH_SUPERIOR = "O intervalo de atualização do Scanntech não pode ser maior que 30 minutos.";
        public const string INTERVALO_SCANNTECH_INFERIOR = "O intervalo de atualização do Scanntech não pode ser menor que 0 minuto.";
        public const string URL_SCANNTECH_OBRIGATORIA = "É necessário ao menos uma URL da Scanntech configurada";
        public const string TABELA_PRECO_SCANNTECH_OBRIGATORIA = "A tabela de preços para promoções do Scanntech é obrigatória";
        public const string ID_LOCAL_OBRIGATORIO = "O id local do Scanntech é obrigatório (Cadastro de filiais)";
        public const string UNAUTHORIZED = "Usuário ou senha Scanntech incorretos. Verifique as configurações.";
        /// <summary>
        /// This text and the next one separate a single failed request from running out of send
        /// attempts.
        /// </summary>
        public const string FALHA_NO_ENVIO_DA_REQUISICAO = "Houve uma falha no envio da requisição.";
        public const string ESGOTADAS_TENTATIVAS_DE_ENVIO = "Esgotadas tentativas de envio. Tente novamente em alguns instantes.";
        /// <summary>
        /// By the text, the last sync must lie within two months of the current month.
        /// </summary>
        public const string ULTIMA_SINCRONIA_MENOR_DOIS_MESES = "Última sincronia do Scanntech deve estar no máximo 2 meses do mês atual.";
        public const string DATA_INEXISTENTE = "A data do movimento é obrigatória.";
        public const string VALOR_OBRIGATORIO = "O valor total do movimento é obrigatória.";
        public const string DESCRICAO_ITEM_OBRIGATORIA = "A descrição do item é obrigatória.";
        public const string CODIGO_ITEM_OBRIGATORIO = "O código do item é obrigatório.";
    }
}
