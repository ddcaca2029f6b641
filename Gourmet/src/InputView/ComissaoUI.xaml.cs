/*
 * Embeds a commission editor for the movement selected in the quick-sale view inside the main
 * screen's input area, with a numeric keypad and a light gray theme. The embedded editor's own OK
 * and Cancel buttons are hidden, so saving happens only through confirmForm, which runs on Return
 * or F13. Saving stores the new final value and commission through MovimentoBLL, restores the
 * primary theme, returns to the layout screens and reloads the movement on the main screen. Errors
 * are shown in a message box, and the back button leaves without saving.
 */
using Entity;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Entity.Enumerators;
using MibeVio.Comercial.SaidaUIs;

namespace Gourmet.InputView
{
    /// <summary>
    /// Interaction logic for ComissaoUI.xaml
    /// </summary>
    public partial class ComissaoUI : UserControl
    {
        public ComissaoUI(Principal principal)
        {
            InitializeComponent();

            this.principal = principal;
            // The movement is read once here, so later changes to the selection in the quick-sale
            // view do not reach this screen.
            selMov = principal.vendaRapidaView.selObject;

            // Must come after principal is assigned, because changeTheme calls
            // principal.changeTheme.
            changeTheme(Theme.LightGray);

            comissaoUI = new MibeVio.Comercial.SaidaUIs.ComissaoUI(selMov);
            gridComissao.Children.Add(comissaoUI);
            // Hiding these buttons leaves the key handler as the only path that saves.
            comissaoUI.btnOK.Visibility = comissaoUI.btnCancelar.Visibility = Visibility.Collapsed;

            principal.configInputView(this);
            Extensions.criaTecladoNumerico(kbComissao, true, false);
        }

        private Principal principal;
        private Movimento selMov;
        private bool buttonResized = false;

        private MibeVio.Comercial.SaidaUIs.ComissaoUI comissaoUI;

        private void changeTheme(Theme theme)
        {
            // Carrega o resource padrao do pdv
            string uriPDVStr = "pack://application:,,,/Gourmet;component/Resources/styles/PDV_Default.xaml";
            ResourceDictionary pdvDefaultResource = new ResourceDictionary();
            pdvDefaultResource.Source = new Uri(uriPDVStr, UriKind.RelativeOrAbsolute);

            // Carrega o resourse da temas
            string uriThemeStr = "pack://application:,,,/Gourmet;component/Resources/styles/" + Common.getThemeFileName(theme);
            ResourceDictionary themeResource = new ResourceDictionary() { Source = new Uri(uriThemeStr, UriKind.RelativeOrAbsolute) };

            // Clearing first keeps repeated theme changes from stacking dictionaries; the theme is
            // added last, so its keys win over the default styles.
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(pdvDefaultResource);
            this.Resources.MergedDictionaries.Add(themeResource);

            // O tema deve mudar da principal sempre, ja que as telas auxiliares são apagadas ao trocar o tema
            principal.changeTheme(theme);
        }

        private void closeAndSetTheme()
        {
            // Undoes the LightGray theme that the constructor set on the principal.
            changeTheme(Theme.LightGrayPrimario);
            principal.showLayoutTelas();
        }

        private void btnVoltar_Click(object sender, RoutedEventArgs e)
        {
            closeAndSetTheme();
        }

        /// <summary>
        /// Confirma o formulario.
        /// </summary>
        public void confirmForm()
        {
            try
            {
                // If saving throws, the screen stays open and the movement is not reloaded.
                BLL.MovimentoBLL.alterarComissao(selMov, comissaoUI.getNovoValorFinal(), comissaoUI.getNovoValorComissao());

                closeAndSetTheme();

                principal.fillMovimento(selMov);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The returned flag is stored and passed back on the next Loaded event.
            buttonResized = App.resizeSimpleButtons(this, buttonResized);
        }

        private void UserControl_KeyUp(object sender, KeyEventArgs e)
        {
            // The result label is cleared on every key release, whichever key it is.
            principal.bResult.Content = string.Empty;
            try
            {
                if (e.Key.Equals(Key.F13) || e.Key.Equals(Key.Return))
                    confirmForm();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
    }
}
