/*
 * getHeader_Text turns a layout field name into a grid column header. getTexto reads a sale item's
 * value from the object that the field name's prefix selects.
 */
using System;
using Entity;
using Xunit;

namespace BLL.Tests
{
    public class LayoutImpressaoFieldTests
    {
        /// <summary>
        /// Store columns keep the store suffix after a letter, so "Estoque.Loja1" becomes
        /// "E-Loja1". A name without a special header falls back to its part after the dot, so
        /// "Produto.Desconhecido" becomes "Desconhecido".
        /// </summary>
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

        [Theory]
        [InlineData("ClasseImposto.Nome", "ISENTO")]
        [InlineData("Classe.Nome", "BEBIDAS")]
        [InlineData("ProdutoImendes.DataEnvio", "15/03/2024 10:30:00")]
        [InlineData("Produto.Nome", "REFRIGERANTE")]
        public void SaleItemFieldIsReadFromTheObjectOfItsPrefix(string nome, string texto)
        {
            // Each prefix reads a different object of the item: the product, its class, its tax
            // class, or its Imendes record.
            var item = new Movimento_Produto();
            item.Produto.Nome = "REFRIGERANTE";
            item.Produto.objClasse.Nome = "BEBIDAS";
            item.Produto.ClasseImposto.Nome = "ISENTO";
            item.Produto.ProdutoImendes = new ProdutoImendes { DataEnvio = new DateTime(2024, 3, 15, 10, 30, 0) };
            // For ProdutoImendes.DataEnvio, 15 March 2024 10:30 is expected as "15/03/2024
            // 10:30:00".
            Assert.Equal(texto, new LayoutImpressaoField { Nome = nome }.getTexto(item));
        }
    }
}
