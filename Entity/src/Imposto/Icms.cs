/*
 * Computes the state goods tax fields of one product movement line from its tax class operation.
 * Icms.calcular first stamps the operation code and one of the two situation codes, then, when the
 * operation calls for the tax, hands the same line and class to an IcmsCalculadora that runs seven
 * steps in a fixed order. Each step is an IcmsImposto subclass that reads and writes fields on the
 * shared Movimento_Produto in place, so later steps see what earlier ones left. Steps check for a
 * nonzero rate and for the class's code being in a per-step list; when the check fails, some steps
 * zero their fields and others leave them as they were.
 */
using System;
using System.Linq;
using System.Data.Entity;
using Entity.Enumerators.EstoqueEnumerators;
using Util.Extensions;
using Util.Enumerators;
using ClasseImpostoOperacaoEnumerators = Entity.Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators;

namespace Entity.Imposto {
    /// <summary>
    /// Implements the Imposto contract for the state goods tax; the arithmetic itself lives in the
    /// step classes below.
    /// </summary>
    public class Icms : Imposto {
        public override void calcular(Movimento_Produto movimentoProduto, ClasseImpostoOperacao classeImpostoOperacaoItem) {
            // The operation code and the situation code are written even when CalculaICMS is
            // false, so every line carries them whether or not any tax is computed.
            movimentoProduto.CFOP = classeImpostoOperacaoItem.Cfop.Codigo;
            // Both codes are cleared first so that only one of them is ever set: the
            // simplified-regime code for opting branches, the regular code otherwise.
            movimentoProduto.CSOSN = movimentoProduto.ICMS_CST = string.Empty;
            // Later steps depend on this: IcmsNormal tests CSOSN, which is filled only here and
            // only for opting branches.
            if (movimentoProduto.Filial.OptanteSimples)
                movimentoProduto.CSOSN = classeImpostoOperacaoItem.IcmsCst;
            else
                movimentoProduto.ICMS_CST = classeImpostoOperacaoItem.IcmsCst;
            // Order matters: deferral reduces Valor_ICMS computed by the normal step, and the
            // surcharge calculation later reads the bases these steps leave.
            if (classeImpostoOperacaoItem.Operacao.CalculaICMS) {
                // One calculator per call binds this line and class, so every step below receives
                // the same pair.
                var icmsCalc = new IcmsCalculadora(movimentoProduto, classeImpostoOperacaoItem);
                icmsCalc.calcular(new IcmsNormal());
                icmsCalc.calcular(new IcmsDiferido());
                icmsCalc.calcular(new IcmsDesonerado());
                icmsCalc.calcular(new IcmsSt());
                icmsCalc.calcular(new IcmsStRetidoAnteriormente());
                icmsCalc.calcular(new IcmsStRetidoAnteriormenteUfDestino());
                icmsCalc.calcular(new IcmsEfetivo());
            }
        }
    }

    /// <summary>
    /// Holds the line and tax class fixed and dispatches each step to them; it keeps no other
    /// state, so one instance serves a whole sequence of steps.
    /// </summary>
    internal class IcmsCalculadora {
        private ClasseImpostoOperacao ClasseImpostoOperacaoItem { get; set; }
        private Movimento_Produto MovimentoProduto { get; set; }

        internal IcmsCalculadora(Movimento_Produto movimentoProduto, ClasseImpostoOperacao classeImpostoOperacaoItem) {
            ClasseImpostoOperacaoItem = classeImpostoOperacaoItem;
            MovimentoProduto = movimentoProduto;
        }

        /// <summary>
        /// Delegates straight to the step; the calling order is up to the caller, and it matters
        /// because steps read fields that earlier steps wrote.
        /// </summary>
        internal void calcular(IcmsImposto icms) {
            icms.calcularIcms(MovimentoProduto, ClasseImpostoOperacaoItem);
        }
    }

