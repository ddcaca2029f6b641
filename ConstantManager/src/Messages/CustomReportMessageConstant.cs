/*
 * Holds a reminder to load the report file after creating or editing the report.
 */
namespace ConstantManager.Messages
{
    public class CustomReportMessageConstant
    {
        public const string LEMBRETE_CARREGAR_ARQUIVO = "Não se esqueça de carregar o arquivo do relatório após criação ou edição.";
    }
}
