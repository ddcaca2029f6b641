/*
 * Holds the messages for user-built reports: a required name, command and report layout, unique
 * names, required parameters, saving before export and selecting a report.
 */
namespace ConstantManager.Exceptions
{
    public class CustomReportExceptionConstant
    {
        public const string NOME_OBRIGATORIO = "O nome do relatório é obrigatório.";
        public const string COMANDO_OBRIGATORIO = "O comando para o relatório é obrigatório.";
        public const string NOME_EXISTENTE = "O nome do relatório já está sendo utilizado.";
        public const string REPORT_OBRIGATORIO = "O report do relatório é obrigatório.";
        /// <summary>
        /// Shown when a report command contains statements judged dangerous to the database; which
        /// statements count is decided by the caller, not by this class.
        /// </summary>
        public const string COMANDOS_PROIBIDOS = "Existem comandos com potencial malicioso para o banco de dados.";
        public const string DADOS_OBRIGATORIOS = "Carregue dados para a grid antes de criar/editar o design do relatório.";
        public const string GRAVAR_ANTES_EXPORTACAO = "Grave o relatório antes de exportar.";
        public const string PARAMETROS_OBRIGATORIOS = "Há parâmetros obrigatórios que não foram informados.";
        public const string SELECIONAR_RELATORIO = "Selecione um relatório.";
        /// <summary>
        /// Deleting is refused while the report is marked as a favourite.
        /// </summary>
        public const string EXCLUSAO_RELATORIO_FAFORITO = "Não é possível remover o relatório pois o mesmo está marcado como favorito.";
    }
}
