/*
 * Asks for an employee's code and then their password on an on-screen numeric keypad, and checks
 * whether that employee holds the permission given by a screen and a type, so that another user
 * can authorise an action. Both steps share one window. The code box is shown first, and OK looks
 * the employee up and swaps to the password box. A second OK compares the password and checks the
 * permission. On success the window sets permitido and closes with a true dialog result, while X
 * closes it with false.
 */
using DevExpress.Xpf.Core;
using Entity;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using WindowsInput;
using WpfKb.Controls;
using WpfKb.LogicalKeys;

namespace MibeVio.KeyboardsUIs
{
    /// <summary>
    /// Interaction logic for Teclado_Libera_Permissao.xaml
    /// </summary>
    public partial class Teclado_Libera_Permissao : DXWindow
    {
        public string password;
        /// <summary>
        /// Starts as an empty Funcionario and is replaced by the lookup in the first step. The
        /// password step reads its CryptoSenha, and that step is only reached after a lookup
        /// returned a nonzero Codigo.
        /// </summary>
        public Funcionario selFuncionario = new Funcionario();
        private Tela permissao;
        private BLL.Tipo tipoPermissao;
        /// <summary>
        /// Becomes true only together with the true dialog result, so callers can still read it
        /// after the window has closed.
        /// </summary>
        public bool permitido = false;

        /// <summary>
        /// tela supplies both the permission target and the label text, and type is passed
        /// unchanged to the permission check. The window starts in the code step with the password
        /// box hidden.
        /// </summary>
        public Teclado_Libera_Permissao(Tela tela, BLL.Tipo type)
        {
            InitializeComponent();
            criaTeclado();

            permissao = tela;
            tipoPermissao = type;
            lblPermissao.Text = tela.Nome;

            txtPassword.Visibility = Visibility.Hidden;
            txtUsuario.Focus();
        }
        private void criaTeclado()
        {
            // OK carries F13 and X carries F14, which are the codes DXWindow_KeyUp treats as
            // confirm and cancel.
            var keys = new ObservableCollection<OnScreenKey>()
            {
                // row 0
                new OnScreenKey() { GridRow = 0, GridColumn = 0,Key = new VirtualKey(VirtualKeyCode.VK_7, "7") },
                new OnScreenKey() { GridRow = 0, GridColumn = 1,Key = new VirtualKey(VirtualKeyCode.VK_8, "8") },
                new OnScreenKey() { GridRow = 0, GridColumn = 2,Key = new VirtualKey(VirtualKeyCode.VK_9, "9") },
                // row 1
                new OnScreenKey() { GridRow = 1, GridColumn = 0,Key = new VirtualKey(VirtualKeyCode.VK_4, "4") },
                new OnScreenKey() { GridRow = 1, GridColumn = 1,Key = new VirtualKey(VirtualKeyCode.VK_5, "5") },
                new OnScreenKey() { GridRow = 1, GridColumn = 2,Key = new VirtualKey(VirtualKeyCode.VK_6, "6") },
                // row 2
                new OnScreenKey() { GridRow = 2, GridColumn = 0,Key = new VirtualKey(VirtualKeyCode.VK_1, "1") },
                new OnScreenKey() { GridRow = 2, GridColumn = 1,Key = new VirtualKey(VirtualKeyCode.VK_2, "2") },
                new OnScreenKey() { GridRow = 2, GridColumn = 2,Key = new VirtualKey(VirtualKeyCode.VK_3, "3") },
                // row 3
                new OnScreenKey() { GridRow = 3, GridColumn = 0,Key = new VirtualKey(VirtualKeyCode.BACK, "Del") },//backspace
                new OnScreenKey() { GridRow = 3, GridColumn = 1,Key = new VirtualKey(VirtualKeyCode.VK_0, "0") },
                new OnScreenKey() { GridRow = 3, GridColumn = 2,Key = new VirtualKey(VirtualKeyCode.F13, "OK") },
               
                // row 5 
                new OnScreenKey() { GridRow = 5, GridColumn = 2,Key = new VirtualKey(VirtualKeyCode.F14, "X") },
            };
            Keyboard.Keys = keys;
        }


        /// <summary>
        /// F14 cancels at any time, and F13 acts on whichever box is visible. Any exception,
        /// including an unknown code, goes to a message box and leaves the window open at the same
        /// step.
        /// </summary>
        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.F14)
                {
                    this.DialogResult = false;
                    this.Close();
                }
                else if (e.Key == Key.F13)
                {
                    if (txtUsuario.Visibility == Visibility.Visible)
                    {
                        // An empty entry makes OK do nothing.
                        if (!txtUsuario.Text.Equals(string.Empty))
                        {
                            // int.Parse throws on text that is not numeric and on values above
                            // int's range, such as 99999999999. The catch below reports it.
                            selFuncionario = BLL.FuncionarioBLL.get(int.Parse(txtUsuario.Text));
                            // A Codigo of 0 from the lookup counts as not found, and the throw
                            // keeps the code step active.
                            if (selFuncionario.Codigo.Equals(0)) throw new Exception("Usuário inválido");
                            alteraVisibilidadeText();
                        }
                    }
                    else
                    {
                        if (!txtPassword.Text.Equals(string.Empty))
                        {
                            // The stored CryptoSenha, upper-cased, must equal the typed text
                            // exactly. A mismatch keeps the password step and selects the entry so
                            // it can be retyped.
                            if (!selFuncionario.CryptoSenha.ToUpper().Equals(txtPassword.Text))
                            {
                                MessageBox.Show("Senha Incorreta");
                                txtPassword.SelectAll();
                                txtPassword.Focus();
                            }
                            else {
                                // If the password matched but the employee lacks the permission,
                                // the window goes back to the code step so someone else can try.
                                if (!BLL.CommonBLL.valPermissao(permissao, tipoPermissao, selFuncionario))
                                {
                                    MessageBox.Show("Usuário informado não possui a permissao solicitada");
                                    alteraVisibilidadeText();
                                }
                                else
                                {
                                    this.DialogResult = permitido = true;
                                    this.Close();
                                }
                            }
                           
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.getExceptionMessage());
            }
          
        }

        /// <summary>
        /// Decides the direction from which box is currently visible and updates the label to
        /// match. It then focuses and selects the newly shown box, so keypad input replaces what is
        /// in it.
        /// </summary>
        private void alteraVisibilidadeText()
        {
            if (txtUsuario.Visibility == Visibility.Visible)
            {
                txtUsuario.Visibility = Visibility.Hidden;
                txtPassword.Visibility = Visibility.Visible;
                lblUserSenha.Text = "Senha";
                txtPassword.Focus();
                txtPassword.SelectAll();
            }
            else
            {
                txtUsuario.Visibility = Visibility.Visible;
                txtPassword.Visibility = Visibility.Hidden;
                lblUserSenha.Text = "Usuário";
                txtUsuario.Focus();
                txtUsuario.SelectAll();
            }
        }
    }
}
