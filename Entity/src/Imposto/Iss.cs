/*
 * Applies ISS to service lines only when the product's Tipo matches the SERVICO description, the
 * operation enables ISS, and the tax-class CST is nonzero. It copies the exigibility,
 * suspension-process and deduction settings. It then picks the rate, either automatic or fixed,
 * and computes the value on TotalBaseImposto. When ISS is retained, it also copies the withheld
 * PIS, COFINS, INSS, IR, CSLL, other and CPP rates and computes their values on the same base.
 * Nothing is reset when a condition fails, so values already on the line remain.
 */
using System;
using Entity.Enumerators;
using Util.Extensions;

namespace Entity.Imposto
{
    public class Iss : Imposto
    {
        public override void calcular(Movimento_Produto movimentoProduto, ClasseImpostoOperacao classeImpostoOperacaoItem)
        {
            // This is a text comparison against the enum's description, so the product's stored
            // type must equal that string exactly.
            if (movimentoProduto.Produto.Tipo.Equals(Produto.TIPO.SERVICO.toStringDescription()) && classeImpostoOperacaoItem.Operacao.CalculaISS)
            {
                // The CST is copied even when it is zero; the remaining fields are written only
                // for a nonzero CST.
                movimentoProduto.IssCst = classeImpostoOperacaoItem.IssCst;
                if (movimentoProduto.IssCst.isNotZero())
                {
                    movimentoProduto.IssExigibilidade = classeImpostoOperacaoItem.IssExigibilidade;
                    movimentoProduto.IssProcessoSuspensao = classeImpostoOperacaoItem.IssProcessoSuspensao;
                    movimentoProduto.IssCodigoDeducao = classeImpostoOperacaoItem.IssCodigoDeducao;
                    movimentoProduto.IssDeducao = classeImpostoOperacaoItem.IssDeducao;

                    // When automatic calculation is enabled, AliquotaIssPercAutomatico is used and
                    // IssAliquota is ignored.
                    movimentoProduto.IssPerc = classeImpostoOperacaoItem.CalculoAutomaticoIssPerc ? classeImpostoOperacaoItem.AliquotaIssPercAutomatico : classeImpostoOperacaoItem.IssAliquota;
                    movimentoProduto.IssValor = movimentoProduto.TotalBaseImposto.calcSomaPercValor(movimentoProduto.IssPerc, 2);

                    movimentoProduto.IssRetido = classeImpostoOperacaoItem.IssRetido;
                    // Withheld rates and values are written only for retained ISS; when ISS is not
                    // retained, any earlier withheld figures on the line are kept.
                    if (movimentoProduto.IssRetido)
                    {
                        movimentoProduto.IssPisPerc = classeImpostoOperacaoItem.IssPis;
                        movimentoProduto.IssCofinsPerc = classeImpostoOperacaoItem.IssCofins;
                        movimentoProduto.IssInssPerc = classeImpostoOperacaoItem.IssInss;
                        movimentoProduto.IssIrPerc = classeImpostoOperacaoItem.IssIr;
                        movimentoProduto.IssCsllPerc = classeImpostoOperacaoItem.IssCsll;
                        movimentoProduto.IssOutrasPerc = classeImpostoOperacaoItem.IssOutras;
                        movimentoProduto.IssCppPerc = classeImpostoOperacaoItem.IssCpp;

                        // Each withheld value uses its own class rate on the same TotalBaseImposto
                        // as the ISS value, with the same precision argument of 2.
                        movimentoProduto.IssPisValor = movimentoProduto.TotalBaseImposto.calcSomaPercValor(classeImpostoOperacaoItem.IssPis, 2);
                        movimentoProduto.IssCofinsValor = movimentoProduto.TotalBaseImposto.calcSomaPercValor(classeImpostoOperacaoItem.IssCofins, 2);
                        movimentoProduto.IssInssValor = movimentoProduto.TotalBaseImposto.calcSomaPercValor(classeImpostoOperacaoItem.IssInss, 2);
                        movimentoProduto.IssIrValor = movimentoProduto.TotalBaseImposto.calcSomaPercValor(classeImpostoOperacaoItem.IssIr, 2);
                        movimentoProduto.IssCsllValor = movimentoProduto.TotalBaseImposto.calcSomaPercValor(classeImpostoOperacaoItem.IssCsll, 2);
                        movimentoProduto.IssOutrasValor = movimentoProduto.TotalBaseImposto.calcSomaPercValor(classeImpostoOperacaoItem.IssOutras, 2);
                        movimentoProduto.IssCppValor = movimentoProduto.TotalBaseImposto.calcSomaPercValor(classeImpostoOperacaoItem.IssCpp, 2);
                    }
                }
            }
        }
    }
}
