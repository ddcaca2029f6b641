/*
 * Data-entry window for a first-level chart-of-accounts entry (PlanoConta1), which is created
 * blank or opened on an existing entity. The window keeps one shared `planoConta` entity. Typing
 * or looking up a code reloads it, the second-level link is resolved on focus loss or through a
 * search dialog, and saving copies the control values back into the entity before the BLL persists
 * it. Every constructor runs the access and logging checks in `initializeWindow` before it touches
 * the form, and F2, F3 and F5 give save-and-close, save-and-stay and new.
 */
using Entity;
using Util;
using Util.Exceptions;
using Util.Extensions;
using BLL;
using static Entity.Keys;
using DevExpress.Xpf.Editors;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using System.Windows.Threading;

namespace MibeVio.Financeiro
{
    public partial class PlanoConta1UI : ThemedWindow
    {
        /// <summary>
        /// Entity being edited; each lookup, save or clear replaces it, so event handlers always
        /// work on the latest instance.
        /// </summary>
        public PlanoConta1 planoConta;
        public void Dispose() { }
        public PlanoConta1UI()
        {
            initializeWindow();
            planoConta = new PlanoConta1();
            clearForm();
        }
        public PlanoConta1UI(PlanoConta1 planoConta) 
        {
            initializeWindow();
            this.planoConta = planoConta;
            fillForm();
            txtNome.focusAndSelectAll();
        }

        #region internal methods

        private void initializeWindow()
        {
            InitializeComponent();
            // Access checks run before any form state is built, so a failing check stops
            // construction before data is loaded.
            App.valCurrentUserActive(TIPO_SERIAL.NONE);
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Tela.PlanoConta1, Tipo.LIST);
            LogBLL.save(Tipo.LIST, Tela.PlanoConta1.logAcessou(), Tela.PlanoConta1);
        }
        private void clearForm()
        {
            // A fresh entity has a zero code, which the code field and `fillForm` treat as "new
            // record".
            planoConta = new PlanoConta1();
            txtCodigo.EditValue = string.Empty;
            // Re-enabled so a new code can be typed or generated; `newCodigo_Click` only acts
            // while this is true.
            txtCodigo.IsEnabled = true;
            txtNome.EditValue = string.Empty;
            txtPlano2.EditValue = string.Empty;
            lblPlano2__Nome.Label = string.Empty;
            colorEdit.EditValue = string.Empty;
            chkInativo.IsChecked = false;
            NaoConsiderarDre.IsChecked = false;
            txtCodigo.selectAllAndFocus();
        }
        private void saveForm(bool close)
        {
            try
            {
                // Only the controls read here are copied; the second-level link is already on the
                // entity from `txtPlano2_LostFocus` or `callSearchPlano2`.
                planoConta.Codigo = txtCodigo.DisplayText.toInt();
                planoConta.Nome = txtNome.DisplayText;
                planoConta.Cor = colorEdit.Color.ToString();
                planoConta.Inativo = chkInativo.IsChecked.Value;
                planoConta.NaoConsiderarDre = NaoConsiderarDre.IsChecked.Value;
                PlanoConta1BLL.saveTransaction(planoConta);
                // Once saved, the code is locked so later saves update this record rather than
                // retarget another code.
                txtCodigo.IsEnabled = false;
                bStatus.Content = "Gravado.";
                // Reloaded after saving so the entity matches what the BLL returns for that code.
                planoConta = PlanoConta1BLL.get(planoConta.Codigo);
                if (close)
                    Close();
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }
        private void fillForm()
        {
            // A zero code means nothing was found or loaded, so the form keeps whatever the user
            // has typed.
            if (planoConta.Codigo.isNotZero())
            {
                txtCodigo.EditValue = planoConta.Codigo.ToString();
                txtNome.EditValue = planoConta.Nome;
                txtPlano2.EditValue = planoConta.PlanoConta2.Codigo.ToString();
                lblPlano2__Nome.Label = planoConta.PlanoConta2.Nome;
                chkInativo.IsChecked = planoConta.Inativo;
                colorEdit.Color = planoConta.getColor;
                NaoConsiderarDre.IsChecked = planoConta.NaoConsiderarDre;
                // Inside this branch the code is nonzero, so this disables the code field for an
                // existing record.
                txtCodigo.IsEnabled = planoConta.Codigo.isZero();
                txtNome.selectAllAndFocus();
            }
        }

        #endregion

        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtCodigo.DisplayText.isNotEmpty())
            {
                // The full-join lookup also brings in the linked second-level account shown by
                // `fillForm`.
                PlanoConta1 encontrado = PlanoConta1BLL.getFullJoin(txtCodigo.DisplayText.toInt());
                // An unknown code leaves the current entity in place, so a new record keeps its
                // typed code and `fillForm` changes nothing.
                if (encontrado.Codigo.isNotZero())
                    planoConta = encontrado;
                fillForm();
                // Queued at ContextIdle so the focus move runs after the pending lost-focus and
                // input work, rather than being overridden by it.
                this.Dispatcher.Invoke(DispatcherPriority.ContextIdle, new Action(delegate
                {
                    if (planoConta.Codigo.isNotZero())
                        txtNome.focusAndSelectAll();
                }));
            }
        }

        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            // Only while the code is editable, so an existing record's code cannot be replaced.
            if (txtCodigo.IsEnabled)
            {
                txtCodigo.EditValue = PlanoConta1BLL.nextCodigo().ToString();
                txtNome.Focus();
            }
        }

        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F2))
                saveForm(true);
            else if (e.Key.Equals(Key.F3))
                saveForm(false);
            else if (e.Key.Equals(Key.F5))
                clearForm();
        }
        private void fillPlano2()
        {
            // A missing link shows an empty box instead of "0".
            txtPlano2.EditValue = planoConta.PlanoConta2.Codigo.isNotZero() ? planoConta.PlanoConta2.Codigo.ToString() : string.Empty;
            lblPlano2__Nome.Label = planoConta.PlanoConta2.Nome;
        }
        private void callSearchPlano2(string start_filtro)
        {
            using (PlanoConta2UISearch search = new PlanoConta2UISearch(start_filtro))
            {
                search.ShowDialog();
                // The dialog's selection is assigned whatever it holds when the dialog returns.
                planoConta.PlanoConta2 = search.selObject;
                fillPlano2();
            }
        }
        private void txtPlano2_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchPlano2(txtPlano2.DisplayText);
        }

        private void txtPlano2_LostFocus(object sender, RoutedEventArgs e)
        {
            // Each time focus leaves, the typed code is resolved again and the entity's link is
            // replaced, even when the box is empty.
            planoConta.PlanoConta2 = PlanoConta2BLL.get(txtPlano2.DisplayText.toInt());
            fillPlano2();
        }

        private void searchPlano2_Click(object sender, RoutedEventArgs e) => callSearchPlano2(txtPlano2.DisplayText);

        private void biSalvar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => saveForm(true);

        private void biSalvarContinue_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => saveForm(false);

        private void biNovo_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => clearForm();
    }
}
