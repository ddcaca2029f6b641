/*
 * Holds one result row keyed by product and TipoOperacao, with a quantity, a sale total and a cost
 * total.
 */
using System;

namespace Entity.Reports
{
    public class DreRelatorioResultado
    {
        public Guid ProdutoIde { get; set; }
        public string TipoOperacao { get; set; }
        public decimal Qtde { get; set; }
        public decimal TotalVenda { get; set; }
        public decimal TotalCusto { get; set; }

        /// <summary>
        /// Qtde is not set here and keeps the decimal default of zero.
        /// </summary>
        public DreRelatorioResultado()
        {
            ProdutoIde = Guid.Empty;
            TipoOperacao = string.Empty;
            TotalVenda = 0;
            TotalCusto = 0;
        }
    }
}
