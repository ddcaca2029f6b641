/*
 * Shows the open-till screen inside Principal and turns its buttons and shortcut keys into calls
 * on that window. Principal does the actual work: opening and searching sales, closing or locking
 * the till, logging off and opening the fuel screen. The constructor fills the partner header from
 * Principal, shows the fuel button only when this machine's PDV settings use fuel control, and
 * splits each button caption into lines. Log-off and locking ask for confirmation first.
 * ExceptionFP messages go to Principal's status bar and other errors go to a message box.
 */
using BLL.Configs;
using Entity;
using DevExpress.Xpf.WindowsUI;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util;
using Util.Extensions;
using BLL;
using Util.Exceptions;

namespace PDV {
    /// <summary>
    /// Interaction logic for CaixaAberto.xaml
    /// </summary>
    public partial class CaixaAberto : UserControl, IDisposable {
        /// <summary>
        /// Owning window: every action is handed to it, and it replaces this view whenever it shows
        /// another.
        /// </summary>
        Principal principal;
        public CaixaAberto(Principal principal) {
            InitializeComponent();
            
            this.principal = principal;
            this.principal.configHeaderViews(lblPartnerTelefone, lblPartnerNome);

            btnAbrirVenda.Focus();
            configButtonsContent();
        }

        private void callConfigurar() {
            this.principal.callConfigurar();
            // Principal builds a new CaixaAberto in place of this one, so the fuel button and
            // captions follow the settings just saved.
            this.principal.callCaixaAberto();
            btnAbrirVenda.Focus();
        }

        private void btnConfig_Click(object sender, RoutedEventArgs e) {
            callConfigurar();
        }

        private void callLogOff() {
            try {
                var result = WinUIMessageBox.Show(Window.GetWindow(this), string.Empty, "Deseja se deslogar do PDV?", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes) {
                    // Order matters: pending contingency sales are offered first, then this
                    // machine's active-user entry is removed, and only then does the closed-till
                    // view replace this one. An exception stops the sequence at the step where it
                    // happens.
                    principal.callContingenciaWindow();
                    Usuarios_AtivosBLL.delCurrentFilialLogada(Keys.TIPO.PDV);
                    principal.callCaixaFechado();
                }
            }
            catch (ExceptionFP ex) {
                // ExceptionFP carries a message meant for the user and goes to the status bar; any
                // other exception gets a message box.
                principal.setResult(ex.getExceptionMessage());
            }
            catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        private void btnDeslogar_Click(object sender, RoutedEventArgs e) {
            callLogOff();
        }

        private void btnAbrirVenda_Click(object sender, RoutedEventArgs e) {
            callAbreVenda();
        }

        private void btnFechar_Caixa_Click(object sender, RoutedEventArgs e) {
            this.principal.callFechamentoCaixa();
        }

        public void UserControl_KeyDown(object sender, KeyEventArgs e) {
            // Each key is tested separately. Since the keys differ, at most one action runs, and
            // each key that is matched is marked Handled.
            if (e.Key == Key.Return) {
                e.Handled = true;
                callAbreVenda();
            }
            // F3 is consumed even when fuel control is off, and then does nothing.
            if (e.Key == Key.F3) {
                e.Handled = true;
                if (Login.get.PDV.Utiliza_Controle_Abastecimento)
                    callAbastecimento();
            }
            else if (e.Key == Key.M && (e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control)) ){
                // Ctrl+Alt+M opens the sale search; this test is reached only when the key was not
                // F3.
                e.Handled = true;
                openBuscaVenda();
            }
            if (e.Key == Key.F9) {
                e.Handled = true;
                callConfigurar();
            }
            // Escape logs off only while this view is on screen.
            if (e.Key == Key.Escape && this.principal.caixaAbertoView.IsVisible) {
                e.Handled = true;
                callLogOff();
            }

            // Ctrl alone, with no other modifier, plus F closes the till.
            if (e.Key == Key.F && Keyboard.Modifiers == ModifierKeys.Control) {
                e.Handled = true;
                this.principal.callFechamentoCaixa();
            }
            
            // B locks the till whatever modifiers are held.
            if(e.Key == Key.B) {
                e.Handled = true;
                bloquearTela();
            }

        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e) {

        }
        public void setStatusExportXML(string passo) {
            llgBot.Visibility = Visibility.Visible;
            lblStatus.Content = passo;
            // Pumps the dispatcher so the new status text is painted while the caller keeps the UI
            // thread busy.
            App.DoEvents();
        }

        private void callAbreVenda() {
            // Opens a new sale with no starting barcode.
            principal.abreVenda(string.Empty);
        }
        private void callAbastecimento() {
            principal.callAbastecimento();
        }
        private void btnbuscar_Click(object sender, RoutedEventArgs e) {
            openBuscaVenda();
        }

        private void openBuscaVenda() {
            this.principal.openBusca_Venda();
            // Focus comes back here after the search dialog. If a sale was chosen, Principal has
            // already swapped this view out.
            btnAbrirVenda.Focus();
        }

        private void configButtonsContent() {
            // The fuel button is also hidden when no PDV settings are loaded for this machine.
            if (Login.get.PDV != null && Login.get.PDV.Utiliza_Controle_Abastecimento) {
                btnAbrirAbastecimentos.Visibility = Visibility.Visible;
            }
            else {
                btnAbrirAbastecimentos.Visibility = Visibility.Collapsed;
            }
            // Each caption from XAML is used as a format string whose {0} becomes a line break, so
            // "A{0}B" shows as "A" and "B" on two lines. Any other brace in a caption makes
            // string.Format throw. This runs once per instance, so the placeholder is only
            // replaced once.
            btnAbrirVenda.Content = string.Format(btnAbrirVenda.Content.ToString(), Environment.NewLine);
            btnAbrirAbastecimentos.Content = string.Format(btnAbrirAbastecimentos.Content.ToString(), Environment.NewLine);
            btnConfig.Content = string.Format(btnConfig.Content.ToString(), Environment.NewLine);
            btnBuscar.Content = string.Format(btnBuscar.Content.ToString(), Environment.NewLine);
            btnFechar_Caixa.Content = string.Format(btnFechar_Caixa.Content.ToString(), Environment.NewLine);
            btnBloquear.Content = string.Format(btnBloquear.Content.ToString(), Environment.NewLine);
            btnDeslogar.Content = string.Format(btnDeslogar.Content.ToString(), Environment.NewLine);
        }

        private void btnBloquear_Click(object sender, RoutedEventArgs e) {
            bloquearTela();
        }

        private void bloquearTela() {
            try {
                var result = WinUIMessageBox.Show(Window.GetWindow(this), string.Empty, "Deseja bloquear o caixa?", MessageBoxButton.YesNo, MessageBoxImage.Warning);

                // Locking clears the view and asks for a new till login;
                // Principal.callBloquearCaixa does the work.
                if (result == MessageBoxResult.Yes)
                    principal.callBloquearCaixa();
            }
            catch (ExceptionFP ex) {
                principal.setResult(ex.getExceptionMessage());
            }
            catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void btnAbrirAbastecimentos_Click(object sender, RoutedEventArgs e) {
            callAbastecimento();
        }

        public void Dispose() {

        }
    }
}
