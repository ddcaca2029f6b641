/*
 * Tests how a payment form splits a value into a down payment and instalments, with simple or
 * compound interest or a discount. The helper builds a form with one instalment rule, and the
 * rounding leftover always lands on one payment so the parts add up exactly to the total.
 */
using System.Collections.Generic;
using Entity;
using Util.Extensions;
using Xunit;

namespace Entity.Tests
{
    public class FormaPagamentoTests
    {
        /// <summary>
        /// Sets the value as both the condition value and the remaining sale value, with one rule
        /// for the given instalment count.
        /// </summary>
        private static FormaPagamento forma(decimal valor, int parcelas, FormaPagamentoParcela.JUROS_TIPO juros = FormaPagamentoParcela.JUROS_TIPO.NONE, decimal perc = 0, bool entrada = false) =>
            new FormaPagamento
            {
                ValorCondicao = valor,
                ValorRestanteVendaCondicao = valor,
                ComEntradaObrigatoria = entrada,
                Parcela = new List<FormaPagamentoParcela> { new FormaPagamentoParcela { Parcela = parcelas, JurosTipo = juros.toInt(), JurosPerc = perc } }
            };

        [Fact]
        public void DownPaymentTakesTheRoundingLeftover()
        {
            // 100 in three payments is 33.333 each; the two instalments are 33.34 and the down
            // payment takes the rest, 100 − 66.68 = 33.32.
            var f = forma(100, 2, entrada: true);
            decimal entrada = f.getEntrada(2), demais = f.getDemaisParcelas(2);
            Assert.Equal(33.34m, demais);
            Assert.Equal(33.32m, entrada);
            Assert.Equal(100m, entrada + 2 * demais);
            Assert.Equal(100m, f.getValorTotal(2));
        }

        [Fact]
        public void DownPaymentByMinimumPercentage()
        {
            var f = forma(100, 2, entrada: true);
            // A 40% minimum makes the down payment 40, and the remaining 60 over two instalments
            // is 30 each.
            f.EntradaPercMinimo = 40;
            Assert.Equal(40m, f.getEntrada(2));
            Assert.Equal(30m, f.getDemaisParcelas(2));
        }

        [Fact]
        public void InstalmentsWithInterestPutTheLeftoverOnTheFirst()
        {
            // Simple 2% over 3 gives 100 × 1.06 = 106; 106 / 3 rounds to 35.33, and the first
            // instalment takes 106 − 70.66 = 35.34.
            var f = forma(100, 3, FormaPagamentoParcela.JUROS_TIPO.SIMPLES, 2);
            Assert.Equal(35.33m, f.getDemaisParcelas(3));
            Assert.Equal(35.34m, f.getPrimeiraParcela(3));
            Assert.Equal(106m, f.getValorTotal(3));
            Assert.Equal(6m, f.getJurosTotal(3));
            Assert.Equal(0m, f.getDescontoTotal(3));
        }

        [Fact]
        public void DiscountIsSpreadWithTheLeftoverOnInstalmentOne()
        {
            // A 6.2% discount leaves 93.80; 6.20 / 3 rounds to 2.06 for the later instalments and
            // the first gets 6.20 − 4.12 = 2.08, with no interest.
            var f = forma(100, 3, FormaPagamentoParcela.JUROS_TIPO.DESCONTO, 6.2m);
            Assert.Equal(93.80m, f.getValorTotal(3));
            Assert.Equal(6.20m, f.getDescontoTotal(3));
            Assert.Equal(2.08m, f.calculateDescontoParcela(3, 1));
            Assert.Equal(2.06m, f.calculateDescontoParcela(3, 2));
            Assert.Equal(0m, f.calculateJurosParcela(3, 1));
        }

        [Fact]
        public void CompoundInterest()
        {
            // Compound 2% over 3 is 100 × 1.02³ = 106.1208, rounded to 106.12.
            var f = forma(100, 3, FormaPagamentoParcela.JUROS_TIPO.COMPOSTO, 2);
            Assert.Equal(106.12m, f.getValorTotal(3));
        }
    }
}
