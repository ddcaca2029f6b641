/*
 * Handles item entry on the sales window. A code typed or scanned into txtCodigo is resolved to a
 * product, loaded into the quantity, price and discount fields, and passed with those values to
 * MovimentoBLL.addItemForSaida, which adds it to the movement in selObject. After each add,
 * fillListProdutos rebinds the grid and calcTotalNota refreshes the total, then clearProduto
 * resets the per-item fields (selProduto, selComposicao, dimensions, strComplemento,
 * dcmValorFinal). Key handlers recalculate the discount fields as the user types, and Enter adds
 * the item. The rest of the file removes items, changes the operation, opens the discount dialog,
 * and previews or sends the fiscal documents for the current movement.
 */
using BLL;
using DAL.Repositorys;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Entity;
using Entity.Configs;
using Entity.Enumerators;
using MibeVio.CRM.PessoaUIs;
using MibeVio.CRM.PessoaUIs.ReceituarioPessoaUIs;
using MibeVio.Estoque.ImpostoUIs;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util.Exceptions;
using Util.Extensions;
using MibeVio.Comercial.SaidaUIs;

namespace MibeVio.Comercial
{
    public partial class SaidaUI : ThemedWindow
    {
        //----------  COMBO HANLES -----------
        private void txtCodigo_KeyDown(object sender, KeyEventArgs e)
        {
            // Every failure in this handler, expected or not, goes to the status bar, so a bad
            // scan leaves the window usable.
            try
            {
                if (e.Key == Key.Return)
                {
                    // The trimmed text is used only for this emptiness test. The branches below
                    // work on the untrimmed text.
                    if (txtCodigo.getStringValue().Trim().isNotEmpty())
                    {
                        // codigoText keeps the raw input for the scale-label checks. codigoSemChar
                        // is the value that each branch rewrites before the product lookup.
                        var codigoText = txtCodigo.Text;

                        var codigoSemChar = txtCodigo.Text;

                        // Configuração de ADD ITEM MANUAL
                        if (codigoSemChar.Substring(0, 1).Equals("*") || configTela.QtdeManual)
                        {
                            // A leading "*" switches this entry to manual mode even when
                            // QtdeManual is off, and the star is removed before lookup: "*123"
                            // looks up "123". With QtdeManual on and no star, the whole text is
                            // used.
                            codigoSemChar = codigoSemChar.Substring(0, 1).Equals("*") ? codigoSemChar.Substring(1) : codigoSemChar;
                            this.selProduto = ProdutoBLL.getAllCodigoForMovimento(codigoSemChar);

                            // In manual mode the product is only loaded into the fields, not
                            // added. Focus moves to the quantity box, where Enter calls addItem.
                            this.fillItem();

                            // The code box is left showing the code without the star.
                            txtCodigo.Text = codigoSemChar;
                            txtQtde.Focus();
                        }
                        else if (configTela.BalancaUtiliza && codigoText.Substring(0, 1).Equals("2") && codigoText.Length == 13)
                        {
                            // Scale-label branch, taken only when scales are enabled and the text
                            // is exactly 13 characters starting with "2". The product code is the
                            // next BalancaDigitos characters, and int.Parse drops leading zeros.
                            // Example with BalancaDigitos 5 and "2001230012345": "00123" becomes
                            // "123". A non-digit here makes int.Parse throw, and the catch below
                            // reports it.
                            codigoSemChar = int.Parse(codigoText.Substring(1, configTela.BalancaDigitos)).ToString();

                            // The payload starts right after the product code and leaves out the
                            // final character. In the example, start = 6 and valueLenght = 13 - 6
                            // - 1 = 6, so the payload is "001234".
                            int start = configTela.BalancaDigitos + 1;
                            int valueLenght = (codigoText.Length - start) - 1;

                            selProduto = ProdutoBLL.getAllCodigoForMovimento(codigoSemChar);
                            // An empty Codigo on the returned product means the lookup found
                            // nothing. This is the only branch that rejects that case before
                            // filling the fields.
                            if (string.IsNullOrEmpty(selProduto.Codigo))
                                throw new ExceptionFP("Produto não encontrado");

                            this.fillItem();
                            // The unit price comes from the price table selected in cbxTabela. A
                            // zero price is refused because the value mode divides by it.
                            TabelaPreco tabelaPreco = (TabelaPreco)cbxTabela.SelectedItem;
                            var precoProdTabela = selProduto.getPrecoTabela(tabelaPreco);

                            if (precoProdTabela == 0)
                                throw new ExceptionFP("Produto sem preço unitário");

                            // BalancaEtiquetaTipoRetorno 0 means the label encodes a money value.
                            // Any other setting means it encodes a quantity.
                            if (configTela.BalancaEtiquetaTipoRetorno == 0) //retorna VALOR
                            {
                                // Two implied decimals are made explicit with a comma: "001234"
                                // becomes "0012,34". decimal.Parse then reads it under the current
                                // culture, which gives 12.34 where the decimal separator is a
                                // comma.
                                string strVlFinal = codigoText.Substring(start, valueLenght).Insert(valueLenght - 2, ",");
                                decimal valorFinal = Decimal.Round(decimal.Parse(strVlFinal), 2, MidpointRounding.AwayFromZero);

                                // The quantity is derived from the value: 12.34 at a table price
                                // of 24.68 gives 0.5. The result is not rounded.
                                decimal qtde = valorFinal / precoProdTabela;

                                // The label's total is kept in dcmValorFinal, which clearProduto
                                // resets to zero after the add.
                                dcmValorFinal = valorFinal;
                                txtValor_Final.EditValue = valorFinal;
                                txtQtde.EditValue = qtde;

                                // This check runs after the fields were filled, so a rejected
                                // label leaves its values on screen without adding the item. In
                                // the example, 0.5 would be refused for a product that is not
                                // fractional.
                                if (selProduto.Fracionado == false && qtde.isInteger() == false)
                                    throw new ExceptionFP("Etiqueta com valor decimal para produto inteiro");

                            }
                            else //retorna QTDE
                            {
                                // The comma position follows the product's Qtde_Decimal. With 3
                                // decimals, "001234" becomes "001,234", which parses to 1.234, and
                                // the value is 1.234 times the table price.
                                string strQtde = codigoText.Substring(start, valueLenght).Insert(valueLenght - selProduto.Qtde_Decimal, ",");
                                decimal qtde = Decimal.Round(decimal.Parse(strQtde), selProduto.Qtde_Decimal, MidpointRounding.AwayFromZero);

                                decimal valorFinal = qtde * precoProdTabela;

                                dcmValorFinal = valorFinal;

                                txtValor_Final.EditValue = valorFinal;
                                txtQtde.EditValue = qtde;

                                if (selProduto.Fracionado == false && qtde.isInteger() == false)
                                    throw new ExceptionFP("Etiqueta com quantidade decimal para produto não fracionado");
                            }

                            // Scale labels are added at once, without waiting for Enter on the
                            // quantity field.
                            this.addItem();
                        }
                        else
                        {
                            // A plain code is looked up and added at once, using the quantity and
                            // price that fillItem put into the fields.
                            this.selProduto = ProdutoBLL.getAllCodigoForMovimento(codigoSemChar);

                            this.fillItem();
                            this.addItem();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike most handlers in this file, this one shows unexpected exceptions in the
                // status bar instead of a message box.
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        //-----------------------------------

        private void txtQtde_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the quantity box adds the current item. Errors of type ExceptionFP go to
            // the status bar, and any other error opens a message box.
            try
            {
                if (e.Key == Key.Return)
                {
                    addItem();
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Enter in the unit price, discount percent and discount value boxes behaves exactly like
        /// Enter in the quantity box: each one calls addItem.
        /// </summary>
        private void txtValor_Unit_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Return)
                {
                    addItem();
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtDesc_Perc_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Return)
                {
                    addItem();
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtDesc_Valor_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Return)
                {
                    addItem();
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtQtde_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Only a quantity change asks fillItemCalculate to recompute the discount. The
                // price and discount handlers pass false.
                this.fillItemCalculate(recalcDesconto: true);
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtValor_Unit_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                this.fillItemCalculate(recalcDesconto: false);
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Turns the typed percentage into a discount value and a final value, then runs the shared
        /// recalculation.
        /// </summary>
        private void txtDesc_Perc_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtDesc_Perc.DisplayText))
                {
                    // The quantity is read from the editor's value, while price and percent are
                    // parsed from the displayed text through App.getDecimalTextBox.
                    decimal qtde = txtQtde.getDecimalValue();
                    decimal valor = App.getDecimalTextBox(txtValor_Unit.DisplayText);
                    decimal desconto = App.getDecimalTextBox(txtDesc_Perc.DisplayText);

                    decimal descValor = (desconto / 100) * (qtde * valor);
                    // Formatting with "n" and parsing the result back rounds the value to two
                    // decimals in the current culture.
                    txtDesc_Valor.EditValue = decimal.Parse(descValor.ToString("n"));
                    txtValor_Final.EditValue = decimal.Parse(((qtde * valor) - descValor).ToString("n"));
                }
                // This runs even when the percent box is empty, so the other fields still get
                // recalculated.
                this.fillItemCalculate(recalcDesconto: false);
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtDesc_Valor_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (txtDesc_Valor.getStringValue().isNotEmpty() && txtQtde.getDecimalValue().isGreaterThanZero()
                        && txtValor_Unit.getDecimalValue().isGreaterThanZero())
                {
                    decimal qtde = txtQtde.getDecimalValue();
                    decimal valor = App.getDecimalTextBox(txtValor_Unit.DisplayText);
                    decimal desvalor = App.getDecimalTextBox(txtDesc_Valor.DisplayText);

                    // The final value is the gross amount minus the typed discount, rounded to two
                    // decimals by the "n" format round trip.
                    txtValor_Final.EditValue = decimal.Parse(((qtde * valor) - desvalor).ToString("n"));


                    // The percentage is derived back from the value: a discount of 1 on 2 × 10
                    // gives 5. Unlike the value fields, it is not rounded.
                    decimal desPerc = (desvalor / (qtde * valor)) * 100;
                    txtDesc_Perc.EditValue = desPerc;
                }
                this.fillItemCalculate(recalcDesconto: false);
            }
            catch (Exception ex)
            {
                // All errors in this handler go to the status bar.
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        //----------------------------------------------------------------------------------------
        // CONTROLES

        private void clearProduto()
        {
            // Resets the per-item state after a successful add. fillItem is given an empty Produto
            // so the entry fields are blanked, and the composition, tax and complement buttons are
            // hidden until another product sets them up.
            try
            {
                selProduto = new Produto();
                selComposicao = new ProdutoComposicao();
                dimensaoLargura = 0;
                dimensaoAltura = 0;
                dimensaoProfundidade = 0;
                strComplemento = string.Empty;
                btnComplemento.Visibility = System.Windows.Visibility.Collapsed;
                dcmValorFinal = 0;
                this.fillItem();
                bStatus.Content = string.Empty;

                btnAlteraComposicao.Visibility = System.Windows.Visibility.Collapsed;
                btnAlteraImposto.Visibility = System.Windows.Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void calcTotalNota()
        {
            // calcTotais runs first so that Total_Final, used in the default case, is current.
            selObject.calcTotais();

            string title;
            decimal valorTotal;

            // tipoProduto picks which total is shown. The services and products cases sum
            // Valor_Final over the matching items in ProdutosOnlyEntradaSaida. The default case
            // shows the movement's Total_Final.
            switch (tipoProduto)
            {
                case TipoBuscaProduto.ProdutosServicos: // Serviços
                    valorTotal = selObject.ProdutosOnlyEntradaSaida.Where(i => i.Produto.isServico()).Sum(i => i.Valor_Final);
                    title = "Total de serviços";
                    break;
                case TipoBuscaProduto.ProdutosOnly: // Produtos
                    valorTotal = selObject.ProdutosOnlyEntradaSaida.Where(i => i.Produto.isNotServico()).Sum(i => i.Valor_Final);
                    title = "Total de produtos";
                    break;
                default: // Ambos
                    valorTotal = selObject.Total_Final;
                    title = "Total";
                    break;
            }

            lblTotal_Final.Label = valorTotal.ToString("n");
            lblTotal.Label = title;

            // The operation box is editable only while the movement has no items.
            // biTrocarOperacao_ItemClick reads this enabled state to decide whether an operation
            // change is allowed.
            if (selObject.Produtos.Count == 0)
                this.txtOperacao.IsEnabled = true;
            else
                this.txtOperacao.IsEnabled = false;
        }

        /// <summary>
        /// In the filtered cases the grid is bound to a new filtered list. In the default case it
        /// is bound to the movement's collection itself.
        /// </summary>
        private void fillListProdutos()
        {
            switch (tipoProduto)
            {
                case TipoBuscaProduto.ProdutosServicos: // Serviços
                    gridControl.ItemsSource = selObject.ProdutosOnlyEntradaSaida.Where(i => i.Produto.isServico()).ToList();
                    break;
                case TipoBuscaProduto.ProdutosOnly: // Produtos
                    gridControl.ItemsSource = selObject.ProdutosOnlyEntradaSaida.Where(i => i.Produto.isNotServico()).ToList();
                    break;
                default: // Ambos
                    gridControl.ItemsSource = selObject.ProdutosOnlyEntradaSaida;
                    break;
            }

            gridControl.RefreshData();
            blnAlterado = true;
            // After every refresh the grid jumps to its last row, so the newest item is visible.
            // The total is then recalculated.
            gridControl.View.MoveLastRow();
            calcTotalNota();
        }

        private void atualizaVendedorNosProdsSeNecessario()
        {
            // Runs only when the screen is configured for it. Every item takes the movement's
            // seller, and item commission is recalculated only when the operation has Comissao
            // set.
            if (configTela.TrocarVendedorAlteraMovProd)
                selObject.ProdutosOnlyEntradaSaida.ForEach(i =>
                {
                    i.Vendedor = selObject.Vendedor;
                    if (selObject.Operacao.Comissao)
                        i.calcComissao(i.getPercComissaoByProdutoTipo);
                });
        }

        private void addItem()
        {
            // The status bar is cleared before each attempt, so a message shown afterwards belongs
            // to this add.
            bStatus.Content = string.Empty;

            try
            {
                // This check can open a modal billing dialog, and it aborts the add by throwing
                // while billing data is still pending.
                checkFaturamentoPendente(selObject, selProduto);

                // When freight is fixed, the customer has a freight percent or value, and the
                // carrier freight is positive, the movement freight is set from the carrier before
                // the item is added.
                if (FixarFrete && (Util.Extensions.DecimalExtensions.isGreaterThanZero(selObject.Cli_For.Frete_Perc) || Util.Extensions.DecimalExtensions.isGreaterThanZero(selObject.Cli_For.Frete_Valor)) && Util.Extensions.DecimalExtensions.isGreaterThanZero(selMovimentoTransportadora.Valor_Frete))
                    selObject.Valor_Frete = selMovimentoTransportadora.Valor_Frete;


                // The discount passed is the value field, not the percentage; the KeyUp handlers
                // keep the two in step. A composition with an empty Ide is passed as null.
                MovimentoBLL.addItemForSaida(selObject, selProduto, selObject.Vendedor, txtQtde.getDecimalValue()/* Qtde */, (TabelaPreco)cbxTabela.SelectedItem/* pedido 2252 */ , configTela.ComportNovoItem, txtDesc_Valor.getDecimalValue()/* desconto */, configTela.ProdSemEstoque, selObject.Operacao.isNotVenda(), false, txtValor_Unit.getDecimalValue()/* Preco */, Movimento_Produto.TIPO.Saida, selComposicao.Ide.Equals(Guid.Empty) ? null : selComposicao, strComplemento
                                                , selObject.Operacao.TotalSomaComissao/* Total Soma Comissao */, decimal.Zero, tipoProduto, true, false, true, false, FixarFrete, selMovimentoTransportadora
                                                , acrescimoProduto, dimensaoLargura, dimensaoAltura, dimensaoProfundidade);

                // The item was accepted, so the grid and total are refreshed first, and then the
                // entry fields are cleared for the next code.
                this.fillListProdutos();
                this.clearProduto();
                txtCodigo.Focus();
                blnAlterado = true;
            }
            catch (Exception ex)
            {
                if (selObject.Total_Final.isZero() && selObject.Valor_Frete.isGreaterThanZero())
                    selObject.Valor_Frete = 0;

                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Applies only to service products while the login reports billing as pending.
        /// </summary>
        private void checkFaturamentoPendente(Movimento mov, Produto prod)
        {
            if (prod.Tipo.Equals(Produto.TIPO.Servico.toStringDescription()) && Login.get.FaturamentoPendente)
            {
                // The tax rule is looked up by the product's tax class, the operation code and the
                // customer's state.
                ClasseImpostoOperacao tax = ClasseImpostoOperacaoBLL.get(prod.ClasseImposto.Ide, mov.Operacao.Codigo, mov.Cli_For.UF);

                // Only automatic ISS rate calculation needs the billing data. The dialog is shown
                // modally, and the pending flag is read again after it closes.
                if (tax.CalculoAutomaticoIssPerc)
                {
                    TabelaSimplesNacionalFaturamentoUI fatUI = new TabelaSimplesNacionalFaturamentoUI();
                    fatUI.ShowDialog();

                    if (Login.get.FaturamentoPendente)
                        throw new ExceptionFP("Não é possivel lançar esse produto com dados do faturamento pendente.");
                }
            }
        }

        //------------------------------------------------------------
        //Operacao para a lista de produtos do gridcontrol

        private void validSelectedRowOS()
        {
            // Exactly one selected row is required; zero or several selected rows both throw.
            if (tableView_OS.Grid.GetSelectedRowHandles().Length != 1) throw new Exception("Selecione um registro.");
        }

        private void validSelectedRow()
        {
            if (tableView1.Grid.GetSelectedRowHandles().Length != 1) throw new Exception("Selecione um registro.");
        }

        private void callConsultaInsumos()
        {
            try
            {
                this.validSelectedRow();

                // The first column of the selected row holds the item's Ide as text. Guid.Parse
                // throws on any other text, and First throws when no item matches. Both errors end
                // in the message box below.
                string cellSelected = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();
                Movimento_Produto itemSelecionado = selObject.Produtos.Where(e => e.Ide.Equals(Guid.Parse(cellSelected))).First();

                // The composition window opens only for items that have a composition, and it is
                // shown without blocking this window.
                if (itemSelecionado.Composicao != null && itemSelecionado.Composicao.Ide.isNotEmpty())
                {
                    Venda_RapidaUI_AlteraComposicao overlay = new Venda_RapidaUI_AlteraComposicao(itemSelecionado.Composicao, false, selObject);

                    overlay.Show();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        //--------------------------------------
        //botao do gridcontrol pq essa parte do código faz parte da view e não da UI, por tanto tem que está no código funcionar
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // The grid's OK button adds the item exactly as Enter does.
            addItem();
        }

        //---------------- PRODUTOS --------------
        private void callRemoveProduto()
        {
            try
            {
                // Checks run in this order: movement state and bridge rules, operation bridge
                // rules, the item-removal permission, and only then the dialog.
                this.validExcluirProduto();
                MovimentoBLL.isValidOperacoesBridge(selObject, false);

                BLL.CommonBLL.valPermissao(Tela.Permite_Retirar_Item_Saida, Tipo.Consultar);

                using (Popup_Remove ui = new Popup_Remove())
                {
                    if (ui.ShowDialog().Value)
                    {
                        if (ui.Linha == 0)
                        {
                            foreach (Movimento_Produto item in selObject.ProdutosOnlyEntradaSaida)
                            {
                                MovimentoBLL.old_cancelaItem(selObject, item, Login.get.copyUser);
                            }
                        }
                        else
                        {
                            if (ui.Linha <= selObject.Produtos.Count)
                            {
                                // When no item has the given line, a blank Movimento_Produto is
                                // passed on to old_cancelaItem.
                                Movimento_Produto item = selObject.ProdutosOnlyEntradaSaida.FirstOrDefault(i => i.Linha.Equals(ui.Linha)) ?? new Movimento_Produto();

                                MovimentoBLL.old_cancelaItem(selObject, item, Login.get.copyUser);
                            }
                        }

                        // An empty Produtos list here ends the method with an ExceptionFP, which
                        // btnRemoveProduto_Click shows in the status bar.
                        if (selObject.Produtos.Count == 0)
                            throw new ExceptionFP("Não existem linhas a remover");

                        fillListProdutos();
                        txtCodigo.Focus();
                    }
                }
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged, so the click handler reports it.
                throw;
            }
        }


        private void validExcluirProduto()
        {
            MovimentoBLL.isEfetivado(selObject);
            // Blocks a movement with Status 1 when the workstation is not in bridge mode, it is a
            // bridge server, and Liberar_Movimento is not 2.
            if (selObject.Status == 1 && !Login.get.ModoBridge && (Login.get.BridgeServer && !(selObject.Liberar_Movimento.Equals(2))))
                throw new ExceptionFP("Operação bloqueada para movimentos gerados em modo bridge");
            // In bridge mode, a movement whose Liberar_Movimento is 2 cannot be edited until that
            // release is cancelled on the server.
            if (Login.get.ModoBridge && selObject.Liberar_Movimento.Equals(2))
                throw new ExceptionFP("Necessário cancelar a liberação no servidor para poder editar o movimento");
        }


        /// <summary>
        /// All removal errors, including the rethrown ones, end up in the status bar.
        /// </summary>
        private void btnRemoveProduto_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callRemoveProduto();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        //------------------------------------------
        //Trocar operação
        private void callTrocaOperacao()
        {
            try
            {
                // The search lists only output operations, and a selection with code zero is
                // ignored.
                using (MibeVio.Configuracoes.OperacaoUIs.OperacaoSearchUI ui = new MibeVio.Configuracoes.OperacaoUIs.OperacaoSearchUI(string.Empty, (Operacao.ENTRADA_SAIDA.Saida.toStringDescription()), "", true))
                {
                    if (ui.ShowDialog() == true)
                        if (ui.selectedObject.Codigo.isNotZero())
                        {
                            // The operation is changed on the movement first, and fillOperacao
                            // then refreshes the screen from it.
                            MovimentoBLL.changeOperacao(selObject, ui.selectedObject, true, true);
                            fillOperacao();
                        }
                }

            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        //------------------------------------------
        // biTrocarOperacao
        private void biTrocarOperacao_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // An enabled operation box means the movement has no items, as set in calcTotalNota.
            // In that case the change is refused with a hint.
            if (txtOperacao.IsEnabled)
            {
                bStatus.Content = "Adicione ao menos um item";
            }
            else
            {
                callTrocaOperacao();
            }
        }

        //----------------
        // Desconto
        private void biDesconto_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callDesconto();
        }

        //------------------
        private void callDesconto()
        {
            try
            {
                this.bStatus.Content = string.Empty;

                // The discount dialog works on the current movement. Whether it may change prices
                // follows the ProdAlteraPreco setting, and App.criaWindow hosts it in a window
                // owned by this one.
                Window windowDescontoSaida = App.criaWindow(new Desconto_PDV(selObject, null, configTela.ProdAlteraPreco, null, TipoDescontoAcrescimo.Desconto, Login.get.User) { WindowStyle = WindowStyle.SingleBorderWindow, ShowIcon = false }, this);

                bool adiciona = windowDescontoSaida.ShowDialog().Value;

                // Totals are recalculated and the grid is refreshed only when the dialog is
                // confirmed.
                if (adiciona)
                {
                    selObject.calcTotais();
                    this.fillListProdutos();
                }

            }
            catch (ExceptionFP ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biPreVisualizar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // A sequence label means the movement has been found or saved. Without one, only a
                // hint is shown.
                if (!string.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    // Preview requires an operation that allows NF-e, sets the NF-e model, and
                    // rejects a desefetivado movement before printing.
                    if (selObject.Operacao.Nota == false)
                        throw new ExceptionFP("Operação não permite a emissão de NF-e");

                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFe;
                    validEnviaNFe();

                    NFe_Print uiprint = new NFe_Print(selObject);
                    uiprint.ShowDialog();
                }
                else
                {
                    bStatus.Content = "Encontre ou grave uma sequência antes";
                }

            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        //------------------------------
        // DOCUMENTO FISCAL
        private void biEnviarNFe_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    // After the send dialog closes, selObject is replaced with the dialog's
                    // selObject, and fillDocFiscais refreshes the fiscal documents shown.
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFe;
                    SaidaUI_EnviarNFe nfeUI = new SaidaUI_EnviarNFe(selObject, false, true, false, false, false, false, configTela.EnvioEmailRallenormenteNFe);
                    nfeUI.ShowDialog();
                    selObject = nfeUI.selObject;
                    fillDocFiscais();
                }
                else
                {
                    bStatus.Content = "Encontre ou grave uma sequência antes";
                }

            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biEnviarNFCe_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    // NFC-e first rejects a desefetivado movement, then an operation that does not
                    // allow it, and only then sets the NFC-e model and opens the send dialog.
                    validEnviaNFe();

                    if (selObject.Operacao.CupomFiscal == false)
                        throw new ExceptionFP("Operação não permite a emissão de NFC-e");

                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFCe;
                    SaidaUI_EnviarNFe nfeUI = new SaidaUI_EnviarNFe(selObject, false, true, configTela.PrintChaveAcesso);
                    nfeUI.ShowDialog();
                    selObject = nfeUI.selObject;
                    fillDocFiscais();
                }
                else
                {
                    bStatus.Content = "Encontre ou grave uma sequência antes";
                }

            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biVerificarTotais_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // The totals dialog opens modally on the current movement, and nothing on this
                // window is refreshed afterwards.
                SaidaUI_Totais totalUI = new SaidaUI_Totais(selObject);
                totalUI.ShowDialog();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        //----------------------------------------------

        private void biReceituario_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // The customer is looked up by the numeric code typed in txtCliente, and errors
                // are reported in the status bar.
                ReceituarioPessoaUISearch receituarioPessoaUISearch = new ReceituarioPessoaUISearch(Cli_ForBLL.get(txtCliente.getLongValue()));
                receituarioPessoaUISearch.ShowDialog();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void validEnviaNFe()
        {
            // Shared by the preview and NFC-e paths: a desefetivado movement cannot have a fiscal
            // note sent.
            if (selObject.Desefetivado)
                throw new ExceptionFP("Sequência desefetivada, não é possível enviar Nota Fiscal");
        }
    }
}
