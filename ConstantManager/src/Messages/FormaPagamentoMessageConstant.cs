/*
 * Payment-screen texts plus one payment-method code.
 */
namespace ConstantManager.Messages
{
    public class FormaPagamentoMessageConstant
    {
        public const string SELECIONE_UMA_FORMA_PAGAMENTO_DEFAULT_TITLE = "Selecione uma forma de pagamento ao lado";
        public const string RESUMO_PAGAMENTO = "Resumo pagamento";
        /// <summary>
        /// This code is a string, so it matches text codes and not the integer 0.
        /// </summary>
        public const string CodigoFormaPagamentoDinheiroCcm = "0";
    }
}
