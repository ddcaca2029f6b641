/*
 * Fills a conta's cheque fields from a cheque movement and saves it, passing any other movement to
 * the next handler.
 */
using Entity;
using Util.Extensions;

namespace BLL.MovimentoFinanceiroChainOfResponsabilityBLL.TipoFinanceiroContaBLL
{
    public class ChequeFinanceiroContaBLL : FinanceiroContaHandler
    {
        public override void handler(Movimento_Financeiro movimentoFinanceiro, Movimento movimento, Financeiro_Conta financeiroConta, Financeiro_Caixa financeiroCaixa)
        {
            if (movimentoFinanceiro.isCheque())
            {
                financeiroConta.Cheque_Banco = movimentoFinanceiro.Banco;
                financeiroConta.Cheque_Agencia = movimentoFinanceiro.Cheque_Agencia;
                financeiroConta.Cheque_Conta = movimentoFinanceiro.Cheque_Conta;
                financeiroConta.Cheque_Numero = movimentoFinanceiro.Cheque_Numero;
                financeiroConta.Cheque_Terceiro = movimentoFinanceiro.Cheque_Terceiro;
                // Freight movements use their own account code; all other cheques use the default
                // CHEQUE code.
                financeiroConta.Plano_Conta.Codigo = movimentoFinanceiro.isFinalidadeFrete() ? movimentoFinanceiro.CodContaFrete : Financeiro_Conta.Plano_Conta__Padrao.CHEQUE.toInt();

                // One conta is saved for the whole cheque, with no installment split.
                Financeiro_ContaBLL.save(financeiroConta, false);
            }
            else base.handler(movimentoFinanceiro, movimento, financeiroConta, financeiroCaixa);
        }
    }
}
