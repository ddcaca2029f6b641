/*
 * Edits one mercadological classification, a four-level chain of class, subclass, group and
 * family, each with a code box and a name label. A level is filled by typing its code, which the
 * matching BLL get resolves when the box loses focus; by a search dialog opened with the Down key
 * or a button; or by a new-record dialog. Every handler reads and writes the shared obj. After a
 * typed change, a level may reset the levels below it; LimpaCampos then blanks boxes whose ids are
 * zero, and LiberaCampos enables each level only when its parent has a code. Saving goes through
 * saveForm, and closing refreshes the parent list view when there is one.
 */
using BLL;
using DevExpress.Xpf.LayoutControl;
using System;
using System.Windows;
using System.Windows.Input;
using Util.Exceptions;
using MibeVio.Estoque.ClasseUIs;
using MibeVio.Estoque.SubclasseUIs;
using MibeVio.Estoque.GrupoUIs;
using MibeVio.Estoque.FamiliaUIs;
using DevExpress.Xpf.Editors;
using System.Windows.Threading;
using System.Windows.Controls;

namespace MibeVio.Estoque.Classificacao_MercadologicaUIs {
    /// <summary>
    /// Interaction logic for Classificacao_MercadologicaUI.xaml
    /// </summary>
    public partial class Classificacao_MercadologicaUI : DevExpress.Xpf.Ribbon.DXRibbonWindow, IDisposable {
        /// <summary>
        /// The list view that opened this window, or null when the parameterless constructor was
        /// used; win_Closed asks it to reload.
        /// </summary>
        private Classificacao_Mercadologica_View formPai = null;
        
        /// <summary>
        /// Set when a code typed into one of the four boxes has just been looked up;
        /// btnGravar_GotFocus reads it once to send focus back to the first empty level, then
        /// clears it.
        /// </summary>
        private bool bFoco = false;
        /// <summary>
        /// The record being edited and the single source for every handler; clearForm replaces it
        /// with a new instance, and saveForm passes it by ref, so the save call may swap it for
        /// another instance.
        /// </summary>
        public Entity.Classificacao_Mercadologica obj = new Entity.Classificacao_Mercadologica();
        public Classificacao_MercadologicaUI(Classificacao_Mercadologica_View pai) {
            formPai = pai;
            initializeWindow();
        }

        public Classificacao_MercadologicaUI()
        {
            obj = new Entity.Classificacao_Mercadologica();
            initializeWindow();
        }

        /// <summary>
        /// initializeWindow must run first because its clearForm call replaces obj; assigning obj
        /// afterwards keeps the passed record, and fillForm then copies it into the controls.
        /// </summary>
        public Classificacao_MercadologicaUI(Entity.Classificacao_Mercadologica obj, Classificacao_Mercadologica_View pai) {
            initializeWindow();
            this.obj = obj;
            fillForm();
            formPai = pai;
        }

        /// <summary>
        /// Shared by all constructors: it checks the bridge-mode block and the view permission and
        /// logs the access, all before the form is reset and the field states are set.
        /// </summary>
        private void initializeWindow() {
            InitializeComponent();
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Entity.Tela.Classificacao_Mercadologica, Tipo.Visualizar);
            LogBLL.save(Tipo.Visualizar, Entity.Tela.Classificacao_Mercadologica.logAcessou(), Entity.Tela.Setor);
            clearForm();
            // A class handler covers every TextEdit instance, not only this window's boxes, so any
            // of them selects its whole text on focus; BeginInvoke defers SelectAll until the
            // focus event has finished.
            EventManager.RegisterClassHandler(typeof(TextEdit), UIElement.GotFocusEvent, new RoutedEventHandler((s, e) => { ((TextEdit)s).Dispatcher.BeginInvoke(new SimpleDelegate(((TextEdit)s).SelectAll)); }));
            // Runs against the fresh empty record, so the subclass, group and family boxes start
            // disabled unless the record's codes say otherwise.
            LiberaCampos();
        }

