/*
 * Drives the product-classification panel of the quick-sale screen, and nearly every user action
 * is handed on to the owning Venda_RapidaUI or its principal input view. Quantity is shared with
 * the principal screen: fillQtde copies the principal spin edit's text either into
 * principal.qtdeProduto or into the local txtQtde. Barcode entry and the Down-arrow search both
 * read txtBarCode's display text. The constructor loads the light theme dictionaries once, after
 * the XAML is initialized.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Util;
using Util.Extensions;
using Entity;
using DevExpress.Xpf.LayoutControl;
using static Entity.Movimento_Produto;
using Entity.Enumerators;
using BLL;

namespace Gourmet
{
    public partial class ClassificacaoMercadologicaUI : UserControl
    {
        /// <summary>
        /// Owning sale screen, set in the constructor; every click, quantity and barcode handler
        /// calls through it.
        /// </summary>
        private Venda_RapidaUI vendaRapidaUI;
        /// <summary>
        /// Amount passed to each scroll-up or scroll-down step of srvClassMercad.
        /// </summary>
        private double rangeScroll = 120;

        public ClassificacaoMercadologicaUI(Venda_RapidaUI vendaUI)
        {
            InitializeComponent();

            vendaRapidaUI = vendaUI;

            changeTheme(Theme.LIGHT);
        }

        private void changeTheme(Entity.Enumerators.Theme theme)
        {
            string containerPath = "pack://application:,,,/Gourmet;component/Resources/styles/PDV_Default.xaml";
            ResourceDictionary container = new ResourceDictionary();
            container.Source = new Uri(containerPath, UriKind.RelativeOrAbsolute);

            string resourcePath = "pack://application:,,,/Gourmet;component/Resources/styles/" + Common.getThemeFileName(theme);
            ResourceDictionary resource = new ResourceDictionary();
            resource.Source = new Uri(resourcePath, UriKind.RelativeOrAbsolute);

            // Clearing first keeps repeated calls from stacking dictionaries; the theme file is
            // added after the default one, so its keys win when both define the same resource.
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(container);
            this.Resources.MergedDictionaries.Add(resource);
        }

        private void btnClass_Mercad_Click(object sender, EventArgs e)
        {
            ((Tile)sender).IsEnabled = false;
            // The tile is disabled at once, and the real handler is queued at Background priority,
            // so the disabled state renders before the delegated work runs and repeat taps are
            // ignored until it finishes.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                vendaRapidaUI.btnClass_Mercad_Click(sender, e);
                ((Tile)sender).IsEnabled = true;
            }));
        }

        private void btnRemQtd_Click(object sender, RoutedEventArgs e)
        {
            vendaRapidaUI.btnRemQtd_Click(sender, e);
        }

        private void btnAddQtd_Click(object sender, RoutedEventArgs e)
        {
            vendaRapidaUI.btnAddQtd_Click(sender, e);
        }

        /// <summary>
        /// Both branches parse the principal spin edit's display text. The default true stores it
        /// in the shared qtdeProduto, while false only shows it in the local txtQtde.
        /// </summary>
        public void fillQtde(bool setVariavel = true)
        {
            if (setVariavel)
                vendaRapidaUI.principal.qtdeProduto = App.getDecimalTextBox(vendaRapidaUI.principal.inputView.spinEdit.DisplayText);
            else
                txtQtde.EditValue = App.getDecimalTextBox(vendaRapidaUI.principal.inputView.spinEdit.DisplayText);
        }

        private void txtQtde_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (Login.get.Gourmet.ModoTouch)
            {
                // An empty txtQtde falls back to its NullValue text, so the touch input always
                // opens with a parsable starting quantity.
                decimal oldValue = App.getDecimalTextBox(txtQtde.EditValue == null ? (string)txtQtde.NullValue : txtQtde.EditValue.ToString());
                vendaRapidaUI.principal.callInputQtde(oldValue, "Alterar Qtde", "Informe a nova Qtde", Input_View.TIPO_INPUT.INFORMA_QTDE_PRODUTO, "f0");
            }
        }

        private void btnProdutosUp_Click(object sender, RoutedEventArgs e)
        {
            srvClassMercad.scrollUp(rangeScroll);
        }

        private void btnProdutosDown_Click(object sender, RoutedEventArgs e)
        {
            srvClassMercad.scrollDown(rangeScroll);
        }

        /// <summary>
        /// Each tile is made square, with its side taken from the configured product button size.
        /// </summary>
        private void btnClass_Mercad_Loaded(object sender, RoutedEventArgs e)
        {
            ((Tile)sender).Width = Login.get.Gourmet.TamanhoButtonProdutos;
            ((Tile)sender).Height = Login.get.Gourmet.TamanhoButtonProdutos;
        }

        private void txtBarCode_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter and Tab both commit. Marking the key handled stops Tab from moving focus, even
            // when empty text means no search is run.
            if (e.Key == Key.Enter || e.Key == Key.Tab)
            {
                if (this.txtBarCode.DisplayText.isNotEmpty())
                    vendaRapidaUI.searchByBarCode(this.txtBarCode.DisplayText);
                e.Handled = true;
            }
        }

        private void txtQtde_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Tab)
            {
                // Unlike the barcode box, there is no empty check here; whatever getDecimalValue
                // returns is added as the quantity.
                vendaRapidaUI.addItemQtd(this.txtQtde.getDecimalValue());
                e.Handled = true;
            }
        }

        private void txtBarCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Handled in PreviewKeyDown so Down is caught before the text box processes it; the
            // search view is opened first, then seeded with the typed text.
            if (e.Key.Equals(Key.Down))
            {
                vendaRapidaUI.principal.callInputSearchProduto();
                vendaRapidaUI.principal.inputView.searchProduto(this.txtBarCode.DisplayText);
                e.Handled = true;
            }
        }
    }
}
