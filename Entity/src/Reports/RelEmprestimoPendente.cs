/*
 * Holds a pending-loan report row that combines the customer, the movement and its product line
 * with a product code, a description and the pending total.
 */
using System;

namespace Entity.Reports
{
    public class RelEmprestimoPendente
    {
        public Cli_For ClienteEmprestimo { get; set; }
        public Entity.Movimento Movimento { get; set; }
        public Entity.Movimento_Produto MovimentoProduto { get; set; }

        public int Sequencia {
            get; set;
        }

        /// <summary>
        /// Drops the time of day from Movimento.Data, and throws if Movimento has been set to null.
        /// </summary>
        public DateTime DataEmissao => this.Movimento.Data.Date;

        public string CodigoProduto { get; set; }
        public string DescricaoProduto { get; set; }
        public decimal TotalPendente { get; set; }

        public RelEmprestimoPendente()
        {
            this.ClienteEmprestimo = new Cli_For();
            this.Movimento = new Movimento();
            this.MovimentoProduto = new Movimento_Produto();
            this.Sequencia = 0;
            this.CodigoProduto = string.Empty;
            this.DescricaoProduto = string.Empty;
            this.TotalPendente = decimal.Zero;
        }
        /// <summary>
        /// Reads the product through MovimentoProduto. CodigoProduto and DescricaoProduto are
        /// separate fields and are not derived from it.
        /// </summary>
        public Entity.Produto Produto => this.MovimentoProduto.Produto;
    }
}
