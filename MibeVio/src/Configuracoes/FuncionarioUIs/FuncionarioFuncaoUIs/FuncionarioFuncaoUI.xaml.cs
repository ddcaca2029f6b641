/*
 * Edits one employee-role record (FuncionarioFuncao) in a dialog. The window checks the user and
 * permissions, logs the access and starts with a blank form, then either loads an existing record
 * or lets the user type or generate a code. Leaving the code field looks the record up and fills
 * the editors. Saving reloads the record for that code, copies the editor values onto it and
 * persists it with a log in one BLL call. After a save the code field is locked, so "save and
 * continue" keeps writing to the same code.
 */
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using Entity;
using System;
using System.Windows;
using System.Windows.Input;
using Util.Extensions;

namespace MibeVio.Configuracoes.FuncionarioUIs.FuncionarioFuncaoUIs
{
    public partial class FuncionarioFuncaoUI : ThemedWindow, IDisposable
    {
        public FuncionarioFuncao funcao;
        public FuncionarioFuncaoView formPai;

        public void Dispose() { }

        public FuncionarioFuncaoUI(FuncionarioFuncaoView pai)
        {
            funcao = new FuncionarioFuncao();
            formPai = pai;

            initializeWindow();
        }
        /// <summary>
        /// Unlike the other constructors, this one calls initializeWindow first because that clears
        /// every editor; fillForm must run afterwards or the loaded values would be wiped.
        /// </summary>
        public FuncionarioFuncaoUI(FuncionarioFuncao selectedFuncionarioFuncao, FuncionarioFuncaoView paiFuncionarioFuncao)
        {
            initializeWindow();

            funcao = selectedFuncionarioFuncao;
            formPai = paiFuncionarioFuncao;

            fillForm();
        }
        public FuncionarioFuncaoUI()
        {
            funcao = new FuncionarioFuncao();

            initializeWindow();
        }

        /// <summary>
        /// Every constructor passes through here, so the active-user, bridge-mode and permission
        /// checks and the access log always run before the editors are reset and any data is shown.
        /// </summary>
        private void initializeWindow()
        {
            this.InitializeComponent();

            App.valCurrentUserActive();
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Tela.FuncionarioFuncao);
            LogBLL.save(Tipo.Entrar, Tela.FuncionarioFuncao.logAcessou(), Tela.FuncionarioFuncao);

            this.clearForm();
        }

        private void clearForm()
        {
            txtCodigo.EditValue = string.Empty; txtCodigo.IsEnabled = true;
            txtNome.EditValue = string.Empty;
            bStatus.Content = string.Empty;
            txtCnpjSindicato.EditValue = string.Empty;
            txtCodigoCbo.EditValue = string.Empty;

            txtCodigo.focusAndSelectAll();
        }
        /// <summary>
        /// Reloads the record by the typed code instead of reusing the field, so properties this
        /// form does not show keep their stored values; only Codigo, Nome, CnpjSindicato and
        /// CodigoCbo are overwritten from the editors.
        /// </summary>
        private void saveForm(Boolean close)
        {
            try
            {
                funcao = FuncionarioFuncaoBLL.get(txtCodigo.getIntValue());

                funcao.Codigo = txtCodigo.getIntValue();
                funcao.Nome = txtNome.DisplayText;
                funcao.CnpjSindicato = txtCnpjSindicato.getStringValue();
                funcao.CodigoCbo = txtCodigoCbo.DisplayText;

                FuncionarioFuncaoBLL.saveComLogTransaction(funcao);

                txtCodigo.IsEnabled = false;
                bStatus.Content = "Gravado.";

                if (close)
                    this.Close();
            }
            catch (Exception ex)
            {
                // A failed lookup or save is only reported in the status bar; the window stays
                // open and the code field stays editable.
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnGravar_Click(object sender, RoutedEventArgs e)
        {
            saveForm(true);
        }
        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e)
        {
            saveForm(false);
        }
        private void btnLimpar_Click(object sender, ItemClickEventArgs e)
        {
            clearForm();
        }

        private void fillForm()
        {
            // A zero Codigo leaves the editors untouched, keeping whatever the user has typed.
            if (funcao.Codigo.isZero())
                return;

            // Past the zero check isZero() is false, so a loaded record always locks its code
            // field.
            txtCodigo.EditValue = funcao.Codigo.emptyIfZero(); txtCodigo.IsEnabled = funcao.Codigo.isZero();
            txtNome.EditValue = funcao.Nome;
            txtCnpjSindicato.EditValue = funcao.CnpjSindicato;
            txtCodigoCbo.EditValue = funcao.CodigoCbo;
        }

        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Runs each time the code field loses focus, so typing an existing code switches
                // the form to editing that record.
                funcao = FuncionarioFuncaoBLL.get(txtCodigo.getIntValue());
                fillForm();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 saves and closes, F3 saves and keeps the window open, and F5 clears, matching the
            // three buttons.
            if (e.Key.Equals(Key.F2))
                saveForm(true);
            else if (e.Key.Equals(Key.F3))
                saveForm(false);
            else if (e.Key.Equals(Key.F5))
                clearForm();
        }

        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            // A generated code is only offered while the code field is still editable, that is,
            // before a record has been loaded or saved.
            if (txtCodigo.IsEnabled)
            {
                txtCodigo.EditValue = FuncionarioFuncaoBLL.nextCodigo().ToString();
                txtNome.Focus();
            }
        }

    }
}
