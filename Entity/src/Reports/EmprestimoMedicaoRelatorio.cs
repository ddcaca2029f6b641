/*
 * Describes one pending-loan measurement row. It combines the client, movement, product line and
 * loan objects with flat values that the report fills in directly.
 */
using System;

namespace Entity.Reports
{
    public class EmprestimoMedicaoRelatorio
    {
        public Cli_For ClienteEmprestimo { get; set; }
        public Movimento Movimento { get; set; }
        public Movimento_Produto MovimentoProduto { get; set; }
        public MovimentoEmprestimo MovimentoEmprestimo { get; set; }

        /// <summary>
        /// These flat values are independent of the objects above, and the constructor starts them
        /// at zero or empty strings.
        /// </summary>
        public int Sequencia { get; set; }
        public string CodigoProduto { get; set; }
        public string DescricaoProduto { get; set; }
        public decimal TotalPendente { get; set; }

        public EmprestimoMedicaoRelatorio()
        {
            ClienteEmprestimo = new Cli_For();
            Movimento = new Movimento();
            MovimentoProduto = new Movimento_Produto();
            MovimentoEmprestimo = new MovimentoEmprestimo();
            Sequencia = 0;
            CodigoProduto = string.Empty;
            DescricaoProduto = string.Empty;
            TotalPendente = 0;
        }

        public Produto Produto
        {
            get { return MovimentoProduto.Produto; }
        }

        /// <summary>
        /// Reads Movimento.Data with the time removed, not the emission date stored on the loan.
        /// </summary>
        public DateTime DataEmissao
        {
            get { return Movimento.Data.Date; }
        }
    }
}
