/*
 * Handles the quick-sale screen's table and order flow: cancelling commissions, launching items
 * into a sale, and putting a table into conference or taking it out. It also covers split tables
 * and tables with associated comandas, printing conference tickets, and choosing which auxiliary
 * view comes back after an action. Most public entry points check a screen permission for the
 * logged user with CommonBLL.valPermissao. When the user lacks it, they open
 * principal.callInputUserAndPassword, tagged with a TIPO_INPUT value for the same action. The
 * members share state through fields such as selObject (the current Movimento), selMov_Prod,
 * desmembramentoMesaAtivo with movDesmembrado, and selMovMesa_Associada. After each BLL write they
 * rebuild the item list, the sale total and the receipt values. Several methods reload the form by
 * selObject.Ide when a write fails, so the screen does not keep in-memory changes, and then
 * rethrow.
 */
using BLL;
using DAL;
using DAL.Repositorys;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.LayoutControl;
using MibeVio.Configuracoes.ImpressaoUIs;
using MibeVio.Configuracoes.ImpressaoUIs.Layout_TicketUIs;
using Entity;
using Entity.Enumerators;
using Theme = Entity.Enumerators.Theme;
using EstoqueEnumerators = Entity.Enumerators.EstoqueEnumerators;
using static Entity.LayoutImpressao;
using System;
using System.Data.Common;
using System.Drawing.Printing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Util;
using Util.Exceptions;
using WpfKb.Controls;
using EnumExt = Util.Extensions.EnumExtension;
using GuidExt = Util.Extensions.GuidExtension;

namespace Gourmet
{
    /// <summary>
    /// Interaction logic for Venda_RapidaUI.xaml
    /// </summary>
    public partial class Venda_RapidaUI : UserControl
    {
        #region Cancelamentos de comissão

