/*
 * Edits or creates one Subclasse record with a code, a name and an optional photo. Each
 * constructor runs initializeWindow, which checks the active user, blocks under bridge mode,
 * validates read permission, logs the access and clears the form. The editing constructor then
 * fills the fields from the given record. Leaving the code box loads any stored record with that
 * code. Saving re-reads the record by code, copies the form values and photo onto it and saves it
 * in one transaction call. Closing asks the parent SubclasseView, when one was given, to reload
 * its grid.
 */
using System;
using System.Windows;
using Entity;
using static Entity.Keys;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using DevExpress.Xpf.Editors;

namespace MibeVio.Estoque.SubclasseUIs
{
    public partial class SubclasseUI : IDisposable
    {
        public Subclasse obj;

        /// <summary>
        /// Null when the window is opened without a parent, and then closing refreshes nothing.
        /// </summary>
        private SubclasseView formPai;

        public void Dispose()
        {
        }

        public SubclasseUI()
        {
            obj = new Subclasse();

            initializeWindow();
        }

        public SubclasseUI(SubclasseView pai)
        {
            obj = new Subclasse();

            formPai = pai;

            initializeWindow();
        }

        public SubclasseUI(Subclasse o, SubclasseView pai)
        {
            // initializeWindow must run first, because its clearForm would otherwise blank the
            // fields that fillForm sets next.
            initializeWindow();

            obj = o;

            fillForm(obj);

            formPai = pai;
        }

        void initializeWindow()
        {
            this.InitializeComponent();

            App.valCurrentUserActive(TIPO_SERIAL.FREE);

            BLL.CommonBLL.verifBlockedByModoBridge();

            BLL.CommonBLL.valPermissao(Tela.Subclasse, BLL.Tipo.READ);
            BLL.LogBLL.save(BLL.Tipo.READ, Tela.Subclasse.logAcessou(), Tela.Subclasse);

            clearForm();
        }

        void clearForm()
        {
            txtCodigo.Text = string.Empty;
            txtCodigo.IsEnabled = true;
            txtNome.Text = string.Empty;
            imgSubClasse.EditValue = null;
            bStatus.Content = string.Empty;
            txtCodigo.Focus();
        }

        bool validForm()
        {
            if (txtCodigo.HasValidationError)
                return false;

            if (string.IsNullOrEmpty(txtCodigo.Text))
            {
                bStatus.Content = "Código é obrigatório.";
                txtCodigo.Focus();
                return false;
            }
            // Only codes from 1 to 9998 pass: 0 and 9999 are rejected, while 1 and 9998 are
            // accepted. The empty check above guards the int.Parse calls.
            if (int.Parse(txtCodigo.Text) < 1 || int.Parse(txtCodigo.Text) > 9998)
            {
                bStatus.Content = "Código deve ser maior que 1 e menor que 9998.";
                txtCodigo.Focus();
                return false;
            }

            if (string.IsNullOrEmpty(txtNome.Text))
            {
                bStatus.Content = "Nome é obrigatório.";
                txtNome.Focus();
                return false;
            }

            return true;
        }

        void saveForm(bool close)
        {
            try
            {
                if (validForm())
                {
                    // The stored record is reloaded by code so an existing row, including its
                    // photo row, is updated in place, and the form values then overwrite its
                    // fields.
                    obj = BLL.SubclasseBLL.getWithFoto(int.Parse(txtCodigo.Text));
                    obj.Codigo = int.Parse(txtCodigo.Text);
                    obj.Nome = txtNome.Text;
                    obj.DataAlteracao = DateTime.Now;

                    // A record without a photo gets a new Subclasse_Foto keyed by the same code,
                    // so a photo row is attached before saving even when it holds no image.
                    if (obj.Subclasse_Foto == null)
                        obj.Subclasse_Foto = new Subclasse_Foto();

                    obj.Subclasse_Foto.CodigoSubclasse = obj.Codigo;
                    obj.Subclasse_Foto.Foto = (byte[])imgSubClasse.EditValue;

                    BLL.SubclasseBLL.saveTransaction(obj);

                    // Once saved, the code is locked, so F3 or save-and-continue keeps editing the
                    // same record until the form is cleared.
                    txtCodigo.IsEnabled = false;

                    bStatus.Content = "Gravado.";

                    if (close)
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

        void fillForm(Subclasse subclasse)
        {
            // A Codigo of 0 or less counts as no record and leaves the form as it is. Otherwise
            // the code box is locked to keep the key fixed.
            if (subclasse.Codigo > 0)
            {
                txtCodigo.Text = subclasse.Codigo.ToString();
                txtNome.Text = subclasse.Nome;

                imgSubClasse.EditValue = subclasse.Subclasse_Foto != null ? subclasse.Subclasse_Foto.Foto : null;
                txtCodigo.IsEnabled = false;
            }
        }

        void fillForm()
        {
            int codigo;
            // Text that does not parse as an int, such as an empty box, leaves the form unchanged.
            // A number such as 12 loads record 12 with its photo.
            if (int.TryParse(txtCodigo.Text, out codigo))
            {
                obj = BLL.SubclasseBLL.getWithFoto(codigo);
                fillForm(obj);
            }
        }

        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 saves and closes, F3 saves and stays open, and F5 clears the form.
            if (e.Key == Key.F2)
                saveForm(true);
            else if (e.Key == Key.F3)
                saveForm(false);
            else if (e.Key == Key.F5)
                clearForm();
        }

        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            // A new code is offered only while the code box is enabled, that is, before a record
            // has been loaded or saved.
            if (txtCodigo.IsEnabled)
            {
                txtCodigo.Text = BLL.SubclasseBLL.nextCodigo().ToString();
                txtNome.Focus();
            }
        }

        private void win_Closed(object sender, EventArgs e)
        {
            if (formPai != null)
                formPai.updateLinq();
        }

        private void imgSubClasse_EditValueChanging(object sender, DevExpress.Xpf.Editors.EditValueChangingEventArgs e)
        {
            // Byte array and BitmapImage values are size-checked; clearing the image or other value
            // types pass through.
            long photoSize;
            if (e.NewValue is byte[] photoBytes)
                photoSize = photoBytes.Length;
            else if (e.NewValue is BitmapImage bitmapImage)
                photoSize = bitmapImage.StreamSource.Length;
            else
            {
                return;
            }
            // 250,000 bytes of image data, checked before the value is accepted.
            const long maxPhotoSizeInBytes = 250000;
            if (photoSize > maxPhotoSizeInBytes)
            {
                // Cancelling keeps the previous image, so a 300,000-byte image is refused while
                // exactly 250,000 bytes is accepted.
                e.IsCancel = true;
                e.Handled = true;
                bStatus.Content = "Imagem muito grande. O tamanho máximo permitido é 250kb";
            }
        }

        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            fillForm();
        }
    }
}
