/*
 * Holds the description for a bank-account debit that pays one or more bills.
 */
namespace ConstantManager.Messages
{
    public class ContaBancariaMessageConstant
    {
        public const string DebitoContaBancariaPagamentoContas = "Débito em conta bancária do pagamento de conta(s)";
    }
}
