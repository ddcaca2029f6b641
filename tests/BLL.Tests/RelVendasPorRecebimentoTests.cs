/*
 * Checks that RelVendasPorRecebimentoBLL.calculaAbatimentos merges a day's sale and return rows
 * into one row for that date. The return amounts are already negative, so they are added to the
 * sale.
 */
using System;
using System.Collections.Generic;
using BLL.Reports;
using Entity;
using Entity.Reports;
using Util.Extensions;
using Xunit;

namespace BLL.Tests
{
    public class RelVendasPorRecebimentoTests
    {
        [Fact]
        public void DeductsADaysReturnsFromItsSales()
        {
            // As the query gives them: the return row's amounts come already negated.
            var venda = new RelVendasPorRecebimentoDiario { Data = new DateTime(2024, 6, 3), Tipo__Operacao = Operacao.TIPO.LANCAMENTO.toStringDescription(), Dinheiro = 100m, Cartao = 50m };
            var devolucao = new RelVendasPorRecebimentoDiario { Data = new DateTime(2024, 6, 3), Tipo__Operacao = Operacao.TIPO.DEVOLUCAO.toStringDescription(), Dinheiro = -30m };

            var dias = RelVendasPorRecebimentoBLL.calculaAbatimentos(new List<RelVendasPorRecebimentoDiario> { venda, devolucao });

            Assert.Single(dias);
            // Cash 100 plus the return's -30 gives 70; card has no return and stays 50.
            Assert.Equal(70m, dias[0].Dinheiro);
            Assert.Equal(50m, dias[0].Cartao);
        }
    }
}
