/*
 * One product's quantity and value for a date, with an attached period. Product and period start
 * as new objects and the numbers at zero.
 */
using System;
using Util;
using Util.Collections;
namespace Entity.Reports.ComercialRelatorio.VendaPorProdutoRelatorio
{
    public class VendaPorPeriodoRelatorio
    {
        public DateTime Data { get; set; }
        public Produto Produto { get; set; }
        public decimal Quantidade { get; set; }
        public decimal ValorTotal { get; set; }
        public DateRange Periodo { get; set; }

        public VendaPorPeriodoRelatorio()
        {
            this.Data = Tool.getDefaultDateTime();
            this.Produto = new Produto();
            // Quantidade is zeroed first, and that value is then assigned to ValorTotal.
            this.ValorTotal = this.Quantidade = 0.0M;
            this.Periodo = new DateRange();
        }
    }
}
