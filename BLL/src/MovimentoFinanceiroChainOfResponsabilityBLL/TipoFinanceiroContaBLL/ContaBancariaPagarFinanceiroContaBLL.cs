/*
 * For a conta that passes isContaBancariaEntrada, the conta is set up as a bank-account debit,
 * marked TITULO, settled now for its Valor_Final, and pointed at the current cash register. It
 * also creates a negative bank-account movement and two link records that chain the movement to
 * the bank entry and the bank entry to the conta. Any other conta goes to the next handler.
 */
using Entity;
using System;
using Util.Extensions;

namespace BLL.MovimentoFinanceiroChainOfResponsabilityBLL.TipoFinanceiroContaBLL
{
    public class ContaBancariaPagarFinanceiroContaBLL : FinanceiroContaHandler
    {
        public override void handler(Movimento_Financeiro movimentoFinanceiro, Movimento movimento, Financeiro_Conta financeiroConta, Financeiro_Caixa financeiroCaixa)
        {
            // The test reads the conta, not the financial movement as the other shown handlers do.
            if (financeiroConta.isContaBancariaEntrada())
            {
                financeiroConta.Tipo = Financeiro_Conta.TIPO.CONTA_BANCARIA.toStringDescription();
                financeiroConta.Tipo_Recebimento = Financeiro_Conta.TIPO.CONTA_BANCARIA_ENTRADA.toStringDescription();
                financeiroConta.Tipo_Conta = Financeiro_Conta.TIPO_CONTA.DEBITO_EM_CONTA_BANCARIA.toStringDescription();
                financeiroConta.Plano_Conta.Codigo = movimentoFinanceiro.isFinalidadeFrete() ? movimentoFinanceiro.CodContaFrete : Financeiro_Conta.Plano_Conta__Padrao.ENTRADA_EM_CONTA.toInt();
                financeiroConta.Descricao = "Debito em conta bancária - Entrada " + movimento.getSeqOrIde + (movimentoFinanceiro.Descricao.isNotEmpty() ? ". " + movimentoFinanceiro.Descricao : string.Empty);
                financeiroConta.Situacao = Financeiro_Conta.SITUACAO.TITULO.toStringDescription();
                // Tela_Destino and Ide_Destino point the conta at the cash register passed down
                // the chain.
                financeiroConta.Tela_Destino = Financeiro_Conta.TELA_LINK.Caixa.ToString();
                financeiroConta.Ide_Destino = financeiroCaixa.Ide;
                // Settlement and original settlement share one timestamp.
                financeiroConta.Quitacao = financeiroConta.Quitacao_Original = DateTime.Now;
                financeiroConta.Valor_Quitado = financeiroConta.Valor_Final;

                var contaBancariaMov = new ContaBancariaMov()
                {
                    Ide = Guid.NewGuid(),
                    ContaBancaria = movimentoFinanceiro.Conta_Corrente,
                    Data = movimentoFinanceiro.Vencimento.isDefaultDate() ? DateTime.Now : movimentoFinanceiro.Vencimento,
                    Descricao = financeiroConta.Descricao,
                    Valor = movimentoFinanceiro.Valor.toNegativeValue()
                };

                // This link has the movement as parent and the bank entry as child, and is saved
                // right away, before the bank entry itself.
                var financeiroCaixaLink = new Financeiro_Caixa_Link()
                {
                    Ide = Guid.NewGuid(),
                    Ide_Filho = contaBancariaMov.Ide,
                    Ide_Pai = movimento.Ide
                };

                Financeiro_Caixa_LinkBLL.save(financeiroCaixaLink);
                ContaBancariaMovBLL.save(contaBancariaMov);


                // A second link, bank entry as parent and conta as child, goes into the conta's
                // Link collection before the conta is saved.
                financeiroConta.Link.Add(new Financeiro_Caixa_Link()
                {
                    Ide = Guid.NewGuid(),
                    Ide_Pai = contaBancariaMov.Ide,
                    Ide_Filho = financeiroConta.Ide
                });

                Financeiro_ContaBLL.save(financeiroConta, false);
            }
            else base.handler(movimentoFinanceiro, movimento, financeiroConta, financeiroCaixa);
        }
    }
}
