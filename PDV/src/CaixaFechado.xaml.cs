/*
 * Shows the closed-register screen inside Principal and offers three actions, by button or key:
 * open the register, open the product lookup (totem), or exit. Opening the register runs a
 * print-ticket check, then a modal LoginUI of type CAIXA, and only on a true result switches the
 * theme and calls principal.startUpPDV. The totem path runs its own login first: a pending-update
 * check, a login for the default branch, loading the PDV config and, unless multiple instances are
 * allowed, taking App.mutex. login() sets loginOk and callTotem() reads it. ExceptionFP errors are
 * routed to principal.setResult and any other exception to a MessageBox.
 */
using Entity;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MibeVio;
using static Entity.Keys;
using DevExpress.Xpf.Core;
using System.Diagnostics;
using DevExpress.Xpf.WindowsUI;

namespace PDV
{
    /// <summary>
    /// Interaction logic for CaixaFechado.xaml
    /// </summary>
    public partial class CaixaFechado : UserControl
    {
        /// <summary>
        /// Host window that supplies the header labels, the caixaFechadoView visibility check and
        /// the startUpPDV, exit and setResult calls used below.
        /// </summary>
        Principal principal;
        /// <summary>
        /// Written only by login(), which resets it to false first, so a failed or exception-ending
        /// attempt makes callTotem return early.
        /// </summary>
        private bool loginOk;
        public CaixaFechado(Principal prc)
        {
            InitializeComponent();
            principal = prc;
            principal.configHeaderViews(lblPartnerTelefone, lblPartnerNome);
            // Initial keyboard focus goes to btnAbrirCaixa, and callTotem puts it back there after
            // the totem closes.
            btnAbrirCaixa.Focus();
            // Must run after InitializeComponent because it reads the Content values set in XAML
            // and uses them as format templates.
            configButtonsContent();
        }

        public void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape asks to close only while principal.caixaFechadoView is visible. F2 opens the
            // totem even when btnConsultarProdutos is collapsed.
            if (e.Key == Key.Return)
                callAbrirCaixa();
            else if (e.Key == Key.Escape && principal.caixaFechadoView.IsVisible)
                callClose();
            else if (e.Key == Key.F2)
                callTotem();
        }
        private void btnAbrirCaixa_Click(object sender, RoutedEventArgs e)
        {
            callAbrirCaixa();
        }

