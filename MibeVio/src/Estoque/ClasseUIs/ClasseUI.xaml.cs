/*
 * Edits one Classe record (code, name and an optional photo) in its own window, either blank for a
 * new record or filled from a given one. Every constructor runs initializeWindow, which checks the
 * user, bridge mode and access permission, logs the access and clears the form. Typing a code and
 * leaving the field loads that record. Saving reads the record for the code from ClasseBLL,
 * overwrites its fields and saves it with its photo in one call. When the window closes, the
 * owning ClasseView, if any, reloads its grid.
 */
using BLL;
using DevExpress.Xpf.WindowsUI;
using Entity;
using System;
using System.Windows;
using System.Windows.Input;
using Util.Exceptions;
using static MibeVio.App;

namespace MibeVio.Estoque.ClasseUIs
{
    public partial class ClasseUI : IDisposable
    {
        public Classe obj;
        private ClasseView formPai;
        public void Dispose()
        {
        }

        public ClasseUI(ClasseView pai)
        {
            obj = new Classe();
            this.formPai = pai;
            InitializeComponent();
            initializeWindow();
        }

        public ClasseUI(Classe o, ClasseView pai)
        {
            // initializeWindow clears the form, so it must run before fillForm here; in the other
            // order the loaded values would be wiped.
            InitializeComponent();
            initializeWindow();
            obj = o;
            fillForm(obj);
            this.formPai = pai;
        }

        public ClasseUI()
        {
            obj = new Classe();
            InitializeComponent();
            initializeWindow();
        }

        void initializeWindow()
        {
            valCurrentUserActive();
            CommonBLL.verifBlockedByModoBridge();

            CommonBLL.valPermissao(Tela.Classe, Tipo.Acessar);

            // The access log entry is written only after the user, bridge and permission checks
            // have returned.
            LogBLL.save(Tipo.Acessar, Tela.Classe.logAcessou(), Tela.Classe);
            clearForm();
        }

        void clearForm()
        {
            txtCodigo.Text = string.Empty;
            txtCodigo.IsEnabled = true;
            txtNome.Text = string.Empty;
            imgClasse.EditValue = null;
            bStatus.Content = string.Empty;
        }

        bool validForm()
        {
            if(string.IsNullOrEmpty(txtCodigo.Text))
            {
                bStatus.Content = "Código é obrigatório.";
                txtCodigo.Focus();
                return false;
            }

            // validForm runs inside saveForm's try, so a code that is not a number makes int.Parse
            // throw and is shown in a message box instead of the status label.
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
                    // The record for the code is fetched first and only its code, name, change
                    // date and photo are overwritten, so its other fields keep the values get
                    // returned.
                    obj = ClasseBLL.get(int.Parse(txtCodigo.Text));
                    obj.Codigo = short.Parse(txtCodigo.Text);
                    obj.Nome = txtNome.Text;
                    obj.DataAlteracao = DateTime.Now;

                    obj.Classe_Foto.CodigoClasse = obj.Codigo;
                    // With no image in the editor the stored photo is set to null.
                    if(imgClasse.HasImage) obj.Classe_Foto.Foto = (byte[]) imgClasse.EditValue;
                    else obj.Classe_Foto.Foto = null;
                    ClasseBLL.saveTransaction(obj);

                    // Locking the code after a save keeps further "save and continue" saves on the
                    // same record.
                    txtCodigo.IsEnabled = false;
                    bStatus.Content = "Gravado.";

                    if (close)
                        this.Close();
                }
            }
            catch (ExceptionFP i)
            {
                bStatus.Content = i.getExceptionMessage();
            }
            catch (Exception i)
            {
                MessageBox.Show(i.getExceptionMessage());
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
            txtCodigo.Focus();
        }

        void fillForm(Classe obj)
        {
            // Only a record with a positive code fills the form; otherwise the typed values stay
            // as they are.
            if (obj.Codigo > 0)
            {
                txtCodigo.Text = obj.Codigo.ToString();
                txtNome.Text = obj.Nome;

                if (obj.Classe_Foto != null)
                    imgClasse.EditValue = obj.Classe_Foto.Foto;

                txtCodigo.IsEnabled = false;

                txtNome.SelectAll();
                txtNome.Focus();
            }
        }

        void fillForm()
        {
            int codigo;
            // Text that is not a number is ignored; for example "12" loads record 12 with its
            // photo, while "ab" does nothing.
            if (int.TryParse(txtCodigo.Text, out codigo))
            {
                Classe obj = ClasseBLL.getWithFoto(codigo);
                fillForm(obj);
            }
        }

        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            fillForm();
        }

        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 saves and closes, F3 saves and keeps the window open, F5 clears the form and
            // returns focus to the code.
            if (e.Key == Key.F2)
                saveForm(true);
            else if (e.Key == Key.F3)
                saveForm(false);
            else if (e.Key == Key.F5)
            {
                clearForm();
                txtCodigo.Focus();
            }
        }

        private void win_Closed(object sender, EventArgs e)
        {
            if (formPai != null)
                formPai.updateLinq();
        }

        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            // A new code is only offered while the code field is editable, that is before a record
            // has been loaded or saved.
            if(txtCodigo.IsEnabled)
            {
                txtCodigo.Text = ClasseBLL.nextCodigo().ToString();
                txtNome.Focus();
            }
        }

        private void imgClasse_EditValueChanging(object sender, DevExpress.Xpf.Editors.EditValueChangingEventArgs e)
        {
            var bytes = e.NewValue as byte[];
            var img = e.NewValue as System.Windows.Media.Imaging.BitmapImage;

            // Null, as when the image is cleared, and values of other types pass without a size
            // check.
            if (img == null && bytes == null)
                return;

            // Rejects images larger than 250000 bytes before they reach the editor; only byte
            // array and BitmapImage values are checked.
            if((bytes != null ? bytes.Length : img.StreamSource.Length) > 250000)
            {
                // Cancelling the change keeps the previous image in the editor.
                e.IsCancel = true;
                e.Handled = true;
                bStatus.Content = "Imagem muito grande. O tamanho máximo permitido é 250kb";
            }
        }
    }
}
