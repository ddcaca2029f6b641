/*
 * Provides the edit window for one MotivoCancelamento record, used both to create a record and to
 * change an existing one. Both constructors first run initializeWindow, which checks the user, the
 * bridge block and the insert permission, then resets the form. The edit constructor then reloads
 * the record by its code through fillForm. Saves copy the fields into selObject and hand it to
 * MotivoCancelamentoBLL. Closing the window asks the parent list to rebuild its grid.
 */
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.LayoutControl;
using Entity;
using System;
using System.Windows;
using System.Windows.Input;
using Util.Extensions;

namespace MibeVio.Estoque.MotivoCancelamentoUIs
{
    public partial class MotivoCancelamentoUI : DevExpress.Xpf.Core.ThemedWindow, IDisposable
    {
        /// <summary>
        /// The object that saveForm writes; clearForm replaces it with a blank one, and fillForm
        /// replaces it with the stored copy.
        /// </summary>
        public MotivoCancelamento selObject;
        /// <summary>
        /// The list view that opened this window; it may be null, which win_Closed checks for.
        /// </summary>
        public MotivoCancelamentoView formPai;
        public void Dispose()
        {
        }
        public MotivoCancelamentoUI(MotivoCancelamentoView pai)
        {
            this.selObject = new MotivoCancelamento();
            this.formPai = pai;
            this.initializeWindow();
        }
        /// <summary>
        /// initializeWindow must run before the assignments, because its clearForm call overwrites
        /// selObject with a new object.
        /// </summary>
        public MotivoCancelamentoUI(MotivoCancelamento obj, MotivoCancelamentoView pai)
        {
            this.initializeWindow();
            this.selObject = obj;
            this.formPai = pai;
            this.fillForm(this.selObject);
        }
        private void initializeWindow()
        {
            InitializeComponent();
            App.valCurrentUserActive(0);
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Tela.MotivoCancelamento, Tipo.Incluir);
            this.clearForm();
        }
        private void clearForm()
        {
            this.selObject = new MotivoCancelamento();
            // The chained assignment sets the code, name, type and status bar to an empty string
            // in one statement.
            this.txtCodigo.EditValue = (this.txtNome.EditValue = (this.cbTipo.EditValue = (this.bStatus.Content = string.Empty)));
            // The code field is re-enabled so a new key can be typed; saving or loading disables
            // it again.
            this.txtCodigo.IsEnabled = true;
            this.chkInativo.IsChecked = false;
            this.txtCodigo.Focus();
        }
        private void saveForm(bool close)
        {
            try
            {
                // The form values are copied onto selObject right before the save, so any edits
                // since the last load or save are included.
                this.selObject.Codigo = this.txtCodigo.getIntValue();
                this.selObject.Nome = this.txtNome.DisplayText;
                this.selObject.Tipo = this.cbTipo.getIntValue();
                this.selObject.Inativo = this.chkInativo.IsChecked.Value;
                MotivoCancelamentoBLL.saveTransaction(this.selObject);
                // After a successful save the code is locked, so a later save writes the same
                // record instead of switching to another key.
                this.txtCodigo.IsEnabled = false;
                this.bStatus.Content = "Gravado com sucesso!";
                if (close)
                {
                    base.Hide();
                }
            }
            catch (Exception src)
            {
                // On failure the window stays open and the status bar shows the message, so the
                // user can correct the form and retry.
                this.bStatus.Content = src.getExceptionMessage();
            }
        }
        private void btnGravar_Click(object sender, RoutedEventArgs e)
        {
            this.saveForm(true);
        }
        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e)
        {
            this.saveForm(false);
        }
        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            this.clearForm();
        }
        private void fillForm(MotivoCancelamento obj)
        {

            // A code of zero means a blank record, so nothing is loaded and the form keeps its
            // current values.
            if (obj.Codigo.isNotZero())
            {
                // The record is fetched again by its code, and the fetched instance becomes
                // selObject, so the next save writes the stored record.
                MotivoCancelamento MCancelamento = MotivoCancelamentoBLL.get(obj.Codigo);
                this.selObject = MCancelamento;
                this.txtCodigo.EditValue = MCancelamento.Codigo;
                this.txtNome.EditValue = MCancelamento.Nome;
                this.cbTipo.selectIndexFromIntValue(obj.Tipo);
                this.chkInativo.IsChecked = MCancelamento.Inativo;
                this.cbTipo.Focus();
                this.txtCodigo.IsEnabled = false;
            }
        }
        /// <summary>
        /// Runs when focus leaves the code field: if the user typed a code, the matching record is
        /// loaded into the form.
        /// </summary>
        private void fillForm()
        {
            if (this.txtCodigo.DisplayText.isNotEmpty())
            {
                MotivoCancelamento MCancelamento = MotivoCancelamentoBLL.get(this.txtCodigo.getIntValue());
                this.fillForm(MCancelamento);
            }
        }
        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            this.fillForm();
        }
        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            // A new code is only offered while the key is still editable, that is, before a save
            // or load has locked it.
            if (this.txtCodigo.IsEnabled)
            {
                this.txtCodigo.EditValue = MotivoCancelamentoBLL.nextCodigo().ToString();
                this.cbTipo.Focus();
            }
        }
        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // The shortcuts mirror the buttons: F2 saves and hides the window, F3 saves and keeps
            // it open, F5 clears the form.
            if (e.Key.Equals(Key.F2))
            {
                this.saveForm(true);
                return;
            }
            if (e.Key.Equals(Key.F3))
            {
                this.saveForm(false);
                return;
            }
            if (e.Key.Equals(Key.F5))
            {
                this.clearForm();
            }
        }
        private void win_Closed(object sender, EventArgs e)
        {
            if (this.formPai != null)
            {
                this.formPai.updateLinq();
            }
        }
    }
}
