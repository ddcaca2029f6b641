/*
 * Code-behind for a WPF user control that manages delivery orders in two modes. The management
 * layout lists delivery movements in gridControlPedidos, filtered by delivery status, with actions
 * to confirm preparation, dispatch and cancel. The return layout lists couriers as tiles; picking
 * a tile loads that courier's dispatched orders into gridControlEntregas and sums their totals.
 * Click handlers clear the host's result message, call a private helper, and show any exception
 * through the host (principal) rather than letting it escape. State carries between calls:
 * statusFiltro holds the last filter, selEntregador the chosen courier, and listMovimentos the
 * orders behind the totals and the return confirmation; initializeWindow must run to show the
 * first layout and load data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Xpf.LayoutControl;
using Entity;
using Entity.Enumerators;
using Util.Exceptions;
using BLL;
using DevExpress.Xpf.Grid;
using Util.Extensions;
using static Entity.Extensions;

namespace Gourmet
{
    /// <summary>
    /// Interação lógica para DeliveryManagementView.xam
    /// </summary>
    public partial class DeliveryManagementView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Chooses which button set fillBotoes makes visible: MANAGEMENT for the order grid,
        /// RETORNO for the courier return screen.
        /// </summary>
        public enum COMPORTAMENTO_BOTOES { MANAGEMENT, RETORNO }
        private Principal principal;
        /// <summary>
        /// Distance passed to the scrollUp/scrollDown extensions on svrEntregadores for each
        /// courier arrow click.
        /// </summary>
        private double rangeScroll = 110;
        /// <summary>
        /// Passed to App.resizeSimpleButtons on every Loaded event and replaced by its return
        /// value, so the result of one Loaded event is seen by the next.
        /// </summary>
        private bool buttonResized = false;
        /// <summary>
        /// Null means no status filter. Only updateLinq sets it; cancelaDelivery and
        /// btnGerenciarDelivery_Click pass it back so the grid reloads with the same filter.
        /// </summary>
        private Entity.Movimento_Delivery_Status.DELIVERY_STATUS? statusFiltro;
        /// <summary>
        /// Orders shown in the return grid, read by atualizaTotais and handed to the host on return
        /// confirmation. It is set to an empty list by zerarTotais or to the query result by
        /// fillListEntregas.
        /// </summary>
        private List<Entity.Movimento> listMovimentos;

        /// <summary>
        /// Marcado brushes mark the selected courier tile (blue background, white text) and
        /// Desmarcado ones the reverse; btnEntregador_Click compares brush strings against
        /// backgroundDesmarcado to tell whether a tile is selected.
        /// </summary>
        private System.Windows.Media.Brush backgroundMarcado;
        private System.Windows.Media.Brush backgroundDesmarcado;
        private System.Windows.Media.Brush foregroundMarcado;
        private System.Windows.Media.Brush foregroundDesmarcado;

        /// <summary>
        /// Courier whose dispatched orders fill the return grid; a fresh Funcionario is assigned
        /// whenever no courier is selected.
        /// </summary>
        private Funcionario selEntregador;

        public DeliveryManagementView(Principal principal)
        {
            InitializeComponent();
            backgroundDesmarcado = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)FindResource("WhiteColor"));
            foregroundDesmarcado = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)FindResource("BlueColor"));
            backgroundMarcado = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)FindResource("BlueColor"));
            foregroundMarcado = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)FindResource("WhiteColor"));
            principal.clearResult();
            // Must be assigned before changeTheme, which calls the principal field at its end.
            this.principal = principal;
            principal.configHeaderViews(lblPartnerTelefone, lblPartnerNome);
            changeTheme(Theme.Dark);
        }

        /// <summary>
        /// App.valCurrentUserActive runs first, so if it throws, neither the layout nor the order
        /// list is loaded. Passing null loads every status and resets statusFiltro.
        /// </summary>
        public void initializeWindow()
        {
            try
            {
                App.valCurrentUserActive();
                showLayManagement();
                updateLinq(null);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Marks the orders ready for delivery in one BLL transaction, then reports success,
        /// redraws the grid and clears the selection. updateLinq is not called here, so the list is
        /// not queried again.
        /// </summary>
        private void callConfirmarPrepacao(List<Entity.Movimento> movs)
        {
            principal.clearResult();
            try
            {
                DeliveryBLL.setProntoPraEntregaTransaction(movs, true);
                atualizaTelaAposAlterarStatus();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// When the logged-in user holds the Cancelar_Delivery permission, the cancellation runs at
        /// once under that user. Otherwise this method only opens the host's user/password prompt
        /// for that screen and permission, and nothing is cancelled in that branch.
        /// </summary>
        public void callCancelaDelivery()
        {
            try
            {
                if (CommonBLL.valPermissao(Tela.Cancelar_Delivery, Tipo.PERMISSAO, Login.get.User))
                {
                    cancelaDelivery(Login.get.User);
                }
                else
                {
                    principal.callInputUserAndPassword("Cancelar delivery", Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_DELIVERY_TELA_GERENCIAR_DELIVERY, Tela.Cancelar_Delivery, Tipo.PERMISSAO, false);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Enters return mode: clears the courier selection and the return grid, shows the return
        /// layout and button set, reloads the courier tiles and zeroes the totals.
        /// callConfirmarRetorno also calls it to reset the screen after a return.
        /// </summary>
        private void callRetornoDelivery()
        {
            try
            {
                selEntregador = new Funcionario();
                gridControlEntregas.ItemsSource = null;
                showLayRetorno();
                fillEntregadores();
                zerarTotais();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// With an empty list every sum is 0, so the count shows "0" and each amount zero with two
        /// decimals.
        /// </summary>
        private void zerarTotais()
        {
            listMovimentos = new List<Entity.Movimento>();
            atualizaTotais();
        }


        /// <summary>
        /// btnEntregador_Click casts each tile's Content to Movimento and reads Delivery.Entregador
        /// from it.
        /// </summary>
        private void fillEntregadores()
        {
            icEntregadores.ItemsSource = MovimentoBLL.getListMovimentosAgrupadosPorEntregador();
        }

        /// <summary>
        /// Takes the user the cancellation is recorded under. selecionarMovimentos throws when no
        /// row is selected, so the BLL call is skipped and the catch hides the splash before
        /// rethrowing; finally hides it on every path. After success the grid is reloaded with the
        /// remembered statusFiltro.
        /// </summary>
        public void cancelaDelivery(Entity.Funcionario f)
        {
            try
            {
                App.setSplashScreen("cancelando...", true);
                DeliveryBLL.cancelListDeliveryTransaction(selecionarMovimentos(), f);
                updateLinq(statusFiltro);
                principal.setResult("Operação concluída com sucesso");
            }
            catch
            {
                App.hideSplashScreen();
                throw;
            }
            finally
            {
                App.hideSplashScreen();
            }
        }

        /// <summary>
        /// Throws ExceptionFP naming the movement's Sequencia when MovimentoBLL.isEfetivado(o,
        /// false) returns true.
        /// </summary>
        private void validCancelarDelivery(Movimento o)
        {
            if (MovimentoBLL.isEfetivado(o, false))
                throw new ExceptionFP(String.Format("Movimento {0} já está efetivado. Não é possível cancelar", o.Sequencia));
        }

        /// <summary>
        /// Redraws gridControlPedidos from its current ItemsSource and clears the selection so
        /// stale rows are not acted on twice.
        /// </summary>
        private void atualizaTelaAposAlterarStatus()
        {
            principal.setResult("Operação concluída com sucesso");
            gridControlPedidos.RefreshData();
            gridControlPedidos.UnselectAll();
        }

        /// <summary>
        /// Collapses all sixteen action buttons; each belongs to exactly one fillBotoes case, so
        /// hiding all and then filling one case shows only that mode's set.
        /// </summary>
        private void hideAllButtons()
        {
            btnTodosPedidos.Visibility = btnEmPrepapacao.Visibility = btnProntoParaEntrega.Visibility =
            btnSaiuParaEntrega.Visibility = btnBaixa.Visibility = btnSelecionarTodos.Visibility =
            btnDeselecionarTodos.Visibility = btnCancelarDelivery.Visibility = btnConfirmarPrepracao.Visibility =
            btnDespacharDelivery.Visibility = btnRetornoDelivery.Visibility = btnGerenciarDelivery.Visibility =
            btnVoltar.Visibility = btnConfirmarRetorno.Visibility = btnAtualizarEntregadores.Visibility =
            btnEditarPedido.Visibility = Visibility.Collapsed;
        }

        private void hideAllLayouts()
        {
            // Hidden, unlike Collapsed, keeps the legend's layout space reserved while it is
            // invisible.
            layDeliveryManagement.Visibility = layRetornoDelivery.Visibility = Visibility.Collapsed;
            layLegendas.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Hiding first and then showing keeps the two layouts and button sets from ever being
        /// visible together.
        /// </summary>
        private void showLayManagement()
        {
            hideAllButtons();
            hideAllLayouts();
            layDeliveryManagement.Visibility = Visibility.Visible;
            layLegendas.Visibility = Visibility.Visible;
            fillBotoes(COMPORTAMENTO_BOTOES.MANAGEMENT);
        }

        private void showLayRetorno()
        {
            hideAllButtons();
            hideAllLayouts();
            layRetornoDelivery.Visibility = Visibility.Visible;
            fillBotoes(COMPORTAMENTO_BOTOES.RETORNO);
        }

        /// <summary>
        /// MANAGEMENT shows the filter, selection, cancel, preparation, dispatch, return and back
        /// buttons; RETORNO shows manage, confirm return, refresh couriers and edit order.
        /// </summary>
        private void fillBotoes(COMPORTAMENTO_BOTOES comportamento)
        {
            switch (comportamento)
            {
                case COMPORTAMENTO_BOTOES.MANAGEMENT:
                    btnTodosPedidos.Visibility = btnEmPrepapacao.Visibility = btnProntoParaEntrega.Visibility =
                    btnSaiuParaEntrega.Visibility = btnBaixa.Visibility = btnSelecionarTodos.Visibility =
                    btnDeselecionarTodos.Visibility = btnCancelarDelivery.Visibility = btnConfirmarPrepracao.Visibility =
                    btnDespacharDelivery.Visibility = btnRetornoDelivery.Visibility = btnVoltar.Visibility = Visibility.Visible;
                    break;
                case COMPORTAMENTO_BOTOES.RETORNO:
                    btnGerenciarDelivery.Visibility = btnConfirmarRetorno.Visibility = btnAtualizarEntregadores.Visibility =
                    btnEditarPedido.Visibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// Sums change received, return value and final total over listMovimentos. Example: two
        /// orders with Total_Final 50 and 30.5 give a count of "2" and a total of 80.50, formatted
        /// with the current culture's separators.
        /// </summary>
        private void atualizaTotais()
        {
            try
            {
                decimal troco = listMovimentos.Sum(i => i.Recebido_Troco);
                decimal retorno = listMovimentos.Sum(i => i.getValorRetorno);
                decimal total = listMovimentos.Sum(i => i.Total_Final);
                txtQtdePedidos.Text = listMovimentos.Count.ToString("f0");
                txtTotalTroco.Text = troco.ToString("n2");
                txtTotalRetorno.Text = retorno.ToString("n2");
                txtValorTotal.Text = total.ToString("n2");
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Resets every Tile under icEntregadores to the unselected brushes, so at most one tile
        /// shows as selected afterwards.
        /// </summary>
        private void desmarcaBotoesEntregador()
        {
            App.FindVisualChildren<DevExpress.Xpf.LayoutControl.Tile>(icEntregadores).ForEach(i => {
                i.Background = backgroundDesmarcado;
                i.Foreground = foregroundDesmarcado;
            });
        }

        /// <summary>
        /// validSelectedRow is called before reading the "Ide" column of the selected row. That
        /// string is parsed as a Guid and opened in the host's quick-sale screen; a value that is
        /// not a Guid throws, and the click handler reports it.
        /// </summary>
        private void callEditPedido()
        {
            try
            {
                gridControlEntregas.validSelectedRow();
                String ide = gridControlEntregas.getStringValueFromSelectedItem("Ide");
                principal.callVendaRapidaUI(Guid.Parse(ide), true, false);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// fillListEntregas must run first because it replaces listMovimentos, which atualizaTotais
        /// then sums.
        /// </summary>
        public void atualizaEntregas()
        {
            try
            {
                fillListEntregas();
                atualizaTotais();
            }
            catch
            {
                throw;
            }
        }

        private void callAtualizaEntregadores()
        {
            try
            {
                fillEntregadores();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Hides the loading panel and writes a message to the host's result area when the grid
        /// ends with no visible rows, otherwise clears it.
        /// </summary>
        private void gridControlPedidos_AsyncOperationCompleted(object sender, RoutedEventArgs e)
        {
            gridControlPedidos.ShowLoadingPanel = false;
            principal.bResult.Content = gridControlPedidos.VisibleRowCount.Equals(0) ? "Nenhum registro localizado" : String.Empty;
        }

        private void gridControlPedidos_AsyncOperationStarted(object sender, RoutedEventArgs e)
        {
            gridControlPedidos.ShowLoadingPanel = true;
        }

        /// <summary>
        /// A null filter loads orders of every delivery status. ToList materializes the query,
        /// which is why the ItemsSource can be cast back to List below; an empty result writes a
        /// message through the host.
        /// </summary>
        public void updateLinq(Entity.Movimento_Delivery_Status.DELIVERY_STATUS? filtro)
        {
            try
            {
                statusFiltro = filtro == null ? null : (Entity.Movimento_Delivery_Status.DELIVERY_STATUS?)filtro;
                gridControlPedidos.ItemsSource = MovimentoBLL.listMovimentosDelivery(statusFiltro, null).ToList();
                gridControlPedidos.UnselectAll();
                if (((List<Entity.Movimento>)gridControlPedidos.ItemsSource).Count.Equals(0))
                    principal.setResult("Nenhum registro encontrado");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Collects the selected rows of gridControlPedidos in selection-handle order. With nothing
        /// selected it throws ExceptionFP, which stops cancel, confirm-preparation and dispatch
        /// before any change.
        /// </summary>
        private List<Entity.Movimento> selecionarMovimentos()
        {
            List<Entity.Movimento> movs = new List<Entity.Movimento>();
            foreach (int rowhandle in gridControlPedidos.GetSelectedRowHandles())
            {
                movs.Add((Entity.Movimento)gridControlPedidos.GetRow(rowhandle));
            }
            if (!movs.Any())
                throw new ExceptionFP("Selecione ao menos um movimento");
            return movs;
        }

        /// <summary>
        /// Loads only SAIU_PARA_ENTREGA orders of selEntregador. int.MinValue is the DevExpress
        /// invalid row handle, so no row starts focused. The ItemsSource is cast to IQueryable and
        /// enumerated again to fill listMovimentos for the totals.
        /// </summary>
        private void fillListEntregas()
        {
            gridControlEntregas.ItemsSource = MovimentoBLL.listMovimentosDelivery(Entity.Movimento_Delivery_Status.DELIVERY_STATUS.SAIU_PARA_ENTREGA, selEntregador);
            gridControlEntregas.View.FocusedRowHandle = int.MinValue;
            listMovimentos = ((IQueryable<Entity.Movimento>)gridControlEntregas.ItemsSource).ToList();
        }

        #region eventos

        /// <summary>
        /// This and the next four filter handlers each pass one status to updateLinq, which stores
        /// it as statusFiltro.
        /// </summary>
        private void btnTodosPedidos_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                updateLinq(null);
            }
            catch (Exception erro)
            {
                principal.setResult(erro);
            }
        }

        private void btnEmPrepapacao_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                updateLinq(Entity.Movimento_Delivery_Status.DELIVERY_STATUS.EM_PREPARACAO);
            }
            catch (Exception erro)
            {
                principal.setResult(erro);
            }
        }

        private void btnProntoParaEntrega_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                updateLinq(Entity.Movimento_Delivery_Status.DELIVERY_STATUS.PRONTO_PARA_ENTREGA);
            }
            catch (Exception erro)
            {
                principal.setResult(erro);
            }
        }

        private void btnSaiuParaEntrega_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                updateLinq(Entity.Movimento_Delivery_Status.DELIVERY_STATUS.SAIU_PARA_ENTREGA);
            }
            catch (Exception erro)
            {
                principal.setResult(erro);
            }
        }

        private void btnBaixa_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                updateLinq(Entity.Movimento_Delivery_Status.DELIVERY_STATUS.BAIXADO);
            }
            catch (Exception erro)
            {
                principal.setResult(erro);
            }
        }

        /// <summary>
        /// selecionarMovimentos runs before callConfirmarPrepacao, so an empty selection shows the
        /// ExceptionFP message and changes nothing.
        /// </summary>
        private void btnConfirmarPrepracao_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                callConfirmarPrepacao(selecionarMovimentos());
            }
            catch (Exception erro)
            {
                principal.setResult(erro);
            }
        }

        private void btnAtualizarEntregadores_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                callAtualizaEntregadores();
            }
            catch (Exception erro)
            {
                principal.setResult(erro);
            }
        }

        /// <summary>
        /// Each selected order is validated first; the first one that fails throws and cancels the
        /// whole dispatch.
        /// </summary>
        private void btnDespacharDelivery_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                List<Entity.Movimento> movs = selecionarMovimentos();
                movs.ForEach(i => DeliveryBLL.validDespacharDelivery(i));
                // Delivery_Status holds the integer form of the enum, hence the toInt conversion.
                // When any order is already marked as dispatched the user must answer Yes; No
                // leaves everything unchanged.
                if (movs.Any(i => i.Delivery_Status.Equals(Entity.Movimento_Delivery_Status.DELIVERY_STATUS.SAIU_PARA_ENTREGA.toInt())))
                {
                    if (MessageBox.Show("Um ou mais dos pedidos selecionados já constam como despachados. Deseja despacha-los novamente?", String.Empty, MessageBoxButton.YesNo, MessageBoxImage.Exclamation).Equals(MessageBoxResult.Yes))
                        principal.callDespacharDeliveryUI(movs);
                }
                else
                    principal.callDespacharDeliveryUI(movs);
            }
            catch (Exception erro)
            {
                principal.setResult(erro);
            }
        }

        private void btnRetornoDelivery_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                callRetornoDelivery();
            }
            catch (Exception erro)
            {
                principal.setResult(erro);
            }
        }

        private void btnVoltar_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                // Hands navigation back to the host's table search screen.
                principal.callMesaSearch();
            }
            catch (Exception erro)
            {
                principal.setResult(erro);
            }
        }

        /// <summary>
        /// Only asks the host to confirm; the cancellation itself runs through callCancelaDelivery
        /// and cancelaDelivery.
        /// </summary>
        private void btnCancelarDelivery_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                principal.callInputConfirmaCancelarDelivery();
            }
            catch (Exception erro)
            {
                principal.setResult(erro);
            }
        }
        private void btnUp_Click(object sender, RoutedEventArgs e)
        {
            tableViewPedidos.scrollUp(7);
        }

        private void btnDown_Click(object sender, RoutedEventArgs e)
        {
            tableViewPedidos.scrollDown(7);
        }

        /// <summary>
        /// Unlike most handlers here, exceptions are rethrown out of the click event instead of
        /// being shown through the host.
        /// </summary>
        private void btnSelecionarTodos_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                gridControlPedidos.SelectAll();
            }
            catch
            {
                throw;
            }
        }

        private void btnDeselecionarTodos_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                gridControlPedidos.UnselectAll();
            }
            catch
            {
                throw;
            }
        }
        private void btnMovsUp_Click(object sender, RoutedEventArgs e)
        {
            tableViewEntregas.scrollUp(7);
        }

        private void btnMovsDown_Click(object sender, RoutedEventArgs e)
        {
            tableViewEntregas.scrollDown(7);
        }
        /// <summary>
        /// Both courier scroll handlers move svrEntregadores by rangeScroll and report errors
        /// through the host.
        /// </summary>
        private void btnEntregadorDown_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                svrEntregadores.scrollDown(rangeScroll);
            }
            catch(Exception erro)
            {
                principal.setResult(erro);
            }
        }

        private void btnEntregadorUp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                svrEntregadores.scrollUp(rangeScroll);
            }
            catch (Exception erro)
            {
                principal.setResult(erro);
            }
        }

        /// <summary>
        /// Returns to management mode and reloads with the remembered statusFiltro, so the grid
        /// shows the same filter as before return mode was entered.
        /// </summary>
        private void btnGerenciarDelivery_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                showLayManagement();
                updateLinq(this.statusFiltro);
            }
            catch (Exception erro)
            {
                principal.setResult(erro);
            }
        }

        /// <summary>
        /// Toggles the clicked courier tile. Example: tile B is selected and tile A is clicked; A
        /// has the unselected background, so all tiles are reset, A is marked, and A's dispatched
        /// orders and totals load. Clicking A again matches nothing unselected, so the selection is
        /// cleared and the grid and totals are emptied.
        /// </summary>
        private void btnEntregador_Click(object sender, EventArgs e)
        {
            try
            {
                if (((DevExpress.Xpf.LayoutControl.Tile)sender).Background.ToString().Equals(this.backgroundDesmarcado.ToString()))
                {
                    desmarcaBotoesEntregador();
                    selEntregador = ((Movimento)((DevExpress.Xpf.LayoutControl.Tile)sender).Content).Delivery.Entregador;
                    ((DevExpress.Xpf.LayoutControl.Tile)sender).Background = backgroundMarcado;
                    ((DevExpress.Xpf.LayoutControl.Tile)sender).Foreground = foregroundMarcado;
                    atualizaEntregas();
                }
                else
                {
                    selEntregador = new Funcionario();
                    ((DevExpress.Xpf.LayoutControl.Tile)sender).Background = backgroundDesmarcado;
                    ((DevExpress.Xpf.LayoutControl.Tile)sender).Foreground = foregroundDesmarcado;
                    gridControlEntregas.ItemsSource = null;
                    zerarTotais();
                }
            }
            catch (Exception erro)
            {
                principal.setResult(erro);
            }
        }

        private void btnConfirmarRetorno_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                callConfirmarRetorno();
            }
            catch (Exception erro)
            {
                principal.setResult(erro);
            }
        }

        /// <summary>
        /// Passes listMovimentos (the orders of the selected courier, or an empty list if none) to
        /// the host. If that call throws, the success message and screen reset are skipped and the
        /// click handler shows the error.
        /// </summary>
        private void callConfirmarRetorno()
        {            
            principal.callConfirmRetornoDelivery(listMovimentos);
            principal.setResult("Operação finalizada com sucesso!");
            callRetornoDelivery();
        }

        private void btnEditarPedido_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                callEditPedido();
            }
            catch (Exception erro)
            {
                principal.setResult(erro);
            }
        }

        #endregion

        #region outros_codigos
        /// <summary>
        /// Clears the merged dictionaries, then adds the default styles followed by the theme file;
        /// WPF searches merged dictionaries from last to first, so theme keys override defaults.
        /// The host theme is changed at the end.
        /// </summary>
        public void changeTheme(Theme theme)
        {
            String uriPathD = "pack://application:,,,/Gourmet;component/Resources/styles/PDV_Default.xaml";
            var dictionaryDefault = new ResourceDictionary() { Source = new Uri(uriPathD, UriKind.RelativeOrAbsolute) };
            String uriPath = "pack://application:,,,/Gourmet;component/Resources/styles/" + Common.getThemeFileName(theme);
            var dictionary = new ResourceDictionary() { Source = new Uri(uriPath, UriKind.RelativeOrAbsolute) };
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(dictionaryDefault);
            this.Resources.MergedDictionaries.Add(dictionary);
            principal.changeTheme(theme);
        }
        #endregion
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The large value sends the order table to its top before the buttons are resized.
                tableViewPedidos.scrollUp(9999);
                buttonResized = App.resizeSimpleButtons(this, buttonResized);
            }
            catch (Exception erro)
            {
                principal.setResult(erro);
            }
        }
    }
}
