/*
 * Runs the Gourmet login screen: it shows employees as tiles and passes the clicked one to the
 * host window's password prompt. efetuaLogin, which is public, reloads an employee with
 * permissions, validates it and routes to the next screen. The Principal window given to the
 * constructor is kept and used for the header, user label, theme, password input and navigation.
 * initializeWindow resets the screen each time: it clears the user label, reapplies the default
 * theme and reloads the Gourmet employee list. btnOutros and btnVoltar switch between all
 * employees and the Gourmet list, and only one of the two buttons is visible at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BLL;
using Entity;
using Enumerators = Entity.Enumerators;
using Util.Exceptions;
using System.Net.Mail;
using DevExpress.Xpf.LayoutControl;
using DevExpress.XtraPrinting;


namespace Gourmet
{
    /// <summary>
    /// Interaction logic for LoginUI.xaml
    /// </summary>
    public partial class LoginUI : UserControl 
    {
        #region VARIAVEIS GLOBAIS
        Principal principal;

        /// <summary>
        /// Holds whichever list is on screen. fillFuncionarios, btnOutros_Click and btnVoltar_Click
        /// each replace it and rebind itcFuncionarios.
        /// </summary>
        public List<Entity.Funcionario> listFuncionario = new List<Funcionario>();
        /// <summary>
        /// Last employee whose tile was clicked. Each click overwrites it.
        /// </summary>
        Funcionario func = new Funcionario();

        /// <summary>
        /// Both arrow buttons use this step, so each click scrolls the list by 165 units.
        /// </summary>
        double rangeScroll = 165;
        /// <summary>
        /// Passed to App.resizeSimpleButtons on Loaded and replaced by its result, so the call can
        /// tell whether this control's buttons were already resized.
        /// </summary>
        private bool buttonResized = false;
        #endregion
        public LoginUI(Principal principalWindow)
        {
            InitializeComponent();

            principal = principalWindow;
            principal.configHeaderViews(lblPartnerTelefone, lblPartnerNome);
        }

        public void initializeWindow()
        {
            principal.clearResult();
            principal.bUserName.IsVisible = false;
            //change theme
            principal.configHeaderViews(lblPartnerTelefone, lblPartnerNome);
            changeTheme(Enumerators.Theme.Default);
            btnOutros.Visibility = Visibility.Visible;
            btnVoltar.Visibility = Visibility.Collapsed;
            fillFuncionarios();
            limpaDadosLogin();
        }

        private void fillFuncionarios()
        {
            listFuncionario = BLL.FuncionarioBLL.listFuncsGourmet();
            itcFuncionarios.ItemsSource = listFuncionario;
        }

        private void Grid_KeyDown(object sender, KeyEventArgs e)
        {      

        }        

        private void limpaDadosLogin()
        {
            principal.bUserName.Content = string.Empty;
        }

        private void callClose()
        {
            // Pending contingency notes are checked only when a user is logged in and the Gourmet
            // start type is CAIXA. Otherwise the method goes straight to clearing the active-user
            // record.
            if (Login.get.User != null)
            {
                if (Login.get.Gourmet.Tipo.Equals((int)Entity.Configs.Gourmet_Config.TIPO_INICIA_GOURMET.CAIXA))
                {
                    if (MovimentoBLL.valLastContingenciaPendente()) principal.callTelaNotasContingencia();
                }
            }

            // Runs in every case before Shutdown, so the Gourmet entry for the current branch is
            // removed even when nobody logged in.
            Usuarios_AtivosBLL.delCurrentFilialLogada(Keys.TIPO.GOURMET);

            App.Current.Shutdown();
        }

        private void btnSair_Click(object sender, RoutedEventArgs e)
        {
            callClose();
        }

        #region TEMAS

        private void changeTheme(Enumerators.Theme theme)
        {

            var uriDefault = String.Format(@"pack://application:,,,/Gourmet;component/Resources/styles/PDV_Default.xaml");
            ResourceDictionary defaultDict = new ResourceDictionary();
            defaultDict.Source = new Uri(uriDefault, UriKind.RelativeOrAbsolute);

            // Load customized styles

            var uri = String.Format(@"pack://application:,,,/Gourmet;component/Resources/styles/" + Common.getThemeFileName(theme));
            ResourceDictionary customDict = new ResourceDictionary();
            customDict.Source = new Uri(uri, UriKind.RelativeOrAbsolute);

            // Clear, then add default, then custom, so the custom definitions
            // override the defaults
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(defaultDict);
            this.Resources.MergedDictionaries.Add(customDict);


            // The host window gets the same theme after this control's own dictionaries are
            // replaced.
            principal.changeTheme(theme);
        }

        #endregion

        private void btnFuncionario_Click(object sender, EventArgs e)
        {
            // The tile's Content is the bound Funcionario. A sender that is not a Tile, or content
            // of another type, throws an InvalidCastException.
            func = (Funcionario)((Tile)sender).Content;
            principal.callInputPassword("Login", func, Input_View.TIPO_INPUT.LOGIN);
        }

        private void validLogin(Funcionario f)
        {
            // The release flag is checked first, so an employee who is not released gets that
            // message even if they also lack module permission.
            if (!f.Liberado) throw new ExceptionFP("Funcionário não liberado para uso do sistema");

            if (!CommonBLL.valPermissao(Tela.Modulo_Gourmet, Tipo.Modulo, f))
                throw new ExceptionFP("Este usuário não possui acesso ao módulo Gourmet");
        }

        public void efetuaLogin(Funcionario f)
        {
            try
            {

                // The employee is looked up again by Codigo, so the permissions come from
                // FuncionarioBLL and not from the tile object.
                f = FuncionarioBLL.getComPermissao(f.Codigo);
                FuncionarioBLL.validLoginGourmet(f);
                // User is set before the serial and registration checks run. If one of them
                // throws, the user stays set.
                Login.get.User = f;
                principal.bUserName.IsVisible = true;
                principal.bUserName.Content = Login.get.User.Apelido;
                principal.validSerial();
                principal.checandoRegistro();
                principal.checandoLiberacao();
                // When no waiter is requested, the logged-in employee also becomes the waiter, and
                // the default table type chooses quick sale or table search. Otherwise the waiter
                // selection screen opens.
                if (!Login.get.Gourmet.SolicitaGarcom)
                {
                    Login.get.Garcom = f;
                    if (Login.get.Gourmet.TipoMesa_Padrao.Equals((int)Mesa.TIPO_MESA.VENDA_RAPIDA)) principal.callVendaRapidaUI();
                    else principal.callMesaSearch();
                }
                else principal.callSelecaoGarcom();
            }
            catch (Exception ex)
            {
                // Only a missing-serial message ends the application. Any other error just shows
                // its message and leaves the login screen open for another try.
                if (ex.getExceptionMessage().Contains("Não foi encontrado serial do Gourmet Desktop"))
                {
                    MessageBox.Show(ex.getExceptionMessage() + " \nO sistema será encerrado.");
                    App.Current.Shutdown();
                }
                else MessageBox.Show(ex.getExceptionMessage());
            }
        }        

        private void btnOutros_Click(object sender, RoutedEventArgs e)
        {
            listFuncionario = BLL.FuncionarioBLL.listAll();
            itcFuncionarios.ItemsSource = listFuncionario;
            btnOutros.Visibility = Visibility.Collapsed;
            btnVoltar.Visibility = Visibility.Visible;
        }

        private void btnVoltar_Click(object sender, RoutedEventArgs e)
        {   
            listFuncionario = BLL.FuncionarioBLL.listFuncsGourmet();
            itcFuncionarios.ItemsSource = listFuncionario;
            btnOutros.Visibility = Visibility.Visible;
            btnVoltar.Visibility = Visibility.Collapsed;
        }

        private void btnItensUp_Click(object sender, RoutedEventArgs e)
        {
            scvFuncionarios.scrollUp(rangeScroll);
        }

        private void btnItensDown_Click(object sender, RoutedEventArgs e)
        {
            scvFuncionarios.scrollDown(rangeScroll);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.buttonResized = App.resizeSimpleButtons(this, this.buttonResized);
        }
    }
}
