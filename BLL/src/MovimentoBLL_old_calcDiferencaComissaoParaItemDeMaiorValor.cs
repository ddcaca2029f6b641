/*
 * Reconciles commission split across an order's lines with the commission computed once over the
 * group's total, and pushes any difference onto that group's line with the highest Valor_Total.
 * Lines are grouped by the selected line's commission type: for type 0, lines sharing the seller's
 * ComissaoVenda rate; for type 1, lines sharing the product's Comissao_Perc. The lines must
 * already carry their Comissao values, since both sums read them. After an adjustment, the chosen
 * line's Valor_Final and the order totals are recomputed, and when autosave is set that line alone
 * is saved. The obsolete variant truncates and saves through the given UnitOfWork, while the
 * current one rounds away from zero and saves without it.
 */
using DAL;
using DAL.Repositorys;
using Entity;
using System;
using System.Linq;
using Util;
using Util.Extensions;
using Enumerators = Util.Enumerators;
namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>
        /// Após a aplicação da comissão em cada produto o método verifica se a soma da comissão bate com a comissão por total
        /// de pedido.
        /// </summary>
        /// <param name="selObject"></param>
        /// <param name="selMov_Prod"></param>
        /// <param name="autosave"></param>
        /// <remarks>12/12/2019</remarks>
        /// <cref>
        /// se o valor da soma da comissão por linha dif do valor total de comissão do pedido, pegamos a linha com maior valor e 
        /// aplicamos o calculo nela.
        /// </cref>
        [Obsolete("Migrado para o calcDiferencaComissaoParaItemDeMaiorValor que agora está em sql.")]
        public static void old_calcDiferencaComissaoParaItemDeMaiorValor(Movimento selObject, Movimento_Produto selMov_Prod, Boolean autosave, UnitOfWork unitOfWork)
        {

            // Without the operation's Comissao flag nothing is computed or saved.
            if (selObject.Operacao.Comissao)
            {
                // This placeholder stays in place unless a line is picked, so the final save check
                // finds no line to persist.
                Movimento_Produto recComissao = new Movimento_Produto();

                // Only commission types 0 and 1 are handled; any other type leaves the order
                // unchanged.
                if (selMov_Prod.Produto.Tipo_Comissao.Equals(0))
                {
                    // Lines with zero commission are still counted here, adding nothing to the
                    // sum.
                    var sumComissao = (selObject.ProdutosOnlyEntradaSaida.Where(i => i.Produto.Tipo_Comissao.Equals(0) && i.Vendedor.ComissaoVenda.Equals(selMov_Prod.Vendedor.ComissaoVenda))).Sum(i => (Decimal?)i.Comissao) ?? 0;
                    // The base only includes lines that already carry commission, so
                    // zero-commission lines do not inflate the expected total.
                    decimal sumProdutos = (selObject.ProdutosOnlyEntradaSaida.Where(i => i.Produto.Tipo_Comissao.Equals(0) && i.Vendedor.ComissaoVenda.Equals(selMov_Prod.Vendedor.ComissaoVenda) && i.Comissao > 0).Sum(i => (Decimal?)i.getValorTotalMenosDesconto) ?? 0);
                    // For example, a base of 200.10 at a 10 rate gives 20.01. If two lines of
                    // 100.05 hold 10.00 each, sumComissao is 20.00 and 0.01 is missing.
                    decimal recCalculado = (sumProdutos * (selMov_Prod.Vendedor.ComissaoVenda / 100)).truncaEmDuasCasas();

                    // Exact decimal comparison, so a difference of a single cent still triggers
                    // the adjustment.
                    if (recCalculado != sumComissao)
                    {
                        // The pick ignores the Comissao > 0 filter, so the largest line may be one
                        // without commission. On ties, the first line in list order wins. The
                        // fallback instance avoids a null reference when no line matches.
                        recComissao = selObject.ProdutosOnlyEntradaSaida.Where(i => i.Produto.Tipo_Comissao.Equals(0) && i.Vendedor.ComissaoVenda.Equals(selMov_Prod.Vendedor.ComissaoVenda)).OrderByDescending(i => i.Valor_Total).FirstOrDefault() ?? new Movimento_Produto();

                        // A line with an empty Ide is left untouched, but totals are still
                        // recalculated below.
                        if (recComissao.Ide.Equals(Guid.Empty))
                        {
                        }
                        else
                        {
                            // The difference may be negative, which lowers this line's commission
                            // when the per-line values were too high.
                            recComissao.Comissao += (recCalculado - sumComissao);
                            // Valor_Final is rebuilt from the taxed total so the earlier
                            // commission is not counted twice.
                            recComissao.Valor_Final = recComissao.getTotal_Com_Impostos;

                            // Commission is only folded into the final value for lines flagged
                            // SomaComissao.
                            if (recComissao.SomaComissao)
                                recComissao.Valor_Final += recComissao.Comissao;
                        }

                        // Order totals are refreshed only when an adjustment was attempted.
                        selObject.calcTotais();
                    }
                }
                else if (selMov_Prod.Produto.Tipo_Comissao.Equals(1))
                {
                    var sumComissao = (selObject.ProdutosOnlyEntradaSaida.Where(i => i.Produto.Tipo_Comissao.Equals(1) && i.Produto.Comissao_Perc.Equals(selMov_Prod.Produto.Comissao_Perc))).Sum(i => (Decimal?)i.Comissao) ?? 0;
                    // Same base rule as type 0, but the group is keyed by the product's percentage
                    // instead of the seller's rate.
                    decimal sumProdutos = (selObject.ProdutosOnlyEntradaSaida.Where(i => i.Produto.Tipo_Comissao.Equals(1) && i.Produto.Comissao_Perc.Equals(selMov_Prod.Produto.Comissao_Perc) && i.Comissao > 0).Sum(i => (Decimal?)i.getValorTotalMenosDesconto) ?? 0);
                    // Per-product commission adds each line's fixed Comissao_Valor times its
                    // quantity, rounded to 2 places.
                    decimal recCalculado = (sumProdutos * (selMov_Prod.Produto.Comissao_Perc / 100) + (selObject.ProdutosOnlyEntradaSaida.Where(i => i.Produto.Tipo_Comissao.Equals(1) && i.Produto.Comissao_Perc.Equals(selMov_Prod.Produto.Comissao_Perc) && i.Comissao > 0).Sum(i => (Decimal?)DecimalExtensions.getRound(i.Produto.Comissao_Valor * i.Qtde, 2, Enumerators.TipoArredondamento.Normal)) ?? 0)).truncaEmDuasCasas();

                    if (recCalculado != sumComissao)
                    {
                        // The same largest-line rule applies, still ignoring whether the line
                        // carries commission.
                        recComissao = selObject.ProdutosOnlyEntradaSaida.Where(i => i.Produto.Tipo_Comissao.Equals(1) && i.Produto.Comissao_Perc.Equals(selMov_Prod.Produto.Comissao_Perc)).OrderByDescending(i => i.Valor_Total).FirstOrDefault() ?? new Movimento_Produto();

                        if (recComissao.Ide.Equals(Guid.Empty))
                        {
                        }
                        else
                        {
                            // With the fixed per-unit part included in recCalculado, the whole
                            // residual lands on this one line.
                            recComissao.Comissao += (recCalculado - sumComissao);
                            recComissao.Valor_Final = recComissao.getTotal_Com_Impostos;

                            if (recComissao.SomaComissao)
                                recComissao.Valor_Final += recComissao.Comissao;
                        }

                        selObject.calcTotais();
                    }
                }

                // A non-empty Ide here means the difference path picked and changed a line.
                if (!recComissao.Ide.Equals(Guid.Empty))
                {
                    // The save goes through the caller's UnitOfWork, so committing is left to
                    // whoever owns it.
                    if (autosave) Movimento_ProdutoBLL.old_save(recComissao, unitOfWork);
                }
            }
        }

        /// <summary>
        /// Após a aplicação da comissão em cada produto o método verifica se a soma da comissão bate com a comissão por total
        /// de pedido.
        /// </summary>
        /// <param name="selObject"></param>
        /// <param name="selMov_Prod"></param>
        /// <param name="autosave"></param>
        /// <remarks>12/12/2019</remarks>
        /// <cref>
        /// se o valor da soma da comissão por linha dif do valor total de comissão do pedido, pegamos a linha com maior valor e 
        /// aplicamos o calculo nela.
        /// </cref>
        public static void calcDiferencaComissaoParaItemDeMaiorValor(Movimento selObject
                                                                    , Movimento_Produto selMov_Prod
                                                                    , Boolean autosave)
        {
            // Mirrors the obsolete method but uses the TIPO_COMISSAO constants and different
            // rounding.
            if (selObject.Operacao.Comissao)
            {
                Movimento_Produto recComissao = new Movimento_Produto();

                if (selMov_Prod.Produto.Tipo_Comissao.Equals(0))
                {
                    // Zero-commission lines still enter this sum, contributing nothing.
                    var sumComissao = (selObject.ProdutosOnlyEntradaSaida.Where(i => i.Produto.Tipo_Comissao.Equals(Entity.Produto.TIPO_COMISSAO.Geral.toInt()) && i.Vendedor.ComissaoVenda.Equals(selMov_Prod.Vendedor.ComissaoVenda))).Sum(i => (Decimal?)i.Comissao) ?? 0;
                    // Only lines already carrying commission form the base.
                    decimal sumProdutos = (selObject.ProdutosOnlyEntradaSaida.Where(i => i.Produto.Tipo_Comissao.Equals(Entity.Produto.TIPO_COMISSAO.Geral.toInt()) && i.Vendedor.ComissaoVenda.Equals(selMov_Prod.Vendedor.ComissaoVenda) && i.Comissao > 0).Sum(i => (Decimal?)i.getValorTotalMenosDesconto) ?? 0);

                    // The group commission uses two places with MidpointRounding.AwayFromZero
                    // instead of truncation, so a half-cent result rounds up rather than being
                    // cut. This can change which orders show a difference.
                    decimal recCalculado = sumProdutos.calcValorDesconto(selMov_Prod.Vendedor.ComissaoVenda, 2, MidpointRounding.AwayFromZero);

                    if (recCalculado != sumComissao)
                    {
                        // The largest line by Valor_Total receives the adjustment, even if its own
                        // commission is zero.
                        recComissao = selObject.ProdutosOnlyEntradaSaida.Where(i => i.Produto.Tipo_Comissao.Equals(Entity.Produto.TIPO_COMISSAO.Geral.toInt()) && i.Vendedor.ComissaoVenda.Equals(selMov_Prod.Vendedor.ComissaoVenda)).OrderByDescending(i => i.Valor_Total).FirstOrDefault() ?? new Movimento_Produto();

                        if (recComissao.Ide.Equals(Guid.Empty))
                        {
                        }
                        else
                        {
                            // Adds the signed gap, so the group's per-line commissions end up
                            // summing exactly to recCalculado.
                            recComissao.Comissao += (recCalculado - sumComissao);
                            // Resetting from the taxed total before adding commission keeps
                            // repeated calls from accumulating it.
                            recComissao.Valor_Final = recComissao.getTotal_Com_Impostos;

                            if (recComissao.SomaComissao)
                                recComissao.Valor_Final += recComissao.Comissao;
                        }

                        selObject.calcTotais();
                    }
                }
                else if (selMov_Prod.Produto.Tipo_Comissao.Equals(Entity.Produto.TIPO_COMISSAO.PorProduto.toInt()))
                {
                    // Type PorProduto groups lines that share the selected product's
                    // Comissao_Perc.
                    var sumComissao = (selObject.ProdutosOnlyEntradaSaida.Where(i => i.Produto.Tipo_Comissao.Equals(Entity.Produto.TIPO_COMISSAO.PorProduto.toInt()) && i.Produto.Comissao_Perc.Equals(selMov_Prod.Produto.Comissao_Perc))).Sum(i => (Decimal?)i.Comissao) ?? 0;
                    decimal sumProdutos = (selObject.ProdutosOnlyEntradaSaida.Where(i => i.Produto.Tipo_Comissao.Equals(Entity.Produto.TIPO_COMISSAO.PorProduto.toInt()) && i.Produto.Comissao_Perc.Equals(selMov_Prod.Produto.Comissao_Perc) && i.Comissao > 0).Sum(i => (Decimal?)i.getValorTotalMenosDesconto) ?? 0);

                    // Here each line's fixed value is multiplied by that line's Qtde, rounded
                    // to 2 places and summed. For example, 0.50 × 3 gives 1.50.
                    decimal recCalculado = sumProdutos.calcValorDesconto(selMov_Prod.Produto.Comissao_Perc, 2, MidpointRounding.AwayFromZero) + (selObject.ProdutosOnlyEntradaSaida.Where(i => i.Produto.Tipo_Comissao.Equals(Entity.Produto.TIPO_COMISSAO.PorProduto.toInt()) && i.Produto.Comissao_Perc.Equals(selMov_Prod.Produto.Comissao_Perc) && i.Comissao > 0).Sum(i => (Decimal?)DecimalExtensions.getRound(i.Produto.Comissao_Valor * i.Qtde, 2, Enumerators.TipoArredondamento.Normal)) ?? 0);

                    // Any mismatch, positive or negative, goes to the chosen line.
                    if (recCalculado != sumComissao)
                    {
                        // When no line matches, the placeholder's Ide decides below whether
                        // anything changes.
                        recComissao = selObject.ProdutosOnlyEntradaSaida.Where(i => i.Produto.Tipo_Comissao.Equals(Entity.Produto.TIPO_COMISSAO.PorProduto.toInt()) && i.Produto.Comissao_Perc.Equals(selMov_Prod.Produto.Comissao_Perc)).OrderByDescending(i => i.Valor_Total).FirstOrDefault() ?? new Movimento_Produto();

                        if (recComissao.Ide.Equals(Guid.Empty))
                        {
                        }
                        else
                        {
                            recComissao.Comissao += (recCalculado - sumComissao);
                            recComissao.Valor_Final = recComissao.getTotal_Com_Impostos;

                            if (recComissao.SomaComissao)
                                recComissao.Valor_Final += recComissao.Comissao;
                        }
                        // Totals are recalculated after the line change so the order reflects the
                        // new commission.
                        selObject.calcTotais();
                    }
                }

                // The line is only persisted when one was actually adjusted.
                if (recComissao.Ide.isNotEmpty())
                {
                    // This save takes no UnitOfWork, unlike the obsolete variant.
                    if (autosave) Movimento_ProdutoBLL.save(recComissao);
                }
            }
        }
    
    }
}
