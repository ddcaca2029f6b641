/*
 * Ends the chain: any payment that reaches it leaves the entry unchanged and unsaved.
 */
using Entity;

namespace BLL.MovimentoFinanceiroChainOfResponsabilityBLL.TipoFinanceiroContaBLL {
    public class NoneFinanceiroContaBLL : FinanceiroContaHandler {

        public override void handler(Movimento_Financeiro movimentoFinanceiro, Movimento movimento, Financeiro_Conta financeiroConta, Financeiro_Caixa financeiroCaixa) {
        }
    }
}
