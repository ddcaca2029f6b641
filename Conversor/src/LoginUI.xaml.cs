/*
 * Login dialog: it checks that the branch, user and password fields are filled, looks up the
 * branch and the employee through the BLL layer, starts the login, writes an entry log and closes
 * with a positive dialog result. The Entrar button and the F2 key both go through login(), and
 * each first sets openVendaRapida so the outcome also records which path was used. Failures stay
 * in the dialog: SQL Server network errors open a message box, and any other error appears in the
 * status bar.
 */
using BLL;
using DevExpress.Xpf.Core;
using Entity;
using System;
using System.Windows;
using System.Windows.Input;


namespace Conversor
{
    public partial class LoginUI : IDisposable
    {
        /// <summary>
        /// True only when the last login attempt came from F2. The Entrar button resets it to
        /// false.
        /// </summary>
        public bool openVendaRapida { get; set; }

        public LoginUI()
        {
            InitializeComponent();
            txtFilial.Focus();
            lblVersao.Content = "Versão " + App.Version;
            openVendaRapida = false;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Checks fields in the order branch, user, password and stops at the first empty one, so
        /// only one message shows and focus lands on that field.
        /// </summary>
        private bool validForm()
        {
            if (String.IsNullOrEmpty(txtFilial.Text))
            {
                StatusBarPageInfo.Content = "Preencha o código da filial";
                txtFilial.Focus();
                return false;
            }
            if (String.IsNullOrEmpty(txtUsuario.Text))
            {
                StatusBarPageInfo.Content = "Preencha o código do usuário";
                txtUsuario.Focus();
                return false;
            }
            if (String.IsNullOrEmpty(txtSenha.Password))
            {
                StatusBarPageInfo.Content = "Preencha a senha do usuário";
                txtSenha.Focus();
                return false;
            }
            return true;
        }

        private void btnEntrar_Click(object sender, RoutedEventArgs e)
        {
            // Reset here so that a failed F2 attempt doesn't leave the flag set for a button
            // login.
            openVendaRapida = false;
            login();
        }

        private void login()
        {
            try
            {
                if (validForm())
                {
                    // Non-numeric branch text makes int.Parse throw, and the catch below shows
                    // that error in the status bar.
                    Filial filial = FilialBLL.get(int.Parse(txtFilial.Text));

                    // A branch code of 0 is treated as not found.
                    if (filial.Codigo == 0)
                        throw new Exception("Filial inválida, verifique se o código está correto");

                    Funcionario funcionario = FuncionarioBLL.getComPermissao(txtUsuario.getIntValue());
                    FuncionarioBLL.startLogin(filial, funcionario, App.Version, txtSenha.Text, false, false, 0, false, false);

                    //salvando log de abertura
                    LogBLL.save(Tipo.Alterar, "Entrou no sistema de conversor", new Tela() { Nome = "Principal" });

                    // Setting DialogResult closes the window and makes ShowDialog return true.
                    DialogResult = true;
                }
            }
            catch (Exception ex)
            {
                // Exception.ToString includes inner exceptions, so a network failure wrapped by
                // the BLL layer is still matched by this text.
                if (ex.ToString().Contains("A network-related or instance-specific error occurred while establishing a connection to SQL Server."))
                {
                    MessageBox.Show("ERRO AO CONECTAR NO BANCO DE DADOS. ENCONTRADO UM PROBLEMA NA REDE: " + ex.getExceptionMessage());
                }
                else
                {
                    StatusBarPageInfo.Content = Extensions.getExceptionMessage(ex);
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ThemeManager.ApplicationThemeName = Theme.Office2013LightGray.Name;

            txtFilial.Focus();
        }

        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
            {
                openVendaRapida = true;
                login();
            }
        }
    }
}
