/*
 * Asks for an employee code and password to authorize one permission (a Tela plus a Tipo) before
 * the calling screen goes on. checkPermissao validates the fields, loads the employee, compares
 * the password and asks CommonBLL for either the normal or the negative permission check; on
 * success it sets Permitido and selFuncionario. confirmForm wraps this and sends any error to
 * principal.setResult instead of throwing. ButtonClick and KeyPress fire after confirmForm whether
 * or not authorization succeeded, so subscribers must read Permitido to learn the outcome.
 * RETORNAR_PARA decides which screen the back button shows and whether success restores the parent
 * input view.
 */
#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using Entity;
using DevExpress.Xpf.Editors;
using Entity.Enumerators;
using Util.Exceptions;
using WpfKb.Controls;
using Util.Extensions;
using BLL;
using Gourmet;
using Theme = Entity.Enumerators.Theme;

namespace Gourmet.InputView
{
    /// <summary>
    /// Interaction logic for LiberarPermissaoUI.xaml
    /// </summary>
    public partial class LiberarPermissaoUI : UserControl, IDisposable
    {
        /// <summary>
        /// INPUT_VIEW_PAI returns to the view passed in as inputViewPai; the other two values show
        /// the quick sale screen, and OPCOES_VENDA_RAPIDA also opens its options.
        /// </summary>
        public enum RETORNAR_PARA
        {
            VENDA_RAPIDA,
            OPCOES_VENDA_RAPIDA,
            INPUT_VIEW_PAI
        }

        [Description("Invoked when user clicks button"), Category("Action"), Browsable(true)]
        public event EventHandler ButtonClick;

        [Description("Invoked when user press a key"), Category("Action"), Browsable(true)]
        public event EventHandler KeyPress;

        private Principal principal;
        private bool buttonResized = false;
        /// <summary>
        /// Selects which CommonBLL check checkPermissao uses: valPermissaoNegativa when true,
        /// valPermissao otherwise.
        /// </summary>
        private bool permissaoNegativa = false;
        private UserControl inputViewPai;
        /// <summary>
        /// Only ever set to true, and only at the end of checkPermissao, so once authorized it
        /// stays true for this instance.
        /// </summary>
        public bool Permitido { get; private set; }
        /// <summary>
        /// Assigned right after the lookup and before the password is compared, so after a failed
        /// attempt it can hold an employee who was not authorized; read it together with Permitido.
        /// </summary>
        public Funcionario selFuncionario;
        public Tela Tela { get; private set; }
        public Tipo Tipo { get; private set; }
        private RETORNAR_PARA retornarPara = RETORNAR_PARA.INPUT_VIEW_PAI;

        public LiberarPermissaoUI(Principal principal, UserControl inputViewPai, string titulo, Tela permissao, Tipo tipoPermissao, bool isPermissaoNegativa = false, RETORNAR_PARA retornarPara = RETORNAR_PARA.INPUT_VIEW_PAI)
        {
            InitializeComponent();

            // Default
            this.principal = principal;
            this.inputViewPai = inputViewPai;
            this.retornarPara = retornarPara;
            changeTheme(Theme.Padrao);

            // Load
            this.Tela = permissao;
            this.Tipo = tipoPermissao;
            this.permissaoNegativa = isPermissaoNegativa;
            this.lblTitulo.Content = titulo;
            principal.configInputView(this);

            // Teclado Numérico:
            kbNumpad.criaTecladoNumerico(false, false);

            this.focusOnTextField();
        }

        public void Dispose()
        {

        }

        private void focusOnTextField()
        {
            this.Dispatcher.Invoke(
                 System.Windows.Threading.DispatcherPriority.Background,
                 new Action(() =>
                 {
                     this.txtCodigoFuncionario.Focus();
                 }
            ));
        }

