/*
 * Fills the COFINS fields of a product movement item from its tax class. The CST and
 * DctfNatRecCofins are always copied, and the base is set to TotalBasePisCofins in both branches.
 * The rate and value depend on whether the operation calculates COFINS and the CST counts as
 * taxable or ST.
 */
using Util.Enumerators;
using Util.Extensions;

namespace Entity.Imposto {
    public class Cofins : Imposto {
        public override void calcular(Movimento_Produto movimentoProduto, ClasseImpostoOperacao classeImpostoOperacaoItem) {
            movimentoProduto.COFINS_CST = classeImpostoOperacaoItem.PisCofinsTipo;
            movimentoProduto.DctfNatRecCofins = classeImpostoOperacaoItem.DctfNatRecCofins;
            if (classeImpostoOperacaoItem.Operacao.CalculaCOFINS && classeImpostoOperacaoItem.isPisCofinsCstTributavelOuSt()) {
                movimentoProduto.Base_COFINS = movimentoProduto.TotalBasePisCofins();
                // A taxable CST takes CofinsPerc; any other CST that passed the check above takes
                // CofinsPercSt.
                movimentoProduto.COFINS_Perc = classeImpostoOperacaoItem.isPisCofinsCstTributavel() ? classeImpostoOperacaoItem.CofinsPerc : classeImpostoOperacaoItem.CofinsPercSt;
                movimentoProduto.Valor_COFINS = movimentoProduto.TotalBasePisCofins().calcSomaPercValor(movimentoProduto.COFINS_Perc, TipoArredondamento.Metade);
            } else {
                // The base is still filled when no tax applies, while the rate and value are
                // zeroed so that no earlier result is left on the item.
                movimentoProduto.Base_COFINS = movimentoProduto.TotalBasePisCofins();
                movimentoProduto.Valor_COFINS = decimal.Zero;
                movimentoProduto.COFINS_Perc = decimal.Zero;
            }
        }
    }
}
