/*
 * One row of the top-products report: stored quantity, totals, prices and costs, plus getters that
 * derive average price, hour label, unit price, unit cost and profit. Two pairs overlap.
 * PrecoMedio and getPrecoUnitario both divide value by quantity but differ at zero or negative
 * quantity. getLucroPercentual reads the stored Lucro rather than getLucro.
 */
using System;
using Util;
using Util.Extensions;
namespace Entity.Reports.ComercialRelatorio.VendaPorProdutoRelatorio
{
    public class VendaTopProdutosRelatorio
    {
        public Guid Ide { get; set; }
        public Produto Produto { get; set; }
        public string Hora { get; set; }
        public decimal Quantidade { get; set; }
        public decimal ValorTotal { get; set; }
        public decimal CustoTotal { get; set; }
        public decimal PrecoAtual { get; set; }
        public decimal PrecoUnit { get; set; }
        public decimal CustoAtual { get; set; }
        public decimal CustoUnit { get; set; }
        public decimal Lucro { get; set; }
        public decimal LucroPercentual { get; set; }

        public VendaTopProdutosRelatorio()
        {
            this.Produto = new Produto();
            this.Hora = string.Empty;
            this.Quantidade = 0.0M;
            this.ValorTotal = 0.0M;
            this.CustoTotal = 0.0M;
            this.PrecoAtual = 0.0M;
            this.PrecoUnit = 0.0M;
            this.CustoAtual = 0.0M;
            this.CustoUnit = 0.0M;
            this.Lucro = 0.0M;
            this.LucroPercentual = 0.0M;
        }

        public decimal PrecoMedio
        {
            // With zero quantity it divides by 1 and returns the total value, whereas
            // getPrecoUnitario returns 0. A negative quantity is still used as the divisor here.
            get { return this.ValorTotal / (this.Quantidade.isNotZero() ? this.Quantidade : 1.0M); }
        }

        public string getHora
        {
            get { return this.Hora + ":00 - " + this.Hora + ":59"; }
        }

        public decimal getPrecoUnitario
        {
            get
            {
                // Only a positive quantity is used as the divisor, so 300 over 4 gives 75. Zero or
                // negative quantity gives 0.
                return (this.Quantidade.isGreaterThanZero())
                        ? this.ValorTotal / this.Quantidade
                        : 0.0m;
            }
        }

        public decimal getCustoUnitario
        {
            get
            {
                return (this.Quantidade.isGreaterThanZero())
                        ? this.CustoTotal / this.Quantidade
                        : 0.0m;
            }
        }

        public decimal getLucro
        {
            get
            {
                // Computed on each read from the stored totals, so value 200 and cost 150 give 50.
                // The stored Lucro property is not updated.
                return this.ValorTotal - this.CustoTotal;
            }
        }

        public decimal getLucroPercentual
        {
            get
            {
                // Divides the stored Lucro, which starts at 0, by the total value. Lucro 50 over
                // value 200 gives 25, and a total of zero or less gives 0.
                return this.ValorTotal.isGreaterThanZero() ? ((this.Lucro / this.ValorTotal) * 100) : 0.0m;
            }
        }
    }
}
