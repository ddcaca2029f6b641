/*
 * One hourly bucket for the sales-by-hour chart, holding a range label and an average value per
 * sale.
 */
using Util.Extensions;

namespace Entity.Reports.ComercialRelatorio.GraficoRelatorio
{
    public class VendaPorHoraRelatorio
    {
        public string Hora { get; set; }
        public int QtdeVenda { get; set; }
        public decimal ValorFinalVenda { get; set; }

        public VendaPorHoraRelatorio()
        {
            this.Hora = string.Empty;
            this.QtdeVenda = 0;
            this.ValorFinalVenda = 0.0m;
        }

        public string getHora
        {
            get
            {
                // Uses Hora as given, so "9" yields "9:00 - 9:59", while an empty Hora gives ":00
                // - :59".
                return this.Hora + ":00 - " + this.Hora + ":59";
            }
        }

        public decimal PrecoMedio
        {
            // Divides by 1 when there are no sales, so zero sales return the total value itself
            // instead of failing.
            get { return this.ValorFinalVenda / (this.QtdeVenda.isNotZero() ? this.QtdeVenda : 1); }
        }
    }
}
