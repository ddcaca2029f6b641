/*
 * Adds the service-order, history, CF-e and customer-panel handlers to the SaidaUI window, all
 * working on the movement held in selObject and on the screen settings in configTela. Ribbon and
 * button handlers clear or set the status bar and delegate to call* helpers, which throw;
 * ExceptionFP messages go to bStatus, other exceptions mostly go to a MessageBox. Service-order
 * history loads into gridControl_OS through a paged InfiniteSource, whose static fetch reads the
 * shared filters clienteHistorico and idEquipamento. Those filters must be reset and set before
 * the source is built. CF-e actions first mark the movement's emission type as CFe, then open the
 * matching dialog and refresh the fiscal-document panel.
 */
using BLL;
using BLL.Configs;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using Entity;
using Entity.Enumerators;
using MibeVio.CRM;
using MibeVio.Estoque.TransferenciaUIs;
using System;
using System.Linq;
using System.Windows;
using Util;
using Util.Exceptions;
using Util.Extensions;
using DevExpress.Data.Linq;
using System.Data.Linq;
using DevExpress.Data.Async.Helpers;
using System.Windows.Controls;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Printing;
using MibeVio.Comercial.TransporteUIs.RomaneioUIs;
using System.Windows.Threading;
using DevExpress.Xpf.Data;
using DevExpress.Data;
using ConstantManager;

