/*
 * A WPF user control that shows delivery orders as tiles in one of three modes, chosen by which
 * constructor runs: the full delivery manager, one courier's order list, or the item list of a
 * single order. It shares selection state with the owning Venda_RapidaUI, reading and writing its
 * listPedidosSelecionadosForDelivery, selObject, seller, client and filled movement. Filter
 * buttons go through applyFilter, which either reloads from MovimentoBLL or re-filters the cached
 * list. Tile clicks toggle selection and load the chosen order into the host. Exceptions in the
 * shown handlers are caught and passed to the host's principal.setResult instead of propagating.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.LayoutControl;
using Entity;
using Entity.Enumerators;
using Theme = Entity.Enumerators.Theme;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Util.Extensions;
using static Entity.Delivery;
using static Entity.Movimento_Delivery_Status;

namespace Gourmet
{
    public partial class PedidosAndDeliverysUI : UserControl
    {
        /// <summary>
        /// Step handed to every scrollUp/scrollDown call made by the scroll buttons.
        /// </summary>
        private double rangeScroll = 120;
        /// <summary>
        /// The four brushes are set in initializeWindow; selected tiles use bgMarcado/fgMarcado and
        /// unselected ones bgDesmarcado/fgDesmarcado.
        /// </summary>
        private Brush bgMarcado;
        private Brush bgDesmarcado;
        private Brush fgDesmarcado;
        private Brush fgMarcado;
        /// <summary>
        /// Stays an empty Movimento unless the single-order constructor loads one; the up/down
        /// buttons test its Ide to choose which scroller moves.
        /// </summary>
        private Movimento selMov = new Movimento();

        public TIPO_GERENCIAR tipoTela = TIPO_GERENCIAR.gerenciarDeliverys;

        /// <summary>
        /// Result of the last MovimentoBLL query; filterList narrows this list without querying
        /// again.
        /// </summary>
        private List<Movimento> listDeliverys = new List<Movimento>();
        private FILTRO_UI filtroAtual = FILTRO_UI.TODOS;

        private Venda_RapidaUI vendaRapidaUi;
        /// <summary>
        /// The entregador argument must not be null, because its Ide is read; an empty Ide resets
        /// the host's selection list before anything loads.
        /// </summary>
        public PedidosAndDeliverysUI(Venda_RapidaUI vendaUI, TIPO_GERENCIAR tipo, Funcionario entregador)
        {
            // Runs before any control is touched, because InitializeComponent creates the named
            // elements used below.
            initializeWindow();
            vendaRapidaUi = vendaUI;
            tipoTela = tipo;
            if(entregador.Ide.isEmpty())
                vendaRapidaUi.listPedidosSelecionadosForDelivery = new List<Movimento>();

            // Courier mode hides the manager and item panels and lists only that courier's orders;
            // every other mode hides the order/history panel and loads the delivery board.
            if (tipoTela.Equals(TIPO_GERENCIAR.gerenciarDeliveryAssincrono))
            {
                lcGerenciarDelivery.Visibility = grpItens.Visibility = Visibility.Hidden;
                updatePedidosByEntregador(entregador);
                return;
            }
            lcPedidosAndHistorico.Visibility = Visibility.Hidden;
            updateDeliverys();
        }
        public PedidosAndDeliverysUI(Venda_RapidaUI vendaUI,Movimento pedido)
        {
            // The order is fetched again by Ide, so the passed object only needs a valid Ide.
            selMov = BLL.MovimentoBLL.get(pedido.Ide);
            vendaRapidaUi = vendaUI;
            initializeWindow();
            // Only the item panel stays visible in this mode.
            lcGerenciarDelivery.Visibility = grpPedidos.Visibility = Visibility.Hidden;
            updateItensByPedido(selMov);
        }
        private void initializeWindow()
        {
            InitializeComponent();
            // Applies the light theme to this control's own resources.
            App.changeTheme(this.Resources, Theme.Light);

            //Cores Toggle
            bgDesmarcado = fgMarcado = (SolidColorBrush)new BrushConverter().ConvertFromString("#FFFFFF");
            bgMarcado = (SolidColorBrush)new BrushConverter().ConvertFromString("#1b4478");
            fgDesmarcado = (SolidColorBrush)new BrushConverter().ConvertFromString("Black");
        }

        /// <summary>
        /// Binds the order's ProdutosOnlyEntradaSaida to the item list, then widens the tiles;
        /// failures go to the host's status via setResult.
        /// </summary>
        public void updateItensByPedido(Movimento pedido)
        {
            try
            {
                icItens.ItemsSource =  pedido.ProdutosOnlyEntradaSaida;
                // Tiles may not exist yet right after binding; UserControl_Loaded repeats this
                // sizing at background priority.
                fixTileItens();
            }
            catch (Exception ex)
            {
                vendaRapidaUi.principal.setResult(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Lists orders linked to one courier by passing a single-Ide list to the BLL query.
        /// </summary>
        public void updatePedidosByEntregador(Funcionario entregador)
        {
            try
            {
                icPedidos.ItemsSource =  BLL.MovimentoBLL.listMovimentosByEntregador(new List<Guid> { entregador.Ide }, false);
                fixTilePedidos();
            }
            catch (Exception ex)
            {
                vendaRapidaUi.principal.setResult(ex.getExceptionMessage());
            }
        }

        //FILTROS
        public void updateDeliverys()
        {
            FILTRO_QUERY filtroQuery = FILTRO_QUERY.TODOS;
            if (filtroAtual.Equals(FILTRO_UI.BAIXADO))
                filtroQuery = FILTRO_QUERY.BAIXADOS;
            else
            if (filtroAtual.Equals(FILTRO_UI.CANCELADO))
                filtroQuery = FILTRO_QUERY.CANCELADOS;

            // Stores the query result in the cache and binds it; filterList then replaces the
            // binding with the filtered view.
            icDeliverys.ItemsSource =  (listDeliverys = BLL.MovimentoBLL.listPedidosEmEspera(filtroQuery, true, false));
            filterList();
        }
        /// <summary>
        /// Narrows listDeliverys by filtroAtual and binds the result, marking the host's selected
        /// order if it is in view.
        /// </summary>
        private void filterList()
        {
            IEnumerable<Movimento> filtered = listDeliverys;
            switch (filtroAtual)
            {
                default:
                case FILTRO_UI.TODOS:
                    // Keeps only statuses in ListStatusDefault; OrderByDescending on a bool puts
                    // orders awaiting cancellation, awaiting confirmation or requesting
                    // cancellation first, then ascending Sequencia, e.g. pending orders 7 and 3
                    // come before normal orders 1, 2, 5.
                    filtered = listDeliverys.Where(i => BLL.Movimento_Delivery_StatusBLL.ListStatusDefault.Contains(i.Delivery_Status)).OrderByDescending(i => i.isAguardandoCancelamento() || i.isAguardandoConfirmacao() || i.isSolicitandoCancelamento()).ThenBy(i => i.Sequencia);
                    break;
                case FILTRO_UI.PREPARACAO:
                    // The three status filters keep the cached order and do not sort.
                    filtered =  listDeliverys.Where(i => i.isPreparacao());
                break;
                case FILTRO_UI.PRONTODELIVERY:
                    filtered = listDeliverys.Where(i => i.isProntoPraEntrega());
                break;
                case FILTRO_UI.SAIUDELIVERY:
                    filtered = listDeliverys.Where(i => i.isSaiuPraEntrega());
                break;
                case FILTRO_UI.BAIXADO:
                    // Settled and cancelled orders show highest Sequencia first.
                    filtered = listDeliverys.Where(i => i.isBaixado()).OrderByDescending(i => i.Sequencia);
                    break;
                case FILTRO_UI.CANCELADO:
                    filtered =  listDeliverys.Where(i => i.isCancelado()).OrderByDescending(i => i.Sequencia);
                    break;
            }
            // Runs only when the host has an order with an Ide and that order is in the filtered
            // view.
            if(vendaRapidaUi.selObject.Ide.isNotEmpty())
            if(filtered.Any(i => i.Ide.Equals(vendaRapidaUi.selObject.Ide)))
            {
                if(vendaRapidaUi.listPedidosSelecionadosForDelivery.isEmpty() && !vendaRapidaUi.listPedidosSelecionadosForDelivery.Any(i => i.Ide.Equals(vendaRapidaUi.selObject.Ide)))
                    vendaRapidaUi.listPedidosSelecionadosForDelivery.Add(vendaRapidaUi.selObject);
                    // Despite the indentation, this runs whenever the outer test passes, not only
                    // when the order was added; it sets the flag on the cached objects, which are
                    // the same instances bound to the tiles.
                    filtered.Where(i => i.Ide.Equals(vendaRapidaUi.selObject.Ide)).ToList().ForEach(i => i.SelectedForDelivery = true);
            }

            // Binds a lazy LINQ query, so the ItemsControl evaluates it against listDeliverys when
            // it enumerates.
            icDeliverys.ItemsSource = filtered;
        }

        /// <summary>
        /// Changing to a different filter first clears all selections, so a selection never
        /// survives a filter switch.
        /// </summary>
        private async void applyFilter(FILTRO_UI status = FILTRO_UI.TODOS)
        {
            if (!status.Equals(filtroAtual))
                clearSelectedItens();

            filtroAtual = status;
            // These three filters map to distinct query filters and so hit the database; the
            // others re-filter whatever listDeliverys holds from the last query.
            if (new List<FILTRO_UI>() { FILTRO_UI.TODOS, FILTRO_UI.BAIXADO, FILTRO_UI.CANCELADO }.Contains(filtroAtual))
                updateDeliverys();
            else
                filterList();
        }

        private void btnTodosPedidos_Click(object sender, RoutedEventArgs e) => applyFilter(FILTRO_UI.TODOS);
        private void btnEmPrepapacao_Click(object sender, RoutedEventArgs e) => applyFilter(FILTRO_UI.PREPARACAO);
        private void btnProntoParaEntrega_Click(object sender, RoutedEventArgs e) => applyFilter(FILTRO_UI.PRONTODELIVERY);
        private void btnSaiuParaEntrega_Click(object sender, RoutedEventArgs e) => applyFilter(FILTRO_UI.SAIUDELIVERY);
        private void btnBaixa_Click(object sender, RoutedEventArgs e) => applyFilter(FILTRO_UI.BAIXADO);
        private void btnCancelado_Click(object sender, RoutedEventArgs e) => applyFilter(FILTRO_UI.CANCELADO);
        /// <summary>
        /// Resets delivery flags through the BLL, empties the host's lists, restores the default
        /// waiter, default client and an empty movement, then repaints every tile unselected.
        /// </summary>
        public void clearSelectedItens()
        {
            BLL.MovimentoBLL.clearSelectedForDelivery(listDeliverys);
            vendaRapidaUi.listPedidosSelecionadosForDelivery.Clear();
            vendaRapidaUi.listPedidos.Clear();
            vendaRapidaUi.toggleLayForTipoSelecao(false);
            vendaRapidaUi.selVendedor = Login.get.Garcom;
            vendaRapidaUi.selCliente = Login.get.Gourmet.ClientePadraoObj;
            vendaRapidaUi.fillMovimento(new Movimento());
            App.FindVisualChildren<Tile>(icDeliverys).ForEach(i => { Tile tmp = i; deselect(tmp); });
        }

        //Pedido
        private void selectPedido(object sender)
        {
            // Selection is decided by the order's SelectedForDelivery flag, not by tile colour,
            // because hovering also colours the tile.
            try
            {
                Tile toggle = (Tile)sender;
                Movimento mov = (Movimento)toggle.Content;
                bool selecionar = !mov.SelectedForDelivery;
                if (selecionar)
                {
                    select(toggle);
                    vendaRapidaUi.listPedidosSelecionadosForDelivery.Add(mov);
                }
                else
                {
                    deselect(toggle);
                    vendaRapidaUi.listPedidosSelecionadosForDelivery.RemoveAll(i => i.Ide.Equals(mov.Ide));
                }

                // With exactly one order left, the host is loaded from the full record: the
                // clicked one when selecting, else the one remaining; e.g. deselecting one of two
                // loads the other, while selecting a second leaves the host unchanged.
                if (vendaRapidaUi.listPedidosSelecionadosForDelivery.Count.Equals(1))
                {
                    Movimento selPedido = new Movimento();
                    if (selecionar)
                        selPedido = BLL.MovimentoBLL.get(mov.Ide);
                    else
                        selPedido = BLL.MovimentoBLL.get((vendaRapidaUi.listPedidosSelecionadosForDelivery.FirstOrDefault() ?? new Movimento()).Ide);

                    vendaRapidaUi.selVendedor = selPedido.Vendedor;
                    vendaRapidaUi.fillMovimento(selPedido);
                }

                // The flag is written after the host update, so it matches the new selection
                // state.
                mov.SelectedForDelivery = selecionar;
                // More than one selected order switches the host to its multi-selection layout.
                vendaRapidaUi.toggleLayForTipoSelecao(vendaRapidaUi.listPedidosSelecionadosForDelivery.Count > 1);
            }
            catch (Exception e)
            {
                vendaRapidaUi.principal.setResult(e.getExceptionMessage());
            }
        }

        /// <summary>
        /// Stretches each item tile to the scroll viewer's current width.
        /// </summary>
        private void fixTileItens()
        {
            foreach (Tile tile in App.FindVisualChildren<Tile>(icItens))
                tile.Width = srvItens.ActualWidth;
        }

        /// <summary>
        /// Same sizing for the courier order tiles.
        /// </summary>
        private void fixTilePedidos()
        {
            foreach (Tile tile in App.FindVisualChildren<Tile>(icPedidos))
                tile.Width = srvPedidos.ActualWidth;
        }

        //Selection
        private void select(Tile tile)
        {
            tile.Background = bgMarcado;
            tile.Foreground = fgMarcado;
        }
        private void deselect(Tile tile)
        {
            tile.Background = bgDesmarcado;
            tile.Foreground = fgDesmarcado;
        }

        private void btnLimparSelecao_Click(object sender, RoutedEventArgs e) => clearSelectedItens();

        private void btnEditar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Editing needs exactly one selected order; it opens the sale screen for that
                // order's Ide.
                if (vendaRapidaUi.listPedidosSelecionadosForDelivery.Count.Equals(1))
                {
                    Movimento mov = vendaRapidaUi.listPedidosSelecionadosForDelivery.FirstOrDefault() ?? new Movimento();
                    if (mov.Ide.isNotEmpty())
                        vendaRapidaUi.principal.callVendaRapidaUI(mov.Ide, false, false);
                }
            }
            catch (Exception ex)
            {
                vendaRapidaUi.principal.setResult(ex.getExceptionMessage());
            }
        }

        private void btnMonitor_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the delivery monitor through the host's principal window.
                vendaRapidaUi.principal.callMonitorDelivery();
            }
            catch (Exception ex)
            {
                vendaRapidaUi.principal.setResult(ex.getExceptionMessage());
            }
        }

        //Events Pedidos Delivery
        private void btnPedidoDelivery_Click(object sender, EventArgs e) => selectPedido(sender);

        /// <summary>
        /// Hover highlights a tile using the selected colours.
        /// </summary>
        private void btnPedidoDelivery_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                Tile toggle = (Tile)sender;
                select(toggle);
            }
            catch (Exception ex)
            {
                vendaRapidaUi.principal.setResult(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Leaving a tile restores it only if it is not in the host's selection list, so selected
        /// tiles keep their highlight.
        /// </summary>
        private void btnPedidoDelivery_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                Tile toggle = (Tile)sender;
                Movimento mov = (Movimento)toggle.Content;
                if (!vendaRapidaUi.listPedidosSelecionadosForDelivery.Any(i => i.Ide.Equals(mov.Ide)))
                    deselect(toggle);
            }
            catch (Exception ex)
            {
                vendaRapidaUi.principal.setResult(ex.getExceptionMessage());
            }
        }

        //Botões Scroll
        private void btnPedidosDeliveryUp_Click(object sender, RoutedEventArgs e) => srvPedidosDelivery.scrollUp(rangeScroll);

        private void btnPedidosDeliveryDown_Click(object sender, RoutedEventArgs e) => srvPedidosDelivery.scrollDown(rangeScroll);

        /// <summary>
        /// Scrolls the order list when no single order was loaded, otherwise the item list.
        /// </summary>
        private void btnPedidosUp_Click(object sender, RoutedEventArgs e)
        {
            if (selMov.Ide.isEmpty())
                srvPedidos.scrollUp(rangeScroll);
            else
                srvItens.scrollUp(rangeScroll);
        }
        private void btnPedidosDown_Click(object sender, RoutedEventArgs e)
        {
            if (selMov.Ide.isEmpty())
                srvPedidos.scrollDown(rangeScroll);
            else
                srvItens.scrollDown(rangeScroll);
        }

        /// <summary>
        /// Background priority lets layout finish first, so ActualWidth is measured and the tiles
        /// exist before sizing.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) => Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { fixTilePedidos(); fixTileItens(); }));
    }
}
