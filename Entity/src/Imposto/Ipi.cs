/*
 * Applies IPI to a product movement line using its tax class. The CST, the rate and CodEnq are
 * always copied. When isCalcularIpi holds, the base and value are computed and the value is added
 * to the line's final amount. Otherwise, base, value and rate are zeroed.
 */
using Entity.Enumerators;
using Util.Extensions;

namespace Entity.Imposto
{
    public class Ipi : Imposto
    {

        public override void calcular(Movimento_Produto movimentoProduto, ClasseImpostoOperacao classeImpostoOperacaoItem)
        {

            movimentoProduto.IPI_CST = classeImpostoOperacaoItem.IpiCst;
            movimentoProduto.Perc_IPI = classeImpostoOperacaoItem.IpiPerc;
            movimentoProduto.CodEnqIPI = classeImpostoOperacaoItem.CodEnq;
            if (classeImpostoOperacaoItem.isCalcularIpi())
            {
                movimentoProduto.Base_IPI = movimentoProduto.TotalBaseIpi(classeImpostoOperacaoItem.BcIpiSomaFrete);
                movimentoProduto.Valor_IPI = movimentoProduto.Base_IPI.calcSomaPercValor(classeImpostoOperacaoItem.IpiPerc, 2);
                movimentoProduto.Perc_IPI = classeImpostoOperacaoItem.IpiPerc;
                // Valor_Final is increased rather than assigned, so running calcular again on the
                // same line adds the IPI value a second time.
                movimentoProduto.Valor_Final += movimentoProduto.Valor_IPI;
            }
            else
            {
                // These zeros overwrite the rate copied at the top; Valor_Final is left as it was.
                movimentoProduto.Base_IPI = 0;
                movimentoProduto.Valor_IPI = 0;
                movimentoProduto.Perc_IPI = 0;
            }
        }
    }
}
