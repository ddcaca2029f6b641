/*
 * Checks the commission of a sale item whose product uses variable commission bands chosen by
 * margin.
 */
using Entity;
using Util.Extensions;
using Xunit;

namespace Entity.Tests
{
    /// <summary>
    /// Commission of a sale item.
    /// </summary>
    public class ComissaoTests
    {
        [Fact]
        public void VariableCommissionOfAnItemWithoutCostTakesTheZeroMarginBand()
        {
            var mp = new Movimento_Produto { Qtde = 1, Valor_Total = 100, Calcula_Comissao = true };
            mp.Produto.Tipo_Comissao = Produto.TIPO_COMISSAO.VARIAVEL.toInt();
            mp.Produto.Comissoes.Add(new Produto_Comissao { Margem_Inicial = 0, Margem_Final = 10, Comissao_Perc = 5 });
            // With no cost the margin is 0, which falls in the band from 0 to 10, so 5% of the
            // total of 100 gives 5.
            mp.calcComissao(0);
            Assert.Equal(5m, mp.Comissao);
        }
    }
}
