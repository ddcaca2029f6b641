/*
 * Dialog that collects the filters for a sales search: an operation, a salesperson and a client.
 * Each is chosen by typing a code, which is resolved through the BLL lookups when the box loses
 * focus, or through a search popup opened with Down arrow or a button. The chosen entities live in
 * public fields that the caller reads after the dialog closes. The fill methods copy each field's
 * code and name back into its textbox and label. ExceptionFP messages go to the status bar and
 * other exceptions to a message box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.LayoutControl;
using Entity;
using DevExpress.Xpf.Core;
using BLL;
using Util.Extensions;
using MibeVio.CRM;
using MibeVio.Configuracoes.FuncionarioUIs;
using MibeVio.Configuracoes.OperacaoUIs;
using Entity.Configs;
using System.Windows.Controls.Primitives;
using Util.Exceptions;

namespace MibeVio.Comercial
{
    /// <summary>
    /// Lógica interna para Busca_VendaUI_SuperBusca.xaml
    /// </summary>
    public partial class Busca_VendaUI_SuperBusca : DevExpress.Xpf.Core.DXWindow, IDisposable
    {
        /// <summary>
        /// Public so the caller can read the final choices after ShowDialog returns; the
        /// constructor replaces these initial values with its arguments.
        /// </summary>
        public Entity.Operacao selOperacao = new Entity.Operacao();
        public Entity.Funcionario selVendedor = new Entity.Funcionario();
        public Entity.Cli_For selCliente = new Entity.Cli_For();
        /// <summary>
        /// Passed on to the client search popup; the operation and salesperson searches do not use
        /// it.
        /// </summary>
        public Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH winType = Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.VENDA;

        public Busca_VendaUI_SuperBusca(Entity.Operacao operacao, Entity.Funcionario vendedor, Entity.Cli_For cliente, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH winType)
        {
            InitializeComponent();
            this.selOperacao = operacao;
            this.selVendedor = vendedor;
            this.selCliente = cliente;
            this.winType = winType;

            // Runs after InitializeComponent and the field assignments, so the named controls
            // exist and fillForm shows the values the caller passed in.
            this.txtOperacao.Focus();
            fillForm();
        }

        /// <summary>
        /// Releases nothing; it only satisfies IDisposable.
        /// </summary>
        public void Dispose()
        {

        }

        /// <summary>
        /// Redraws all three selections from the fields; the constructor and clearForm both rely on
        /// it to bring the controls back in line with the state.
        /// </summary>
        private void fillForm()
        {
            fillCliente();
            fillOperacao();
            fillFuncionario();
        }


        #region Cliente
        private void fillCliente()
        {
            this.txtCliente.Text = this.selCliente.Codigo.ToString();
            this.lblCliente__Nome.Label = this.selCliente.Nome;
            if (this.selCliente.Codigo.Equals(0L)) this.txtCliente.Text = string.Empty;
        }

        private void callSearchCliente(string start_filtro)
        {
            // The typed text becomes the popup's starting filter, limited to clients and tagged
            // with winType.
            using (CRM.Cliente_SearchUI uiSearch = new CRM.Cliente_SearchUI(start_filtro, Cli_For.TIPO.CLIENTES, this.winType))
            {
                var dialog = uiSearch.ShowDialog();
                // The selection is taken from the popup whatever ShowDialog returned, so the
                // popup's selectedObject always replaces the current client.
                this.selCliente = uiSearch.selectedObject;
                this.fillCliente();
            }
        }

        private void txtCliente_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchCliente(this.txtCliente.Text);
        }

        private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            // A code of zero resets to a new empty client without querying the BLL.
            var ident = this.txtCliente.getLongValue();
            if (!ident.Equals(0L))
                this.selCliente = Cli_ForBLL.get(ident);
            else
                this.selCliente = new Entity.Cli_For();
            // Refilling normalises the box, so the textbox shows the loaded client's own code.
            this.fillCliente();
        }

        private void newCliente_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the client editor; whatever it returns as selectedObject becomes the
                // selected client.
                using (CRM.ClienteUI uiEdicao = new CRM.ClienteUI(true))
                {
                    var dialog = uiEdicao.ShowDialog();
                    this.selCliente = uiEdicao.selectedObject;
                    this.fillCliente();
                }
            }
            catch (ExceptionFP exFp)
            {
                this.bStatus.Content = exFp.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void searchCliente_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchCliente(this.txtCliente.Text);
        }
        #endregion Cliente

        #region Operacao
        /// <summary>
        /// The typed code is first checked against the logged-in user and only then loaded as an
        /// outgoing (SAIDA) operation. If either call throws, the catch blocks clear the selection,
        /// so a rejected code such as 15 leaves an empty box rather than a stale operation.
        /// </summary>
        private void txtOperacao_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                var ident = this.txtOperacao.Text.toInt();
                if (!ident.Equals(0))
                {
                    BLL.FuncionarioBLL.validOperacao(Entity.Login.get.User, ident);
                    this.selOperacao = BLL.OperacaoBLL.get(ident, Entity.Operacao.ENTRADA_SAIDA.SAIDA);
                }
                else
                    this.selOperacao = new Entity.Operacao();
                this.fillOperacao();
            }
            catch (ExceptionFP exFp)
            {
                this.selOperacao = new Entity.Operacao();
                this.fillOperacao();
                this.bStatus.Content = exFp.getExceptionMessage();
            }
            catch (Exception ex)
            {
                this.selOperacao = new Entity.Operacao();
                this.fillOperacao();
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Operation codes are compared with an int zero, unlike client codes; a zero code leaves
        /// the textbox empty.
        /// </summary>
        private void fillOperacao()
        {
            this.txtOperacao.Text = this.selOperacao.Codigo.ToString();
            this.lblOperacao__Nome.Label = this.selOperacao.Nome;
            if (this.selOperacao.Codigo.Equals(0)) this.txtOperacao.Text = string.Empty;
        }

        private void txtOperacao_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchOperacao(this.txtOperacao.Text);
        }

        private void callSearchOperacao(string start_filtro)
        {
            // The popup is limited to outgoing operations through the SAIDA description string,
            // with the typed text as its starting filter.
            using (Configuracoes.OperacaoUIs.OperacaoSearchUI uiSearch = new Configuracoes.OperacaoUIs.OperacaoSearchUI(start_filtro, Entity.Operacao.ENTRADA_SAIDA.SAIDA.toStringDescription(), "", false))
            {
                var dialog = uiSearch.ShowDialog();
                this.selOperacao = uiSearch.selectedObject;
                this.fillOperacao();
            }
        }

        private void searchOperacao_Click(object sender, RoutedEventArgs e)
        {
            callSearchOperacao(this.txtOperacao.Text);
        }
        #endregion Operacao

        #region Funcionario
        /// <summary>
        /// Shared by the lost-focus handler. On ExceptionFP the previous selVendedor is kept and
        /// redrawn, so the box goes back to the last valid salesperson. On any other exception only
        /// a message box is shown and the textbox keeps what was typed.
        /// </summary>
        private void verificaFuncionario()
        {
            try
            {
                var ident = this.txtVendedor.Text.toInt();
                if (!ident.Equals(0))
                    this.selVendedor = BLL.FuncionarioBLL.get(ident);
                else
                    this.selVendedor = new Entity.Funcionario(); ;
                this.fillFuncionario();
            }
            catch (ExceptionFP exFp)
            {
                this.fillFuncionario();
                this.bStatus.Content = exFp.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void fillFuncionario()
        {
            this.txtVendedor.Text = this.selVendedor.Codigo.ToString();
            this.lblVendedor__Nome.Label = this.selVendedor.Nome;
            if (this.selVendedor.Codigo.Equals(0)) this.txtVendedor.Text = string.Empty;
        }

        /// <summary>
        /// Exceptions from the popup leave this method; searchVendedor_Click and
        /// txtVendedor_PreviewKeyDown catch them and report them.
        /// </summary>
        private void callSearchFuncionario(string start_filtro)
        {
            try
            {
                using (Configuracoes.FuncionarioUIs.FuncionarioUI_Search queryPopup = new Configuracoes.FuncionarioUIs.FuncionarioUI_Search(start_filtro, true, Configuracoes.FuncionarioUIs.FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR.MIBEVIO, false, false, false, false))
                {
                    var dialog = queryPopup.ShowDialog();
                    // As with the other popups, the popup's selectedObject replaces the current
                    // salesperson whatever ShowDialog returned.
                    this.selVendedor = queryPopup.selectedObject;
                    fillFuncionario();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void txtVendedor_LostFocus(object sender, RoutedEventArgs e)
        {
            this.verificaFuncionario();
        }

        private void searchVendedor_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.callSearchFuncionario(this.txtVendedor.Text);
            }
            catch (ExceptionFP exFp)
            {
                this.bStatus.Content = exFp.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtVendedor_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Down))
                    this.callSearchFuncionario(this.txtVendedor.Text);
            }
            catch (ExceptionFP exFp)
            {
                this.bStatus.Content = exFp.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        #endregion Funcionario

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            this.confirmForm();
        }

        /// <summary>
        /// Nothing further to collect here, because every handler already writes its choice
        /// straight into the public fields.
        /// </summary>
        private void confirmForm()
        {
            this.callClose();
        }

        /// <summary>
        /// Also reached from Escape, so that key leaves through the same path as confirming.
        /// </summary>
        private void callClose()
        {
            // Setting DialogResult true makes the caller's ShowDialog return true.
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Replaces each selection with a new empty entity, then fillForm blanks the three codes
        /// because each is zero.
        /// </summary>
        private void clearForm()
        {
            this.selVendedor = new Entity.Funcionario();
            this.selCliente = new Entity.Cli_For();
            this.selOperacao = new Entity.Operacao();
            fillForm();
        }

        /// <summary>
        /// Window-level shortcuts: F3 confirms, Escape closes, F5 clears. Marking the key as
        /// handled stops it from going on to other handlers after the action runs.
        /// </summary>
        private void DXWindow_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(System.Windows.Input.Key.F3))
                {
                    e.Handled = true;
                    this.confirmForm();
                }
                else if (e.Key.Equals(System.Windows.Input.Key.Escape))
                {
                    e.Handled = true;
                    this.callClose();
                }
                else if (e.Key.Equals(System.Windows.Input.Key.F5))
                {
                    e.Handled = true;
                    this.clearForm();
                }
            }
            catch (ExceptionFP exFp)
            {
                this.bStatus.Content = exFp.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Same reset as the F5 shortcut.
        /// </summary>
        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            this.clearForm();
        }
    }
}
