/*
 * Edits a single cost-centre record. Both constructors go through initializeWindow, which checks
 * the active user, permission and bridge mode, logs the access and resets the form. saveForm
 * copies the fields into the shared centroCusto object and saves it. fillForm and the code box's
 * LostFocus handler load an existing record back into the fields. F2, F3 and F5 mirror the
 * save-and-close, save-and-continue and clear actions.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Ribbon;
using Entity;
using BLL;
using Util.Extensions;
using Util.Exceptions;
using static BLL.CommonBLL;
using static Entity.Extensions;
using static Util.Extensions.IntExtension;

namespace MibeVio.Financeiro.CentroCustoUIs
{
    public partial class CentroCustoUI : DXRibbonWindow, IDisposable
    {
        /// <summary>
        /// Record being edited. clearForm replaces it with a new instance, and a code lookup
        /// replaces it with the loaded record.
        /// </summary>
        public CentroCusto centroCusto;

        public void Dispose()
        {
        }

        public CentroCustoUI()
        {
            initializeWindow();
        }

        public CentroCustoUI(CentroCusto centroCusto)
        {
            initializeWindow();

            // Assigned after initializeWindow, because its clearForm call resets centroCusto to a
            // new instance and would otherwise discard the record passed in.
            this.centroCusto = centroCusto;
            fillForm();
        }

        private void initializeWindow()
        {
            InitializeComponent();

            App.valCurrentUserActive();
            verifBlockedByModoBridge();

            //-------------------------------------------------------------------

            valPermissao(Tela.CentroCusto, Tipo.Acesso);
            LogBLL.save(Tipo.Acesso, Tela.CentroCusto.logAcessou(), Tela.CentroCusto);

            //-------------------------------------------------------------------

            clearForm();
        }

        private void clearForm()
        {
            // Starts a fresh entity so a later save does not reuse the previously loaded record.
            centroCusto = new CentroCusto();

            txtCodigo.EditValue = String.Empty;
            txtCodigo.IsEnabled = true;

            txtNome.EditValue = String.Empty;

            chkInativo.IsChecked = false;
        }

        private void saveForm(bool close)
        {
            try
            {
                // Form values overwrite the current object, so a record loaded earlier by code
                // keeps its identity and is saved over.
                centroCusto.Codigo = txtCodigo.getIntValue();
                centroCusto.Nome = txtNome.DisplayText;
                centroCusto.Inativo = (bool)chkInativo.IsChecked;

                //-------------------------------------------------------------------

                CentroCustoBLL.saveTransaction(centroCusto);
                // Locks the code after a successful save so the saved record's code cannot be
                // edited into another one.
                txtCodigo.IsEnabled = false;
                bStatus.Content = "Gravado.";
                // The close flag separates Gravar and F2 (close) from Salvar e Continuar and F3
                // (stay open). On failure the window stays open with the error shown.
                if (close) this.Close();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
                MessageBox.Show(ex.getExceptionMessage());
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

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            clearForm();
        }

        private void fillForm()
        {
            // A zero code leaves every field as it was, so an unknown code typed in does not clear
            // what is on screen.
            if (centroCusto.Codigo.isZero()) return;

            txtCodigo.EditValue = centroCusto.Codigo.emptyIfZero();
            // The code stays editable only while the record has an empty Ide.
            txtCodigo.IsEnabled = centroCusto.Ide.isEmpty();
            txtNome.EditValue = centroCusto.Nome;
            chkInativo.IsChecked = centroCusto.Inativo;
        }

        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            // Each time the code box loses focus, the record with that code is fetched and
            // replaces centroCusto before the form is refilled.
            centroCusto = CentroCustoBLL.get(txtCodigo.getIntValue(), true);
            fillForm();
        }

        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            // Only offers a new code while the code is still editable, so a loaded or saved record
            // keeps its own code.
            if (txtCodigo.IsEnabled)
            {
                txtCodigo.EditValue = CentroCustoBLL.nextCodigo().ToString();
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
