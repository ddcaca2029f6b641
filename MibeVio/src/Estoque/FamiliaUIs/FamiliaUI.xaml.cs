/*
 * Create-and-edit form for a Familia's code, name and photo. Every constructor runs
 * initializeWindow, which checks the active user, the bridge-mode block and the view permission,
 * logs the access, and then clears the fields. Saving validates the fields, loads the record for
 * the typed code with FamiliaBLL.get, overwrites its fields and photo, and passes it to
 * saveTransaction. Leaving the code box loads any existing record with its photo. On close, the
 * FamiliaView that opened the form, if there is one, refreshes its grid.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Editors;
using BLL;
using Util.Exceptions;
using Entity;
using Util;

namespace MibeVio.Estoque.FamiliaUIs
{
    public partial class FamiliaUI : DXRibbonWindow, IDisposable
    {
        public Familia obj;

        /// <summary>
        /// Null when the parameterless constructor is used; win_Closed then skips the grid refresh.
        /// </summary>
        private FamiliaView formPai;

        public void Dispose()
        {
        }

        public FamiliaUI()
        {
            this.obj = new Familia();
            initializeWindow();
        }

        public FamiliaUI(FamiliaView pai)
        {
            this.obj = new Familia();
            this.formPai = pai;
            initializeWindow();
        }

        public FamiliaUI(Familia o, FamiliaView pai)
        {
            // initializeWindow must run first because it clears the fields; filling the form
            // before it would be wiped.
            initializeWindow();
            this.obj = o;
            fillForm(this.obj);
            this.formPai = pai;
        }

        private void initializeWindow()
        {
            this.InitializeComponent();
            App.valCurrentUserActive();
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Tela.Familia, Tipo.Visualizar);
            LogBLL.save(Tipo.Visualizar, Tela.Familia.logAcessou(), Tela.Familia);
            clearForm();
        }

        private void clearForm()
        {
            this.txtCodigo.Text = string.Empty;
            this.txtCodigo.IsEnabled = true;
            this.txtNome.Text = string.Empty;
            this.imgFamilia.EditValue = null;
            bStatus.Content = string.Empty;
            this.txtCodigo.Focus();
        }

        private bool validForm()
        {
            if (string.IsNullOrEmpty(this.txtCodigo.Text)) { bStatus.Content = "Código é obrigatório."; this.txtCodigo.Focus(); return false; }
            // Accepts codes from 1 to 9998 inclusive, so 9998 passes and 9999 fails. Non-numeric
            // text makes int.Parse throw, and saveForm's catch shows that message.
            if (int.Parse(this.txtCodigo.Text) < 1 || int.Parse(this.txtCodigo.Text) > 9998) { bStatus.Content = "Código deve ser maior que 1 e menor que 9998."; this.txtCodigo.Focus(); return false; }
            if (string.IsNullOrEmpty(this.txtNome.Text)) { bStatus.Content = "Nome é obrigatório."; this.txtNome.Focus(); return false; }

            return true;
        }

        private void saveForm(bool close)
        {
            try
            {
                if (validForm())
                {
                    // The record is reloaded for the typed code rather than taken from obj, so
                    // saving a code that already exists writes over that record. Familia_Foto of
                    // the returned object is dereferenced directly.
                    obj = FamiliaBLL.get(int.Parse(this.txtCodigo.Text));
                    obj.Codigo = int.Parse(this.txtCodigo.Text);
                    obj.Nome = this.txtNome.Text;
                    obj.DataAlteracao = DateTime.Now;
                    obj.Familia_Foto.CodigoFamilia = obj.Codigo;
                    obj.Familia_Foto.Foto = (byte[])this.imgFamilia.EditValue;
                    FamiliaBLL.saveTransaction(obj);
                    // Locking the code means later saves in this window target the same record;
                    // clearForm unlocks it.
                    this.txtCodigo.IsEnabled = false;
                    bStatus.Content = "Gravado.";
                    // False is the save-and-continue path, which keeps the window open for further
                    // edits.
                    if(close)
                        this.Close();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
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
        
        private void fillForm(Familia o)
        {
            // A Familia whose Codigo is 0 or less leaves the fields as typed and the code box
            // editable.
            if (o.Codigo > 0)
            {
                this.txtCodigo.Text = o.Codigo.ToString();
                this.txtNome.Text = o.Nome;
                this.imgFamilia.EditValue = o.Familia_Foto.Foto;
                this.txtCodigo.IsEnabled = false;
            }
        }
        private void fillForm()
        {
            int codigo;
            // Empty or non-numeric text skips the lookup entirely.
            if (int.TryParse(this.txtCodigo.Text, out codigo))
            {
                Familia o = FamiliaBLL.getWithFoto(codigo);
                fillForm(o);
            }
        }

        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 saves and closes, F3 saves and stays open, and F5 clears, matching the buttons.
            if (e.Key == Key.F2)
                saveForm(true);
            else if (e.Key == Key.F3)
                saveForm(false);
            else if (e.Key == Key.F5)
                clearForm();
        }

        private void win_Closed(object sender, EventArgs e)
        {
            if (this.formPai != null)
                this.formPai.updateLinq();
        }

        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            // A code is only suggested while the code box is editable, meaning no record has been
            // loaded or saved yet.
            if (this.txtCodigo.IsEnabled)
            {
                this.txtCodigo.Text = FamiliaBLL.nextCodigo().ToString();
                this.txtNome.Focus();
            }
        }

        private void imgFamilia_EditValueChanging(object sender, EditValueChangingEventArgs e)
        {
            // Values that are neither a byte array nor a BitmapImage, such as a cleared image, skip
            // the size check.
            if (!(e.NewValue is byte[]) && !(e.NewValue is BitmapImage)) return;
            
            // The limit is 250000 bytes of the image data. Cancelling keeps the previous image.
            if ((e.NewValue is byte[] bytes ? bytes.Length : ((BitmapImage)e.NewValue).StreamSource.Length) > 250000)
            {
                e.IsCancel = true;
                e.Handled = true;
                // The status text reports the rejection, because the editor keeps showing the
                // earlier image.
                bStatus.Content = "Imagem muito grande. O tamanho máximo permitido é 250kb";
            }
        }

        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving the code box loads a matching record, which replaces the name and photo and
            // locks the code.
            fillForm();
        }
    }
}