        /// <summary>
        /// Blanks the code and name of each level whose id on obj is zero. It only touches the
        /// controls; which entities are reset is decided by the LostFocus handlers before the call.
        /// </summary>
        private void LimpaCampos()
        {
            if (obj.ClasseId == 0)
            {
                txtCodigo_Classe.Text = String.Empty; lblClasse_Nome.Label = String.Empty;
            }
            if (obj.SubclasseId == 0)
            {
                txtCodigo_Subclasse.Text = String.Empty; lblSubclasse_Nome.Label = String.Empty;
            }
            if (obj.GrupoId == 0)
            {
                txtCodigo_Grupo.Text = String.Empty; lblGrupo_Nome.Label = String.Empty;
            }
            if (obj.FamiliaId == 0)
            {
                txtCodigo_Familia.Text = String.Empty; lblFamilia_Nome.Label = String.Empty;
            }

        }
        /// <summary>
        /// Enables each level from its parent's Codigo on obj: subclass follows class, group
        /// follows subclass, family follows group. With class 5, subclass 0 and group 0, only the
        /// subclass box opens.
        /// </summary>
        private void LiberaCampos()
        {
            if (obj.Classe.Codigo > 0)
            {
                txtCodigo_Subclasse.IsEnabled = lblSubclasse_Nome.IsEnabled = true;
            }
            else
            {
                txtCodigo_Subclasse.IsEnabled = lblSubclasse_Nome.IsEnabled = false;
            }
            if (obj.Subclasse.Codigo > 0)
            {
                txtCodigo_Grupo.IsEnabled = lblGrupo_Nome.IsEnabled = true;
            }
            else
            {
                txtCodigo_Grupo.IsEnabled = lblGrupo_Nome.IsEnabled = false;
            }
            if (obj.Grupo.Codigo > 0)
            {
                txtCodigo_Familia.IsEnabled = lblFamilia_Nome.IsEnabled = true;
            }
            else
            {
                txtCodigo_Familia.IsEnabled = lblFamilia_Nome.IsEnabled = false;
            }
        }

        /// <summary>
        /// Resets the controls and obj to an empty record, clears the status bar and puts focus on
        /// the class code so entry starts from the top.
        /// </summary>
        private void clearForm() {
            txtCodigo_Familia.EditValue = txtCodigo_Grupo.EditValue = txtCodigo_Subclasse.EditValue = txtCodigo_Classe.EditValue = null;
            lblFamilia_Nome.Label = lblGrupo_Nome.Label = lblSubclasse_Nome.Label = lblClasse_Nome.Label = String.Empty;
            this.obj = new Entity.Classificacao_Mercadologica();
            fillForm();
            bStatus.Content = String.Empty;
            txtCodigo_Classe.Focus();
        }

        /// <summary>
        /// close selects F2 or Gravar behaviour (save and close) against F3 or save-and-continue
        /// (save and stay open). The write permission is checked on every save, not only when the
        /// window opens.
        /// </summary>
        private void saveForm(bool close) {
            try {
                CommonBLL.valPermissao(Entity.Tela.Classificacao_Mercadologica, Tipo.Gravar);
                Classificacao_MercadologicaBLL.save(ref this.obj);
                // Logged after the save call, so the ids written are those of the record as it
                // stands after saving.
                LogBLL.save(Tipo.Gravar, Entity.Tela.Setor.logGravou("ClasseID: " + this.obj.ClasseId.ToString() + ", SubclasseID: " + this.obj.SubclasseId.ToString() + ", GrupoID: " + this.obj.GrupoId.ToString() + ", Familia: " + this.obj.FamiliaId.ToString()), Entity.Tela.Classificacao_Mercadologica);
                bStatus.Content = "Gravado";
                if (close) this.Close();

            } catch (ExceptionFP oExc) {
                bStatus.Content = Entity.Extensions.getExceptionMessage((Exception)oExc);
            } catch (Exception oExc) {
                MessageBox.Show(Entity.Extensions.getExceptionMessage(oExc));
            }
        }

        private void btnGravar_Click(object sender, RoutedEventArgs e) {
            saveForm(true);
        }


        private void btnLimpar_Click(object sender, RoutedEventArgs e) {
            clearForm();
        }