        private void changeTheme(Theme theme)
        {
            ResourceDictionary dicTema = new ResourceDictionary();

            string temaDefualtStr = @"pack://application:,,,/Gourmet;component/Resources/styles/PDV_Default.xaml";
            dicTema.Source = new Uri(temaDefualtStr, UriKind.RelativeOrAbsolute);

            string temaStr = @"pack://application:,,,/Gourmet;component/Resources/styles/" + Common.getThemeFileName(theme);
            ResourceDictionary dic = new ResourceDictionary() { Source = new Uri(temaStr, UriKind.RelativeOrAbsolute) };

            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(dicTema);
            this.Resources.MergedDictionaries.Add(dic);

            principal.changeTheme(theme);
        }

        /// <summary>
        /// The cliente argument is not read; all errors are caught and shown through
        /// principal.setResult, so callers never see an exception here.
        /// </summary>
        public void confirmForm(Cli_For cliente = null)
        {
            principal.clearResult();

            try
            {
                checkPermissao(txtCodigoFuncionario, txtPasswordFuncionario);
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        /// <summary>
        /// Checks run in order: empty code, empty password, employee lookup, password and Ide
        /// match, then permission. The first failure throws ExceptionFP and moves focus to the
        /// field to correct, so Permitido stays unset.
        /// </summary>
        private void checkPermissao(TextEdit spinEdit, PasswordBoxEdit passwordBox)
        {
            // Editar
            if (spinEdit.DisplayText.isEmpty())
            {
                spinEdit.SelectAll();
                spinEdit.Focus();
                throw new ExceptionFP("Digite o código do funcionário");
            }

            if (passwordBox.DisplayText.isEmpty())
            {
                passwordBox.SelectAll();
                passwordBox.Focus();
                throw new ExceptionFP("Digite a senha");
            }

            // Validar
            selFuncionario = FuncionarioBLL.getComPermissao(spinEdit.getIntValue());

            // On a mismatch the password box is cleared and the code is selected, so the next
            // attempt starts with a fresh password entry.
            if (!this.selFuncionario.CryptoSenha.Equals(passwordBox.Text, StringComparison.CurrentCultureIgnoreCase) || this.selFuncionario.Ide.isEmpty())
            {
                passwordBox.EditValue = string.Empty;
                spinEdit.SelectAll();
                spinEdit.Focus();
                throw new ExceptionFP("Usuário ou senha incorretos");
            }

            if (permissaoNegativa && !CommonBLL.valPermissaoNegativa(Tela, Tipo, selFuncionario))
            {
                spinEdit.Focus();
                throw new ExceptionFP("Usuário informado não possui a permissão solicitada");
            }

            if (!permissaoNegativa && !CommonBLL.valPermissao(Tela, Tipo, selFuncionario))
            {
                spinEdit.Focus();
                throw new ExceptionFP("Usuário informado não possui a permissão solicitada");
            }

            Permitido = true;

            // Only INPUT_VIEW_PAI navigates on success; for the other targets this view stays on
            // screen after authorization.
            if(retornarPara.Equals(RETORNAR_PARA.INPUT_VIEW_PAI))
                principal.configInputView(this.inputViewPai);      
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            buttonResized = App.resizeSimpleButtons(this, buttonResized);
        }

        private void UserControl_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F13) || e.Key.Equals(Key.Return))
            {
                // KeyPress is raised after confirmForm even when validation failed, because
                // confirmForm swallows its errors.
                confirmForm();

                if (this.KeyPress != null)
                    this.KeyPress.Invoke(this, e);
            }
        }

        private void btnVoltar_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                if (retornarPara.Equals(RETORNAR_PARA.INPUT_VIEW_PAI))
                    principal.configInputView(this.inputViewPai);
                else
                {
                    // Quick sale mode is shown first, so for OPCOES_VENDA_RAPIDA the options open
                    // on top of the quick sale screen.
                    principal.showVendaRapidaUI();
                    if (retornarPara.Equals(RETORNAR_PARA.OPCOES_VENDA_RAPIDA))
                        principal.vendaRapidaView.callOpenOpcoes();
                }
                
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            // ButtonClick fires whatever the result; handlers decide using Permitido and
            // selFuncionario.
            confirmForm();

            if (this.ButtonClick != null)
                this.ButtonClick.Invoke(this, e);
        }
    }
}

#pragma warning restore 1591
