/*
 * Declares the handler contract and a base class that stores one successor and, by default,
 * forwards the call to it.
 */
using Entity;
using Util.CustomClasses;

namespace BLL.MovimentoFinanceiroChainOfResponsabilityBLL
{
    public interface IFinanceiroContaHandler
    {
        IFinanceiroContaHandler setNext(IFinanceiroContaHandler handlerFinanceiroConta);

        void handler(Movimento_Financeiro movimentoFinanceiro, Movimento movimento, Financeiro_Conta financeiroConta, Financeiro_Caixa financeiroCaixa);
    }

    public abstract class FinanceiroContaHandler : IFinanceiroContaHandler
    {
        /// <summary>
        /// Null until setNext is called, which marks the end of the chain.
        /// </summary>
        private IFinanceiroContaHandler _nextHandler;

        public virtual void handler(Movimento_Financeiro movimentoFinanceiro, Movimento movimento, Financeiro_Conta financeiroConta, Financeiro_Caixa financeiroCaixa)
        {
            // At the chain's end there is no successor, so the call just returns.
            this._nextHandler?.handler(movimentoFinanceiro, movimento, financeiroConta, financeiroCaixa);
        }

        public IFinanceiroContaHandler setNext(IFinanceiroContaHandler handlerFinanceiroConta)
        {
            this._nextHandler = handlerFinanceiroConta;
            // Returning the argument rather than this allows a.setNext(b).setNext(c) to build
            // a→b→c. Calling setNext again replaces the stored link.
            return handlerFinanceiroConta;
        }
    }
}
