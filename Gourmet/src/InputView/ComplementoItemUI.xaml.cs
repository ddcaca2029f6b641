/*
 * A WPF user control for editing the complement text of the product line selected in the
 * quick-sale view. The constructor takes the selected movement and movement-product from
 * principal.vendaRapidaView, applies Theme1, fills and focuses the text box, and puts itself into
 * principal.layInput in place of the main user-control group. Confirming writes the text to the
 * item, saves it through Movimento_ProdutoBLL.updateComplemento, updates the selected item's
 * title, then switches to Theme2 and returns to the screen layout. Back does the same without
 * saving.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Entity;

namespace Gourmet.InputView
{
    /// <summary>
    /// Interaction logic for ComplementoItemUI.xaml
    /// </summary>
    public partial class ComplementoItemUI : UserControl
    {
        /* REFERENCIAS */
        private Principal principal;
        private Entity.Movimento selMov;
        private Entity.Movimento_Produto selMovProd;

        /* AUXILIARES */
        private bool buttonResized = false;

        /* FUNCOES INICIAIS */
        public ComplementoItemUI(Principal principal)
        {
            InitializeComponent();

            this.principal = principal;

            // Both references are read only once, here, so confirming acts on the item that was
            // selected when the control opened.
            selMov = principal.vendaRapidaView.selObject;
            selMovProd = principal.vendaRapidaView.selMov_Prod;

            changeTheme(Entity.Enumerators.Theme.Theme1);

            txtComplemento.EditValue = selMovProd.Complemento;
            txtComplemento.Focus();

            configInputViewObservacaoItem();
        }

        public void configInputViewObservacaoItem()
        {
            // Hides the main group and shows the input host. Clearing its children before adding
            // this control means any earlier input control is replaced.
            principal.grpUserControl.Visibility = Visibility.Collapsed;
            principal.layInput.Visibility = Visibility.Visible;

            principal.layInput.Children.Clear();
            principal.layInput.Children.Add(this);
        }

        private void changeTheme(Entity.Enumerators.Theme theme)
        {
            // The default styles are merged first and the theme file second, so theme resources
            // with the same key override the defaults.
            Uri uri = new Uri("pack://application:,,,/Gourmet;component/Resources/styles/" + "PDV_Default.xaml", UriKind.RelativeOrAbsolute);
            ResourceDictionary resourceDictionaryDefault = new ResourceDictionary() { Source = uri };

            Uri uriNew = new Uri("pack://application:,,,/Gourmet;component/Resources/styles/" + Entity.Common.getThemeFileName(theme), UriKind.RelativeOrAbsolute);
            ResourceDictionary resourceDictionaryNew = new ResourceDictionary() { Source = uriNew };

            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(resourceDictionaryDefault);
            this.Resources.MergedDictionaries.Add(resourceDictionaryNew);

            principal.changeTheme(theme);
        }

        private void closeAndSetTheme()
        {
            // Leaving by either button sets Theme2 before the screens are shown again.
            changeTheme(Entity.Enumerators.Theme.Theme2);
            principal.showLayoutTelas();
        }

        /* EVENTOS DE CONTROLE */
        private void btnVoltar_Click(object sender, RoutedEventArgs e)
        {
            closeAndSetTheme();
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            // The old value is kept so the in-memory item can be restored if saving or updating
            // the title throws. The message then goes to principal.setResult and the control stays
            // open.
            var oldValue = selMovProd.Complemento;
            try
            {
                selMovProd.Complemento = txtComplemento.DisplayText;
                BLL.Movimento_ProdutoBLL.updateComplemento(selMov, selMovProd);
                principal.vendaRapidaView.selectedItemUI.lblTitleProduto.Text = selMovProd.getNomeAndComplemento;

                closeAndSetTheme();
            }
            catch (Exception ex)
            {
                selMovProd.Complemento = oldValue;
                // The control does not close on failure, so the user can edit the text and try
                // again.
                principal.setResult(ex.getExceptionMessage());
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            buttonResized = App.resizeSimpleButtons(this, buttonResized);
        }
    }
}
