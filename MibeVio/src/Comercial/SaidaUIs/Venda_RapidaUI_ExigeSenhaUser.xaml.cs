/*
 * Authorizes a permission on a Tela from a user code and password or, when a fingerprint reader
 * model is configured, from a fingerprint identified on a BackgroundWorker thread. The typed path
 * validates the code, runs the CommonBLL check chosen by permissaoNegativa, compares the password
 * and logs the release. Its errors appear in bStatus and the window stays open for another try.
 * The fingerprint path retries after failures, reporting them through the dispatcher, and closes
 * the window once it ends. Callers read blnValidado and userLiberou afterwards.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Entity;
using Util.Extensions;

namespace MibeVio.Comercial.SaidaUIs
{
    public partial class Venda_RapidaUI_ExigeSenhaUser : DevExpress.Xpf.Core.DXWindow
    {

        #region .: Variaveis :.

        Entity.Tela telaPermissao;
        private readonly BackgroundWorker worker = new BackgroundWorker();
        public bool blnValidado = false;
        /// <summary>
        /// Starts as an empty Funcionario and is replaced on each confirmation attempt, successful
        /// or not, so only blnValidado says whether it was authorized.
        /// </summary>
        public Entity.Funcionario userLiberou = new Entity.Funcionario();
        private bool permissaoNegativa;
        /// <summary>
        /// Static, so all instances share it and each constructor call overwrites the value seen by
        /// any other open instance.
        /// </summary>
        private static BLL.Tipo tipoPermissao;
        public bool skipKeyInitializeWindow = false;

        #endregion

        #region .: Construtores :.

        public Venda_RapidaUI_ExigeSenhaUser(Entity.Tela tela, BLL.Tipo type = BLL.Tipo.VENDAPREFERENCIAL, bool validaPermissaoNegativa = false)
        {
            permissaoNegativa = validaPermissaoNegativa;
            tipoPermissao = type;
            InitializeComponent();
            telaPermissao = tela;
            txtUsuario.Focus();
            lblPermissão.Text = tela.Nome;

            if (!BLL.Configs.Venda_Rapida_PDV_ConfigBLL.getModeloLeitorDigital().Equals(Entity.Configs.Venda_Rapida_PDV_Config.MODELO_LEITOR_DIGITAL.NENHUM.toInt()))
            {
                fingerImage.Visibility = Visibility.Visible;
                worker.WorkerSupportsCancellation = true;
                worker.DoWork += worker_DoWork;
                worker.WorkerReportsProgress = true;
                worker.RunWorkerCompleted += worker_RunWorkerCompleted;
                worker.RunWorkerAsync();
            }
            // Until ContentRendered or the first window KeyUp clears this, DXWindow_KeyUp ignores
            // keys, so a key released before the window has rendered neither confirms nor closes
            // it.
            skipKeyInitializeWindow = true;
        }

        #endregion

        #region .: RotinasForm :.

        /// <summary>
        /// Checks run in order: an empty code, then an unknown code (FuncionarioBLL.get returning
        /// Codigo 0), then a failing permission check, then an empty password. Each failure moves
        /// focus to the field to correct before throwing.
        /// </summary>
        private void isValid()
        {
            if (string.IsNullOrEmpty(txtUsuario.Text))
            {
                txtUsuario.Focus();
                throw new Exception("Informe o código de usuário");
            }

            if (!string.IsNullOrEmpty(txtUsuario.Text))
            {
                if (BLL.FuncionarioBLL.get(txtUsuario.getIntValue()).Codigo == 0)
                {
                    txtUsuario.Focus();
                    txtUsuario.SelectAll();
                    throw new Exception("Usuário inexistente");
                }
                else
                {
                    try
                    {
                        if (permissaoNegativa)
                            BLL.CommonBLL.valPermissaoNegativa(telaPermissao, tipoPermissao, BLL.FuncionarioBLL.get(txtUsuario.getIntValue()));
                        else
                            BLL.CommonBLL.valPermissaoFrase(telaPermissao, tipoPermissao, BLL.FuncionarioBLL.get(txtUsuario.getIntValue()));
                    }
                    catch
                    {
                        txtUsuario.Focus();
                        txtUsuario.SelectAll();
                        throw;
                    }
                }
            }

            if (string.IsNullOrEmpty(txtSenha.Password))
            {
                txtSenha.Focus();
                throw new Exception("Informe uma senha");
            }
        }

        private void confirmForm()
        {
            // Errors are shown in bStatus rather than thrown, leaving the window open; an
            // ExceptionFP also returns focus to the user code field.
            try
            {
                blnValidado = false;

                int codUser = txtUsuario.getIntValue();
                string servidorSenha = txtSenha.Password;

                isValid();

                userLiberou = BLL.FuncionarioBLL.get(codUser);

                // Both sides are upper-cased, so the comparison ignores case: a stored "ABC1"
                // matches a typed "abc1".
                if (userLiberou.CryptoSenha.ToUpper().Equals(servidorSenha.ToUpper()))
                {
                    blnValidado = true;
                    BLL.LogBLL.save(BLL.Tipo.VENDAPREFERENCIAL, "Liberou a permissão.", telaPermissao, userLiberou);
                    base.Close();
                }
                else
                {
                    txtSenha.Focus();
                    txtSenha.SelectAll();
                    throw new Exception("Usuário ou senha incorretos");
                }
            }
            catch (Util.Exceptions.ExceptionFP exc)
            {
                bStatus.Content = exc.getExceptionMessage();
                txtUsuario.Focus();
            }
            catch (Exception exc)
            {
                bStatus.Content = exc.getExceptionMessage();
            }
        }

        #endregion

        #region .: Janela :.

        private void DXWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Cancelling the reader capture releases a blocking identifyFuncionario call so
                // captureDigital can see CancellationPending and return.
                if (worker.IsBusy)
                {
                    worker.CancelAsync();
                    BLL.LeitorBiometrico.LeitorBiometricoBLL.cancelCaptura();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #endregion

        #region .: Eventos :.

        private void btnLiberar_Click(object sender, RoutedEventArgs e)
        {
            confirmForm();
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            blnValidado = false;
            base.Close();
        }

        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // The first key release after construction is swallowed, so a key still held when the
            // dialog opened triggers neither Return nor Escape.
            if (skipKeyInitializeWindow)
                skipKeyInitializeWindow = false;
            else if (e.Key == Key.Return)
            {
                confirmForm();
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                e.Handled = true;
                base.Close();
            }
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            captureDigital();
        }

        /// <summary>
        /// Closes the window whenever capture ends, both after a match and after cancellation from
        /// Closing.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            base.Close();
        }

        private void captureDigital()
        {
            // The outer loop restarts capture after any exception and shows it in bStatus through
            // setResult. Only cancellation, or the return after a processed match, ends the loop.
            while (!worker.CancellationPending)
            {
            try
            {
                int usuario;

                // A zero code means nobody was identified, so reading repeats until a non-zero
                // code has gone through confirmFormDigital.
                do
                {
                    if (worker.CancellationPending)
                        return;

                    usuario = (int)BLL.LeitorBiometrico.LeitorBiometricoBLL.identifyFuncionario();

                    if (worker.CancellationPending)
                        return;

                    if (usuario.isNotZero())
                        confirmFormDigital(usuario);
                }
                while (usuario.isZero());
                return;
            }
            catch (Exception exc)
            {
                setResult(exc.getExceptionMessage());
            }
            }
        }

        /// <summary>
        /// Runs on the worker thread and checks no password: the identified code selects the
        /// Funcionario, and the result of the chosen permission check becomes blnValidado.
        /// </summary>
        private void confirmFormDigital(int usuario)
        {
            blnValidado = false;
            Entity.Funcionario funcionarioLiberou = BLL.FuncionarioBLL.get(usuario);
            if (permissaoNegativa)
                blnValidado = BLL.CommonBLL.valPermissaoNegativa(telaPermissao, tipoPermissao, funcionarioLiberou);
            else
                blnValidado = BLL.CommonBLL.valPermissaoFrase(telaPermissao, tipoPermissao, funcionarioLiberou);
            if (blnValidado)
                BLL.LogBLL.save(tipoPermissao, "Liberou a permissão.", telaPermissao, funcionarioLiberou);
            userLiberou = funcionarioLiberou;
            worker.ReportProgress(100);
        }

        #endregion

        /// <summary>
        /// Uses Dispatcher.Invoke because captureDigital calls this from the worker thread, and
        /// bStatus may only be touched on the UI thread.
        /// </summary>
        public void setResult(string value)
        {
            Dispatcher.Invoke(() =>
            {
                bStatus.Content = value;
            });
        }

        private void DXWindow_ContentRendered(object sender, EventArgs e) =>
            skipKeyInitializeWindow = false;

    }
}
