/*
 * A chain handler that fills the finance entry as an account payable when the payment is a payable
 * or a money refund, and then saves it. Other payment kinds go to the inherited handler.
 */
using System;
using BLL.MovimentoFinanceiroChainOfResponsabilityBLL;
using Entity;
using Util.Extensions;

namespace BLL.MovimentoFinanceiroChainOfResponsabilityBLL.TipoFinanceiroContaBLL {
    public class ContaPagarFinanceiroContaBLL : FinanceiroContaHandler {

        public override void handler(Movimento_Financeiro movimentoFinanceiro, Movimento movimento, Financeiro_Conta financeiroConta, Financeiro_Caixa financeiroCaixa) {
            if (movimentoFinanceiro.isContaPagar() ||
                movimentoFinanceiro.isDevolveDinheiro()) {
                financeiroConta.Tipo = Financeiro_Conta.TIPO.Conta_A_Pagar.toStringDescription();
                financeiroConta.Tipo_Conta = movimentoFinanceiro.Tipo_Parcelamento;
                // An empty Situacao on the payment falls back to the Pendente description; any
                // other value is copied as it is.
                financeiroConta.Situacao = movimentoFinanceiro.Situacao.isEmpty() ? Financeiro_Conta.SITUACAO.Pendente.toStringDescription() : movimentoFinanceiro.Situacao;
                financeiroConta.Tipo_Recebimento = movimentoFinanceiro.Tipo_Recebimento;
                financeiroConta.Plano_Conta.Codigo = movimentoFinanceiro.isFinalidadeFrete() ? movimentoFinanceiro.CodContaFrete : Financeiro_Conta.Plano_Conta__Padrao.IMPORTACAO_DE_EXTRATO.toInt();
                // Only an entry that counts as settled is tied to the register and given
                // settlement dates of now and a Valor_Quitado equal to Valor_Final. A pending
                // entry is saved without them.
                if (financeiroConta.isQuitado()) {
                    financeiroConta.Tela_Destino = Financeiro_Conta.TELA_LINK.Caixa.ToString();
                    financeiroConta.Ide_Destino = financeiroCaixa.Ide;
                    financeiroConta.Quitacao = financeiroConta.Quitacao_Original = DateTime.Now;
                    financeiroConta.Valor_Quitado = financeiroConta.Valor_Final;
                }

                Financeiro_ContaBLL.save(financeiroConta, false);
            }
            else {
                base.handler(movimentoFinanceiro, movimento, financeiroConta, financeiroCaixa);
            }
        }
    }
}
