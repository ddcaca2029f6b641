/*
 * Shows the selected customer's earlier product movements as tiles and lets the user pick some to
 * bring into the current sale. The constructor queries the history with the branch, customer and
 * operation taken from the sale screen, then binds it at ApplicationIdle priority. Clicking a tile
 * toggles it in or out of listForImport, and the tile's background brush is the only record of
 * whether it is selected. On Loaded, every tile is stretched to the scroll viewer's width.
 */
using BLL;
using DevExpress.Xpf.LayoutControl;
using Entity;
using MibeVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Util;
using Util.Extensions;
using static Entity.Movimento_Mesa;
using static Entity.Movimento_Produto;

namespace Gourmet
{
    public partial class Historico_Pedidos_ClienteUI : UserControl
    {
        private Venda_RapidaUI vendaRapidaUI;

        private Brush frmMarcada;
        private Brush frmDesmarcada;
        private Brush frmCombinacao;

        /// <summary>
        /// Picked movements in click order; an item is added on select and removed by the same
        /// instance on unselect.
        /// </summary>
        public List<Movimento_Produto> listForImport;

        private double rangeScroll = 120;

        public Historico_Pedidos_ClienteUI(Venda_RapidaUI vendaUI)
        {
            {
                InitializeComponent();
                vendaRapidaUI = vendaUI;

                listForImport = new List<Movimento_Produto>();
                // This query runs synchronously while the control is being constructed.
                List<Movimento_ProdutoWrapper> history = Movimento_ProdutoBLL.listMovProdHistoricoCliente(Login.get.Filial.Codigo, vendaUI.selCliente, vendaUI.selOperacao);
                // Dispatcher.Invoke waits until the ItemsSource assignment has run at
                // ApplicationIdle priority.
                this.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    icItens.ItemsSource = history;
                }));
            }

            // These brushes double as state markers, because the click handler decides selection
            // by comparing the tile background against frmDesmarcada.
            frmDesmarcada = (SolidColorBrush)new BrushConverter().ConvertFromString("#FFF");
            frmMarcada = (SolidColorBrush)new BrushConverter().ConvertFromString("#008542");
            frmCombinacao = (SolidColorBrush)new BrushConverter().ConvertFromString("#fdc82f");

            changeTheme(Entity.Enumerators.Theme.LIGHT);
        }

        private void changeTheme(Entity.Enumerators.Theme theme)
        {
            string containerPath = "pack://application:,,,/Gourmet;component/Resources/styles/PDV_Default.xaml";
            ResourceDictionary container = new ResourceDictionary();
            container.Source = new Uri(containerPath, UriKind.RelativeOrAbsolute);

            string resourcePath = "pack://application:,,,/Gourmet;component/Resources/styles/" + Common.getThemeFileName(theme);
            ResourceDictionary resource = new ResourceDictionary();
            resource.Source = new Uri(resourcePath, UriKind.RelativeOrAbsolute);

            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(container);
            this.Resources.MergedDictionaries.Add(resource);
        }



        private void btnProdutosUp_Click(object sender, RoutedEventArgs e)
        {
            srvItens.scrollUp(rangeScroll);
        }

        private void btnProdutosDown_Click(object sender, RoutedEventArgs e)
        {
            srvItens.scrollDown(rangeScroll);
        }

        private void btnMov_Prod_Click(object sender, EventArgs e)
        {
            // Selection cannot change once the table's movement status is FINALIZADA; clicks are
            // ignored.
            if (!vendaRapidaUI.selObject.Movimento_Mesa.StatusMesa.Equals((int)STATUS_MESA.FINALIZADA))
            {
                Movimento_ProdutoWrapper selectedMovProdWrapper = (Movimento_ProdutoWrapper)((Tile)sender).Content;

                // Any background whose text differs from the unmarked brush counts as selected, so
                // the click unselects it.
                if (((Tile)sender).Background.ToString().Equals(frmDesmarcada.ToString()))
                {
                    // Related items are split by Tipo description into additions (TIPO.A) and
                    // combinations (TIPO.K), replacing earlier lists, so each reselect rebuilds
                    // them from Relacionados.
                    selectedMovProdWrapper.Movimento_Produto.Adicionais = selectedMovProdWrapper.Relacionados.Where(i => i.Tipo.Equals(Movimento_Produto.TIPO.A.toStringDescription())).ToList();
                    selectedMovProdWrapper.Movimento_Produto.Combinacoes = selectedMovProdWrapper.Relacionados.Where(i => i.Tipo.Equals(Movimento_Produto.TIPO.K.toStringDescription())).ToList();

                    this.listForImport.Add(selectedMovProdWrapper.Movimento_Produto);
                    ((Tile)sender).Background = frmMarcada;
                }
                else
                {
                    // List.Remove drops only the first matching entry, which is the instance added
                    // when the tile was marked.
                    this.listForImport.Remove(selectedMovProdWrapper.Movimento_Produto);
                    ((Tile)sender).Background = frmDesmarcada;
                }
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Run at Background priority so that layout has run and srvItens.ActualWidth is
            // measured before each tile's width is set to it.
            this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                foreach (Tile item in App.FindVisualChildren<Tile>(icItens))
                {
                    item.Width = srvItens.ActualWidth;
                }
            }));
        }
    }
}
