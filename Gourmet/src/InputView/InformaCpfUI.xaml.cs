/*
 * Asks for the CPF or CNPJ of the customer on the selected movement, with two radio buttons that
 * switch the input mask between an 11-digit and a 14-digit layout. When the movement's customer is
 * not the default customer and has a valid document, the constructor preselects the person type
 * and prefills the number. Confirming sets the movement's customer, either to a passed customer or
 * to one built from the typed text. It then informs the quick-sale view and shows the layout
 * screens. Skipping keeps the current customer, and the register button opens a customer form with
 * the typed number; errors go to the principal's result area.
 */
using Entity;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using BLL;
using Util.Extensions;
using Entity.Enumerators;

namespace Gourmet.InputView
{
    /// <summary>
    /// Interaction logic for InformaCpfUI.xaml
    /// </summary>
    public partial class InformaCpfUI : UserControl
    {
        public InformaCpfUI(Principal principal)
        {
            InitializeComponent();
            this.principal = principal;
            selMov = principal.vendaRapidaView.selObject;

            // Depends on principal being set, because changeTheme calls it.
            changeTheme(Theme.LightGray);

            lblText.Text = "Informe o CPF/CNPJ";
            lblTitulo.Content = "Solicitar CPF/CNPJ" + Environment.NewLine + "do cliente";

            rdbFisica.IsChecked = true;

            principal.configInputView(this);
            Extensions.criaTecladoNumerico(kbNumpad, false, false);

            // Valida se nao é cliente padrao e se valida o cpf
            if (!selMov.CliFor__Ide.Equals(Login.get.Gourmet.ClientePadrao) && selMov.Cli_For.validCPF_CNPJ)
            {
                // Any value other than the Juridica description leaves the individual option that
                // was set above.
                rdbJuridica.IsChecked = selMov.Cli_For.FisicaJuridica.Equals(Cli_For.FISICA_JURIDICA.Juridica.toStringDescription());

                this.txtCpf.EditValue = selMov.Cli_For.getFormatCNPJ;
            }
            focusOnTextField();
        }

        private Principal principal;
        private Movimento selMov;
        private bool buttonResized = false;

        private void focusOnTextField()
        {
            // The delegate runs at Background priority, behind layout and render work, so focus is
            // asked for once the field can take it.
            this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate ()
            {
                txtCpf.Focus();
            }));
        }

        private void changeTheme(Theme theme)
        {
            // Carrega o resource padrao do pdv
            string uriPDVStr = "pack://application:,,,/Gourmet;component/Resources/styles/PDV_Default.xaml";
            ResourceDictionary pdvDefaultResource = new ResourceDictionary();
            pdvDefaultResource.Source = new Uri(uriPDVStr, UriKind.RelativeOrAbsolute);

            // Carrega o resourse da temas
            string uriThemeStr = "pack://application:,,,/Gourmet;component/Resources/styles/" + Common.getThemeFileName(theme);
            ResourceDictionary themeResource = new ResourceDictionary() { Source = new Uri(uriThemeStr, UriKind.RelativeOrAbsolute) };

            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(pdvDefaultResource);
            this.Resources.MergedDictionaries.Add(themeResource);

            // O tema deve mudar da principal sempre, ja que as telas auxiliares são apagadas ao trocar o tema
            principal.changeTheme(theme);
        }

        private void closeAndSetTheme()
        {
            principal.showLayoutTelas();
            // Unlike the commission screen, closing here does not change the theme.
            principal.vendaRapidaView.callCloseTelasAuxiliares(false, false, false);
        }

        private void btnVoltar_Click(object sender, RoutedEventArgs e)
        {
            closeAndSetTheme();
        }

        /// <summary>
        /// Confirma o formulario.
        /// </summary>
        public void confirmForm(Cli_For cliente = null)
        {
            principal.clearResult();
            // Without a customer argument, the masked display text, separators included, is used
            // to build the customer.
            selMov.Cli_For = cliente != null ? cliente : Cli_ForBLL.createCliForByCpf(txtCpf.DisplayText);
            // The skip path calls this with false as the second argument; that is the only
            // difference between the two calls.
            principal.vendaRapidaView.informaCliente(selMov.Cli_For, true, true);
            principal.showLayoutTelas();
        }

        private void btnIgnorarCPF_Click(object sender, RoutedEventArgs e)
        {
            // Nesse metodo nao verifica a propriedade Solicita CPF do Cliente Padrao porque ele é executado apenas pela tela
            // Caso queira chamar em algum outro metodo teria que implementar essa verificacao
            try
            {
                closeAndSetTheme();
                // The screen is closed before the view is informed, so if informaCliente fails,
                // the error is shown with the screen already gone.
                principal.vendaRapidaView.informaCliente(selMov.Cli_For, false, true);
            }
            catch (Exception ex)
            {
                principal.setResult(ex.getCompleteExceptionMessage());
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            buttonResized = App.resizeSimpleButtons(this, buttonResized);
        }

        private void UserControl_KeyUp(object sender, KeyEventArgs e)
        {
            principal.clearResult();
            try
            {
                if (e.Key.Equals(Key.F13) || e.Key.Equals(Key.Return))
                    confirmForm();
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        private void removeMaskCPF()
        {
            txtCpf.MaskType = DevExpress.Xpf.Editors.MaskType.None;
            // The old mask is removed before EditValue is rewritten from the display text, so the
            // old pattern does not reformat it; each caller then sets the new mask.
            txtCpf.Mask = string.Empty;
            txtCpf.EditValue = txtCpf.DisplayText.filterChar();
        }

        private void rdbFisica_Checked(object sender, RoutedEventArgs e)
        {
            removeMaskCPF();
            // Eleven digit placeholders split 3.3.3-2.
            txtCpf.Mask = "###.###.###-##";
            txtCpf.MaskType = DevExpress.Xpf.Editors.MaskType.Regular;
            focusOnTextField();
        }

        private void rdbJuridica_Checked(object sender, RoutedEventArgs e)
        {
            removeMaskCPF();
            // Fourteen digit placeholders split 2.3.3/4-2.
            txtCpf.Mask = "##.###.###/####-##";
            txtCpf.MaskType = DevExpress.Xpf.Editors.MaskType.Regular;
            focusOnTextField();
        }

        private void callAddClientePorCPF()
        {
            // Cria tela de cadastro passando o cpf pesquisado
            try
            {
                // The form gets the typed text after filterChar; the new instance is not kept
                // here.
                new CadastrarClienteUI(principal, this, CadastrarClienteUI.FINALIDADE.SOMENTE_CADASTRO, txtCpf.DisplayText.filterChar(), CadastrarClienteUI.USAR_COMO.NOME, "", true);
            }
            catch (Exception)
            {
                // Rethrows so that btnCadastrarCliente_Click reports the error through setResult.
                throw;
            }
        }

        private void btnCadastrarCliente_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callAddClientePorCPF();
            }
            catch (Exception ex)
            {
                this.principal.setResult(ex);
            }
        }
    }
}
