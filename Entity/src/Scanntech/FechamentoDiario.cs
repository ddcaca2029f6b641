/*
 * Holds one day's closing totals for one IdCaixa and Data: the count and money value of movements
 * and of cancellations. The constructor zeroes every count and amount and takes the date from
 * Util.Tool.getDefaultDateTime.
 */
using System;

namespace Entity.Scanntech
{
    public class FechamentoDiario
    {
        public FechamentoDiario()
        {
            this.IdCaixa = 0;
            this.Data = Util.Tool.getDefaultDateTime();
            this.QtdeMovimentos = 0;
            this.ValorFinalMovimentos = 0;
            this.QtdeCancelamentos = 0;
            this.ValorCancelamentos = 0;
        }
        public int IdCaixa { get; set; }
        public DateTime Data { get; set; }
        public int QtdeMovimentos { get; set; }
        public decimal ValorFinalMovimentos { get; set; }
        public int QtdeCancelamentos { get; set; }
        public decimal ValorCancelamentos { get; set; }
    }
}
