/*
 * Drives the login window for either the commercial module or the PDV, chosen by the Keys.TIPO
 * passed to the constructor. The Entrar button runs login, which checks for a pending database
 * update, then the initial configuration, then the form fields, before loading the branch and
 * employee and handing the password to FuncionarioBLL; PDV logins also take a named mutex to limit
 * instances. Lost focus, the Down arrow and the search buttons on the branch and employee boxes
 * fill selFilial and selFuncionario and redisplay code and name. ExceptionFP failures go to the
 * bStatus label and other exceptions to a message box, and a successful login sets DialogResult to
 * true.
 */
using BLL;
using BLL.Configs;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Grid;
using Entity;
using MibeVio.Configuracoes.FuncionarioUIs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MibeVio.Comercial.SaidaUIs;
using MibeVio.Configuracoes;
using Util;
using Util.Exceptions;
using DevExpress.Xpf.Core;
using System.IO;
using System.Diagnostics;
using Util.Extensions;

namespace MibeVio
{
    public partial class LoginUI : ThemedWindow, IDisposable
    {
        /// <summary>
        /// Holds the keys returned by KeysBLL.listByTipo(0); being static, it is shared by every
        /// LoginUI instance and is only refreshed by checkConfigInicial.
        /// </summary>
        static List<Keys> selKeys = new List<Keys>();
        /// <summary>
        /// Last employee looked up or picked in search; it starts as an empty Funcionario so
        /// fillFuncionario has an object to read before any lookup.
        /// </summary>
        private Funcionario selFuncionario = new Funcionario();
        /// <summary>
        /// Last branch looked up or picked in search; fillFilial treats it as selected only when
        /// its Codigo is greater than zero.
        /// </summary>
        private Filial selFilial = new Filial();

        /// <summary>
        /// Set from the constructor argument; login compares it with Keys.TIPO.PDV to choose
        /// between startLoginByPdv and startLogin.
        /// </summary>
        private Keys.TIPO modulo;
        /// <summary>
        /// Public and static so the named mutex created on a PDV login outlives this window; each
        /// PDV login attempt assigns a new instance.
        /// </summary>
        public static System.Threading.Mutex mutex;
        #region Construtor

        /// <summary>
        /// Resets Login.get.User to a new Funcionario before reading the theme from it, then shows
        /// the version and connection text, focuses the branch box and sets the module title from
        /// tipo.
        /// </summary>
        public LoginUI(Keys.TIPO tipo)
        {
            InitializeComponent();
            
            Login.get.User = new Funcionario();
            DevExpress.Xpf.Core.ThemeManager.SetThemeName(this, Login.get.User.getTheme());
            bVersion.Content = "Versão: " + App.Version_CodeName;
            bDatabase.Content = "Conexão: " + ArqID.getArqIdDataSource();
            txtFilial.focusAndSelectAll();
            modulo = tipo;
            VerificaModuloTitulo(tipo);
        }
        #endregion

        #region Ações da UI

