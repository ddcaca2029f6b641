/*
 * Authorizes a permission on a Tela either from one coded password typed into txtSenha or, when a
 * fingerprint reader model is configured, from a fingerprint identified on a BackgroundWorker
 * thread. Both paths look up the Funcionario, run the CommonBLL check chosen by permissaoNegativa,
 * log a successful release and leave the outcome in blnValidado and userLiberou. Callers read
 * those fields after the window closes. Closing the window cancels a running capture, and a
 * finished capture closes the window.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Entity;
using Util.Extensions;

namespace MibeVio.Comercial.SaidaUIs
{
    public partial class Venda_RapidaUI_ExigeSenha : DevExpress.Xpf.Core.DXWindow
    {

        #region .: Variaveis :.

        Entity.Tela telaPermissao;
        private readonly BackgroundWorker worker = new BackgroundWorker();
        /// <summary>
        /// Reset to false at the start of each attempt and set only by the permission check, so
        /// callers must test it; userLiberou is filled even when the check fails.
        /// </summary>
        public bool blnValidado = false;
        BLL.Tipo tipoPermissao = BLL.Tipo.VENDAPREFERENCIAL;
        private bool permissaoNegativa;
        public Entity.Funcionario userLiberou;
        /// <summary>
        /// While true, txtSenha_KeyUp ignores Return and DXWindow_KeyUp only clears the flag, so a
        /// key released before the window has rendered neither confirms nor closes it.
        /// </summary>
        public bool skipKeyInitializeWindow = false;

        #endregion

        #region .: Construtores :.

        public Venda_RapidaUI_ExigeSenha(Entity.Tela telaPermissao, bool validaPermissaoNegativa = false, BLL.Tipo tipoPermissao = BLL.Tipo.VENDAPREFERENCIAL)
        {
            permissaoNegativa = validaPermissaoNegativa;
            InitializeComponent();
            txtSenha.EditValue = string.Empty;
            txtSenha.Focus();
            this.telaPermissao = telaPermissao;
            this.tipoPermissao = tipoPermissao;
            lblPermissão.Text = telaPermissao.Nome;

            // The capture worker starts only when the configured reader model differs from NENHUM;
            // otherwise the typed password is the only way to confirm.
            if (!BLL.Configs.Venda_Rapida_PDV_ConfigBLL.getModeloLeitorDigital().Equals(Entity.Configs.Venda_Rapida_PDV_Config.MODELO_LEITOR_DIGITAL.NENHUM.toInt()))
            {
                fingerImage.Visibility = Visibility.Visible;
                worker.WorkerSupportsCancellation = true;
                worker.DoWork += worker_DoWork;
                worker.WorkerReportsProgress = true;
                worker.RunWorkerCompleted += worker_RunWorkerCompleted;
                worker.RunWorkerAsync();
            }
            skipKeyInitializeWindow = true;
        }

        #endregion

        #region .: Janela :.

        private void DXWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Cancelling the worker alone cannot interrupt a blocking identifyFuncionario
                // call, so the capture is also cancelled in the reader layer, letting
                // captureDigital see CancellationPending and return.
                if (worker.IsBusy)
                {
                    worker.CancelAsync();
                    BLL.LeitorBiometrico.LeitorBiometricoBLL.cancelCaptura();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Requires at least 13 characters that start with the fixed three-character prefix checked
        /// below; confirmForm then reads fixed positions, so characters after the twelfth are never
        /// read.
        /// </summary>
        private void isValid()
        {
            if (string.IsNullOrEmpty(txtSenha.Password))
                throw new Util.Exceptions.ExceptionFP("Informe uma senha");

            if (txtSenha.Password.ToString().Length < 13)
                throw new Util.Exceptions.ExceptionFP("Senha no formato incorreto");

            if (!(txtSenha.Password.Substring(0, 3) == "666"))
                throw new Util.Exceptions.ExceptionFP("Senha no formato incorreto");
        }

        private void confirmForm()
        {
            try
            {
                blnValidado = false;
                isValid();
                // Example: for a 13-character entry whose characters 3–5 are "042" and 6–11 are
                // "001234", Matricula parses to 42 and psw to 1234, so CryptoSenha must equal
                // "1234"; leading zeros are dropped, and a non-digit in either field makes
                // int.Parse throw.
                string Matricula = txtSenha.Password.Substring(3, 3);
                string psw = txtSenha.Password.Substring(6, 6);

                Entity.Funcionario funcionarioLiberou = BLL.FuncionarioBLL.get(int.Parse(Matricula));

                if (funcionarioLiberou.CryptoSenha.ToUpper().Equals(int.Parse(psw).ToString()))
                {
                    if (permissaoNegativa)
                        blnValidado = BLL.CommonBLL.valPermissaoNegativaBoolean(telaPermissao, tipoPermissao, funcionarioLiberou);
                    else
                        blnValidado = BLL.CommonBLL.valPermissaoFrase(telaPermissao, tipoPermissao, funcionarioLiberou);

                    if (blnValidado)
                        BLL.LogBLL.save(tipoPermissao, "Liberou a permissão.", telaPermissao, funcionarioLiberou);
                    
                    userLiberou = funcionarioLiberou;
                    // A correct password closes the window whether or not the permission check
                    // passed; blnValidado tells the two cases apart.
                    base.Close();
                }
                else
                    throw new Util.Exceptions.ExceptionFP("Usuário ou senha incorretos");
            }
            catch (Exception exc)
            {
                // Any failure, including a wrong password, closes the window and rethrows, so the
                // exception reaches whatever raised the key event.
                base.Close();
                throw exc;
            }
        }

        #endregion

        #region .: Eventos :.

        private void txtSenha_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return && !skipKeyInitializeWindow)
                confirmForm();
        }

        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (skipKeyInitializeWindow)
                skipKeyInitializeWindow = false;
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
        /// Runs on the UI thread after captureDigital returns, either after a match or after
        /// cancellation, and closes the window; an exception from the capture thread is rethrown
        /// here.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            base.Close();

            if (e.Error != null)
                throw e.Error;
        }

        private void captureDigital()
        {
            try
            {
                int usuario;

                // identifyFuncionario returns zero when nobody was identified, so reading repeats
                // until a non-zero code has been processed or cancellation is requested, checked
                // both before and after the blocking call.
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
            }
            catch (Util.Exceptions.ExceptionFP excFP)
            {
                throw excFP;
            }
        }

        /// <summary>
        /// Runs on the worker thread and checks no password: the identified code alone selects the
        /// Funcionario, then the same permission check and log as confirmForm apply.
        /// </summary>
        private void confirmFormDigital(int usuario)
        {
            blnValidado = false;
            Entity.Funcionario funcionarioLiberou = BLL.FuncionarioBLL.get(usuario);
            if (permissaoNegativa)
                blnValidado = BLL.CommonBLL.valPermissaoNegativaBoolean(telaPermissao, tipoPermissao, funcionarioLiberou);
            else
                blnValidado = BLL.CommonBLL.valPermissaoFrase(telaPermissao, tipoPermissao, funcionarioLiberou);
            if (blnValidado)
                BLL.LogBLL.save(tipoPermissao, "Liberou a permissão.", telaPermissao, funcionarioLiberou);
            userLiberou = funcionarioLiberou;
            worker.ReportProgress(100);
        }

        #endregion

        private void DXWindow_ContentRendered(object sender, EventArgs e) =>
            skipKeyInitializeWindow = false;
    }
}
