/*
 * Handles the table and tab side of the quick-sale screen, plus some nearby flows: add-ons, kits
 * and combinations on the selected line, switching the classification and receipt panels, moving
 * or merging items between tables, linking a tab to a table, cancelling items behind permission
 * checks, and starting payment. Most methods share the partial class's state: selObject is the
 * current sale, selMov_Prod the selected line, and selectedItemUI, funcLiberacao and selMesa hold
 * the other selections. Validation failures throw ExceptionFP, and callers pass them to
 * principal.setResult. Several flows span steps: a dialog on principal collects a value, then a
 * method here resumes; table picking opens Selecionar_MesaUI, and the picked table is handled
 * according to the mode stored on that view.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using BLL;
using Entity;
using Entity.Configs;
using DevExpress.Xpf.Editors;
using BLL.Toledo;
using DevExpress.Xpf.Core;
using Gourmet.InputView;
using Util.Exceptions;
using Util.Extensions;
using DAL.Repositorys;
using System.Windows.Threading;
using WpfKb.Controls;
using DevExpress.Xpf.LayoutControl;
using WpfKb;
using Entity.Enumerators;
using Theme = Entity.Enumerators.Theme;
using System.Windows.Input;
using Util;
using DevExpress.XtraPrinting;
using static BLL.MovimentoBLL;
using DevExpress.Xpf.Charts;

namespace Gourmet
{
    /// <summary>
    /// Interação lógica para VendaRapidaUI.xam
    /// </summary>
    public partial class Venda_RapidaUI : UserControl
    {

        /// <summary>
        /// Removes the add-on selected in selectedItemUI from the selected line, choosing the
        /// removal by the add-on's Tipo. The COMBINADO and KIT description strings each have their
        /// own removal, and any other value is removed as a plain add-on. The BLL call returns the
        /// updated line, which replaces selMov_Prod before the screen is redrawn.
        /// </summary>
        public void removeAdicionalKitOuCombinado()
        {
            try
            {
                // Runs before any removal, so if it throws, selMov_Prod is left untouched.
                validHasAdicionalSelecionado();

                if (selectedItemUI.selMovProdutoAdicional.Tipo.Equals(Movimento_Produto.TIPO.COMBINADO.toStringDescription()))
                    selMov_Prod = Movimento_ProdutoBLL.removeCombinado(selObject, selMov_Prod, selectedItemUI.selMovProdutoAdicional);
                else if (selectedItemUI.selMovProdutoAdicional.Tipo.Equals(Movimento_Produto.TIPO.KIT.toStringDescription()))
                    selMov_Prod = Movimento_ProdutoBLL.removeKit(selObject, selMov_Prod, selectedItemUI.selMovProdutoAdicional);
                else
                    selMov_Prod = Movimento_ProdutoBLL.removeAdicional(selObject, selMov_Prod, selectedItemUI.selMovProdutoAdicional);

                // The redraw is anchored on the add-on's parent line, not on selMov_Prod.
                atualizaTelaAposIncluirAdicionalKitOuCombinacao(selectedItemUI.selMovProdRelacionadoPai);
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Resumes the add-on flow after the quantity dialog. It stores the spin-edit value as the
        /// add-on's Qtde. If the add-on requires an observation, it opens that dialog next;
        /// otherwise it includes the add-on at once.
        /// </summary>
        internal void fillQtdeAdicional()
        {
            try
            {
                selectedItemUI.selMovProdutoAdicional.Qtde = principal.inputView.spinEdit.getDecimalValue();

                if (selectedItemUI.selAdicional.SolicitarObservacao)
                    principal.callInputObsParaAdicionais();
                else
                {
                    // This is the last step when no observation is needed.
                    incluiAdicionalCombinadoOuKit(false);
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// The last input step of the add-on flow. The observation text goes to the line inside a
        /// kit when isItemKit is true, otherwise to the add-on. The same flag is then passed on to
        /// the inclusion, so it treats the right target.
        /// </summary>
        internal void fillObsAdicional(bool isItemKit = false)
        {
            try
            {
                if (isItemKit) // Obs para o item dentro do kit
                    selectedItemUI.selMovProdutoCombinado.Complemento = principal.inputView.txtObs.DisplayText.ToString();
                else // Obs para o Adicional
                    selectedItemUI.selMovProdutoAdicional.Complemento = principal.inputView.txtObs.DisplayText.ToString();
                incluiAdicionalCombinadoOuKit(false, isItemKit);
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// The first step after the add-on type is picked. It restores the LANCAMENTO theme,
        /// records the type, then chains on: the quantity dialog if SolicitarQtde is set, else the
        /// observation dialog if SolicitarObservacao is set, else inclusion now. Example: with both
        /// flags set, the path is type, then quantity (fillQtdeAdicional), then observation
        /// (fillObsAdicional), then inclusion.
        /// </summary>
        internal void fillTipoAdicional()
        {
            try
            {
                changeTheme(Theme.LANCAMENTO);
                selectedItemUI.selMovProdutoAdicional.Adicional__Tipo = principal.inputView.tipoAdicionalSelecionado;

                if (selectedItemUI.selAdicional.SolicitarQtde)
                    principal.callInputQtde(1, "Informar Qtde", "Informe a Qtde", Input_View.TIPO_INPUT.INFORMA_QTDE_ADICIONAL, selectedItemUI.selAdicional.ProdutoAdicional.getMaskQtde);
                else if (selectedItemUI.selAdicional.SolicitarObservacao)
                    principal.callInputObsParaAdicionais();
                else
                {
                    incluiAdicionalCombinadoOuKit(false);
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Loads the classification at class level only, passing zero for subclass, group and
        /// family, then redraws the list and the title.
        /// </summary>
        private void viewClasse()
        {
            selClassMercad = Classificacao_MercadologicaBLL.get(selClasse.Codigo, 0, 0, 0);
            fillClasse();
            setTitleClassMercad();
        }
        /// <summary>
        /// Same as viewClasse one level down: class and subclass codes, with group and family
        /// passed as zero.
        /// </summary>
        private void viewSubclasse()
        {
            selClassMercad = Classificacao_MercadologicaBLL.get(selClasse.Codigo, selSubClasse.Codigo, 0, 0);
            fillSubclasse();
            setTitleClassMercad();
        }

        /// <summary>
        /// Three levels given (class, subclass, group); the family is passed as zero.
        /// </summary>
        private void viewGrupo()
        {
            selClassMercad = Classificacao_MercadologicaBLL.get(selClasse.Codigo, selSubClasse.Codigo, selGrupo.Codigo, 0);
            fillGrupo();
            setTitleClassMercad();
        }


        /// <summary>
        /// Shows the receipt view in layClassMercadReceb, the container that also hosts the
        /// classification view. Clearing it first leaves recebUI as the only child, which is what
        /// visaoRecebimento and visaoClassMercad look for when telling which view is showing.
        /// </summary>
        private void callRecebimentoUI()
        {
            hideAllView();
            // Runs before recebUI is used below.
            verifTelaRecebimentoIsLoaded();
            recebUI.changeTheme(Theme.TERMINAL);

            layClassMercadReceb.Children.Clear();
            layClassMercadReceb.Children.Add(recebUI);
            layClassMercadReceb.Visibility = Visibility.Visible;
            txtTitulo.Visibility = Visibility.Visible;
            txtTitulo.Text = "Recebimento";
            btnVoltar.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Puts the classification view into the shared container in place of anything there. With
        /// showClassMercView set, the view is also reset to the class level through visaoClasses.
        /// The barcode box is hidden when reading tabs is disabled in the Gourmet config.
        /// </summary>
        private void callClassMercadUI(bool showClassMercView = false)
        {
            hideAllView();
            layClassMercadReceb.Children.Clear();
            layClassMercadReceb.Children.Add(classifcMercView);
            if (showClassMercView)
                visaoClasses();
            layClassMercadReceb.Visibility = Visibility.Visible;
            txtTitulo.Visibility = Visibility.Visible;
            if (!Login.get.Gourmet.Habilita_Leitura_Comandas)
                classifcMercView.txtBarCode.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Returns true when any child of the shared container has exactly the type RecebimentoUI.
        /// The check uses GetType equality, so a subclass would not match.
        /// </summary>
        private bool visaoRecebimento()
        {
            bool visaoReceb = false;
            foreach (UIElement item in layClassMercadReceb.Children)
            {
                if (item.GetType().Equals(typeof(RecebimentoUI)))
                {
                    visaoReceb = true;
                    break;
                }
            }

            return visaoReceb;
        }

        /// <summary>
        /// The destination must be a loaded table (non-empty Ide) and must differ from the origin
        /// sale's table. Both moving and merging call this before asking the user to confirm.
        /// </summary>
        private static void validMesaDestino(Entity.Movimento movOrigem, Mesa mesa)
        {
            if (mesa.Ide.Equals(Guid.Empty))
                throw new ExceptionFP("Mesa inválida");

            if (movOrigem.Movimento_Mesa.Mesa.Ide.Equals(mesa.Ide))
                throw new ExceptionFP("As mesas de origem e destino são as mesmas");
        }

        /// <summary>
        /// Acts on the table just picked, after checking its reservation, according to the current
        /// selection mode. For MOVER_ITENS, the head count is asked for only in two cases, both for
        /// a destination of type MESA. The first: the config requires a head count and the
        /// destination has no open sale. The second: couvert is charged per table and a couvert
        /// product is set. Otherwise the move runs with 1 person. Modes not listed here do nothing.
        /// </summary>
        public void validaNUmPessoasParaMoverItens_JuntarMesa(Mesa mesaSelecionada)
        {
            try
            {
                Movimento_MesaBLL.validMesaReservada(mesaSelecionada, selObject, true);

                switch (selecionaMesaUI.modoSelecao)
                {
                    case MODO_SELECAO_MESA.MOVER_ITENS:
                        // Caso a mesa destino seja uma mesa ja aberta, a qtde de pessoas não é necessária
                        if (mesaSelecionada.Tipo.Equals((int)Mesa.TIPO_MESA.MESA) &&
                                ((Login.get.Gourmet.ObrigaQtde_Pessoas &&
                                !MovimentoBLL.lastMovIsOpenByMesa(mesaSelecionada)) ||
                                    (Login.get.Gourmet.Tipo_Cobranca_Couvert.Equals(Gourmet_Config.TIPO_COBRANCA_COUVERT.MESA.toInt())
                                        && !string.IsNullOrEmpty(Login.get.Gourmet.Produto_Couvert_Ativo))))
                            principal.callInputInformaQtdePessoasParaMoverOuJuntarItens();
                        else
                            callMoverOuJuntarItens(1); 
                        break;

                    case MODO_SELECAO_MESA.MESCLAR_MESAS:
                        // A merge carries over the origin's head count.
                        callMoverOuJuntarItens(selObject.Movimento_Mesa.Qtde_Pessoas);
                        break;

                    case MODO_SELECAO_MESA.ASSOCIAR_MESA:
                        callAssociarMesa(selObject.Movimento_Mesa, mesaSelecionada);
                        break;
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Errors from the link are shown rather than rethrown. The auxiliary screens are closed
        /// with the second flag true only when the sale has not been saved yet (empty Ide).
        /// </summary>
        private void callAssociarMesa(Movimento_Mesa movMesaAtual, Mesa mesaParaAssociar)
        {
            principal.clearResult();
            try
            {
                associarMesa(movMesaAtual, mesaParaAssociar);
            }
            catch (Exception ex)
            {
                callCloseTelasAuxiliares(false, selObject.Ide.Equals(Guid.Empty), false);
                principal.setResult(ex);
            }
        }

        /// <summary>
        /// Dispatches on the selection mode; any other mode does nothing. The head count is used
        /// only for moving. Errors close the auxiliary screens and are shown on principal.
        /// </summary>
        public void callMoverOuJuntarItens(int numPessoasMesaDestino = 0)
        {
            principal.clearResult();
            try
            {
                switch (selecionaMesaUI.modoSelecao)
                {
                    case MODO_SELECAO_MESA.MOVER_ITENS:
                        moverItens(selecionaMesaUI.mesaSelecionada.Numero, numPessoasMesaDestino);
                        break;
                    case MODO_SELECAO_MESA.MESCLAR_MESAS:
                        juntarMesas(selecionaMesaUI.mesaSelecionada.Numero);
                        break;
                }
            }
            catch (Exception ex)
            {
                callCloseTelasAuxiliares(false, false, false);
                principal.setResult(ex);
            }
        }

        /// <summary>
        /// Moves every item of the current sale to table numMesa once the user confirms. After the
        /// transaction, the screen switches to the destination table and the stored authorizer is
        /// reset. If the origin now points to a destination movement, or is an order, the
        /// quick-sale screen reopens on the destination.
        /// </summary>
        public void juntarMesas(int numMesa)
        {
            try
            {
                // A funcLiberacao with Codigo 0 counts as unset, as after each reset to new
                // Funcionario(), so the logged-in user is used.
                var funcAUtilizar = funcLiberacao.Codigo.Equals(0) ? Login.get.User : funcLiberacao;
                var mesaDest = MesaBLL.get(numMesa);

                validMesaDestino(selObject, mesaDest);

                if (principal.callMensagemYesNo(string.Format("Deseja realmente transferir todos os itens para a mesa {0}?", numMesa)))
                {
                    Movimento_MesaBLL.juntarMesasTransaction(selObject, funcAUtilizar, mesaDest);
                    // selMesa is set before fillMesa so that the display shows the destination.
                    selMesa = mesaDest;
                    fillMesa();
                    // Cleared so that a later operation does not reuse this authorization.
                    funcLiberacao = new Funcionario();
                    callCloseTelasAuxiliares();

                    if (selObject.Movimento_Mesa.Movimento_Destino__Ide.isNotEmpty() || selObject.isPedido())
                        principal.callVendaRapidaUI(mesaDest);
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Links the current tab to another table after confirmation. If the sale has no table yet,
        /// it takes the screen's selMesa first. The returned link is kept both in
        /// selMovMesa_Associada and on selObject, as the object and as its Ide.
        /// </summary>
        public void associarMesa(Movimento_Mesa movMesaAtual, Mesa mesaParaAssociar)
        {
            try
            {
                if (principal.callMensagemYesNo(string.Format("Deseja realmente associar a comanda atual a mesa {0}?", mesaParaAssociar.Numero)))
                {
                    if (movMesaAtual.Mesa.Ide.Equals(Guid.Empty))
                        movMesaAtual.Mesa = selMesa;

                    selMovMesa_Associada = Movimento_MesaBLL.associarMesa(movMesaAtual, mesaParaAssociar);
                    selObject.Movimento_Mesa.Mesa_Associada = selMovMesa_Associada;
                    selObject.Movimento_Mesa.Mesa_Associada__Ide = selObject.Movimento_Mesa.Mesa_Associada.Ide;

                    // Three ways out: an unsaved sale with a product selected, an unsaved sale
                    // with none, or a saved sale.
                    if (selObject.Ide.Equals(Guid.Empty) && !string.IsNullOrEmpty(selProduto.Codigo))
                        callCloseTelasAuxiliares(false, false, true);
                    else if (selObject.Ide.Equals(Guid.Empty))
                        callCloseTelasAuxiliares(false, true);
                    else
                        callCloseTelasAuxiliares();
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// A merge needs at least one entry or exit item on the sale.
        /// </summary>
        private void validCallJuntarMesas()
        {
            if (selObject.ProdutosOnlyEntradaSaida.Count.Equals(0))
                throw new ExceptionFP("É necessário ao menos um item lançado para juntar as mesas");
        }

        /// <summary>
        /// Stores the authorizer for juntarMesas, closes the auxiliary screens and opens table
        /// picking in MESCLAR_MESAS mode. The merge itself runs only after a table is picked.
        /// </summary>
        public void callJuntarMesas(Funcionario f)
        {
            try
            {
                funcLiberacao = f;
                callCloseTelasAuxiliares();
                callOpenSelecionarMesa(MODO_SELECAO_MESA.MESCLAR_MESAS);
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Runs the same sequence in the same MESCLAR_MESAS mode as callJuntarMesas.
        /// </summary>
        public void callJuntarComandas(Funcionario f)
        {
            try
            {
                funcLiberacao = f;
                callCloseTelasAuxiliares();
                callOpenSelecionarMesa(MODO_SELECAO_MESA.MESCLAR_MESAS);
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Stores the authorizer, closes the auxiliary screens with the second flag true, and opens
        /// table picking in ASSOCIAR_MESA mode.
        /// </summary>
        public void callAssociarMesa(Funcionario f)
        {
            try
            {
                funcLiberacao = f;
                callCloseTelasAuxiliares(false, true);
                callOpenSelecionarMesa(MODO_SELECAO_MESA.ASSOCIAR_MESA);
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Only opens picking in the given mode. The delivery-person modes get their own button
        /// sets in callOpenSelecionarMesa.
        /// </summary>
        public void callInformarEntregador(MODO_SELECAO_MESA modoSelecaoMesa)
        {
            callOpenSelecionarMesa(modoSelecaoMesa);
        }

        /// <summary>
        /// Moves the lines listed in linhasADesmembrar to table numMesa after confirmation.
        /// Afterwards it resets the authorizer, closes the screens and ends split mode, which
        /// empties linhasADesmembrar and unmarks the tiles. Promotions are recalculated before the
        /// item list and total are redrawn.
        /// </summary>
        public void moverItens(int numMesa, int numPessoasMesaDestino = 0)
        {
            principal.clearResult();
            try
            {
                var funcAUtilizar = funcLiberacao.Codigo.Equals(0) ? Login.get.User : funcLiberacao;
                var mesaDest = MesaBLL.get(numMesa);

                validMesaDestino(selObject, mesaDest);

                // getTipoMesa lets the prompt name the right kind, table or tab.
                if (principal.callMensagemYesNo(string.Format("Deseja realmente mover os itens selecionados para a {0} {1}?", mesaDest.getTipoMesa, numMesa)))
                {
                    Movimento_MesaBLL.old_moverItens(selObject, funcAUtilizar, mesaDest, linhasADesmembrar, numPessoasMesaDestino);
                    funcLiberacao = new Funcionario();
                    callCloseTelasAuxiliares();
                    cancelaDesmembramentoMesa();
                    calcPromocao();
                    fillItens();
                    fillValorTotalVenda();
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Unlike the merge, this does not close the auxiliary screens before opening table
        /// picking.
        /// </summary>
        public void callMoverItens(Funcionario f)
        {
            try
            {
                funcLiberacao = f;
                callOpenSelecionarMesa(MODO_SELECAO_MESA.MOVER_ITENS);
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// At least one item must be chosen, and at least one must stay behind. Example: with 3
        /// items on the table, choosing all 3 throws, while choosing 2 passes.
        /// </summary>
        private void validCallMoverItens()
        {
            if (lstProdutosAMover.Count.Equals(0))
                throw new ExceptionFP("Selecione ao menos um item para mover para outra mesa");

            if (lstProdutosAMover.Count.Equals(selObject.ProdutosOnlyEntradaSaida.Count))
                throw new ExceptionFP("É necessário deixar ao menos um produto na mesa de origem");
        }

        /// <summary>
        /// Sets freight just before payment, on movimentoOrDesmembrado. With a freight of zero or
        /// less, nothing is recorded and the flow goes straight to payment.
        /// </summary>
        internal void informaValorFretePrerecebimento(decimal valorFrete)
        {
            try
            {
                var movRet = movimentoOrDesmembrado;

                // Freight is stored as NO_FATURADO, delivery data is filled from the branch, and
                // item-level freight is recalculated before saving and redrawing.
                if (valorFrete > 0.0m)
                {
                    movRet.informarFrete(Movimento.TIPO_FRETE.NO_FATURADO, valorFrete);
                    movRet.setarDadosDeEntregadorPelaFilial();
                    MovimentoBLL.calcFreteItens(movRet, false);
                    MovimentoBLL.save(selObject);

                    fillItens();
                    fillValorTotalVenda();
                }

                // Reached in both cases, with or without freight.
                callReceberVenda();
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// The deepest level: all four codes are given.
        /// </summary>
        private void viewFamilia()
        {
            selClassMercad = Classificacao_MercadologicaBLL.get(selClasse.Codigo, selSubClasse.Codigo, selGrupo.Codigo, selFamilia.Codigo);
            fillFamilia();
            setTitleClassMercad();
        }

        /// <summary>
        /// Mirror of visaoRecebimento: true when any container child is exactly
        /// ClassificacaoMercadologicaUI.
        /// </summary>
        private bool visaoClassMercad()
        {
            bool classMerc = false;
            foreach (UIElement item in layClassMercadReceb.Children)
            {
                if (item.GetType().Equals(typeof(ClassificacaoMercadologicaUI)))
                {
                    classMerc = true;
                    break;
                }
            }

            return classMerc;
        }

        #region Chamadas UI

        /// <summary>
        /// Shows the options panel with exit-only buttons. A new options view is built on each
        /// call, with a flag telling whether the table or its linked table is already in
        /// conference.
        /// </summary>
        public void callOpenOpcoes()
        {
            hideAllView();
            layOutrasOpcoes.Visibility = Visibility.Visible;
            txtTituloOpcoes.Visibility = Visibility.Visible;
            fillBotoes(COMPORTAMENTO_BOTOES.SOMENTE_BOTOES_SAIR);

            var mesaJaEstavaEmConferencia = selObject.Movimento_Mesa.StatusMesa.Equals((int)Movimento_Mesa.STATUS_MESA.EM_CONFERENCIA) || selMovMesa_Associada.StatusMesa.Equals((int)Movimento_Mesa.STATUS_MESA.EM_CONFERENCIA);

            opcoesView = new VendaRapidaUIOpcoesMesaView(this, mesaJaEstavaEmConferencia);
            layOutrasOpcoes.Children.Clear();
            layOutrasOpcoes.Children.Add(opcoesView);
        }

        /// <summary>
        /// Shows the conference panel with conference buttons and theme. The load-items button is
        /// hidden when the linked table has tabs attached.
        /// </summary>
        private void callLayConferenciaDeMesa()
        {
            hideAllView();

            refreshLayMesaConferenciaText();

            layMesaEmConferencia.Visibility = Visibility.Visible;

            if (selMovMesa_Associada.HasComandasAssociadas)
                btnCarregarItens.Visibility = Visibility.Collapsed;

            fillBotoes(COMPORTAMENTO_BOTOES.MESA_EM_CONFERENCIA);
            changeTheme(Theme.CONFERENCIA);
        }

        /// <summary>
        /// Uses the CONFERENCIA theme too, with exit-only buttons.
        /// </summary>
        private void callLayMesaCancelada()
        {
            hideAllView();
            refreshLayMesaCanceladaText();
            layMesaCancelada.Visibility = Visibility.Visible;
            fillBotoes(COMPORTAMENTO_BOTOES.SOMENTE_BOTOES_SAIR);
            changeTheme(Theme.CONFERENCIA);
        }

        /// <summary>
        /// An empty table Ide marks an order. A table whose type is neither COMANDA nor MESA keeps
        /// the previous text.
        /// </summary>
        private void refreshLayMesaCanceladaText()
        {
            if (selObject.Movimento_Mesa.Mesa.Ide.Equals(Guid.Empty))
                txtMovCancelado.Text = "Pedido Cancelado";
            else if (selObject.Movimento_Mesa.Mesa.Tipo.Equals((int)Mesa.TIPO_MESA.COMANDA))
                txtMovCancelado.Text = "Comanda Cancelada";
            else if (selObject.Movimento_Mesa.Mesa.Tipo.Equals((int)Mesa.TIPO_MESA.MESA))
                txtMovCancelado.Text = "Mesa Cancelada";
        }

        /// <summary>
        /// Anything that is not a COMANDA, including an order without a table, shows the table
        /// text.
        /// </summary>
        private void refreshLayMesaConferenciaText()
        {
            if (selObject.Movimento_Mesa.Mesa.Tipo.Equals((int)Mesa.TIPO_MESA.COMANDA))
                txtMovConferencia.Text = "Comanda em Conferência";
            else
                txtMovConferencia.Text = "Mesa em Conferência";
        }


        /// <summary>
        /// Builds a new Selecionar_MesaUI on each call, so no earlier mode or choice carries over.
        /// Later steps read the mode from this instance. ASSOCIAR_ENTREGADOR gets the
        /// delivery-person buttons, the management and order delivery modes get them without
        /// filters, and every other mode gets the table buttons.
        /// </summary>
        public void callOpenSelecionarMesa(MODO_SELECAO_MESA modo)
        {
            hideAllView();
            laySelecionarMesa.Visibility = Visibility.Visible;
            txtTituloSelecionarMesas.Visibility = Visibility.Visible;
            selecionaMesaUI = new Selecionar_MesaUI(principal.vendaRapidaView, modo);
            if (modo.Equals(MODO_SELECAO_MESA.ASSOCIAR_ENTREGADOR))
                fillBotoes(COMPORTAMENTO_BOTOES.SELECIONAR_ENTREGADOR);
            else if (modo.Equals(MODO_SELECAO_MESA.ASSOCIAR_ENTREGADOR_GERENCIAMENTO) || modo.Equals(MODO_SELECAO_MESA.ASSOCIAR_ENTREGADOR_PEDIDO))
                fillBotoes(COMPORTAMENTO_BOTOES.SELECIONAR_ENTREGADOR_SEM_FILTROS);

            else
                fillBotoes(COMPORTAMENTO_BOTOES.SELECIONAR_MESA);
            laySelecionarMesa.Children.Clear();
            laySelecionarMesa.Children.Add(selecionaMesaUI);
        }

        /// <summary>
        /// Checks run in order and the first failure throws: conference status, operation, product,
        /// price table, price, client UF, typed quantity, then composition. With validaValor false,
        /// a zero-price product is allowed.
        /// </summary>
        private void validAddProduto(Produto produto, bool validaValor = true)
        {
            if (selObject.Movimento_Mesa.StatusMesa.Equals((int)Movimento_Mesa.STATUS_MESA.EM_CONFERENCIA))
                throw new ExceptionFP("Não é possível inluir itens em mesas em conferência");

            // Until the first item opens the sale, the operation it will open with is the screen's.
            if (!((selObject.Ide.isEmpty() ? selOperacao : selObject.Operacao).Codigo > 0))
                throw new ExceptionFP("Selecione uma operação");

            if (string.IsNullOrEmpty(produto.Codigo))
                throw new ExceptionFP("Selecione um produto");

            if (selTabela.Ide.isEmpty())
                throw new ExceptionFP("É necessário configurar uma tabela de preço padrão");

            // The table price is turned into text and parsed with the same helper used for typed
            // input. Example: a price of 0 fails only when validaValor is true.
            decimal precoFinalProd = App.getDecimalTextBox(produto.getPrecoTabela(selTabela).ToString());
            if (validaValor && precoFinalProd <= 0.0m)
                throw new ExceptionFP("Preço final do produto deve ser superior a zero");

            if (string.IsNullOrEmpty(selCliente.UF))
                throw new ExceptionFP("Cliente não possui UF, portanto não é possível determinar os impostos");

            // The quantity is read from the classification view's text box, not from the product.
            if (App.getDecimalTextBox(classifcMercView.txtQtde.DisplayText) <= 0.0m)
                throw new ExceptionFP("A quantidade tem que ser maior que zero");

            if (produto.Fabricado && !ProdutoComposicaoBLL.hasAnyByProduto__Codigo(produto.Codigo))
                throw new ExceptionFP("Não há composição para o produto selecionado. Vá até a tela de composições e efetue o cadastro");
        }

        /// <summary>
        /// Rules for splitting the selected line: it must not be cancelled, must not be the
        /// couvert, and must not have quantity 1.
        /// </summary>
        private void validDesmembrItem()
        {
            Movimento_ProdutoBLL.validItemCancelado(selMov_Prod);

            if (selMov_Prod.Produto.Produto_Couvert)
                throw new ExceptionFP("Não é possível fazer o desmembramento do couvert");

            if (selMov_Prod.Qtde.Equals(1))
                throw new ExceptionFP("Para ser desmembrado o item deve ter quantidade maior que 1");

            // Compares against the enum's char value as a string, unlike the description strings
            // used elsewhere.
            if (selMov_Prod.Tipo.Equals(((char)Movimento_Produto.TIPO.CANCELAMENTO).ToString()))
                throw new ExceptionFP("O item se encontra cancelado e não pode ser desmembrado");
        }

        /// <summary>
        /// The sale must pass the finalized-or-merged check, the line must not be cancelled, and
        /// the line's commission must not already be zero.
        /// </summary>
        private void validCancelaComissaoItem()
        {
            MovimentoBLL.validMovimentoEfetivadoOuMesclado(selObject);
            Movimento_ProdutoBLL.validItemCancelado(selMov_Prod);

            if (selMov_Prod.Comissao.Equals(0.0m))
                throw new ExceptionFP("O item já se encontra com a comissão zerada");
        }

        /// <summary>
        /// When a cancellation reason is required, it opens the reason search and cancels nothing
        /// here. Otherwise it cancels in a transaction, prints a cancellation slip if auto-print is
        /// on and the item was already printed, redraws, and clears the selection.
        /// </summary>
        public void cancelaItem(Entity.Funcionario func, Tela tela)
        {
            try
            {
                if (CommonBLL.valPermissaoObrigatoriedadeBool(Tela.MotivoCancelamentoItem, Tipo.AUTORIZACAO, null))
                    new MotivoCancelamentoSearchUI(principal, (int)MotivoCancelamento.TIPO_CANCELAMENTO.MESA);
                else
                {
                    MovimentoBLL.cancelaItemTransaction(selObject, selMov_Prod, func, tela);

                    if (Login.get.Gourmet.ImprimeCancelAuto && !selMov_Prod.Impressao_Data.isDefaultDate())
                        MovimentoBLL.imprimeItemNasAreasDeImpressao(selObject, selMov_Prod, TIPO_IMPRESSAO_ITEM.CANCELAMENTO, Login.get.Gourmet.AreasImpressao);

                    fillItens();
                    fillValorTotalVenda();
                    // Cleared only after printing, since the slip needs the cancelled line.
                    selMov_Prod = new Movimento_Produto();
                    callCloseSelectedItem();
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Closes the whole unfinalized table or order, then clears the form.
        /// </summary>
        public void fechaMesaNaoEfetivada(Funcionario f)
        {
            try
            {
                Movimento_MesaBLL.fechaMesaNaoEfetivada(selObject, f, Login.get.Gourmet.AreasImpressao);
                clearForm(true);
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Picks the permission by case. If the sale has one item, cancelling it closes the whole
        /// table or order. If the selected line is last among ProdutosOnlySaidaToGourmet, the
        /// last-item permission applies; otherwise the any-item one does. Users without the
        /// permission get a credentials prompt. Example: with 4 lines and the 4th selected,
        /// indexOfItem is 4, which equals Count, so the last-item path runs.
        /// </summary>
        public void callCancelamentoItem()
        {
            principal.clearResult();
            try
            {
                principal.clearResult();
                var naoEhPedido = !selObject.Movimento_Mesa.Mesa.Ide.Equals(Guid.Empty);
                var tituloMsgAuth = naoEhPedido ? "Cancelar Mesa" : "Cancelar Pedido";
                // Adding 1 makes the position 1-based, so the last line equals Count.
                var indexOfItem = selObject.ProdutosOnlySaidaToGourmet.IndexOf(selMov_Prod) + 1;

                if (selObject.ProdutosOnlyEntradaSaida.Count.Equals(1))
                {
                    MovimentoBLL.old_isValidCancelaItem(selObject, selMov_Prod);
                    var telaToPassAuth = naoEhPedido ? Tela.Fecha_Mesa_Nao_Efetivada_Gourmet : Tela.Fecha_Pedido_Nao_Efetivado_Gourmet;
                    if (CommonBLL.valPermissao(telaToPassAuth, Tipo.AUTORIZACAO, Login.get.User))
                        fechaMesaNaoEfetivada(Login.get.User);
                    else
                        principal.callInputUserAndPassword(tituloMsgAuth, Input_View.TIPO_INPUT.LIBERA_FECHAMENTO_MESA_NAO_EFETIVADA, telaToPassAuth, Tipo.AUTORIZACAO);
                }
                else if (indexOfItem.Equals(selObject.ProdutosOnlySaidaToGourmet.Count))
                {
                    permissaoTela = naoEhPedido ? Tela.Cancelar_Ultimo_Item_Gourmet_Mesa : Tela.Cancelar_Ultimo_Item_Gourmet_Pedido;

                    // For orders, holding the table's last-item permission also passes.
                    if (CommonBLL.valPermissao(permissaoTela, Tipo.AUTORIZACAO, Login.get.User) || CommonBLL.valPermissao(Tela.Cancelar_Ultimo_Item_Gourmet_Mesa, Tipo.AUTORIZACAO, Login.get.User))
                    {
                        if (CommonBLL.valPermissaoObrigatoriedadeBool(Tela.MotivoCancelamentoItem, Tipo.AUTORIZACAO, null))
                            new MotivoCancelamentoSearchUI(principal, (int)MotivoCancelamento.TIPO_CANCELAMENTO.MESA);
                        else
                            cancelaItem(Login.get.User, permissaoTela);
                    }
                    else
                        principal.callInputUserAndPassword("Cancelar último item", Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_ULTIMO_ITEM, permissaoTela, Tipo.AUTORIZACAO);
                }
                else
                {
                    permissaoTela = naoEhPedido ? Tela.Cancelar_Qualquer_Item_Gourmet_Mesa : Tela.Cancelar_Qualquer_Item_Gourmet_Pedido;

                    if (CommonBLL.valPermissao(permissaoTela, Tipo.AUTORIZACAO, Login.get.User))
                    {
                        if (CommonBLL.valPermissaoObrigatoriedadeBool(Tela.MotivoCancelamentoItem, Tipo.AUTORIZACAO, null))
                            new MotivoCancelamentoSearchUI(principal, (int)MotivoCancelamento.TIPO_CANCELAMENTO.MESA);
                        else
                            cancelaItem(Login.get.User, permissaoTela);
                    }
                    else
                        principal.callInputUserAndPassword("Cancelar item", Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_QUALQUER_ITEM, permissaoTela, Tipo.AUTORIZACAO);
                }
            }
            catch (Exception) { throw; }
            finally
            {
                // Resets the barcode box in every outcome, including a throw.
                setTxtBarCode();
            }

        }

        /// <summary>
        /// A scale is created only when a scale brand is set (value zero or above), with fixed
        /// serial settings. Client, operation and price table come from the Gourmet defaults, while
        /// table and salesperson start empty.
        /// </summary>
        private void carregaObjetosPadrao()
        {
            if (Impressoras.balancaMarca >= 0)
                balanca = new BalancaBLL(StopBits.None, Handshake.None, 1500, 1500, true, false);

            selCliente = Login.get.Gourmet.ClientePadraoObj;
            selOperacao = Login.get.Gourmet.OperacaoPadraoObj;

            selTabela = Login.get.Gourmet.TabelaPadraoObj;
            selMesa = new Mesa();
            selVendedor = new Funcionario();
        }

        /// <summary>
        /// Resets every tile in icItens; combination lines get frmCombinacao so they stay apart.
        /// Each tile's Content is cast to Movimento_Produto.
        /// </summary>
        public void desmarcaBotoesMovProd()
        {
            App.FindVisualChildren<Tile>(icItens).ForEach((i) =>
            {
                if (!((Movimento_Produto)i.Content).Tipo.Equals(Movimento_Produto.TIPO.COMBINADO.toStringDescription()))
                    i.Background = frmDesmarcada;
                else
                    i.Background = frmCombinacao;
            });
        }

        /// <summary>
        /// Ends the split of one line: unmarks tiles, closes the item panel, goes back to classes,
        /// clears the selection and shows the open-table buttons.
        /// </summary>
        private void finalizaDesmembrItem()
        {
            desmarcaBotoesMovProd();
            callCloseSelectedItem();
            visaoClasses();
            selMov_Prod = new Movimento_Produto();
            fillBotoesParaMesaAberta();
        }

        #endregion

        /// <summary>
        /// True when a threshold is set, the total reaches it, and the client is still the default
        /// one. Example: threshold 100, total 150, default client gives true; a threshold of 0
        /// turns the check off.
        /// </summary>
        private bool verificaCPFObrigatorio()
        {
            Movimento movimento = movimentoOrDesmembrado;
            var totFinalObrigaCpfUsuario = Login.get.Gourmet.Solicitar_CPF_APartir_De;

            return totFinalObrigaCpfUsuario > 0 && movimento.Total_Final >= totFinalObrigaCpfUsuario && movimento.Cli_For.Ide.Equals(Login.get.Gourmet.ClientePadrao);
        }

        /// <summary>
        /// Opens the CPF input when one is required; otherwise it goes straight on to payment.
        /// </summary>
        private void solicitaCPF()
        {
            try
            {
                if (verificaCPFObrigatorio())
                    new InformaCpfUI(principal);
                else
                    receberVenda();
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// The order matters: checks first, then promotions, then the CPF check, which reads the
        /// total after promotions.
        /// </summary>
        public void callReceberVenda()
        {
            try
            {
                validaRecebimento();
                calcPromocao();
                solicitaCPF();
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Dispatcher.Invoke runs the block on the UI thread and waits for it. The sale is handed
        /// to recebUI before atualizaForm redraws it, and the focus lands on the value field.
        /// </summary>
        public void receberVenda()
        {
            try
            {
                this.Dispatcher.Invoke(DispatcherPriority.Send, new Action(() =>
                {
                    callRecebimentoUI();
                    recebUI.selMovimento = movimentoOrDesmembrado;
                    recebUI.atualizaForm(false);
                    fillBotoes(COMPORTAMENTO_BOTOES.RECEBIMENTO);
                    recebUI.txtValor.Focus();
                }));
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Resets all split state: the split sale, the chosen lines, the four totals and the active
        /// flag. Then it unmarks the tiles and redraws the client.
        /// </summary>
        private void cancelaDesmembramentoMesa()
        {
            movDesmembrado = new Movimento();
            linhasADesmembrar = new List<Guid>();
            totProdMovDesmembrado = totalMovDesmembrado = totDescontosMovDesmembrado = totComissaoMovDesmembrado = 0;
            desmembramentoMesaAtivo = false;
            desmarcaBotoesMovProd();
            fillCliente();
        }

        /// <summary>
        /// Payment is refused on LANCAMENTO terminals and on a sale with no products (all Produtos,
        /// not only entry or exit). It also needs an open cash register and must not be blocked by
        /// the Nao_Permite_Recebimento permission.
        /// </summary>
        private void validaRecebimento()
        {
            if (Login.get.Gourmet.Tipo.Equals((int)Gourmet_Config.TIPO_INICIA_GOURMET.LANCAMENTO))
                throw new ExceptionFP("Não é possivel efetuar recebimento em terminais de lançamento");
            if (selObject.Produtos.Count == 0)
                throw new ExceptionFP("Não existem produtos adicionados");

            Financeiro_Caixa_MovBLL.validCaixaAberto();
            CommonBLL.valPermissaoNegativa(Tela.Nao_Permite_Recebimento, Tipo.AUTORIZACAO);
        }

        /// <summary>
        /// Shows the sale totals as a modal dialog owned by principal. The timer stops while the
        /// dialog is open, principal.runTimer runs in finally on every path, and errors are shown,
        /// not rethrown.
        /// </summary>
        public void callTelaTotaisMovimento()
        {
            try
            {
                Venda_RapidaUI_Totais totaisView = new Venda_RapidaUI_Totais(selObject);
                totaisView.Owner = principal;
                if (timer != null && timer.IsEnabled)
                    timer.Stop();
                totaisView.ShowDialog();
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
            finally
            {
                principal.runTimer();
            }
        }

        /// <summary>
        /// Same as the sale totals, but for the selected line.
        /// </summary>
        public void callTelaTotaisMovimentoProduto()
        {
            try
            {
                Venda_RapidaUI_Totais totaisView = new Venda_RapidaUI_Totais(selMov_Prod);
                if (timer != null && timer.IsEnabled)
                    timer.Stop();
                totaisView.ShowDialog();
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
            finally
            {
                principal.runTimer();
            }
        }

        /// <summary>
        /// Runs the finalized-or-merged check on movimentoOrDesmembrado rather than always on
        /// selObject.
        /// </summary>
        public void validMovimentoEfetivadoOuMesclado()
        {
            try
            {
                var movimento = movimentoOrDesmembrado;
                MovimentoBLL.validMovimentoEfetivadoOuMesclado(movimento);
            }
            catch (Exception) { throw; }
        }
    }
}
