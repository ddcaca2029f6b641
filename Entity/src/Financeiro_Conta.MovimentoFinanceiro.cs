/*
 * Turns one payment line of a stock movement into a new open Financeiro_Conta. Header fields are
 * copied from the movement, and the due date and amount come from the payment line. Cash lines are
 * first reduced by a change or credit balance passed by reference. That balance is shared across
 * calls and drops as each cash line absorbs part of it, so the order of calls decides which lines
 * are reduced.
 */
using Entity;
using System;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Extensions;
using Util.Enumerators;
using Util;

namespace Entity
{
    public partial class Financeiro_Conta
    {
        #region Metodos e propriedades adicionais

        /// <summary>
        /// função responsável por validar possivel troco ou credito que será utilizado no financeiro conta
        /// caso not null é utilizado na troca para colocar valores até preencher o trocoOrCreditoFinal
        /// caso null quer dizer que é movimento de troca por moeda não utilizando o trocoOrCredito
        /// </summary>
        public Financeiro_Conta initializeFinanceiroContaFromMovimentoFinanceiro(Movimento movimento, Movimento_Financeiro movimentoFinanceiro,
            Cli_For transportadora, ref decimal trocoOrCredito)
        {
            // Fills a fresh conta and leaves this instance untouched. Tela_Origem and Ide_Origem
            // link the conta back to the movement, and Situacao is always open ('A').
            var financeiroConta = new Financeiro_Conta();
            // The constructor leaves Ide as Guid.Empty, so it must be set here because the Link
            // entry added at the end copies it into Ide_Pai.
            financeiroConta.Ide = financeiroConta.Ide.genGuidIfEmpty();
            financeiroConta.Filial.Codigo = movimento.Filial.Codigo;
            // A sale (saída) becomes money to receive; every other movement becomes money to pay.
            financeiroConta.Pagar_Receber = movimento.isSaida() ? PAGAR_RECEBER.RECEBER.toStringDescription() : PAGAR_RECEBER.PAGAR.toStringDescription();
            financeiroConta.Tela_Origem = TELA_LINK.Movimento.ToString();
            financeiroConta.Ide_Origem = movimento.Ide;
            financeiroConta.Caixa = movimento.Caixa;
            financeiroConta.Vendedor = movimento.Vendedor;
            financeiroConta.Movimento__Ide = movimentoFinanceiro.Movimento__Ide;
            financeiroConta.Sequencia = movimento.Sequencia;
            financeiroConta.Emissao = (DateTime.Now.Date);
            financeiroConta.Vencimento = movimentoFinanceiro.Vencimento;
            financeiroConta.Vencimento_Original = movimentoFinanceiro.Vencimento;
            // Sets Valor and Valor_Final from the running trocoOrCredito balance. The balance
            // carries from line to line only when the same variable is passed for each payment
            // line of the movement.
            calcularValorComAbatimentoTroco(financeiroConta, movimentoFinanceiro, ref trocoOrCredito);
            financeiroConta.Funcionario_AlteracaoObj = Login.get.copyUser;
            financeiroConta.Parcela_Numero = movimentoFinanceiro.Linha;
            financeiroConta.Parcela_Descricao = string.Format("{0}/{1}", movimentoFinanceiro.Linha, movimentoFinanceiro.Total_Linhas);
            // Fatura is an empty string from the constructor, so this stores just the text of
            // Parcelamento_Numero.
            financeiroConta.Fatura = financeiroConta.Fatura + movimentoFinanceiro.Parcelamento_Numero;
            financeiroConta.NotaEntrada = movimento.Nota_Entrada;
            financeiroConta.Conta_Corrente_Carteira__Ide = movimentoFinanceiro.Conta_Corrente_Carteira__Ide;
            // Freight lines go to the carrier only when the movement has a nonzero
            // Transportadora_ID; otherwise the movement's own Cli_For is used.
            financeiroConta.Cliente = (movimentoFinanceiro.isFinalidadeFrete() && movimento.Transportadora_ID.isNotZero()) ? transportadora : movimento.Cli_For;
            financeiroConta.Situacao = SITUACAO.ABERTA.toStringDescription();
            financeiroConta.Tipo = movimentoFinanceiro.Tipo;
            financeiroConta.Tipo_Conta = TIPO_CONTA.DINHEIRO.toStringDescription();
            financeiroConta.Descricao = string.Format("{0}  {1} - parc. {2}/{3}{4}",
                movimento.isSaida() ? "Saída" : "Entrada",
                movimento.getSeqOrIde,
                movimentoFinanceiro.Linha,
                movimentoFinanceiro.Total_Linhas + (movimento.Ref_Interna.isNotEmpty() ? " - Ref Interna: " + movimento.Ref_Interna : string.Empty),
                movimentoFinanceiro.Descricao.isNotEmpty() ? ". " + movimentoFinanceiro.Descricao : string.Empty
                );
            financeiroConta.Link.Add(new Financeiro_Caixa_Link() { Ide = Guid.NewGuid(), Ide_Pai = financeiroConta.Ide });
            return financeiroConta;
        }

        /// <summary>
        /// Only cash lines absorb the balance; other types keep their full value. With 30.00 of
        /// change, a 20.00 cash line keeps 0.01 and the balance drops by 19.99 to 10.01. A
        /// following 50.00 cash line then becomes 39.99, and the balance becomes 0.
        /// </summary>
        private static void calcularValorComAbatimentoTroco(Financeiro_Conta financeiroConta, Movimento_Financeiro movimentoFinanceiro, ref decimal trocoOrCredito)
        {
            if (movimentoFinanceiro.isDinheiro())
            {
                if (movimentoFinanceiro.Valor < trocoOrCredito)
                {
                    // A line smaller than the balance is kept at one cent, not zero, and only its
                    // value minus that cent is taken from the balance.
                    financeiroConta.Valor = 0.01M;
                    trocoOrCredito -= (movimentoFinanceiro.Valor - 0.01M);
                }
                else
                {
                    // When the line equals the balance it ends at 0.00, not 0.01.
                    financeiroConta.Valor = movimentoFinanceiro.Valor - trocoOrCredito;
                    trocoOrCredito = 0;
                }
            }
            else
            {
                financeiroConta.Valor = movimentoFinanceiro.Valor;
            }
            // At creation there is no discount or interest, so the final value equals the value.
            financeiroConta.Valor_Final = financeiroConta.Valor;
        }

        #endregion

    }
}
