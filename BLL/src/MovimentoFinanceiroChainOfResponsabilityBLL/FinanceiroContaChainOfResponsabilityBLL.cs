/*
 * Builds a new chain of responsibility that turns one financial movement into account entries,
 * with card first and the None handler last, and returns its head.
 */
namespace BLL.MovimentoFinanceiroChainOfResponsabilityBLL
{
    public class FinanceiroContaChainOfResponsabilityBLL
    {
        public FinanceiroContaHandler configChainOfResponsability()
        {
            var cartao = new TipoFinanceiroContaBLL.CartaoFinanceiroContaBLL();
            var dinheiro = new TipoFinanceiroContaBLL.DinheiroFinanceiroContaBLL();
            var cheque = new TipoFinanceiroContaBLL.ChequeFinanceiroContaBLL();
            var parcelado = new TipoFinanceiroContaBLL.ParceladoFinanceiroContaBLL();
            var pagar = new TipoFinanceiroContaBLL.ContaPagarFinanceiroContaBLL();
            var debitoCliente = new TipoFinanceiroContaBLL.CreditoClienteFinanceiroContaBLL();
            var bancarioReceber = new TipoFinanceiroContaBLL.ContaBancariaReceberFinanceiroContaBLL();
            var bancarioPagar = new TipoFinanceiroContaBLL.ContaBancariaPagarFinanceiroContaBLL();
            var gerarCredito = new TipoFinanceiroContaBLL.GerarCreditoFinanceiroContaBLL();
            var none = new TipoFinanceiroContaBLL.NoneFinanceiroContaBLL();

            // Each setNext returns its argument, so this fluent call links every handler to the
            // next in the written order. In the shown handlers, the first one whose test matches
            // does the work and stops the chain, so this order decides which handler wins.
            cartao
                .setNext(dinheiro)
                .setNext(cheque)
                .setNext(parcelado)
                .setNext(pagar)
                .setNext(debitoCliente)
                .setNext(bancarioReceber)
                .setNext(bancarioPagar)
                .setNext(gerarCredito)
                .setNext(none);

            // Callers start processing at the card handler.
            return cartao;
        }
    }
}
