/*
 * Holds the sales of one product over a period: a list of daily rows plus the product, the parent
 * movement and the movement item. Dados_NFe reads and writes the invoice data stored on Movimento,
 * creating objects on demand. The totals are computed from Total_Diario on every read, and the
 * formatted total uses the product's quantity mask.
 */
using System.Collections.Generic;
using System.Linq;

namespace Entity.Reports 
{
    /// <summary>
    /// Classe para relatorio de vendas por produto
    /// </summary>
    public class RelVendasPorProduto
    {
        #region Propriedades
        /// <summary>
        /// Vendas de produtos por período
        /// </summary>
        public List<RelVendasPorProdutoDiario> Total_Diario { get; set; }

        /// <summary>
        /// Produto
        /// </summary>
        public Produto Produto { get; set; }

        /// <summary>
        /// Movimento Pai
        /// </summary>
        public Movimento Movimento { get; set; }

        /// <summary>
        /// Dados da NF
        /// </summary>
        public Movimento_NFe Dados_NFe
        {
            get 
            {
                // Creates the invoice data on first read and stores it on Movimento, so later
                // reads return the same instance.
                if (Movimento.Dados_NFe == null) Movimento.Dados_NFe = new Movimento_NFe();
                return Movimento.Dados_NFe; 
            }
            set 
            {
                // A missing Movimento is created before the value is stored on it.
                if (Movimento == null) Movimento = new Movimento();
                Movimento.Dados_NFe = value;
            }
        }

        /// <summary>
        /// Movimento
        /// </summary>
        public Movimento_Produto Mov_Produto { get; set; }

        #endregion

        #region Construtor
        public RelVendasPorProduto()
        {
            Total_Diario = new List<RelVendasPorProdutoDiario>();
            Produto = new Produto();
            Movimento = new Movimento();
            Mov_Produto = new Movimento_Produto();
        }
        #endregion

        #region Funcoes Auxiliares

        public decimal Qtde_Total
        {
            // Summing as nullable decimal and unwrapping returns 0 for an empty list. For example,
            // daily quantities 2 and 3 give 5.
            get { return Total_Diario.Sum(i => (decimal?)i.Qtde).GetValueOrDefault(); }
            // The setter does nothing, so any assignment is discarded and the value is always
            // recomputed from Total_Diario.
            private set { }
        }

        public decimal Valor_Total
        {
            // Same pattern as Qtde_Total, applied to each day's Valor.
            get { return Total_Diario.Sum(i => (decimal?)i.Valor).GetValueOrDefault(); }
            private set { }
        }

        public string getQtde_Total_Format
        {
            // Formats Qtde_Total with the product's quantity mask, so it depends on Produto and on
            // Total_Diario being set.
            get { return Qtde_Total.ToString(Produto.getMaskQtde); }
            private set { }
        }

        #endregion
    }
}
