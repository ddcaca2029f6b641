/*
 * Edits one Marca record in a themed window and saves it through MarcaBLL. The form is filled
 * either from a record passed to the constructor or from the code the user types. Both
 * constructors run the same start-up checks and the access log before the form is used. The shared
 * marca field holds the record the form currently reflects; leaving the code box replaces it, and
 * so does saving. Keyboard shortcuts and toolbar items all lead to the same save, save-and-close
 * and clear methods, and the status bar text is how a successful save is detected.
 */
using BLL;
using DevExpress.Xpf.Grid;
using Entity;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util;
using Util.Extensions;

namespace MibeVio.Estoque.MarcaUIs
{
    public partial class MarcaUI : DevExpress.Xpf.Core.ThemedWindow, IDisposable
    {
        /// <summary>
        /// Record currently reflected by the form; it is public, so a caller holding the window can
        /// read it.
        /// </summary>
        public Marca marca;

        public void Dispose() { }

        public MarcaUI()
        {
            marca = new Marca();

            initializeWindow();
        }

        /// <summary>
        /// initializeWindow already clears the controls, so the field is set and fillForm runs
        /// after it; in the other order the loaded values would be blanked.
        /// </summary>
        public MarcaUI(Marca _marca)
        {
            initializeWindow();

            marca = _marca;

            fillForm();
        }

        /// <summary>
        /// The checks run before the access log entry, so if any of them throws, the exception
        /// leaves the constructor before the access is logged.
        /// </summary>
        private void initializeWindow()
        {
            InitializeComponent();

            App.valCurrentUserActive(Entity.Keys.TIPO_SERIAL.MULTEMPRESARIAL);

            BLL.CommonBLL.verifBlockedByModoBridge();

            CommonBLL.valPermissao(Tela.Marca, Tipo.ACCESS);

            LogBLL.save(Tipo.ACCESS, Tela.Marca.logAcessou(), Tela.Marca);

            clearForm();
        }

        private void clearForm()
        {
            txtCodigo.EditValue = string.Empty;
            // Unlocks the code box, which saveForm and fillForm disable once a stored code is
            // shown.
            txtCodigo.IsEnabled = true;

            txtNome.EditValue = string.Empty;

            bStatus.Content = string.Empty;

            txtCodigo.focusAndSelectAll();
        }

        private void saveForm()
        {
            try
            {
                // The record is loaded by the typed code and its code and name are then
                // overwritten from the form, so the object MarcaBLL.get returns is what gets
                // saved, with its other properties kept.
                marca = MarcaBLL.get(txtCodigo.getIntValue());

                marca.Codigo = txtCodigo.getIntValue();
                marca.Nome = txtNome.getStringValue();

                MarcaBLL.saveTransaction(marca);

                // After a successful save the code is locked, so later F3 saves in the same window
                // keep that code until F5 or Novo clears the form.
                txtCodigo.IsEnabled = false;

                bStatus.Content = "Gravado.";
            }
            catch (Exception ex)
            {
                // Errors stay in the status bar, and saveFormAndClose keeps the window open
                // after a failed save.
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void saveFormAndClose()
        {
            saveForm();

            // Success is detected only by the exact text set in saveForm; if one of the two
            // strings changes, the window stops closing after a save.
            if (Equals(bStatus.Content, "Gravado."))
                Close();
        }

        private void fillForm()
        {
            // A record with code zero leaves the current form contents untouched.
            if (marca.Codigo.isZero())
                return;

            txtCodigo.EditValue = marca.Codigo.emptyIfZero();
            // This is always false here because zero codes returned above, so a loaded record's
            // code can't be edited until the form is cleared.
            txtCodigo.IsEnabled = marca.Codigo.isZero();

            txtNome.EditValue = marca.Nome;
        }

        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // marca is replaced every time focus leaves the code box; unlike saveForm, errors
                // here show only the raw exception message.
                marca = MarcaBLL.get(txtCodigo.getIntValue());

                fillForm();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.Message;
            }
        }

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 saves and closes, F3 saves and stays open, F5 clears the form.
            if (e.Key.Equals(Key.F2))
                saveFormAndClose();
            else if (e.Key.Equals(Key.F3))
                saveForm();
            else if (e.Key.Equals(Key.F5))
                clearForm();
        }

        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            // A new code is only offered while the box is editable, so the code of a loaded or
            // saved record is never replaced.
            if (txtCodigo.IsEnabled)
            {
                txtCodigo.EditValue = MarcaBLL.nextCodigo().ToString();
                txtNome.Focus();
            }
        }


        private void biNovo_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => clearForm();

        private void biSalvarContinue_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => saveForm();

        private void biSalvar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => saveFormAndClose();
    }
}
