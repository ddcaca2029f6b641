/*
 * Four prompts asking for a reason, covering cancellation and discount at both the item level and
 * the whole-movement level. All end with a period and carry no prefix.
 */
namespace ConstantManager.Messages
{
    public class MotivoCancelamentoMessageConstant
    {
        public const string SelecioneMotivoCancelamentoItem = "Selecione o motivo para o cancelamento de item.";
        public const string SelecioneMotivoCancelamentoMovimento = "Selecione o motivo para o cancelamento do movimento.";
        public const string SelecioneMotivoDescontoItem = "Selecione o motivo para o desconto do item.";
        public const string SelecioneMotivoDescontoMovimento = "Selecione o motivo para o desconto do movimento.";
    }
}