        /// <summary>
        /// Copies the record into the controls only when its Ide is not Guid.Empty. It then enables
        /// the code box of each level that has a name, on top of the states LiberaCampos set.
        /// </summary>
        private void fillForm() {
            if (!this.obj.Ide.Equals(Guid.Empty)) {
                this.txtCodigo_Classe.EditValue = this.obj.Classe.Codigo;
                this.lblClasse_Nome.Label = this.obj.Classe.Nome;
                this.txtCodigo_Subclasse.EditValue = this.obj.Subclasse.Codigo;
                this.lblSubclasse_Nome.Label = this.obj.Subclasse.Nome;
                this.txtCodigo_Grupo.EditValue = this.obj.Grupo.Codigo;
                this.lblGrupo_Nome.Label = this.obj.Grupo.Nome;
                this.txtCodigo_Familia.EditValue = this.obj.Familia.Codigo;
                this.lblFamilia_Nome.Label = this.obj.Familia.Nome;

                if (!String.IsNullOrEmpty(this.obj.Classe.Nome))
                    this.txtCodigo_Classe.IsEnabled = true;
                if (!String.IsNullOrEmpty(this.obj.Subclasse.Nome))
                    this.txtCodigo_Subclasse.IsEnabled = true;
                if (!String.IsNullOrEmpty(this.obj.Grupo.Nome))
                    this.txtCodigo_Grupo.IsEnabled = true;
                if (!String.IsNullOrEmpty(this.obj.Familia.Nome))
                    this.txtCodigo_Familia.IsEnabled = true;
            }
        }

        /// <summary>
        /// F2 saves and closes, F3 saves and keeps the window open, and F5 clears the form.
        /// </summary>
        private void MetroWindow_KeyUp(object sender, KeyEventArgs e) {
            if (e.Key == Key.F2) saveForm(true);
            else if (e.Key == Key.F3) saveForm(false);
            else if (e.Key == Key.F5) clearForm();
        }

