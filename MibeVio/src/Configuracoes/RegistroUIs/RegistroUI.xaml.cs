/*
 * A WPF ribbon window for registering the system, which warns how many days are left before
 * blocking and pre-fills its form from the logged-in user's branch (Filial). On Registrar, the
 * form is validated, the branch is loaded by its code, overwritten with the form values and saved,
 * and then a registration record is inserted through KeysBLL. The preventClose flag links the
 * button handlers to the Closing event: the window refuses to close until registration succeeds or
 * "Mais tarde" is clicked.
 */
using DevExpress.Xpf.Ribbon;
using System;
using System.Windows;
using System.Windows.Controls;
using BLL;
using Entity;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Configuracoes.RegistroUIs
{
    /// <summary>
    /// Interaction logic for RegistroUI.xaml
    /// </summary>
    public partial class RegistroUI : DXRibbonWindow
    {
        /// <summary>
        /// Read by DXWindow_Closing. While true, every close attempt is cancelled, including the
        /// title-bar button, and only the two button handlers set it to false.
        /// </summary>
        private Boolean preventClose = true;
        public RegistroUI(int dias)
        {
            InitializeComponent();
            // Swaps the window's resources for the nested dictionary stored under this key, so it
            // must run after InitializeComponent has loaded the XAML resources.
            this.Resources = (ResourceDictionary) this.Resources["subWindowResources"];
            // For example, dias = 3 shows "Faltam 3 dia(s) para bloquear". A value of -1 also
            // hides the later button, and values below -1 leave the label untouched.
            if (dias > -1)
                lblMensagem.Text = "Faltam " + dias + " dia(s) para bloquear";
            else if (dias == -1)
            {
                lblMensagem.Text = "Prazo limite encerrado";
                // With this button hidden, registering is the only way to close the window.
                btnMaisTarde.Visibility = Visibility.Hidden;
            }
            fillForm(Login.get.Filial);
        }

        private void fillForm(Filial o)
        {
            // A code of zero or less leaves every field blank and the code field editable.
            if (o.Codigo > 0)
            {
                txtCodigo.Text = o.Codigo + "";
                txtFantasia.Text = o.Fantasia;
                txtRazao.Text = o.Razao;
                txtEndereco.Text = o.Endereco;
                txtNum.Text = o.Num;
                txtComp.Text = o.Comp;
                txtBairro.Text = o.Bairro;
                txtCidade.Text = o.Cidade;
                txtUF.Text = o.UF;
                txtCep.Text = o.CEP;
                txtCNPJ.Text = o.CNPJ;
                cbTipo_IE.selectIndexFromStringValue(o.Tipo_IE);
                txtIE.Text = o.Inscricao_Estadual;
                txtContato.Text = o.Contato;
                txtTelefone.Text = o.Telefone;
                // Once a branch is known, its code cannot be edited, because saving looks the
                // branch up by this code.
                txtCodigo.IsEnabled = false;
            }
        }

        /// <summary>
        /// Throws ExceptionFP for the first empty field in this order, and the caller shows that
        /// message. A value made only of spaces still passes.
        /// </summary>
        private void validForm()
        {
            if (String.IsNullOrEmpty(txtRazao.Text)) throw new ExceptionFP("Razão social é obrigatório");
            if (String.IsNullOrEmpty(txtFantasia.Text)) throw new ExceptionFP("Fantasia é obrigatório");
            // The CNPJ is tested after toNFeRemoveEspeciais strips it, so a value holding only
            // mask characters counts as empty.
            if (String.IsNullOrEmpty(txtCNPJ.Text.toNFeRemoveEspeciais())) throw new ExceptionFP("CNPJ é obrigatório");
            if (String.IsNullOrEmpty(txtEndereco.Text)) throw new ExceptionFP("Endereço é obrigatório");
            if (String.IsNullOrEmpty(txtNum.Text)) throw new ExceptionFP("Número de endereço é obrigatório");
            if (String.IsNullOrEmpty(txtBairro.Text)) throw new ExceptionFP("Bairro é obrigatório");
            if (String.IsNullOrEmpty(txtCidade.Text)) throw new ExceptionFP("Cidade é obrigatório");
            if (String.IsNullOrEmpty(txtUF.Text)) throw new ExceptionFP("UF é obrigatório");
            if (String.IsNullOrEmpty(txtCep.Text)) throw new ExceptionFP("CEP é obrigatório");
            if (String.IsNullOrEmpty(txtTelefone.Text)) throw new ExceptionFP("Telefone é obrigatório");
            if (String.IsNullOrEmpty(txtContato.Text)) throw new ExceptionFP("Contato é obrigatório");

            // The state registration (Inscrição Estadual) is required only when the selected
            // type's value is "C".
            if (((Util.CustomClasses.ItemCombobox)cbTipo_IE.SelectedItem ?? new Util.CustomClasses.ItemCombobox()).Value.ToString().Equals("C"))
            {
                if (String.IsNullOrEmpty(txtIE.Text)) throw new ExceptionFP("Inscrição Estadual é obrigatório");
            }
        }
        #region Events

        private void cbTipo_IE_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // Cleared on every change, so a number typed under "C" is not kept when "I" or "N" is
            // chosen.
            txtIE.Text = string.Empty;
            if (((Util.CustomClasses.ItemCombobox)cbTipo_IE.SelectedItem ?? new Util.CustomClasses.ItemCombobox()).Value.Equals("C"))
                lliIE.Visibility = Visibility.Visible;
            else if (((Util.CustomClasses.ItemCombobox)cbTipo_IE.SelectedItem ?? new Util.CustomClasses.ItemCombobox()).Value.Equals("I"))
                lliIE.Visibility = Visibility.Hidden;
            else if (((Util.CustomClasses.ItemCombobox)cbTipo_IE.SelectedItem ?? new Util.CustomClasses.ItemCombobox()).Value.Equals("N"))
                lliIE.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// preventClose is cleared only after validation, saving and insertRegistro all succeed. On
        /// any failure the window stays open: ExceptionFP messages go to both the status bar and a
        /// message box, and other exceptions go only to a message box.
        /// </summary>
        private void btnRegistrar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                validForm();
                // A non-numeric code makes Int32.Parse throw, which lands in the general catch.
                Filial o = FilialBLL.get(Int32.Parse(txtCodigo.Text));
                saveFilial(o);
                KeysBLL.insertRegistro(o);
                MessageBox.Show("Sistema liberado");
                preventClose = false;
                this.Close();
            }
            catch (ExceptionFP f)
            {
                bStatus.Content = f.getExceptionMessage();
                MessageBox.Show(f.getExceptionMessage());
            }
            catch (Exception x)
            {
                MessageBox.Show(x.getExceptionMessage());
            }
        }

        /// <summary>
        /// Copies every form field onto the loaded object before persisting it with
        /// saveTransaction, then locks the code field.
        /// </summary>
        private void saveFilial(Filial o)
        {
            o.Codigo = Int32.Parse(txtCodigo.Text);
            o.Fantasia = txtFantasia.Text;
            o.Razao = txtRazao.Text;
            o.Endereco = txtEndereco.Text;
            o.Num = txtNum.Text;
            o.Comp = txtComp.Text;
            o.Bairro = txtBairro.Text;
            o.Cidade = txtCidade.Text;
            o.UF = txtUF.Text;
            o.CEP = txtCep.Text;
            o.CNPJ = txtCNPJ.Text;
            o.Tipo_IE = ((Util.CustomClasses.ItemCombobox)cbTipo_IE.SelectedItem ?? new Util.CustomClasses.ItemCombobox()).Value.ToString();
            o.Inscricao_Estadual = txtIE.Text;
            o.Contato = txtContato.Text;
            o.Telefone = txtTelefone.Text;
            FilialBLL.saveTransaction(o, false);
            txtCodigo.IsEnabled = false;
        }

        /// <summary>
        /// Available only while the button is visible, meaning dias was not -1.
        /// </summary>
        private void btnMaisTarde_Click(object sender, RoutedEventArgs e)
        {
            preventClose = false;
            this.Close();
        }

        private void DXWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = preventClose;
        }
        #endregion
    }
}
