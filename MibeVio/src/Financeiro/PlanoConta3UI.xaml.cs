/*
 * Edits one PlanoConta3 record in a window. The fields are filled from a record with a nonzero
 * Codigo, saved through PlanoConta3BLL.saveTransaction and reloaded after saving. selObject is the
 * record being edited: clearForm replaces it with an empty one, while typing an existing Codigo
 * and leaving the field swaps in the stored record. F2, F3 and F5 repeat the save-and-close,
 * save-and-continue and clear buttons.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using BLL;
using Entity;
using static Entity.Keys;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util.Extensions;


namespace MibeVio.Financeiro
{
    public partial class PlanoConta3UI : ThemedWindow
    {
        /// <summary>
        /// Public; after each successful save it holds the copy reloaded from PlanoConta3BLL.get.
        /// </summary>
        public PlanoConta3 selObject;

        public void Dispose()
        {
        }

        public PlanoConta3UI()
        {
            initializeWindow();

            selObject = new PlanoConta3();
            fillForm(selObject);
        }

        public PlanoConta3UI(PlanoConta3 obj)
        {
            // initializeWindow ends in clearForm, which resets selObject, so the passed record
            // must be assigned after that call.
            initializeWindow();

            this.selObject = obj;
            fillForm(selObject);
        }

        private void initializeWindow()
        {
            // Must come first, because cbTipo is filled and clearForm works on the text boxes
            // right after this.
            InitializeComponent();
            App.valCurrentUserActive(TIPO_SERIAL.ORIGINAL);
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Tela.PlanoConta3, Tipo.Visualizar);
            LogBLL.save(Tipo.Visualizar, Tela.PlanoConta3.logAcessou(), Tela.PlanoConta3);

            // cbTipo is filled once from the PlanoConta3.TIPO values, and clearForm does not reset
            // its selection.
            cbTipo.Items.AddRange(Util.Enum<PlanoConta3.TIPO>.toItemCombobox.ToArray());
            this.clearForm();
        }

        private void clearForm()
        {
            selObject = new PlanoConta3();
            txtCodigo.EditValue = string.Empty;
            txtCodigo.IsEnabled = true;

            txtNome.EditValue = string.Empty;

            txtCodigo.Focus();
        }

        private void saveForm(bool close)
        {
            try
            {
                // Codigo is read from the displayed text, so a code typed for a new record becomes
                // its key.
                selObject.Codigo = txtCodigo.DisplayText.toInt();
                selObject.Nome = txtNome.DisplayText;
                selObject.Tipo = cbTipo.getIntValue();
                selObject.DataAlteracao = DateTime.Now;

                PlanoConta3BLL.saveTransaction(selObject);

                // Locking the code after saving means a later F3 or second save updates the same
                // Codigo.
                txtCodigo.IsEnabled = false;
                bStatus.Content = "Gravado.";
                // Replaces selObject with whatever PlanoConta3BLL.get returns for the saved code.
                selObject = PlanoConta3BLL.get(selObject.Codigo);

                if (close) this.Close();

            }
            catch (Exception ex)
            {
                // On failure the window stays open with the typed values, and the message appears
                // both in bStatus and in a message box.
                bStatus.Content = ex.getExceptionMessage();
                MessageBox.Show(ex.getExceptionMessage());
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
            clearForm();
        }

        private void fillForm(PlanoConta3 selObject)
        {
            // A zero Codigo marks a new record, so the fields are left as they are.
            if (selObject.Codigo.isNotZero())
            {
                txtCodigo.Text = selObject.Codigo.ToString();
                txtNome.Text = selObject.Nome;
                cbTipo.selectIndexFromIntValue(selObject.Tipo);

                txtCodigo.IsEnabled = false;
            }
        }

        private void fillForm()
        {
            if (txtCodigo.DisplayText.isNotEmpty())
            {
                PlanoConta3 obj = PlanoConta3BLL.get(txtCodigo.DisplayText.toInt());
                // Only a found record replaces selObject. For an unknown code, selObject stays the
                // new record and the typed code is used on save.
                if (obj.Codigo.isNotZero()) this.selObject = obj;
                this.fillForm(obj);
            }
        }

        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            this.fillForm();
        }

        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            // Works only while the code is editable, so a record that was loaded or saved cannot
            // be given a new code.
            if (txtCodigo.IsEnabled)
            {
                txtCodigo.Text = PlanoConta3BLL.nextCodigo().ToString();
                txtNome.Focus();
            }
        }

        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F2)) saveForm(true);
            else if (e.Key.Equals(Key.F3)) saveForm(false);
            else if (e.Key.Equals(Key.F5)) clearForm();
        }
    }
}
