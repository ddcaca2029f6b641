/*
 * Edits a single Servidor_Email record in a ribbon window. The constructors start from either an
 * empty record or an existing one. initializeWindow checks the active user and the access
 * permission, logs the access and blanks the form, and fillForm then copies an existing record
 * into the controls. Saving, by button or by F2/F3, rebuilds selObj from the controls, stores it
 * through Servidor_EmailBLL and reloads it so the form shows the stored code. selObj is the state
 * shared by saving and by the e-mail test, which opens a sending dialog for the record last filled
 * or saved.
 */
using Entity;
using System;
using System.Windows.Controls;
using System.Windows;
using DevExpress.Xpf.Editors;
using Entity;
using System.Windows.Input;
using DevExpress.Utils;
using Util.Extensions;


namespace MibeVio.Configuracoes
{
    public partial class Servidor_EmailUI : DevExpress.Xpf.Ribbon.DXRibbonWindow
    {
        /// <summary>
        /// Record currently bound to the form. Every save replaces it with the copy reloaded from
        /// storage, and it is what the test-mail dialog receives.
        /// </summary>
        private Servidor_Email selObj;
        /// <summary>
        /// When true, a successful save hides the window instead of closing it, whatever close
        /// argument saveForm gets. Only the bool constructor sets it.
        /// </summary>
        private bool closeOnSave;

        public void Dispose()
        {
        }

        public Servidor_EmailUI()
        {
            this.selObj = new Servidor_Email();
            this.closeOnSave = false;

            this.initializeWindow();
        }

        /// <summary>
        /// Edit mode: initializeWindow blanks the form first and fillForm then fills it from obj,
        /// so these calls must stay in this order. closeOnSave keeps its default of false.
        /// </summary>
        public Servidor_EmailUI (Servidor_Email obj)
        {
            this.initializeWindow();

            this.selObj = obj;

            this.fillForm(this.selObj);
        }

        /// <summary>
        /// New-record mode where the caller chooses whether a save hides the window.
        /// </summary>
        public Servidor_EmailUI(bool close)
        {
            this.selObj = new Servidor_Email();
            this.closeOnSave = close;

            this.initializeWindow();
        }
        
        #region Methods

        // inicializador
        private void initializeWindow()
        {
            App.valCurrentUserActive(Login.get.TipoSerial);

            InitializeComponent();

            BLL.CommonBLL.valPermissao(Tela.Servidor_Email, BLL.Tipo.Acessar);

            BLL.LogBLL.save(BLL.Tipo.Acessar, Tela.Servidor_Email.logAcessou(), Tela.Servidor_Email);

            // clearForm needs the controls created by InitializeComponent, so it must stay after
            // that call.
            this.clearForm();
        }

        // limpa o form
        private void clearForm()
        {
            txtCodigo.EditValue         = string.Empty;
            txtConfiguracao.EditValue   = string.Empty;
            txtServidor.EditValue       = string.Empty;
            txtNome.EditValue           = string.Empty;
            txtEmail.EditValue          = string.Empty;
            txtCc.EditValue             = string.Empty;
            txtBcc.EditValue            = string.Empty;
            chkAutenticacao.IsChecked   = false;
            txtUsuario.EditValue        = string.Empty;
            txtSenha.EditValue          = string.Empty;
            txtPorta.EditValue          = string.Empty;
            chkSSL.IsChecked            = false;

            txtConfiguracao.Focus();

            bStatus.Content = string.Empty;
        }