        /// <summary>
        /// The steps run in a fixed order and any exception stops the rest: checkVersion,
        /// checkConfigInicial, validForm, loading the branch and employee, startLogin or
        /// startLoginByPdv with the typed password, then the movement-date check. DialogResult is
        /// set only when all of them pass.
        /// </summary>
        private void login()
        {
            try
            {
                // checkVersion returns false both after launching the updater and when the user
                // declines; in both cases the window has already been closed, and the ExceptionFP
                // thrown here only sets the status text.
                bool newVersion = checkVersion();
                if (!newVersion)
                    throw new ExceptionFP("Usuário ou senha incorretos");

                checkConfigInicial();
                
                //valida se os campos estão preenchidos
                validForm();

                // Obtem a filial
                Filial f = FilialBLL.get(txtFilial.getIntValue());

                // Obtem o funcionario
                Funcionario i = FuncionarioBLL.getComPermissao(txtFuncionario__Codigo.getIntValue());

                // A password of exactly "?" opens the recovery dialog; when it closes, login
                // carries on with "?" as the password.
                if (txtSenha.Text.Equals("?"))
                {
                    FuncionarioRecuperarSenhaUI recover = new FuncionarioRecuperarSenhaUI(f, i, App.Version);
                    recover.ShowDialog();
                }

                if (modulo.Equals(Keys.TIPO.PDV))
                {
                    // Constructed with initiallyOwned true under a fixed name, so every PDV
                    // process on the machine refers to the same system-wide mutex.
                    mutex = new System.Threading.Mutex(true, "PDV_SINGLE_STANCE");


                    FuncionarioBLL.startLoginByPdv(f, i, App.Version, txtSenha.Text);

                    // The check reads Login.get.PDV after startLoginByPdv has run; when multiple
                    // instances are not allowed and the mutex cannot be acquired within two
                    // seconds, a message is shown and the process ends with exit code 0.
                    if (!Login.get.PDV.Multiplas_Intancias)
                    {
                        // See if the mutex is already active. If it
                        // isn't acquire it.
                        if (!mutex.WaitOne(TimeSpan.FromSeconds(2), true))
                        {
                            MessageBox.Show("Uma instância do PDV já está em execução no momento.");
                            Environment.Exit(0);
                        }
                    }

                    //Faz cópia do funcionário que realizou o login para uso posterior
                    if (!Login.get.PDV.SolicVendLimparTela)
                        Login.get.Garcom = i;

                }
                else
                {
                    FuncionarioBLL.startLogin(f, i, App.Version, txtSenha.Text);
                }
                //se tem data do ultimo moviemnto e permissão para logar em outra data fazer 
                if (Login.get.Filial.Liberacao_Data && !MovimentoBLL.checkValidDataUltimoMovimento(f) && !CommonBLL.valPermissaoBool(Tela.Permite_Data_Anterior_Ultima_Movimentacao, BLL.Tipo.Server) && !callLiberarPassword(Tela.Permite_Data_Anterior_Ultima_Movimentacao, BLL.Tipo.Server))
                    throw new ExceptionFP("Data do sistema anterior à data do último movimento");

                // Reached only if the movement-date condition above did not throw: the branch does
                // not use Liberacao_Data, or the system date is valid against the last movement,
                // or the user holds Permite_Data_Anterior_Ultima_Movimentacao, or a password
                // release succeeds, tested in that short-circuit order.
                this.DialogResult = true;
                // Setting DialogResult closes this modal window; the splash screen is then opened
                // centred on screen.
                DevExpress.Xpf.Core.DXSplashScreen.Show<SplashScreen_View>(WindowStartupLocation.CenterScreen, null, DevExpress.Xpf.Core.SplashScreenClosingMode.Default);
            }
            catch (ExceptionFP e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
            catch (Exception ex)
            {
                // SQL Server connection failures are recognised by this text anywhere in the full
                // exception string, which includes inner exceptions, and get a network-error
                // prefix in the message box.
                if (ex.ToString().Contains("A network-related or instance-specific error occurred while establishing a connection to SQL Server."))
                    MessageBox.Show("ERRO AO CONECTAR NO BANCO DE DADOS. ENCONTRADO UM PROBLEMA NA REDE: " + ex.getExceptionMessage());
                else
                    MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Loads keys of type 0 into the static selKeys; when none exist, the initial configuration
        /// dialog is shown modally and disposed, and login then continues without reloading the
        /// list.
        /// </summary>
        private static void checkConfigInicial()
        {
            selKeys = KeysBLL.listByTipo(0);

            if (!selKeys.Any())
            {
                using (ConfiguracaoInicialUI config = new ConfiguracaoInicialUI()) { config.ShowDialog(); } ;
                
            }

        }


        /// <summary>
        /// Returns true when VersionBLL finds no pending update for App.VersionDataBase. Otherwise
        /// Yes starts UpdateAutomatic.exe from the application folder, with "-a" when
        /// ConfiguracaoBLL.getAutoUpdate is true, and closes the window; No shows a notice and
        /// closes. Both return false, and a missing updater throws, which login shows in a message
        /// box.
        /// </summary>
        private bool checkVersion()
        {
            // Se existir atualização pendente, apresenta mensagem e executa o atualizador
            if (VersionBLL.checkVersionDbUpdate(App.VersionDataBase))
            {
                MessageBoxResult rs = MessageBox.Show("Foi detectado ao menos um atualização pendente no Banco de Dados, para continuar precisaremos atualizar o banco. \n\nDeseja prosseguir?",
                 "Atualização banco de dados", MessageBoxButton.YesNo);

                if (rs == MessageBoxResult.Yes)
                {
                    string appPath = AppDomain.CurrentDomain.BaseDirectory + "UpdateAutomatic.exe";

                    // Verifica se executável do atualizador está na pasta certa. Se não estiver, apresenta mensagem. 
                    if (File.Exists(appPath))
                    {
                        bool autoUpdate = ConfiguracaoBLL.getAutoUpdate();
                        Process proc = new Process();
                        proc.StartInfo = autoUpdate? new ProcessStartInfo(appPath,"-a"): new ProcessStartInfo(appPath);

                        proc.Start();
                        Close();
                        return false;

                    }
                    else
                        throw new Exception("Não foi possível localizar o Atualizador Automático. Entre em contato com o suporte");

                }
                else
                {
                    MessageBox.Show("O sistema será encerrado!");
                    this.Close();
                    return false;
                }


            }
            return true;
        }


        /// <summary>
        /// Opens the user/password dialog for the given permission and returns its blnValidado; on
        /// success it logs the release under Tela.Permite_Data_Anterior_Ultima_Movimentacao with
        /// exigeSenhaUser.userLiberou as the releasing user.
        /// </summary>
        private bool callLiberarPassword(Tela telaPermissao, BLL.Tipo type = BLL.Tipo.Server, bool validaPermissaoNegativa = false)
        {
            bool retorno = false;
            Venda_RapidaUI_ExigeSenhaUser exigeSenhaUser = new Venda_RapidaUI_ExigeSenhaUser(telaPermissao, type, validaPermissaoNegativa);
            exigeSenhaUser.ShowDialog();
            //se existe user e senha validados passados retorna true
            retorno = exigeSenhaUser.blnValidado;

            if (retorno)
                LogBLL.save(BLL.Tipo.Server, Tela.Permite_Data_Anterior_Ultima_Movimentacao.logPermitiu("Permitiu logar com data anterior à ultima movimentação"), Tela.Permite_Data_Anterior_Ultima_Movimentacao, exigeSenhaUser.userLiberou);
            return retorno;
        }


        #endregion


        #region IDisposable Members

        public void Dispose()
        {

        }

        #endregion

        #region  Validações

        /// <summary>
        /// Checks branch, employee and password in screen order, moving focus to the first empty
        /// field before throwing, so the user lands on the field named in the status message.
        /// </summary>
        private void validForm()
        {
            if (txtFilial.DisplayText.isEmpty())
            {
                txtFilial.focusAndSelectAll();
                throw new ExceptionFP("Filial inválida.");
            }

            if (txtFuncionario__Codigo.DisplayText.isEmpty())
            {
                txtFuncionario__Codigo.focusAndSelectAll();
                throw new ExceptionFP("Usuário inválido");
            }

            if (txtSenha.Password.isEmpty())
            {
                txtSenha.Focus();
                throw new ExceptionFP("Senha inválida");
            }

        }

        #endregion

        #region Eventos da UI

        private void btnSair_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnEntrar_Click(object sender, RoutedEventArgs e)
        {            
            login();            
        }

        private void btnTV_Click(object sender, RoutedEventArgs e)
        {
            callOpenSupportApp("tvqs");
        }

        private void btnAny_Click(object sender, RoutedEventArgs e)
        {
            callOpenSupportApp("adqs");
        }

        /// <summary>
        /// Both support buttons pass a fixed name to CommonBLL.openProgramExterno; any failure is
        /// shown in the status label instead of a dialog.
        /// </summary>
        private void callOpenSupportApp(string fileName)
        {
            try
            {
                CommonBLL.openProgramExterno(fileName);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #endregion

        #region Vendedor

        /// <summary>
        /// Runs when the employee box loses focus: reloads the employee by the typed code and
        /// redisplays it, or puts the lookup's error in the status label and leaves selFuncionario
        /// unchanged.
        /// </summary>
        private void verificaFuncionario()
        {
            try
            {
                selFuncionario = BLL.FuncionarioBLL.getComPermissao(txtFuncionario__Codigo.getIntValue());
                fillFuncionario();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Shows code and name only when Ide is non-empty; otherwise both the box and the label are
        /// cleared.
        /// </summary>
        private void fillFuncionario()
        {
            txtFuncionario__Codigo.EditValue = selFuncionario.Ide.isNotEmpty() ? selFuncionario.Codigo.ToString() : string.Empty;
            lblFuncionario__Nome.Label = selFuncionario.Ide.isNotEmpty() ? selFuncionario.Nome : string.Empty;
        }

        /// <summary>
        /// Opens the employee search seeded with the current text; whatever the dialog leaves in
        /// selectedObject replaces selFuncionario before redisplay.
        /// </summary>
        private void callSearchFuncionario()
        {
            try
            {
                using (FuncionarioUI_Search search = new FuncionarioUI_Search(txtFuncionario__Codigo.DisplayText, true, FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR.MIBEVIO, false, false, false))
                {
                    search.ShowDialog();
                    selFuncionario = search.selectedObject;
                    fillFuncionario();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtFuncionario__Codigo_LostFocus(object sender, RoutedEventArgs e)
        {
            verificaFuncionario();
        }

        private void searchFuncionario_Click(object sender, RoutedEventArgs e)
        {
            callSearchFuncionario();
        }

        private void txtFuncionario__Codigo_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchFuncionario();
        }

        /// <summary>
        /// Overrides Tab so plain Tab jumps to the password and Shift+Tab back to the branch box,
        /// regardless of the window's tab order.
        /// </summary>
        private void txtFuncionario__Codigo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Tab) && Keyboard.Modifiers == ModifierKeys.None) { e.Handled = true; txtSenha.Focus(); }
            else if (e.Key.Equals(Key.Tab) && Keyboard.Modifiers == ModifierKeys.Shift) { e.Handled = true; txtFilial.focusAndSelectAll(); }
        }

        #endregion

        #region Filial

        /// <summary>
        /// Opens the branch search seeded with the current text and takes its filialSelected as
        /// selFilial; there is no try/catch here, so an exception reaches the caller.
        /// </summary>
        private void callFilialSearch()
        {
            using (FilialUI_Search search = new FilialUI_Search(txtFilial.DisplayText))
            { search.ShowDialog();
                selFilial = search.filialSelected;
                fillFilial();
            }
        }

        private void txtFilial_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                selFilial = FilialBLL.get(txtFilial.getIntValue());
                fillFilial();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void searchFilial_Click(object sender, RoutedEventArgs e)
        {
            callFilialSearch();
        }

        /// <summary>
        /// A branch counts as selected when Codigo is greater than zero; otherwise the box and the
        /// label are cleared.
        /// </summary>
        private void fillFilial()
        {
            txtFilial.EditValue = selFilial.Codigo.isGreaterThanZero() ? selFilial.Codigo.ToString() : string.Empty;
            lblFilial__Nome.Label = selFilial.Codigo.isGreaterThanZero() ? selFilial.Nome : string.Empty;
        }

        private void txtFilial_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callFilialSearch();
        }

        private void txtFilial_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Tab) && Keyboard.Modifiers == ModifierKeys.None) { e.Handled = true; txtFuncionario__Codigo.focusAndSelectAll(); }
        }

        private void txtSenha_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Tab) && Keyboard.Modifiers == ModifierKeys.Shift) { e.Handled = true; txtFuncionario__Codigo.focusAndSelectAll(); }
        }

        #endregion
        
        /// <summary>
        /// Any tipo other than COMERCIAL is shown as PDV and also hides the login image.
        /// </summary>
        private void VerificaModuloTitulo(Keys.TIPO tipo)
        {
            if (tipo.Equals(Keys.TIPO.COMERCIAL))
                lbModulo.Content = "E-Trade";
            else
            {
                lbModulo.Content = "PDV";
                this.imgLogin.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
    }
}
