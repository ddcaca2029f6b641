/*
 * Holds the revenue-entry messages: an invalid or duplicated date and no record selected for
 * deletion.
 */
namespace ConstantManager.Exceptions
{
    public class TabelaSimplesNacionalFaturamentoExceptionConstant
    {
        public const string DATA_INVÁLIDA = "Data inválida.";
        public const string DATA_DUPLICADA = "Data duplicada.";
        public const string DELETE_FATURAMENTO = "Selecione um registro para deletar.";
    }
}
