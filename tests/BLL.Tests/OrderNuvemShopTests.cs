/*
 * Checks that the NuvemShop listing of a movement's products joins each product to its price and
 * current stock rows.
 */
using System;
using BLL.NuvemShop;
using DALCore.Tests;
using Entity;
using Xunit;

namespace BLL.Tests
{
    public class OrderNuvemShopTests
    {
        [Fact]
        public void JoinsPriceAndStockToTheMovedProduct()
        {
            // Sets the branch on the shared login before the listing is recorded.
            Login.get.Filial = new Filial { Codigo = 1 };
            var rec = RecordingDatabase.recordUntilStopped(() => OrderNuvemShopBLL.listJoinForNuvemShop(Guid.NewGuid()));

            // The movement line is joined to its product by Produto__Ide.
            Assert.Contains("FROM Movimento_Produto AS Movimento_ProdutoCoreDR INNER JOIN Produto AS ProdutoCoreDR ON Movimento_ProdutoCoreDR.Produto__Ide = ProdutoCoreDR.Ide", rec.Sql);
            // Price and stock are both joined on the product's Ide, not on the movement line.
            Assert.Contains("ON ProdutoCoreDR.Ide = ProdutoPrecoCoreDR.Produto__Ide", rec.Sql);
            Assert.Contains("ON ProdutoCoreDR.Ide = Estoque_AtualCoreDR.Produto__Ide", rec.Sql);
        }
    }
}
