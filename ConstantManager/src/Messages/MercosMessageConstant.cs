/*
 * Progress texts for a two-way table synchronization. '> ' marks a step, and the upload and
 * download start texts end with a space so that a table name can be appended.
 */
namespace ConstantManager.Messages
{
    public class MercosMessageConstant
    {
        public const string INICIO_DE_SINCRONIA = "> Iniciando sincronia de registros modificados";
        public const string FINALIZACAO_DE_SINCRONIA = "> Finalizada sincronia de registros modificados";
        public const string INICIO_DE_SINCRONIA_MENSAGEM = "> Iniciando sincronia de todos os registros do Mercos.";
        public const string FINALIZACAO_DE_SINCRONIA_MENSAGEM = "> Finalizada sincronia de todos os registros do Mercos";

        /// <summary>
        /// Unlike the step texts, VERIFICANDO_DATA_ULTIMA_ATUALIZACAO and SYNC_MERCOS_DESATIVADO
        /// have no '&gt; ' prefix.
        /// </summary>
        public const string VERIFICANDO_DATA_ULTIMA_ATUALIZACAO = "Verificando última data de atualização...";
        /// <summary>
        /// Same text as the common cancellation constant but a separate copy, so change both
        /// together.
        /// </summary>
        public const string PROCESSO_CANCELADO = "====== Processo cancelado pelo usuário ======";
        public const string UPLOAD_TABELAS = "> Upload das tabelas...";
        public const string DOWNLOAD_TABELAS = "> Download das tabelas...";
        public const string INICIANDO_DOWNLOAD = "> Iniciando download da tabela ";
        public const string INICIANDO_UPLOAD = "> Iniciando upload da tabela ";
        public const string SYNC_MERCOS_DESATIVADO = "A sincronia do Mercos está desativada.";

        /// <summary>
        /// Texts for the identifier-adjustment run, from the search through to completion, none
        /// with a log prefix.
        /// </summary>
        public const string EFETUANDO_AJUSTES_IDENTIFICADORES = "Efetuando os ajustes de identificadores.";
        public const string BUSCANDO_ITENS_PARA_AJUSTES = "Buscando itens para ajustes de identificadores.";
        public const string AJUSTANDO_IDENTIFICADOR = "Importando identificadores...";
        public const string PROCESSO_CONLUIDO = "Processo concluído!";
        public const string IDMERCOS_NULO = "A integração não está retornando com o valor do Id Mercos, por favor entrar em contato com o suporte.";
    }
}
