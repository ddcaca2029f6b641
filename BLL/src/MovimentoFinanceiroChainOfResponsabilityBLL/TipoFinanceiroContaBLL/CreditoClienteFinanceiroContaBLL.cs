/*
 * A chain handler for customer, exchange and return credits used in a movimento. It marks the
 * finance entry as a settled credit dated now, builds its description, sets its amounts by sign
 * and links it to the register entry before saving. Other payment kinds go to the inherited
 * handler.
 */
using System;
using System.Data.Entity;
using BLL.MovimentoFinanceiroChainOfResponsabilityBLL;
using DAL;
using Entity;
using Util.Extensions;

namespace BLL.MovimentoFinanceiroChainOfResponsabilityBLL.TipoFinanceiroContaBLL {
    public class CreditoClienteFinanceiroContaBLL : FinanceiroContaHandler {

        public override void handler(Movimento_Financeiro movimentoFinanceiro, Movimento movimento, Financeiro_Conta financeiroConta, Financeiro_Caixa financeiroCaixa) {
            if (movimentoFinanceiro.isCreditoCliente() ||
                movimentoFinanceiro.isCreditoTroca() ||
                movimentoFinanceiro.isCreditoDevolucao()) {
                financeiroConta.Pagar_Receber = Financeiro_Conta.PAGAR_RECEBER.Credito.toStringDescription();
                financeiroConta.Tipo = Financeiro_Conta.TIPO.Credito_Usado_Em_Movimento.toStringDescription();
                financeiroConta.Tipo_Conta = Financeiro_Conta.TIPO_CONTA.Credito_do_Cliente.toStringDescription();
                financeiroConta.Situacao = Financeiro_Conta.SITUACAO.Quitado.toStringDescription();
                // Chained assignment: settlement, original settlement, due and original due dates
                // all get the same current time.
                financeiroConta.Quitacao =
                financeiroConta.Quitacao_Original =
                financeiroConta.Vencimento =
                financeiroConta.Vencimento_Original = DateTime.Now;
                // The word is "Saída" only when movimento.Tipo equals the SAIDA description, and
                // "Entrada" otherwise; for example "Usado na Saída: 1052. Troca".
                financeiroConta.Descricao = "Usado na " + (movimento.Tipo.Equals(Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription()) ? "Saída" : "Entrada") + ": " + movimento.getSeqOrIde + (movimentoFinanceiro.Descricao.isNotEmpty() ? ". " + movimentoFinanceiro.Descricao : string.Empty);
                // On an outgoing movimento or for a customer credit, the amount is negated, so a
                // payment of 50.00 stores -50.00 in Valor, Valor_Final and Valor_Quitado.
                // Otherwise only Valor_Quitado is set, copying the entry's existing Valor.
                if (movimento.isSaida() ||
                    movimentoFinanceiro.isCreditoCliente()) {
                    financeiroConta.Valor = movimentoFinanceiro.Valor * -1;
                    financeiroConta.Valor_Final = financeiroConta.Valor;
                    financeiroConta.Valor_Quitado = financeiroConta.Valor;
                }
                else {
                    financeiroConta.Valor_Quitado = financeiroConta.Valor;
                }

                // Here the entry is the parent and the register entry is the child, the reverse of
                // the movement-to-entry link in the bank-account handler.
                financeiroConta.Link.Add(new Financeiro_Caixa_Link {
                    Ide = Guid.NewGuid(),
                    Ide_Pai = financeiroConta.Ide,
                    Ide_Filho = financeiroCaixa.Ide
                });

                Financeiro_ContaBLL.save(financeiroConta, false);
            }
            else {
                base.handler(movimentoFinanceiro, movimento, financeiroConta, financeiroCaixa);
            }
        }
    }
}
