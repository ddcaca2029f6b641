/*
 * Cash-register texts. GERADO_CREDITO_TROCO_SAIDA ends in a colon with no space, so callers supply
 * the spacing before what they append.
 */
namespace ConstantManager.Messages
{
    public class FinanceiroCaixaMessageConstant
    {
        public const string GERADO_CREDITO_TROCO_SAIDA = "Gerado crédito de troco na Saída:";
        public const string ZERAR_CAIXA = "Transferência de saldo remanescente para acerto.";
    }
}
