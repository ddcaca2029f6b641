/*
 * Shows the waiters returned by FuncionarioBLL as tiles and lets the user pick one, go back to
 * login or open configuration. The constructor loads the dark theme and hands the header labels to
 * Principal. It then clears Principal's result area, fills the tiles and shows the config button
 * only when permission allows. Picking a tile stores that Funcionario as the current waiter on
 * Login.get and then asks Principal to open table search, so the waiter is set before the next
 * screen reads it.
 */
using BLL;
using Entity;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Windows.Controls;
using System.Windows;
using Entity.Enumerators;
using DevExpress.Xpf.LayoutControl;
using System.Diagnostics.CodeAnalysis;

namespace Gourmet
{
    public partial class Selecao_GarcomUI : UserControl
    {
        private Principal principal;
        public List<Funcionario> listFuncionario = new List<Funcionario>();
        private bool buttonResized = false;

        public Selecao_GarcomUI(Principal p)
        {
            InitializeComponent();
            App.valCurrentUserActive();
            changeTheme(Theme.DARK);

            // Assigned before habilitaBtnConfig runs, because that method's error path reports
            // through principal.
            this.principal = p;
            this.principal.configHeaderViews(lblPartnerTelefone, lblPartnerNome);
            this.principal.clearResult();

            fillFuncionarios();
            habilitaBtnConfig();
        }

        private void changeTheme(Theme theme)
        {
            ResourceDictionary resourceDictionaryDefault = new ResourceDictionary();
            resourceDictionaryDefault.Source = new Uri("pack://application:,,,/Gourmet;component/Resources/styles/PDV_Default.xaml", UriKind.RelativeOrAbsolute);
            ResourceDictionary resourceDictionaryTheme = new ResourceDictionary();
            resourceDictionaryTheme.Source = new Uri("pack://application:,,,/Gourmet;component/Resources/styles/" + Common.getThemeFileName(theme), UriKind.RelativeOrAbsolute);

            // The defaults go in first and the theme file second, so on a shared key WPF resolves
            // to the theme dictionary.
            Resources.MergedDictionaries.Clear();
            Resources.MergedDictionaries.Add(resourceDictionaryDefault);
            Resources.MergedDictionaries.Add(resourceDictionaryTheme);
        }

        private void habilitaBtnConfig()
        {
            try
            {
                // A failing permission check is shown in Principal's result area instead of
                // stopping construction of the control.
                btnConfig.Visibility = CommonBLL.valPermissaoBool(Tela.Config_Gourmet, Tipo.ACESSO) ? Visibility.Visible : Visibility.Collapsed; ;
            }
            catch (Exception ex)
            {
                principal.setResult(ex.getCompleteExceptionMessage());
            }
        }

        private void fillFuncionarios()
        {
            this.listFuncionario = FuncionarioBLL.listGarcons();
            this.itcFuncionarios.ItemsSource = listFuncionario;
        }

        private void btnVoltar_Click(object sender, RoutedEventArgs e)
        {
            principal.callLogin();
        }

        private void btnConfig_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                using (Gourmet_ConfigUI win = new Gourmet_ConfigUI())
                {
                    win.Owner = principal;
                    win.ShowDialog();

                    if (win.DialogResult.Value)
                    {
                        // Principal reloads its configuration only when the dialog returned true.
                        principal.setConfig();
                    }
                }
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        private void btnFuncionario_Click(object sender, EventArgs e)
        {
            // Each tile's Content is the Funcionario bound from listFuncionario.
            Login.get.Garcom = ((Funcionario)((DevExpress.Xpf.LayoutControl.Tile)sender).Content);
            principal.callMesaSearch();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The returned flag is kept in buttonResized and passed back on later Loaded events.
            buttonResized = App.resizeSimpleButtons(this, buttonResized);
        }
    }
}