        /// <summary>
        /// The Down arrow opens the class search, using the box's current text as the starting
        /// filter.
        /// </summary>
        private void txtCodigo_Classe_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Down) {
                callSearchClasse(this.txtCodigo_Classe.Text);
            }
        }

        /// <summary>
        /// Only moves focus to the subclass code box.
        /// </summary>
        private void btnTeste_Click(object sender, RoutedEventArgs e) {
            this.txtCodigo_Subclasse.Focus();
        }

        private void searchClasse_Click(object sender, RoutedEventArgs e) {
            callSearchClasse(this.txtCodigo_Classe.Text);
        }

        private void txtCodigo_Subclasse_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Down) {
                callSearchSubclasse(this.txtCodigo_Subclasse.Text);
            }
        }

        private void searchSubclasse_Click(object sender, RoutedEventArgs e) {
            callSearchSubclasse(this.txtCodigo_Subclasse.Text);
        }

        private void txtCodigo_Grupo_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Down) {
                callSearchGrupo(this.txtCodigo_Grupo.Text);
            }
        }

        private void searchGrupo_Click(object sender, RoutedEventArgs e) {
            callSearchGrupo(this.txtCodigo_Grupo.Text);
        }

        private void txtCodigo_Familia_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Down) {
                callSearchFamilia(this.txtCodigo_Familia.Text);
            }
        }

        private void searchFamilia_Click(object sender, RoutedEventArgs e) {
            callSearchFamilia(this.txtCodigo_Familia.Text);
        }

        /// <summary>
        /// Modal search seeded with the typed text. Whatever selectedObject holds when the dialog
        /// returns becomes the class, with no check of the dialog result.
        /// </summary>
        private void callSearchClasse(String start_filtro) {
            using (ClasseSearchUI ui = new ClasseSearchUI(start_filtro)) {
                ui.ShowDialog();
                this.obj.Classe = ui.selectedObject;
                this.txtCodigo_Classe.EditValue = this.obj.Classe.Codigo;
                this.lblClasse_Nome.Label = this.obj.Classe.Nome;
            }
        }

        /// <summary>
        /// Same flow as the class search; it does not reset the group or family below it.
        /// </summary>
        private void callSearchSubclasse(String start_filtro) {
            using (SubclasseSearchUI ui = new SubclasseSearchUI(start_filtro)) {
                ui.ShowDialog();
                this.obj.Subclasse = ui.selectedObject;
                this.txtCodigo_Subclasse.EditValue = this.obj.Subclasse.Codigo;
                this.lblSubclasse_Nome.Label = this.obj.Subclasse.Nome;
            }
        }

        private void callSearchGrupo(String start_filtro) {
            using (GrupoSearchUI ui = new GrupoSearchUI(start_filtro)) {
                ui.ShowDialog();
                this.obj.Grupo = ui.selectedObject;
                this.txtCodigo_Grupo.EditValue = this.obj.Grupo.Codigo;
                this.lblGrupo_Nome.Label = this.obj.Grupo.Nome;
            }
        }

        private void callSearchFamilia(String start_filtro) {
            using (FamiliaSearchUI ui = new FamiliaSearchUI(start_filtro)) {
                ui.ShowDialog();
                this.obj.Familia = ui.selectedObject;
                this.txtCodigo_Familia.EditValue = this.obj.Familia.Codigo;
                this.lblFamilia_Nome.Label = this.obj.Familia.Nome;
            }
        }

        /// <summary>
        /// ClasseUI never sets DialogResult, so the record it holds replaces the current class only
        /// when it has a code, once saved there; cancelling keeps the current class.
        /// </summary>
        private void newClasse_Click(object sender, RoutedEventArgs e) {
            using (ClasseUI ui = new ClasseUI()) {
                ui.ShowDialog();
                if (ui.obj.Codigo > 0) {
                    this.obj.Classe = ui.obj;
                    this.txtCodigo_Classe.EditValue = this.obj.Classe.Codigo;
                    this.lblClasse_Nome.Label = this.obj.Classe.Nome;
                }
            }
        }

        /// <summary>
        /// Follows the rule described on newClasse_Click: the subclass is replaced only when the
        /// dialog's record has a code above zero.
        /// </summary>
        private void newSubclasse_Click(object sender, RoutedEventArgs e) {
            using (SubclasseUI ui = new SubclasseUI()) {
                ui.ShowDialog();
                if (ui.obj.Codigo > 0) {
                    this.obj.Subclasse = ui.obj;
                    this.txtCodigo_Subclasse.EditValue = this.obj.Subclasse.Codigo;
                    this.lblSubclasse_Nome.Label = this.obj.Subclasse.Nome;
                }
            }
        }

        private void newFamilia_Click(object sender, RoutedEventArgs e) {
            using (FamiliaUI ui = new FamiliaUI()) {
                ui.ShowDialog();
                if (ui.obj.Codigo > 0) {
                    this.obj.Familia = ui.obj;
                    this.txtCodigo_Familia.EditValue = this.obj.Familia.Codigo;
                    this.lblFamilia_Nome.Label = this.obj.Familia.Nome;
                }
            }
        }

        private void newGrupo_Click(object sender, RoutedEventArgs e) {
            using (GrupoUI ui = new GrupoUI()) {
                ui.ShowDialog();
                if (ui.obj.Codigo > 0) {
                    this.obj.Grupo = ui.obj;
                    this.txtCodigo_Grupo.EditValue = this.obj.Grupo.Codigo;
                    this.lblGrupo_Nome.Label = this.obj.Grupo.Nome;
                }
            }
        }

        /// <summary>
        /// Holds no resources. The empty body lets callers wrap the window in a using block, the
        /// same way this class wraps its own dialogs.
        /// </summary>
        public void Dispose() {

        }

        /// <summary>
        /// Looks up the typed group code: a number loads the group and its name, and anything else,
        /// including empty text, leaves an empty group. The family is reset only when its box holds
        /// a number and either that number is 0 or GrupoId is 0.
        /// </summary>
        private void txtCodigo_Grupo_LostFocus(object sender, RoutedEventArgs e)
        {
            int valor;
            if (int.TryParse(txtCodigo_Grupo.Text, out valor))
            {
                obj.Grupo = GrupoBLL.get(valor);
                lblGrupo_Nome.Label = obj.Grupo.Nome;
                bFoco = true;
            }
            else
                obj.Grupo = new Entity.Grupo();

            if( int.TryParse(txtCodigo_Familia.Text, out valor))
            {
                if (valor == 0 || this.obj.GrupoId == 0)
                {
                    this.obj.Familia = new Entity.Familia();
                }
            }

            // Blanks the boxes of the levels now at id zero, then recomputes which boxes are
            // enabled from the updated codes.
            LimpaCampos();
            LiberaCampos();

        }
        /// <summary>
        /// Bottom level, so nothing below it is reset; a non-numeric code leaves an empty family.
        /// </summary>
        private void txtCodigo_Familia_LostFocus(object sender, RoutedEventArgs e)
        {
            int valor;
            if (int.TryParse(txtCodigo_Familia.Text, out valor))
            {
                obj.Familia = FamiliaBLL.get(valor);
                lblFamilia_Nome.Label = obj.Familia.Nome;
                bFoco = true;
            }
            else
                obj.Familia = new Entity.Familia();
            LimpaCampos();
            LiberaCampos();
        }

        /// <summary>
        /// Closed rather than Closing, so the parent reloads after the save has already happened or
        /// been skipped.
        /// </summary>
        private void win_Closed(object sender,EventArgs e)
        {
            if (formPai != null)
                this.formPai.updateLinq();
        }

        /// <summary>
        /// As in the group handler, but a reset here clears both group and family. For example, a
        /// subclass box holding 3 and a group box holding 0 resets both lower levels, and
        /// LimpaCampos then blanks them where their ids read zero.
        /// </summary>
        private void txtCodigo_Subclasse_LostFocus(object sender, RoutedEventArgs e)
        {
            int valor;
            if (int.TryParse(txtCodigo_Subclasse.Text, out valor))
            {
                obj.Subclasse = SubclasseBLL.get(valor);
                lblSubclasse_Nome.Label = obj.Subclasse.Nome;
                bFoco = true;
            }
            else
                obj.Subclasse = new Entity.Subclasse();

            if (int.TryParse(txtCodigo_Grupo.Text, out valor))
            {
                if (valor == 0 || this.obj.SubclasseId == 0)
                {
                    this.obj.Grupo = new Entity.Grupo();
                    this.obj.Familia = new Entity.Familia();
                }
            }

            LimpaCampos();
            LiberaCampos();
        }

        /// <summary>
        /// A typed class code such as 12 loads ClasseBLL.get(12) and its name and sets bFoco. The
        /// three lower levels are reset only when the subclass box holds a number and either that
        /// number is 0 or ClasseId is 0; an empty subclass box resets nothing.
        /// </summary>
        private void txtCodigo_Classe_LostFocus(object sender, RoutedEventArgs e)
        {

            int valor;
            if (int.TryParse(txtCodigo_Classe.Text, out valor))
            {
                obj.Classe = ClasseBLL.get(valor);
                lblClasse_Nome.Label = obj.Classe.Nome;
                bFoco = true;
            }
            else
                obj.Classe = new Entity.Classe();
            if (int.TryParse(txtCodigo_Subclasse.Text, out valor))
            {
                if (valor == 0 || this.obj.ClasseId == 0)
                {
                    this.obj.Subclasse = new Entity.Subclasse();
                    this.obj.Grupo = new Entity.Grupo();
                    this.obj.Familia = new Entity.Familia();
                }
            }
            LimpaCampos();
            LiberaCampos();
        }

        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e) {
            saveForm(false);
        }

        /// <summary>
        /// After a typed lookup, sends focus to the first empty level instead of staying on the
        /// button. The family check is a separate if, so it runs even after one of the first two
        /// has moved focus.
        /// </summary>
        private void btnGravar_GotFocus(object sender, RoutedEventArgs e)
        {
            if (bFoco && obj.SubclasseId == 0)
                txtCodigo_Subclasse.Focus();
            else if (bFoco && obj.GrupoId == 0)
                txtCodigo_Grupo.Focus();
            if (bFoco && obj.FamiliaId == 0)
                txtCodigo_Familia.Focus();
            // Cleared so the redirect happens once per typed lookup and later focus on the button
            // is left alone.
            bFoco = false;
        }

        /// <summary>
        /// Parameterless delegate type needed to hand TextEdit.SelectAll to Dispatcher.BeginInvoke
        /// in the focus handler.
        /// </summary>
        private delegate void SimpleDelegate();
    }
}
