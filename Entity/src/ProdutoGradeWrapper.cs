/*
 * Exposes a grade entry's color, size and current stock as flat properties that read and write
 * straight through to the wrapped ProdutoGrade. ProdutoGrade must be set before any of them is
 * used, and Estoque_Atual maps to its EstoqueAtual.
 */
using System;

namespace Entity
{
    [Serializable]
    public class ProdutoGradeWrapper
    {
        public ProdutoGrade ProdutoGrade { get; set; }

        public Cor Cor
        {
            get { return this.ProdutoGrade.Cor; }
            set { this.ProdutoGrade.Cor = value; }
        }

        public Tamanho Tamanho
        {
            get { return this.ProdutoGrade.Tamanho; }
            set { this.ProdutoGrade.Tamanho = value; }
        }

        public decimal Estoque_Atual
        {
            get { return this.ProdutoGrade.EstoqueAtual; }
            set { this.ProdutoGrade.EstoqueAtual = value; }
        }
    }
}
