/*
 * Creates or edits one mail-list group (code and name) in a ribbon window. Every constructor runs
 * initializeWindow. It checks the user, the bridge-mode block and the permission, logs the access
 * and clears the form. The editing constructor fills the form only afterwards, so clearForm does
 * not wipe it. saveForm validates the form, loads the group by code, overwrites its fields and
 * saves it; save-and-close hides the window and leaves the saved group in selectedObject. On
 * close, the parent list view, if there is one, reruns its search.
 */
using Entity;
using System;
using System.Windows;
using System.Data.Linq;
using DevExpress.Xpf.Grid;
using Util.Exceptions;
using BLL;
using DevExpress.Xpf.Printing;
using System.Windows.Controls;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.WindowsUI;
using Util;

namespace MibeVio.CRM
{
    /// <summary>
    /// Interaction logic for Grupo_Mala_DiretaUI.xaml
    /// </summary>
    public partial class Grupo_Mala_DiretaUI : DevExpress.Xpf.Ribbon.DXRibbonWindow, IDisposable
    {
        /// <summary>
        /// Holds the group being edited and, after a save-and-close, the saved group for the caller
        /// to read.
        /// </summary>
        public Grupo_Mala_Direta selectedObject = new Grupo_Mala_Direta();
        private Boolean closeOnSave = false;
        /// <summary>
        /// Null when built with the boolean constructor, in which case closing refreshes nothing.
        /// </summary>
        private Grupo_Mala_Direta_View formPai;

        public void Dispose()
        {
        }

        public Grupo_Mala_DiretaUI(Grupo_Mala_Direta_View pai)
        {
            formPai = pai;
            initializeWindow();
        }

        public Grupo_Mala_DiretaUI(Grupo_Mala_Direta o, Grupo_Mala_Direta_View pai)
        {
            // Initialization comes first because it ends with clearForm, which would erase the
            // filled fields.
            initializeWindow();
            selectedObject = o;
            fillForm(selectedObject);
            formPai = pai;
        }

        public Grupo_Mala_DiretaUI(Boolean close)
        {
            closeOnSave = close;
            initializeWindow();
        }

        private void initializeWindow()
        {
            InitializeComponent();

            App.valCurrentUserActive(Entity.Keys.TIPO_SERIAL.CRM);
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Tela.Grupo_Mala_Direta, Tipo.AUDIT);
            LogBLL.save(Tipo.AUDIT, Tela.Grupo_Mala_Direta.logAcessou(), Tela.Grupo_Mala_Direta);
            this.clearForm();
        }

        private void clearForm()
        {
            txtCodigo.Text = string.Empty;
            // Re-enables the code box, which loading or saving a group locks, so a new code can be
            // typed.
            txtCodigo.IsEnabled = true;
            txtNome.Text = string.Empty;
            bStatus.Content = string.Empty;
            txtCodigo.Focus();

        }

        private Boolean validForm()
        {
            if (String.IsNullOrEmpty(txtCodigo.Text))
            {
                bStatus.Content = "Código é obrigatório.";
                txtCodigo.Focus();
                return false;
            }
            else if (int.Parse(txtCodigo.Text) < 1 || int.Parse(txtCodigo.Text) > 9998)
            {
                bStatus.Content = "Código deve ser maior que 1 e menor que 9998.";
                txtCodigo.Focus();
                return false;
            }
            if (String.IsNullOrEmpty(txtNome.Text))
            {
                bStatus.Content = "Nome é obrigatório.";
                txtNome.Focus();
                return false;
            }
            return true;
        }

        private void saveForm(Boolean close)
        {
            try
            {
                if (validForm())
                {
                    // The fields of whatever get returns for the typed code are overwritten and
                    // that object is saved.
                    Grupo_Mala_Direta o = Grupo_Mala_DiretaBLL.get(int.Parse(txtCodigo.Text));

                    // The 1 to 9998 range checked by validForm fits in a short.
                    o.Codigo = short.Parse(txtCodigo.Text);
                    o.Nome = txtNome.Text;
                    o.Data_Alteracao = DateTime.Now;
                    Grupo_Mala_DiretaBLL.save(o);
                    // Locks the code so repeated save-and-continue clicks keep writing the same
                    // code until the form is cleared.
                    txtCodigo.IsEnabled = false;
                    bStatus.Content = "Gravado.";
                    if (close)
                    {
                        selectedObject = o;
                        // Hides rather than closes, leaving the window and selectedObject
                        // available to whoever opened it.
                        this.Hide();
                    }
                }
            }
            catch (ExceptionFP ex)
            {
                // ExceptionFP messages go to the status bar; any other exception is shown in a
                // message box.
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage()); //mensagem exibida em janela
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

        private void fillForm(Grupo_Mala_Direta o)
        {
            // Only a group with a positive Codigo fills and locks the form; otherwise the fields
            // stay as the user left them.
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
            // Non-numeric text is ignored; a number loads that group and hands it to fillForm(o).
            if (int.TryParse(txtCodigo.Text, out codigo))
                fillForm(Grupo_Mala_DiretaBLL.get(codigo));
        }
        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            fillForm();
        }
        private void MetroWindow_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.F2) //Salvar e Fechar
                saveForm(true);
            else if (e.Key == System.Windows.Input.Key.F3)//Salvar e Continuar
                saveForm(false);
            else if (e.Key == System.Windows.Input.Key.F5)//limpar campos para novo cadastro
                clearForm();
        }
        private void win_Closed(object sender, EventArgs e)
        {
            // Lets the list view rerun its search so new or changed groups show up.
            if (formPai != null)
                formPai.callBuscar();
        }

        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            // Offers the next code only while the code box is editable, so not for a loaded or
            // already saved group.
            if (txtCodigo.IsEnabled)
            {
                txtCodigo.Text = Grupo_Mala_DiretaBLL.nextCodigo().ToString();
                txtNome.Focus();
            }
        }
    }
}