        #region FUNÇÕES
        public void callAbrirCaixa()
        {
            try
            {
                // Runs before the login dialog, so an ExceptionFP thrown here skips the login and
                // is reported through setResult.
                principal.verifyPrintTicket();

                // The LoginUI is disposed when this block ends, which is after startUpPDV has
                // returned.
                using (LoginUI login = new LoginUI(TIPO.CAIXA))
                {
                    login.Owner = principal;
                    bool? panelVendor = login.ShowDialog();

                    // ShowDialog returns a nullable bool. A false or null result leaves this
                    // screen as it is.
                    if (panelVendor.HasValue && panelVendor.Value)
                    {
                        // The application-wide theme is switched to HybridApp and preloaded before
                        // startUpPDV runs.
                        ThemeManager.ApplicationThemeName = Theme.HybridApp.Name;
                        ThemeManager.PreloadThemeResource(Theme.HybridApp.Name);
                        principal.startUpPDV();
                    }
                }
            }
            catch (Util.Exceptions.ExceptionFP excecao)
            {
                // Any active DXSplashScreen is closed before the error is reported, in both catch
                // branches.
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                principal.setResult(excecao.Message);
            }
            catch (Exception excecao)
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                MessageBox.Show(excecao.getExceptionMessage());
            }
        }

        public void callClose()
        {
            try
            {
                // Modal prompt owned by the enclosing window. Only Yes calls principal.exit; any
                // other answer keeps the PDV running.
                MessageBoxResult result = WinUIMessageBox.Show(Window.GetWindow(this), String.Empty, "Deseja fechar o PDV?", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);


                if (result == MessageBoxResult.Yes)
                    principal.exit();
            }
            catch (Util.Exceptions.ExceptionFP exex)
            {
                principal.setResult(exex.getExceptionMessage());
            }
            catch (Exception excecao)
            {
                MessageBox.Show(excecao.getExceptionMessage());
            }
        }

        #endregion

        private void btnSair_Click(object sender, RoutedEventArgs e) => callClose();

        private void btnConsultarProdutos_Click(object sender, RoutedEventArgs e) => callTotem();

        private void callTotem()
        {
            try
            {
                // When login() reports its own error, it leaves loginOk false, so the method ends
                // here without showing the totem.
                login();
                if (!loginOk)
                    return;

                // Shown modally and owned by principal. The totem instance is not disposed here.
                TotemUI totem = new TotemUI(principal)
                {
                    Owner = principal
                };
                totem.ShowDialog();

                btnAbrirCaixa.Focus();
            }
            catch (Util.Exceptions.ExceptionFP ex)
            {
                principal.setResult(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void configButtonsContent()
        {
            // Each button's XAML content is a format string whose {0} becomes a line break, so a
            // content such as "Abrir{0}Caixa" renders on two lines.
            btnAbrirCaixa.Content = string.Format(btnAbrirCaixa.Content.ToString(), Environment.NewLine);
            btnConsultarProdutos.Content = string.Format(btnConsultarProdutos.Content.ToString(), Environment.NewLine);
            btnSair.Content = string.Format(btnSair.Content.ToString(), Environment.NewLine);

            // This only changes visibility; the F2 shortcut in UserControl_KeyDown still reaches
            // callTotem.
            if (BLL.Configs.Venda_Rapida_PDV_ConfigBLL.getHabilitarTotemInicial())
                btnConsultarProdutos.Visibility = Visibility.Visible;
            else
                btnConsultarProdutos.Visibility = Visibility.Collapsed;
        } 

        private void login()
        {
            loginOk = false;
            try
            {
                // checkVersion returns true when no update is pending. Otherwise it ends the
                // process or throws into the catch below.
                if (checkVersion())
                {
                    // The branch comes from the PDV config's default branch rather than from user
                    // input.
                    Filial filial = BLL.FilialBLL.get(BLL.Configs.Venda_Rapida_PDV_ConfigBLL.getFilial_Padrao()); 

                    // The login uses the employee returned by getComPermissao(1); no credentials
                    // are asked for on this path.
                    Funcionario func = BLL.FuncionarioBLL.getComPermissao(1);
                    BLL.FuncionarioBLL.startLogin(filial, func, MibeVio.App.Version);

                    // Login.get.PDV must be assigned here, because the next check reads
                    // Multiplas_Intancias from it.
                    Login.get.PDV = BLL.Configs.Venda_Rapida_PDV_ConfigBLL.get();

                    if(!Login.get.PDV.Multiplas_Intancias)
                    {
                        // Waits up to two seconds for App.mutex. If it is not acquired in that
                        // time, the process ends at once, and the mutex is not released in this
                        // method.
                        if (!App.mutex.WaitOne(TimeSpan.FromSeconds(2), true))
                        {
                            MessageBox.Show("Uma instância do PDV já está em execução no momento.");
                            Environment.Exit(0);
                        }
                    }
                    loginOk = true;
                }
            }
            catch (Util.Exceptions.ExceptionFP ex)
            {
                principal.setResult(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                // Matches SQL Server's network-error text anywhere in the full exception string,
                // so connection failures get a database-network prefix on the message.
                if (ex.ToString().Contains("A network-related or instance-specific error occurred while establishing a connection to SQL Server."))
                    MessageBox.Show("ERRO AO CONECTAR NO BANCO DE DADOS. ENCONTRADO UM PROBLEMA NA REDE: " + ex.getExceptionMessage());
                else
                    MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Returns true only when no database update is pending. When one is pending, the process
        /// exits, whether the updater was launched or the user declined. A missing updater
        /// throws, and login() reports it.
        /// </summary>
        private bool checkVersion()
        {
            if (BLL.VersionBLL.checkVersionDbUpdate(App.VersionMibeVio))
            {
                MessageBoxResult result = MessageBox.Show("Foi detectado ao menos um atualização pendente no Banco de Dados, para continuar precisaremos atualizar o banco. \n\nDeseja prosseguir?", "Atualização banco de dados", MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    // The updater is expected in the application's base directory.
                    string atualizador = AppDomain.CurrentDomain.BaseDirectory + "UpdateAutomatic.exe";
                    if (System.IO.File.Exists(atualizador))
                    {
                        bool autoUpdate = BLL.ConfiguracaoBLL.getAutoUpdate();
                        // The "-a" argument is passed only when getAutoUpdate is true.
                        Process.Start(autoUpdate ? new ProcessStartInfo(atualizador, "-a") : new ProcessStartInfo(atualizador));

                        // The process ends right after starting the updater, so the return false
                        // that follows is never reached.
                        Environment.Exit(0);
                        return false;
                    }
                    else
                        throw new Exception("Não foi possível localizar o Atualizador Automático. Entre em contato com o suporte");
                }
                else
                {
                    MessageBox.Show("O sistema será encerrado!");
                    Environment.Exit(0);
                    return false;
                }
            }
            else
                return true;
        }

        /// <summary>
        /// Collapses the partner phone label that the constructor passed to configHeaderViews.
        /// </summary>
        public void hidePartnerTelefone()
        {
            lblPartnerTelefone.Visibility = Visibility.Collapsed;
        }
    }
}
