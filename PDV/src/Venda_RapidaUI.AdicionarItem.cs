/*
 * Handles the quick-sale screen's item entry and the actions that leave the sale or issue and
 * cancel its fiscal documents. addItem checks permission and pending billing, then works out
 * grade, quantity (scale read, label value or typed), price and complement. It adds the item
 * through MovimentoBLL inside a block that rolls back anything added on failure, saves unless
 * saving is manual, prints, and resets the screen. The fields prodSel, selObject, mudaQtd,
 * valorEtiqueta and pesoBalanca are shared state: key handlers set them, addItem reads them, and
 * resetaTela clears them after each added item. Exit paths choose between leaving the sale and
 * cancelling receiving or exchange mode, while the NFC-e, CF-e and NFS-e methods set the document
 * model on selObject, open a dialog and refresh the footer icons.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.WindowsUI;
using Entity;
using BLL;
using Entity.Configs;
using Entity.Enumerators;
using Util;
using Util.Exceptions;
using Util.Extensions;
using MibeVio.Estoque.ImpostoUIs;
using MibeVio.Comercial;

namespace PDV
{
    public partial class Venda_RapidaUI : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Each early return leaves the item unadded with focus on the field still needing input,
        /// so pressing Enter there calls addItem again through txtQtd_KeyDown. Any exception ends
        /// in an OK-only error box with focus back on the EAN field.
        /// </summary>
        public void addItem()
        {
            try
            {
                // Runs first, so a user without permission gets the error before any dialog opens
                // or the scale is read.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteLancarProdutosPDV);
                // For service products it can open the billing dialog, and it throws if billing is
                // still pending afterwards.
                checkFaturamentoPendente(selObject, prodSel);
                // A grade product with no grade chosen opens the grade selector instead and stops
                // here.
                if (prodSel.isGrade() && prodSel.SelectedGrade.Codigo.isEmpty())
                {
                    this.callGradeProduto();
                    return;
                }

                // With mudaQtd set, the quantity must be confirmed before anything is added.
                if (this.mudaQtd)
                {
                    this.configQtde();
                    _handler = true;
                    // Weighs rallenorlly only for a fractional scale product when no weight was
                    // typed and no label value was read. Otherwise focus goes to the quantity
                    // field and nothing is added yet.
                    if ((this.prodSel.Exportar_Balanca && this.prodSel.Fracionado) && (this.pesoBalanca.isEmpty() && this.valorEtiqueta.isZero()))
                    {
                        try
                        {
                            // A false result means the weighing dialog was dismissed and focus has
                            // already been moved, so the method just returns.
                            if (!efetuarPesagemRallenor()) return;
                            // Clearing mudaQtd after a successful read lets the flow go on to add
                            // the item in this same call.
                            this.mudaQtd = false;
                        }
                        catch (Exception error)
                        {
                            // If the scale is missing or the fallback dialog fails, the quantity
                            // is set to 0.1 with the product mask and the error goes to the footer
                            // result label.
                            this.configQtde();
                            this.txtQtd.Focus();
                            this.txtQtd.EditValue = 0.1M;
                            this.principal.bResult.Content = error.getExceptionMessage();
                            return;
                        }
                    }
                    else
                    {
                        this.txtQtd.Focus();
                        this.txtQtd.SelectAll();
                        return;
                    }
                }
                else if (this.prodSel.Exportar_Balanca)
                {
                    // Without mudaQtd, a fractional scale product with no typed weight or label
                    // value is weighed only while the quantity is still the default 1 or is zero
                    // or below. For example, a typed 0.350 skips the scale and is used as is.
                    if ((this.prodSel.Fracionado && this.pesoBalanca.isEmpty() && this.valorEtiqueta.isZero()) && ((this.txtQtd.getDecimalValue().Equals(1M) || this.txtQtd.getDecimalValue().isLessThanEqualToZero())))
                    {
                        try
                        {
                            if (!efetuarPesagemRallenor()) return;
                        }
                        catch (Exception error)
                        {
                            // Same fallback as the mudaQtd branch: quantity 0.1, field selected
                            // and error shown in the footer.
                            this.txtQtd.Mask = this.prodSel.getMaskQtde;
                            this.configQtde();
                            this.txtQtd.EditValue = 0.1M;
                            this.txtQtd.focusAndSelectAll();
                            this.principal.bResult.Content = error.getExceptionMessage();
                            return;
                        }
                    }
                    else if (!this.valorEtiqueta.Equals(0M) && Login.get.PDV.BalancaEtiquetaTipoRetorno == 1)
                    {
                        // Return type 1 means the label value is the quantity and is copied into
                        // txtQtd. For a non-fractional product, a label of 2.5 gives 2.5 % 1 = 0.5
                        // and is rejected, while 3 passes.
                        this.configQtde();
                        this.txtQtd.EditValue = this.valorEtiqueta;
                        if (!this.prodSel.Fracionado && ((this.valorEtiqueta % 1)) != 0M)
                        {
                            // The label value is cleared before throwing so a rejected label does
                            // not carry over to the next item.
                            this.valorEtiqueta = 0M;
                            throw new Util.Exceptions.ExceptionFP("Etiqueta com quantidade decimal para produto não fracionado");
                        }
                        this.valorEtiqueta = 0M;
                    }
                    else if (!this.valorEtiqueta.Equals(0M) && Login.get.PDV.BalancaEtiquetaTipoRetorno == 0 && !this.prodSel.Fracionado && ((this.valorEtiqueta / this.prodSel.getPrecoTabela(this.selTabela) % 1) != 0M)) //quando o código da etiqueta tiver o "total" ira trazer o valor total do produto e não vai funcionar em produto não fracionado.
                    {
                        // Return type 0: the label value divided by the table price must be whole
                        // for non-fractional products. For example, 15.00 / 5.00 = 3 passes, but
                        // 12.50 / 5.00 = 2.5 lands here.
                        this.valorEtiqueta = 0M;
                        throw new Util.Exceptions.ExceptionFP("Etiqueta com quantidade decimal para produto não fracionado");
                    }
                }

                // A zero unit price field means no override. For example, field 0 and table price
                // 7.90 gives 7.90, while a typed 8.50 is used as is.
                decimal precoEscolhido = this.txtPrecoUnit.getDecimalValue() == 0M ? this.prodSel.getPrecoTabela(this.selTabela) : this.txtPrecoUnit.getDecimalValue();

                // When the price is shown and editable, no positive price was found and there is
                // no label value, focus goes to the price field and the user must type one.
                if (Login.get.PDV.ProdExibirPreco && Login.get.PDV.ProdAlteraPreco && precoEscolhido <= 0M && this.valorEtiqueta == 0M)
                {
                    this.txtPrecoUnit.Mask = this.prodSel.getMaskValor;
                    this.txtPrecoUnit.DisplayFormatString = this.prodSel.getMaskValor;
                    this.txtPrecoUnit.Focus();
                    this.txtPrecoUnit.SelectAll();
                    return;
                }

                String complemento = String.Empty;
                // A complement product opens a modal text dialog, and its text is passed with the
                // item.
                if (this.prodSel.Complemento)
                {
                    using (MibeVio.Comercial.SaidaUIs.SaidaUI_Complemento form = new MibeVio.Comercial.SaidaUIs.SaidaUI_Complemento(String.Empty))
                    {
                        form.ShowDialog();
                        complemento = form.strComplemento;
                    }
                }

                Movimento_Produto sit_transacao = new Movimento_Produto();
                Entity.ProdutoComposicao produtoComposicao = new ProdutoComposicao();
                // Only fabricated products load a composition. An empty Ide becomes null when
                // passed on.
                if (prodSel.Fabricado) produtoComposicao = ProdutoComposicaoBLL.getByProdutoToLight(prodSel.Codigo);

                // The quantity is read after the product's mask is applied again.
                this.configQtde();
                decimal qtde = this.txtQtd.getDecimalValue();

                // This is the item count before the add. If anything below fails, including
                // printing, rollbackMovProdAdicionado gets this count to undo what this call
                // added, and the exception is rethrown to the outer handler.
                int contPar = this.selObject.Produtos.Count;
                try
                {
                    // A new sale (empty Ide) tied to a table has the table checked as open before
                    // its first item.
                    if (selObject.Ide.isEmpty() && selObject.Movimento_Mesa.Mesa.Ide.isNotEmpty()) BLL.MovimentoBLL.validMesaEmAberto(selObject.Movimento_Mesa.Mesa, selObject);
                    // The price check runs before the add, so a rejected price adds nothing and
                    // needs no rollback.
                    BLL.MovimentoBLL.validReajustePrecoProdutoSomenteParaCima(precoEscolhido, this.prodSel, this.selTabela);
                    // The same helper computes both discount and surcharge; only the customer
                    // percentage passed differs (Desc_Percentual here, AcrescimoPercentual below).
                    decimal desconto = BLL.Movimento_ProdutoBLL.calcDescontoOuAcrescimoAddItem(this.valorEtiqueta, qtde, precoEscolhido, this.selObject.Cli_For.Desc_Percentual, this.prodSel.Venda_Por_Preco);
                    decimal acrescimo = BLL.Movimento_ProdutoBLL.calcDescontoOuAcrescimoAddItem(this.valorEtiqueta, qtde, precoEscolhido, this.selObject.Cli_For.AcrescimoPercentual, this.prodSel.Venda_Por_Preco);
                    // Table sales are charged commission; other sales are charged unless the PDV
                    // setting turns commission off for orders.
                    Boolean cobraComissao = selObject.Movimento_Mesa.Mesa.Ide.isNotEmpty() || !(Login.get.PDV.NaoCobrarComissaoEmPedidos);

                    String tipoParam = Saida_Config.TIPO_LANCA_ITEM.BALCAO_PESAVEL.toStringDescription();
                    Boolean semEst = Login.get.PDV.ProdSemEstoque;
                    Boolean usoAmbiente = false;
                    Boolean forcarInsercaoProd = false;
                    Entity.ProdutoComposicao composicao = produtoComposicao.Ide.isEmpty() ? null : produtoComposicao;
                    // The operation's commission flag counts only when commission is charged at
                    // all.
                    Boolean somaComissaoOp = cobraComissao ? this.selObject.Operacao.TotalSomaComissao : false;
                    Movimento_Produto.TIPO tipoPedidoOrcamento = Movimento_Produto.TIPO.ALMOXARIFADO_SUCATA;

                    // The fixed booleans and nulls are this screen's settings for the add; the
                    // table head count and the three dimensions are passed as they stand.
                    sit_transacao = BLL.MovimentoBLL.addOutgoingItemComAdicionalAutomaticoAndAberturaMesaTransaction(this.selObject, this.prodSel, this.selVendedor, qtde,
                                                                              this.selTabela, tipoParam, desconto, semEst, usoAmbiente, forcarInsercaoProd,
                                                                              precoEscolhido, tipoPedidoOrcamento, composicao,
                                                                              complemento, somaComissaoOp, valorEtiqueta, null,
                                                                              true, false, true, false, false,
                                                                              cobraComissao, acrescimo, qtdePessoasNaMesa,
                                                                              dimensaoAltura, dimensaoLargura, dimensaoProfundidade);
                    selectItemRallenormente(sit_transacao);

                    // Saves rallenorlly unless saving is manual. With freight the whole sale is
                    // saved; otherwise only this item is saved.
                    if (!Login.get.PDV.GravarManual)
                    {
                        if (selObject.Valor_Frete.isGreaterThanZero()) MovimentoBLL.save(selObject, true);
                        else BLL.MovimentoBLL.saveLightTransaction(selObject, sit_transacao, true, default(Movimento.LIBERAR_MOVIMENTO), null, true);
                    }

                    // Printing runs inside the rollback block, so a print error also removes the
                    // item just added.
                    verificaImpressaoRallenor(sit_transacao);
                }
                catch
                {
                    BLL.MovimentoBLL.rollbackMovProdAdicionado(selObject, contPar);
                    throw;
                }

                // The product is cleared before resetaTela, so masks and labels fall back to those
                // of a blank product.
                prodSel = new Entity.Produto();
                resetaTela();
                fillSequencia();
                principal.setIconsFooter(this.selObject);
            }
            catch (Exception error)
            {
                mensagemPdv(error.getExceptionMessage(), "", MessageBoxImage.Hand, true);
                // Returns focus to the barcode field after any error.
                setTxtEan(true, true);
            }
        }

        /// <summary>
        /// Tries balanca.Read up to 21 times (countError 0 through 20), ignoring each failure. The
        /// first success writes the weight into txtQtd and returns true. After the last failure,
        /// the thrown exception lands in the outer catch, which opens PesagemProdutoUI. A missing
        /// scale throws before the try, so that error reaches the caller instead.
        /// </summary>
        private Boolean efetuarPesagemRallenor()
        {
            if (balanca.Equals(null)) throw new Util.Exceptions.ExceptionFP("Balança não configurada");

            configQtde();

            try
            {
                int countError = 0;

                while (countError <= 20)
                {
                    try
                    {
                        // Cleared before every read attempt.
                        balanca.continuaLeitura = false;
                        this.txtQtd.EditValue = balanca.Read();
                        return true;
                    }
                    catch
                    {
                    }

                    countError++;
                }

                throw new Util.Exceptions.ExceptionFP();
            }
            catch
            {
                PesagemProdutoUI form = new PesagemProdutoUI(this);

                // If the dialog is accepted, its weight becomes the quantity. Otherwise focus goes
                // to the quantity field for manual weighing, or the EAN field is cleared, and
                // false tells addItem to stop.
                if (form.ShowDialog().Value)
                {
                    this.txtQtd.EditValue = form.peso;
                    return true;
                }
                else
                {
                    if (form.pesagemManual) this.txtQtd.focusAndSelectAll();
                    else
                    {
                        this.txtEan.EditValue = String.Empty;
                        this.txtEan.Focus();
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// Applies only to service products while the login reports pending billing. It loads the
        /// tax class rule for the product's tax class, the operation and the customer's state. When
        /// ISS is calculated automatically, it opens the Simples Nacional billing dialog, checks
        /// the flag again afterwards, and throws if billing is still pending.
        /// </summary>
        private void checkFaturamentoPendente(Movimento mov, Produto prod)
        {
            if (prod.Tipo.Equals(Produto.TIPO.SERVICO.toStringDescription()) && Login.get.FaturamentoPendente)
            {
                Entity.ClasseImpostoOperacao impostoOp = BLL.ClasseImpostoOperacaoBLL.get(prod.ClasseImposto.Ide, mov.Operacao.Codigo, mov.Cli_For.UF);

                if (impostoOp.CalculoAutomaticoIssPerc)
                {
                    TabelaSimplesNacionalFaturamentoUI form = new TabelaSimplesNacionalFaturamentoUI();
                    form.ShowDialog();

                    if (Login.get.FaturamentoPendente) throw new Util.Exceptions.ExceptionFP("Não é possivel lançar esse produto com dados do faturamento pendente.");
                }
            }
        }

        /// <summary>
        /// Prints the item to the configured print areas as IMPRESSAO1, but only when the setting
        /// says to print on add, the item has no print date yet and the sale is not in exchange
        /// mode.
        /// </summary>
        private void verificaImpressaoRallenor(Movimento_Produto movProd)
        {
            try
            {
                if (Login.get.PDV.ImprimeItemAuto.Equals(TipoImpressaoRallenorItem.IMPRIME_AO_ADICIONAR.toInt()))
                {
                    if (movProd.Impressao_Data.isDefaultDate() && selObject.isNotModoTroca()) //evitar imprimir duas vezes com @@impressa1
                        BLL.MovimentoBLL.imprimeItemNasAreasDeImpressao(this.selObject, movProd, TIPO_IMPRESSAO_ITEM.IMPRESSAO1, Login.get.PDV.AreasImpressao, false);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Called just before leaving the sale. It prints the whole sale to the print areas only
        /// when the sale has an Ide and ImprimeItemAuto equals 3.
        /// </summary>
        private void verificaImpressaoFechamento()
        {
            try
            {
                if (selObject.Ide.isNotEmpty())
                    if (Login.get.PDV.ImprimeItemAuto.Equals(3))
                        BLL.MovimentoBLL.imprimeMovimentoNasAreasDeImpressao(this.selObject, Entity.Login.get.PDV.AreasImpressao, false);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sell-by-price products take a value with the n2 mask and the label "Valor"; other
        /// products use their own quantity mask and the label "Qt".
        /// </summary>
        private void configQtde()
        {
            this.txtQtd.Mask = prodSel.Venda_Por_Preco ? "n2" : prodSel.getMaskQtde;
            configLabelQtde();
        }

        /// <summary>
        /// Reloads the item grid and scrolls to its last row, then clears mudaQtd, the label value
        /// and the scale weight so the next product starts fresh. Quantity goes back to 1 and price
        /// to 0.
        /// </summary>
        public void resetaTela()
        {
            fillListProdutos();
            gridProdutos.View.MoveLastRow();
            mudaQtd = false;
            valorEtiqueta = 0M;
            configLabelQtde();

            if (txtQtd.IsReadOnly) txtQtd.IsReadOnly = false;
            txtQtd.Mask = prodSel.getMaskQtde;
            pesoBalanca = String.Empty;

            principal.bResult.Content = String.Empty;
            setTxtEan(true, true);
            // configQtde sets the mask again here, overriding the one set a few lines above when
            // the product sells by price.
            configQtde();
            txtQtd.EditValue = 1D;
            txtPrecoUnit.EditValue = 0.00M;
            txtPrecoUnit.Mask = "n2";
            txtPrecoUnit.DisplayFormatString = "n0";
        }

        private void configLabelQtde()
        {
            this.liQtd.Label = this.prodSel.Venda_Por_Preco ? "Valor" : "Qt";
        }

        /// <summary>
        /// On Enter with valid text, a fractional scale product stores the typed text in
        /// pesoBalanca, so addItem uses it and skips the scale read. With mudaQtd set and an
        /// editable price, Enter moves to the price field instead of adding.
        /// </summary>
        private void txtQtd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && !string.IsNullOrEmpty(this.txtQtd.DisplayText) && !this.txtQtd.HasValidationError)
            {
                if (prodSel.Exportar_Balanca && prodSel.Fracionado)
                    pesoBalanca = txtQtd.DisplayText;

                if (this.mudaQtd && Entity.Login.get.PDV.ProdExibirPreco && Entity.Login.get.PDV.ProdAlteraPreco) this.txtPrecoUnit.focusAndSelectAll();
                else
                {
                    mudaQtd = false;
                    this.addItem();
                    this.txtEan.focusAndSelectAll();
                }
            }
            else if (e.Key == Key.Escape)
            {
                e.Handled = true;
                // Escape drops the selected product, resets photo, stock, name, price and
                // quantity, and leaves the EAN text selected for retyping.
                this.prodSel = new Entity.Produto();
                this.setaFotoProduto();
                this.fillEstoque();
                this.txtNomeProd.Text = String.Empty;
                this.txtPrecoUnit.EditValue = 0.00M;
                this.txtPrecoUnit.Mask = "n2";
                this.txtPrecoUnit.DisplayFormatString = "n0";
                this.mudaQtd = false;
                configQtde();
                this.txtQtd.EditValue = 1D;
                // Removes every '*' from the EAN text.
                this.txtEan.EditValue = this.txtEan.DisplayText.Replace("*", String.Empty);
                txtEan.focusAndSelectAll();
            }
            else if (e.Key == Key.Tab)
            {
                if(this.mudaQtd && Entity.Login.get.PDV.ProdExibirPreco && Entity.Login.get.PDV.ProdAlteraPreco)
                {
                    // Background priority runs the focus change after the Tab key's own focus
                    // move, so the price field ends up focused.
                    Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => { this.txtPrecoUnit.Focus(); this.txtPrecoUnit.SelectAll(); }));
                }
                else
                {
                    // Any other Tab is swallowed and focus stays put.
                    e.Handled = true; //evitar que o "tab" passe em branco torna o scroll automático dos grids nas laterais eficiente.
                }
            }
        }

        /// <summary>
        /// True when the sale has any product line.
        /// </summary>
        internal Boolean vendaAberta()
        {
            return selObject.Produtos.Count > 0 ? true : false;
        }

        /// <summary>
        /// In receiving mode on a sale not yet finalized, a table still open leaves the screen;
        /// otherwise receiving mode is cancelled. Exchange mode is cancelled next, and in all other
        /// cases the screen is left.
        /// </summary>
        public void callEscape()
        {
            if (this.selObject.ModoRecebimento && selObject.isNotEfetivado())
            {
                if (this.selObject.Movimento_Mesa.StatusMesa.Equals(Movimento_Mesa.STATUS_MESA.EM_ABERTO.toInt())) callSairTela();
                else if (this.selObject.ModoRecebimento) callCancelaModoRecebimento();
            }
            else if (selObject.ModoTroca)
                this.cancelaModoTroca();
            else callSairTela();
        }

        private void cancelaModoTroca()
        {
            // The cancellation is saved at once unless saving is manual, then the item list is
            // reloaded.
            BLL.MovimentoBLL.cancelaModoTroca(selObject, !Login.get.PDV.GravarManual);
            this.fillListProdutos();
        }

        public void callCancelaModoRecebimento()
        {
            try
            {
                // These checks can throw; the error is then shown and nothing is cancelled.
                selObject.isValidModoTroca();
                BLL.MovimentoBLL.isEfetivado(this.selObject, true);

                if (this.selObject.Movimento_Mesa.Mesa.Ide.isNotEmpty())
                {
                    // For a table sale, after confirmation the table check is cancelled and the
                    // form reloads.
                    if (mensagemPdv("Deseja cancelar a conferência de mesa?"))
                    {
                        BLL.MovimentoBLL.cancelaConferenciaMesa(this.selObject, this.selVendedor);
                        selObject.ModoRecebimento = false;
                        fillForm();
                        setTxtEan(true);
                    }
                }
                else
                {
                    // liberarTela being true means the action is blocked. When a password is
                    // required and callLiberarPassword succeeds, the flag becomes false and the
                    // confirmation is asked. With no requirement the flag starts false.
                    Boolean liberarTela = CommonBLL.valPermissaoObrigatoriedadeBool(Tela.NaoPermiteCancelarModoRecebimento);
                    if (liberarTela) liberarTela = !callLiberarPassword(Tela.NaoPermiteCancelarModoRecebimento, validaPermissaoNegativa: true);
                    if (!liberarTela && mensagemPdv("Deseja cancelar o modo recebimento?"))
                    {
                        BLL.MovimentoBLL.removeAllFinanceiro(this.selObject); //reverter todas as formas de pagamento
                        selObject.ModoRecebimento = false;
                        this.fillListProdutos();
                        setTxtEan(true);
                    }
                }
            }
            catch (Exception error)
            {
                mensagemPdv(error.getExceptionMessage(), "", MessageBoxImage.Hand, true);
            }
        }

        /// <summary>
        /// Asks for confirmation only for an unfinalized sale with entry or exit items, unless the
        /// PDV skips it. It then asks for a password if configured and any such items exist. On
        /// success it prints the closing and returns to the main view; otherwise focus goes back to
        /// the EAN field.
        /// </summary>
        public void callSairTela()
        {
            try
            {
                Boolean updateTela = false;

                if (selObject.isNotEfetivado() && selObject.ProdutosOnlyEntradaSaida.Count.isGreaterThanZero())
                {
                    if (!Login.get.PDV.Nao_Solicita_Confirmacao_Fechar)
                    {
                        if(mensagemPdv("Deseja sair da venda?"))
                            updateTela = true;
                    }
                    else updateTela = true;
                }
                else updateTela = true;

                if(updateTela)
                {
                    if (Login.get.PDV.ExigeSenhaFecharTela && selObject.ProdutosOnlyEntradaSaida.Any())
                    {
                        if (callLiberarPassword(Tela.Permite_Fechar_Saida))
                            updateTela = true;
                        else updateTela = false;
                    }
                    else
                        updateTela = true;

                    if (updateTela)
                    {
                        this.verificaImpressaoFechamento();
                        this.retornaPrincipal();
                    }
                    else setTxtEan(true);
                }
                else setTxtEan(true);
            }
            catch (Exception error)
            {
                mensagemPdv(error.getExceptionMessage(), "", MessageBoxImage.Hand, true);
            }
        }

        /// <summary>
        /// With okOnly the box shows only OK and the result is true for OK; otherwise it shows
        /// Yes/No and the result is true only for Yes.
        /// </summary>
        public Boolean mensagemPdv(String title, String msg = "", MessageBoxImage img = MessageBoxImage.None, Boolean okOnly = false)
        {
            MessageBoxResult result = WinUIMessageBox.Show(Window.GetWindow(this), msg, title, okOnly ? MessageBoxButton.OK : MessageBoxButton.YesNo, img, MessageBoxResult.None, MessageBoxOptions.None);
            return okOnly ? result == MessageBoxResult.OK : result == MessageBoxResult.Yes;
        }

        // The form Venda_RapidaUI.MesasComandas.cs calls in its catch blocks: an error shown with OK only.
        public Boolean mensagemPdv(String title, MessageBoxImage IconType, Boolean throwException) => mensagemPdv(title, "", IconType, throwException);

        /// <summary>
        /// Replaces the sale with an empty Movimento and refreshes the footer, then shows the
        /// closed or open cash view depending on whether the cash session has an Ide.
        /// </summary>
        private void retornaPrincipal()
        {
            this.selObject = new Entity.Movimento();
            principal.setIconsFooter(this.selObject);

            if (Login.get.CaixaMov.Ide.isEmpty()) principal.callCaixaFechado();
            else principal.callCaixaAberto();
        }

        /// <summary>
        /// A sale marked Desefetivado cannot issue a fiscal document.
        /// </summary>
        private void validEnviaNFe()
        {
            if (this.selObject.Desefetivado) throw new Util.Exceptions.ExceptionFP("Sequência desefetivada não é possível enviar Nota Fiscal");
        }

        /// <summary>
        /// Requires a saved sale whose operation allows coupons. The NFCe model is set before the
        /// delivery check and the dialog, and the dialog's selObject then replaces the screen's
        /// sale.
        /// </summary>
        public void callNFCe()
        {
            try
            {
                if (this.selObject.Ide.isNotEmpty())
                {
                    this.validEnviaNFe();

                    if (!this.selObject.Operacao.CupomFiscal) throw new Util.Exceptions.ExceptionFP("Operação não permite a emissão de NFC-e");

                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFCe;

                    BLL.MovimentoBLL.verificaDeliveryNaoRecebido(selObject, configTela.VerificarEstoque);
                    SaidaUI_EnviarNFe form = new SaidaUI_EnviarNFe(selObject, true, Login.get.PDV.NaoImprimirNFCeAuto, false, principal.modoContingencia(), Login.get.PDV.TrabalharComMultiNf, false, false, false) { Owner = principal };
                    form.ShowDialog();
                    selObject = form.selObject;
                    principal.setIconsFooter(this.selObject);
                    checkPrintComprovanteCreditoCliente();
                }
                else
                    System.Windows.MessageBox.Show("Encontre ou grave uma sequência antes");
            }
            catch (Exception error)
            {
                mensagemPdv(error.getExceptionMessage(), "", MessageBoxImage.Hand, true);
            }
        }

        /// <summary>
        /// A non-empty sequence label counts as a saved sale. The NFS-e must be authorized and the
        /// user must have permission. After the dialog, a cancelled note is logged, may ask for a
        /// reason, and then goes through callDesefetivar. The footer refreshes either way, and
        /// errors are shown in a plain MessageBox.
        /// </summary>
        public void callCancelaNfse()
        {
            try
            {
                if (lblSequencia.Label.ToString().isNotEmpty())
                {
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFSe;

                    if (!this.selObject.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.AUTORIZADA.toStringDescription())) throw new Util.Exceptions.ExceptionFP("Nota Fiscal deve estar Autorizada para ser cancelada");

                    CommonBLL.valPermissao(Tela.CancelarNFSe);
                    SaidaUI_CancelarNFe form = new SaidaUI_CancelarNFe(this.selObject);
                    form.ShowDialog();

                    if (selObject.Dados_NFe.Cancelado)
                    {
                        LogBLL.save(Tipo.Sistema, String.Format("Cancelou NFS-e saída Filial {0} Ide {1}",this.selObject.Filial.Codigo,this.selObject.Ide), Tela.CancelarNFSe);

                        if (CommonBLL.valPermissaoObrigatoriedadeBool(Tela.MotivoCancelamentoMovimento, Tipo.Sistema, Login.get.copyUser))
                        {
                            using (MibeVio.Configuracoes.SaidasUIs.CancelarMovimentoSearch formMev = new MibeVio.Configuracoes.SaidasUIs.CancelarMovimentoSearch(MotivoCancelamento.TIPO_CANCELAMENTO.Nota_Servico))
                            {
                                formMev.Owner = principal;
                                formMev.ShowDialog();
                                // The reason's Ide and Codigo are set on the sale before
                                // callDesefetivar runs.
                                selObject.MotivoCancelamento__Ide = formMev.selectObeject.Ide;
                                selObject.MotivoCancelamento__Codigo = formMev.selectObeject.Codigo;
                                this.callDesefetivar(null);
                            }
                        }
                        else this.callDesefetivar(null);
                    }
                    principal.setIconsFooter(this.selObject);
                }
                else throw new Util.Exceptions.ExceptionFP("Encontre ou grave uma sequência antes");
            }
            catch (Exception error)
            {
                MessageBox.Show(error.getExceptionMessage());
            }
        }

        /// <summary>
        /// An empty or pending status opens the send dialog and takes back its selObject; an
        /// authorized status opens printing; any other status throws.
        /// </summary>
        public void callPrintNfse()
        {
            try
            {
                if (lblSequencia.Label.ToString().isNotEmpty())
                {
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFSe;
                    this.validEnviaNFe();

                    if(this.selObject.Dados_NFe.NFe_Situacao.isEmpty() || this.selObject.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.PENDENTE.toStringDescription())) 
                    { 
                        SaidaUIEnviarNFSe form = new SaidaUIEnviarNFSe(this.selObject, true);
                        form.ShowDialog();
                        selObject = form.selObject;
                        this.principal.setIconsFooter(this.selObject);

                    }
                    else if (this.selObject.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.AUTORIZADA.toStringDescription()))
                    {
                        NFe_Print form = new NFe_Print(selObject);
                        form.ShowDialog();

                    }
                    else throw new Util.Exceptions.ExceptionFP("Nota Fiscal deve estar Autorizada para impressão");
                }
                else throw new Util.Exceptions.ExceptionFP("Encontre ou grave uma sequência antes");
            }
            catch (Exception error)
            {
                MessageBox.Show(error.getExceptionMessage());
            }
        }

        /// <summary>
        /// Same flow as callNFCe, but it checks the operation's CF-e permission and sets the CFe
        /// model.
        /// </summary>
        public void callCFe()
        {
            try
            {
                if (this.selObject.Ide.isNotEmpty())
                {
                    validEnviaNFe();

                    if (!selObject.Operacao.PermiteEmitirCfe)
                        throw new Util.Exceptions.ExceptionFP("Operação não permite a emissão de CF-e");

                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.CFe;

                    BLL.MovimentoBLL.verificaDeliveryNaoRecebido(selObject, configTela.VerificarEstoque);
                    SaidaUI_EnviarNFe form = new SaidaUI_EnviarNFe(selObject, true, Login.get.PDV.NaoImprimirNFCeAuto, false, principal.modoContingencia(), Login.get.PDV.TrabalharComMultiNf, false, false, false) { Owner = principal };
                    form.ShowDialog();
                    selObject = form.selObject;
                    principal.setIconsFooter(this.selObject);
                    checkPrintComprovanteCreditoCliente();
                }
                else
                    System.Windows.MessageBox.Show("Encontre ou grave uma sequência antes");
            }
            catch (Exception error)
            {
                mensagemPdv(error.getExceptionMessage(), "", MessageBoxImage.Hand, true);
            }
        }

        /// <summary>
        /// userliberou starts as the current user. Without permission, a successful password
        /// release replaces it with userLiberou, and a refused release returns without any message.
        /// </summary>
        public void callCancelaCfe()
        {
            Funcionario userliberou = Login.get.User;

            try
            {
                if (selObject.Ide.isEmpty()) throw new Util.Exceptions.ExceptionFP("Encontre ou grave uma sequência antes");

                selObject.setTipo_NFe_Emissao= Movimento_NFe.MODELO.CFe;

                // The status must equal the literal string "A".
                if (!selObject.Dados_NFe.NFe_Situacao.Equals('A'.ToString())) throw new Util.Exceptions.ExceptionFP("CFe deve estar Autorizado para ser cancelado");

                if (!CommonBLL.valPermissao(Tela.Cancelar_CFe,Tipo.Sistema,userliberou))
                {
                    if (this.callLiberarPassword(Tela.Cancelar_CFe))
                        userliberou = this.userLiberou;
                    else
                        return;
                }

                SaidaUI_CancelarNFe form = new SaidaUI_CancelarNFe(this.selObject) {Owner = principal};
                form.ShowDialog();
                
                if (selObject.Dados_NFe.Cancelado)
                {
                    LogBLL.save(Tipo.Sistema, "Cancelou CF-e saída Filial " + this.selObject.Filial.Codigo.ToString() + " Ide " + this.selObject.Ide.ToString(), Tela.Cancelar_CFe);

                    // The reason dialog uses the Nota_Servico cancellation type, the same as the
                    // NFS-e path, before callDesefetivar.
                    if (CommonBLL.valPermissaoObrigatoriedadeBool(Tela.MotivoCancelamentoMovimento, Tipo.Sistema, Login.get.copyUser))
                    {
                        using (MibeVio.Configuracoes.SaidasUIs.CancelarMovimentoSearch formMev = new MibeVio.Configuracoes.SaidasUIs.CancelarMovimentoSearch(MotivoCancelamento.TIPO_CANCELAMENTO.Nota_Servico)
                        {
                            Owner = principal
                        })
                        {
                            formMev.ShowDialog();
                            selObject.MotivoCancelamento__Ide = formMev.selectObeject.Ide;
                            selObject.MotivoCancelamento__Codigo = formMev.selectObeject.Codigo;
                            callDesefetivar(null);
                        }
                    }
                    else callDesefetivar(null);
                }
                principal.setIconsFooter(this.selObject);
            }
            catch(Exception error)
            {
                mensagemPdv(error.getExceptionMessage(), "", MessageBoxImage.Hand, true);
            }
        }
    }
}
