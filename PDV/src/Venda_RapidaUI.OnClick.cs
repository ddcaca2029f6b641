/*
 * Turns key presses in the quick-sale control into PDV actions and holds several of the handlers
 * those keys reach. UserControl_KeyDown is the single entry point: it walks one else-if chain, and
 * the first key or modifier match runs its call method. The handlers act on the current movement
 * in selObject, on the session settings in Login.get.PDV, and on the main window through
 * principal. Most of them end by calling setResult, setTxtEan or updateAfterSave on that shared
 * state. Each public handler catches its own exceptions and shows them with mensagemPdv, so a
 * failed action leaves a message rather than an unhandled exception.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Resources;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Entity;
using Util;
using BLL;
using Util.Exceptions;
using DevExpress.Data;
using MibeVio.Estoque.ProdutoUIs;
using MibeVio.Financeiro.RecebiveisUIs;
using static Entity.Keys;
using MibeVio.Comercial.RelatorioUIs;
using MibeVio.Comercial.RelatorioUIs.PdvGerencialUIs;
using System.Windows.Threading;
using MibeVio.Estoque.TabelaPrecoUIs;

using Entity.Properties;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using DAL;


namespace PDV
{
    public partial class Venda_RapidaUI : UserControl, IDisposable
    {
        /// <summary>
        /// The branch order matters: only the first matching branch runs. Plain and Control keys
        /// are read from e.Key. Alt combinations are read from e.SystemKey, because WPF reports a
        /// key pressed with Alt as Key.System and puts the real key in SystemKey. Alt branches
        /// compare Keyboard.Modifiers with ModifierKeys.Alt exactly, so Alt+Shift+A does not match
        /// Alt+A.
        /// </summary>
        public void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // While the exception grid is showing, every key except Escape is ignored, and
                // Escape only closes the grid. No sale shortcut can run until the grid is
                // dismissed.
                if (gridException.Visibility.Equals(Visibility.Visible))
                {
                    if(e.Key.Equals(Key.Escape))
                        fecharGridExcpetion();
                }
                else
                {
                    // Escape calls callEscape only in the Produto and ComandasAssociadas view
                    // modes. In any other mode no later branch tests for Escape, so the key does
                    // nothing here.
                    if (e.Key.Equals(Key.Escape) && (modoVisualizacao.Equals(VISUALIZACAO.Produto) || modoVisualizacao.Equals(VISUALIZACAO.ComandasAssociadas)) && gridException.Visibility.Equals(Visibility.Collapsed))
                    {
                        // Setting Handled stops the key from routing further. The F5, F2, F3
                        // branches and most Alt branches leave it unset, so those keys still reach
                        // other handlers after their action runs.
                        e.Handled = true;
                        callEscape();
                    }
                    else if (e.Key == Key.F4)
                    {
                        e.Handled = true;
                        // The F4 and F6 to F12 keys run whatever function is configured for this
                        // PDV in the matching FuncaoFx setting. The keys themselves carry no fixed
                        // action.
                        callFuncaoFx(Login.get.PDV.FuncaoF4);
                    }
                    else if (e.Key == Key.F6)
                    {
                        e.Handled = true;
                        callFuncaoFx(Login.get.PDV.FuncaoF6);
                    }
                    else if (e.Key == Key.F7)
                    {
                        e.Handled = true;
                        callFuncaoFx(Login.get.PDV.FuncaoF7);

                    }
                    else if (e.Key == Key.F8)
                    {
                        e.Handled = true;
                        callFuncaoFx(Login.get.PDV.FuncaoF8);

                    }
                    else if (e.Key == Key.F9)
                    {
                        e.Handled = true;
                        callFuncaoFx(Login.get.PDV.FuncaoF9);

                    }
                    else if (e.SystemKey == Key.F10)
                    {
                        // F10 is tested through SystemKey, because WPF delivers F10 as a system
                        // key in the same way as Alt combinations.
                        e.Handled = true;
                        callFuncaoFx(Login.get.PDV.FuncaoF10);
                    }
                    else if (e.Key == Key.F11)
                    {
                        e.Handled = true;
                        callFuncaoFx(Login.get.PDV.FuncaoF11);
                    }
                    else if (e.Key == Key.F12)
                    {
                        e.Handled = true;
                        callFuncaoFx(Login.get.PDV.FuncaoF12);
                    }
                    else if (e.Key == Key.F5)
                        callLimpar();
                    else if (e.Key == Key.F2)
                        callGravar();
                    else if (e.Key == Key.F3)
                        callSearchProduto();
                    else if (e.SystemKey == Key.A && Keyboard.Modifiers == ModifierKeys.Alt)
                        callAbreGaveta(Login.get.User);
                    else if (e.SystemKey == Key.B && Keyboard.Modifiers == ModifierKeys.Alt)
                    {
                        e.Handled = true;
                        callHabilitaLeituraQRCode();
                    }
                    else if (e.SystemKey == Key.C && Keyboard.Modifiers == ModifierKeys.Alt)
                        callCancelaNFCe();
                    else if (e.SystemKey == Key.D && Keyboard.Modifiers == ModifierKeys.Alt)
                        callDescontoAcrescimo(false);
                    else if (e.SystemKey == Key.E && Keyboard.Modifiers == ModifierKeys.Alt)
                        callCarneRapido();
                    else if (e.SystemKey == Key.G && Keyboard.Modifiers == ModifierKeys.Alt)
                        callModoContingencia();
                    else if (e.SystemKey == Key.H && Keyboard.Modifiers == ModifierKeys.Alt)
                        callSearchProduto();
                    else if (e.SystemKey == Key.I && Keyboard.Modifiers == ModifierKeys.Alt)
                        callDescontoAcrescimo(true);
                    else if (e.SystemKey == Key.J && Keyboard.Modifiers == ModifierKeys.Alt)
                        callContingencia();
                    else if (e.SystemKey == Key.K && Keyboard.Modifiers == ModifierKeys.Alt)
                        callDesefetivaWithConfirm();
                    else if (e.SystemKey == Key.L && Keyboard.Modifiers == ModifierKeys.Alt)
                        callLiberaVenda();
                    else if (e.SystemKey == Key.M && Keyboard.Modifiers == ModifierKeys.Alt)
                        callListarMesas();
                    else if (e.SystemKey == Key.N && Keyboard.Modifiers == ModifierKeys.Alt)
                        callNFCe();
                    else if (e.SystemKey == Key.O && Keyboard.Modifiers == ModifierKeys.Alt)
                        callEscape();
                    else if (e.SystemKey == Key.P && Keyboard.Modifiers == ModifierKeys.Alt)
                        callAlteraComposicao();
                    else if (e.SystemKey == Key.Q && Keyboard.Modifiers == ModifierKeys.Alt)
                        callTransformaOrcamentoVenda();
                    else if (e.SystemKey == Key.R && Keyboard.Modifiers == ModifierKeys.Alt)
                        callRelatorioCaixaAberto();
                    else if (e.SystemKey == Key.S && Keyboard.Modifiers == ModifierKeys.Alt)
                        callTicket();
                    else if (e.SystemKey == Key.T && Keyboard.Modifiers == ModifierKeys.Alt)
                        callRelatoriosGerenciais();
                    else if (e.SystemKey == Key.U && Keyboard.Modifiers == ModifierKeys.Alt)
                        callTrocaTabela();
                    else if (e.SystemKey == Key.V && Keyboard.Modifiers == ModifierKeys.Alt)
                        callInformaVendedor();
                    else if (e.SystemKey == Key.X && Keyboard.Modifiers == ModifierKeys.Alt)
                        callCalcPromocao();
                    else if (e.SystemKey == Key.Y && Keyboard.Modifiers == ModifierKeys.Alt)
                        callTefMenuAdministrativo();
                    else if (e.SystemKey == Key.W && Keyboard.Modifiers == ModifierKeys.Alt)
                        callTrocaOperacao();
                    else if (e.SystemKey == Key.Z && Keyboard.Modifiers == ModifierKeys.Alt)
                        callTroca();
                    else if (e.SystemKey.Equals(Key.F) && Keyboard.Modifiers.Equals(ModifierKeys.Alt))
                        callFrete();
                    else if (e.SystemKey == Key.Left && Keyboard.Modifiers == ModifierKeys.Alt)
                        loadMovimentoAnterior();
                    else if (e.SystemKey == Key.Right && Keyboard.Modifiers == ModifierKeys.Alt)
                        loadProximoMovimento();
                    else if ((e.SystemKey == Key.OemPlus || e.SystemKey == Key.Add) && Keyboard.Modifiers == ModifierKeys.Alt)
                        callEntradaCaixa(Login.get.User);
                    else if ((e.SystemKey == Key.OemMinus || e.SystemKey == Key.Subtract) && Keyboard.Modifiers == ModifierKeys.Alt)
                        callRetiradaCaixa(Login.get.User);
                    else if (e.Key == Key.F && Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        // The Control branches require Control alone. Ctrl+Alt+L therefore does
                        // not match the Ctrl+L branch, and the chain goes on to the Alt+Control
                        // tests below.
                        e.Handled = true;
                        callSearchSeq();
                    }
                    else if (e.Key == Key.L && Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        e.Handled = true;
                        callCancelarLiberacao();
                    }
                    else if (e.Key == Key.M && Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        e.Handled = true;
                        callJuntarMesa();
                    }
                    else if (e.Key == Key.T && Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        e.Handled = true;
                        callReimprimirTef();
                    }
                    else if (e.Key == Key.A && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        // The Alt+Control branches test each flag with HasFlag, joined by the
                        // non-short-circuit &. Both flags must be set, but extra modifiers such as
                        // Shift do not stop a match.
                        e.Handled = true;
                        callLiberarMovimento();
                    }
                    else if (e.Key == Key.B && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        e.Handled = true;
                        callSolicitaCpfUI(true);
                    }
                    else if (e.Key == Key.C && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        e.Handled = true;
                        callCancelaCfe();
                    }
                    else if (e.Key == Key.I && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        e.Handled = true;
                        cancelaItem(true, false);
                    }
                    else if (e.Key == Key.L && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        e.Handled = true;
                        callBuscaCliente();
                    }
                    else if (e.Key == Key.M && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        e.Handled = true;
                        callBuscaMovimento();
                    }
                    else if (e.Key == Key.N && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        e.Handled = true;
                        callCFe();
                    }
                    else if (e.Key == Key.O && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        e.Handled = true;
                        callRecebimento();
                    }
                    else if (e.Key == Key.P && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        e.Handled = true;
                        callOutrasOpcoes();
                    }
                    else if (e.Key == Key.Q && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        e.Handled = true;
                        callCancelaModoRecebimento();
                    }
                    else if (e.Key == Key.R && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        e.Handled = true;
                        callExportarCfe();
                    }
                    else if (e.Key == Key.U && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        e.Handled = true;
                        callExportarNFCe();
                    }
                    else if (e.Key.Equals(Key.D) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        e.Handled = true;
                        callImportarProdutosMovimento();
                    }
                    else if (e.Key.Equals(Key.S) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        e.Handled = true;
                        callAssociarComanda();
                    }
                    else if (e.Key.Equals(Key.E) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        e.Handled = true;
                        callTransformaReservaVenda();
                    }
                    else if (e.Key.Equals(Key.K) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        e.Handled = true;
                        callMonitorDelivery();
                    }
                    else if (e.Key.Equals(Key.G) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        e.Handled = true;
                        callDelivery();
                    }
                    else if (e.Key.Equals(Key.T) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        e.Handled = true;
                        callPrintNfse();
                    }
                    else if (e.Key.Equals(Key.J) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        e.Handled = true;
                        callCancelaNfse();
                    }
                    else if (e.Key.Equals(Key.X) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        e.Handled = true;
                        callCancelarComissao();
                    }
                    else if (e.Key.Equals(Key.Y) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        e.Handled = true;
                        callAlterarComissao();
                    }
                    else if (e.Key.Equals(Key.H) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        e.Handled = true;
                        callTotem();
                    }
                    else if (e.Key.Equals(Key.F) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        e.Handled = true;
                        callCancelarMesa();
                    }
                    else if (e.Key.Equals(Key.V) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        e.Handled = true;
                        callEfetivar();
                    }
                    else if (e.Key.Equals(Key.Z) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        e.Handled = true;
                        callImprimirCarne();
                    }
                    else if (e.Key.Equals(Key.W) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        e.Handled = true;
                        callRecalcularImpostos();
                    }
                }   
            }
            catch (Exception ex) { mensagemPdv(ex.getExceptionMessage(), "", System.Windows.MessageBoxImage.Hand, true); }
        }

        /// <summary>
        /// Undoes a server release. Each guard throws ExceptionFP before anything is saved. The
        /// checks run in order: the movement is not effected, this instance is the bridge server,
        /// and the movement is currently LIBERADO_SERVIDOR. After those, the permission check runs.
        /// </summary>
        public void callCancelarLiberacao()
        {
            try
            {
                if (selObject.isEfetivado())
                    throw new ExceptionFP("Não é possivel cancelar liberação de movimentos efetivados");
                if (!Login.get.BridgeServer)
                    throw new ExceptionFP("Só é possivel cancelar uma liberação no servidor");
                if (selObject.Liberar_Movimento != (int)Movimento.LIBERAR_MOVIMENTO.LIBERADO_SERVIDOR)
                    throw new ExceptionFP("Só é possivel cancelar a liberação de movimentos liberados para o servidor");

                // The permission is checked only after the state checks. A user without the
                // permission therefore sees the state message first when the movement is also in
                // the wrong state.
                CommonBLL.valPermissao(Tela.Cancelar_Edicao_Servidor, Tipo.ALTERAR);

                // Saves the movement with Liberar_Movimento set to BLOQUEADO. This is the inverse
                // of callLiberarMovimento, which saves LIBERADO_SERVIDOR.
                MovimentoBLL.saveTransaction(selObject, true, true, true, Movimento.LIBERAR_MOVIMENTO.BLOQUEADO, true, false);

                // The log entry is written only after saveTransaction returns, so a save that
                // throws leaves no log line.
                LogBLL.save(Tipo.ALTERAR, $"Funcionário {Login.get.copyUser.Apelido} cancelou a liberação do movimento {selObject.Ide}", Tela.Cancelar_Edicao_Servidor);

                // The bLiberarToBridge indicator in the main window follows the release state: it
                // is hidden here and shown again by callLiberarMovimento.
                principal.bLiberarToBridge.IsVisible = false;

                principal.setResult("Alterações no movimento bloqueadas no servidor");
            }
            catch (Exception ex) { mensagemPdv(ex.getExceptionMessage(), "", System.Windows.MessageBoxImage.Hand, true); }
        }
        /// <summary>
        /// Releases the movement to the server, mirroring callCancelarLiberacao. It runs only on a
        /// station (ModoBridge) and only on a movement that is not effected. The movement's
        /// Liberar_Movimento must be 0 or 1; any other value is rejected before the permission
        /// check and the save.
        /// </summary>
        public void callLiberarMovimento()
        {
            try
            {
                if (selObject.isEfetivado())
                    throw new ExceptionFP("Não é possivel liberar movimentos efetivados");
                if (!Login.get.ModoBridge)
                    throw new ExceptionFP("Só é possivel liberar o movimento em uma estação");
                if (selObject.Liberar_Movimento != 1 && selObject.Liberar_Movimento != 0)
                    throw new ExceptionFP("Só é possivel liberar movimentos bloqueados");

                CommonBLL.valPermissao(Tela.Liberar_Edicao_Servidor, Tipo.ALTERAR);

                MovimentoBLL.saveTransaction(selObject, true, false, true, Movimento.LIBERAR_MOVIMENTO.LIBERADO_SERVIDOR, true, false);

                LogBLL.save(Tipo.ALTERAR, $"Funcionário {Login.get.copyUser.Apelido} liberou o movimento {selObject.Ide}", Tela.Liberar_Edicao_Servidor);

                principal.bLiberarToBridge.IsVisible = true;

                principal.setResult("Alterações no movimento liberadas para o servidor");
            }
            catch (Exception ex) { mensagemPdv(ex.getExceptionMessage(), "", System.Windows.MessageBoxImage.Hand, true); }
        }
        /// <summary>
        /// Opens the management-report dialog for the open till. Printing happens here only when
        /// the dialog asks for the PDV password and the password is granted. Even then, only the
        /// ITENS_CANCELADOS type prints; any other type does nothing.
        /// </summary>
        public void callRelatoriosGerenciais()
        {
            // Only ExceptionFP is caught here. Other exceptions reach the caller, and from the
            // Alt+T shortcut that is the catch in UserControl_KeyDown.
            try
            {
                GerencialRelatorioUI gerencialRelatorio = new GerencialRelatorioUI(Login.get.CaixaMov, TIPO.PDV);

                gerencialRelatorio.ShowDialog();

                if (gerencialRelatorio.solicitarSenhaPDV)
                {
                    // The password is checked against the cancelled-items screen whatever report
                    // type was chosen in the dialog.
                    if (callLiberarPassword(Tela.Rel_Item_Cancelado_PDV))
                    {
                        switch (gerencialRelatorio.tipoRelatorio)
                        {
                            case Relatorios_Gerenciais.TIPO_RELATORIO_GERENCIAL.ITENS_CANCELADOS:
                                TicketBLL.printTermica_ItensCancelados(Login.get.CaixaMov);
                                break;
                        }
                    }
                }
            }
            catch (ExceptionFP ex) { mensagemPdv(ex.getExceptionMessage(), "", System.Windows.MessageBoxImage.Hand, true); }
        }
        /// <summary>
        /// Refuses the seller change when validMovimentoEfetivadoOuMesclado throws, or when the PDV
        /// is set to keep the movement's seller. Only after both checks pass does it call
        /// callVendedor.
        /// </summary>
        public void callInformaVendedor()
        {
            try
            {
                MovimentoBLL.validMovimentoEfetivadoOuMesclado(selObject);

                if (Login.get.PDV.ManterVendedorDoMovimento)
                    throw new ExceptionFP(TROCA_VENDEDOR_MOV_ORIGINAL);

                callVendedor();
            }
            catch (Exception ex) { mensagemPdv(ex.getExceptionMessage(), "", System.Windows.MessageBoxImage.Hand, true); }
        }
        /// <summary>
        /// Throws when the current movement is already effected. callTabela below validates through
        /// validCallVendedor, not through this method.
        /// </summary>
        void validCallTabelaPreco()
        {
            if (selObject.isEfetivado())
                throw new ExceptionFP("Movimento já efetivado.");
        }
        /// <summary>
        /// Swaps the price table of the sale in progress. A user under the
        /// NaoPermiteTrocarTabelaPrecoPDV restriction is stopped before the dialog is even created.
        /// The dialog lists cost tables only when MostrarTabelaCusto is set.
        /// </summary>
        void callTabela()
        {
            try
            {
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteTrocarTabelaPrecoPDV, Tipo.ALTERAR);

                using (TabelaPrecoUISearch tabelaPrecoSearch = new TabelaPrecoUISearch(Login.get.PDV.MostrarTabelaCusto) { Owner = principal })
                {
                    // Runs inside the using block, so the dialog is disposed even when this
                    // validation throws before ShowDialog.
                    validCallVendedor();

                    bool? result = tabelaPrecoSearch.ShowDialog();

                    if (tabelaPrecoSearch.DialogResult == true)
                    {
                        // When AlteraTabelaRecalcula is set, the items are recalculated with the
                        // new table and saved with forceGravar false. This happens before
                        // selTabela changes. Without the setting, only the selected table and its
                        // display change, and the items keep their prices.
                        if (Login.get.PDV.AlteraTabelaRecalcula)
                        {
                            MovimentoBLL.alteraTabelaRecalcula(this.selObject, tabelaPrecoSearch.selectedObject, Login.get.PDV.VerificarEstoque);
                            callGravar(false);
                        }

                        selTabela = tabelaPrecoSearch.selectedObject;
                        fillTabela(false);
                    }
                }
            }
            catch (Exception ex) { mensagemPdv(ex.getExceptionMessage(), "", System.Windows.MessageBoxImage.Hand, true); }
        }
        public void callTrocaTabela()
        {
            try
            {
                // callTabela already catches and shows its own exceptions, so this outer catch
                // only covers errors thrown outside it.
                callTabela();
            }
            catch (Exception ex) { mensagemPdv(ex.getExceptionMessage(), "", System.Windows.MessageBoxImage.Hand, true); }
        }
        public void callRelatorioCaixaAberto()
        {
            try
            {
                // The short-circuit || prompts for a password only when the user lacks the
                // permission. A granted password prints the open-till summary just as the
                // permission does.
                if (CommonBLL.valPermissaoBool(Tela.RelatorioResumoCaixaPdvGourmet) || callLiberarPassword(Tela.RelatorioResumoCaixaPdvGourmet))
                    Financeiro_Caixa_MovBLL.printTermica_ResumoCaixaAberto(Login.get.CaixaMov);
            }
            catch (Exception ex) { mensagemPdv(ex.getExceptionMessage(), "", System.Windows.MessageBoxImage.Hand, true); }
        }

        public void callQtde()
        {
            try
            {
                // Only raises mudaQtd and calls setTxtEan; nothing in this method resets the flag.
                mudaQtd = true;

                setTxtEan();
            }
            catch (Exception ex) { mensagemPdv(ex.getExceptionMessage(), "", System.Windows.MessageBoxImage.Hand, true); }
        }
        public void callCarneRapido()
        {
            try
            {
                // The quick payment-book dialog is modal and owned by the main window, so the sale
                // screen waits until it closes.
                Recebiveis_CarneRapidoUI carneRapido = new Recebiveis_CarneRapidoUI(TIPO.PDV){Owner = principal};

                carneRapido.ShowDialog();
            }
            catch (Exception ex) { mensagemPdv(ex.getExceptionMessage(), "", System.Windows.MessageBoxImage.Hand, true); }
        }
        /// <summary>
        /// F2 saves with forceGravar true, while callTabela passes false after recalculating.
        /// updateAfterSave runs only when saveForPdv returns without throwing.
        /// </summary>
        public void callGravar(bool forceGravar = true)
        {
            try
            {
                MovimentoBLL.saveForPdv(this.selObject, forceGravar);

                updateAfterSave();
            }
            catch (Exception ex) { mensagemPdv(ex.getExceptionMessage(), "", System.Windows.MessageBoxImage.Hand, true); }
        }
        public void callLimpar()
        {
            try
            {
                bool isLiberarPdv = false;

                // When ExigeSenhaFecharTela is off, clearing is always allowed. When it is on,
                // clearing needs the Permite_Fechar_Saida password. For example, a refused
                // password keeps the sale and only calls setTxtEan(true, true).
                if (Login.get.PDV.ExigeSenhaFecharTela)
                {
                    if (callLiberarPassword(Tela.Permite_Fechar_Saida, Tipo.ALTERAR))
                        isLiberarPdv = true;
                    else
                        isLiberarPdv = false;
                }
                else
                    isLiberarPdv = true;

                if (isLiberarPdv)
                {
                    // verificaImpressaoFechamento runs before clearForm, while the movement is
                    // still loaded.
                    verificaImpressaoFechamento();
                    clearForm(false,false);
                }
                else
                    setTxtEan(true, true);
            }
            catch (Exception ex) { mensagemPdv(ex.getExceptionMessage(), "", System.Windows.MessageBoxImage.Hand, true); }
        }
        /// <summary>
        /// Toggles AcceptsReturn on txtEan. For example, Alt+B with AcceptsReturn false sets it to
        /// true, and pressing Alt+B again sets it back to false. In receiving mode on a movement
        /// that is not effected, and whenever forceNormalBehavior is true, the property is forced
        /// to false instead of toggled.
        /// </summary>
        public void callHabilitaLeituraQRCode(bool forceNormalBehavior = false)
        {
            try
            {
                if (!forceNormalBehavior)
                {
                    if(selObject.ModoRecebimento && selObject.isNotEfetivado())
                        txtEan.AcceptsReturn = false;
                    else
                    {
                        if (txtEan.AcceptsReturn)
                            txtEan.AcceptsReturn = false;
                        else
                            txtEan.AcceptsReturn = true;
                    }
                }
                else
                    txtEan.AcceptsReturn = false;

                // setTxtEan runs after every branch, including the forced-false ones.
                setTxtEan();
            }
            catch (Exception ex) { mensagemPdv(ex.getExceptionMessage(), "", System.Windows.MessageBoxImage.Hand, true); }
        }
    }
}
