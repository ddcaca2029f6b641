/*
 * Collects one product's stock picture for one branch: the branch, stock and order quantities, the
 * product itself, and the Pedidos, Encomendas and Reservas movement lists. The constructor starts
 * the three lists empty, so their totals read 0 until rows are added. The getStr properties format
 * numbers with the product's quantity mask, which needs Produto to be set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entity
{
    [Serializable]
    public class Produto_Detalhes
    {
        #region Variaveis Propridades
        public int Codigo__Filial { get; set; }
        public string Nome__Filial { get; set; }

        public Entity.Filial Filial { get; set; }
        public decimal Estoque { get; set; }
        public decimal Pedido { get; set; }

        public Entity.Produto Produto { get; set; }
        public Estoque_Atual Estoque_Atual { get; set; }

        public List<Movimento_ProdutoWrapper> Pedidos { get; set; }
        public List<Movimento_ProdutoWrapper> Encomendas { get; set; }
        public List<Movimento_ProdutoWrapper> Reservas { get; set; }
        #endregion

        #region Construtores
        public Produto_Detalhes()
        {
            this.Pedidos = new List<Movimento_ProdutoWrapper>();
            this.Encomendas = new List<Movimento_ProdutoWrapper>();
            this.Reservas = new List<Movimento_ProdutoWrapper>();
        }
        #endregion

        #region Propridades Mascaras
        /// <summary>
        /// Formats the Estoque decimal, not Estoque_Atual.
        /// </summary>
        public string getStrQtdeEstoque
        {
            get { return this.Estoque.ToString(Produto.getMaskQtde); }
            private set { }
        }

        /// <summary>
        /// Each total sums Movimento_Produto.Qtde over its list, so rows of 2 and 3.5 give 5.5;
        /// every row needs a Movimento_Produto. The empty setters make assignments no-ops.
        /// </summary>
        public decimal getQtde_Pedidos
        {
            get { return Pedidos.Sum(i => i.Movimento_Produto.Qtde); }
            private set { }
        }

        public decimal getQtde_Encomendas
        {
            get { return Encomendas.Sum(i => i.Movimento_Produto.Qtde); }
            private set { }
        }

        public decimal getQtde_Reservas
        {
            get { return Reservas.Sum(i => i.Movimento_Produto.Qtde); }
            private set { }
        }

        /// <summary>
        /// The text versions sum their list again rather than reading the getQtde totals, so both
        /// always reflect the current list contents.
        /// </summary>
        public string getStrQtde_Pedidos
        {
            get { return Pedidos.Sum(i => i.Movimento_Produto.Qtde).ToString(Produto.getMaskQtde); }
            private set { }
        }

        public string getStrQtde_Encomendas
        {
            get { return Encomendas.Sum(i => i.Movimento_Produto.Qtde).ToString(Produto.getMaskQtde); }
            private set { }
        }

        public string getStrQtde_Reservas
        {
            get { return Reservas.Sum(i => i.Movimento_Produto.Qtde).ToString(Produto.getMaskQtde); }
            private set { }
        }
        #endregion
    }
}