    /// <summary>
    /// Computes the exempted tax value only when the exemption rate is nonzero and the class's code
    /// is in the exemption list; otherwise vICMSDeson is left as it was.
    /// </summary>
    internal class IcmsDesonerado : IcmsImposto {
        internal override void calcularIcms(Movimento_Produto movimentoProduto, ClasseImpostoOperacao classeImpostoOperacaoItem) {
            movimentoProduto.DiminuirIcmsDesonerado = classeImpostoOperacaoItem.DiminuirIcmsDesonerado;
            // The exemption flag and reason are copied even when no exempted value is computed.
            if (classeImpostoOperacaoItem.IcmsPercDeson.isNotZero() && ClasseImpostoOperacao.cstIcmsDesoneradoCalculaImposto().Contains(classeImpostoOperacaoItem.IcmsCst)) {
                // With a base reduction, exempted value = base × (1 − d × (1 − r)) / (1 − d) −
                // base. Without one, base / (1 − d) × d; e.g. base 100, d 20% gives 25.00.
                if (classeImpostoOperacaoItem.IcmsPerc.isNotZero() && classeImpostoOperacaoItem.IcmsPercRedBc.isNotZero())
                    movimentoProduto.vICMSDeson = ((movimentoProduto.TotalBaseIcms(classeImpostoOperacaoItem.BcIcmsSomaFrete, classeImpostoOperacaoItem.BcIcmsSomaIpi, classeImpostoOperacaoItem.BcIcmsSomaDespesasAcessorias) * (1 - classeImpostoOperacaoItem.IcmsPercDeson.toPercent() * (1 - classeImpostoOperacaoItem.IcmsPercRedBc.toPercent())) / (1 - classeImpostoOperacaoItem.IcmsPercDeson.toPercent())) - movimentoProduto.TotalBaseIcms(classeImpostoOperacaoItem.BcIcmsSomaFrete, classeImpostoOperacaoItem.BcIcmsSomaIpi, classeImpostoOperacaoItem.BcIcmsSomaDespesasAcessorias)).getRound(2, TipoArredondamento.Metade);
                else
                    movimentoProduto.vICMSDeson = (movimentoProduto.TotalBaseIcms(classeImpostoOperacaoItem.BcIcmsSomaFrete, classeImpostoOperacaoItem.BcIcmsSomaIpi, classeImpostoOperacaoItem.BcIcmsSomaDespesasAcessorias) / (1 - classeImpostoOperacaoItem.IcmsPercDeson.toPercent()) * (classeImpostoOperacaoItem.IcmsPercDeson.toPercent())).getRound(2, TipoArredondamento.Metade);
            }

            movimentoProduto.motDesICMS = classeImpostoOperacaoItem.MotivoDesonerado;
        }
    }

    /// <summary>
    /// Splits the own tax into the part due now and a deferred part. It must follow IcmsNormal
    /// because it starts from Valor_ICMS, and it is skipped when the own rate or the deferral rate
    /// is zero or the code is outside the deferral list.
    /// </summary>
    internal class IcmsDiferido : IcmsImposto {
        internal override void calcularIcms(Movimento_Produto movimentoProduto, ClasseImpostoOperacao classeImpostoOperacaoItem) {
            if (classeImpostoOperacaoItem.IcmsPerc.isNotZero() && classeImpostoOperacaoItem.IcmsPercDiferido.isNotZero() && ClasseImpostoOperacao.cstIcmsDiferidoCalculaImposto().Contains(classeImpostoOperacaoItem.IcmsCst)) {
                // The full operation tax is kept before the deferred share is subtracted; e.g.
                // 18.00 with 50% deferred leaves 9.00 due and 9.00 deferred.
                movimentoProduto.vICMSOp = movimentoProduto.Valor_ICMS;
                movimentoProduto.pDif = classeImpostoOperacaoItem.IcmsPercDiferido;
                // The deferred share is rounded before it is subtracted, so vICMSDif plus the
                // reduced Valor_ICMS always equals vICMSOp exactly.
                movimentoProduto.vICMSDif = (movimentoProduto.Valor_ICMS * movimentoProduto.pDif.toPercent()).getRound(2, TipoArredondamento.Metade);
                movimentoProduto.Valor_ICMS -= movimentoProduto.vICMSDif;
            }
        }
    }

