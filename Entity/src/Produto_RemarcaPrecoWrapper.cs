/*
 * Flattens a Produto_RemarcaPreco for display. It passes its linked objects through and exposes
 * the previous ProdutoPreco's price and margin as Preco_Antigo and Margem_Antigo. Every property
 * reads through the wrapped object, which must be assigned first.
 */
using System;

namespace Entity
{
    [Serializable]
    public class Produto_RemarcaPrecoWrapper
    {
        public Produto_RemarcaPreco Produto_RemarcaPreco { get; set; }

        public Produto Produto
        {
            get { return this.Produto_RemarcaPreco.Produto; }
            set { this.Produto_RemarcaPreco.Produto = value; }
        }

        public Movimento Movimento
        {
            get { return this.Produto_RemarcaPreco.Movimento; }
            set { this.Produto_RemarcaPreco.Movimento = value; }
        }

        public TabelaPreco Tabela_Preco
        {
            get { return this.Produto_RemarcaPreco.Tabela_Preco; }
            set { this.Produto_RemarcaPreco.Tabela_Preco = value; }
        }

        public ProdutoPreco Produto_Preco
        {
            get { return this.Produto_RemarcaPreco.Produto_Preco; }
            set { this.Produto_RemarcaPreco.Produto_Preco = value; }
        }

        /// <summary>
        /// Writing here changes the shared ProdutoPreco, so the wrapped record's Dif_Valor and
        /// Dif_Perc change with it.
        /// </summary>
        public decimal Preco_Antigo
        {
            get { return this.Produto_RemarcaPreco.Produto_Preco.Preco; }
            set { this.Produto_RemarcaPreco.Produto_Preco.Preco = value; }
        }
        public decimal Margem_Antigo
        {
            get { return this.Produto_RemarcaPreco.Produto_Preco.Margem; }
            set { this.Produto_RemarcaPreco.Produto_Preco.Margem = value; }
        }
    }
}
