/*
 * First-run setup window that collects a branch name, a user name, a password with its
 * confirmation and a serial. On confirmation it fills the records with code 1, saves them in one
 * transactional call, then ends the application. Closing the window by any route also shuts the
 * application down.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using Entity;

namespace MibeVio.Configuracoes
{
    public partial class ConfiguracaoInicialUI : ThemedWindow, IDisposable {

        #region TELA
        private delegate void SimpleDelegate();
        #endregion

        #region CONSTRUTOR

        public ConfiguracaoInicialUI() {
            InitializeComponent();

            // The handler is registered for the TextEdit class, so it affects every TextEdit in
            // the application, not just this window. SelectAll is queued on the dispatcher so it
            // runs after the focus change has finished.
            EventManager.RegisterClassHandler(typeof(TextEdit), GotFocusEvent, new RoutedEventHandler((s, e) => { ((TextEdit)s).Dispatcher.BeginInvoke(new SimpleDelegate(((TextEdit)s).SelectAll)); }));
        }
        #endregion

        #region DESTRUTOR
        public void Dispose() {

        }
        #endregion

        #region EVENTOS DA TELA

        private void txtFechar_Click(object sender, RoutedEventArgs e) {
            this.Close();
            Application.Current.Shutdown();
        }

        private void txtConcluir_Click(object sender, RoutedEventArgs e) {
            try {
                // Choosing No leaves the window open with nothing saved.
                if (MessageBox.Show("O sistema será encerrado e você precisará abrir novamente, deseja prosseguir?", "Gravando configurações", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes) {

                    // Only the records with code 1 are read and overwritten.
                    Filial filial = BLL.FilialBLL.get(1);
                    filial.Nome = txtFilial.Text;
                    filial.Codigo = 1;

                    Funcionario funcionario = BLL.FuncionarioBLL.get(1);
                    funcionario.Codigo = 1;
                    funcionario.Nome = txtUsuario.Text;
                    funcionario.Apelido = txtUsuario.Text;
                    funcionario.CryptoSenha = txtSenha.Password;
                    funcionario.Permissao_Grupo = BLL.Permissao_GrupoBLL.getGrupoPadraoOrCreate();

                    // The confirmation and the serial are not checked here. If this call throws,
                    // the catch shows the error in bStatus and the window stays open.
                    BLL.FilialBLL.criarFilialFuncionarioConfiguracaoInicialTransaction(filial, funcionario, txtConfirmacao.Password, txtSerial.getStringValue());
                    this.Close();
                    Application.Current.Shutdown();
                }
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void DXWindow_Loaded(object sender, RoutedEventArgs e) => DevExpress.Xpf.Core.ThemeManager.ApplicationThemeName = "VS2019Light";

        /// <summary>
        /// Shutdown also runs here, so closing from the title bar ends the application.
        /// </summary>
        private void DXWindow_Closed(object sender, EventArgs e) => Application.Current.Shutdown();

        #endregion


    }
}
