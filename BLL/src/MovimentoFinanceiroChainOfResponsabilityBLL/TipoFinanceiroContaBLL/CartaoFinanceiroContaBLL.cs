/*
 * Splits a card payment into Cartao_Qtde pending receivables of equal rounded value and puts any
 * rounding remainder in the first one. Each receivable is a copy of the conta with its own Ide and
 * a due date spaced by the card administrator's Dias. Payments that are not card, or that have no
 * positive quantity, go to the next handler.
 */
using Entity;
using Util;
using Util.CustomClasses;
using Util.Extensions;

namespace BLL.MovimentoFinanceiroChainOfResponsabilityBLL.TipoFinanceiroContaBLL
{
    public class CartaoFinanceiroContaBLL : FinanceiroContaHandler
    {
        public override void handler(Movimento_Financeiro movimentoFinanceiro, Movimento movimento, Financeiro_Conta financeiroConta, Financeiro_Caixa financeiroCaixa)
        {
            // The positive-quantity test also keeps the division below from dividing by zero.
            if (movimentoFinanceiro.isCartao() && movimentoFinanceiro.Cartao_Qtde.isGreaterThanZero())
            {
                var total = movimentoFinanceiro.Valor;

                decimal valorTotalRAteNoParcelamento = default;
                decimal valorTotalDoParcelamento = total;

                // For 100 over 3 installments, getRound(2) of 100/3 is 33.33.
                valorTotalRAteNoParcelamento = (total / movimentoFinanceiro.Cartao_Qtde).getRound(2);

                valorTotalDoParcelamento = valorTotalRAteNoParcelamento.getRound(2);
                var subTotalSoma = valorTotalRAteNoParcelamento.getRound(2) * movimentoFinanceiro.Cartao_Qtde;

                // Continuing the example: 100 - 99.99 = 0.01.
                var diff = total - subTotalSoma;

                financeiroConta.AdministradoraCartao = movimentoFinanceiro.AdministradoraCartao;
                financeiroConta.Cartao_Numero = movimentoFinanceiro.Cartao_Numero;

                // The first installment becomes 33.34, so the installments add up to the original
                // 100.
                if (diff.isNotZero()) valorTotalDoParcelamento += diff;

                financeiroConta.Valor = valorTotalDoParcelamento;

                // The conta passed in is never saved here; only its copies are.
                for (int i = 1; i <= movimentoFinanceiro.Cartao_Qtde; i++)
                {
                    // Each copy gets a new Ide, so every installment is saved as a separate
                    // record.
                    var recebivel = DeepCopyByExpressionTrees.deepCloneByExpressionTree(financeiroConta, null);
                    recebivel.Situacao = Financeiro_Conta.SITUACAO.PENDENTE.toStringDescription();
                    recebivel.Ide = System.Guid.NewGuid();
                    recebivel.Valor = financeiroConta.Valor;
                    recebivel.Valor_Final = financeiroConta.Valor;
                    recebivel.Parcela_Descricao = string.Format("{0}/{1}", i, movimentoFinanceiro.Total_Linhas);
                    // Cartao_Qtde plus the optional description forms one string, so the text
                    // reads like "parc. 1/3. desc".
                    recebivel.Descricao = string.Format("Saída {0} - parc. {1}/{2}", movimento.getSeqOrIde, i, movimentoFinanceiro.Cartao_Qtde + (movimentoFinanceiro.Descricao.isNotEmpty() ? ". " + movimentoFinanceiro.Descricao : string.Empty));
                    recebivel.Plano_Conta.Codigo = movimentoFinanceiro.isFinalidadeFrete() ? movimentoFinanceiro.CodContaFrete : Financeiro_Conta.Plano_Conta__Padrao.RECEITA_PADRAO.toInt();
                    // With Dias 30, installments fall due 30, 60 and 90 days after the conta's
                    // Vencimento.
                    recebivel.Vencimento = financeiroConta.Vencimento.AddDays(i * recebivel.AdministradoraCartao.Dias);
                    recebivel.Vencimento_Original = financeiroConta.Vencimento_Original;

                    Financeiro_ContaBLL.save(recebivel, false);

                    // After the first pass, the remaining installments use the plain rounded share
                    // without the remainder.
                    financeiroConta.Valor = valorTotalRAteNoParcelamento;
                }
            }
            else base.handler(movimentoFinanceiro, movimento, financeiroConta, financeiroCaixa);
        }
    }
}