    /// <summary>
    /// Computes the effective tax figures from the substitution totals, using the class's
    /// substitution freight, IPI and expense flags, and does not read Base_ICMS_ST directly. Both
    /// the effective reduction and the effective rate must be positive.
    /// </summary>
    internal class IcmsEfetivo : IcmsImposto {
        internal override void calcularIcms(Movimento_Produto movimentoProduto, ClasseImpostoOperacao classeImpostoOperacaoItem) {
            if (classeImpostoOperacaoItem.IcmsEfetivoRedBc.isGreaterThanZero() && classeImpostoOperacaoItem.IcmsEfetivoPerc.isGreaterThanZero() && ClasseImpostoOperacao.cstIcmsEfetivoCalculaImposto().Contains(classeImpostoOperacaoItem.IcmsCst)) {
                movimentoProduto.IcmsEfetivoPercRedBc = classeImpostoOperacaoItem.IcmsEfetivoRedBc;
                movimentoProduto.IcmsEfetivoPerc = classeImpostoOperacaoItem.IcmsEfetivoPerc;
                // The effective base is the substitution base less its reduction percentage,
                // rounded to two places half.
                movimentoProduto.IcmsEfetivoBc = movimentoProduto.TotalBaseIcmsSt(classeImpostoOperacaoItem.BcIcmsStSomaFrete, classeImpostoOperacaoItem.BcIcmsStSomaIpi, classeImpostoOperacaoItem.BcIcmsStSomaDespesasAcessorias).applyDescontoPerc(classeImpostoOperacaoItem.IcmsEfetivoRedBc, 2, TipoArredondamento.Metade);
                movimentoProduto.IcmsEfetivoValor = movimentoProduto.IcmsEfetivoBc.calcSomaPercValor(movimentoProduto.IcmsEfetivoPerc, TipoArredondamento.Metade);
            }
        }
    }

    /// <summary>
    /// Contract for one calculation step: each subclass reads and writes the shared line in place
    /// and returns nothing.
    /// </summary>
    internal abstract class IcmsImposto {
        internal abstract void calcularIcms(Movimento_Produto movimentoProduto, ClasseImpostoOperacao classeImpostoOperacaoItem);
    }

