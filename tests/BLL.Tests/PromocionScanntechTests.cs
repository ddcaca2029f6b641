/*
 * Calls the private check that decides whether a Scanntech promotion can be registered. The test
 * passes when the call throws nothing.
 */
using System;
using System.Reflection;
using BLL.Scanntech;
using Entity;
using Util.Extensions;
using Xunit;

namespace BLL.Tests
{
    public class PromocionScanntechTests
    {
        [Fact]
        public void AnExpiredPromotionOfAnotherTypeDoesNotBlockANewOne()
        {
            var produto = new Produto { Codigo_EAN = "7891000100103" };
            // The price sits on the table that configScanntech names for Scanntech promotions.
            produto.Precos.Add(new ProdutoPreco { TabelaPreco__Ide = ScanntechBLL.configScanntech.TabelaPromocaoScanntech, Preco = 5m });
            // Running now, of the requested type.
            produto.Promocao.Add(new ProdutoPromocao { Tipo = ProdutoPromocao.TIPO.ATACADO.toInt(), DataIn = DateTime.Today.AddDays(-1), DataFn = DateTime.Today.AddDays(10) });
            // Ended last year, of another type.
            produto.Promocao.Add(new ProdutoPromocao { Tipo = ProdutoPromocao.TIPO.LEVE_PAGUE.toInt(), DataIn = DateTime.Today.AddYears(-1), DataFn = DateTime.Today.AddYears(-1).AddDays(7) });

            // The method is private static, so it is reached by reflection. Invoke wraps any
            // exception it throws in a TargetInvocationException, which would fail the test.
            typeof(PromocionScanntechBLL).GetMethod("validCadastraPromocaoScanntech", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { produto, ProdutoPromocao.TIPO.ATACADO });
        }
    }
}
