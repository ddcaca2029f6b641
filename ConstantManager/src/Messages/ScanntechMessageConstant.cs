/*
 * Log and error texts for sending sales movements and daily closings to an external service,
 * handling its resend requests and checking promotion results. Lines beginning '> ' open a stage
 * and lines beginning '>------ ' report its end or a failure. Each LOG_ error has an ERROR_ twin
 * with the same text minus that prefix.
 */
namespace ConstantManager.Messages
{
    public class ScanntechMessageConstant
    {
        public const string MOVIMENTOS_ENVIADOS = ">------ Movimentos enviadas para a Scanntech com sucesso!";
        public const string FECHAMENTOS_DIARIOS_ENVIADOS = ">------ Fechamentos diários enviados para a Scanntech com sucesso!";
        public const string SOLICITACAO_REENVIO_FECHAMENTOS_DIARIOS_EFETUADA = ">------ Finalizado processo de solicitação de reenvios de fechamentos de caixa!";
        /// <summary>
        /// The error texts end right after '(ide)' or '(data)' with no colon or space, so an
        /// appended id or date needs its own separator; appending ' 10' gives '...Falha no
        /// movimento (ide) 10'.
        /// </summary>
        public const string LOG_ERRO_ENVIO_MOVIMENTO = ">------ Erro: Falha no movimento (ide)";
        public const string ERROR_ERRO_ENVIO_MOVIMENTO = "Erro: Falha no movimento (ide)";
        public const string LOG_ERRO_ENVIO_FECHAMENTO_DIARIO = ">------ Erro: Falha no fechamento do dia (data)";
        public const string ERROR_ERRO_ENVIO_FECHAMENTO_DIARIO = "Erro: Falha no fechamento do dia (data)";
        public const string INICIANDO_ENVIO_MOVIMENTOS = "> Efetuando envio dos movimentos de venda.";
        public const string INICIANDO_ENVIO_FECHAMENTOS_DIARIOS = "> Efetuando envio dos fechamentos diários.";
        /// <summary>
        /// INICIO_DE_SINCRONIA is the run-level start text, matched by FINALIZACAO_DE_SINCRONIA at
        /// the end of the class. The other INICIO_DE_ texts name the upload, resend and promotion
        /// stages.
        /// </summary>
        public const string INICIO_DE_SINCRONIA = "> Iniciando processo de sincronia Scanntech";
        public const string INICIO_DE_UPLOAD = "> Iniciando processo de envio de movimentos e informações de fechamento de caixa.";
        public const string INICIO_DE_SOLICITACOES_REENVIO = "> Iniciando processo de solicitações de reenvio de informações.";
        public const string INICIO_DE_PROMOCOES = "> Iniciando processo de promoções.";
        public const string INICIANDO_SOLICITACAO_REENVIO_FECHAMENTOS_DIARIOS = "> Verificando solicitações de reenvio de fechamentos diários.";
        /// <summary>
        /// Both promotion checks have a matching '&gt;------ ' completion text further down.
        /// </summary>
        public const string VERIFICANDO_PROMOCOES_ACEITAS = "> Verificando se há promoções aceitas no Clube de Promoções.";
        public const string VERIFICANDO_PROMOCOES_REJEITADAS = "> Verificando se há promoções rejeitadas no Clube de Promoções.";
        public const string LOG_ERRO_REENVIO_FECHAMENTO_DIARIO = ">------ Erro: Falha no reenvio do fechamento do dia (data)";
        public const string ERROR_ERRO_REENVIO_FECHAMENTO_DIARIO = "Erro: Falha no reenvio do fechamento do dia (data)";
        public const string INICIANDO_SOLICITACAO_REENVIO_MOVIMENTOS = "> Verificando solicitações de reenvio de movimentos.";
        public const string SOLICITACAO_REENVIO_MOVIMENTOS_EFETUADA = ">------ Finalizado processo de solicitação de reenvios de movimentos!";
        public const string VERIFICACAO_PROMOCOES_ACEITAS_EFETUADA = ">------ Finalizado processo de verificação de promoções aceitas!";
        public const string VERIFICACAO_PROMOCOES_REJEITADAS_EFETUADA = ">------ Finalizado processo de verificação de promoções rejeitadas!";
        public const string LOG_ERRO_REENVIO_MOVIMENTOS = ">------ Erro: Falha no reenvio dos movimentos do dia (data)";
        public const string ERROR_ERRO_REENVIO_MOVIMENTOS = "Erro: Falha no reenvio dos movimentos do dia (data)";
        public const string FINALIZACAO_DE_SINCRONIA = "> Processo de sincronia Scanntech finalizado";
    }
}