    /// <summary>
    /// Computes the own tax base and value. It needs CSOSN already set by Icms.calcular. For a
    /// non-opting branch whose check fails it writes nothing, so Base_ICMS and Valor_ICMS keep
    /// whatever they held.
    /// </summary>
    internal class IcmsNormal : IcmsImposto {
        internal override void calcularIcms(Movimento_Produto movimentoProduto, ClasseImpostoOperacao classeImpostoOperacaoItem) {
            // Opting branches carry no own tax except under code 900, which falls through to the
            // regular calculation.
            if (movimentoProduto.Filial.OptanteSimples && ClasseImposto.isNotIcms900(movimentoProduto.CSOSN)) {
                // Rate, base and value are zeroed, so the deferral step and the surcharge steps
                // that read them start from zero.
                movimentoProduto.ICMS_Perc = 0.00m;
                movimentoProduto.Base_ICMS = 0.00m;
                movimentoProduto.Valor_ICMS = 0.00m;
            } else {
                if (classeImpostoOperacaoItem.IcmsPerc.isNotZero() && ClasseImpostoOperacao.cstIcmsNormalCalculaImposto().Contains(classeImpostoOperacaoItem.IcmsCst)) {
                    // modBC is written only here, so it stays untouched for opting branches and
                    // for codes outside the list.
                    movimentoProduto.modBC = classeImpostoOperacaoItem.TipoBC;
                    // The rounded total is the default base, and at most one of the three
                    // alternatives below replaces it. When TipoBC is the margin mode but IcmsBcMva
                    // is zero, none applies and this total stands. The last alternative is a
                    // per-unit base: e.g. 10 units with an ICMS_BC_MVA of 8.50 give 85.00.
                    movimentoProduto.Base_ICMS = movimentoProduto.TotalBaseIcms(classeImpostoOperacaoItem.BcIcmsSomaFrete, classeImpostoOperacaoItem.BcIcmsSomaIpi, classeImpostoOperacaoItem.BcIcmsSomaDespesasAcessorias)
                       .getRound(2, TipoArredondamento.Metade);

                    // Tax-inclusive base: the tax is part of its own base, so base = total / (1 −
                    // rate); e.g. 82.00 at 18% gives 100.00.
                    if (classeImpostoOperacaoItem.ImpostoIntegraBc)
                        movimentoProduto.Base_ICMS = (movimentoProduto.TotalBaseIcms(classeImpostoOperacaoItem.BcIcmsSomaFrete, classeImpostoOperacaoItem.BcIcmsSomaIpi, classeImpostoOperacaoItem.BcIcmsSomaDespesasAcessorias) / (1 - classeImpostoOperacaoItem.IcmsPerc.toPercent())).getRound(2, TipoArredondamento.Metade);
                    else if (classeImpostoOperacaoItem.TipoBC.Equals(ClasseImpostoOperacaoEnumerators.ModalidadeBcIcms.Mva.toInt()) && classeImpostoOperacaoItem.IcmsBcMva.isNotZero())
                        movimentoProduto.Base_ICMS = movimentoProduto.Base_ICMS.calcSomaPercFinal(classeImpostoOperacaoItem.IcmsBcMva, 2, TipoArredondamento.Metade);
                    else if (!classeImpostoOperacaoItem.TipoBC.Equals(ClasseImpostoOperacaoEnumerators.ModalidadeBcIcms.Mva.toInt()))
                        movimentoProduto.Base_ICMS = (movimentoProduto.Qtde * movimentoProduto.ICMS_BC_MVA).getRound(2, TipoArredondamento.Metade);

                    // pRedBC is copied even when it is zero, so a line with no reduction shows
                    // zero here.
                    movimentoProduto.pRedBC = classeImpostoOperacaoItem.IcmsPercRedBc;
                    // A base reduction recomputes from the total, replacing any inclusive, margin
                    // or per-unit base set above. The discount rounds down and is then rounded
                    // half.
                    if (classeImpostoOperacaoItem.IcmsPercRedBc.isNotZero())
                        movimentoProduto.Base_ICMS = movimentoProduto.TotalBaseIcms(classeImpostoOperacaoItem.BcIcmsSomaFrete, classeImpostoOperacaoItem.BcIcmsSomaIpi, classeImpostoOperacaoItem.BcIcmsSomaDespesasAcessorias).applyDescontoPerc(classeImpostoOperacaoItem.IcmsPercRedBc, 2, TipoArredondamento.Baixo)
                           .getRound(2, TipoArredondamento.Metade);

                    movimentoProduto.ICMS_Perc = classeImpostoOperacaoItem.IcmsPerc;
                    // Valor_ICMS comes from the final Base_ICMS and the class rate. The deferral
                    // step may lower it afterwards, and the normal surcharge part reads Base_ICMS
                    // as this step leaves it.
                    movimentoProduto.Valor_ICMS = movimentoProduto.Base_ICMS.calcSomaPercValor(movimentoProduto.ICMS_Perc, TipoArredondamento.Metade);
                }
            }
        }
    }

