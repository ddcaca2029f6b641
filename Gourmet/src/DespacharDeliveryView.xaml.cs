/*
 * Shows a set of Movimento orders in a grid with their count and summed totals, lists Funcionario
 * couriers as tiles, and turns one chosen courier plus those orders into a saved Delivery. The
 * caller must run initializeWindow after construction: it binds the orders, fills the totals,
 * loads the couriers and resets the selection that confirmation checks. The only selection state
 * is selEntregador together with each tile's colours, and a tile's Background brush is read back
 * to tell whether it is marked. Confirming validates, saves through DeliveryBLL, then sends
 * principal back to delivery management and reports the outcome.
 */
using BLL;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Util.Exceptions;

namespace Gourmet
{
    public partial class DespacharDeliveryView : UserControl
    {
        Principal principal;
        /// <summary>
        /// Distance handed to the courier scroller's scrollDown/scrollUp on every arrow click.
        /// </summary>
        double rangeScroll = 110;
        /// <summary>
        /// Passed to App.resizeSimpleButtons on each Loaded event and replaced by its result, so
        /// the flag carries over between loads.
        /// </summary>
        bool buttonResized = false;

        private List<Funcionario> lstEntregadores;
        private List<Movimento> selObjects;
        /// <summary>
        /// Holds the tile's Funcionario when a tile is marked, or a fresh Funcionario when none is.
        /// </summary>
        private Funcionario selEntregador;

        /// <summary>
        /// The marked pair swaps the unmarked colours, and btnEntregador_Click compares Background
        /// against backgroundDesmarcado to read a tile's state.
        /// </summary>
        Brush backgroundMarcado;
        Brush backgroundDesmarcado;
        Brush foregroundMarcado;
        Brush foregroundDesmarcado;

        public DespacharDeliveryView(Principal principal)
        {
            InitializeComponent();

            // The brushes are built before changeTheme swaps the merged dictionaries, so they keep
            // the colours resolved at this point.
            backgroundDesmarcado = new SolidColorBrush((Color)FindResource("WhiteColor"));
            foregroundDesmarcado = new SolidColorBrush((Color)FindResource("BlueColor"));
            backgroundMarcado = new SolidColorBrush((Color)FindResource("BlueColor"));
            foregroundMarcado = new SolidColorBrush((Color)FindResource("WhiteColor"));

            this.principal = principal;
            this.principal.configHeaderViews(lblPartnerTelefone, lblPartnerNome);

            // changeTheme calls principal.changeTheme, so principal must already be assigned
            // above.
            this.changeTheme(Entity.Enumerators.Theme.Normal);
        }

        /// <summary>
        /// Fill runs before the totals because atualizaTotais sums selObjects; the selection is
        /// reset last so no earlier courier survives into a new confirmation.
        /// </summary>
        internal void initializeWindow(List<Movimento> movs)
        {
            this.fillMovimentos(movs);
            this.atualizaTotais();

            callListEntregadores();

            selEntregador = new Funcionario();
        }

        private void fillMovimentos(List<Movimento> movs)
        {
            this.selObjects = movs;
            // The grid shows the same list instance that confirmForm later puts into
            // Delivery.Movimentos.
            this.gridControl.ItemsSource = this.selObjects;
        }

        private void atualizaTotais()
        {
            try
            {
                // Example: two orders with Total_Final 30.00 and 45.50 show a count of 2 and a
                // total of 75.50, with "n2" adding culture group separators.
                decimal troco = this.selObjects.Sum(i => i.Recebido_Troco);
                decimal retorno = this.selObjects.Sum(i => i.getValorRetorno);
                decimal totalF = this.selObjects.Sum(i => i.Total_Final);

                this.txtQtdePedidos.Text = this.selObjects.Count.ToString("f0");
                this.txtTotalTroco.Text = troco.ToString("n2");
                this.txtTotalRetorno.Text = retorno.ToString("n2");
                this.txtValorTotal.Text = totalF.ToString("n2");
            }
            catch (Exception e)
            {
                throw;
            }
        }

        public void changeTheme(Entity.Enumerators.Theme theme)
        {
            // The default styles are merged first and the theme file second, so a key defined in
            // both resolves to the theme's value.
            string themeBaseSource = @"pack://application:,,,/Gourmet;component/Resources/styles/PDV_Default.xaml";

            ResourceDictionary rDefault = new ResourceDictionary() { Source = new Uri(themeBaseSource, UriKind.RelativeOrAbsolute) };

            string themeSource = @"pack://application:,,,/Gourmet;component/Resources/styles/" + Entity.Common.getThemeFileName(theme);

            ResourceDictionary rDct = new ResourceDictionary() { Source = new Uri(themeSource, UriKind.RelativeOrAbsolute) };

            // Clearing first keeps repeated theme changes from stacking dictionaries.
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(rDefault);
            this.Resources.MergedDictionaries.Add(rDct);

            principal.changeTheme(theme);
        }

