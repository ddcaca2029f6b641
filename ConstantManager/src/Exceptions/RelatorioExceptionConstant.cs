/*
 * Holds report-filter messages: classification A at most 98, B not below A, and a required table.
 */
namespace ConstantManager.Exceptions
{
    public class RelatorioExceptionConstant
    {
        public const string A_SUPERIOR = "Classificação A não pode ser superior a 98";
        public const string B_MENOR_A = "Classificação B não pode ser menor que A";
        public const string TABELA_OBRIGATORIO = "Tabela é obrigatório";
    }
}