        // salva o formulario
        private void saveForm(bool close)
        {
            try
            {
                // Starts from the stored record for the typed code, or code 0 when the code box is
                // empty, so entity fields not on the form keep the values get returned. Every
                // field shown on the form is then overwritten.
                this.selObj = BLL.Servidor_EmailBLL.get(txtCodigo.DisplayText.isEmpty() ? 0 : txtCodigo.DisplayText.toInt());

                this.selObj.Codigo        = txtCodigo.DisplayText.isEmpty() ? 0 : txtCodigo.DisplayText.toInt();
                this.selObj.Configuracao  = txtConfiguracao.DisplayText;
                this.selObj.Servidor      = txtServidor.DisplayText;
                this.selObj.Nome          = txtNome.DisplayText;
                this.selObj.Email         = txtEmail.DisplayText;
                this.selObj.Cc            = txtCc.DisplayText;
                this.selObj.Bcc           = txtBcc.DisplayText;
                this.selObj.Autenticacao  = (bool)chkAutenticacao.IsChecked;
                this.selObj.Usuario       = txtUsuario.DisplayText;
                this.selObj.Senha         = txtSenha.Password;
                this.selObj.Porta         = txtPorta.getIntValue();
                this.selObj.SSL           = (bool)chkSSL.IsChecked;

                BLL.Servidor_EmailBLL.saveTransaction(selObj);

                // Reloads by Nome to learn the code the store holds. For example, a new record
                // saved with a blank code box comes back with its stored code, say 7. That code is
                // written to txtCodigo and locked, so later saves from this window update that
                // record.
                this.selObj = BLL.Servidor_EmailBLL.get(this.selObj.Nome);
                txtCodigo.EditValue = this.selObj.Codigo.ToString();

                txtCodigo.IsEnabled = false;
                bStatus.Content = "Gravado";

                // closeOnSave takes priority: when it is set the window is only hidden. Otherwise
                // close decides between closing and staying open for further edits.
                if (this.closeOnSave) this.Hide();
                else
                {
                    if (close) this.Close();
                }
            }
            catch (Util.Exceptions.ExceptionFP ex)
            {
               // ExceptionFP messages go to the status bar, while any other exception is shown in
               // a message box.
               bStatus.Content  = ex.getExceptionMessage();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        // preenche o form
        private void fillForm(Servidor_Email obj)
        {
            // A record with code 0 is treated as new, so the form stays blank, and the code box
            // and test button keep their initial state.
            if (obj.Codigo.isNotZero())
            {
                txtCodigo.EditValue         = obj.Codigo.ToString();
                txtConfiguracao.EditValue   = obj.Configuracao;
                txtServidor.EditValue       = obj.Servidor;
                txtNome.EditValue           = obj.Nome;
                txtEmail.EditValue          = obj.Email;
                txtCc.EditValue             = obj.Cc;
                txtBcc.EditValue            = obj.Bcc;
                chkAutenticacao.IsChecked   = obj.Autenticacao;
                txtUsuario.EditValue        = obj.Usuario;
                txtSenha.EditValue          = obj.Senha;
                txtPorta.EditValue          = obj.Porta;
                chkSSL.IsChecked            = obj.SSL;

                // Locking the code box keeps later saves bound to this record's code.
                txtCodigo.IsEnabled         = false;

                btnTestarEmail.IsEnabled    = true;
            }
        }

        // event handler da janela
        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 saves and closes, F3 saves, keeps the window open and enables the test button,
            // and F5 blanks the form.
            if (e.Key.Equals(Key.F2)) this.saveForm(true);
            else if (e.Key.Equals(Key.F3))
            {
                this.saveForm(false);
                btnTestarEmail.IsEnabled = true;
            }
            else if (e.Key.Equals(Key.F5)) this.clearForm();
        }
        
        // chamada para enviar email
        private void callEnviarEmail()
        {
            try
            {
                // The sending dialog opens only when selObj carries a name. selObj is the record
                // last filled or saved.
                if (this.selObj.Nome.isNotEmpty())
                {
                    Comercial.SaidaUI_Enviar_EmailBoleto win = new Comercial.SaidaUI_Enviar_EmailBoleto(this.selObj);
                    win.ShowDialog();
                }
            }
            catch (Util.Exceptions.ExceptionFP ex)
            {

                bStatus.Content = ex.Message;
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }

        // chamada de teclas
        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Unlike MetroWindow_KeyUp, F2 here saves without closing the window.
                if (e.Key.Equals(Key.F2)) this.saveForm(false);
                else if (e.Key.Equals(Key.F3))
                {
                    this.saveForm(false);
                    btnTestarEmail.IsEnabled = true;
                }
                else if (e.Key.Equals(Key.F5)) this.clearForm();
            }
            catch (Util.Exceptions.ExceptionFP ex)
            {

                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        #endregion

        #region Event Handlers

        private void btnGravar_Click(object sender, RoutedEventArgs e)
        {
            this.saveForm(true);
        }

        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e)
        {
            // Save and continue: the window stays open and the test button becomes usable.
            this.saveForm(false);
            btnTestarEmail.IsEnabled = true;
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            this.clearForm();
        }

        private void chkAutenticacao_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            CheckEdit chk = sender as CheckEdit;

            // Unchecking authentication disables and empties the user and password boxes, so the
            // next save stores both as empty.
            if ((bool)chk.IsChecked)
            {
                txtUsuario.IsEnabled    = true;
                txtSenha.IsEnabled      = true;
            }
            else
            {
                txtUsuario.IsEnabled    = false;
                txtSenha.IsEnabled      = false;
                txtSenha.Text           = string.Empty;
                txtUsuario.Text         = string.Empty;
            }
        }

        private void btnTestarEmail_Click(object sender, RoutedEventArgs e)
        {
            callEnviarEmail();
        }

        #endregion
    }
}
