using System;
using Entity;
using Entity.Configs;
using Xunit;

namespace BLL.Tests
{
    public class ProdutoConfirmacaoPesoTests
    {
        [Fact]
        public void ScaleWeightIsComparedWithTheLabelsWeightOrWithItsPriceOverTheTablePrice()
        {
            var tabela = new TabelaPreco { Ide = Guid.NewGuid() };
            var produto = new Produto { Qtde_Decimal = 3 };
            produto.Precos.Add(new ProdutoPreco { TabelaPreco = tabela, Preco = 25m });
            Login.get.PDV = new Venda_Rapida_PDV_Config { MargemErroBalanca = 0.005m };

            // A label of 0.500 kg, and one of R$ 12.50 at R$ 25.00 a kg, both match 0.500 kg on the scale.
            ProdutoBLL.validConfirmacaoPeso(produto, tabela, Saida_Config.ETIQUETA_RETORNO.PESO, 0.5m, 0.5m);
            ProdutoBLL.validConfirmacaoPeso(produto, tabela, Saida_Config.ETIQUETA_RETORNO.PRECO, 12.5m, 0.5m);
        }
    }
}
