/*
 * Per-item row for a discounted-sales report: branch, sequence, date, product, normal, discount
 * and final values, seller, cash operator, movement and cancel reason. Desc_Perc is always
 * computed from ValorDesconto and ValorNormal; the get-prefixed members give a seller label and
 * the first day of the row's month.
 */
using System;
using Util;
using Util.Extensions;

namespace Entity.Reports {
    public class RelVendasPorDesconto {
        public int Filial__Codigo { get; set; }
        public int Sequencia { get; set; }
        public DateTime Data { get; set; }
        public Produto Produto { get; set; }
        public decimal ValorNormal { get; set; }
        public decimal ValorDesconto { get; set; }
        public decimal ValorFinal { get; set; }
        public Funcionario Vendedor { get; set; }
        public string Tipo_Operacao { get; set; }
        public string Movimento_Produto__Tipo { get; set; }
        public bool Efetivado { get; set; }
        public bool Desefetivado { get; set; }
        /// <summary>
        /// Discount as a percent of the normal value, rounded to two places with halves away from
        /// zero: 12.345 off 100 gives 12.35. Zero or negative ValorNormal returns 0.
        /// </summary>
        public decimal Desc_Perc {
            get {
                if (ValorNormal > 0.0M) {
                    return decimal.Round(ValorDesconto / ValorNormal * 100M, 2, MidpointRounding.AwayFromZero);
                }
                return 0.0M;
            }
            private set { }
        }
        public Funcionario Operador_Caixa { get; set; }
        public int Operador_Caixa__Codigo {
            get {
                return this.Operador_Caixa.Codigo;
            }
            // Setting the code first creates an operator if Operador_Caixa is null.
            set {
                if (this.Operador_Caixa == null) this.Operador_Caixa = new Funcionario();
                this.Operador_Caixa.Codigo = value;
            }
        }
        public int Operacao__Codigo { get; set; }
        public Movimento Movimento { get; set; }
        public MotivoCancelamento Motivo { get; set; }


        public RelVendasPorDesconto() {
            this.Filial__Codigo = 0;
            this.Data = new DateTime(1900, 1, 1);
            this.Sequencia = 0;
            this.Produto = new Produto();
            this.ValorNormal = 0.0M;
            this.ValorDesconto = 0.0M;
            this.ValorFinal = 0.0M;
            this.Vendedor = new Funcionario();
            this.Tipo_Operacao = string.Empty;
            this.Movimento_Produto__Tipo = string.Empty;
            // New rows count as effective and not reversed until set otherwise.
            this.Efetivado = true;
            this.Desefetivado = false;
            this.Desc_Perc = 0.0M;
            this.Operador_Caixa = new Funcionario();
            this.Operador_Caixa__Codigo = 0;
            this.Operacao__Codigo = 0;
            this.Movimento = new Movimento();
            this.Motivo = new MotivoCancelamento();
        }

        /// <summary>
        /// Empty when the seller code is 0; otherwise "code - Apelido", e.g. "7 - nickname".
        /// </summary>
        public string getVendedorCompleto => this.Vendedor.Codigo == 0 ? string.Empty : string.Format("{0} - {1}", this.Vendedor.Codigo, this.Vendedor.Apelido);
        /// <summary>
        /// Builds "01-month-year" text from Data and parses it, so a row in March yields March 1 of
        /// that year; parsing follows the current culture's date rules.
        /// </summary>
        public DateTime getMonth => DateTime.Parse(string.Format("01-{0}-{1}", this.Data.Month, this.Data.Year));

    }
}
