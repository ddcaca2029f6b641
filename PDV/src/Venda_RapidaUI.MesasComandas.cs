/*
 * Runs the quick-sale screen's actions on the loaded movement in selObject and handles its tables
 * (mesas) and comandas. The actions cover reversing (desefetivar) and confirming (efetivar) a
 * sale, cancelling an NFC-e, changing the operation, turning a quote or reservation into a sale,
 * recalculating promotions, and opening, listing, joining, associating and cancelling tables. Most
 * public call methods do the work in a BLL class, repaint the screen through fillForm,
 * fillListProdutos, fillOperacao or principal.setIconsFooter, and pass any exception to
 * mensagemPdv as an error. When the logged user lacks a permission, callLiberarPassword lets
 * another employee authorize, and userLiberou then becomes the acting employee. The table list
 * pages rows on demand through a DevExpress InfiniteSource backed by MesaBLL.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Linq;
using System.Windows.Input;
using BLL;
using DevExpress.Data;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using Entity;
using MibeVio.Configuracoes.OperacaoUIs;
using System.Data;
using MibeVio.Comercial;
using MibeVio.Configuracoes.SaidasUIs;
using Util.Exceptions;
using MibeVio.Configuracoes;
using MibeVio;
using MibeVio.Configuracoes.LiberacaoUIs;
using MibeVio.Configuracoes.ImpressaoUIs.Layout_TicketUIs;
using MibeVio.Configuracoes.ImpressaoUIs;
using Util;
using Util.Extensions;
using DAL;
using MibeVio.Financeiro.RecebiveisUIs;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Utils;
using DevExpress.Data.Filtering;


namespace PDV
{
    public partial class Venda_RapidaUI : UserControl, IDisposable
    {
        #region CONTROLE SALVAR IME

        /// <summary>
        /// Asks for confirmation, checks permission, asks for a cancellation reason when one is
        /// required, and then hands off to callDesefetivar.
        /// </summary>
        public void callDesefetivaWithConfirm()
        {
            // Starts as the logged user and becomes userLiberou only when a password release
            // authorizes the action.
            Funcionario func = Login.get.User;
            try
            {
                // The one-argument mensagemPdv call works as a yes/no prompt. Declining leaves the
                // movement untouched.
                if(this.mensagemPdv("Deseja desefetivar essa venda?"))
                {
                    // With no permission, the password release is the fallback. A false result
                    // returns before any change is made.
                    if (CommonBLL.valPermissao(Tela.Desefetivar_Saida, Tipo.UPDATE, func) == false)
                    {
                        if (this.callLiberarPassword(Tela.Desefetivar_Saida, Tipo.UPDATE) == false)
                            return;
                        else
                            func = this.userLiberou;
                    }

                    // When a cancellation reason is mandatory, the reason chosen in a
                    // MOVIMENTO-type search is copied onto selObject as both Ide and Codigo before
                    // the desefetivar call, so the BLL transaction receives it with the movement.
                    if (CommonBLL.valPermissaoObrigatoriedadeBool(Tela.MotivoCancelamentoMovimento, Tipo.UPDATE, null) == true)
                    {
                        using (CancelarMovimentoSearch fm = new CancelarMovimentoSearch(MotivoCancelamento.TIPO_CANCELAMENTO.MOVIMENTO))
                        {
                            fm.Owner = this.principal;
                            fm.ShowDialog();
                            this.selObject.MotivoCancelamento__Ide = fm.selectObeject.Ide;

                            this.selObject.MotivoCancelamento__Codigo = fm.selectObeject.Codigo;

                            this.callDesefetivar(Login.get.User);
                        }
                    }
                    else
                        this.callDesefetivar(Login.get.User);

                }
            }
            catch (Exception ex)
            {
                this.mensagemPdv(ex.getExceptionMessage(), IconType: MessageBoxImage.Error, throwException: true);
            }
        }

        /// <summary>
        /// Confirms the sale in one BLL transaction as a PAGAMENTO financial movement. Whether
        /// stock is checked follows the screen configuration's VerificarEstoque.
        /// </summary>
        public void callEfetivar()
        {
            try
            {
                MovimentoBLL.efetivarSaidaTransaction(this.selObject, Movimento_Financeiro.TIPO.PAGAMENTO, this.configTela.VerificarEstoque);
                // The footer icons and product list are refreshed before updateAfterSave, which
                // sends an effective movement on to runAfterFinish.
                principal.setIconsFooter(this.selObject, false);
                this.fillListProdutos();
                this.updateAfterSave();
            }
            catch (Exception ex)
            {
                this.mensagemPdv(ex.getExceptionMessage(), IconType: MessageBoxImage.Error, throwException: true);
            }
        }

        /// <summary>
        /// Desefetiva o movimento atual
        /// </summary>
        public void callDesefetivar(Funcionario user = null)
        {
            try
            {
                // A null user falls back to Login.get.copyUser.
                if (user == null)
                    user = Login.get.copyUser;

                // Reverses the sale in a BLL transaction under the Desefetivar_Saida screen, then
                // reports success in principal's result label.
                MovimentoBLL.desefetivarSaidaTransaction(selObject, Tela.Desefetivar_Saida, true);
                principal.setIconsFooter(selObject, false);
                principal.bResult.Content = "Movimento desefetivado com sucesso.";
                fillListProdutos();
                // A reversal ticket prints only when the PDV setting ImprimirDesefetivacao is on.
                // It prints after the screen refresh, using the updated selObject.
                if (Login.get.PDV.ImprimirDesefetivacao)
                    TicketBLL.printTermica_Desefetivacao(selObject);

            }
            catch (Exception ex)
            {
                this.mensagemPdv(ex.getExceptionMessage(), IconType: MessageBoxImage.Error, throwException: true);
            }
        }

        public void callCancelaNFCe()
        {
            Funcionario func = Login.get.User;
            try
            {
                // Only a saved movement can be cancelled. An empty Ide means nothing has been
                // recorded yet.
                if (selObject.Ide.isEmpty())
                    throw new ExceptionFP("Encontre ou grave uma sequência antes");

                // The emission model is set to NFC-e before Dados_NFe is read, and the situation
                // check below reads it afterwards.
                selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFCe;
                // Compares the stored situation text with the AUTORIZADA enum name. Any other
                // situation, such as one already cancelled, throws.
                if (!selObject.Dados_NFe.NFe_Situacao.Equals(Entity.Movimento_NFe.SITUACAO.AUTORIZADA.ToString()))
                    throw new ExceptionFP("Nota Fiscal deve estar Autorizada para ser cancelada");

                if (CommonBLL.valPermissao(Tela.Cancelar_NFCe, Tipo.UPDATE, func) == false)
                {
                    if (this.callLiberarPassword(Tela.Cancelar_NFCe, Tipo.UPDATE) == false)
                        return;
                    else
                        func = this.userLiberou;
                }

                // The cancellation itself happens inside this dialog. The dialog result is not
                // read; success is detected afterwards through selObject.Dados_NFe.Cancelado.
                SaidaUI_CancelarNFe form = new SaidaUI_CancelarNFe(this.selObject)
                { Owner = this.principal };
                form.ShowDialog();

                // Only a confirmed cancellation is logged with filial code and Ide, then followed
                // by the optional NFCE-type reason and the reversal of the sale.
                if(selObject.Dados_NFe.Cancelado)
                {
                    LogBLL.save(Tipo.UPDATE, "Cancelou NFC-e saída Filial " + selObject.Filial.Codigo + " Ide " + selObject.Ide, Tela.Cancelar_NFCe);

                    if (CommonBLL.valPermissaoObrigatoriedadeBool(Entity.Tela.MotivoCancelamentoMovimento, Tipo.UPDATE, func) == true)
                    {
                        using (CancelarMovimentoSearch fm = new CancelarMovimentoSearch(MotivoCancelamento.TIPO_CANCELAMENTO.NFCE))
                        {
                            fm.Owner = this.principal;
                            fm.ShowDialog();
                            this.selObject.MotivoCancelamento__Ide = fm.selectObeject.Ide;

                            this.selObject.MotivoCancelamento__Codigo = fm.selectObeject.Codigo;

                            this.callDesefetivar();
                        }
                    }
                    else
                        this.callDesefetivar();
                }
                // Runs whether or not the dialog cancelled the note, so the footer always matches
                // the current NFe state.
                principal.setIconsFooter(selObject, false);

            }
            catch (Exception ex)
            {
                this.mensagemPdv(ex.getExceptionMessage(), IconType: MessageBoxImage.Error, throwException: true);
            }
        }

        #endregion

        #region CONTROLE TROCA OPERAÇÃO

        public void callTrocaOperacao()
        {
            try
            {
                // The movement's mode is validated before any permission prompt or dialog is
                // shown.
                selObject.isValidModoTroca();

                // Short-circuit: the password prompt appears only when the user lacks
                // Trocar_Operacao, and the method returns only when both fail.
                if (CommonBLL.valPermissao(Tela.Trocar_Operacao, Tipo.UPDATE, Login.get.User) == false && this.callLiberarPassword(Tela.Trocar_Operacao, Tipo.UPDATE) == false)
                    return;

                Operacao userOperacao;
                // Lists only exit (SAIDA) operations. A zero Codigo on the selected operation is
                // treated as no selection.
                using (OperacaoSearchUI form = new OperacaoSearchUI(string.Empty, Entity.Operacao.ENTRADA_SAIDA.SAIDA.toStringDescription()))
                {
                    if (form.ShowDialog().Value && form.selectedObject.Codigo.isNotZero())
                    {
                        userOperacao = form.selectedObject;
                        // The stock flag is the negation of the PDV's ProdSemEstoque, and the last
                        // flag is the negation of GravarManual. After the change, updateAfterSave
                        // repaints the screen to match the new state.
                        MovimentoBLL.changeOperacao(this.selObject, userOperacao, !Login.get.PDV.ProdSemEstoque, false, !Login.get.PDV.GravarManual);
                        this.updateAfterSave();
                    }
                }
                
            }
            catch (Exception ex)
            {
                this.mensagemPdv(ex.getExceptionMessage(), IconType: MessageBoxImage.Error, throwException: true);
            }
        }

        /// <summary>
        /// An effective movement goes to runAfterFinish. Otherwise the operation, footer, product
        /// grid and sequence are refilled in that order.
        /// </summary>
        private void updateAfterSave()
        {
            try
            {
                if (this.selObject.isEfetivado())
                    this.runAfterFinish();
                else
                {
                    this.fillOperacao();
                    this.principal.setIconsFooter(this.selObject, false);
                    this.fillListProdutos();
                    this.fillSequencia();
                }
            }
            catch(Exception ex)
            {
                this.mensagemPdv(ex.getExceptionMessage(), IconType: MessageBoxImage.Error, throwException: true);
            }
        }

        #endregion

        #region VERIFICA 'F2' na QTDE ou VALOR UNIT

        /// <summary>
        /// On the unit-price field, Enter adds the item, Escape discards the product being typed,
        /// and Tab is swallowed.
        /// </summary>
        private void txtPrecoUnit_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter adds only when the quantity box shows text and has no validation error.
            // Otherwise the key falls through to the other branches and does nothing.
            if (e.Key == Key.Return && txtQtd.DisplayText.isNotEmpty() && !txtQtd.HasValidationError)
            {
                // mudaQtd is cleared before addItem, and focus returns to the EAN box ready for
                // the next code.
                this.mudaQtd = false;
                this.addItem();
                txtEan.focusAndSelectAll();
            }
            else if (e.Key == Key.Escape)
            {
                e.Handled = true;
                // Escape resets the pending product to an empty Produto and refreshes its photo
                // and stock. Price goes back to 0 with an n2 edit mask and n0 display, and
                // quantity goes back to 1.
                prodSel = new Produto();
                setaFotoProduto();
                fillEstoque();
                txtNomeProd.Text = string.Empty;
                txtPrecoUnit.EditValue = 0.00m;
                txtPrecoUnit.Mask = "n2";
                txtPrecoUnit.DisplayFormatString = "n0";
                this.mudaQtd = false;
                this.configQtde();
                txtQtd.EditValue = 1.00;
                // Keeps the typed EAN but strips every asterisk, e.g. "3*7891" becomes "37891".
                txtEan.EditValue = txtEan.DisplayText.Replace("*", string.Empty);
                txtEan.focusAndSelectAll();
            }
            else if (e.Key == Key.Tab)
                e.Handled = true;
        }

        #endregion

        #region CONTROLE TRANSFORMAR ORÇAMENTO EM VENDA

        /// <summary>
        /// Está aqui por estar alinhado com as outras operaçoes deste form (unioAll, efetivar, desfetivar etc)
        /// </summary>
        public void callTransformaOrcamentoVenda()
        {
            try
            {
                // Mode validation runs before the operation search. Only exit operations of
                // TIPO._4 are offered.
                selObject.isValidModoTroca();
                using (OperacaoSearchUI form = new OperacaoSearchUI(string.Empty, Operacao.ENTRADA_SAIDA.SAIDA.toStringDescription(), Operacao.TIPO._4.toStringDescription()))
                {
                    bool? dialog = form.ShowDialog();
                    // ShowDialog returns a nullable bool, so a null result, a cancelled dialog and
                    // a zero Codigo all leave the quote unchanged.
                    if (dialog.HasValue && dialog.Value && form.selectedObject.Codigo.isNotZero())
                    {
                        MovimentoBLL.changeOrcamentoToVenda(this.selObject, form.selectedObject);
                        this.fillListProdutos();
                        this.fillOperacao();
                        // The converted sale is saved right after the grid and operation are
                        // refreshed.
                        this.callGravar(false);
                    }
                }
            }
            catch (Exception ex)
            {
                this.mensagemPdv(ex.getExceptionMessage(), IconType: MessageBoxImage.Error, throwException: true);
            }
        }

        #endregion

        #region CONTROLE TRANSFORMA RESERVA

        /// <summary>
        /// Está aqui por estar alinhado com as outras operaçoes deste form (unioAll, efetivar, desfetivar etc)
        /// </summary>
        public void callTransformaReservaVenda()
        {
            try
            {
                // The search uses the movement's own Entrada_Saida and TIPO._4 instead of a fixed
                // SAIDA filter.
                using (OperacaoSearchUI form = new OperacaoSearchUI(string.Empty, this.selObject.Operacao.Entrada_Saida, Operacao.TIPO._4.toStringDescription(), false))
                {
                    form.Owner = principal;
                    if (form.ShowDialog().Value)
                    {
                        DXSplashScreen.Show<MibeVio.SplashScreen_View>(WindowStartupLocation.CenterScreen);
                        // The BLL returns a new Movimento built from the reservation, using the
                        // PDV's return and write-off operations. It replaces selObject before
                        // anything is refilled.
                        Entity.Movimento movNomMesa = MovimentoReservaBLL.changeReservaToVenda(this.selObject, form.selectedObject, Login.get.PDV.OperacaoRetornoReservaPDV, Login.get.PDV.OperacaoBaixaReservaPDV);
                        selObject = movNomMesa;
                        this.fillOperacao();
                        this.fillListProdutos();
                        principal.fillMovimento(selObject);

                    }
                }
            }
            catch (Exception ex)
            {
                // The splash screen is hidden before the error box appears. The finally block
                // hides it again on every path, including success.
                Common.hideSplashScreen();
                this.mensagemPdv(ex.getExceptionMessage(), IconType: MessageBoxImage.Error, throwException: true);
            }
            finally
            {
                Common.hideSplashScreen();
            }
        }

        #endregion

        #region CONTROLE CALCULA PROMOCAO

        /// <summary>
        /// Está aqui por estar alinhado com as outras operaçoes deste form (unioAll, efetivar, desfetivar etc)
        /// </summary>
        public void callCalcPromocao()
        {
            try
            {
                // The effective state is read from the database, not from selObject. An effective
                // movement is skipped silently with no message.
                if (MovimentoBLL.isNotEfetivadoDb(this.selObject.Ide))
                {
                    this.selObject.isValidModoTroca();
                    // calcPromocao changes selObject itself, so only the product grid needs
                    // refilling afterwards.
                    ProdutoPromocaoBLL.calcPromocao(selObject);
                    this.fillListProdutos();
                }
            }
            catch (Exception ex)
            {
                this.mensagemPdv(ex.getExceptionMessage(), IconType: MessageBoxImage.Error, throwException: true);
            }
        }

        #endregion

        #region Busca movimento

        public void callBuscaMovimento()
        {
            try
            {
                this.principal.openBusca_Venda();
            }
            catch (Exception ex)
            {
                this.mensagemPdv(ex.getExceptionMessage(), IconType: MessageBoxImage.Error, throwException: true);
            }
        }

        #endregion

        public void Dispose()
        {
        }

        #region Grid de Exceptions

        /// <summary>
        /// Shows the in-screen message overlay and puts focus on its OK button so the operator can
        /// dismiss it at once.
        /// </summary>
        private void showExceptionGrid(string mensagem)
        {
            gridException.Visibility = Visibility.Visible;
            textoNaoEncontrado.Content = mensagem;
            this.btnGridExceptionOk.Focus();
        }

        /// <summary>
        /// Hiding the overlay re-enables the EAN box and gives it focus again. Hidden keeps the
        /// overlay's layout space reserved.
        /// </summary>
        private void fecharGridExcpetion()
        {
            txtEan.IsEnabled = true;
            gridException.Visibility = System.Windows.Visibility.Hidden;
            txtEan.Focus();
        }

        private void btnGridExceptionOk_MouseUP(object sender, MouseButtonEventArgs e)
        {
            // Only a left-button release closes the overlay.
            if (e.ChangedButton == MouseButton.Left)
                fecharGridExcpetion();
        }

        #endregion

        #region Impressao Fechamento de Mesas/Comandas

        public void fechaMesaNaoEfetivada(Funcionario f)
        {
            try
            {
                // Closes an open table's movement that was never made effective, passing the PDV's
                // print areas. Errors go on to the caller, which in callCancelarMesa shows them.
                Movimento_MesaBLL.fechaMesaNaoEfetivada(this.selObject, f, Login.get.PDV.AreasImpressao);
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region Controle de mesa e comanda
        public void callJuntarMesa()
        {
            // The guard failures below set closeForm so the catch block does not reopen the
            // dialog. Any other error reopens it after the message.
            bool closeForm = false;
            try
            {
                this.selObject.isValidModoTroca();
                // A movement already saved without a table cannot have tables joined into it.
                if (this.selObject.Ide.isNotEmpty() && this.selObject.Movimento_Mesa.Mesa.Ide.isEmpty())
                {
                    closeForm = true;
                    throw new ExceptionFP("Não é possivel adicionar mesa em uma venda já iniciada");
                }
                else if (this.selObject.isNotEditable)
                {
                    closeForm = true;
                    throw new ExceptionFP("Movimento já efetivado.");
                }
                else if (this.selObject.ModoRecebimento)
                {
                    closeForm = true;
                    throw new ExceptionFP("Movimento em modo recebimento.");
                }
                // The dialog receives this control. When confirmed, an empty form.movimento Ide
                // means the chosen table had no items.
                Venda_Rapida_SearchComandaUI form = new Venda_Rapida_SearchComandaUI(this, true) { Owner = this.principal };
                var dialog = form.ShowDialog();
                txtEan.Focus();
                if (dialog.HasValue && dialog.Value)
                {
                    if (form.movimento.Ide.isEmpty())
                        this.principal.setResult("Não existem itens na mesa informada");
                    else
                    {
                        this.fillForm(true, true);
                        txtMesa.EditValue = this.selObject.Movimento_Mesa.Mesa.Numero;
                    }
                }
                else
                    this.fillForm(false, true);
                // A confirmed dialog makes the method call itself again, so tables can be joined
                // one after another until the operator cancels.
                if (form.DialogResult == true)
                    this.callJuntarMesa();
            }
            catch (Exception ex)
            {
                // Any open splash is closed before the message and closed again in finally. Focus
                // always returns to the EAN box.
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                mensagemPdv(ex.getExceptionMessage(), IconType: MessageBoxImage.Error, throwException: true);
                if (!closeForm)
                    this.callJuntarMesa();
            }
            finally
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                txtEan.Focus();
            }
        }

        /// <summary>
        /// Any reservation date other than the default blocks opening the table at the PDV.
        /// </summary>
        public void checkReservaMesa(Mesa mesa)
        {
            if (!mesa.ReservaData.isDefaultDate())
                throw new ExceptionFP("Não é possível abrir mesa reservada no PDV");
        }

        private void habilitaLabelMesa(bool habilita)
        {
            if (habilita)
                lblMesa.Visibility = Visibility.Visible;
            else
                lblMesa.Visibility = Visibility.Collapsed;
        }

        private void habilitaLabelQtdeItens()
        {
            // The item-count label follows the PDV setting ExibirQtdeItens.
            lblQtdeItem.Visibility = Login.get.PDV.ExibirQtdeItens ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Switches to the table view and binds a fresh paged list filtered by criterio. An empty
        /// criterio is passed through to the BLL as is.
        /// </summary>
        public void callListarMesas(string criterio = "")
        {
            try
            {
                this.setModoVisualizacao(VISUALIZACAO.Mesa);
                this.updateListMesas(criterio);
            }
            catch (Exception ex)
            {
                mensagemPdv(ex.getExceptionMessage(), IconType: MessageBoxImage.Error, throwException: true);
            }
            finally
            {
                txtEan.focusAndSelectAll();
            }
        }

        private void tableViewMesas_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // Double-click and Enter (below) both open the selected table.
            this.loadMesaByIde();
        }

        private void tableViewMesas_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                this.loadMesaByIde();
        }

        private void loadMesaByIde()
        {
            try
            {
                // Reads the selected row's getIdeMesa value after validating that a row is
                // selected, then loads the table record.
                var ideMesa = gridMesas.getIdeFromSelectedItemAndValidateRow("getIdeMesa");

                Mesa mesa = MesaBLL.get(ideMesa);
                this.loadMesa(mesa);
            }
            catch (Exception ex)
            {
                mensagemPdv(ex.getExceptionMessage(), IconType: MessageBoxImage.Warning, throwException: true);
            }
        }

        private void loadMesaByCodigo(int codMesa)
        {
            try
            {
                // Same path as loadMesaByIde, but the table is found by its numeric code.
                Mesa mesa = MesaBLL.get(codMesa);
                this.loadMesa(mesa);
            }
            catch (Exception ex)
            {
                mensagemPdv(ex.getExceptionMessage(), IconType: MessageBoxImage.Warning, throwException: true);
            }
        }

        private void loadMesa(Mesa mesa)
        {
            try
            {
                // Fetches the table's latest movement only if it is still open. The empty-Ide
                // checks below treat an empty Ide as a table with no open movement.
                Movimento movMesa = MovimentoBLL.getLastByMesaOnlyIfOpen(mesa, true);

                // If the table's movement is the one already on screen, it is simply reloaded. The
                // non-empty check keeps two empty Ides from counting as a match.
                if (this.selObject.Ide.Equals(movMesa.Ide) && this.selObject.Ide.isNotEmpty())
                {
                    this.selObject = movMesa;
                    principal.setResult("Movimento atualizado");
                    this.setModoVisualizacao(VISUALIZACAO.Produto);
                    // A table whose StatusMesa equals STATUS_MESA._2 opens in receiving mode. The
                    // same rule appears in the other branch.
                    if (this.selObject.Movimento_Mesa.StatusMesa.Equals(Movimento_Mesa.STATUS_MESA._2.toInt()))
                    {
                        this.selObject.ModoRecebimento = true;
                    }
                    this.fillForm(true, true);
                }
                else
                {
                    //Verifica se esta vazio.
                    if (movMesa.Ide.isEmpty() && mesa.isMesa())
                    {
                        movMesa.Movimento_Mesa = Movimento_MesaBLL.returnMesaIfAssociada(mesa);
                        movMesa.Movimento_Mesa.Mesa_Associada = new Movimento_Mesa();
                    }
                    else if (movMesa.Movimento_Mesa.Mesa_Associada__Ide.isNotEmpty())
                    {
                        // When the movement points to an associated table, that record is loaded.
                        // In every other case Mesa_Associada gets a blank instance, so it is never
                        // left unset.
                        movMesa.Movimento_Mesa.Mesa_Associada = Movimento_MesaBLL.get(movMesa.Movimento_Mesa.Mesa_Associada__Ide);
                    }
                    else
                        movMesa.Movimento_Mesa.Mesa_Associada = new Movimento_Mesa();

                    // A table with associated comandas opens in the comandas view instead of the
                    // product view.
                    if (movMesa.Movimento_Mesa.HasComandasAssociadas)
                    {
                        this.clearForm(false, true);
                        this.selObject = movMesa;
                        this.setModoVisualizacao(VISUALIZACAO.ComandasAssociadas);
                        this.fillForm(true, true);
                    }
                    else
                    {
                        // Runs before clearForm and before selObject is replaced, so it works with
                        // the movement that was loaded until now.
                        this.verificaImpressaoFechamento();
                        this.clearForm(false, true);
                        if (movMesa.Ide.isNotEmpty())
                            this.selObject = movMesa;
                        else
                        {
                            // A new sale is started only for a table without a reservation date.
                            // Then the table is attached to whichever movement is now current.
                            this.checkReservaMesa(mesa);
                            this.configNewVenda();
                        }
                        //Setando mesa no movimento
                        this.selObject.Movimento_Mesa.Mesa = mesa;
                        this.setModoVisualizacao(VISUALIZACAO.Produto);
                        if (this.selObject.Movimento_Mesa.StatusMesa.Equals(Movimento_Mesa.STATUS_MESA._2.toInt()))
                        {
                            this.selObject.ModoRecebimento = true;
                        }
                        this.fillForm(true, true);
                    }
                }
            }
            catch (Exception ex)
            {
                mensagemPdv(ex.getExceptionMessage(), IconType: MessageBoxImage.Warning, throwException: true);
            }
        }


        public void updateListMesas(string criterio)
        {
            try
            {
                // Each call builds a new InfiniteSource for MesaWrapper rows that is disposed when
                // the control unloads. The criterio captured in the closure is used for every page
                // fetched.
                InfiniteSource source = new InfiniteSource { ElementType = typeof(MesaWrapper) };

                this.Unloaded += (o, e) =>
                {
                    source.Dispose();
                };
                source.FetchRows += (o, e) =>
                {
                    var result = FetchRowsMesa(e, criterio);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };

                gridMesas.ItemsSource = source;
            }
            catch (Exception ex)
            {
                this.mensagemPdv(ex.getExceptionMessage(), IconType: MessageBoxImage.Error, throwException: true);
            }
        }

        private FetchRowsResult FetchRowsMesa(FetchRowsEventArgs e, string criterio)
        {
            Guid codSetor = Login.get.PDV.SetorPadrao;
            // Lists tables and comandas for the PDV's default sector, skipping e.Skip rows and
            // taking the user's Linhas rows per page.
            var rows = MesaBLL.listMesasComandas(codSetor, criterio, skip: e.Skip, take: Login.get.User.Linhas, tipoFiltro: Entity.Mesa.FILTRO_TIPO_MESA.MESA_COMANDA, tipoListaComanda: Login.get.PDV.VisualizarComandas);
            // A full page means more rows may follow. With Linhas = 50, a page of 50 asks for
            // another fetch and a page of 37 ends the list.
            return new FetchRowsResult(rows.ToArray(), rows.Count() == Login.get.User.Linhas, null);
        }


        public void callColocaMesaEmConferencia()
        {
            try
            {
                // Short-circuit: the password prompt appears only without Fechar_Mesa permission.
                // Without either, nothing happens.
                if (CommonBLL.valPermissao(Tela.Fechar_Mesa, Tipo.UPDATE, Login.get.User) || this.callLiberarPassword(Tela.Fechar_Mesa, Tipo.UPDATE))
                {
                    // The table is put into review (conferência) with the selected seller before
                    // any ticket is printed.
                    MovimentoBLL.setaMesaEmConferencia(this.selObject, this.selVendedor);

                    if (Login.get.PDV.ImprimeConferenciaAuto)
                    {
                        //Carrega todos os ides
                        List<Guid> listaIdeMovimentos = new List<Guid>();
                        // A table with associated comandas prints one ticket per comanda movement.
                        // Otherwise only the current movement prints.
                        if (this.selObject.Movimento_Mesa.HasComandasAssociadas)
                            listaIdeMovimentos.AddRange(selObject.Movimento_Mesa.ListaComandasAssocidas.Select(i => i.Ide));
                        else
                            listaIdeMovimentos.Add(this.selObject.Ide);

                        foreach (Guid ide in listaIdeMovimentos)
                        {
                            // Each movement is reloaded so its operation's printer and ticket
                            // settings are read.
                            Movimento movCarregado = MovimentoBLL.get(ide);

                            string nomeImp = string.Empty;
                            if (movCarregado.Operacao.Solicitar_Impressora)
                            {
                                using (ImpressoraUI_Search form = new ImpressoraUI_Search { Owner = this.principal })
                                {
                                    // Cancelling a required printer or layout prompt throws and
                                    // stops the loop. With three comandas, cancelling on the
                                    // second leaves only the first printed.
                                    if (form.ShowDialog().Value)
                                        nomeImp = form.selObj;
                                    else
                                        throw new ExceptionFP("Selecione uma impressora");
                                }
                            }

                            if (movCarregado.Operacao.Solicitar_Ticket)
                            {
                                using (LayoutImpressaoUISearch form = new LayoutImpressaoUISearch(LayoutImpressao.TIPO_IMPRESSAO_TICKET.PADRAO) { Owner = this.principal })
                                {
                                    if (form.ShowDialog().Value)
                                        movCarregado.Operacao.Layout_Ticket = form.selObj;
                                    else
                                        throw new ExceptionFP("Selecione um layout de ticket!");
                                }

                            }

                            TicketBLL.printTermica_Ticket(movCarregado, nomeImp, LayoutImpressao.TIPO_IMPRESSAO_TICKET.PADRAO);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.mensagemPdv(ex.getExceptionMessage(), IconType: MessageBoxImage.Error, throwException: true);
            }
        }

        #region Comandas
        /// <summary>
        /// Exibe as comandas associadas
        /// </summary>
        private void fillComandasAssociadas()
        {
            try
            {
                // The grid is bound to the movement's list, and RefreshData repaints it when the
                // same list instance is bound again.
                gridComandasAssociadas.ItemsSource = selObject.Movimento_Mesa.ListaComandasAssocidas;
                gridComandasAssociadas.RefreshData();
            }
            catch (Exception ex)
            {
                mensagemPdv(ex.getExceptionMessage(), IconType: MessageBoxImage.Error, throwException: true);
            }
        }

        /// <summary>
        /// Associa mesa a comanda
        /// </summary>
        public void callAssociarComanda()
        {
            try
            {

                // Works as a toggle: with no associated table Ide it searches and associates,
                // otherwise it offers to remove the association.
                if (selObject.Movimento_Mesa.Mesa_Associada__Ide.isEmpty())
                {
                    //Exibe search de mesas
                    Venda_Rapida_SearchComandaUI form = new Venda_Rapida_SearchComandaUI(this, false) { Owner = this.principal };
                    form.ShowDialog();
                    Mesa mesa = form.mesa;

                    // An empty Ide on form.mesa means no table was chosen, and then no question is
                    // asked.
                    if (mesa.Ide.isNotEmpty() && mensagemPdv(string.Format("Deseja realmente associar a comanda atual à mesa {0}?", mesa.Numero)))
                    {
                        selObject.Movimento_Mesa.Mesa_Associada = Movimento_MesaBLL.associarMesa(selObject.Movimento_Mesa, mesa);
                        // Copying the new Ide makes the next call take the remove branch.
                        selObject.Movimento_Mesa.Mesa_Associada__Ide = selObject.Movimento_Mesa.Mesa_Associada.Ide;


                    }
                }
                else
                {
                    if (mensagemPdv(string.Format("Deseja realmente desassociar a comanda atual da mesa {0}?", selObject.Movimento_Mesa.Mesa_Associada.Mesa.Numero)))
                        selObject.Movimento_Mesa = Movimento_MesaBLL.removeAssociacaoComMesa(selObject.Movimento_Mesa);
                }
            }
            catch (Exception ex)
            {
                mensagemPdv(ex.getExceptionMessage(), IconType: MessageBoxImage.Error, throwException: true);
            }
        }
        #endregion

        #region Ações

        public void callCancelarMesa()
        {
            Entity.Funcionario func = Login.get.User;

            try
            {
                // The table is validated before the confirmation prompt and the permission check.
                Movimento_MesaBLL.isValid(selObject.Movimento_Mesa, true);
                if (!this.mensagemPdv("Deseja desefetivar essa mesa?"))
                    return;

                if (CommonBLL.valPermissao(Tela.Fecha_Mesa_Nao_Efetivada_Gourmet, Tipo.UPDATE, func) == false)
                {
                    if (this.callLiberarPassword(Tela.Fecha_Mesa_Nao_Efetivada_Gourmet, Tipo.UPDATE) == false)
                        return;
                    else
                        func = this.userLiberou;
                }

                // The table must pass the gourmet-operation check. Only a movement that is not yet
                // effective is closed, with the authorizing employee passed on.
                MesaBLL.validMesaForOperacoesGourmet(this.selObject.Movimento_Mesa.Mesa);
                if (!this.selObject.isEfetivado())
                    this.fechaMesaNaoEfetivada(func);
                // The screen is cleared even when the movement was effective and nothing was
                // closed.
                this.callLimpar();
                principal.bResult.Content = "Mesa cancelada com sucesso.";
            }
            catch (Exception ex)
            {
                this.mensagemPdv(ex.getExceptionMessage(), IconType: MessageBoxImage.Error, throwException: true);
            }
        }

        public void callImprimirCarne()
        {
            try
            {
                // Printing is done by the CarnePrint constructor, and the object is not kept.
                new CarnePrint(this.selObject);
            }
            catch (Exception ex)
            {
                this.mensagemPdv(ex.getExceptionMessage(), IconType: MessageBoxImage.Error, throwException: true);
            }
        }

        public void loadMovimentoAnterior()
        {
            try
            {
                // Permission to search sales is checked first. No return value is tested, so the
                // load goes ahead unless the call throws.
                CommonBLL.valPermissaoFrase(Tela.Busca_Vendas, Tipo.SELECT, Login.get.User);
                // Steps to the previous movement by filial code, current Id and the PDV's default
                // operation, then repaints the whole form.
                this.selObject = MovimentoBLL.loadMovimentoAnterior(Login.get.Filial.Codigo, this.selObject.Id, Login.get.PDV.OperacaoPadrao.Codigo);
                this.fillForm(false, true);
            }
            catch (Exception ex)
            {
                this.mensagemPdv(ex.getExceptionMessage(), IconType: MessageBoxImage.Error, throwException: true);
            }
        }

        #endregion

        #region Gerenciamento ComandasAssociadas
        private void tableViewComandasAssociadas_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            this.loadComandaByIde();
        }

        private void tableViewComandasAssociadas_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                this.loadComandaByIde();
        }

        private void loadComandaByIde()
        {
            try
            {
                // Reads the table Ide from the selected comanda row's Movimento_Mesa.Mesa.Ide and
                // reopens it through loadMesa, which loads that table's open movement.
                Mesa mesa = MesaBLL.get(gridComandasAssociadas.getIdeFromSelectedItemAndValidateRow("Movimento_Mesa.Mesa.Ide"));
                loadMesa(mesa);
            }
            catch (Exception ex)
            {
                mensagemPdv(ex.getExceptionMessage(), IconType: MessageBoxImage.Warning, throwException: true);
            }
        }
        #endregion
        #endregion

        public void loadProximoMovimento()
        {
            try
            {
                CommonBLL.valPermissaoFrase(Tela.Busca_Vendas, Tipo.SELECT, Login.get.User);
                // Mirror of loadMovimentoAnterior: same permission check and keys, but it steps to
                // the next movement.
                this.selObject = MovimentoBLL.loadProximoMovimento(Login.get.Filial.Codigo, this.selObject.Id, Login.get.PDV.OperacaoPadrao.Codigo);
                this.fillForm(false, true);
            }
            catch (Exception ex)
            {
                this.mensagemPdv(ex.getExceptionMessage(), IconType: MessageBoxImage.Error, throwException: true);
            }
        }

        public void callReimprimirTef()
        {
            try
            {
                // Reprints the TEF receipt through printTEF and shows any failure as an error
                // message.
                this.printTEF();
            }
            catch (Exception ex)
            {
                mensagemPdv(ex.getExceptionMessage(), IconType: MessageBoxImage.Error, throwException: true);
            }
        }
    }
}
