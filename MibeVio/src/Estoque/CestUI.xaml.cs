/*
 * Edits one CEST record: its code, name, inactive flag and a grid of NCM values. The NCM values
 * are stored on the record as one ';'-joined string. obj holds the record being edited: clearForm,
 * fillForm's callers and txtCodigo_LostFocus replace it, and saveForm copies the fields back
 * before saving. fillNCM turns obj.NCM into one collection that is both itemsNCM and the grid
 * source, so cell edits and Delete removals change the list that saveForm joins. Opened with close
 * set to true, the window closes after the first good save and leaves the reloaded record in obj.
 */
using BLL;
using DevExpress.Xpf.Grid;
using Entity;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Util.Extensions;

namespace MibeVio.Estoque {
    public partial class CESTUI : DevExpress.Xpf.Ribbon.DXRibbonWindow, IDisposable {
        public void Dispose() {
        }

        CEST_View formPai;
        public CEST obj = new CEST();
        bool closeOnSave = false;

        ObservableCollection<NcmContainer> itemsNCM = new ObservableCollection<NcmContainer>();

        public CESTUI(CEST_View pai) {
            initializeWindow();
            this.formPai = pai;
        }

        /// <summary>
        /// initializeWindow clears the form before obj is replaced, so fillForm then shows the
        /// passed record.
        /// </summary>
        public CESTUI(CEST o, CEST_View pai) {
            initializeWindow();
            this.obj = o;
            this.fillForm();
            this.formPai = pai;
        }

        /// <summary>
        /// Used when the caller wants obj back after a single save; no parent view is stored.
        /// </summary>
        public CESTUI(bool close) {
            initializeWindow();
            obj = new CEST();
            closeOnSave = close;
        }
        /// <summary>
        /// clearForm runs last because it uses controls built by InitializeComponent; the localizer
        /// sets the prompt text of the grid's new-item row.
        /// </summary>
        private void initializeWindow() {
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();
            DevExpress.Utils.Localization.XtraLocalizer<DevExpress.Xpf.Grid.GridControlStringId>.Active
                = new CustomDXGridLocalizer("clique aqui para incluir");
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Tela.CEST, Tipo.Criar);
            LogBLL.save(Tipo.Criar, Tela.CEST.logAcessou(), Tela.CEST);
            clearForm();
        }

        private void clearForm() {
            txtCodigo.Text = string.Empty;
            txtCodigo.IsEnabled = true;
            txtNome.Text = string.Empty;
            chkInativo.IsChecked = false;
            obj = new CEST();
            fillNCM();
            bStatus.Content = string.Empty;
            txtCodigo.Focus();
        }

        private bool validForm() {
            if (string.IsNullOrEmpty(txtCodigo.Text)) {
                bStatus.Content = "Código é obrigatório.";
                txtCodigo.Focus();
                return false;
            }

            else if (int.Parse(txtCodigo.Text) < 1 || int.Parse(txtCodigo.Text) > 9998) {
                bStatus.Content = "Código deve ser maior que 1 e menor que 9998.";
                txtCodigo.Focus();
                return false;

            }
            else if (string.IsNullOrEmpty(txtNome.Text)) {
                bStatus.Content = "Nome é obrigatório.";
                txtNome.Focus();
                return false;
            }

            return true;
        }

        private void saveForm(bool close) {
            try {
                if (validForm()) {
                    obj.Codigo = txtCodigo.Text;
                    obj.Nome = txtNome.Text;
                    obj.Inativo = chkInativo.IsChecked.Value;
                    obj.NCM = itemsNCM.join(";");
                    CESTBLL.SaveAndValidPermissao(obj);
                    // Locking the code after a save means later saves from this window update the
                    // same code.
                    txtCodigo.IsEnabled = false;
                    bStatus.Content = "Gravado.";
                    // closeOnSave takes precedence over the close argument; obj is reloaded by
                    // code so the caller reads the stored version.
                    if (closeOnSave) {
                        obj = CESTBLL.get(obj.Codigo, false);
                        Close();
                    }
                    else {
                        if (close)
                            Close();
                    }
                }
            }
            catch (Exception e) {
                bStatus.Content = e.getExceptionMessage();
            }
        }

        private void btnGravar_Click(object sender, RoutedEventArgs e) {
            saveForm(true);
        }

        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e) {
            saveForm(false);
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e) {
            clearForm();
        }

        private void fillForm() {
            // Only a record with a code is shown; otherwise the form keeps its current values.
            if (obj.Codigo.isNotEmpty()) {
                this.txtCodigo.EditValue = this.obj.Codigo.ToString();
                this.txtNome.EditValue = this.obj.Nome;
                this.chkInativo.IsChecked = obj.Inativo;
                fillNCM();
                this.txtCodigo.IsEnabled = false;
            }
        }

        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e) {
            if (!string.IsNullOrEmpty(txtCodigo.Text)) {
                // Typing a code loads that record into obj, so entering an existing code switches
                // the form to editing it.
                obj = CESTBLL.get(txtCodigo.Text, false);
                fillForm();
            }
        }

        private void MetroWindow_KeyUp(object sender, KeyEventArgs e) {
            if (e.Key == Key.F2)
                saveForm(true);
            else if (e.Key == Key.F3)
                saveForm(false);
            else if (e.Key == Key.F5)
                clearForm();
        }

        private void fillNCM() {
            // Assigns one collection to both itemsNCM and ItemsSource, so the two stay the same
            // object.
            gridNCM.ItemsSource = itemsNCM = CESTBLL.convertNcmStringToObservableCollection(obj.NCM);
            gridNCM.RefreshData();
        }

        private void tableViewNCM_ValidateCell(object sender, DevExpress.Xpf.Grid.GridCellValidationEventArgs e) {
            try {
                bStatus.Content = string.Empty;
                // Checks the entered NCM against the current rows and the record's code. Existing
                // rows commit at once, while the new-item row is left for the grid to add. A
                // failure cancels the row edit and shows the message.
                CESTBLL.valNcm((ObservableCollection<NcmContainer>)gridNCM.ItemsSource, e.Value.ToString(), obj.Codigo);
                if (e.RowHandle != GridControl.NewItemRowHandle)
                    tableViewNCM.CommitEditing();
            }
            catch (Exception ex) {
                tableViewNCM.CancelRowEdit();
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void gridNCM_PreviewKeyDown(object sender, KeyEventArgs e) {
            try {
                // Delete works only outside edit mode and off the new-item row; an exception from
                // the selection check is shown in the status bar, and nothing is removed.
                if (e.Key.Equals(Key.Delete) && !tableViewNCM.IsEditing && !(tableViewNCM.FocusedRowHandle == GridControl.NewItemRowHandle)) {
                    bStatus.Content = string.Empty;
                    tableViewNCM.Grid.validSelectedRow();
                    itemsNCM.Remove((NcmContainer)gridNCM.SelectedItem);
                }
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
    }
}
