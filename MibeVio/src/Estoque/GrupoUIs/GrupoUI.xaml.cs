/*
 * Editor window for creating or changing one Grupo record with a name and an optional picture.
 * Every constructor runs initializeWindow, whose access and permission checks throw out of the
 * constructor if they fail. The edit constructor then fills the fields from the passed record.
 * Saving validates the form, takes the record GrupoBLL.get returns for the typed code, copies the
 * fields and picture onto it and stores it with GrupoBLL.saveTransaction. When the window's Closed
 * handler runs, the parent GrupoView, if any, reloads its grid.
 */
using Entity;
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using DevExpress.Xpf.Printing;
using System.Windows.Controls;
using System.Windows.Input;
using static Entity.Keys;
using Util;
using BLL;

namespace MibeVio.Estoque.GrupoUIs
{
    public partial class GrupoUI : IDisposable
    {
        /// <summary>
        /// Null when the parameterless constructor is used; win_Closed then skips the refresh.
        /// </summary>
        private readonly GrupoView formPai;

        public void Dispose()
        {
        }

        public Grupo obj = new Grupo();
        public GrupoUI()
        {
            obj = new Grupo();
            initializeWindow();
        }

        public GrupoUI(GrupoView pai)
        {
            obj = new Grupo();
            formPai = pai;
            initializeWindow();
        }

        public GrupoUI(Grupo o, GrupoView pai)
        {
            // initializeWindow clears the form, so it has to run before fillForm, or the loaded
            // values would be wiped.
            initializeWindow();
            obj = o;
            fillForm(obj);
            formPai = pai;
        }

        void initializeWindow()
        {
            InitializeComponent();

            // These checks and the access log run before the form is cleared. Any exception they
            // throw escapes the constructor.
            App.valCurrentUserActive(TIPO_SERIAL.NumeroSerieHD);

            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Tela.Grupo, Tipo.Append);
            LogBLL.save(Tipo.Append, Tela.Grupo.logAcessou(), Tela.Grupo);

            clearForm();
        }

        void clearForm()
        {
            txtCodigo.Text = string.Empty;
            // Clearing unlocks the code field that fillForm or a save may have disabled.
            txtCodigo.IsEnabled = true;
            txtNome.Text = string.Empty;
            imgGrupo.EditValue = null;
            bStatus.Content = string.Empty;
            txtCodigo.Focus();
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, focusing the offending field and
        /// leaving its message in bStatus.
        /// </summary>
        bool validForm()
        {
            if (string.IsNullOrEmpty(txtCodigo.Text) || txtCodigo.HasValidationError)
            {
                bStatus.Content = "Código é obrigatório ou inválido.";
                txtCodigo.Focus();
                return false;
            }

            // Only 1 to 99999 passes, so 0 and 100000 are both rejected.
            if (txtCodigo.getIntValue() < 1 || txtCodigo.getIntValue() > 99999)
            {
                bStatus.Content = "Código inválido.";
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
                    // The object is taken from GrupoBLL.get for the typed code, and the form
                    // values are then written over it.
                    obj = GrupoBLL.get(txtCodigo.getIntValue());
                    obj.Codigo = txtCodigo.getIntValue();
                    obj.Nome = txtNome.Text;
                    obj.DataAlteracao = DateTime.Now;
                    // The picture row is keyed by the group code, so it is linked to the code just
                    // set.
                    obj.Grupo_Foto.CodigoGrupo = obj.Codigo;
                    obj.Grupo_Foto.Foto = (byte[])imgGrupo.EditValue;
                    GrupoBLL.saveTransaction(obj);
                    // After a save the code is locked; further saves with F3 or Save-and-continue
                    // reuse it.
                    txtCodigo.IsEnabled = false;
                    bStatus.Content = "Gravado.";
                    if (close)
                        Close();
                }
            }
            catch (Exception exc)
            {
                bStatus.Content = exc.getExceptionMessage();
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

        void fillForm(Grupo o)
        {
            // A record with Codigo 0 or less leaves the form as it is, so an unknown code does not
            // overwrite what was typed.
            if (o.Codigo > 0)
            {
                txtCodigo.Text = o.Codigo.ToString();
                txtNome.Text = o.Nome;
                imgGrupo.EditValue = o.Grupo_Foto.Foto;
                txtCodigo.IsEnabled = false;
            }
        }

        void fillForm()
        {
            if (!string.IsNullOrEmpty(txtCodigo.Text))
            {
                // Triggered when the code field loses focus. Typing 12 loads group 12 with its
                // picture and locks the field if that record has a positive code.
                var obj = GrupoBLL.getWithFoto(txtCodigo.getIntValue());
                fillForm(obj);
            }
        }

        private void MetroWindow_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // F2 saves and closes, F3 saves and keeps the window open, and F5 clears the form.
            if (e.Key == Key.F2)
                saveForm(true);
            else if (e.Key == Key.F3)
                saveForm(false);
            else if (e.Key == Key.F5)
                clearForm();
        }

        void win_Closed(object sender, EventArgs e)
        {
            if (formPai != null) formPai.updateLinq();
        }

        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            // A new code is suggested only while the code field is still editable.
            if (txtCodigo.IsEnabled)
            {
                txtCodigo.Text = GrupoBLL.nextCodigo().ToString();
                txtNome.Focus();
            }
        }

        private void imgGrupo_EditValueChanging(object sender, DevExpress.Xpf.Editors.EditValueChangingEventArgs e)
        {
            // The editor may deliver either raw bytes or a BitmapImage; for a bitmap the size is
            // taken from its StreamSource length.
            byte[] UploadedBytes = e.NewValue as byte[];
            BitmapImage UploadedImage = e.NewValue as BitmapImage;
            if (UploadedImage != null || UploadedBytes != null)
            {
                // The limit is 250000 bytes of the image data; a larger image is refused and the
                // previous picture stays.
                if ((UploadedBytes != null ? UploadedBytes.Length : UploadedImage.StreamSource.Length) > 250000)
                {
                    e.IsCancel = true;
                    e.Handled = true;
                    bStatus.Content = "Imagem muito grande. O tamanho máximo permitido é 250kb";
                }
            }
        }

        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            fillForm();
        }
    }
}
