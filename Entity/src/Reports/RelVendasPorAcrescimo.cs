/*
 * Holds a sales-with-surcharge report row. For each item it keeps the branch, seller, product,
 * sequence, date, the normal, surcharge and final values, and a cancellation reason. It computes
 * the surcharge as a percentage of the normal value.
 */
using System;
using Util;
using Util.Extensions;

namespace Entity.Reports
{
    public class RelVendasPorAcrescimo
    {
        public int Filial__Codigo { get; set; }
        public string Vendedor__Nome { get; set; }
        public int Vendedor__Codigo { get; set; }
        public string Produto__Nome { get; set; }
        public int Sequencia { get; set; }
        public DateTime Data { get; set; }
        public decimal ValorNormal { get; set; }
        public decimal ValorAcrescimo { get; set; }
        public decimal ValorFinal { get; set; }
        public decimal Acre_Perc {
            get {
                // Rounds to two places with midpoints away from zero. For example, ValorAcrescimo
                // 3 over ValorNormal 7 gives 42.857… and returns 42.86. When ValorNormal is not
                // greater than zero, the result is zero.
                if (this.ValorNormal.isGreaterThanZero()) return Math.Round(this.ValorAcrescimo / this.ValorNormal * 100, 2, MidpointRounding.AwayFromZero);
                else return decimal.Zero;
            }
            // The setter discards its value, so the constructor's assignment to Acre_Perc has no
            // effect and the percentage is always computed on read.
            private set { }
        }
        public Entity.MotivoCancelamento Motivo { get; set; }
        public Produto Produto { get; set; }

        public RelVendasPorAcrescimo()
        {
            this.Sequencia = this.Vendedor__Codigo = this.Filial__Codigo = 0;
            this.Vendedor__Nome = this.Produto__Nome = string.Empty;
            this.Data = Tool.getDefaultDateTime();
            this.Acre_Perc = this.ValorFinal = this.ValorAcrescimo = this.ValorNormal = decimal.Zero;
            this.Motivo = new MotivoCancelamento();
            this.Produto = new Produto();
        }

        /// <summary>
        /// Gives text such as "7 - Name", or empty text when the seller code is zero.
        /// </summary>
        public string getVendedorCompleto => this.Vendedor__Codigo.isZero() ? string.Empty : string.Format("{0} - {1}", this.Vendedor__Codigo, this.Vendedor__Nome);
    }
}