    /// <summary>
    /// Computes the substitution base and tax. It runs after the own-tax steps but works out its
    /// own-tax deduction separately from the plain total, so base reductions and deferral applied
    /// to Valor_ICMS do not change Valor_ICMS_ST.
    /// </summary>
    internal class IcmsSt : IcmsImposto {
        internal override void calcularIcms(Movimento_Produto movimentoProduto, ClasseImpostoOperacao classeImpostoOperacaoItem) {
            // Copied before the check, so it is set whatever the rate or code.
            movimentoProduto.IcmsStSomaTotal = classeImpostoOperacaoItem.IcmsStSomaTotal;
            if (classeImpostoOperacaoItem.IcmsPercSt.isGreaterThanZero() && ClasseImpostoOperacao.cstIcmsStCalculaImposto().Contains(classeImpostoOperacaoItem.IcmsCst)) {
                // Margin mode grows the substitution base by the margin percentage; tabled mode
                // takes IcmsBcstMva as the base itself.
                if (classeImpostoOperacaoItem.TipoBcSt.Equals(ClasseImpostoOperacaoEnumerators.ModalidadeBcIcmsSt.Mva.toInt())) {
                    movimentoProduto.Base_ICMS_ST = movimentoProduto.TotalBaseIcmsSt(classeImpostoOperacaoItem.BcIcmsStSomaFrete, classeImpostoOperacaoItem.BcIcmsStSomaIpi, classeImpostoOperacaoItem.BcIcmsStSomaDespesasAcessorias)
                       .calcSomaPercFinal(classeImpostoOperacaoItem.IcmsBcstMva, 2, TipoArredondamento.Metade);

                    // ICMS_BCST_MVA is written only in this branch and in the fallback below; the
                    // tabled and reduction branches leave any earlier value in place.
                    movimentoProduto.ICMS_BCST_MVA = classeImpostoOperacaoItem.IcmsBcstMva;
                } else if (classeImpostoOperacaoItem.TipoBcSt.Equals(ClasseImpostoOperacaoEnumerators.ModalidadeBcIcmsSt.Tabelado.toInt()))
                    movimentoProduto.Base_ICMS_ST = classeImpostoOperacaoItem.IcmsBcstMva;
                else if (classeImpostoOperacaoItem.IcmsPercRedBcSt.isGreaterThanZero())
                    movimentoProduto.Base_ICMS_ST = movimentoProduto.TotalBaseIcmsSt(classeImpostoOperacaoItem.BcIcmsStSomaFrete, classeImpostoOperacaoItem.BcIcmsStSomaIpi, classeImpostoOperacaoItem.BcIcmsStSomaDespesasAcessorias)
                       .applyDescontoPerc(classeImpostoOperacaoItem.IcmsPercRedBcSt, 2, TipoArredondamento.Metade);
                else {
                    // An unrecognised mode without a reduction leaves a zero base, so the
                    // substitution tax comes from the own tax alone and is clamped to zero.
                    movimentoProduto.Base_ICMS_ST = decimal.Zero;
                    movimentoProduto.ICMS_BCST_MVA = decimal.Zero;
                }

                // margem starts as the chosen base and is replaced only in the combined
                // margin-and-reduction case; e.g. a substitution base of 140.00, a total of 100.00
                // and a reduced total of 80.00 give 140 − 100 + 80 = 120.00.
                var margem = movimentoProduto.Base_ICMS_ST;
                // With both a margin and a reduction, the taxed amount is the margin-added part
                // plus the reduced total, never negative.
                if (classeImpostoOperacaoItem.TipoBcSt.Equals(ClasseImpostoOperacaoEnumerators.ModalidadeBcIcmsSt.Mva.toInt()) && classeImpostoOperacaoItem.IcmsBcstMva.isGreaterThanZero() && classeImpostoOperacaoItem.IcmsPercRedBcSt.isGreaterThanZero())
                    margem = (margem - movimentoProduto.TotalBaseIcmsSt(classeImpostoOperacaoItem.BcIcmsStSomaFrete, classeImpostoOperacaoItem.BcIcmsStSomaIpi, classeImpostoOperacaoItem.BcIcmsStSomaDespesasAcessorias) + movimentoProduto.TotalBaseIcmsSt(classeImpostoOperacaoItem.BcIcmsStSomaFrete, classeImpostoOperacaoItem.BcIcmsStSomaIpi, classeImpostoOperacaoItem.BcIcmsStSomaDespesasAcessorias)
                       .applyDescontoPerc(classeImpostoOperacaoItem.IcmsPercRedBcSt, 2, TipoArredondamento.Metade)).toPositiveValue();

                movimentoProduto.modBCST = classeImpostoOperacaoItem.TipoBcSt;
                movimentoProduto.ICMS_Perc_ST = classeImpostoOperacaoItem.IcmsPercSt;
                movimentoProduto.pRedBCST = classeImpostoOperacaoItem.IcmsPercRedBcSt;
                // pRedBC is written again from the class, the same value IcmsNormal sets, so it is
                // filled even when the own-tax step skipped its calculation.
                movimentoProduto.pRedBC = classeImpostoOperacaoItem.IcmsPercRedBc;
                var icmsSt = margem.calcSomaPercValor(movimentoProduto.ICMS_Perc_ST, TipoArredondamento.Metade);
                // The deducted own tax is always the class rate applied to the plain total, never
                // the line's Base_ICMS or Valor_ICMS.
                var icmsProprio = movimentoProduto.TotalBaseIcms(classeImpostoOperacaoItem.BcIcmsSomaFrete, classeImpostoOperacaoItem.BcIcmsSomaIpi, classeImpostoOperacaoItem.BcIcmsSomaDespesasAcessorias)
                       .calcSomaPercValor(classeImpostoOperacaoItem.IcmsPerc, TipoArredondamento.Metade);
                // Substitution tax is the tax on the substitution base minus the own tax on the
                // plain total, floored at zero; e.g. 27.00 − 18.00 = 9.00.
                movimentoProduto.Valor_ICMS_ST = (icmsSt - icmsProprio).toPositiveValue();
            } else {
                // Without a positive substitution rate or a listed code, every substitution figure
                // is reset to zero, and the substitution surcharge then reads that zero base.
                movimentoProduto.Base_ICMS_ST = decimal.Zero;
                movimentoProduto.ICMS_BCST_MVA = decimal.Zero;
                movimentoProduto.Valor_ICMS_ST = decimal.Zero;
                movimentoProduto.ICMS_Perc_ST = decimal.Zero;
            }
        }
    }

