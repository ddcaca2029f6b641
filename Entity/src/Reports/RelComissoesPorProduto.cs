/*
 * Per-product commission row with quantity, value, commission, the product and a movement grade
 * Guid. The constructor zeroes the numbers, creates a Produto and starts the Guid at Guid.Empty.
 */
using System;

namespace Entity.Reports {
    public class RelComissoesPorProduto {
        public decimal Qtde { get; set; }
        public decimal Valor { get; set; }
        public decimal Comissao { get; set; }
        public Produto Produto { get; set; }
        public Guid Movimento_Produto__ProdutoGrade__Ide { get; set; }

        public RelComissoesPorProduto() {
            this.Comissao = this.Valor = this.Qtde = 0.0M;
            this.Produto = new Produto();
            this.Movimento_Produto__ProdutoGrade__Ide = Guid.Empty;
        }
    }
}
