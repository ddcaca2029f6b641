/*
 * Holds the Portuguese texts of the Bridge module: a tray title, an identifier string,
 * confirmation prompts, and the status lines shown as it starts up and synchronizes tables. Each
 * member is a const, so its value is copied into every assembly that uses it when that assembly is
 * compiled. A changed text only reaches those callers after they are rebuilt.
 */
namespace ConstantManager.Messages
{
    public class BridgeMessageConstant
    {
        public const string BRIDGE_TRAYICON_TITLE = "Bridge - MibeVio";

        /// <summary>
        /// An identifier rather than display text, so editing it is not cosmetic: any code that
        /// compares against it must see the same value.
        /// </summary>
        public const string ID_BRIDGE = "BRIDGE_SINGLE_STANCE";

        public const string BRIDGE_JA_EM_EXECUCAO = "Uma instância do Bridge já está em execução no momento.";

        public const string INICIANDO_BRIDGE = "Iniciando módulo bridge...";

        public const string REINICIALIZACAO_NECESSARIA = "Reinicie o Bridge para que as alterações tenham efeito.";

        public const string VERIFICANDO_CONEXAO_SERVIDOR = "Verificando conexão com o servidor...";

        public const string VERIFICANDO_VERSAO_DB = "Verificando versão do banco de dados...";

        public const string VALIDANDO_STATUS_PC = "Validando status da máquina atual...";

        public const string VERIFICANDO_PRIMEIRA_CONEXAO = "Verificando primeira ativação...";

        public const string VERIFICANDO_CAMINHO_BD = "Verificando caminhos para os bancos de dados...";

        public const string DETECTADA_PRIMEIRA_ATIVACAO = "Detectada primeira ativação. Sincronizando os dados das filiais...";

        public const string SALVANDO_CONFIGS = "Salvando e inicializando as configurações...";

        public const string VERIFICANDO_DATA_ULTIMA_ATUALIZACAO = "Verificando última data de atualização...";

        public const string PROCESSO_CANCELADO = "====== Processo cancelado pelo usuário ======";

        /// <summary>
        /// The sentence stops at "ao dia" with no period, so it reads as a prefix that the caller
        /// completes with the day.
        /// </summary>
        public const string INICIO_DE_SINCRONIA_COM_DATA_MENSAGEM = "> Iniciando sincronia de registros referentes ao dia";

        public const string INICIO_DE_SINCRONIA_CADASTROS_MENSAGEM = "> Iniciando sincronia de todos os registros...";

        public const string FINALIZACAO_DE_SINCRONIA_COM_DATA_MENSAGEM = "> Finalizada sincronia de registros referentes ao dia";

        public const string FINALIZACAO_DE_SINCRONIA_CADASTROS_MENSAGEM = "> Finalizada sincronia de todos os registros.";

        public const string DOWNLOAD_TABELAS = "> Download das tabelas...";

        public const string UPLOAD_TABELAS = "> Upload das tabelas...";

        /// <summary>
        /// Ends with a space, as INICIANDO_UPLOAD below does, so a table name appended directly
        /// stays separated from the word "tabela".
        /// </summary>
        public const string INICIANDO_DOWNLOAD = "> Iniciando download da tabela ";

        public const string INICIANDO_UPLOAD = "> Iniciando upload da tabela ";

        public const string INICIANDO_UP_SYNC = "> Iniciando upload e sincronização da tabela";

        //DFE
        public const string INICIANDO_UPLOAD_ULTIMOS_DADOS_DFE = "> Iniciando upload dos últimos dados dos documentos fiscais eletrônicos";

        /// <summary>
        /// A yes/no question. It warns that movements still pending sync under the old token will
        /// not be synced and that an open Bridge must be restarted, then asks for confirmation.
        /// </summary>
        public const string RESETAR_TOKEN = "Ao gerar um novo token os movimentos pendentes de sincronia com token antigo não serão sincronizados. Será necessário reinicar o bridge (caso esteja aberto) para que a modificação tenha efeito. Tem certexa que deseja gerar o novo token?";

        public const string TOKEN_RESETADO = "Token resetado com sucesso.";

        public const string INTERROMPER_IMPORTACAO = "Foi detectada uma importação no momento. Deseja realmente interrompe-la?";

        public const string AGUARDE_CANCELAMENTO_SINCRONIA = "Aguarde cancelamento da sincronia...";

        public const string FINANCEIRO_CAIXA_MOV_NAO_ENCONTRADO = "Necessário abrir o caixa padrão Bridge para o funcionamento das integrações.";

        /// <summary>
        /// Only the single word "Erro", not a full sentence like the other members.
        /// </summary>
        public const string CONTAINS_ERRO = "Erro";
    }
}
