/*
 * Edits one bank record (code and name) in a window. The form is cleared on open, filled from an
 * existing bank or looked up when the code box loses focus, then validated and saved through
 * BancoBLL. Each constructor runs the same start-up checks and access logging before the form is
 * used. The saved record is kept in selectedObject. When a parent list was given, its updateLinq
 * is called on close so the list shows the change.
 */
using BLL;
using Entity;
using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using Util.Exceptions;

namespace MibeVio.Financeiro.RecebiveisUIs.BancoUIs
{
    /// <summary>
    /// Interaction logic for BancoUI.xaml
    /// </summary>
    public partial class BancoUI : DXWindow, IDisposable
    {
        /// <summary>
        /// Holds the bank last loaded into or saved from the form; it starts as a new Banco.
        /// </summary>
        public Banco selectedObject;

        /// <summary>
        /// Parent list that is refreshed on close; it stays null with the parameterless
        /// constructor.
        /// </summary>
        private Banco_View formPai;

        public void Dispose() { }

        public BancoUI(Banco_View pai)
        {
            selectedObject = new Banco();
            formPai = pai;

            initializeWindow();
        }

        public BancoUI(Banco o, Banco_View pai)
        {
            // initializeWindow ends in clearForm, so it has to run before fillForm or the loaded
            // values would be wiped.
            initializeWindow();

            selectedObject = o;
            fillForm(selectedObject);

            formPai = pai;
        }

        public BancoUI()
        {
            selectedObject = new Banco();

            initializeWindow();
        }

        private void initializeWindow()
        {
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();

            // The access permission check and the access log happen on each open, before the form
            // is cleared.
            CommonBLL.valPermissao(Tela.Banco, Tipo.Access);
            LogBLL.save(Tipo.Access, Tela.Banco.logAcessou(), Tela.Banco);
            CommonBLL.verifBlockedByModoBridge();

            clearForm();
        }

        private void clearForm()
        {
            txtCodigo.Text = string.Empty;
            txtCodigo.IsEnabled = true;
            txtNome.Text = string.Empty;

            StatusBarPageInfo.Content = string.Empty;

            txtCodigo.Focus();
        }

        private bool validForm()
        {
            if (string.IsNullOrEmpty(txtCodigo.Text))
            {
                StatusBarPageInfo.Content = "Código é obrigatório.";
                txtCodigo.Focus();
                return false;
            }
            else if (int.Parse(txtCodigo.Text) < 1 || int.Parse(txtCodigo.Text) > 9998)
            {
                StatusBarPageInfo.Content = "Código deve ser maior que 1 e menor que 9998.";
                txtCodigo.Focus();
                return false;
            }
            else if (string.IsNullOrEmpty(txtNome.Text))
            {
                StatusBarPageInfo.Content = "Nome é obrigatório.";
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
                    // Starts from whatever BancoBLL.get returns for the typed code and overwrites
                    // its code, name and change time, so saving an existing code updates that
                    // record.
                    Banco banco = BancoBLL.get(int.Parse(txtCodigo.Text));

                    banco.Codigo = int.Parse(txtCodigo.Text);
                    banco.Nome = txtNome.Text;
                    banco.Data_Alteracao = DateTime.Now;

                    // The save permission check and the save log both come before BancoBLL.save.
                    CommonBLL.valPermissao(Tela.Banco, Tipo.Save);
                    LogBLL.save(Tipo.Save, Tela.Banco.logGravou(banco.Codigo.ToString()), Tela.Banco);

                    BancoBLL.save(banco);

                    selectedObject = banco;

                    // Locking the code after the first save keeps later saves in this window on
                    // the same record.
                    txtCodigo.IsEnabled = false;
                    StatusBarPageInfo.Content = "Gravado.";

                    if (close)
                        base.Close();
                }
            }
            catch (ExceptionFP exfp)
            {
                StatusBarPageInfo.Content = exfp.getExceptionMessage();
            }
            catch (Exception ex)
            {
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

        private void fillForm(Banco o)
        {
            // A bank with code 0 or less leaves the form unchanged and the code box editable. For
            // example, a found code 12 fills "12" and its name and locks the code box.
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
            // Blank or non-numeric text does no lookup.
            if (int.TryParse(txtCodigo.Text, out codigo))
            {
                Banco banco = BancoBLL.get(codigo);
                fillForm(banco);
            }
        }

        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            fillForm();
        }

        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 saves and closes, F3 saves and keeps the window open, and F5 clears the form.
            if (e.Key == Key.F2)
                saveForm(true);
            else if (e.Key == Key.F3)
                saveForm(false);
            else if (e.Key == Key.F5)
                clearForm();
        }

        private void win_Closed(object sender, EventArgs e)
        {
            // Refreshing the parent list makes a new or changed bank show there.
            if (formPai != null)
                formPai.updateLinq();
        }

        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            // A new code is proposed only while the code box is editable, so a loaded record's
            // code is never replaced.
            if (txtCodigo.IsEnabled)
            {
                txtCodigo.Text = BancoBLL.nextCodigo().ToString();
                txtNome.Focus();
            }
        }
    }
}
