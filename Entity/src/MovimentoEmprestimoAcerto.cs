/*
 * Records the settlement of a loaned product line: how much was lent, sold and returned, and what
 * is still pending. The constructor creates MovimentoEmprestimo and MovimentoProduto, because the
 * two __Ide properties read and write their Ide directly. getQtde picks the lent quantity, and
 * TotalPendente and the masked string forms build on it.
 */
using System;
using Util;
using Util.Enumerators;
using Util.Extensions;

namespace Entity {
    public class MovimentoEmprestimoAcerto {

        public System.Guid Ide { get; set; }
        public int Id { get; set; }
        public MovimentoEmprestimo MovimentoEmprestimo { get; set; }
        public System.Guid MovimentoEmprestimo__Ide {
            get { return this.MovimentoEmprestimo.Ide; }
            set { this.MovimentoEmprestimo.Ide = value; }
        }
        public Movimento_Produto MovimentoProduto { get; set; }
        public System.Guid MovimentoProduto__Ide {
            get { return MovimentoProduto.Ide; }
            set { MovimentoProduto.Ide = value; }
        }
        public decimal Qtde { get; set; }
        public decimal Vendido { get; set; }
        public decimal Devolvido { get; set; }
        public System.DateTime DataAlteracao { get; set; }
        public int Status { get; set; }
        public System.DateTime DataAcerto { get; set; }

        public MovimentoEmprestimoAcerto() {
            Ide = Guid.Empty;
            Id = 0;
            this.MovimentoEmprestimo = new MovimentoEmprestimo();
            MovimentoProduto = new Movimento_Produto();
            Devolvido = Vendido = Qtde = 0;
            DataAlteracao = Tool.getDefaultDateTime();
            Status = Registro.Status.NORMAL.toInt();
            DataAcerto = Tool.getDefaultDateTime();
        }

        public Movimento Movimento { get; set; }
        /// <summary>
        /// With an empty MovimentoEmprestimo Ide, the product line's pending loan total is used
        /// instead of Qtde.
        /// </summary>
        public decimal getQtde => this.MovimentoEmprestimo.Ide.isEmpty() ? MovimentoProduto.EmprestimoTotalPendente : Qtde;
        /// <summary>
        /// Example: 10 lent, 6 sold and 3 returned leave 1 pending; selling and returning more than
        /// was lent gives a negative value.
        /// </summary>
        public decimal TotalPendente => getQtde - (Vendido+Devolvido);
        /// <summary>
        /// Formats with the product's quantity mask, so MovimentoProduto.Produto must be set.
        /// </summary>
        public string getQtde_str => getQtde.ToString(MovimentoProduto.Produto.getMaskQtde);
        public string getVendido_str => Vendido.ToString(MovimentoProduto.Produto.getMaskQtde);
        public string getDevolvido_str => Devolvido.ToString(MovimentoProduto.Produto.getMaskQtde);
        public string getTotalPendente_str => TotalPendente.ToString(MovimentoProduto.Produto.getMaskQtde);
    }
}
