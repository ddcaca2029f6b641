/*
 * Cancels commissions, spreads movement-level discount, freight, other charges and payment-method
 * interest or discount across the items, and sends items to their print areas. Each spreading
 * method follows the same path: compute each item's share through calcPercByValor and
 * calcValorDesconto, sum the shares, move the rounding leftover onto one or more items, then let
 * Movimento_ProdutoBLL.calcularTotais rebuild each item's totals. The transactional methods change
 * the items in memory first, then save and log between BeginTransaction and Commit, rolling back
 * and rethrowing on any exception. The print methods pick non-cancelled items by print area and
 * stamp Impressao_Data on them after printing.
 */
using Entity;
using Entity.Configs;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;
using System.Reflection.Emit;
using DALCore.Databases;
using Entity.Enumerators;
using Util.Exceptions;
using Util.CustomClasses;
using Enumerators = Entity.Enumerators;

namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>
        /// Clears one item's commission and saves it together with a permission log entry. The
        /// in-memory changes happen before the transaction, so after a rollback the item object
        /// still shows no commission.
        /// </summary>
        public static void cancelarComissaoProdutoTransaction(Movimento mov, Movimento_Produto prod, Funcionario func)
        {
            try
            {
                // The chained assignment sets all three commission values to zero; turning off
                // SomaComissao and Calcula_Comissao keeps the commission from being added back or
                // recalculated.
                prod.ValorComissaoComissionado1 = prod.ValorComissaoComissionado2 = prod.Comissao = 0.00m;
                prod.SomaComissao = false;
                prod.Calcula_Comissao = false;

                // Totals are rebuilt before saving so the stored Valor_Final no longer carries the
                // removed commission.
                new Movimento_ProdutoBLL().calcularTotais(mov, prod);

                DbHelper.get.BeginTransaction();

                saveLight(mov, prod, true);

                // The log text carries the logged-in branch code and the movement sequence, and
                // the entry is tied to the movement's table id.
                LogBLL.save(
                    Tipo.Permitir,
                    Tela.CancelarComissao.logPermitiu("Cancelou comissão: Filial" + Login.get.Filial.Codigo.ToString() + " Sequência " + mov.Sequencia.ToString()),
                    Tela.CancelarComissao,
                    func,
                    mov.Movimento_Mesa.Ide
                );

                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                // The rollback undoes both the item save and the log entry. The bare throw keeps
                // the original exception and stack for the caller.
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Every entry or exit item of the movement loses its commission, in memory only, as
        /// cancelarComissaoProdutoTransaction does for one item.
        /// </summary>
        public static void cancelarComissoes(Movimento mov)
        {
            foreach (Movimento_Produto prod in mov.ProdutosOnlyEntradaSaida)
            {
                prod.ValorComissaoComissionado1 = prod.ValorComissaoComissionado2 = prod.Comissao = 0.00m;
                prod.SomaComissao = false;
                prod.Calcula_Comissao = false;
                // Each item is recalculated right after its own fields change, using the same
                // steps as the single-item version.
                new Movimento_ProdutoBLL().calcularTotais(mov, prod);
            }
        }

        /// <summary>
        /// The whole movement's commission is cancelled; the items are saved and the release is
        /// logged in one transaction.
        /// </summary>
        public static void cancelarComissaoTransaction(Movimento mov, Funcionario func)
        {
            try
            {
                cancelarComissoes(mov);

                DbHelper.get.BeginTransaction();
                // Every item is saved inside the one transaction, so a failing save also undoes
                // the items saved before it and the log entry.
                foreach (Movimento_Produto prod in mov.ProdutosOnlyEntradaSaida)
                    saveLight(mov, prod, true);

                LogBLL.save(
                    Tipo.Permitir,
                    Tela.CancelarComissao.logPermitiu("Cancelou comissão: Filial" + Login.get.Filial.Codigo.ToString() + " Sequência " + mov.Sequencia.ToString()),
                    Tela.CancelarComissao,
                    func,
                    mov.Movimento_Mesa.Ide
                );

                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// A ticket prints a movement that is saved.
        /// </summary>
        public static void validPrintTicket(Movimento mov)
        {
            // A movement that has never been saved has an empty Ide, so printing is refused until
            // it is found or saved.
            if (mov.Ide.isEmpty()) throw new ExceptionFP("Encontre ou grave uma sequência antes");
        }

        /// <summary>
        /// Takes a table's sale out of receiving: its payments are removed and the table goes back
        /// from conference to open.
        /// </summary>
        public static void cancelaConferenciaMesa(Movimento mov, Funcionario func)
        {
            // Payments are removed before the table's conference flag is set to false, so a table
            // back in the open state has no financial entries.
            removeAllFinanceiro(mov);
            Movimento_MesaBLL.setaMesaEmConferenciaTansaction(mov.Movimento_Mesa, func, false);
        }

        #region método refatorado
        /// <summary>
        /// Checks a discount split on a deep clone, so the real movement is never changed. If any
        /// item's final value would drop to zero or below, it throws and names the first such item
        /// by its branch code.
        /// </summary>
        public static void validDiluirDesconto(Movimento movimento, decimal perc, decimal descontoValor)
        {
            Movimento movimentoClone = movimento.deepCloneByExpressionTree();

            diluirDesconto(movimentoClone, perc, descontoValor);

            if (movimentoClone.ProdutosOnlyEntradaSaida.Any(i => i.Valor_Final.isLessThanEqualToZero()))
                throw new ExceptionFP("Valor do item deve ser ao menos R$0,01. Item: "+ movimentoClone.ProdutosOnlyEntradaSaida.FirstOrDefault(i => i.Valor_Final.isLessThanEqualToZero()).getCodigo_PadraoFilial);
        }

        /// <summary>
        /// Adds an item to the movement or merges it into a matching item, depending on
        /// tipoLancamento. It validates the item, then computes its totals, then merges or appends,
        /// then fixes commission and spreads freight. Valor_Final and Valor_Total are backed up
        /// before calcularTotais so they can be restored at the end when manterValorVenda is set.
        /// </summary>
        public static void addItem(Movimento movimento, Movimento_Produto item, string tipoLancamento, bool calcFrete = true, bool manterValorVenda = false, bool forcarVendaDeCouvert = false, bool permiteInsumo = false, bool manterValorCusto = false, bool skipCalcImposto = false)
        { 
            decimal valorFinalBkp = item.Valor_Final;
            decimal valorTotalBkp = item.Valor_Total;

            // The item is linked to the movement's Ide before validation and totals run.
            item.Movimento__Ide = movimento.Ide;

            movimento.isValidAddItem(item, forcarVendaDeCouvert, permiteInsumo);
            
            new Movimento_ProdutoBLL().calcularTotais(movimento, item, true, manterValorCusto, skipCalcImposto);

            // A manufactured product follows its composition's BaixarEstoque flag. Any other
            // product counts as lowering stock.
            var baixarEstoque = item.Produto.Fabricado ? item.Composicao.BaixarEstoque : true;

            if ((tipoLancamento.Equals(Saida_Config.TIPO_LANCA_ITEM.ACUMULAR_ITEM_EXISTENTE.toStringDescription()) || tipoLancamento.Equals(Saida_Config.TIPO_LANCA_ITEM.ACUMULAR_ITEM_EXISTENTE_E_MANTER_PRECO.toStringDescription())) & baixarEstoque)
            { //só deve acumular o mesmo item caso tenha escolhido esta opção E baixar estoque for true (isto pq fabricado -> decompõem e caso não vá baixar estoque na decomposição, não pode acumular)
                Movimento_Produto itemAlteracao;

                // The match key depends on the product. Grid products match on the selected grade
                // code. Items with Pedido_Filial above zero match on product code plus the same
                // Pedido_Filial. All others match on product code alone. Only items with an empty
                // Relacionado__Ide can match.
                if (item.Produto.isGrade())
                    itemAlteracao = movimento.ProdutosOnlyEntradaSaida.FirstOrDefault(i => i.Produto.SelectedGrade.Codigo.Equals(item.Produto.SelectedGrade.Codigo) && i.Relacionado__Ide.isEmpty());
                else if (item.Pedido_Filial > 0)
                    itemAlteracao = movimento.ProdutosOnlyEntradaSaida.FirstOrDefault(i => i.Produto.Codigo.Equals(item.Produto.Codigo) && i.Relacionado__Ide.isEmpty() && i.Pedido_Filial.Equals(item.Pedido_Filial));
                else
                    itemAlteracao = movimento.ProdutosOnlyEntradaSaida.FirstOrDefault(i => i.Produto.Codigo.Equals(item.Produto.Codigo) && i.Relacionado__Ide.isEmpty());

                if (itemAlteracao != null)
                { 
                    // Items linked to the matched item are removed before its quantity changes.
                    movimento.ProdutosOnlyEntradaSaida.RemoveAll(i => i.Relacionado__Ide.Equals(itemAlteracao.Ide));
                    // ACUMULAR_ITEM_EXISTENTE_E_MANTER_PRECO replaces the quantity, while plain
                    // accumulation adds to it. With 2 already entered and 3 new, accumulation
                    // gives 5 and the MANTER_PRECO mode gives 3. EmprestimoTotalPendente follows
                    // the same rule.
                    if (tipoLancamento.Equals(Saida_Config.TIPO_LANCA_ITEM.ACUMULAR_ITEM_EXISTENTE_E_MANTER_PRECO.toStringDescription()))
                    {
                        itemAlteracao.Qtde = item.Qtde;
                        itemAlteracao.EmprestimoTotalPendente = item.Qtde;
                    }
                    else
                    {
                        itemAlteracao.Qtde += item.Qtde;
                        itemAlteracao.EmprestimoTotalPendente += item.Qtde;
                    }
                    // In both modes the matched item takes the new item's unit price, discount and
                    // promotion value before its totals are rebuilt.
                    itemAlteracao.Valor_Unit = item.Valor_Unit;
                    itemAlteracao.Desc_Valor = item.Desc_Valor;
                    itemAlteracao.Valor_Promocao = item.Valor_Promocao;
                    new Movimento_ProdutoBLL().calcularTotais(movimento, itemAlteracao, true, false, skipCalcImposto);
                }
                else
                    movimento.Produtos.Add(item);
            }
            else if (tipoLancamento.Equals(Saida_Config.TIPO_LANCA_ITEM.ADD_ITEM.toStringDescription()) || !baixarEstoque)
                movimento.Produtos.Add(item);
            else
                throw new ExceptionFP("Não foi possível determinar o comportamento do lançamento de itens");


            // Commission correction runs on the incoming item even when its quantity was merged
            // into another item.
            movimento.corrigeComissaoDeItem(item);


            // Freight is spread again over all items. Valor_Outro is left as each item already
            // holds it.
            if (calcFrete)
                calcFreteItens(movimento, skipRecalculaValorOutro: true);

            if (manterValorVenda && !((tipoLancamento.Equals(Saida_Config.TIPO_LANCA_ITEM.ACUMULAR_ITEM_EXISTENTE.toStringDescription()) || tipoLancamento.Equals(Saida_Config.TIPO_LANCA_ITEM.ACUMULAR_ITEM_EXISTENTE_E_MANTER_PRECO.toStringDescription())) & baixarEstoque))
            {//caso opte por acumular itens existentes e o item incluso ser do mesmo produto, este item na verdade irá manter o que está lançado, sendo assim este valor não pode ser mantido na correção do mesmo valor total
                // Example: a backup Valor_Final of 100.00 with a Comissao of 5.00 and SomaComissao
                // on restores 105.00, so the kept sale price still includes the commission.
                item.Valor_Total = valorTotalBkp;
                if (item.SomaComissao)
                    item.Valor_Final = valorFinalBkp + item.Comissao;
                else
                    item.Valor_Final = valorFinalBkp;
            }
        }

        /// <summary>
        /// Spreads the movement's freight, and unless told not to, its Valor_Outro, over the items
        /// whose AlteradoXml is false, weighted by Total_Liquido. It does nothing when there are no
        /// such items or their Total_Liquido sums to zero, which also avoids dividing by zero.
        /// </summary>
        public static void calcFreteItens(Movimento movimento, bool skipCalcImposto = false, bool skipRecalculaValorOutro = false)
        {            
            if (!movimento.ProdutosOnlyEntradaSaida.Where(i => !i.AlteradoXml).Any())
                return;

            decimal totalRateado = 0.00m;
            decimal totalRateadoOutro = 0.00m;
            var totalItens = movimento.ProdutosOnlyEntradaSaida.Where(i=> !i.AlteradoXml).Sum(i => i.Total_Liquido);
            if(totalItens == 0.00m)
                return;

            // When the customer or supplier has a freight percentage or value, the movement's
            // freight is recalculated from it before being split.
            if (movimento.Cli_For.Frete_Perc.isGreaterThanZero() || movimento.Cli_For.Frete_Valor.isGreaterThanZero())
                movimento.Valor_Frete = movimento.calcValorFreteCliente();

            foreach (Movimento_Produto item in movimento.ProdutosOnlyEntradaSaida.Where(i => !i.AlteradoXml))
            {
                decimal percentual = item.Total_Liquido.calcPercByValor(totalItens);

                item.Valor_Frete = movimento.Valor_Frete.calcValorDesconto(percentual);
                totalRateado += item.Valor_Frete;

                // A share of Valor_Outro is assigned only while the running sum is still below the
                // movement's Valor_Outro; after that items get zero. When recalculation is
                // skipped, each item's current Valor_Outro is still summed, so the leftover step
                // below evens it out.
                if (!skipRecalculaValorOutro)
                    item.Valor_Outro = totalRateadoOutro < movimento.Valor_Outro ? movimento.Valor_Outro.calcValorDesconto(percentual) : decimal.Zero;
                totalRateadoOutro += item.Valor_Outro;
            }

            // The rounding leftover goes to the first eligible item. If the shares sum to 9.99
            // against a freight of 10.00, that item gets 0.01 more.
            decimal diferenca = movimento.Valor_Frete - totalRateado;
            if (diferenca != 0.00m)
                movimento.ProdutosOnlyEntradaSaida.Where(i => !i.AlteradoXml).FirstOrDefault().Valor_Frete += diferenca;
 
            decimal diferencaOutro = movimento.Valor_Outro - totalRateadoOutro;
            if (diferencaOutro != 0.00m && movimento.Produtos.Count > 0)
                movimento.ProdutosOnlyEntradaSaida.Where(i => !i.AlteradoXml).FirstOrDefault().Valor_Outro += diferencaOutro;

            // Totals are rebuilt only after every share and the leftover are in place, so each
            // item's totals reflect its final freight and other-charge values.
            foreach (Movimento_Produto item in movimento.ProdutosOnlyEntradaSaida.Where(i => !i.AlteradoXml))
                new Movimento_ProdutoBLL().calcularTotais(movimento, item, true, skipCalcImposto: skipCalcImposto);
        }

        /// <summary>
        /// Spreads the payment method's total interest over all entry and exit items, weighted by
        /// Valor_Final. AlteradoXml items are included here. It returns early when Valor_Final sums
        /// to zero, and any rounding leftover goes to the first item.
        /// </summary>
        public static void calcFormaPagamentoJurosItens(Movimento movimento, bool skipCalcImposto = false, bool skipRecalculaValorOutro = false)
        {
            decimal totalRateado = 0.00m;
            var totalItens = movimento.ProdutosOnlyEntradaSaida.Sum(i => i.Valor_Final);
            if (totalItens.isZero())
                return;
                       
            foreach (Movimento_Produto item in movimento.ProdutosOnlyEntradaSaida)
            {
                item.FormaPagamentoJuros = movimento.FormaPagamentoTotalJuros.calcValorDesconto(item.Valor_Final.calcPercByValor(totalItens));
                totalRateado += item.FormaPagamentoJuros;
            }

            decimal diferenca = movimento.FormaPagamentoTotalJuros - totalRateado;
            if (diferenca != 0.00m)
                movimento.ProdutosOnlyEntradaSaida.FirstOrDefault().FormaPagamentoJuros += diferenca;

            // The recalculation passes skipCalcImposto as true whatever the parameter holds.
            foreach (Movimento_Produto item in movimento.ProdutosOnlyEntradaSaida)
                new Movimento_ProdutoBLL().calcularTotais(movimento, item, true, skipCalcImposto: true);
        }

        /// <summary>
        /// Spreads the payment method's total discount over the items, weighted by Valor_Final. It
        /// fixes any rounding gap and then rejects the result if any item's final price is zero or
        /// less.
        /// </summary>
        public static void calcFormaPagamentoDescontoItens(Movimento movimento)
        {
            decimal totalRateado = 0.00m;
            var totalLiquidoMov = movimento.ProdutosOnlyEntradaSaida.Sum(i => i.Valor_Final);
            if (totalLiquidoMov.isZero())
                return;

            // The parallel sum assigns each item's FormaPagamentoDesconto inside the selector.
            // Each call writes only its own item, and the returned total is the sum of the
            // assigned shares.
            totalRateado = movimento.ProdutosOnlyEntradaSaida.AsParallel().Sum(i => i.FormaPagamentoDesconto = movimento.FormaPagamentoTotalDesconto.calcValorDesconto(i.Valor_Final.calcPercByValor(totalLiquidoMov)));

            decimal diferenca = movimento.FormaPagamentoTotalDesconto - totalRateado;
            // A positive leftover goes entirely to the first item. A negative one is taken back
            // item by item. Example: with a leftover of -0.03, a first item with
            // FormaPagamentoDesconto 0.02 and a getValorDescontoTotal under 0.03 gets 0 and the
            // leftover becomes -0.01. A next item with 0.50 then becomes 0.49, the leftover turns
            // non-negative and the loop stops.
            if (diferenca.isNotZero())
            {
                foreach (var item in movimento.ProdutosOnlyEntradaSaida)
                {
                    if (diferenca.isLessThanZero())
                    {
                        // This test uses getValorDescontoTotal, the item's whole discount, while
                        // the adjustment itself moves only FormaPagamentoDesconto.
                        if (item.getValorDescontoTotal < (diferenca * -1))
                        {
                            diferenca += item.FormaPagamentoDesconto;

                            if (diferenca.isLessThanZero())
                                item.FormaPagamentoDesconto = 0m;
                            else
                                item.FormaPagamentoDesconto = diferenca;
                        }
                        else
                        {
                            var aux = item.FormaPagamentoDesconto;

                            item.FormaPagamentoDesconto += diferenca;
                            diferenca += aux;
                        }

                        if (diferenca.isGreaterThanEqualToZero())
                            break;
                    }
                    else
                    {
                        item.FormaPagamentoDesconto += diferenca;
                        break;
                    }
                }
            }
            
            foreach (Movimento_Produto item in movimento.ProdutosOnlyEntradaSaida)
            {
                new Movimento_ProdutoBLL().calcularTotais(movimento, item, true, skipCalcImposto: true);
                
                // The check runs after each item's recalculation, so when it throws, the items
                // before it have already been recalculated.
                if (item.Valor_Final.isLessThanEqualToZero())
                    throw new ExceptionFP("Preço final do produto deve ser superior a zero");
            }
                
        }

        /// <summary>
        /// Splits a movement discount of perc percent over the items and corrects the split so it
        /// sums to descontoValor.
        /// </summary>
        public static void diluirDesconto(Movimento movimento, decimal perc, decimal descontoValor)
        {
            decimal auxDesconto = 0.00m;

            foreach (Movimento_Produto item in movimento.ProdutosOnlyEntradaSaida)
            {
                // Example: perc 10 on a base of 45.67 gives 4.567, rounded to 4.57. Math.Round
                // uses banker's rounding at exact midpoints.
                decimal descontoRateado = Math.Round(((perc / 100) * item.getValorTotalMenosDescontoPromocao), 2); //forçar desconto diluido será em cima do Val_Total
                // A discount that would take the whole base, as at 100 percent, is cut by 0.01 so
                // the item keeps at least one cent.
                if (descontoRateado.Equals(item.getValorTotalMenosDescontoPromocao))
                    descontoRateado -= 0.01m;

                auxDesconto += descontoRateado;
                // The last argument is the opposite of Liberou_Saida on the movement.
                Movimento_ProdutoBLL.aplicarDesconto(movimento, item, descontoRateado, !movimento.Liberou_Saida);
            }

            // The correction edits Desc_Valor and resets Valor_Final from getTotal_Com_Impostos
            // directly, without calling calcularTotais or aplicarDesconto again. A positive gap
            // goes to the first item; a negative one is taken back as in
            // calcFormaPagamentoDescontoItens, but tested against Desc_Valor.
            decimal diferenca = descontoValor - auxDesconto;
            if (diferenca != decimal.Zero) //resolver diferença de rateio
            {
                foreach (var item in movimento.ProdutosOnlyEntradaSaida)
                {
                    if (diferenca.isLessThanZero())
                    {
                        if (item.Desc_Valor < (diferenca * -1))
                        {
                            diferenca += item.Desc_Valor;
                            if (diferenca.isLessThanZero())
                                item.Desc_Valor = 0;
                            else
                                item.Desc_Valor = diferenca;
                            item.Valor_Final = item.getTotal_Com_Impostos;
                        }
                        else
                        {
                            var aux = item.Desc_Valor;
                            item.Desc_Valor = item.Desc_Valor + diferenca;
                            diferenca = diferenca + aux;
                            item.Valor_Final = item.getTotal_Com_Impostos;
                        }
                        if (diferenca.isGreaterThanEqualToZero())
                            break;
                    }
                    else
                    {
                        item.Desc_Valor += diferenca;
                        item.Valor_Final = item.getTotal_Com_Impostos;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Prints an item as soon as it is entered, but only when the Gourmet setting is LANCAMENTO
        /// and the product is neither a kit nor combined. A product with add-ons is held back while
        /// SelecionaItemAuto is on, which is the case
        /// verificaNecessidadeDeImpressaoAposSelecaoDeItem prints after selection.
        /// </summary>
        public static void verificaImpressaoRallenor(Movimento mov, Movimento_Produto movProd)
        {
            try
            {
                if (Login.get.Gourmet.ImprimeItemAuto.Equals(Enumerators.TipoImpressaoRallenorItem.LANCAMENTO.toInt()))
                {
                    if (
                        !movProd.Produto.UtilizaKit
                        && !movProd.Produto.Combinado
                        && (!AdicionalBLL.hasAnyAdicional(movProd.Produto) || !Login.get.Gourmet.SelecionaItemAuto)
                    )
                        imprimeItemNasAreasDeImpressao(mov, movProd, TIPO_IMPRESSAO_ITEM.LANCAMENTO, Login.get.Gourmet.AreasImpressao);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Prints a movement's non-cancelled items grouped by print area, then marks the newly
        /// printed items as printed.
        /// </summary>
        public static void imprimeMovimentoNasAreasDeImpressao(Movimento movimento, List<AreaImpressaoSaidaConfig> areasImpressao, bool cancelamento = false)
        {
            try
            {
                // Only areas that both hold at least one item and appear in the given
                // configuration are printed; duplicates and empty ids are dropped.
                List<Guid> areasImpressaoDosProdutos = movimento.ProdutosNaoCancelados.Where(i => !i.Produto.Area_Impressao.Ide.Equals(Guid.Empty))
                                                                                       .Select(i => i.Produto.Area_Impressao.Ide)
                                                                                       .ToList();
                areasImpressaoDosProdutos = areasImpressaoDosProdutos.Where(i => !i.Equals(Guid.Empty)).Distinct().ToList();
                List<AreaImpressaoSaidaConfig> areas = areasImpressao.Where(i => areasImpressaoDosProdutos.Contains(i.AreaImpressao__Ide)).ToList();

                foreach (var area in areas)
                {
                    List<Movimento_Produto> produtos = new List<Movimento_Produto>();
                    
                    // Normal printing takes items whose Impressao_Data is still the 1900-01-01
                    // marker. Cancellation printing takes only items already printed, since only
                    // those reached the print area.
                    if(!cancelamento)//caso nao seja cancelamento imprimir apenas produtos com data de impressao vazia
                        produtos = movimento.ProdutosNaoCancelados.Where(i => i.Produto.Area_Impressao__Ide.Equals(area.AreaImpressao__Ide) && i.Impressao_Data.Equals(new DateTime(1900, 1, 1))).ToList();
                    else//caso contrario, a impressao é de cancelamento e nao importa se o item ja foi impresso
                        produtos = movimento.ProdutosNaoCancelados.Where(i => i.Produto.Area_Impressao__Ide.Equals(area.AreaImpressao__Ide) && !i.Impressao_Data.Equals(new DateTime(1900, 1, 1))).ToList();

                    if (produtos.Any())
                    {
                        // ENTRADA items are swapped for the item named by their Relacionado__Ide,
                        // and the swapped-out list is passed to the printer as well.
                        List<Movimento_Produto> trocas = produtos.Where(i => i.Tipo.Equals(Movimento_Produto.TIPO.ENTRADA.toStringDescription())).ToList();
                        trocas.ForEach(i =>
                        {
                            produtos.Remove(i);
                            produtos.Add(movimento.ProdutosNaoCancelados.Find(j => j.Ide.Equals(i.Relacionado__Ide)));
                        });

                        // Duplicates are removed in case a related item was already in the list.
                        produtos = produtos.Distinct().ToList();
                        TicketBLL.printItensPedido(movimento, produtos, area, cancelamento, trocas);
                    }
                }

                // After printing, every non-cancelled item in any configured area whose
                // Impressao_Data is still the default gets the current time and user, saved one
                // item at a time.
                List<Guid> areaIdes = new List<Guid>();
                areasImpressao.ForEach(i => areaIdes.Add(i.AreaImpressao__Ide));
                foreach (var item in movimento.ProdutosNaoCancelados.Where(i => areaIdes.Contains(i.Produto.Area_Impressao__Ide) && i.Impressao_Data.isDefaultDate()).ToList())
                {
                    item.Impressao_Data = DateTime.Now;
                    item.Impressao_Por = Login.get.User.Codigo;
                    Movimento_ProdutoBLL.saveImpressaoFields(item);
                }  
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Prints one item after its add-ons are selected, only when printing on entry and
        /// auto-selection are both on, the item and movement are saved, the item is not cancelled
        /// and has not been printed yet.
        /// </summary>
        public static void verificaNecessidadeDeImpressaoAposSelecaoDeItem(Movimento movimento, Movimento_Produto movProd)
        {
            if (Login.get.Gourmet.ImprimeItemAuto.Equals(Enumerators.TipoImpressaoRallenorItem.LANCAMENTO.toInt()) &&
                movProd.Ide.isNotEmpty() &&
                movimento.Ide.isNotEmpty() &&
                Login.get.Gourmet.SelecionaItemAuto &&
                !movProd.isCancelado() &&
                movProd.Impressao_Data.isDefaultDate())
            {
                imprimeItemNasAreasDeImpressao(movimento, movProd, TIPO_IMPRESSAO_ITEM.LANCAMENTO, Login.get.Gourmet.AreasImpressao, true);
            }
        }

        /// <summary>
        /// Uses the Gourmet print areas if configured, otherwise the PDV ones, otherwise an empty
        /// list that prints nothing.
        /// </summary>
        public static void printMovimentosAreaImpressao(List<Movimento> listMovimento)
        {
            List<AreaImpressaoSaidaConfig> areasImpressao = new List<AreaImpressaoSaidaConfig>();
            if (Login.get.Gourmet != null)
                areasImpressao = Login.get.Gourmet.AreasImpressao;
            else if (Login.get.PDV != null)
                areasImpressao = Login.get.PDV.AreasImpressao;

            foreach (Movimento mov in listMovimento)
                imprimeMovimentoNasAreasDeImpressao(MovimentoBLL.get(mov.Ide), areasImpressao, mov.isCancelado() || mov.isAguardandoCancelamento());
        }

        /// <summary>
        /// For a movement tied to a table, with the SAIDAMESA setting, all unprinted items are
        /// printed when leaving the table.
        /// </summary>
        public static void verificaNecessidadeDeImpressaoAoSairDaMesa(Movimento movimento)
        {
            if ( movimento.Movimento_Mesa.Ide.isNotEmpty() &&
                 Login.get.Gourmet.ImprimeItemAuto.Equals( Enumerators.TipoImpressaoRallenorItem.SAIDAMESA.toInt()))
            {
                imprimeMovimentoNasAreasDeImpressao(movimento, Login.get.Gourmet.AreasImpressao);
            }
        }



        #endregion
    }
}
