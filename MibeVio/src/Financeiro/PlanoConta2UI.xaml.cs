/*
 * Edit window for a level-2 account-plan record with a code, a name and a linked level-3 account.
 * Both constructors run initializeWindow, which checks the active user, a blocking mode and the
 * register permission, logs the access and clears the form. fillForm then loads the record when
 * its code is non-zero. Leaving the code field reloads the record for the typed code, and the
 * level-3 link is set by typing its code or through a search dialog. saveForm copies the fields
 * into selObject, saves it and reloads it, and closes the window only when asked to; errors go to
 * bStatus.
 */
using DevExpress.Xpf.WindowsUI;
using Entity;
using System;
using System.Windows;
using System.Windows.Input;
using Util.Exceptions;
using Util.Extensions;
using cb = BLL.CommonBLL;
using ex = Entity.Extensions;
using se = Util.Extensions.StringExtension;

namespace MibeVio.Financeiro
{
    /// <summary>
    /// Interaction logic for PlanoConta2UI.xaml
    /// </summary>
    public partial class PlanoConta2UI
    {
        /// <summary>
        /// Current record; replaced by clearForm, by fillForm and after each save.
        /// </summary>
        public Entity.PlanoConta2 selObject;

        public PlanoConta2UI()        {
            initializeWindow();
            selObject = new Entity.PlanoConta2();
            fillForm(selObject);
        }

        public PlanoConta2UI(Entity.PlanoConta2 obj) {
            initializeWindow();
            selObject = obj;
            fillForm(selObject);
        }

        private void initializeWindow()
        {
            InitializeComponent();
            App.valCurrentUserActive();
            BLL.CommonBLL.verifBlockedByModoBridge();
            // There is no try here, so a failed user, mode or permission check escapes the
            // constructor and the window is not built.
            cb.valPermissao(Tela.PlanoConta2, BLL.Tipo.Cadastrar);
            BLL.LogBLL.save(BLL.Tipo.Cadastrar, Tela.PlanoConta2.logAcessou(), Tela.PlanoConta2);
            clearForm();
        }

        public void Dispose()
        {
        }

        private void clearForm()
        {
            selObject = new Entity.PlanoConta2();
            txtCodigo.EditValue = string.Empty;
            // Re-enabled so a new code can be typed; loading or saving a record disables it again.
            txtCodigo.IsEnabled = true;
            txtNome.EditValue = string.Empty;
            txtPlano3.EditValue = string.Empty;
            lblPlano3__Nome.Label = string.Empty;
            txtCodigo.Focus();
        }

        private void saveForm(bool close)
        {
            try
            {
                // PlanoConta3 is not read from the form here; the lookup handlers set it on
                // selObject directly.
                selObject.Codigo = txtCodigo.DisplayText.toInt();
                selObject.Nome = txtNome.DisplayText;
                selObject.DataAlteracao = DateTime.Now;

                BLL.PlanoConta2BLL.saveTransaction(selObject);
                // Locking the code after a save makes later saves from this window target the same
                // record.
                txtCodigo.IsEnabled = false;
                bStatus.Content = "Gravado.";
                // Reloaded from the store so selObject matches what was saved; with close false
                // the window stays open for further edits.
                selObject = BLL.PlanoConta2BLL.get(selObject.Codigo);
                if (close) this.Close();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnGravar_Click(object sender, RoutedEventArgs e) => saveForm(true);

        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e) => saveForm(false);

        private void btnLimpar_Click(object sender, RoutedEventArgs e) => clearForm();

        private void fillForm(Entity.PlanoConta2 selObject) {

            // A zero code means a new record and leaves the form as cleared; otherwise the form is
            // filled from the getTipo result, which also replaces this.selObject.
            if (selObject.Codigo.isNotZero()) {
                Entity.PlanoConta2 objCob = BLL.PlanoConta2BLL.getTipo(selObject.Codigo);
                this.selObject = objCob;
                txtCodigo.EditValue = objCob.Codigo.ToString();
                txtNome.EditValue = objCob.Nome;
                txtPlano3.EditValue = objCob.PlanoConta3.Codigo.ToString();
                lblPlano3__Nome.Label = objCob.PlanoConta3.Nome;
                txtCodigo.IsEnabled = false;
            }
        }

        private void fillForm()
        {
            // An empty code box does nothing; any typed code is passed to getTipo, and a result
            // with code zero changes nothing.
            if (txtCodigo.DisplayText.isNotEmpty())
            {
                Entity.PlanoConta2 objCob = BLL.PlanoConta2BLL.getTipo(txtCodigo.DisplayText.toInt());
                fillForm(objCob);
            }
        }

        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e) => fillForm();

        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            if (txtCodigo.IsEnabled) {
                // Only offered while the code is editable, so a loaded record's code is never
                // replaced.
                txtCodigo.Text = BLL.PlanoConta2BLL.nextCodigo().ToString();
                txtNome.Focus();
            }
        }

        private void DXRibbonWindow_KeyUp(object sender, System.Windows.Input.KeyEventArgs e) {
            // F2 saves and closes, F3 saves and stays open, F5 clears the form.
            if (e.Key.Equals(Key.F2)) saveForm(true);
            else if (e.Key.Equals(Key.F3)) saveForm(false);
            else if (e.Key.Equals(Key.F5)) clearForm();
        }

        private void fillPlano3(){
            // A zero level-3 code shows an empty box instead of "0".
            txtPlano3.EditValue = selObject.PlanoConta3.Codigo.isNotZero() ? selObject.PlanoConta3.Codigo.ToString() : string.Empty;
            lblPlano3__Nome.Label = selObject.PlanoConta3.Nome;
        }

        private void callSearchPlano3(string start_filtro) {
            using (PlanoConta3UISearch search = new PlanoConta3UISearch(start_filtro)) {
                search.ShowDialog();
                selObject.PlanoConta3 = search.selObject;
                fillPlano3();
            }
        }

        private void txtPlano3_PreviewKeyDown(object sender, KeyEventArgs e) {
            // Down arrow opens the level-3 search, using the typed text as its initial filter.
            if (e.Key.Equals(Key.Down)) {
                callSearchPlano3(txtPlano3.DisplayText);
            }
        }

        private void txtPlano3_LostFocus(object sender, RoutedEventArgs e) {
            // Leaving the field looks up the level-3 account by the typed code and puts the result
            // on selObject.
            selObject.PlanoConta3 = BLL.PlanoConta3BLL.get(txtPlano3.DisplayText.toInt());
            fillPlano3();
        }

        private void searchPlano3_Click(object sender, RoutedEventArgs e) => callSearchPlano3(txtPlano3.Text);
    }
}