    /// <summary>
    /// Fills the previously withheld base and value. The withheld surcharge step reads
    /// Base_ICMS_ST_Ret, so it needs this step to have run first.
    /// </summary>
    internal class IcmsStRetidoAnteriormente : IcmsImposto {
        internal override void calcularIcms(Movimento_Produto movimentoProduto, ClasseImpostoOperacao classeImpostoOperacaoItem) {
            // When the check fails nothing is reset, so any earlier withheld values stay on the
            // line.
            if (classeImpostoOperacaoItem.IcmsPercStRet.isGreaterThanZero() && ClasseImpostoOperacao.cstIcmsStRetidoAnteriormenteCalculaImposto().Contains(classeImpostoOperacaoItem.IcmsCst)) {
                // The previously withheld base is the substitution total rounded to two places;
                // the withheld value is that base times the withheld rate.
                movimentoProduto.Base_ICMS_ST_Ret = movimentoProduto.TotalBaseIcmsSt(classeImpostoOperacaoItem.BcIcmsStSomaFrete, classeImpostoOperacaoItem.BcIcmsStSomaIpi, classeImpostoOperacaoItem.BcIcmsStSomaDespesasAcessorias).getRound(2, TipoArredondamento.Metade);
                movimentoProduto.ICMS_Perc_ST_Ret = classeImpostoOperacaoItem.IcmsPercStRet;
                movimentoProduto.Valor_ICMS_ST_Ret = movimentoProduto.Base_ICMS_ST_Ret.calcSomaPercValor(classeImpostoOperacaoItem.IcmsPercStRet, TipoArredondamento.Metade);
            }
        }
    }
}
