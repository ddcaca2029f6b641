/*
 * A chain handler that, for a bank-account payment, turns the finance entry into a settled
 * receivable credited to a bank account. It creates a ContaBancariaMov for the amount, links the
 * movimento to that movement and the movement to the entry, then saves the entry. Any other
 * payment kind is passed unchanged to the inherited handler.
 */
using System;
using Entity;
using Util.Extensions;

namespace BLL.MovimentoFinanceiroChainOfResponsabilityBLL.TipoFinanceiroContaBLL {
    public class ContaBancariaReceberFinanceiroContaBLL : FinanceiroContaHandler {

        public override void handler(Movimento_Financeiro movimentoFinanceiro, Movimento movimento, Financeiro_Conta financeiroConta, Financeiro_Caixa financeiroCaixa) {
            if (movimentoFinanceiro.isContaBancaria()) {
                financeiroConta.Tipo = Financeiro_Conta.TIPO.Conta_A_Receber.toStringDescription();
                financeiroConta.Tipo_Conta = Financeiro_Conta.TIPO_CONTA.Conta_Bancaria.toStringDescription();
                // Freight payments are booked to their own CodContaFrete; all others use the
                // ENTRADA_DE_MERCADORIA default plan code.
                financeiroConta.Plano_Conta.Codigo = movimentoFinanceiro.isFinalidadeFrete() ? movimentoFinanceiro.CodContaFrete : Financeiro_Conta.Plano_Conta__Padrao.ENTRADA_DE_MERCADORIA.toInt();
                financeiroConta.Quitacao = financeiroConta.Quitacao_Original = DateTime.Now;
                financeiroConta.Valor_Quitado = financeiroConta.Valor_Final;
                financeiroConta.Tela_Destino = Financeiro_Conta.TELA_LINK.CONTA_BANCARIA_MOV.ToString();
                financeiroConta.Ide_Destino = financeiroCaixa.Ide;
                financeiroConta.Tipo_Recebimento = Financeiro_Conta.TIPO.Conta_Bancaria_Credito.toStringDescription();
                financeiroConta.Situacao = Financeiro_Conta.SITUACAO.Quitado.toStringDescription();
                // If getSeqOrIde gives 1052 and the payment Descricao is "Pix", the text is
                // "Crédito em conta bancária - Saída 1052. Pix". An empty Descricao drops the ". "
                // suffix.
                financeiroConta.Descricao = "Crédito em conta bancária - Saída " + movimento.getSeqOrIde + (movimentoFinanceiro.Descricao.isNotEmpty() ? ". " + movimentoFinanceiro.Descricao : string.Empty);

                // The movement is dated by the payment's Vencimento, or now when that date is the
                // default. Its Descricao reuses the entry's text, so the entry description must be
                // set first.
                var contaBancariaMov = new ContaBancariaMov {
                    Ide = Guid.NewGuid(),
                    ContaBancaria = movimentoFinanceiro.Conta_Corrente,
                    Data = movimentoFinanceiro.Vencimento.isDefaultDate() ? DateTime.Now : movimentoFinanceiro.Vencimento,
                    Descricao = financeiroConta.Descricao,
                    Valor = movimentoFinanceiro.Valor.toPositiveValue()
                };

                var financeiroCaixaLink = new Financeiro_Caixa_Link {
                    Ide = Guid.NewGuid(),
                    Ide_Filho = contaBancariaMov.Ide,
                    Ide_Pai = movimento.Ide
                };

                // The movimento-to-movement link and the movement itself are saved here, before
                // the entry. The movement-to-entry link is only added to financeiroConta.Link, for
                // the entry save below.
                Financeiro_Caixa_LinkBLL.save(financeiroCaixaLink);
                ContaBancariaMovBLL.save(contaBancariaMov);

                financeiroConta.Link.Add(new Financeiro_Caixa_Link {
                    Ide = Guid.NewGuid(),
                    Ide_Pai = contaBancariaMov.Ide,
                    Ide_Filho = financeiroConta.Ide
                });

                Financeiro_ContaBLL.save(financeiroConta, false);
            }
            else {
                base.handler(movimentoFinanceiro, movimento, financeiroConta, financeiroCaixa);
            }
        }
    }
}
