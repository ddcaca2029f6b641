/*
 * Edit window for a single Tamanho record, keyed by a numeric Codigo and holding a Nome.
 * Construction runs the access and permission checks and clears the form. When a record is given,
 * the form is filled and the code field locked. Leaving the code field loads whatever
 * TamanhoBLL.get returns for the typed code. Saving validates the fields, copies them onto the
 * record from TamanhoBLL.get and persists it. The optional parent Tamanho_View is asked to reload
 * its grid when the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Entity;
using BLL;
using Util.Exceptions;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;

namespace MibeVio.Estoque
{
    public partial class TamanhoUI : DevExpress.Xpf.Core.ThemedWindow
    {
        /// <summary>
        /// Parent list to refresh on close; it stays null when the parameterless constructor is
        /// used, which win_Closed allows for.
        /// </summary>
        Tamanho_View formPai;
        public TamanhoUI()
        {
            initializeWindow();
        }
        public TamanhoUI(Tamanho_View pai)
        {
            formPai = pai;
            initializeWindow();
        }
        public TamanhoUI(Entity.Tamanho o, Tamanho_View pai)
        {
            // initializeWindow must run first: it creates the controls, and its clearForm would
            // wipe the values fillForm writes.
            initializeWindow();
            fillForm(o);
            formPai = pai;
        }

        void initializeWindow()
        {
            this.InitializeComponent();
            // The user, mode and permission checks run after InitializeComponent and before the
            // access is logged. clearForm comes last, so the window opens empty with focus on the
            // code.
            App.valCurrentUserActive(Entity.Keys.TIPO_SERIAL.NORMAL);
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Entity.Tela.Tamanho, BLL.Tipo.Consultar);
            LogBLL.save(BLL.Tipo.Consultar, Entity.Tela.Tamanho.logAcessou(), Entity.Tela.Tamanho);
            clearForm();
        }

        void clearForm()
        {
            txtCodigo.Text = string.Empty;
            // Re-enables the code field that fillForm or a save disabled, so F5 or Novo starts a
            // fresh entry.
            txtCodigo.IsEnabled = true;
            txtNome.Text = string.Empty;
            bStatus.Content = string.Empty;
            txtCodigo.Focus();
        }
        bool validForm()
        {
            if (string.IsNullOrEmpty(txtCodigo.Text))
            {
                bStatus.Content = "Código é obrigatório.";
                txtCodigo.Focus();
                return false;
            }
            // Accepts 1 through 9998 inclusive; for example 0 and 9999 are rejected, while 1 and
            // 9998 pass.
            if (Int32.Parse(txtCodigo.Text) < 1 || Int32.Parse(txtCodigo.Text) > 9998)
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
                    // Starts from whatever TamanhoBLL.get returns for the typed code and copies
                    // the form values onto it before saveTransaction.
                    Entity.Tamanho o = TamanhoBLL.get(Int32.Parse(txtCodigo.Text));
                    o.Codigo = Int32.Parse(txtCodigo.Text);
                    o.Nome = txtNome.Text;
                    TamanhoBLL.saveTransaction(o);
                    // Locking the code after a save keeps later F3 saves on the same code.
                    txtCodigo.IsEnabled = false;
                    bStatus.Content = "Gravado.";
                    if (close)
                        this.Close();
                    return;
                }
            }
            catch (ExceptionFP ex)
            {
                // ExceptionFP messages go to the status bar; any other exception is shown in a
                // message box, and the window stays open in both cases.
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception gex)
            {
                MessageBox.Show(gex.getExceptionMessage());
            }
        }

        void fillForm(Entity.Tamanho o)
        {
            // A record with Codigo 0 or less leaves the fields untouched and the code editable, so
            // the typed code can be used for a new entry.
            if (o.Codigo > 0)
            {
                txtCodigo.Text = o.Codigo.ToString();
                txtNome.Text = o.Nome;
                txtCodigo.IsEnabled = false;
            }
        }

        void fillForm()
        {
            int codigo;
            // Empty or non-numeric text skips the lookup silently; the problem surfaces only when
            // saving.
            if (Int32.TryParse(txtCodigo.Text, out codigo))
            {
                Entity.Tamanho o = TamanhoBLL.get(codigo);
                fillForm(o);
            }
        }

        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            fillForm();
        }

        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 saves and closes, F3 saves and keeps the window open, F5 clears the form.
            if (e.Key == Key.F2)
                saveForm(true);

            if (e.Key == Key.F3)
                saveForm(false);
            if (e.Key == Key.F5)
                clearForm();
        }

        private void win_Closed(object sender, EventArgs e)
        {
            if (formPai != null) formPai.updateLinq();
        }

        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            // A new code is offered only while the field is editable, that is, not after a record
            // was loaded or saved.
            if (txtCodigo.IsEnabled)
            {
                txtCodigo.Text = TamanhoBLL.nextCodigo().ToString();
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
