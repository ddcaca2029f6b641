/*
 * Fills the FCP fields of a product movement item in three passes: normal, ST, and ST withheld
 * earlier. Each pass is a FundoCombatePobrezaImposto run through FundoCombatePobrezaCalculadora
 * with the same item and class. A pass writes its base, rate and value when its class rate is
 * positive, and raises a zero or negative value to 0.01. Otherwise it zeroes all three.
 */
using System;
using System.Linq;
using System.Data.Entity;
using Entity.Enumerators.EstoqueEnumerators;
using Util.Extensions;
using Util.Enumerators;

namespace Entity.Imposto {
    public class FundoCombatePobreza : Imposto {
        public override void calcular(Movimento_Produto movimentoProduto, ClasseImpostoOperacao classeImpostoOperacaoItem) {
            // If this check fails, no pass runs and any FCP fields already on the item are left
            // unchanged.
            if (classeImpostoOperacaoItem.Operacao.CalculaICMS && ClasseImpostoOperacao.cstFundoCombatePobrezaCalculaImposto().Contains(classeImpostoOperacaoItem.IcmsCst)) {
                var fundoCombatePobrezaCalc = new FundoCombatePobrezaCalculadora(movimentoProduto, classeImpostoOperacaoItem);
                // The normal pass must run before the withheld pass, which sets Base_ICMS to zero;
                // in the reverse order vBCFCP would come out zero.
                fundoCombatePobrezaCalc.calcular(new FundoCombatePobrezaNormal());
                fundoCombatePobrezaCalc.calcular(new FundoCombatePobrezaSt());
                fundoCombatePobrezaCalc.calcular(new FundoCombatePobrezaStRetidoAnteriormente());
            }
        }
    }

    /// <summary>
    /// Contract for one FCP pass: it reads the tax class and writes its results onto the item.
    /// </summary>
    internal abstract class FundoCombatePobrezaImposto {
        internal abstract void calcularFundoCombateProbreza(Movimento_Produto movimentoProduto, ClasseImpostoOperacao classeImpostoOperacaoItem);
    }

    /// <summary>
    /// Holds the item and class so that each pass runs with one call; it keeps no other state.
    /// </summary>
    internal class FundoCombatePobrezaCalculadora {
        private ClasseImpostoOperacao ClasseImpostoOperacaoItem { get; set; }
        private Movimento_Produto MovimentoProduto { get; set; }

        public FundoCombatePobrezaCalculadora(Movimento_Produto movimentoProduto, ClasseImpostoOperacao classeImpostoOperacaoItem) {
            ClasseImpostoOperacaoItem = classeImpostoOperacaoItem;
            MovimentoProduto = movimentoProduto;
        }

        public void calcular(FundoCombatePobrezaImposto fundoCombatePobreza) {
            fundoCombatePobreza.calcularFundoCombateProbreza(MovimentoProduto, ClasseImpostoOperacaoItem);
        }
    }

    internal class FundoCombatePobrezaNormal : FundoCombatePobrezaImposto {
        internal override void calcularFundoCombateProbreza(Movimento_Produto movimentoProduto, ClasseImpostoOperacao classeImpostoOperacaoItem) {
            if (classeImpostoOperacaoItem.FcpPerc.isGreaterThanZero()) {
                // The base is Base_ICMS rounded half to two decimals, and the value is taken from
                // that rounded base.
                movimentoProduto.vBCFCP = movimentoProduto.Base_ICMS.getRound(2, TipoArredondamento.Metade);
                movimentoProduto.pFCP = classeImpostoOperacaoItem.FcpPerc;
                movimentoProduto.vFCP = movimentoProduto.vBCFCP.calcSomaPercValor(movimentoProduto.pFCP, TipoArredondamento.Metade);
                // A positive rate never leaves a zero value: if the base is so small that the
                // result is 0.00, the item stores 0.01 instead.
                if (movimentoProduto.vFCP.isLessThanEqualToZero())
                    movimentoProduto.vFCP = 0.01m;
            } else {
                // Zeroing all three means a class with no rate leaves no stale figures from an
                // earlier calculation.
                movimentoProduto.vBCFCP = decimal.Zero;
                movimentoProduto.pFCP = decimal.Zero;
                movimentoProduto.vFCP = decimal.Zero;
            }
        }
    }

