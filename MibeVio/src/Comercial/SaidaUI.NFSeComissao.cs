/*
 * Handles the NFS-e, commission-client, partial-fulfilment and shortcut actions of the
 * outgoing-movement window. Each action works on the shared selObject movement and shows errors in
 * the bStatus bar instead of letting them escape. Most fiscal actions first require lblSequencia
 * to show a sequence, then set selObject.setTipo_NFe_Emissao to NFSe so the shared dialogs and BLL
 * calls treat the movement as a service note. A dialog that may change the movement hands back its
 * copy, which replaces selObject before the form is refreshed. Edits raise blnAlterado, and the
 * generate-movement and tax-recalculation actions refuse to run while that flag is set on a
 * non-effective movement, so the user must save first.
 */
using BLL;
using DevExpress.Xpf.Grid;
using Entity;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Windows.Input;
using Util.Exceptions;
using Entity.Configs;
using MibeVio.Estoque;
using MibeVio.Financeiro.RecebiveisUIs;
using MibeVio.Financeiro;
using MibeVio.CRM;
using System.ComponentModel;
using System.Windows;
using Util.Extensions;

namespace MibeVio.Comercial
{
    public partial class SaidaUI : DevExpress.Xpf.Core.ThemedWindow
    {
        /// <summary>
        /// Sends the movement's NFS-e through SaidaUIEnviarNFSe. An empty lblSequencia means no
        /// movement has been found or saved yet, so nothing is sent and the status bar asks for a
        /// sequence. validEnviaNFe runs before the model is switched, and any ExceptionFP it raises
        /// ends here with its message in the status bar.
        /// </summary>
        private void sendNFSe()
        {
            try
            {
                if (lblSequencia.Label.ToString().isNotEmpty())
                {
                    validEnviaNFe();

                    // The shared dialogs and BLL calls branch on this model, so it must be set
                    // before the dialog is built.
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFSe;

                    // The second argument is false here. printNfse opens the same dialog with true
                    // when the note is still pending.
                    SaidaUIEnviarNFSe uiEnviarNFSe = new SaidaUIEnviarNFSe(selObject, false);
                    uiEnviarNFSe.ShowDialog();

                    // The dialog may hand back an updated movement. Adopting it before
                    // fillDocFiscais makes the fiscal-document list show the result of the send.
                    selObject = uiEnviarNFSe.selObject;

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
        }

        private void biEmailNFSe_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            sendMailNFSe();
        }
        /// <summary>
        /// Opens the e-mail dialog only for an authorized NFS-e. The stored situation text must
        /// equal the description of SITUACAO.AUTORIZADA, so an empty, pending or cancelled
        /// situation raises an ExceptionFP. Both refusals are thrown and caught below so that they
        /// share the status-bar reporting.
        /// </summary>
        private void sendMailNFSe()
        {
            try
            {
                if (lblSequencia.Label.ToString().isNotEmpty())
                {
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFSe;

                    if (selObject.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.AUTORIZADA.toStringDescription()))
                    {
                        SaidaUI_Enviar_EmailNFe uiEnviarEmailNFe = new SaidaUI_Enviar_EmailNFe(selObject);
                        uiEnviarEmailNFe.ShowDialog();
                    }
                    else
                    {
                        throw new ExceptionFP("Nota Fiscal deve estar Autorizada");
                    }
                }
                else
                {
                    throw new ExceptionFP("Encontre ou grave uma sequência antes");
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biCancelarNFSe_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            cancelNfse();
        }
        /// <summary>
        /// Cancels the NFS-e in a fixed order. MovimentoBLL.validCancelarNf checks the movement,
        /// then CommonBLL.valPermissao checks the user's right to alter on Tela.CancelarNFSe, and
        /// only then does the cancel dialog open. A failure in either check stops before the dialog
        /// appears.
        /// </summary>
        private void cancelNfse()
        {
            try
            {
                if (lblSequencia.Label.ToString().isNotEmpty())
                {
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFSe;

                    MovimentoBLL.validCancelarNf(selObject);

                    CommonBLL.valPermissao(Tela.CancelarNFSe, Tipo.Alterar);
                    SaidaUI_CancelarNFe uiCancelarNFe = new SaidaUI_CancelarNFe(selObject);
                    uiCancelarNFe.ShowDialog();

                    // Dados_NFe.Cancelado is read after the dialog closes. A dialog closed without
                    // cancelling therefore writes no log entry and leaves the movement effective.
                    if (selObject.Dados_NFe.Cancelado)
                    {
                        LogBLL.save(Tipo.Alterar, string.Format("Cancelou NFS-e saída Filial {0} Ide {1}"
                            , selObject.Filial.Codigo, selObject.Ide), Tela.CancelarNFSe);

                        // Once the note is cancelled, the movement itself is passed to
                        // callDesefetivar.
                        callDesefetivar();
                    }

                    // Runs whether or not the cancel went through, so the fiscal-document list
                    // always reflects the dialog's outcome.
                    fillDocFiscais();
                }
                else
                {
                    throw new ExceptionFP("Encontre ou grave uma sequência antes");
                }

            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        
        private void biExportarNFSe_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            exportNFSe();
        }
        /// <summary>
        /// Opens the export dialog for the movement as an NFS-e. Unlike sendNFSe and printNfse, it
        /// runs no validEnviaNFe and does not read the movement back afterwards.
        /// </summary>
        private void exportNFSe()
        {
            try
            {
                if (lblSequencia.Label.ToString().isNotEmpty())
                {
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFSe;

                    SaidaUI_ExportarNFe uiExportarNFe = new SaidaUI_ExportarNFe(selObject);
                    uiExportarNFe.ShowDialog();
                }
                else
                {
                    throw new ExceptionFP("Encontre ou grave uma sequência antes");
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biPrintNFSe_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            printNfse();
        }
        /// <summary>
        /// Chooses what to do from the stored NFS-e situation. An empty or PENDENTE situation sends
        /// the note first through SaidaUIEnviarNFSe with true. AUTORIZADA prints through NFe_Print.
        /// Any other situation, for example a cancelled one, raises an ExceptionFP shown in the
        /// status bar.
        /// </summary>
        private void printNfse()
        {
            try
            {
                if (lblSequencia.Label.ToString().isNotEmpty())
                {
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFSe;

                    // validEnviaNFe runs before the branch, so it also applies to an already
                    // authorized note that is only being reprinted.
                    validEnviaNFe();
                    if (selObject.Dados_NFe.NFe_Situacao.isEmpty() || selObject.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.PENDENTE.toStringDescription()))
                    {
                        SaidaUIEnviarNFSe uiEnviarNFSe = new SaidaUIEnviarNFSe(selObject, true);
                        uiEnviarNFSe.ShowDialog();

                        // As in sendNFSe, the returned movement replaces selObject before the
                        // fiscal documents are refilled.
                        selObject = uiEnviarNFSe.selObject;

                        fillDocFiscais();
                    }
                    else if (selObject.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.AUTORIZADA.toStringDescription()))
                    {
                        NFe_Print uiPrintNFe = new NFe_Print(selObject);
                        uiPrintNFe.ShowDialog();
                    }
                    else
                    {
                        throw new ExceptionFP("Nota Fiscal deve estar Autorizada para impressão");
                    }
                }
                else
                {
                    throw new ExceptionFP("Encontre ou grave uma sequência antes");
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Copies the first commission client into its text box and name label. A zero Codigo shows
        /// as an empty box rather than "0". blnAlterado is raised on every call, including the call
        /// made after clienteComissao1LostFocus has already passed the change to
        /// MovimentoBLL.updateClienteComissao.
        /// </summary>
        private void fillClienteComissao1()
        {
            try
            {
                txtClienteComissao1.EditValue = selObject.ClienteComissionado1.Codigo.isNotZero() ? selObject.ClienteComissionado1.Codigo.ToString() : string.Empty;
                lblClienteComissao1__Nome.Label = selObject.ClienteComissionado1.Nome;
                blnAlterado = true;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void searchClienteComissao1_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            callSearchClienteComissao1(txtClienteComissao1.DisplayText);
        }
        /// <summary>
        /// Opens the client search as a child of this window, seeded with the text the box shows.
        /// Whatever selectedObject the search holds after closing becomes ClienteComissionado1.
        /// This path does not call MovimentoBLL.updateClienteComissao; only the lost-focus handler
        /// does.
        /// </summary>
        private void callSearchClienteComissao1(string start_filtro)
        {
            try
            {
                // The search window is disposed at the end of the using block, after its selection
                // has been read.
                using (Cliente_SearchUI _search = new Cliente_SearchUI(start_filtro, Cli_For.TIPO.Cliente, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.SAIDA))
                {
                    _search.Owner = this;
                    _search.ShowDialog();
                    selObject.ClienteComissionado1 = _search.selectedObject;
                    fillClienteComissao1();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// The Down arrow opens the search from the box, using its current text as the starting
        /// filter.
        /// </summary>
        private void txtClienteComissao1_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
            {
                callSearchClienteComissao1(txtClienteComissao1.DisplayText);
            }
        }
        private void txtClienteComissao1_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            clienteComissao1LostFocus();
        }
        /// <summary>
        /// Resolves the code typed in the box through Cli_ForBLL.get and stores the result as
        /// ClienteComissionado1. It then passes the movement to MovimentoBLL.updateClienteComissao
        /// before refilling, so the box ends up showing the stored client's code and name.
        /// </summary>
        private void clienteComissao1LostFocus()
        {
            try
            {
                selObject.ClienteComissionado1 = Cli_ForBLL.get(txtClienteComissao1.getLongValue());
                MovimentoBLL.updateClienteComissao(selObject);

                fillClienteComissao1();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Same as fillClienteComissao1 for the second commission client, with the same zero-code
        /// display and blnAlterado behaviour.
        /// </summary>
        private void fillClienteComissao2()
        {
            try
            {
                txtClienteComissao2.EditValue = selObject.ClienteComissionado2.Codigo.isNotZero() ? selObject.ClienteComissionado2.Codigo.ToString() : string.Empty;
                lblClienteComissao2__Nome.Label = selObject.ClienteComissionado2.Nome;
                blnAlterado = true;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void searchClienteComissao2_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            callSearchClienteComissao2(txtClienteComissao2.DisplayText);
        }
        /// <summary>
        /// Mirrors callSearchClienteComissao1 for ClienteComissionado2. Again, the choice only
        /// changes selObject here.
        /// </summary>
        private void callSearchClienteComissao2(string start_filtro)
        {
            try
            {
                using (Cliente_SearchUI _search = new Cliente_SearchUI(start_filtro, Cli_For.TIPO.Cliente, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.SAIDA))
                {
                    _search.Owner = this;
                    _search.ShowDialog();
                    selObject.ClienteComissionado2 = _search.selectedObject;
                    fillClienteComissao2();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void txtClienteComissao2_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
            {
                callSearchClienteComissao2(txtClienteComissao2.DisplayText);
            }
        }
        private void txtClienteComissao2_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            clienteComissao2LostFocus();
        }
        /// <summary>
        /// Mirrors clienteComissao1LostFocus. MovimentoBLL.updateClienteComissao receives the whole
        /// movement, which carries both commission clients.
        /// </summary>
        private void clienteComissao2LostFocus()
        {
            try
            {
                selObject.ClienteComissionado2 = Cli_ForBLL.get(txtClienteComissao2.getLongValue());
                MovimentoBLL.updateClienteComissao(selObject);

                fillClienteComissao2();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Rebinds the item grid to the list that MovimentoBaixaParcialBLL.filterListProdutos
        /// returns for the chosen filter and moves to the last row. It then recomputes the total
        /// with the same filter, so the grid and the total always describe the same items.
        /// </summary>
        private void filterListProdutos(Movimento.FILTRO_ITENS filtro)
        {
            try
            {
                gridControl.ItemsSource = MovimentoBaixaParcialBLL.filterListProdutos(selObject, filtro);
                gridControl.RefreshData();

                gridControl.View.MoveLastRow();

                exibeTotaisByFiltro(filtro);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void exibeTotaisByFiltro(Movimento.FILTRO_ITENS filtro)
        {
            // The total uses the standard "n" numeric format. Under en-US culture, 1234.5 displays
            // as 1,234.50.
            lblTotal_Final.Label = MovimentoBaixaParcialBLL.calcTotaisByFiltro(selObject, filtro).ToString("n");
        }

        private void BiEfetivaEstoqueParaEntrega_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callEfetivarEstoqueItem();
        }
        private void BiEstornaEstoqueParaEntrega_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callEfetivarEstornoItem();
        }
        /// <summary>
        /// Generates a new movement from the whole current one, using
        /// configTela.OperacaoGerarMovTotal. Unsaved edits block it unless the movement is already
        /// effective. The generated movement is reloaded by its Ide through MovimentoBLL.get and
        /// opened in a separate, non-modal SaidaUI, leaving this window open.
        /// </summary>
        private void BiGerarMovimentoTotal_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // The status bar is cleared first so that an earlier message is not taken for this
            // action's result.
            bStatus.Content = string.Empty;
            try
            {
                if (blnAlterado && !selObject.Efetivado)
                    throw new ExceptionFP("Sequência teve alterações, grave antes de prosseguir");

                Guid guid = MovimentoBaixaParcialBLL.gerarMovimentoTotal(selObject, configTela.OperacaoGerarMovTotal).Ide;

                SaidaUI uiSaida = new SaidaUI(MovimentoBLL.get(guid));
                uiSaida.Show();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Generates a movement only from the grid's selected rows, identified by their Ide values,
        /// using configTela.OperacaoGerarMovParcial. This movement's item list is refilled before
        /// the new window opens, so the rows show their state after the generation.
        /// </summary>
        private void BiGerarMovimentoItensSelecionados_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                if (blnAlterado && !selObject.Efetivado)
                    throw new ExceptionFP("Sequência teve alterações, grave antes de prosseguir");

                Guid guid = MovimentoBaixaParcialBLL.gerarMovimentoParcial(selObject, configTela.OperacaoGerarMovParcial
                    , gridControl.listIdesFromSelectedRows()).Ide;

                fillListProdutos();

                SaidaUI uiSaida = new SaidaUI(MovimentoBLL.get(guid));
                uiSaida.Show();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        
        /// <summary>
        /// Splits the selected item by a quantity taken from one of three dialogs. The row's Ide is
        /// looked up among ProdutosOnlyEntradaSaida. When none matches, an empty Movimento_Produto
        /// goes to validDesmembrarItem instead of null. A product conversion factor above zero
        /// selects FatorConversaoUI, a dimension sale selects the dimensions dialog, and anything
        /// else selects a plain quantity dialog. The split and list refill happen only when the
        /// chosen dialog returns true.
        /// </summary>
        private void BiDesmembrarItem_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                Guid ideMovProd = gridControl.getIdeFromSelectedItemAndValidateRow("Ide");
                Movimento_Produto produto = selObject.ProdutosOnlyEntradaSaida.Where(i => i.Ide.Equals(ideMovProd)).FirstOrDefault() ?? new Movimento_Produto();


                MovimentoBaixaParcialBLL.validDesmembrarItem(selObject, produto);

                if (produto.Produto.Fator.isGreaterThanZero())
                {
                    // Starts the conversion at 1, and the split uses the dialog's converted
                    // quantity.
                    SaidaUIs.FatorConversaoUI uiFatorConversao = new SaidaUIs.FatorConversaoUI(produto.Produto, 1) { Owner = this };
                    if (uiFatorConversao.ShowDialog().Value)
                    {
                        MovimentoBaixaParcialBLL.desmembrarItem(selObject, produto, uiFatorConversao.qtdeConvertida);
                        fillListProdutos();
                    }
                }
                else if (selProduto.isVendaPorDimensao())
                {
                    // This dialog is seeded with the window's selProduto and the txtQtde value,
                    // and its QtdeCalculada becomes the split quantity.
                    SaidaUIs.SaidaUIInformarDimensoes uiInformarDimensoes = new SaidaUIs.SaidaUIInformarDimensoes(selProduto, txtQtde.getDecimalValue()) { Owner = this };
                    if (uiInformarDimensoes.ShowDialog().Value)
                    {
                        MovimentoBaixaParcialBLL.desmembrarItem(selObject, produto, uiInformarDimensoes.QtdeCalculada);
                        fillListProdutos();
                    }
                }
                else
                {
                    SaidaUIs.SaidaUIDesmembrarItem uiDesmembrarItem = new SaidaUIs.SaidaUIDesmembrarItem(produto) { Owner = this };
                    if (uiDesmembrarItem.ShowDialog().Value)
                    {
                        MovimentoBaixaParcialBLL.desmembrarItem(selObject, produto, uiDesmembrarItem.Qtde);
                        fillListProdutos();
                    }
                }

            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void BiVerTodosMovimentosRelacionados_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Lists every movement related to this one, looked up by selObject.Ide, in a
                // non-modal window.
                SaidaUIs.SaidaUIMovimentoRelacionado uiMovimentoRelacionado = new SaidaUIs.SaidaUIMovimentoRelacionado(MovimentoBaixaParcialBLL.listTodosMovimentosRelacionados(selObject.Ide));
                uiMovimentoRelacionado.Show();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void BiVerMovimentoPai_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Opens the movement recorded as this one's parent, loaded by
                // MovimentoRelacionadoPai__Ide, in a new window.
                SaidaUI uiMovimentoPai = new SaidaUI(MovimentoBLL.get(selObject.MovimentoRelacionadoPai__Ide));
                uiMovimentoPai.Show();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void BiTodosItens_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // The five filter buttons all route through filterListProdutos and differ only in the
            // FILTRO_ITENS value.
            filterListProdutos(Movimento.FILTRO_ITENS.TODOS);
        }

        private void BiItensEfetivados_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            filterListProdutos(Movimento.FILTRO_ITENS.ITENS_EFETIVADOS);
        }

        private void BiItensNaoEfetivados_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            filterListProdutos(Movimento.FILTRO_ITENS.ITENS_NAO_EFETIVADOS);
        }

        private void BiItensGeradoMovimento_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            filterListProdutos(Movimento.FILTRO_ITENS.ITENS_GERADO_MOV);
        }

        private void BiItensNaoGeradoMovimento_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            filterListProdutos(Movimento.FILTRO_ITENS.ITENS_NAO_GERADO_MOV);

        }

        private void BiVerMovimentosRelacionadosItensSelecionados_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Collects, for each item of selObject.Produtos whose Ide is among the selected
                // rows, the Ide of that item's related movement. The list follows the item order
                // and may hold the same movement Ide more than once.
                IList<Guid> listMovItensSelecionados = selObject.Produtos.Where(i => gridControl.listIdesFromSelectedRows().Contains(i.Ide)).Select(i => i.MovimentoRelacionado__Ide).ToList();

                SaidaUIs.SaidaUIMovimentoRelacionado uiMovimentoRelacionado = new SaidaUIs.SaidaUIMovimentoRelacionado(MovimentoBaixaParcialBLL.listMovimentosRelacionados(listMovItensSelecionados));
                uiMovimentoRelacionado.Show();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void callPrintEtiquetas()
        {
            try
            {
                // Prints delivery labels for this movement alone, wrapped in a one-element list
                // and passed together with this window.
                SaidaUIs.SaidaUIEtiquetaEntrega uiEtiqueta = new SaidaUIs.SaidaUIEtiquetaEntrega(new List<Movimento>() { selObject }, this);
                uiEtiqueta.ShowDialog();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void btnEtiqueta_Click(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callPrintEtiquetas();
        }

        private void callGerenciarSituacao()
        {
            try
            {
                // Opens the situation dialog modally, owned by this window. selObject is passed in
                // and is not replaced afterwards.
                SaidaUIs.SaidaUIGerenciarSituacao uiGerenciarSituacao = new SaidaUIs.SaidaUIGerenciarSituacao(selObject) { Owner = this };
                uiGerenciarSituacao.ShowDialog();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void ThemedWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only raises isWindowClosing; the close itself is never cancelled here.
            isWindowClosing = true;
        }

        /// <summary>
        /// Maps keyboard shortcuts on key release. F2 runs saveForm(false) then
        /// selectButtonLiberar, F3 callFinanceiro, F4 printTicketTermica, F5 clearForm and F6
        /// callPrintEtiquetas. Ctrl+F runs callSearchSeq, Alt with D, T, X or R runs callDesconto,
        /// frete, calcPromocao or callRomaneio, and Ctrl+Alt+W runs callRecalcularImpostos.
        /// ExceptionFP messages go to the status bar, while any other exception appears in a
        /// message box.
        /// </summary>
        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.F2))
                {
                    // An exception from saveForm skips selectButtonLiberar, so the release button
                    // is only selected after a save that did not throw.
                    saveForm(false);
                    selectButtonLiberar();
                }

                else if (e.Key.Equals(Key.F3))
                    callFinanceiro();

                else if (e.Key.Equals(Key.F4))
                    printTicketTermica();

                else if (e.Key.Equals(Key.F5))
                    clearForm();

                else if (e.SystemKey.Equals(Key.D) && Keyboard.Modifiers.Equals(ModifierKeys.Alt))
                {
                    // WPF reports an Alt-modified key as Key.System with the real key in
                    // SystemKey, which is why the Alt shortcuts test SystemKey. Setting Handled
                    // stops the routed event from going further.
                    callDesconto();
                    e.Handled = true;
                }

                else if (e.SystemKey.Equals(Key.T) && Keyboard.Modifiers.Equals(ModifierKeys.Alt))
                {
                    frete();
                    e.Handled = true;
                }

                else if (e.Key.Equals(Key.F) && Keyboard.Modifiers.Equals(ModifierKeys.Control))
                {
                    callSearchSeq();
                    e.Handled = true;
                }

                else if (e.SystemKey.Equals(Key.X) && Keyboard.Modifiers.Equals(ModifierKeys.Alt))
                {
                    calcPromocao();
                    e.Handled = true;
                }
                else if (e.SystemKey.Equals(Key.R) && Keyboard.Modifiers.Equals(ModifierKeys.Alt))
                {
                    callRomaneio();
                    e.Handled = true;
                }

                else if (e.Key.Equals(Key.W) && Keyboard.Modifiers.HasFlag(ModifierKeys.Alt) & Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
                {
                    callRecalcularImpostos();
                    e.Handled = true;
                }


                else if (e.Key.Equals(Key.F6))
                {
                    callPrintEtiquetas();
                    e.Handled = true;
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

        private void ThemedWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            trataFoco();
        }

        private void BiGerenciarSituacao_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callGerenciarSituacao();
        }

        private void biAutorizadosDownloadXml_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callAutorizadosDownloadXml();
        }
        private void callAutorizadosDownloadXml()
        {
            try
            {
                // After the dialog closes, its selMovimento replaces selObject on every close.
                SaidaUIs.SaidaUIAutorizadosDownloadXml uiAutorizados = new SaidaUIs.SaidaUIAutorizadosDownloadXml(selObject);
                uiAutorizados.ShowDialog();

                selObject = uiAutorizados.selMovimento;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biCalcImposto_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callRecalcularImpostos();
        }
        /// <summary>
        /// Recalculates taxes, then the note total, then refills the item list. Unsaved edits block
        /// it only on a movement that is neither effective nor marked isNotEditable.
        /// </summary>
        private void callRecalcularImpostos()
        {
            try
            {
                if (blnAlterado && !selObject.Efetivado && !selObject.isNotEditable)
                    throw new ExceptionFP("Movimento teve alterações, grave antes de prosseguir.");

                MovimentoBLL.recalculoDeImposto(selObject);
                // calcTotalNota runs after MovimentoBLL.recalculoDeImposto so the total includes
                // the recalculated taxes.
                calcTotalNota();
                fillListProdutos();

                bStatus.Content = "Imposto recalculado.";
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }


        }

        private void biEtiquetaCarne_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Constructing CarnePrint with the movement is the whole action; no method is
                // called on the new object.
                new CarnePrint(selObject);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        
        private void txtCodigoOS_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            callSearchCodigoOS();
        }

        private void clearListMovimentosImportados()
        {
            // Empties MovimentoBLL.movimentosImportados, a list held on MovimentoBLL rather than
            // on this window.
            MovimentoBLL.movimentosImportados.Clear();
        }

        /// <summary>
        /// Public entry point, also reached by double-clicking txtCodigoOS. A confirmed dialog
        /// replaces selObject with the movement it found and fills the form with it. If that
        /// movement has an empty Ide, the status bar reports that the code matched no service
        /// order. The outer finally hides the splash screen on every exit, including after errors
        /// caught by the inner block.
        /// </summary>
        public void callSearchCodigoOS()
        {
            bStatus.Content = string.Empty;

            try
            {
                try
                {
                    SaidaUIs.SaidaUICodigoOS uiCodOS = new SaidaUIs.SaidaUICodigoOS(this);
                    uiCodOS.ShowDialog();

                    if (uiCodOS.DialogResult.Value)
                    {
                        selObject = uiCodOS.movimento;

                        fillForm(selObject);

                        if (selObject.Ide.isEmpty())
                            throw new ExceptionFP("Código não corresponde a uma ordem de serviço.");
                    }
                }
                catch (Exception ex)
                {
                    bStatus.Content = ex.getExceptionMessage();
                }
            }
            finally
            {
                Common.hideSplashScreen();
            }
        }

        private void biAtivarContingenciaNFe_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // Sets the NFe contingency flag on Login.get, not on selObject, and swaps the two
            // buttons so only the deactivating one is visible.
            Login.get.AtivarContingenciaNFe = true;
            biDesativarContingenciaNFe.IsVisible = true;
            biAtivarContingenciaNFe.IsVisible = false;
        }

        /// <summary>
        /// Opens the tax class of the first selected item's product in a non-modal ClasseImpostoUI.
        /// validSelectedRow runs before the first selected row handle is read. Errors show the
        /// complete exception message rather than the short one.
        /// </summary>
        private void biAbrirClasseImposto_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                validSelectedRow();

                // GetSelectedRowHandles returns an array. Element 0 is converted to an int handle
                // and used to fetch that row's object.
                object obj = tableView1.Grid.GetRow(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()));
                Movimento_Produto itemProduto = obj as Movimento_Produto;

                // When the row's product carries an empty ClasseImposto Ide, the full product is
                // reloaded through ProdutoBLL.get so the class can be looked up by its Ide.
                if (itemProduto.Produto.ClasseImposto.Ide.isEmpty())
                    itemProduto.Produto = ProdutoBLL.get(itemProduto.Produto.Ide);

                ClasseImposto classe = ClasseImpostoBLL.get(itemProduto.Produto.ClasseImposto.Ide);

                Estoque.ClasseImpostoUI uiClasseImposto = new Estoque.ClasseImpostoUI(classe);
                uiClasseImposto.Show();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void biDesativarContingenciaNFe_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // Reverses the activation: the flag is cleared and only the activating button is shown
            // again.
            Login.get.AtivarContingenciaNFe = false;
            biDesativarContingenciaNFe.IsVisible = false;
            biAtivarContingenciaNFe.IsVisible = true;
        }

        private void biEfetivar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Makes the movement effective as accounts receivable, with the stock check taken
                // from configTela.VerificarEstoque. The field locking, item list and effective
                // icon are refreshed only after this call returns, because an exception skips
                // straight to the status bar.
                MovimentoBLL.efetivarSaidaTransaction(selObject, Movimento_Financeiro.TIPO.CONTAS_RECEBER, configTela.VerificarEstoque);

                bloqueiaCamposParaMovimentosNaoEditaveis();
                fillListProdutos();
                fillIconEfetivado();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }
    }
}