namespace MibeVio.Comercial
{
    /// <summary>
    /// Interação lógica para SaidaUI.xam
    /// </summary>
    public partial class SaidaUI : ThemedWindow
    {
        /// <summary>
        /// Opens the transfer linked to the selected movement in a separate, non-modal window, or
        /// shows a status message when there is none.
        /// </summary>
        private void biAbrirTransferencia_ItemClick(object sender, ItemClickEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                // An empty Guid means no transfer is linked, so the ExceptionFP ends up as a
                // status-bar message instead of an attempt to load a missing record.
                if (selObject.Transferencia__Ide.Equals(Guid.Empty))
                    throw new ExceptionFP("O movimento selecionado não está relaciondo a nenhuma transferência");

                TransferenciaUI transferenciaUI = new TransferenciaUI(TransferenciaBLL.get(selObject.Transferencia__Ide));
                transferenciaUI.Show();
            }
            catch (ExceptionFP ex)
            {
                this.bStatus.Content = Extensions.getExceptionMessage(ex);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Extensions.getExceptionMessage(ex));
            }
        }

        /// <summary>
        /// Sets the products tab header from tipoProduto so the tab names what can be searched; any
        /// other enum value leaves the current header unchanged.
        /// </summary>
        private void setLabelProdutos()
        {
            switch (tipoProduto)
            {
                case TipoBuscaProduto.ProdutosEServicos:
                    this.taiProdutos.Header = "Produtos / Serviços";
                    break;
                case TipoBuscaProduto.Produtos:
                    this.taiProdutos.Header = "Produtos";
                    break;
                case TipoBuscaProduto.Servicos:
                    this.taiProdutos.Header = "Serviços";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Closes the service order; validation errors from the business layer raised as
        /// ExceptionFP go to the status bar, and unexpected errors go to a MessageBox.
        /// </summary>
        private void biFecharOS_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                callFecharOS();
            }
            catch (ExceptionFP ex)
            {
                this.bStatus.Content = Extensions.getExceptionMessage(ex);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Extensions.getExceptionMessage(ex));
            }
        }

        /// <summary>
        /// Reopens a closed service order, with the same split between status-bar and MessageBox
        /// errors as the close handler.
        /// </summary>
        private void biReabrirOS_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                callReabrirOS();
            }
            catch (ExceptionFP ex)
            {
                this.bStatus.Content = Extensions.getExceptionMessage(ex);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Extensions.getExceptionMessage(ex));
            }
        }

        /// <summary>
        /// Opens the NF movement generated from this service order, with the same error routing as
        /// the other service-order buttons.
        /// </summary>
        private void biAbrirNF_OS_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                callAbrirNF_OS();
            }
            catch (ExceptionFP ex)
            {
                this.bStatus.Content = Extensions.getExceptionMessage(ex);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Extensions.getExceptionMessage(ex));
            }
        }

        /// <summary>
        /// Reopens the order with the configured default reopening status, then calls fillOS so the
        /// screen shows the new state before the success message is set.
        /// </summary>
        private void callReabrirOS()
        {
            this.bStatus.Content = string.Empty;
            try
            {
                Movimento_OSBLL.reabrir(selObject, configTela.SituacaoPadrao_Reabertura_OS);
                fillOS();
                this.bStatus.Content = "Ordem de serviço reaberta com sucesso";
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Opens the child movement that generates the NF in a modal SaidaUI. The current movement
        /// is reloaded by Ide only after that window closes, so changes made there appear here.
        /// </summary>
        private void callAbrirNF_OS()
        {
            this.bStatus.Content = string.Empty;
            try
            {
                // movFilho must already point to a movement; an empty Ide stops here with a
                // message instead of loading nothing.
                if (movFilho.Ide.Equals(Guid.Empty))
                    throw new ExceptionFP("Não existe movimento gerador de NF para a saída");
                Movimento mov = MovimentoBLL.get(movFilho.Ide);

                if (movFilho.Ide.Equals(Guid.Empty))
                    throw new ExceptionFP("Não foi possível encontrar movimento gerador de NF para a saída");

                SaidaUI saidaUI = new SaidaUI(mov);
                saidaUI.ShowDialog();
                // The movement is read again from the business layer because the modal window may
                // have changed related data; fillForm then redraws every section from the fresh
                // object.
                selObject = MovimentoBLL.get(selObject.Ide);
                fillForm(selObject);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Closes the order using the conclusion date typed in txtConclusao and the configured
        /// default closing status. It has no try block, so errors reach the calling handler, which
        /// shows them.
        /// </summary>
        private void callFecharOS()
        {
            this.bStatus.Content = string.Empty;

            DateTime dtConclusao = txtConclusao.DateTime;

            Movimento_OSBLL.fechar(selObject, configTela.SituacaoPadrao_Fechamento_OS, dtConclusao);
            fillOS();

            this.bStatus.Content = "Ordem de serviço fechada com sucesso";
        }

        /// <summary>
        /// Shows and configures one custom service-order field only when the configuration gives it
        /// a name. The mask is also used as the display format, so stored values are shown the same
        /// way they are typed. A field with an empty name stays as the caller left it, which is
        /// collapsed.
        /// </summary>
        private void customizeControlePersonalizadoOS(DevExpress.Xpf.LayoutControl.LayoutItem lly, TextEdit txt, CampoConfigOs configOs, string valueField)
        {
            if (configOs.CampoNome.isNotEmpty())
            {
                lly.Visibility = System.Windows.Visibility.Visible;
                lly.Label = configOs.CampoNome;
                txt.Mask = txt.DisplayFormatString = configOs.getMask();
                txt.MaskType = configOs.getMaskType();
                txt.MaskPlaceHolder = configOs.getPlaceHolder();

                txt.EditValue = valueField;
            }
        }

        /// <summary>
        /// Rebuilds the ten custom fields for the current service order.
        /// </summary>
        private void fillCampoPersonalizadoOS()
        {
            // Every field is collapsed first so that a field with no configured name, or a field
            // left over from a previously loaded order, is not shown.
            llyCampo1.Visibility = Visibility.Collapsed;
            llyCampo2.Visibility = Visibility.Collapsed;
            llyCampo3.Visibility = Visibility.Collapsed;
            llyCampo4.Visibility = Visibility.Collapsed;
            llyCampo5.Visibility = Visibility.Collapsed;
            llyCampo6.Visibility = Visibility.Collapsed;
            llyCampo7.Visibility = Visibility.Collapsed;
            llyCampo8.Visibility = Visibility.Collapsed;
            llyCampo9.Visibility = Visibility.Collapsed;
            llyCampo10.Visibility = Visibility.Collapsed;

            // The configuration is read again on each call and kept in osConfig. Field N of the
            // configuration then drives layout item N, editor N and the order's stored value N.
            osConfig = DadosOSConfigBLL.get();

            customizeControlePersonalizadoOS(llyCampo1, txtCampo1, osConfig.Campo1, selObject.Movimento_OS.Campo1);
            customizeControlePersonalizadoOS(llyCampo2, txtCampo2, osConfig.Campo2, selObject.Movimento_OS.Campo2);
            customizeControlePersonalizadoOS(llyCampo3, txtCampo3, osConfig.Campo3, selObject.Movimento_OS.Campo3);
            customizeControlePersonalizadoOS(llyCampo4, txtCampo4, osConfig.Campo4, selObject.Movimento_OS.Campo4);
            customizeControlePersonalizadoOS(llyCampo5, txtCampo5, osConfig.Campo5, selObject.Movimento_OS.Campo5);
            customizeControlePersonalizadoOS(llyCampo6, txtCampo6, osConfig.Campo6, selObject.Movimento_OS.Campo6);
            customizeControlePersonalizadoOS(llyCampo7, txtCampo7, osConfig.Campo7, selObject.Movimento_OS.Campo7);
            customizeControlePersonalizadoOS(llyCampo8, txtCampo8, osConfig.Campo8, selObject.Movimento_OS.Campo8);
            customizeControlePersonalizadoOS(llyCampo9, txtCampo9, osConfig.Campo9, selObject.Movimento_OS.Campo9);
            customizeControlePersonalizadoOS(llyCampo10, txtCampo10, osConfig.Campo10, selObject.Movimento_OS.Campo10);
        }


        /// <summary>
        /// Supplies one page of history rows to the grid. It is static, so it depends on the shared
        /// filters clienteHistorico and idEquipamento set before the source was created. The page
        /// size is the user's Linhas setting, and more rows are assumed only when a full page came
        /// back. For example, with Linhas = 50, a page of 50 asks for another fetch and a page of
        /// 37 ends scrolling. If the last page holds exactly 50 rows, one more fetch returns
        /// nothing.
        /// </summary>
        private static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            var tables = Movimento_OSBLL.listHistoricoSQL(customOrderBy(e), e.Skip, Login.get.User.Linhas, clienteHistorico, idEquipamento);

            var result = tables.ToArray();

            return new FetchRowsResult(result, tables.Count == Login.get.User.Linhas);
        }

        /// <summary>
        /// Turns the grid's sort definitions into an SQL ORDER BY list. Each grid property name
        /// goes through MovimentoBLL.getCustomOrderByName, and entries are joined with ", ". For
        /// example, sorting A ascending then B descending gives "mapA ASC, mapB DESC". With no sort
        /// it returns an empty string.
        /// </summary>
        private static string customOrderBy(FetchRowsEventArgs e)
        {
            if (e.SortOrder.Length != 0)
            {
                string sqlQuery = string.Empty;
                foreach (SortDefinition sort in e.SortOrder)
                {
                    var customName = MovimentoBLL.getCustomOrderByName(sort.PropertyName);

                    // The separator is empty only for the first entry, so the list never starts
                    // with a comma.
                    string separator = string.IsNullOrEmpty(sqlQuery) ? string.Empty : ", ";
                    sqlQuery += sort.Direction == System.ComponentModel.ListSortDirection.Ascending ? separator + customName + " ASC" : separator + customName + " DESC";
                }

                return sqlQuery;
            }
            else
                return string.Empty;
        }


        /// <summary>
        /// Replaces the history grid's source with a new InfiniteSource of Movimento rows, which
        /// fetches pages on demand through FetchRows.
        /// </summary>
        private void updateGridOS()
        {
            InfiniteSource source = new InfiniteSource()
            {
                ElementType = typeof(Entity.Movimento)
            };

            // Each source is disposed when the window unloads. Each call adds its own Unloaded
            // handler, so every source created during the window's life is disposed then.
            Unloaded += delegate { source.Dispose(); };

            // FetchRows returns a FetchRowsResult; its rows and more-rows flag are copied into the
            // event arguments, which is how InfiniteSource receives the page.
            source.FetchRows += delegate (object o, FetchRowsEventArgs e)
            {
                FetchRowsResult result = FetchRows(e);
                e.Result = result.Rows;
                e.HasMoreRows = result.HasMoreRows;
            };

            gridControl_OS.ItemsSource = source;
        }

        /// <summary>
        /// Builds the history source and switches to the history tab. Errors are shown in the
        /// status bar and are not rethrown.
        /// </summary>
        private void callBuscarHistorico()
        {
            try
            {
                updateGridOS();
                historicoTabFocus();
            }
            catch (Exception ex)
            {
                bStatus.Content = Extensions.getExceptionMessage(ex);
            }
        }

        private void linq_GetQueryable(object sender, DevExpress.Data.Linq.GetQueryableEventArgs e)
        {
            try
            {
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Disposes the data context carried in the event's Tag when the grid releases a queryable.
        /// </summary>
        private void linq_DismissQueryable(object sender, DevExpress.Data.Linq.GetQueryableEventArgs e)
        {
            ((ormDataContext)e.Tag).Dispose();
        }

        /// <summary>
        /// The history grid sits on a sub-tab of the details tab, so the outer tab is selected
        /// first and then the inner one.
        /// </summary>
        private void historicoTabFocus()
        {
            tabPrincipal.SelectedItem = taiDetalhesOS;
            tabDadosOS.SelectedItem = taiHistorico;
        }

        /// <summary>
        /// Clears both history filters so that searching by customer and searching by equipment
        /// never apply together.
        /// </summary>
        private void callHistoricoOS()
        {
            try
            {
                clienteHistorico = Guid.Empty;
                idEquipamento = string.Empty;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Filters history by the selected movement's customer. The filters are reset first, and an
        /// empty customer Ide stops with a message before any grid source is built.
        /// </summary>
        private void callHistoricoOSPorCliente()
        {
            try
            {
                callHistoricoOS();
                clienteHistorico = selObject.Cli_For.Ide;

                if (clienteHistorico.Equals(Guid.Empty))
                    throw new ExceptionFP("Não foi possível selecionar o cliente para pesquisa de histórico");

                callBuscarHistorico();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Filters history by equipment, using the text currently shown in custom field 1 as the
        /// equipment identifier. Empty text stops with a message.
        /// </summary>
        private void callHistoricoOSPorEquipamento()
        {
            try
            {
                callHistoricoOS();
                idEquipamento = txtCampo1.DisplayText;

                if (string.IsNullOrEmpty(idEquipamento))
                    throw new ExceptionFP("Selecione uma orderm de serviço que informe um identificador de equipamento");

                callBuscarHistorico();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs the customer history search; any exception, not only ExceptionFP, is shown in the
        /// status bar.
        /// </summary>
        private void biHistCliente_ItemClick(object sender, ItemClickEventArgs e)
        {
            bStatus.Content = string.Empty;

            try
            {
                callHistoricoOSPorCliente();
            }
            catch (Exception ex)
            {
                bStatus.Content = Extensions.getExceptionMessage(ex);
            }
        }

        private void biHistEqpto_ItemClick(object sender, ItemClickEventArgs e)
        {
            bStatus.Content = string.Empty;

            try
            {
                callHistoricoOSPorEquipamento();
            }
            catch (Exception ex)
            {
                bStatus.Content = Extensions.getExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Hides the loading panel and reports an empty result in the status bar, or clears the
        /// status when rows are visible.
        /// </summary>
        private void gridControl_AsyncOperationCompleted(object sender, System.Windows.RoutedEventArgs e)
        {
            this.gridControl_OS.ShowLoadingPanel = false;
            this.bStatus.Content = gridControl.VisibleRowCount.Equals(0) ? "Nenhum registro localizado" : String.Empty;
        }

        /// <summary>
        /// Shows a blank cell instead of the default date for the three service-order date columns.
        /// A non-null value in these columns is unboxed as DateTime.
        /// </summary>
        private void gridControl_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column.FieldName.Equals("MovimentoOS__DataCadastro") ||
                e.Column.FieldName.Equals("MovimentoOS__DataPrevisao") ||
                e.Column.FieldName.Equals("MovimentoOS__DataConclusao"))
            {
                if (e.Value != null)
                {
                    if (((DateTime)e.Value).isDefaultDate())
                        e.DisplayText = string.Empty;
                }
            }
        }

        /// <summary>
        /// Shows the loading panel while the grid fetches rows asynchronously; the completed
        /// handler hides it again.
        /// </summary>
        private void gridControl_AsyncOperationStarted(object sender, System.Windows.RoutedEventArgs e)
        {
            this.gridControl_OS.ShowLoadingPanel = true;
        }

        /// <summary>
        /// Double-clicking a history row opens that movement.
        /// </summary>
        private void tableView_OS_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            callEdit();
        }

        /// <summary>
        /// Checks that a row is selected, reads its Ide, loads the full movement and opens it in a
        /// new non-modal SaidaUI. Any failure, including having no selection, appears in the status
        /// bar.
        /// </summary>
        private void callEdit()
        {
            bStatus.Content = string.Empty;
            try
            {
                validSelectedRowOS();

                Guid Ide = gridControl_OS.getValueFromRow<Guid>(tableView_OS, "Ide");
                Movimento movimento = MovimentoBLL.get(Ide);
                SaidaUI saidaUI = new SaidaUI(movimento);
                saidaUI.Show();
            }
            catch (Exception ex)
            {
                bStatus.Content = Extensions.getExceptionMessage(ex);
            }
        }

        /// <summary>
        /// A form button that runs the same equipment history search as the ribbon item.
        /// </summary>
        private void btnHistoricoPorEqpto_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            try
            {
                callHistoricoOSPorEquipamento();
            }
            catch (Exception ex)
            {
                bStatus.Content = Extensions.getExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Prints the service-order ticket after validation; errors go to the status bar.
        /// </summary>
        private void biImprimirTicketOS_ItemClick(object sender, ItemClickEventArgs e)
        {
            bStatus.Content = string.Empty;

            try
            {
                callImprimirOS();
            }
            catch (Exception ex)
            {
                bStatus.Content = Extensions.getExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Builds an NF movement from the current service order with the configured default NF
        /// operation and opens it modally. The current movement is then reloaded and the form
        /// redrawn, so the new link to the NF shows up.
        /// </summary>
        private void callGerarNF_OS()
        {
            bStatus.Content = string.Empty;
            try
            {
                // Gerar um movimento de saída para NF, podendo ser NFe ou NFCe

                Movimento movimentoNF = MovimentoBLL.gerarMovimentoParaNF_OS(selObject, configTela.OperacaoPadraoNF);

                SaidaUI saidaUI = new SaidaUI(movimentoNF);
                saidaUI.ShowDialog();
                selObject = MovimentoBLL.get(selObject.Ide);
                fillForm(selObject);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Prints a thermal ticket in the OS layout only after validImprimirOS passes.
        /// </summary>
        private void callImprimirOS()
        {
            try
            {
                validImprimirOS();
                printTicketTermica(LayoutImpressao.TIPO_IMPRESSAO_TICKET.OS);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Printing needs a saved movement (non-empty Ide) that is also a service order; each
        /// failed check throws ExceptionFP with its own message.
        /// </summary>
        private void validImprimirOS()
        {
            if (selObject.Ide.Equals(Guid.Empty))
                throw new ExceptionFP("Encontre ou grave uma sequência antes");

            if (!selObject.isOrdemServico())
                throw new ExceptionFP("O movimento selecionado não é uma ordem de serviço");
        }

        /// <summary>
        /// Sends the current movement as a CF-e. A non-empty sequence label is taken as proof that
        /// a saved movement is loaded.
        /// </summary>
        private void biEnviarCFeSat_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    // The movement's operation must allow CF-e before anything is changed on the
                    // movement.
                    if (!selObject.Operacao.PermiteEmitirCfe)
                        throw new ExceptionFP("Operação não permite a emissão de CF-e");

                    // The emission type must be set to CFe before the dialog opens, because the
                    // dialog receives this same object.
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.CFe;

                    SaidaUI_EnviarNFe uiEnviarNFe = new SaidaUI_EnviarNFe(selObject, false, true, configTela.PrintChaveAcesso);
                    uiEnviarNFe.ShowDialog();
                    // The dialog may replace the movement with updated fiscal data, so its
                    // selObject is taken back before the fiscal panel is refreshed.
                    selObject = uiEnviarNFe.selObject;
                    fillDocFiscais();
                }
                else
                    bStatus.Content = "Encontre ou grave uma sequência antes";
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
        /// Cancels an issued CF-e and, after a successful cancellation, reverses the movement's
        /// posting here, or asks the user to do it on the terminal.
        /// </summary>
        private void biCancelarCFeSat_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.CFe;

                    // The check requires a status code of exactly 6000; any other code throws
                    // before the permission check or the dialog.
                    if (!selObject.Dados_NFe.Codigo_Status.Equals(6000))
                        throw new ExceptionFP("Cupom Fiscal Eletrônico deve estar Autorizado para ser cancelado");

                    // The user's cancel permission is checked only after the status check, so an
                    // unauthorized user sees the status message first when both fail.
                    CommonBLL.valPermissao(Tela.Cancelar_CFe, Tipo.Cancelamento);

                    SaidaUI_CancelarNFe uiCancelarNFe = new SaidaUI_CancelarNFe(selObject);
                    uiCancelarNFe.ShowDialog();

                    // Cancelado is read after the dialog closes. When it is still false, nothing
                    // is logged or reversed, and only the fiscal panel is refreshed.
                    if (selObject.Dados_NFe.Cancelado)
                    {
                        LogBLL.save(Tipo.Cancelamento, "Cancelou CF-e saída Filial " + selObject.Filial.Codigo.ToString() + " Ide " + selObject.Ide.ToString(), Tela.Cancelar_NFCe);
                        // Without the bridge server the movement is reversed locally; with it, the
                        // user is told to do it on the terminal.
                        if (!Login.get.BridgeServer)
                            callDesefetivar();
                        else
                            MessageBox.Show("Desefetive o movimento no terminal");
                    }

                    fillDocFiscais();
                }
                else
                    bStatus.Content = "Encontre ou grave uma sequência antes";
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
        /// Double-clicking the access key copies the text shown in the item to the clipboard.
        /// </summary>
        private void biChaveCFe_ItemDoubleClick(object sender, ItemClickEventArgs e)
        {
            Clipboard.SetText(biChaveCFe.Content.ToString());
        }

        private void biChaveCancelamentoCFe_ItemDoubleClick(object sender, ItemClickEventArgs e)
        {
            Clipboard.SetText(biChaveCancelamentoCFe.Content.ToString());
        }

        /// <summary>
        /// Opens the e-mail dialog for an authorized CF-e, then refreshes the fiscal panel.
        /// </summary>
        private void biEmailCFe_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.CFe;

                    // Situation is compared with the AUTORIZADA enum value cast to char and turned
                    // into a one-character string.
                    if (selObject.Dados_NFe.NFe_Situacao.Equals(((char)Movimento_NFe.SITUACAO.AUTORIZADA).ToString()))
                    {
                        SaidaUI_Enviar_EmailNFe uiEnviarEmail = new SaidaUI_Enviar_EmailNFe(selObject);
                        uiEnviarEmail.ShowDialog();
                    }
                    else
                        throw new ExceptionFP("Cupom Fiscal deve estar Autorizada");

                    fillDocFiscais();
                }
                else
                {
                    bStatus.Content = "Encontre ou grave uma sequência antes";
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = Extensions.getExceptionMessage(ex);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Extensions.getExceptionMessage(ex));
            }
        }

        private void biPrintCFe_ItemClick(object sender, ItemClickEventArgs e)
        {
            printCfe();
        }

        /// <summary>
        /// Prints the CF-e, or sends it first when it has never been sent.
        /// </summary>
        private void printCfe()
        {
            try
            {
                if (!string.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    if (!selObject.Operacao.PermiteEmitirCfe)
                        throw new ExceptionFP("Operação não permite a emissão de CF-e");

                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.CFe;

                    // An empty situation means the CF-e was never sent, so the send dialog opens
                    // with print-oriented flags instead of printing directly.
                    if (string.IsNullOrEmpty(selObject.Dados_NFe.NFe_Situacao))
                    {
                        SaidaUI_EnviarNFe uiEnviarNFe = new SaidaUI_EnviarNFe(selObject, true, false, configTela.PrintChaveAcesso);
                        uiEnviarNFe.ShowDialog();
                        selObject = uiEnviarNFe.selObject;
                        fillDocFiscais();
                    }
                    else
                    {
                        // Here the situation is compared with the enum's string description; only
                        // authorized or cancelled coupons are printed.
                        if (selObject.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.AUTORIZADA.toStringDescription()) ||
                            selObject.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.CANCELADA.toStringDescription()))
                            TicketBLL.printCfe(selObject, false);
                        else
                            throw new ExceptionFP("Cupom Fiscal Eletrônico deve estar autorizado para impressão");
                    }
                }
                else
                    bStatus.Content = "Encontre ou grave uma sequência antes";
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
        /// Opens the export dialog for an authorized or cancelled CF-e; any other situation throws
        /// ExceptionFP.
        /// </summary>
        private void biExportarCFe_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.CFe;

                    if (selObject.Dados_NFe.NFe_Situacao.Equals(((char)Movimento_NFe.SITUACAO.AUTORIZADA).ToString()) ||
                        selObject.Dados_NFe.NFe_Situacao.Equals(((char)Movimento_NFe.SITUACAO.CANCELADA).ToString()))
                    {
                        SaidaUI_ExportarNFe uiExportar = new SaidaUI_ExportarNFe(selObject);
                        uiExportar.ShowDialog();
                    }
                    else
                        throw new ExceptionFP("Cupom Fiscal Eletrônico deve estar Autorizada ou Cancelada para ser exportada");
                }
                else
                    bStatus.Content = "Encontre ou grave uma sequência antes";
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = Extensions.getExceptionMessage(ex);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Extensions.getExceptionMessage(ex));
            }
        }

        /// <summary>
        /// Opens the packing-list window for the current movement after
        /// MovimentoBLL.isSaveMovimento has run on it. Any exception is shown in the status bar,
        /// and fillRomaneio refreshes the panel once the window closes.
        /// </summary>
        private void callRomaneio()
        {
            try
            {
                MovimentoBLL.isSaveMovimento(selObject);

                // An existing packing list is fully loaded, with its related movements, before it
                // is passed to the window. A new one is passed as it stands.
                if (selObject.Romaneio.Ide.isNotEmpty())
                    selObject.Romaneio = RomaneioBLL.fillFullWithMovimentoRelacionado(selObject.Romaneio);

                RomaneioUI romaneioUI = new RomaneioUI(null, selObject);
                romaneioUI.ShowDialog();
                fillRomaneio();
            }
            catch (Exception ex)
            {
                bStatus.Content = (ex.getExceptionMessage());
            }
        }

        private void BiRomaneio_ItemClick(object sender, ItemClickEventArgs e)
        {
            callRomaneio();
        }

        /// <summary>
        /// Opens the customer window for the movement's customer with three fixed flags, modally.
        /// </summary>
        private void BtnContaEmAberto_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                this.bStatus.Content = string.Empty;
                ClienteUI clienteUI = new ClienteUI(this.selObject.Cli_For, false, true, true);
                clienteUI.ShowDialog();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Shows the open-accounts button only when the screen setting asks for overdue checks and
        /// the bridge check finds the customer in arrears. The &amp;&amp; stops the remote check
        /// from running when the setting is off.
        /// </summary>
        private void fillContasEmAberto()
        {
            try
            {
                this.bStatus.Content = string.Empty;
                btnContaEmAberto.Visibility = configTela.VerificarContasVencidas && Cli_ForBLL.checkEmAtrasoByBridge(selObject.Cli_For, ClientePadrao.Ide) ? Visibility.Visible : Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Shows the available credit when configured. The value is the customer's credit limit
        /// minus the total debt from the server. For example, a limit of 1000 and a debt of 250
        /// show 750.00, with the full limit in the tooltip. A result of zero or less keeps the item
        /// collapsed.
        /// </summary>
        private void fillLimiteDisponivel()
        {
            try
            {
                this.bStatus.Content = string.Empty;
                llyLimite.Visibility = Visibility.Collapsed;

                if (configTela.VerificarLimiteCredito)
                {
                    decimal limiteDisp = this.selObject.Cli_For.Limite_Credito - Financeiro_ContaBLL.getTotalDebitoServer(this.selObject.Cli_For);
                    if (limiteDisp > 0)
                    {
                        llyLimite.Visibility = Visibility.Visible;
                        llyLimite.ToolTip = "Limite disponível.\nLimite total: " + this.selObject.Cli_For.Limite_Credito.ToString("n2");
                        lblLimite.Label = limiteDisp.ToString("n2");
                    }
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Pops up the customer's notes once. It only runs when enabled, when no popup is pending,
        /// when the movement is not posted, when the window is not closing, and for a real customer
        /// that is neither code 1 nor the default customer and has non-blank notes.
        /// </summary>
        private void fillClienteObs()
        {
            if (configTela.ExibirObsCliente && clienteHandler && !selObject.Efetivado && !isWindowClosing && selObject.Cli_For.Codigo.isNotZero() && !selObject.Cli_For.Codigo.Equals(1) && !selObject.Cli_For.Codigo.Equals(ClientePadrao.Codigo)
                && selObject.Cli_For.Obs.isNotEmpty() && !string.IsNullOrWhiteSpace(selObject.Cli_For.Obs))
            {
                // clienteHandler is cleared before the popup is queued and restored only after it
                // closes, so repeated customer changes do not stack several popups.
                clienteHandler = false;
                // SystemIdle priority delays the MessageBox until the dispatcher has finished
                // pending work, such as the rest of the form refresh.
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, (Action)(() =>
                {
                    MessageBox.Show(selObject.Cli_For.Obs);
                    clienteHandler = true;
                }));
            }
        }

        /// <summary>
        /// Opens the settlement-date dialog for the movement. For a loan operation whose settlement
        /// date is still the default, it throws before the dialog's object is taken back and the
        /// product list refilled.
        /// </summary>
        private void callDataAcertoEmprestimo()
        {
            AcertoEmprestimoUIs.AcertoEmprestimoUI_DataAcerto uiDataAcerto = new AcertoEmprestimoUIs.AcertoEmprestimoUI_DataAcerto(this.selObject);
            uiDataAcerto.ShowDialog();

            if (this.selObject.DataAcerto.isDefaultDate() && this.selObject.Operacao.isEmprestimo())
                throw new ExceptionFP("É necessário informar a data de acerto para operações do tipo empréstimo");

            this.selObject = uiDataAcerto.selObject;
            this.fillListProdutos();
        }

        private void biDataAcertoEmprestimo_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                callDataAcertoEmprestimo();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = Extensions.getExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Sends the service invoice (NFSe) through sendNFSe.
        /// </summary>
        private void biEnviarNFSe_ItemClick(object sender, ItemClickEventArgs e)
        {
            sendNFSe();
        }
    }
}
