/*
 * Gathers the texts, command-line switches, file names and limits shared across the application.
 * Every member is const, so the C# compiler copies each value into every assembly that uses it,
 * and a changed value reaches those assemblies only after they are rebuilt. Confirmation prompts
 * end in '?', progress texts end in '...', and a few prompts embed '\n' to break lines.
 */
namespace ConstantManager.Messages
{
    public class CommonMessageConstant
    {
        public const string DESEJA_PROSSEGUIR = "Tem certeza que deseja prosseguir?";
        /// <summary>
        /// Matches the name under which Windows lists its built-in PDF printer, and a lookup by
        /// printer name needs that exact text.
        /// </summary>
        public const string PRINT_TO_PDF = "Microsoft Print to PDF";

        /// <summary>
        /// One-letter switches with a leading hyphen. The letters u, a, w, l, d and m are already
        /// taken, so a new switch needs a different letter to stay distinct.
        /// </summary>
        public const string ARG_AUTO_UNINSTALL = "-u";
        public const string ARG_AUTO_UPDATE = "-a";
        public const string ARG_START_CHECK_UPDATE = "-w";
        public const string ARG_LOGIN = "-l";
        public const string ARG_DEBUG_MODE = "-d";
        public const string ARG_MODEL_PRICE_CHECK = "-m";
        public const string REINICIE_SISTEMA = "Reinicie o sistema, no servidor e estações, para que as alterações tenham efeito.";
        public const string NAME_MAINWINDOW_TAG = "MainWindow";
        public const string TROCA_FILIAL_FUNCIONARIO_ALERTA = "O sistema irá fechar todas as janelas abertas, tem certeza que deseja prosseguir?";

        /// <summary>
        /// Holds fifteen integer digits and two fraction digits, so 999999999999999.99 is the
        /// largest amount this default allows. The M suffix keeps it an exact decimal rather than a
        /// double.
        /// </summary>
        public const decimal DECIMAL_MAX_VALUE_DEFAULT = 999999999999999.99M;

        public const string GRAVADO_COM_SUCESSO = "Gravado com sucesso!";
        public const string CONFIGURACAO_RESET_UI = "Para que as configurações sejam aplicadas feche e abra a tela novamente";

        public const string AGUARDE_GERANDO_RELATORIO = "Aguarde, gerando relatório...";

        public const string INTERROMPER_GERACAO_DADOS = "Foi detectada uma geração de dados no momento. Deseja realmente interrompe-la?";

        public const string CONFIGURACOES_SALVAS = "Configurações salvas!";
        public const string GERADO_COM_SUCESSO = "Gerado com sucesso!";

        public const string NAO_UTILIZAR_DATA_VENDA_PARA_IMPOSTOS = "ATENÇÃO, NÃO utilize data da venda para apuração de impostos!";

        public const string REMOVE_ITEM = "Tem certeza que deseja remover o item?";

        /// <summary>
        /// START_OF_TEXT and END_OF_TEXT are the ASCII control characters STX (code 2) and ETX
        /// (code 3), one character each. A framed payload reads STX, then the text, then ETX.
        /// </summary>
        public const string START_OF_TEXT = "\u0002";
        public const string END_OF_TEXT = "\u0003";

        public const string AGUARDE_SALVANDO = "Aguarde, salvando...";

        /// <summary>
        /// The '\n\n' leaves an empty line between the question and the warning that follows it.
        /// </summary>
        public const string LimparTodosOsRegistros = "Deseja limpar os todos os registros?\n\nEssa operação não poderá ser revertida.";

        public const string INICIALIZAR_COMPONENTES = "Inicializando componentes...";

        public const string PROCESSO_CONCLUIDO = "====== Processo concluído ======";

        /// <summary>
        /// Same text as the cancellation constants in the synchronization classes, but kept as a
        /// separate constant.
        /// </summary>
        public const string PROCESSO_CANCELADO = "====== Processo cancelado pelo usuário ======";

        /// <summary>
        /// File name only, with no directory, so the caller decides which folder it is resolved
        /// against.
        /// </summary>
        public const string UPDATE_AUTOMATIC_APP = "UpdateAutomatic.exe";

        public const string ATUALIZACAO_DETECTADA = "Foi detectada ao menos uma atualização pendente no Banco de Dados, para continuar precisaremos atualizar o banco. \n\nDeseja prosseguir?";
        public const string TITULO_ATUALIZACAO_BANCO_DADOS = "Atualização banco de dados";
        public const string SISTEMA_SERA_ENCERRADO = "O sistema será encerrado!";
        public const string OPERACAO_FINALIZADA_COM_SUCESSO = "Operação finalizada com sucesso!";
        public const string SEM_ULTIMA_DATA = "(Sem última data)";
        public const string HISTORICO_ERROS = "Histórico de erros: ";
        public const string REGISTROS = "registros";
        public const string REGISTROS_PROCESSADOS = "registros processados";
        public const string NO_REPLY_EMAIL = "noreply@mailer.example";

        public const string PROCESSO_CONCLUIDO_COM_SUCESSO = "Processo concluído!";

        public const string OWNER_NECESSARIO = "A propriedade owner é obrigatória!";
        public const string ENTRADA_SAIDA_NECESSARIO = "A propriedade tipoEntradaSaida é obrigatória!";
        public const string CARREGANDO_VISUALIZAÇÃO = "Carregando visualização, aguarde...";
        public const string AGUARDE = "Aguarde...";

        public const string INFORME_CAMPO_A_ALTERAR = "Informe o campo que deseja alterar.";

        public const string SALVO = "Salvo com sucesso!";
        public const string IMPORTACAO_CONCLUIDA = "Importação concluída.";
        public const string RECARREGANDO_TELA = "Recarregando informações da tela.";
        public const string Processando = "Processando...";
        /// <summary>
        /// ImportandoLinhas and TotalLinhasArquivo have no trailing space, so callers add their own
        /// separator before they append a number.
        /// </summary>
        public const string ImportandoLinhas = "Importando linha";
        public const string TotalLinhasArquivo = "Total de linhas no arquivo:";
        public const string ErroNaImportacao = "Erro na importação dos dados.";
        public const string ProcessoConcluido = "Processo concluído.";
        public const string CliqueAquiParaIncluir = "clique aqui para incluir";
        public const string GerandoArquivoTxt = "Gerando arquivo TXT...";
        public const string NenhumRegistroEncontrado = "Nenhum registro encontrado";
        public const string AguardeEnviando = "Aguarde enviando...";

        /// <summary>
        /// Each profile name is a single dot-separated string ending in '.Profile', and renaming
        /// one changes the value that every caller receives.
        /// </summary>
        public const string StartupMibevioProfile = "StartupMibevio.Profile";
        public const string StartupPdvProfile = "StartupPdv.Profile";
        public const string StartupGourmetProfile = "StartupGourmet.Profile";

        public const string StartupBridgeProfile = "StartupBridge.Profile";

        public const string RemovidoComSucesso = "Removido com sucesso!";
    }
}
