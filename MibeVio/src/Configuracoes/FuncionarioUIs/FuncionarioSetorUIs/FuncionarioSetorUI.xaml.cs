/*
 * Edits one employee sector record (code and name) in a themed window. Both constructors run
 * initializeWindow, which loads the XAML, checks the active user, the bridge-mode block and SELECT
 * permission, logs the access and clears the form. The editing constructor then fills the fields
 * from the given record. Saving rebuilds the record by looking it up with the typed code and
 * overwriting its name, so the held field matters mainly for filling the form. Leaving the code
 * box loads any stored record with that code.
 */
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using Entity;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util.Extensions;

namespace MibeVio.Configuracoes.FuncionarioUIs.FuncionarioSetorUIs
{
    public partial class FuncionarioSetorUI : ThemedWindow
    {
        /// <summary>
        /// Record shown in the form; replaced by each lookup in saveForm and txtCodigo_LostFocus.
        /// </summary>
        public Entity.FuncionarioSetor funcionarioSetor;

        public FuncionarioSetorUI()
        {
            this.funcionarioSetor = new Entity.FuncionarioSetor();
            this.initializeWindow();
        }

        public FuncionarioSetorUI(Entity.FuncionarioSetor selectedFuncionarioSetor)
        {
            // initializeWindow clears the form, so the record has to be filled afterwards or its
            // values would be wiped.
            this.initializeWindow();
            this.funcionarioSetor = selectedFuncionarioSetor;
            this.fillForm();
        }

        private void initializeWindow()
        {
            InitializeComponent();
            App.valCurrentUserActive();
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Entity.Tela.FuncionarioSetor, Tipo.SELECT);
            LogBLL.save(Tipo.SELECT, Entity.Tela.FuncionarioSetor.logAcessou(), Entity.Tela.FuncionarioSetor);

            this.clearForm();
        }

        private void clearForm()
        {
            txtCodigo.EditValue = string.Empty;
            this.txtCodigo.IsEnabled = true;
            this.txtNome.EditValue = string.Empty;
            this.bStatus.Content = string.Empty;

            txtCodigo.focusAndSelectAll();
        }

        private bool saveForm()
        {
            try
            {
                // Fetching by code first means a code that already exists updates that stored
                // record, with code and name then taken from the form.
                this.funcionarioSetor = FuncionarioSetorBLL.get(this.txtCodigo.getIntValue());
                this.funcionarioSetor.Codigo = this.txtCodigo.getIntValue();
                this.funcionarioSetor.Nome = this.txtNome.getStringValue();
                FuncionarioSetorBLL.saveComLogTransaction(this.funcionarioSetor);

                // The code box is locked after a save, so a later F3 or save-and-continue writes
                // to the same code.
                this.txtCodigo.IsEnabled = false;
                this.bStatus.Content = "Gravado com sucesso!";
                return true;
            }
            catch (Exception ex)
            {
                // Failures are reported in the status bar, and the false return stops
                // saveFormAndClose from closing the window.
                this.bStatus.Content = ex.getExceptionMessage();
                return false;
            }
        }

        private void saveFormAndClose()
        {
            if (this.saveForm()) this.Close();
        }

        private void fillForm()
        {
            // A zero code means the record is new or was not found, so the fields keep whatever
            // was typed.
            if (this.funcionarioSetor.Codigo.isZero()) return;
            this.txtCodigo.EditValue = this.funcionarioSetor.Codigo.emptyIfZero();
            // Zero codes returned above, so this locks the code box whenever a stored record is
            // shown.
            this.txtCodigo.IsEnabled = this.funcionarioSetor.Codigo.isZero();
            this.txtNome.EditValue = this.funcionarioSetor.Nome;
        }

        private void biSalvar_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.saveFormAndClose();
        }

        private void biSalvarContinue_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.saveForm();
        }

        private void biNovo_ItemClick(object sender, ItemClickEventArgs e) => this.clearForm();

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.F2: this.saveFormAndClose(); break;
                case Key.F3: this.saveForm(); break;
                case Key.F5: this.clearForm(); break;
                default: break;
            }
        }

        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Runs each time the code box loses focus: typing 7 and tabbing away loads record
                // 7 into the name box, and lookup errors go to the status bar.
                this.funcionarioSetor = FuncionarioSetorBLL.get(this.txtCodigo.getIntValue());
                this.fillForm();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            // Only puts the code from nextCodigo in place while the code box is unlocked, that is
            // before a record is loaded or saved.
            if (this.txtCodigo.IsEnabled)
            {
                this.txtCodigo.EditValue = FuncionarioSetorBLL.nextCodigo();
                this.txtNome.Focus();
            }
        }
    }
}