        /// <summary>
        /// The selected item is validated first. A user holding CancelarComissao only confirms
        /// their own password through copyUser; anyone else is asked for another user's
        /// credentials. Exceptions propagate to the caller here, unlike
        /// callCancelaComissaoMovimento, which reports them through setResult.
        /// </summary>
        public void callCancelaComissaoItem()
        {
            try {
                validCancelaComissaoItem();
                if (CommonBLL.valPermissao(Tela.CancelarComissao, Tipo.Gourmet, Login.get.User))
                {
                    principal.callInputPassword("Cancelar comissão de item", Login.get.copyUser, Input_View.TIPO_INPUT.CANCELAMENTO_COMISSAO_ITEM);
                }
                else
                {
                    principal.callInputUserAndPassword("Cancelar comissão de item", Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_COMISSAO_ITEM, Tela.CancelarComissao, Tipo.Gourmet, false);
                }
            }
            catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Same permission split as callCancelaComissaoItem, but for the whole sale. A failure in
        /// validMovimentoEfetivadoOuMesclado or in opening the prompt is shown through
        /// principal.setResult instead of being thrown.
        /// </summary>
        public void callCancelaComissaoMovimento()
        {
            try {
                validMovimentoEfetivadoOuMesclado();
                if (CommonBLL.valPermissao(Tela.CancelarComissao, Tipo.Gourmet, Login.get.User))
                {
                    principal.callInputPassword("Cancelar comissão da venda", Login.get.copyUser, Input_View.TIPO_INPUT.CANCELAMENTO_COMISSAO_MOVIMENTO);
                }
                else
                {
                    principal.callInputUserAndPassword("Cancelar comissão de venda", Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_COMISSAO_MOVIMENTO, Tela.CancelarComissao, Tipo.Gourmet);
                }
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        /// <summary>
        /// Cancels the commission of selMov_Prod inside selObject in a BLL transaction, attributed
        /// to funcionario. It then recomputes the total, the receipt values and the selected-item
        /// header in that order, because each later step reads the total refreshed before it.
        /// </summary>
        public void cancelaComissaoItem(Funcionario funcionario)
        {
            try {
                MovimentoBLL.cancelarComissaoProdutoTransaction(selObject, selMov_Prod, funcionario);

                fillValorTotalVenda();

                // Runs before recebUI is used, so atualizaValores works on a receipt view tied to
                // the new total.
                verifTelaRecebimentoIsLoaded();
                recebUI.atualizaValores();
                selectedItemUI.fillCabecalho();
            }
            catch (Exception ex) {
                // Reloads the sale from its Ide so the screen drops whatever the failed
                // transaction changed in memory, then rethrows.
                fillForm(this.selObject.Ide);
                throw ex;
            }
        }

        /// <summary>
        /// Outside split mode the commission of selObject is cancelled in one transaction. In split
        /// mode only movDesmembrado is affected. That branch also writes its own log entry,
        /// recording the branch code, the sale's Ide as sequence and the table movement's Ide.
        /// </summary>
        public void cancelaComissaoMovimento(Funcionario f) {
            try
            {
                if (!desmembramentoMesaAtivo) {
                    MovimentoBLL.cancelarComissaoTransaction(selObject, f);
                }
                else {
                    MovimentoBLL.cancelarComissoes(movDesmembrado);
                    // Clears the cached commission of the split part so fillValorTotalVenda below
                    // does not add it back.
                    totComissaoMovDesmembrado = decimal.Zero;
                    LogBLL.save(Tipo.Gourmet, Tela.CancelarComissao.logPermitiu("Cancelou comissão de movimento desmembrado: Filial" + Login.get.Filial.Codigo.ToString() + " Sequência " + selObject.Ide.ToString()), Tela.CancelarComissao, f, selObject.Movimento_Mesa.Ide);
                }

                fillValorTotalVenda();

                verifTelaRecebimentoIsLoaded();
                recebUI.atualizaValores();
            }
            catch (Exception) {
                fillForm(selObject.Ide);
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Leaves split mode and returns to the main sale: shows the classification view, refills
        /// items and total, zeroes the payments label and restores the open-table buttons.
        /// </summary>
        public void callReturnMovPrincipal()
        {
            cancelaDesmembramentoMesa();

            callClassMercadUI();

            fillItens();
            fillValorTotalVenda();

            //Limpa o Label de formas de pagamento
            txtPagamentos.Text = "0,00";

            //Redefine os botões
            fillBotoesParaMesaAberta();

            // A source equal to lstClasse means the first classification level is showing, so
            // there is nothing to go back to and the back button is hidden.
            if (classifcMercView.icClass_Mercad.ItemsSource.Equals(lstClasse))
            {
                btnVoltar.Visibility = Visibility.Collapsed;
            }

            //Troca o título da página
            txtTitulo.Text = "Classificação Mercadológica";
        }

        /// <summary>
        /// Stores the people count typed in the input view, then takes one of three paths. With no
        /// sale yet, it launches the pending first item. In split mode it updates only the
        /// in-memory split movement. Otherwise it saves the new count in a transaction and
        /// refreshes. Errors in this part go to setResult. Afterwards, if a closing was requested
        /// through efetuarFechamento, the table is put into conference.
        /// </summary>
        public void fillQtdePessoasNaMesa()
        {
            bool callColocaMesaEmConferencia = false;
            UnitOfWork UoW = null;

            try
            {
                // lancaPrimeiroItem reads this same Movimento_Mesa.Qtde_Pessoas, so the count must
                // be stored before the first item is launched.
                movimentoOrDesmembrado.Movimento_Mesa.Qtde_Pessoas = principal.inputView.spinEdit.getIntValue();

                // An empty Ide means the sale does not exist yet. The first launch creates it
                // using the quantity kept in qtdeItemLancadoBackup.
                if (GuidExt.isEmpty(selObject.Ide))
                {
                    lancaPrimeiroItem(qtdeItemLancadoBackup);
                }
                else if (desmembramentoMesaAtivo)
                {
                    // Assigns the qtdePessoasNaMesa field to the split movement; nothing is
                    // persisted in this branch.
                    movDesmembrado.Movimento_Mesa.Qtde_Pessoas = qtdePessoasNaMesa;
                }
                else
                {
                    // Reads the spin value again and saves it for the whole table; the item list
                    // and total are then rebuilt from the updated sale.
                    Movimento_MesaBLL.alteraQtdePessoasNaMesaTransaction(selObject, principal.inputView.spinEdit.getIntValue());

                    fillItens();
                    fillValorTotalVenda();

                    // Marks that the count was saved, which allows the conference step below to
                    // run.
                    callColocaMesaEmConferencia = true;
                }
            }
            catch (Exception ex)
            {
                if (UoW != null)
                    UoW.Rollback();
                principal.setResult(ex);
            }

            // The conference step sits outside the first try, so its exceptions reach the caller
            // instead of setResult. It runs only when a closing was requested and either the count
            // was saved or split mode is active.
            if (efetuarFechamento && (callColocaMesaEmConferencia || desmembramentoMesaAtivo))
            {
                try
                {
                    this.callColocaMesaEmConferencia();
                }
                catch (Exception)
                {
                    throw;
                }
            }

            // Cleared so a later count entry does not trigger a closing by itself.
            efetuarFechamento = false;
        }

        /// <summary>
        /// Applies only to products that are both exported to the scale and fractional. It reads
        /// the weight into txtQtde and switches the field to a numeric mask taken from the product.
        /// </summary>
        private void verificaQtdeViaBalanca()
        {
            if (selProduto.Exportar_Balanca && selProduto.Fracionado)
            {
                try
                {
                    if (balanca == null)
                    {
                        // No scale instance counts as a failure and goes through the same restore
                        // path as a failed read.
                        throw new ExceptionFP("Balança não configurada");
                    }
                    classifcMercView.txtQtde.EditValue = balanca.Read();
                    classifcMercView.txtQtde.MaskType = MaskType.Numeric;
                    classifcMercView.txtQtde.Mask = selProduto.getMaskQtde;
                }
                catch (Exception ex)
                {
                    // Restores quantity 1 and the integer mask of up to five digits, reports the
                    // error, and rethrows to the caller.
                    classifcMercView.txtQtde.EditValue = 1;
                    classifcMercView.txtQtde.Mask = "[0-9]{0,5}";

                    this.principal.setResult(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Opens the selected-item view automatically after a launch. This happens when
        /// SelecionaItemAuto is on and movProd's product has add-ons, or whenever selProduto is
        /// combined or uses a kit. With keepOldMovProd, the previous selMov_Prod is shown and
        /// highlighted as the related item instead of movProd.
        /// </summary>
        private void selecionaItemRallenormente(Movimento_Produto movProd, bool keepOldMovProd = false)
        {
            Movimento_Produto oldMovProd = new Movimento_Produto();

            if ((Login.get.Gourmet.SelecionaItemAuto && AdicionalBLL.hasAnyAdicional(movProd.Produto))
                || selProduto.Combinado || selProduto.UtilizaKit
                )
            {
                if (keepOldMovProd)
                    oldMovProd = selMov_Prod;

                // Prefers the instance already held in selObject.Produtos, matched by Ide, so the
                // view edits the object the sale owns.
                selMov_Prod = this.selObject.Produtos.Where(i => i.Ide.Equals(movProd.Ide)).FirstOrDefault();

                // Falls back to movProd when the sale's list does not contain it.
                selMov_Prod = selMov_Prod == null ? movProd : selMov_Prod;

                this.hideAllView();
                // Without keepOldMovProd, oldMovProd remains the fresh instance created at the
                // start of the method, and this branch shows the newly launched item.
                if (GuidExt.isEmpty(oldMovProd.Ide))
                {
                    this.showSelectedItem();
                    marcaItemComoSelecionado(movProd);
                }
                else
                {
                    this.showSelectedItem(oldMovProd);
                    marcaItemComoSelecionado(oldMovProd);
                }
            }
        }

        public void marcaItemComoSelecionado(Movimento_Produto movProd)
        {
            // Synchronous Invoke at Background priority queues the work behind pending layout and
            // render, so the item tiles built by fillItens can be found. The previous highlight is
            // cleared, then the tile whose Movimento_Produto Content has the same Ide is painted
            // with frmMarcada.
            this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                desmarcaBotoesMovProd();
                foreach (Tile item in App.FindVisualChildren<Tile>(icItens))
                {
                    if (((Movimento_Produto)item.Content).Ide.Equals(movProd.Ide))
                        item.Background = frmMarcada;
                }
            }));
        }

        /// <summary>
        /// Creates the sale and its first item in one BLL transaction. It uses the current table,
        /// product, seller, client, operation, price table, quantities, people count and associated
        /// table. The stock flag passed is the negation of ProdSemEstoque, and the first entry/exit
        /// product of the result is taken as the launched item.
        /// </summary>
        private void lancaPrimeiroItem(decimal qtd_informada = 0m, decimal valorEtiqueta = 0m)
        {
            Movimento_Produto movProd = new Movimento_Produto();
            try {
                this.selObject = Movimento_MesaBLL.lancaPrimeiroItemTransaction(this.selMesa, this.selProduto, this.selVendedor, this.selCliente, this.selOperacao, this.selTabela, qtd_informada, this.movimentoOrDesmembrado.Movimento_Mesa.Qtde_Pessoas, this.selMovMesa_Associada, classifcMercView.txtQtde.getDecimalValue(), !Login.get.Gourmet.ProdSemEstoque, valorEtiqueta);

                movProd = selObject.ProdutosOnlyEntradaSaida.FirstOrDefault();

                // Switches the screen to open-table state before the common refresh, which
                // rebuilds buttons for an open table.
                callMesaAberta();
                atualizaTelaAposLancarItem(movProd);
            }
            catch (Exception) {
                // selObject is only reloaded when it already has an Ide; if the transaction failed
                // before assigning it, there is no sale to reload.
                if (!this.selObject.Ide.Equals(Guid.Empty))
                    this.fillForm(selObject.Ide);

                throw;
            }
        }

        private void lancaDemaisItens(decimal qtd_informada, decimal valorEtiqueta = 0m)
        {
            Movimento_Produto mp = new Movimento_Produto();
            try {
                // The BLL returns the created Movimento_Produto, which drives the refresh and the
                // auto-selection in atualizaTelaAposLancarItem.
                mp = Movimento_MesaBLL.lancaDemaisItens(this.selObject, this.selProduto, this.selVendedor, this.selTabela, qtd_informada, classifcMercView.txtQtde.getDecimalValue(), valorEtiqueta);

                atualizaTelaAposLancarItem(mp);
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Shared refresh after any launch: split mode is cancelled first, then buttons, items,
        /// total and table reservation are refreshed in that order.
        /// </summary>
        private void atualizaTelaAposLancarItem(Movimento_Produto movProd)
        {
            cancelaDesmembramentoMesa();

            this.fillBotoesParaMesaAberta();
            this.fillItens();
            this.fillValorTotalVenda();
            this.checkReservaMesa();

            //Limpa o txtQtde
            principal.qtdeProduto = decimal.Zero;
            // Resets the quantity entry to 1 with the integer mask, undoing any numeric mask set
            // by verificaQtdeViaBalanca.
            classifcMercView.txtQtde.EditValue = "1";
            classifcMercView.txtQtde.MaskType = MaskType.RegEx;
            classifcMercView.txtQtde.Mask = "[0-9]{0,5}";

            //Scrolla para o final do ScrollViewer
            this.srvItens.ScrollToBottom();

            // Runs after fillItens and the scroll so the new item's tile exists when it is
            // highlighted.
            this.selecionaItemRallenormente(movProd);
            this.principal.setIconsFooter(selObject);
        }

        #region Conferências e mesa associada
        /// <summary>
        /// Recalculates promotions, then follows one of two paths. In split mode, nothing is
        /// persisted here: it optionally prints the split part's conference ticket and goes to
        /// receipt. Otherwise it persists the conference status, or its cancellation when
        /// conferencia is false. Entering conference then shows the conference layout and
        /// optionally prints. Cancelling unloads the receipt view and restores the auxiliary
        /// screens.
        /// </summary>
        public void setaMesaEmConferencia(Funcionario func, bool conferencia)
        {
            bool @true = false;
            try
            {
                this.calcPromocao(null);

                if (this.desmembramentoMesaAtivo)
                {
                    Movimento mov = this.movimentoOrDesmembrado;

                    // A people count of zero is raised to 1 on the split movement before printing.
                    if (mov.Movimento_Mesa.Qtde_Pessoas.Equals(0))
                        mov.Movimento_Mesa.Qtde_Pessoas = 1;

                    //Imprime Conferência
                    if (Login.get.Gourmet.ImprimeConferenciaAuto)
                    {
                        // Stays empty unless the operation asks the user to choose a printer.
                        string printer = string.Empty;

                        if (mov.Operacao.Solicitar_Impressora)
                        {
                            using (ImpressoraUI_Search v = new ImpressoraUI_Search
                            {
                                Owner = principal
                            })
                            {
                                // Closing the printer dialog without confirming aborts the whole
                                // step with an ExceptionFP, so nothing is printed.
                                if ((bool)v.ShowDialog())
                                    printer = v.selObj;
                                else
                                    throw new ExceptionFP("Selecione uma impressora!");
                            }
                        }

                        if (mov.Operacao.Solicitar_Ticket)
                        {
                            // The chosen CONFERENCIA layout replaces Operacao.Layout_Ticket on
                            // this movement object before it is printed.
                            using (LayoutImpressaoUISearch v = new LayoutImpressaoUISearch(TIPO_IMPRESSAO_TICKET.CONFERENCIA)
                            {
                                Owner = principal
                            })
                            {
                                if ((bool)v.ShowDialog())
                                    mov.Operacao.Layout_Ticket = v.selObj;
                                else
                                    throw new ExceptionFP("Selecione uma impressora!");
                            }
                        }

                        TicketBLL.printTermica_Ticket(mov, printer);
                    }

                    // In split mode the flow ends here at receipt; the return skips the
                    // persisted-status block below.
                    callReceberVenda();
                    return;
                }
                else
                {
                    // True when the table has no associated table; this is passed to the BLL
                    // together with the new status.
                    bool semMesaAssociada = GuidExt.isEmpty(selObject.Movimento_Mesa.Mesa_Associada__Ide);

                    Movimento_MesaBLL.setaMesaEmConferenciaTansaction(this.selObject.Movimento_Mesa, func, conferencia, semMesaAssociada);

                    // Marks that the status change was persisted; the conference layout and
                    // printing below depend on it.
                    @true = true;
                }
            }
            catch (Exception ex)
            {
                // In split mode a failure restores the auxiliary screens before rethrowing.
                if (this.desmembramentoMesaAtivo)
                    this.callCloseTelasAuxiliares();

                throw ex;
            }

            // Only a successful entry into conference shows the conference layout and prints. A
            // cancellation, or any path that did not persist, falls to the else branch.
            if (conferencia && @true)
            {
                try
                {
                    this.callLayConferenciaDeMesa();

                    //Imprime Conferência
                    if (Login.get.Gourmet.ImprimeConferenciaAuto)
                    {
                        string printer = string.Empty;

                        if (selObject.Operacao.Solicitar_Impressora)
                        {
                            using (ImpressoraUI_Search v = new ImpressoraUI_Search
                            {
                                Owner = principal
                            })
                            {
                                if ((bool)v.ShowDialog())
                                    printer = v.selObj;
                                else
                                    throw new ExceptionFP("Selecione uma impressora!");
                            }
                        }

                        if (selObject.Operacao.Solicitar_Ticket)
                        {
                            using (LayoutImpressaoUISearch v = new LayoutImpressaoUISearch(TIPO_IMPRESSAO_TICKET.CONFERENCIA)
                            {
                                Owner = principal
                            })
                            {
                                if ((bool)v.ShowDialog())
                                    selObject.Operacao.Layout_Ticket = v.selObj;
                                else
                                    throw new ExceptionFP("Selecione uma impressora!");
                            }
                        }

                        TicketBLL.printTermica_Ticket(selObject, printer);
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
            else
            {
                // recebUI may not have been created, so the receipt view is only unloaded when it
                // exists.
                if (recebUI != null)
                    unloadRecebimento();

                callCloseTelasAuxiliares();
            }
        }

        /// <summary>
        /// Validates that the table can be closed, then decides whether to ask for the people
        /// count. In split mode it asks only when the main table has more than one person;
        /// otherwise it always asks, unless Nao_Solicitar_Qtde_Pessoas is set. For example, in
        /// split mode with Qtde_Pessoas 1, the flag is false and the table goes straight to
        /// callColocaMesaEmConferencia.
        /// </summary>
        public void callFechamentoMesa()
        {
            try {
                MovimentoBLL.validFecharMesa(this.selObject);

                //Solicitar quantidade de pessoas para recebimento
                bool askComformationToFinalize = desmembramentoMesaAtivo ? this.selObject.Movimento_Mesa.Qtde_Pessoas > 1 : true;

                if (!Login.get.Gourmet.Nao_Solicitar_Qtde_Pessoas && askComformationToFinalize)
                {
                    // Prefills the prompt with the split part's count in split mode, or with the
                    // main table's count otherwise.
                    principal.callInputInformaQtdePessoasParaRecebimento(desmembramentoMesaAtivo ? this.movDesmembrado.Movimento_Mesa.Qtde_Pessoas : this.selObject.Movimento_Mesa.Qtde_Pessoas);
                }
                else
                {
                    this.callColocaMesaEmConferencia();
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Requires at least one associated comanda. With Fechar_Mesa permission, the associated
        /// table and its comandas go into conference directly; otherwise a credentials prompt is
        /// opened.
        /// </summary>
        private void callFechamentoMesaComAssociacao()
        {
            try {
                this.validConferenciaMesaComAssociacao();
                if (CommonBLL.valPermissao(Tela.Fechar_Mesa, Tipo.Gourmet, Login.get.User))
                {
                    this.setaMesaAndComandasEmConferencia(Login.get.User, true);
                }
                else
                {
                    this.principal.callInputUserAndPassword("Fechar mesa associada", Input_View.TIPO_INPUT.LIBERA_MESA_ASSOCIADA_EM_CONFERENCIA, Tela.Fechar_Mesa, Tipo.Gourmet);
                }
            }
            catch (Exception) { throw; }
        }

        public void validConferenciaMesaComAssociacao()
        {
            // Checks by selMovMesa_Associada.Ide and throws ExceptionFP when no associated comanda
            // is found.
            if (!Movimento_MesaBLL.old_checkAnyComandaAssociada(selMovMesa_Associada.Ide))
                throw new ExceptionFP("Não foram encontradas comandas associadas");
        }

        /// <summary>
        /// Persists the status of the associated table and its comandas, then reloads listComandas
        /// whether entering or leaving conference. When entering with automatic printing on, each
        /// comanda prints its own ticket, and each may prompt for printer and layout. Cancelling a
        /// dialog stops the loop, so comandas earlier in the list may already be printed.
        /// </summary>
        public void setaMesaAndComandasEmConferencia(Funcionario func, bool conferencia)
        {
            try {
                bool mesaAssociada = false;
                try {
                    Movimento_MesaBLL.setaMesaAndComandasEmConferencia(this.selMovMesa_Associada, func, conferencia);
                    mesaAssociada = true;
                }
                catch { throw; }

                this.listComandas = MovimentoBLL.listMovimentosWithComandas(this.selMovMesa_Associada);

                if (conferencia && mesaAssociada)
                {
                    //Imprime Conferência
                    if (Login.get.Gourmet.ImprimeConferenciaAuto)
                    {
                        Movimento mov_printer;
                        foreach (Movimento mov in listComandas)
                        {
                            // Each comanda is loaded again by Ide, and that object receives the
                            // chosen layout and is printed.
                            mov_printer = MovimentoBLL.get(mov.Ide);

                            string printer = string.Empty;
                            if (mov_printer.Operacao.Solicitar_Impressora)
                            {
                                using (ImpressoraUI_Search v = new ImpressoraUI_Search
                                {
                                    Owner = principal
                                })
                                {
                                    if ((bool)v.ShowDialog())
                                        printer = v.selObj;
                                    else
                                        throw new ExceptionFP("Selecione uma impressora!");
                                }
                            }

                            if (mov_printer.Operacao.Solicitar_Ticket)
                            {
                                using (LayoutImpressaoUISearch v = new LayoutImpressaoUISearch(TIPO_IMPRESSAO_TICKET.CONFERENCIA)
                                {
                                    Owner = principal
                                })
                                {
                                    if ((bool)v.ShowDialog())
                                        mov_printer.Operacao.Layout_Ticket = v.selObj;
                                    else
                                        throw new ExceptionFP("Selecione uma impressora!");
                                }
                            }

                            TicketBLL.printTermica_Ticket(mov_printer, printer);
                        }
                    }
                }

                // Runs for both entering and leaving conference, so the view and item list reflect
                // the new status.
                this.callCloseTelasAuxiliares();
                this.fillItens();
            }
            catch { throw; }
        }

        private void callColocaMesaEmConferencia()
        {
            // Permission gate for Fechar_Mesa. With permission the logged user is recorded as
            // responsible; otherwise a credentials prompt tagged LIBERA_MESA_EM_CONFERENCIA is
            // opened.
            if (CommonBLL.valPermissao(Tela.Fechar_Mesa, Tipo.Gourmet, Login.get.User))
            {
                this.setaMesaEmConferencia(Login.get.User, true);
            }
            else
            {
                this.principal.callInputUserAndPassword("Fechar mesa", Input_View.TIPO_INPUT.LIBERA_MESA_EM_CONFERENCIA, Tela.Fechar_Mesa, Tipo.Gourmet);
            }
        }

        public void callCancelaConferenciaDeMesa()
        {
            // Leaves conference by calling setaMesaEmConferencia with false, or prompts for a user
            // holding Cancelar_Fechar_Mesa.
            if (CommonBLL.valPermissao(Tela.Cancelar_Fechar_Mesa, Tipo.Gourmet, Login.get.User))
            {
                this.setaMesaEmConferencia(Login.get.User, false);
            }
            else
            {
                this.principal.callInputUserAndPassword("Cancelar conferência de mesa", Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_CONFERENCIA_MESA, Tela.Cancelar_Fechar_Mesa, Tipo.Gourmet);
            }
            // The barcode field is reset in both branches, including when only the prompt was
            // opened.
            this.setTxtBarCode(false, true, true, false, true);
        }

        public void callCancelaConferenciaDeMesaComAssociacao()
        {
            // Clears the previous message before validation, so a validation error is the only one
            // shown.
            principal.clearResult();
            try {
                this.validConferenciaMesaComAssociacao();

                if (CommonBLL.valPermissao(Tela.Cancelar_Fechar_Mesa, Tipo.Gourmet, Login.get.User))
                {
                    this.setaMesaAndComandasEmConferencia(Login.get.User, false);
                }
                else
                {
                    this.principal.callInputUserAndPassword("Cancelar fechamento de mesa associada", Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_CONFERENCIA_MESA_ASSOCIADA, Tela.Cancelar_Fechar_Mesa, Tipo.Gourmet);
                }
                this.setTxtBarCode(false, true, true, false, true);
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region Desmembra Item
        public void desmembraItem()
        {
            principal.clearResult();
            try
            {
                validDesmembrItem();
                // The BLL returns the updated movement with the selected item split, and it
                // replaces selObject before the list and total are rebuilt from it.
                this.selObject = Movimento_ProdutoBLL.desmembraItem(selObject, selMov_Prod);

                fillItens();
                fillValorTotalVenda();

                finalizaDesmembrItem();
            }
            catch (Exception)
            {

                throw;
            }
        }
        #endregion

        #region Métodos de tela
        private void setTitleClassMercad()
        {
            // Each level's title is the name of the selection one level above. For example, when
            // lstGrupo is bound, the title is the selected subclass name in upper case. A null
            // source falls back to the selected family's name.
            if (classifcMercView.icClass_Mercad.ItemsSource == null) txtTitulo.Text = selFamilia.Nome.ToUpper();

            else if (classifcMercView.icClass_Mercad.ItemsSource.Equals(lstClasse))
                txtTitulo.Text = "Classificação Mercadológica";

            else if (classifcMercView.icClass_Mercad.ItemsSource.Equals(lstSubclasse))
                txtTitulo.Text = selClasse.Nome.ToUpper();

            else if (classifcMercView.icClass_Mercad.ItemsSource.Equals(lstGrupo))
                txtTitulo.Text = selSubClasse.Nome.ToUpper();

            else if (classifcMercView.icClass_Mercad.ItemsSource.Equals(lstFamilia))
                txtTitulo.Text = selGrupo.Nome.ToUpper();
        }

        private void setBtnVoltarVisibility()
        {
            // Visible when the source is null, lstSubclasse, lstGrupo or lstFamilia, because the
            // negated group covers the first three. Collapsed for lstClasse; any other source
            // leaves the button unchanged. A null source short-circuits before the Equals calls.
            if (!(this.classifcMercView.icClass_Mercad.ItemsSource != null &&
                !this.classifcMercView.icClass_Mercad.ItemsSource.Equals(lstSubclasse) &&
                !this.classifcMercView.icClass_Mercad.ItemsSource.Equals(lstGrupo)) ||
                this.classifcMercView.icClass_Mercad.ItemsSource.Equals(lstFamilia))
            {
                btnVoltar.Visibility = Visibility.Visible;
            }
            else if (this.classifcMercView.icClass_Mercad.ItemsSource.Equals(lstClasse))
            {
                btnVoltar.Visibility = Visibility.Collapsed;
            }
        }

        public void showSelectedItem(Movimento_Produto mpCombinadoOuKitRelacionado=null)
        {
            // Only the exit buttons stay active while an item is being edited.
            fillBotoes(COMPORTAMENTO_BOTOES.SOMENTE_BOTOES_SAIR);
            this.laySelectedItem.Visibility = Visibility.Visible;
            this.txtTituloSelectedItem.Visibility = Visibility.Visible;

            // A new selected-item control is built on every call and replaces the previous child,
            // so it always reflects the item passed in.
            selectedItemUI = new Venda_RapidaUI_SelectedItem(this, mpCombinadoOuKitRelacionado);
            this.laySelectedItem.Children.Clear();
            this.laySelectedItem.Children.Add(selectedItemUI);
        }

        public void callCloseSelectedItem()
        {
            // Hides every view, restores the main layout, then resets the barcode field.
            this.hideAllView();
            this.hideSelectedItem();
            this.setTxtBarCode(false, true, true, false, true);
        }

        public void hideSelectedItem()
        {
            // Restores open-table buttons, the red theme and the classification/receipt layout,
            // and clears the tile highlight.
            principal.clearResult();

            fillBotoesParaMesaAberta();

            this.changeTheme(Theme.PRO_VERMELHO);
            this.layClassMercadReceb.Visibility = Visibility.Visible;
            this.txtTitulo.Visibility = Visibility.Visible;

            desmarcaBotoesMovProd();
        }

        /// <summary>
        /// Chooses which view returns, in order of precedence. Conference wins when the table or
        /// its associated table is in CONFERENCIA. Next comes receipt, with effective-sale buttons
        /// when the sale is effective in the database or the table is FECHADO. Then the
        /// associated-table screen, when there is no sale, no associated Ide, no pending add and
        /// comandas exist. Otherwise classification mercadológica is shown.
        /// </summary>
        public void callCloseTelasAuxiliares(bool showClassMercView = false, bool fillButtonsSemItens = false, bool addProduto = false)
        {
            try {
                this.hideAllView();

                principal.clearResult();

                if (this.selObject.Movimento_Mesa.StatusMesa.Equals((int)Movimento_Mesa.STATUS_MESA.CONFERENCIA) || selMovMesa_Associada.StatusMesa.Equals((int)Movimento_Mesa.STATUS_MESA.CONFERENCIA))
                {
                    //Mesa e/ou mesa associada estão em conferência, exibe botões de ReabrirMesa e Retornar
                    this.callLayConferenciaDeMesa();
                }
                else if (this.visaoRecebimento())
                {
                    //Traz a visão de Recebimento
                    this.callRecebimentoUI();
                    if (MovimentoBLL.isEfetivadoDb(this.movimentoOrDesmembrado.Ide) || movimentoOrDesmembrado.Movimento_Mesa.StatusMesa.Equals((int)Movimento_Mesa.STATUS_MESA.FECHADO))
                        this.fillBotoes(COMPORTAMENTO_BOTOES.MOVIMENTO_EFETIVADO);
                    else
                        this.fillBotoes(COMPORTAMENTO_BOTOES.RECEBIMENTO);
                }
                else if (selObject.Ide.Equals(Guid.Empty) && selObject.Movimento_Mesa.Mesa_Associada__Ide.Equals(Guid.Empty) && !addProduto && selMovMesa_Associada.HasComandasAssociadas)
                {
                    // Traz tela para mesas associadas
                    callLayMesaAssociada();
                }
                else
                {
                    //Traz a visão de Classificação mercadológica e reseta os botões
                    this.callClassMercadUI(showClassMercView);

                    if (fillButtonsSemItens)
                        this.fillBotoes(COMPORTAMENTO_BOTOES.MESA_SEM_ITENS);
                    else
                        this.fillBotoesParaMesaAberta();
                }

                if (desmembramentoMesaAtivo)
                {
                    this.fillValorTotalVenda();
                }

                // addProduto resumes adding selProduto once the screens are closed; the theme is
                // only reset when no product is being added.
                if (addProduto)
                    this.callAddItem(this.selProduto);
                else
                    this.changeTheme(Theme.PRO_VERMELHO);
            }
            catch { throw; }
            finally
            {
                // Runs even when an exception propagates, so the barcode field state is always
                // restored.
                this.setTxtBarCode(false, true, true, false, true);
            }
         }

        public void callLoginScreen()
        {
            try {
                this.callClose();
            }
            catch { throw; }
            finally
            {
                // The login screen opens even if callClose throws; the exception still propagates
                // afterwards.
                principal.callLogin();
            }
        }

        public void callLogin()
        {
            // When the sale requires an observation, it is requested first with
            // INFORMA_OBS_PEDIDO_AO_FECHAR instead of leaving right away.
            if (selObject.gourmetCheckObsPedido())
            {
                principal.callInputObsParaPedido(selObject, Input_View.TIPO_INPUT.INFORMA_OBS_PEDIDO_AO_FECHAR);
            }
            else
            {
                this.callLoginScreen();
            }
        }

        private void callClose()
        {
            this.hideAllView();
            principal.clearResult();
            // An empty Movimento clears the footer icons tied to the sale being left.
            principal.setIconsFooter(new Movimento());

            if (GuidExt.isNotEmpty(this.selObject.Movimento_Mesa.Mesa.Ide))
                MovimentoBLL.verificaNecessidadeDeImpressaoAoSairDaMesa(selObject);
        }

        private void callNovoPedido()
        {
            // A saved sale with no table is an unfinished order; leaving it needs
            // Fecha_Pedido_Nao_Efetivado_Gourmet or another user's credentials. Sales on a table
            // skip the gate and first check what must be printed on leaving.
            if (GuidExt.isEmpty(selObject.Movimento_Mesa.Mesa.Ide) && GuidExt.isNotEmpty(selObject.Ide))
            {
                if (CommonBLL.valPermissao(Tela.Fecha_Pedido_Nao_Efetivado_Gourmet, Tipo.Gourmet, Login.get.User))
                {
                    this.principal.callNewPedido(this.selObject);
                }
                else
                {
                    this.principal.callInputUserAndPassword("Limpar Pedido", Input_View.TIPO_INPUT.LIBERA_LIMPAR_TELA_PEDIDO, Tela.Fecha_Pedido_Nao_Efetivado_Gourmet, Tipo.Gourmet);
                }
            }
            else
            {
                if (GuidExt.isNotEmpty(selObject.Movimento_Mesa.Mesa.Ide))
                    MovimentoBLL.verificaNecessidadeDeImpressaoAoSairDaMesa(selObject);

                principal.callNewPedido(this.selObject);
            }
        }

        public void callSair()
        {
            // Same unfinished-order gate as callNovoPedido, leading to callLogin.
            if (GuidExt.isEmpty(selObject.Movimento_Mesa.Mesa.Ide) && GuidExt.isNotEmpty(selObject.Ide))
            {
                if (CommonBLL.valPermissao(Tela.Fecha_Pedido_Nao_Efetivado_Gourmet, Tipo.Gourmet, Login.get.User))
                {
                    this.callLogin();
                }
                else
                {
                    this.principal.callInputUserAndPassword("Limpar Pedido", Input_View.TIPO_INPUT.LIBERA_LIMPAR_TELA_PEDIDO_VOLTAR_P_INICIO, Tela.Fecha_Pedido_Nao_Efetivado_Gourmet, Tipo.Gourmet);
                }
            }
            else
            {
                this.callLogin();
            }
        }

        public void callVoltarPLancamento()
        {
            this.callClose();

            // Returns to delivery management when the screen came from there; otherwise goes to
            // waiter selection or table search according to SolicitaGarcom.
            if (retornaTelaDelivery)
                principal.callDeliveryManagementUI(false);
            else
            {
                if (Login.get.Gourmet.SolicitaGarcom)
                    principal.callSelecaoGarcom();
                else
                    principal.callMesaSearch();
            }
        }

        public void closeAndRetornaInicio()
        {
            // Asks for the pending order observation first, tagged
            // INFORMA_OBS_PEDIDO_AO_RETORNAR_INICIO; otherwise goes back to launching.
            if (selObject.gourmetCheckObsPedido())
            {
                this.principal.callInputObsParaPedido(selObject, Input_View.TIPO_INPUT.INFORMA_OBS_PEDIDO_AO_RETORNAR_INICIO);
            }
            else
            {
                this.callVoltarPLancamento();
            }
        }

        public void callInicio()
        {
            // Same unfinished-order gate, leading to closeAndRetornaInicio.
            if (GuidExt.isEmpty(selObject.Movimento_Mesa.Mesa.Ide) && GuidExt.isNotEmpty(selObject.Ide))
            {
                if (CommonBLL.valPermissao(Tela.Fecha_Pedido_Nao_Efetivado_Gourmet, Tipo.Gourmet, Login.get.User))
                {
                    this.closeAndRetornaInicio();
                }
                else
                {
                    this.principal.callInputUserAndPassword("Limpar Pedido", Input_View.TIPO_INPUT.LIBERA_LIMPAR_TELA_PEDIDO_VOLTAR_P_LANCAMENTO, Tela.Fecha_Pedido_Nao_Efetivado_Gourmet, Tipo.Gourmet);
                }
            }
            else
            {
                this.closeAndRetornaInicio();
            }
        }

        private void callBuscarVendas()
        {
            // Same gate, written with Equals(Guid.Empty) instead of GuidExt, before opening the
            // sales search for selObject.
            if (selObject.Movimento_Mesa.Mesa.Ide.Equals(Guid.Empty) && !selObject.Ide.Equals(Guid.Empty))
            {
                if (CommonBLL.valPermissao(Tela.Fecha_Pedido_Nao_Efetivado_Gourmet, Tipo.Gourmet, Login.get.User))
                {
                    principal.callOpenBuscarVendas(selObject);
                }
                else
                {
                    this.principal.callInputUserAndPassword("Limpar Pedido", Input_View.TIPO_INPUT.LIBERA_LIMPAR_TELA_PEDIDO_AO_BUSCAR_VENDA, Tela.Fecha_Pedido_Nao_Efetivado_Gourmet, Tipo.Gourmet);
                }
            }
            else
            {
                principal.callOpenBuscarVendas(selObject);
            }
        }
        #endregion

        #region Buscar vendas
        private void btnBuscarVendas_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.callBuscarVendas();
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        private void callConfirmarDelivery()
        {
            try
            {
                verifTelaRecebimentoIsLoaded();

                // The stock write-off timing comes from configuration. With Aoextrair the receipts
                // are concluded directly. Otherwise a delivery sale set to Aoconfirmar adjusts
                // inventory first, and then the sale is finalized.
                if (Login.get.Gourmet.TipoBaixaEstoqueDelivery.Equals((int)EstoqueEnumerators.TipoBaixaEstoqueDelivery.Aoextrair))
                {
                    this.recebUI.concluirRecebimentos(false);
                }
                else
                {
                    if (this.selObject.isDelivery() && Login.get.Gourmet.TipoBaixaEstoqueDelivery.Equals((int)EstoqueEnumerators.TipoBaixaEstoqueDelivery.Aoconfirmar))
                    {
                        MovimentoBLL.inventoryAdjustmentProdutos(this.selObject, Login.get.Gourmet.VerificarEstoque, true, true);
                    }

                    this.recebUI.callFinalizacaoMovimento(false);
                }
            }
            catch (Exception ex)
            {
                this.principal.setResult(ex);
            }
            finally
            {
                // Footer icons are refreshed whether confirmation succeeded or failed.
                this.principal.setIconsFooter(this.selObject);
            }
        }

        /// <summary>
        /// Errors are handled inside callConfirmarDelivery, so the handler needs no try.
        /// </summary>
        private void btnConfirmarDelivery_Click(object sender, RoutedEventArgs e) => this.callConfirmarDelivery();
        #endregion
    }
}
