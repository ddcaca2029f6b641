/*
 * A question and its window title for zeroing pending back-office amounts before a cash register
 * is opened.
 */
namespace ConstantManager.Messages
{
    public class FinanceiroCaixaMovMessageConstant
    {
        public const string DESEJA_ZERAR_VALORES = "Existem valores pendentes de movimentos realizados no retaguarda neste caixa. Deseja zerar esses valores antes da abertura?";
        public const string DESEJA_ZERAR_VALORES_TITULO = "Zerar caixa";
    }
}
