/*
 * Applies PIS to a product movement line. The CST and DctfNatRecPIS are always copied, and the
 * base is always set from TotalBasePisCofins. The rate and value are computed only when the
 * operation enables PIS and the CST is taxable or ST; otherwise, both are set to zero.
 */
using Entity.Enumerators;
using Util.Extensions;

namespace Entity.Imposto
{
    public class Pis : Imposto
    {
        public override void calcular(Movimento_Produto movimentoProduto, ClasseImpostoOperacao classeImpostoOperacaoItem)
        {
            movimentoProduto.PIS_CST = classeImpostoOperacaoItem.PisCofinsTipo;
            movimentoProduto.DctfNatRecPIS = classeImpostoOperacaoItem.DctfNatRecPIS;

            if (classeImpostoOperacaoItem.Operacao.CalculaPIS && classeImpostoOperacaoItem.isPisCofinsCstTributavelOuSt())
            {
                movimentoProduto.Base_PIS = movimentoProduto.TotalBasePisCofins();
                // A taxable CST uses PisPerc; the only other case that reaches this branch is ST,
                // which uses PisPercSt.
                movimentoProduto.PIS_Perc = classeImpostoOperacaoItem.isPisCofinsCstTributavel() ? classeImpostoOperacaoItem.PisPerc : classeImpostoOperacaoItem.PisPercSt;
                // TotalBasePisCofins is called again here instead of reusing Base_PIS, and the
                // result is rounded with precision argument 2.
                movimentoProduto.Valor_PIS = movimentoProduto.TotalBasePisCofins().calcSomaPercValor(movimentoProduto.PIS_Perc, 2);
            }
            else
            {
                // The base is still filled even though rate and value are zeroed, so the line
                // shows a base with no PIS charged.
                movimentoProduto.Base_PIS = movimentoProduto.TotalBasePisCofins();
                movimentoProduto.PIS_Perc = 0;
                movimentoProduto.Valor_PIS = 0;
            }
        }
    }
}
