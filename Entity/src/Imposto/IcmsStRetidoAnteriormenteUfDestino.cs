/*
 * Fills the ICMS ST fields for the destination state on a product movement line: the base, the
 * percentage and the value. They are set only when the tax class has a positive percentage and its
 * ICMS CST is in the list from cstIcmsStRetidoAnteriormenteCalculaImposto. Otherwise, the line's
 * existing values are left untouched.
 */
using System;
using System.Windows;
using Util.Enumerators;
using Util.Extensions;

namespace Entity.Imposto
{
    class IcmsStRetidoAnteriormenteUfDestino : IcmsImposto
    {

        internal override void calcularIcms(Movimento_Produto movimentoProduto, ClasseImpostoOperacao classeImpostoOperacaoItem)
        {
            if (classeImpostoOperacaoItem.IcmsPercStRetUfDest.isGreaterThanZero() &&
                ClasseImpostoOperacao.cstIcmsStRetidoAnteriormenteCalculaImposto().Contains(classeImpostoOperacaoItem.IcmsCst))
            {
                // The three tax-class flags are passed to TotalBaseIcmsSt, and the result is
                // rounded to two places before it is stored.
                movimentoProduto.Base_ICMS_ST_Ret_UF_Dest =
                    movimentoProduto.TotalBaseIcmsSt(classeImpostoOperacaoItem.BcIcmsStSomaFrete, classeImpostoOperacaoItem.BcIcmsStSomaIpi, classeImpostoOperacaoItem.BcIcmsStSomaDespesasAcessorias)
                    .getRound(2, TipoArredondamento.PorValorFinal);
                movimentoProduto.ICMS_Perc_ST_Ret_UF_Dest = classeImpostoOperacaoItem.IcmsPercStRetUfDest;
                // Uses the base that was already rounded and stored above, so the value is derived
                // from that base and not from the unrounded figure.
                movimentoProduto.Valor_ICMS_ST_Ret_UF_Dest =
                    movimentoProduto.Base_ICMS_ST_Ret_UF_Dest.calcSomaPercValor(classeImpostoOperacaoItem.IcmsPercStRetUfDest, 2);
            }
        }
    }
}
