/*
 * Saves a financial movement, then, unless it is marked deleted, builds a Financeiro_Conta from
 * it, runs that conta through a freshly built handler chain, and updates the cash register totals.
 */
using Entity;
using Util.Extensions;

namespace BLL.MovimentoFinanceiroChainOfResponsabilityBLL
{
    public class GeradorMovimentoFinanceiroBLL
    {
        public void gerarFinanceiroConta(Movimento_Financeiro movimentoFinanceiro, Movimento movimento, Financeiro_Caixa financeiroCaixa, ref decimal trocoOrCredito)
        {
            // The movement is saved before the deleted check, so deleted movements are still
            // persisted.
            Movimento_FinanceiroBLL.save(movimentoFinanceiro, false, false);

            if (movimentoFinanceiro.Status.isApagado()) return;

            Cli_For transportadora = null;

            // A carrier is loaded only for freight movements whose Transportadora_ID is non-zero;
            // otherwise null is passed on.
            if(movimentoFinanceiro.isFinalidadeFrete() && movimento.Transportadora_ID.isNotZero())
                transportadora = Cli_ForBLL.getLight(movimento.Transportadora_ID);

            var financeiroConta = new Financeiro_Conta().initializeFinanceiroContaFromMovimentoFinanceiro(movimento, movimentoFinanceiro, transportadora, ref trocoOrCredito);

            // Each call builds its own chain, so no handler state is shared between calls.
            var finanFinanceiroContaHandlerceiro = new FinanceiroContaChainOfResponsabilityBLL().configChainOfResponsability();
            finanFinanceiroContaHandlerceiro.handler(movimentoFinanceiro, movimento, financeiroConta, financeiroCaixa);

            // Cash register values are filled after the chain has run.
            Financeiro_CaixaBLL.fillValoresCaixaByMovimentoFinanceiro(financeiroCaixa, movimentoFinanceiro, movimento);
        }
    }
}