    internal class FundoCombatePobrezaSt : FundoCombatePobrezaImposto {
        internal override void calcularFundoCombateProbreza(Movimento_Produto movimentoProduto, ClasseImpostoOperacao classeImpostoOperacaoItem) {
            if (classeImpostoOperacaoItem.FcpPercSt.isGreaterThanZero()) {
                // With FcpStCalculoDifBase set and Base_ICMS_ST above the rounded ICMS base, only
                // the difference is used: an ST base of 150 against an ICMS base of 100 gives 50.
                // Otherwise the full Base_ICMS_ST is used, unrounded.
                movimentoProduto.vBCFCPST = movimentoProduto.Base_ICMS_ST > movimentoProduto.TotalBaseIcms(classeImpostoOperacaoItem.BcIcmsSomaFrete, classeImpostoOperacaoItem.BcIcmsSomaIpi, classeImpostoOperacaoItem.BcIcmsSomaDespesasAcessorias).getRound(2, TipoArredondamento.Metade) && classeImpostoOperacaoItem.FcpStCalculoDifBase
                     ? (movimentoProduto.Base_ICMS_ST - movimentoProduto.TotalBaseIcms(classeImpostoOperacaoItem.BcIcmsSomaFrete, classeImpostoOperacaoItem.BcIcmsSomaIpi, classeImpostoOperacaoItem.BcIcmsSomaDespesasAcessorias)).getRound(2, TipoArredondamento.Metade)
                     : movimentoProduto.Base_ICMS_ST;
                movimentoProduto.pFCPST = classeImpostoOperacaoItem.FcpPercSt;
                movimentoProduto.vFCPST = movimentoProduto.vBCFCPST.calcSomaPercValor(movimentoProduto.pFCPST, TipoArredondamento.Metade);
                if (movimentoProduto.vFCPST <= decimal.Zero) {
                    movimentoProduto.vFCPST = 0.01m;
                }
            } else {
                movimentoProduto.vBCFCPST = decimal.Zero;
                movimentoProduto.pFCPST = decimal.Zero;
                movimentoProduto.vFCPST = decimal.Zero;
            }
        }
    }

    internal class FundoCombatePobrezaStRetidoAnteriormente : FundoCombatePobrezaImposto {
        internal override void calcularFundoCombateProbreza(Movimento_Produto movimentoProduto, ClasseImpostoOperacao classeImpostoOperacaoItem) {
            if (classeImpostoOperacaoItem.FcpPercStRet.isGreaterThanZero()) {
                // A withheld-earlier rate zeroes the item's own ICMS base and value, which is why
                // this pass runs last.
                movimentoProduto.Valor_ICMS = movimentoProduto.Base_ICMS = decimal.Zero;
                // The base is Base_ICMS_ST_Ret rounded half to two decimals; a result of zero or
                // below is raised to 0.01, as in the other passes.
                movimentoProduto.vBCFCPSTRet = movimentoProduto.Base_ICMS_ST_Ret.getRound(2, TipoArredondamento.Metade);
                movimentoProduto.pFCPSTRet = classeImpostoOperacaoItem.FcpPercStRet;
                movimentoProduto.vFCPSTRet = movimentoProduto.vBCFCPSTRet.calcSomaPercValor(movimentoProduto.pFCPSTRet, TipoArredondamento.Metade);
                if (movimentoProduto.vFCPSTRet.isLessThanEqualToZero())
                    movimentoProduto.vFCPSTRet = 0.01m;
            } else {
                movimentoProduto.vBCFCPSTRet = decimal.Zero;
                movimentoProduto.pFCPSTRet = decimal.Zero;
                movimentoProduto.vFCPSTRet = decimal.Zero;
            }
        }
    }
}
