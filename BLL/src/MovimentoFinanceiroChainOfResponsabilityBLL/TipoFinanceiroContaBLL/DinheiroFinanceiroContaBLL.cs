/*
 * Fills a ledger entry in place when the payment is cash. It marks the entry as a settled cash
 * receivable aimed at the given cash register entry, builds its description, links it to that
 * register entry and saves it. Any other payment kind leaves the entry untouched and is handed to
 * the base handler with the same four arguments.
 */
using System;
using BLL.MovimentoFinanceiroChainOfResponsabilityBLL;
using DAL;
using Entity;
using Util.Extensions;

namespace BLL.MovimentoFinanceiroChainOfResponsabilityBLL.TipoFinanceiroContaBLL {
    /// <summary>
    /// Chain link for cash payments: books a receivable that is settled at once against the given
    /// cash register entry.
    /// </summary>
    public class DinheiroFinanceiroContaBLL : FinanceiroContaHandler {

        /// <summary>
        /// The final value and the receive-or-pay flag are read from the given entry and never set
        /// here, so the caller must fill them before this call.
        /// </summary>
        public override void handler(Movimento_Financeiro movimentoFinanceiro, Movimento movimento, Financeiro_Conta financeiroConta, Financeiro_Caixa financeiroCaixa) {
            if (movimentoFinanceiro.isDinheiro()) {
                financeiroConta.Tipo = Financeiro_Conta.TIPO.Conta_A_Receber.toStringDescription();
                financeiroConta.Tipo_Conta = Financeiro_Conta.TIPO_CONTA.Dinheiro.toStringDescription();
                financeiroConta.Plano_Conta.Codigo = movimentoFinanceiro.isFinalidadeFrete() ? movimentoFinanceiro.CodContaFrete : Financeiro_Conta.Plano_Conta__Padrao.ENTRADA_DE_MERCADORIA.toInt();
                financeiroConta.Quitacao = DateTime.Now;
                financeiroConta.Quitacao_Original = DateTime.Now;
                // The settled amount copies the final value, so a cash entry is always fully
                // settled. For example, a final value of 80.00 gives a settled value of 80.00.
                financeiroConta.Valor_Quitado = financeiroConta.Valor_Final;
                financeiroConta.Tela_Destino = Financeiro_Conta.TELA_LINK.Caixa.ToString();
                financeiroConta.Ide_Destino = financeiroCaixa.Ide;
                financeiroConta.Tipo_Recebimento = Financeiro_Conta.TIPO.Entrada_Dinheiro.toStringDescription();
                financeiroConta.Situacao = Financeiro_Conta.SITUACAO.Quitado.toStringDescription();
                // The receive-or-pay flag picks both words of the description. Receive gives
                // "Recebimento ... Saída", anything else gives "Pagamento ... Entrada".
                financeiroConta.Descricao = (financeiroConta.Pagar_Receber
                                             .Equals(Financeiro_Conta.PAGAR_RECEBER.Receber.toStringDescription())
                                                 ? "Recebimento"
                                                 : "Pagamento") + " em Dinheiro - " + (financeiroConta.Pagar_Receber.Equals(Financeiro_Conta.PAGAR_RECEBER.Receber.toStringDescription()) ? "Saída" : "Entrada") + " " + movimento.getSeqOrIde + (movimentoFinanceiro.Descricao.isNotEmpty() ? ". " + movimentoFinanceiro.Descricao : string.Empty);

                // The ledger entry is the parent and the cash register entry the child. This is
                // the same direction as the credit handler and the reverse of the bank-credit
                // handler.
                financeiroConta.Link.Add(new Financeiro_Caixa_Link {
                    Ide = Guid.NewGuid(),
                    Ide_Pai = financeiroConta.Ide,
                    Ide_Filho = financeiroCaixa.Ide
                });

                Financeiro_ContaBLL.save(financeiroConta, false);
            }
            else {
                // A non-cash payment skips every assignment above, so the entry reaches the base
                // handler unchanged.
                base.handler(movimentoFinanceiro, movimento, financeiroConta, financeiroCaixa);
            }
        }
    }
}
