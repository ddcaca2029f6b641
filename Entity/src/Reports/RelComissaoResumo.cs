/*
 * Defines commission report rows: a plain summary row, and a per-seller row whose computed
 * averages divide PC, Valor and Comissao by Qtde.
 */
using System;
using Util.Extensions;

namespace Entity.Reports
{
    public class RelComissaoResumido
    {
        public string Nome { get; set; }
        public int Codigo { get; set; }
        public decimal Valor { get; set; }
        public decimal Comissao { get; set; }

        public RelComissaoResumido()
        {
            this.Nome = string.Empty;
            this.Codigo = 0;
            this.Comissao = this.Valor = decimal.Zero;
        }
    }

    public class RelComissaoResumoPorVendedor
    {
        public string Nome { get; set; }
        public int Codigo { get; set; }
        public Guid Ide { get; set; }
        public decimal Qtde { get; set; }
        public decimal Valor { get; set; }
        public decimal Comissao { get; set; }
        /// <summary>
        /// Starts as an empty Funcionario, not null.
        /// </summary>
        public Funcionario Vendedor { get; set; }
        public decimal PC { get; set; }

        public RelComissaoResumoPorVendedor()
        {
            this.Ide = Guid.Empty;
            this.Nome = string.Empty;
            this.Codigo = 0;
            this.PC = this.Comissao = this.Valor = this.Qtde = decimal.Zero;
            this.Vendedor = new Funcionario();
        }

        /// <summary>
        /// Each average returns zero unless Qtde is greater than zero, which keeps the division
        /// from running on zero. For example, Valor 300 and Qtde 4 give MVV 75.
        /// </summary>
        public decimal MPC => this.Qtde.isGreaterThanZero() ? this.PC / this.Qtde : decimal.Zero;

        public decimal MVV => this.Qtde.isGreaterThanZero() ? this.Valor / this.Qtde : decimal.Zero;

        public decimal MC => this.Qtde.isGreaterThanZero() ? this.Comissao / this.Qtde : decimal.Zero;
    }
}
