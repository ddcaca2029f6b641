/*
 * One day of product sales split into four platform amounts, whose sum is the total.
 */
using System;
using Util;

namespace Entity.Reports.ComercialRelatorio.VendaPorPlataformaRelatorio
{
    public class VendaProdutoPorPlataformaRelatorio
    {
        public decimal ValorDelivery { get; set; }
        public decimal ValoriFood { get; set; }
        public decimal ValorCcm { get; set; }
        public decimal ValorLocal { get; set; }
        public DateTime DataMovimento { get; set; }

        public VendaProdutoPorPlataformaRelatorio()
        {
            this.DataMovimento = Tool.getDefaultDateTime();
            // The chained assignment sets all four amounts to zero in one statement.
            this.ValorLocal = this.ValorCcm = this.ValoriFood = this.ValorDelivery = 0;
        }

        public decimal getValorTotal
        {
            get
            {
                // Adds the four amounts, so 10 + 20 + 5 + 15 gives 50. The sign of each amount is
                // not checked.
                return this.ValorCcm + this.ValorDelivery + this.ValoriFood + this.ValorLocal;
            }
        }
    }
}
