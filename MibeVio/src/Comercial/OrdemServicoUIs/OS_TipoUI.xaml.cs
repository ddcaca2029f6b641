/*
 * Edits one OS_Tipo record, showing only its Nome, in a ribbon window opened from OS_Tipo_View.
 * Both constructors run initializeWindow, which checks the active user and the Tipo_OS entry
 * permission, logs the access and clears the form. The editing constructor then swaps in the given
 * record. Saving copies the text box into selObject and calls OS_TipoBLL.saveTransaction. Closing
 * the window makes the parent view reload its grid.
 */
using BLL;
using DevExpress.Xpf.WindowsUI;
using System;
using System.Windows;
using System.Windows.Input;
using Entity;
using Util.Exceptions;

namespace MibeVio.Comercial.OrdemServicoUIs {
    /// <summary>
    /// Lógica interna para OS_TipoUI.xaml
    /// </summary>
    public partial class OS_TipoUI : DevExpress.Xpf.Ribbon.DXRibbonWindow {

        OS_Tipo_View formPai = null;

        private Entity.OS_Tipo selObject = new Entity.OS_Tipo();

        public OS_TipoUI(OS_Tipo_View formPai) {
            initializeWindow(formPai);
            selObject = new Entity.OS_Tipo();
        }

        public OS_TipoUI(Entity.OS_Tipo o, OS_Tipo_View formPai) {
            initializeWindow(formPai);
            // Assigned after initializeWindow, because clearForm inside it replaces selObject with
            // a blank record.
            selObject = o;
            fillForm();
        }

        private void fillForm() {

            try {
                txtNome.EditValue = selObject.Nome;
            } catch (Exception) {
                throw;
            }
        }

        private void initializeWindow(OS_Tipo_View formPai) {
            App.valCurrentUserActive();
            InitializeComponent();
            // The permission check comes before the access log entry, so if it throws, no log
            // entry is written.
            CommonBLL.valPermissao(Entity.Tela.Tipo_OS, BLL.Tipo.Entrar);
            LogBLL.save(Tipo.Entrar, Entity.Tela.Tipo_OS.logAcessou(), Entity.Tela.Tipo_OS);
            this.formPai = formPai;
            clearForm();
        }

        private void clearForm() {
            selObject = new Entity.OS_Tipo();

            txtNome.Text = string.Empty;

            txtNome.Focus();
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

        private void MetroWindow_KeyUp(object sender, System.Windows.Input.KeyEventArgs e) {
            // F2 saves and closes, F3 saves and keeps the window open without clearing the form,
            // and F5 clears.
            if (e.Key == Key.F2) saveForm(true);
            else if (e.Key == Key.F3) saveForm(false);
            else if (e.Key == Key.F5) clearForm();
        }

        private void win_Closed(object sender, EventArgs e) {

            // Reloads the parent grid on every close, whether or not anything was saved.
            if (formPai != null) formPai.updateLinq();
        }

        private void saveForm(bool close) {
            try {

                selObject.Nome = txtNome.DisplayText;

                OS_TipoBLL.saveTransaction(selObject);

                bStatus.Content = "Gravado.";
                if (close) Close();
            } catch (ExceptionFP enew) {
                bStatus.Content = enew.getExceptionMessage();
            } catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
    }
}
