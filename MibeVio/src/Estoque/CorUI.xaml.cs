/*
 * Edits a single color record in a themed window: the code and name are validated, saved through
 * CorBLL and, when a parent list was given, that list is refreshed after the window closes. Each
 * constructor runs the access, permission and logging checks in initializeWindow. Leaving the code
 * field loads the record with that code and locks the field. F2 saves and closes, F3 saves and
 * stays open, F5 clears.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.WindowsUI;
using Entity;
namespace MibeVio.Estoque
{
    public partial class CorUI : DevExpress.Xpf.Core.ThemedWindow
    {
        Cor_View formPai;

        public CorUI()
        {
            initializeWindow();
        }
        public CorUI(Cor_View pai)
        {
            formPai = pai;
            initializeWindow();
        }
        public CorUI(Entity.Cor o, Cor_View pai)
        {
            initializeWindow();
            fillForm(o);
            formPai = pai;
        }

        /// <summary>
        /// InitializeComponent comes first because clearForm touches the controls; the checks and
        /// the access log run before the form is cleared.
        /// </summary>
        private void initializeWindow()
        {
            InitializeComponent();
            App.valCurrentUserActive(Entity.Keys.TIPO_SERIAL.UNICO);
            BLL.CommonBLL.verifBlockedByModoBridge();
            BLL.CommonBLL.valPermissao(Entity.Tela.Cor, BLL.Tipo.Acesso);
            BLL.LogBLL.save(BLL.Tipo.Acesso, Entity.Tela.Cor.logAcessou(), Entity.Tela.Cor);
            clearForm();
        }
        private void clearForm()
        {
            txtCodigo.Text = string.Empty;
            txtCodigo.IsEnabled = true;
            txtNome.Text = string.Empty;
            bStatus.Content = string.Empty;
            txtCodigo.Focus();
        }

        private bool validForm()
        {
            if (string.IsNullOrEmpty(txtCodigo.Text))
            {
                bStatus.Content = "Código é obrigatório.";
                txtCodigo.Focus();
                return false;
            }
            else if (Int32.Parse(txtCodigo.Text) < 1 || Int32.Parse(txtCodigo.Text) > 9998)
            {
                bStatus.Content = "Código deve ser maior que 1 e menor que 9998.";
                txtCodigo.Focus();
                return false;
            }
            else if (string.IsNullOrEmpty(txtNome.Text))
            {
                bStatus.Content = "Nome é obrigatório.";
                txtNome.Focus();
                return false;
            }

            return true;
        }

        private void saveForm(bool close)
        {
            try
            {
                if (validForm())
                {
                    // Whatever CorBLL.get returns for the typed code gets its code, name and
                    // change time overwritten before saving.
                    Entity.Cor o = BLL.CorBLL.get(Int32.Parse(txtCodigo.Text));
                    o.Codigo = Int32.Parse(txtCodigo.Text);
                    o.Nome = txtNome.Text;
                    o.DataAlteracao = DateTime.Now;
                    BLL.CorBLL.save(o);
                    // Locking the code keeps later F3 saves aimed at the same record.
                    txtCodigo.IsEnabled = false;
                    bStatus.Content = "Gravado.";
                    if (close) Close();
                }
            }
            catch (Util.Exceptions.ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        private void fillForm(Entity.Cor o)
        {
            // Fills only when the record has a positive code, so a lookup yielding code 0 leaves
            // the typed values untouched.
            if (o.Codigo > 0)
            {
                txtCodigo.Text = o.Codigo.ToString();
                txtNome.Text = o.Nome;
                txtCodigo.IsEnabled = false;
            }
        }
        private void fillForm()
        {
            int codigo;
            if (Int32.TryParse(txtCodigo.Text, out codigo))
            {
                Entity.Cor o = BLL.CorBLL.get(codigo);
                fillForm(o);
            }
        }
        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            fillForm();
        }

        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
                saveForm(true);
            else if (e.Key == Key.F3)
                saveForm(false);
            else if (e.Key == Key.F5)
                clearForm();
        }

        private void win_Closed(object sender, EventArgs e)
        {
            if (formPai != null) formPai.updateLinq();
        }

        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            // A new code is offered only while the field is still editable, before a record is
            // loaded or saved.
            if (txtCodigo.IsEnabled)
            {
                txtCodigo.Text = BLL.CorBLL.nextCodigo().ToString();
                txtNome.Focus();
            }
        }

        private void biSalvar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            saveForm(true);
        }

        private void biSalvarContinue_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            saveForm(false);
        }

        private void biNovo_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            clearForm();
        }
    }
}
