/*
 * Ties a product to its tax-operation class, that class's UF entry, its CEST and its NCM for one
 * report row.
 */
using System;

namespace Entity.Reports
{
    public class ProdutoClasseImpostoOperacaoRelatorio
    {
        public Guid Ide { get; set; }
        public Produto Produto { get; set; }
        public ClasseImpostoOperacao ClasseImpostoOperacao { get; set; }
        public ClasseImpostoOperacaoUf ClasseImpostoOperacaoUf { get; set; }
        public CEST Cest { get; set; }
        public Ncm Ncm { get; set; }

        public ProdutoClasseImpostoOperacaoRelatorio()
        {
            // A parameterless new Guid() is Guid.Empty, so Ide starts as all zeros.
            Ide = new Guid();
            Produto = new Produto();
            ClasseImpostoOperacao = new ClasseImpostoOperacao();
            ClasseImpostoOperacaoUf = new ClasseImpostoOperacaoUf();
            Cest = new CEST();
            Ncm = new Ncm();
        }
    }
}
