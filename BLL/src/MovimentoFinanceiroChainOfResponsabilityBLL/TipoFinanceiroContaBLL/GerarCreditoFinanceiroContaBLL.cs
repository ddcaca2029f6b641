/*
 * For a payment that generates credit, builds the customer-credit entry through
 * Financeiro_ContaBLL and saves the object it returns. Reassigning the parameter leaves the
 * caller's reference on the original entry.
 */
using Entity;

namespace BLL.MovimentoFinanceiroChainOfResponsabilityBLL.TipoFinanceiroContaBLL {
    public class GerarCreditoFinanceiroContaBLL : FinanceiroContaHandler {

        public override void handler(Movimento_Financeiro movimentoFinanceiro, Movimento movimento, Financeiro_Conta financeiroConta, Financeiro_Caixa financeiroCaixa) {
            if (movimentoFinanceiro.isGerarCredito()) {
                financeiroConta = Financeiro_ContaBLL.gerarFinanceiroContaCreditoCliente(financeiroConta, movimentoFinanceiro, financeiroCaixa.Ide, movimento);
                Financeiro_ContaBLL.save(financeiroConta, false);
            }
            else {
                base.handler(movimentoFinanceiro, movimento, financeiroConta, financeiroCaixa);
            }
        }
    }
}
