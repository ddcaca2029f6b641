using System;

namespace Entity.Reports 
{
    /// <summary>
    /// Classe para relatorio de produtos para comprar
    /// </summary>
    public class RelProdutosComprar
    {
        #region Propriedades

        public Produto Produto { get; set; }
        public Estoque_Atual Estoque { get; set; }

        #endregion

        #region Construtor

        /// <summary>
        /// Both references are allocated so the computed getters do not throw on a fresh row.
        /// </summary>
        public RelProdutosComprar()
        {
            this.Produto = new Produto();
            this.Estoque = new Estoque_Atual();
        }

        #endregion

        /// <summary>
        /// Valor unitario de custo
        /// </summary>
        public Decimal Custo { get { return Produto.Custo.Preco; } }

        /// <summary>
        /// Qtde para comprar
        /// </summary>
        public Decimal Comprar
        {
            get
            {
                // Ideal stock minus current stock. For example, 50 - 35 = 15. The result is
                // negative when stock exceeds the ideal.
                return Estoque.Estoque_Ideal - Estoque.Qtde;
            }
        }

        /// <summary>
        /// Valor total de para comprar
        /// </summary>
        public Decimal Custo_Total
        {
            get
            {
                // For example, 15 × 8.00 = 120.00. A negative Comprar gives a negative total.
                return Comprar * Custo;
            }
        }
    }
}
