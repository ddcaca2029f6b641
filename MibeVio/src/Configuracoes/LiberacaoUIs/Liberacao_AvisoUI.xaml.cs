/*
 * Shows the license-expiry warning for a given count of days, where a negative count means days
 * past expiry, and keeps itself open until the user defers, confirms a payment or shuts the
 * application down. The preventClose flag cancels every Closing event, and only the defer and
 * confirm paths clear it. The title-bar close button is also hidden once the window has loaded.
 * After the content renders, an automatic payment check may hide the window without any user
 * action. Errors from the licence calls go through checkErroInternet, which turns remote-name
 * failures into a plain no-internet message.
 */
using BLL;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Ribbon;
using Entity;
using System;
using System.Windows;
using System.Windows.Controls;
using Util;
using Util.Exceptions;

namespace MibeVio.Configuracoes.LiberacaoUIs {
    public partial class Liberacao_AvisoUI : DXRibbonWindow {
        /// <summary>
        /// Read by DXWindow_Closing: while it is true, any attempt to close is cancelled, so it
        /// must be set to false before calling Close.
        /// </summary>
        private bool preventClose = true;

        public Liberacao_AvisoUI(int dias) {
            this.InitializeComponent();
            // Replaces the window's resources with the dictionary stored under subWindowResources
            // in its own XAML resources.
            Resources = (ResourceDictionary)Resources["subWindowResources"];
            if (dias >= 0)
                this.lblMensagem.Text = "Faltam " + dias.ToString() + " dias para bloquear o sistema";
            else {
                this.lblMensagem.Text = "Licença de Uso vencida há " + (dias * -1).ToString() + " dias";
                // Past expiry picks one of three labels: -1 to -5 shows lblVencido1, exactly -6
                // shows lblVencido2, and -7 or less shows lblVencido3. For example, dias = -3
                // gives the first label and the text "vencida há 3 dias".
                if (dias <= -1 && !(dias < -5))
                    this.lblVencido1.Visibility = Visibility.Visible;
                else if (dias == -6)
                    this.lblVencido2.Visibility = Visibility.Visible;
                else
                    this.lblVencido3.Visibility = Visibility.Visible;
            }
            // From seven days past expiry on, the defer button is hidden, so the user can only
            // confirm payment or shut down.
            if (dias < -6)
                this.btnMaisTarde.Visibility = Visibility.Hidden;
            Partner partner = PartnerBLL.get();
            // Partners flagged with Bloquear_Boleto do not get the button that opens the payment
            // page.
            if (partner.Bloquear_Boleto)
                this.btnEfetuarPagamento.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Runs once the content is rendered. When the branch is set to check at start and the
        /// automatic payment check succeeds, the window is hidden rather than closed, so Closing is
        /// not raised.
        /// </summary>
        private void checkConfirmarLiberacao() {
            try {
                if (!DXSplashScreen.IsActive)
                    DXSplashScreen.Show<SplashScreen_View>();
                if (Login.get.Filial.isInicializarConfirmarLiberacao() && KeysBLL.autoCheckPagamentoLiberacao())
                    this.Hide();
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
            } catch (Exception ex) {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                Liberacao_AvisoUI.checkErroInternet(ex);
            }
        }
        
        /// <summary>
        /// Matches on the lower-cased message prefix, so both the English and the Portuguese
        /// remote-name errors get the same no-internet message. Any other error shows the
        /// exception's own message.
        /// </summary>
        public static void checkErroInternet(Exception ex) {
            if (ex.Message.ToLower().StartsWith("the remote") || ex.Message.ToLower().StartsWith("o nome remoto"))
                MessageBox.Show("Não foi possível conectar na internet.");
            else
                MessageBox.Show(ex.getExceptionMessage());
        }

        private void btnMaisTarde_Click(object sender, RoutedEventArgs e) {
            this.preventClose = false;
            this.Close();
        }

        private void btnConfirmarPagamento_Click(object sender, RoutedEventArgs e) {
            try {
                try {
                    if (!DXSplashScreen.IsActive)
                        DXSplashScreen.Show<SplashScreen_View>();
                    // The splash is closed on every path: before the success message box, in each
                    // catch, and again in the outer finally.
                    DXSplashScreen.SetState((object)"Aguarde estamos verificando se existe uma Liberação de Uso válida");
                    Entity.Liberacao liberacao = KeysBLL.confirmarPagamentoLiberacao(Login.get.Filial, App.Version);
                    if (DXSplashScreen.IsActive)
                        DXSplashScreen.Close();
                    // ValidadeFN of the returned Liberacao is the new expiry date, and only after
                    // showing it does the window clear preventClose and close.
                    MessageBox.Show("Sistema liberado até " + liberacao.ValidadeFN.ToShortDateString());
                    this.preventClose = false;
                    this.Close();
                }
                catch (ExceptionFP ex)
                {
                    if (DXSplashScreen.IsActive)
                        DXSplashScreen.Close();
                    MessageBox.Show(ex.getExceptionMessage());
                }
                catch (Exception ex) {
                    if (DXSplashScreen.IsActive)
                        DXSplashScreen.Close();
                    Liberacao_AvisoUI.checkErroInternet(ex);
                }
            }
            finally {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
            }
        }

        private void btnEfetuarPagamento_Click(object sender, RoutedEventArgs e) {
            try {
                try {
                    // The payment page opens in a modal web window. ExceptionFP messages go to the
                    // status bar instead of a message box.
                    string url = KeysBLL.getURL_Boleto(App.Version);
                    new Liberacao_WebformUI(url).ShowDialog();
                }
                catch (ExceptionFP ex) {
                    this.bStatus.Content = (object)ex.getExceptionMessage();
                } catch (Exception ex) {
                    Liberacao_AvisoUI.checkErroInternet(ex);
                }
            }
            finally {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
            }
        }

        private void DXWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            e.Cancel = this.preventClose;
        }

        private void DXRibbonWindow_Loaded(object sender, RoutedEventArgs e) {
            // Deferred through the dispatcher so that the window template, and with it the
            // title-bar close button, exists before it is looked up. If the button is not found,
            // nothing is changed. The button is made invisible and unclickable rather than
            // removed.
            this.Dispatcher.BeginInvoke((Action)(() => {
                Button button = (Button)LayoutHelper.FindElementByName(this, DXWindow.ButtonParts.PART_CloseButton.ToString());
                if (button == null)
                    return;
                button.IsHitTestVisible = false;
                button.Opacity = 0.0;
            }), new object[0]);
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e) {
            MessageBox.Show("O sistema será encerrado!");
            Application.Current.Shutdown();
        }

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e) {
            // Opens the link's absolute URI through the shell's default handler and marks the
            // navigation as handled, so the hosting element does not navigate itself.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        private void DXRibbonWindow_ContentRendered(object sender, EventArgs e) {
            this.checkConfirmarLiberacao();
        }
    }
}