        private void desmarcaBotoesEntregador()
        {
            // Resets every Tile found at any depth under the courier list, so at most the tile
            // marked next stays highlighted.
            FindVisualChildren<Tile>(this.icEntregadores).ForEach(i =>
            {
                i.Background = backgroundDesmarcado;
                i.Foreground = foregroundDesmarcado;
            });
        }

        /// <summary>
        /// Depth-first walk: a matching element is added before its own matches, and a null root
        /// gives an empty list; only elements already in the visual tree are found.
        /// </summary>
        public static List<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            List<T> lstFound = new List<T>();

            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);

                    if (child != null && child is T)
                    {
                        lstFound.Add((T)child);
                    }

                    List<T> lstFind = FindVisualChildren<T>(child);
                    if (lstFind != null && lstFind.Count() > 0)
                    {
                        foreach (T c in lstFind)
                        {
                            lstFound.Add(c);
                        }
                    }
                }
            }

            return lstFound;
        }

        private void callListEntregadores()
        {
            // Each call fetches a fresh list and rebinds the courier tiles to it.
            lstEntregadores = BLL.FuncionarioBLL.listJoinVeiculos();
            this.icEntregadores.ItemsSource = lstEntregadores;
        }

        private void btnEntregadorDown_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.svrEntregadores.scrollDown(this.rangeScroll);
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        private void btnEntregadorUp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.svrEntregadores.scrollUp(this.rangeScroll);
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        private void btnEntregador_Click(object sender, EventArgs e)
        {
            try
            {
                // Each tile's Content is the Funcionario it displays, which is what gets selected.
                Tile tile = (Tile)sender;

                // Brushes are compared by ToString, i.e. by colour text, so any tile painted with
                // the unmarked colour counts as unselected.
                if (tile.Background.ToString().Equals(backgroundDesmarcado.ToString()))
                {
                    desmarcaBotoesEntregador();
                    selEntregador = (Funcionario)tile.Content;
                    tile.Background = backgroundMarcado;
                    tile.Foreground = foregroundMarcado;
                }
                else
                {

                    // Clicking the marked tile deselects it, leaving a placeholder courier that
                    // validConfirmForm rejects.
                    selEntregador = new Funcionario();
                    tile.Background = backgroundDesmarcado;
                    tile.Foreground = foregroundDesmarcado;
                }



            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        private void btnVoltar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                principal.callDeliveryManagementUI(true);
            }
            catch (Exception)
            {
            }
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            // Shown before the save; replaced by the success text or, through the catch, by the
            // exception.
            principal.setResult("Gerando entrega. Aguarde...");
            try
            {
                this.confirmForm();
                principal.callDeliveryManagementUI(true);
                principal.setResult("Entrega gerada com sucesso");
            }
            catch (Exception ex)
            {
                this.principal.setResult(ex);
            }
        }

        private void btnMovsUp_Click(object sender, RoutedEventArgs e) => this.tableView1.scrollUp(4);

        private void UserControl_Loaded(object sender, RoutedEventArgs e) => this.buttonResized = App.resizeSimpleButtons(this, this.buttonResized);

        private void btnMovsDown_Click(object sender, RoutedEventArgs e) => this.tableView1.scrollDown(4);

        private void confirmForm()
        {
            try
            {
                // Validation runs first so nothing is saved without a courier or orders; its
                // ExceptionFP message reaches the user through btnConfirmar_Click.
                this.validConfirmForm();

                // Data is local current time, and the courier and order list are the live objects
                // held by this view.
                Delivery delivery = new Delivery
                {
                    Entregador = selEntregador,
                    Data = DateTime.Now,
                    Movimentos = selObjects,
                    ResponsavelObj = Login.get.copyUser
                };

                BLL.DeliveryBLL.saveAndConfirmaEntregaTransaction(delivery);

            }
            catch (Exception e)
            {
                throw;
            }
        }

        private void validConfirmForm()
        {
            // Codigo 0 means no courier; the placeholder Funcionario set in initializeWindow and
            // on deselection is caught here only if it carries that value.
            if(selEntregador.Codigo.Equals(0))
                throw new ExceptionFP("O entregador é obrigatório");

            // An empty order list is rejected here.
            if(!selObjects.Any())
                throw new ExceptionFP("Não há movimentos selecionados para a entrega");
        }
    }
}
