/*
 * Sets the ICMS credit rate and value on a product movement item. It writes them only when the
 * operation calculates ICMS, the chosen rate is positive and the class's ICMS CST is in
 * cstCreditoIcmsCalculaImposto.
 */
using Entity.Enumerators.EstoqueEnumerators;
using System.Linq;
using Util.Enumerators;
using Util.Extensions;

namespace Entity.Imposto {
    public class CreditoIcms : Imposto {
        public override void calcular(Movimento_Produto movimentoProduto, ClasseImpostoOperacao classeImpostoOperacaoItem) {
            // A positive Simples_Perc_Aprov on the logged-in branch overrides the class: a branch
            // rate of 1.25 wins, while a branch rate of 0 falls back to PercCredIcms.
            var percCredIcms = Login.get.Filial.Simples_Perc_Aprov.isGreaterThanZero() ? Login.get.Filial.Simples_Perc_Aprov : classeImpostoOperacaoItem.PercCredIcms;
            // When this check fails nothing is reset, so Perc_Cred_ICMS and Valor_Cred_ICMS keep
            // whatever values the item already held.
            if (classeImpostoOperacaoItem.Operacao.CalculaICMS && percCredIcms.isGreaterThanZero() && ClasseImpostoOperacao.cstCreditoIcmsCalculaImposto().Contains(classeImpostoOperacaoItem.IcmsCst)) {
                movimentoProduto.Perc_Cred_ICMS = percCredIcms;
                // The base, with freight, IPI and other expenses as the class says, times the
                // rate, rounded half, gives the credit.
                movimentoProduto.Valor_Cred_ICMS = movimentoProduto.TotalBaseIcms(classeImpostoOperacaoItem.BcIcmsSomaFrete, classeImpostoOperacaoItem.BcIcmsSomaIpi, classeImpostoOperacaoItem.BcIcmsSomaDespesasAcessorias).calcSomaPercValor(movimentoProduto.Perc_Cred_ICMS, TipoArredondamento.Metade);
            }
        }
    }
}
