/*
 * Checks the grid header that LayoutImpressaoFieldBLL.getHeader_Text gives a field Nome. Per-store
 * stock and sales become E-/V- plus the store, and the totals get abbreviations. Cliente.Fax reads
 * Celular, and an unknown field keeps the text after its dot.
 */
using Entity;
using Xunit;

namespace BLL.Tests
{
    public class LayoutImpressaoFieldTests
    {
        [Theory]
        [InlineData("Estoque.Loja1", "E-Loja1")]
        [InlineData("Venda.Loja2", "V-Loja2")]
        [InlineData("Estoque_Total", "E-T")]
        [InlineData("Sugestao_Compra", "SC")]
        [InlineData("Cliente.Fax", "Celular")]
        [InlineData("Produto.Desconhecido", "Desconhecido")]
        public void ColumnHeadersOfTheOrderGridAndCustomerFields(string nome, string header)
        {
            Assert.Equal(header, LayoutImpressaoFieldBLL.getHeader_Text(new LayoutImpressaoField { Nome = nome }));
        }
    }
}
