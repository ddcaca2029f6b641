/*
 * Collects filter values for searching stock entries: supplier, operation, employee, an id, two
 * note-number ranges and a situation. The constructor clears the form, loads the three entities
 * from the given codes through the BLL classes, and copies the plain values into the editors. The
 * supplier, operation and employee sections each keep their current entity in a public field and
 * have a fill method that copies it into the controls. In each section, leaving the box reloads
 * the entity from the typed code, and the Down key or the search button opens a modal search whose
 * selectedObject replaces it. Confirm and cancel both only call Close.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using Entity;
using DevExpress.Xpf.Core;
using MibeVio.CRM;
using Util;
using static Entity.Configs.Cli_For_Search_Config;
using ConstantManager;
using Util.Extensions;

namespace MibeVio.Estoque.EntradaUIs
{
    public partial class EntradaUI_SuperBusca : ThemedWindow, IDisposable
    {
        public EntradaUI_SuperBusca(Guid ideCliente, Guid ideFuncionario, Guid ide, Int32 operacaoCodigo, Int32 notaInicial, Int32 notaFinal, int notaFornecedorIni, int notaFornecedorFin, Movimento.SITUACAO_MOVIMENTO situacao)
        {
            App.valCurrentUserActive();

            InitializeComponent();

            // TODOS (-1), the search's default, comes first: clearForm picks index 0.
            cbSituacao.Items.AddRange(Util.Enum<Movimento.SITUACAO_MOVIMENTO>.toItemCombobox.OrderBy(i => int.Parse(i.Value)).ToArray());

            #region Inicialização Construtor

            // Resets every selection and editor before the argument values are written, so any
            // argument not applied below keeps its empty default.
            clearForm();

            selCliente = BLL.Cli_ForBLL.get(ideCliente);
            selFuncionario = BLL.FuncionarioBLL.get(ideFuncionario);
            selOperacao = BLL.OperacaoBLL.get(operacaoCodigo);

            // Guid.Empty is shown as a blank box rather than a string of zeros.
            txtIde.EditValue = ide.Equals(Guid.Empty) ? string.Empty : ide.ToString();
            txtNotaInicial.EditValue = notaInicial;
            txtNotaFinal.EditValue = notaFinal;
            txtNotaFornecedorInicial.EditValue = notaFornecedorIni;
            txtNotaFornecedorFinal.EditValue = notaFornecedorFin;
            // Replaces the index 0 chosen by clearForm with the item whose value equals the enum's
            // integer.
            cbSituacao.selectIndexFromIntValue(situacao.toInt());

            // The BLL lookups above only set the fields, so the entities reach their textboxes and
            // labels only here.
            fillForm();

            #endregion

            // A class handler fires for every TextEdit in the application, not only those in this
            // window. BeginInvoke queues SelectAll to run after the focus event finishes, so the
            // editor's own focus handling cannot undo the selection.
            EventManager.RegisterClassHandler(
               typeof(TextEdit), GotFocusEvent,
               new RoutedEventHandler(
                 (s, e) =>
                 {
                     //-- Not possible to update UserEditTextBox TextBox without Dispatcher
                     var TextBox = (TextEdit)s;
                     TextBox.Dispatcher.BeginInvoke(new SimpleDelegate(TextBox.SelectAll));
                 }
               )
            );
        }

        private delegate void SimpleDelegate();

        public void Dispose()
        {

        }

        #region Propriedades

        /// <summary>
        /// A new, empty entity whose Codigo is 0 stands for "nothing selected"; the fill methods
        /// show such an entity as a blank code box.
        /// </summary>
        public Cli_For selCliente = new Cli_For();
        public Operacao selOperacao = new Operacao();
        public Funcionario selFuncionario = new Funcionario();

        #endregion

        #region Metodos

        /// <summary>
        /// Each selection is replaced before its fill method runs, so the controls always show the
        /// new empty state.
        /// </summary>
        void clearForm()
        {
            selCliente = new Cli_For();
            fillCliente();
            selOperacao = new Operacao();
            fillOperacao();
            selFuncionario = new Funcionario();
            fillFuncionario();

            // The chained assignment puts an empty string into all five editors.
            txtIde.EditValue = txtNotaInicial.EditValue = txtNotaFinal.EditValue = txtNotaFornecedorInicial.EditValue = txtNotaFornecedorFinal.EditValue = string.Empty;
            cbSituacao.SelectedIndex = 0;
        }

        void fillForm()
        {
            fillCliente();
            fillOperacao();
            fillFuncionario();
        }

        #endregion

        #region Botões

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            clearForm();
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion

        #region Pessoas

        void fillCliente()
        {
            // The code is written first and then blanked when it is 0, so an empty supplier shows
            // an empty box instead of "0". The name label is set in both cases.
            txtCliente.Text = selCliente.Codigo.ToString();
            lblCliente__Nome.Label = selCliente.Nome;
            if (selCliente.Codigo == 0)
                txtCliente.Text = string.Empty;
        }

        void callSearchCliente(string start_filtro)
        {
            // The typed text is the starting filter, and the search is limited to the FORNECEDOR
            // type in ENTRADA mode.
            using (Cliente_SearchUI Search = new Cliente_SearchUI(start_filtro, Cli_For.TIPO.FORNECEDOR, WINDOWS_CLI_FOR_SEARCH.ENTRADA))
            {
                Search.ShowDialog();
                // The window's selectedObject is taken whatever the dialog result, and it replaces
                // the current supplier.
                selCliente = Search.selectedObject;
                fillCliente();
            }
        }

        private void txtCliente_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
            {
                callSearchCliente(txtCliente.Text);
            }
        }

        private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            // "12" parses and loads the supplier by code 12. "abc" or an empty box gives an empty
            // Cli_For, which fillCliente then shows as a blank box. The parsed value itself is not
            // used; getLongValue reads the code again.
            if (!string.IsNullOrEmpty(txtCliente.Text))
                if (long.TryParse(txtCliente.Text, out long i))
                    selCliente = BLL.Cli_ForBLL.get(txtCliente.getLongValue());
                else
                    selCliente = new Cli_For();
            else
                selCliente = new Cli_For();

            fillCliente();
        }

        private void newCliente_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the client form with true as its argument, then takes its selectedObject
                // as the supplier. Any exception is shown in the status bar instead of being
                // thrown.
                using (ClienteUI Window = new ClienteUI(true))
                {
                    bool? result = Window.ShowDialog();
                    selCliente = Window.selectedObject;
                    fillCliente();
                }
            }
            catch(Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void searchCliente_Click(object sender, RoutedEventArgs e)
        {
            callSearchCliente(txtCliente.Text);
        }

        #endregion

        #region Operações

        void fillOperacao()
        {
            txtOperacao.Text = selOperacao.Codigo.ToString();
            lblOperacao__Nome.Label = selOperacao.Nome;
            if (selOperacao.Codigo == 0)
                txtOperacao.Text = string.Empty;
        }

        void callSearchOperacao(string start_filtro)
        {
            try
            {
                // The typed text is passed as the starting filter, and any exception ends up in
                // the status bar.
                using (Configuracoes.OperacaoUIs.OperacaoSearchUI Window = new Configuracoes.OperacaoUIs.OperacaoSearchUI(start_filtro, "E", "", false))
                {
                    bool? result = Window.ShowDialog();
                    selOperacao = Window.selectedObject;
                    fillOperacao();
                }
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }

        private void searchOperacao_Click(object sender, RoutedEventArgs e)
        {
            callSearchOperacao(txtOperacao.Text);
        }

        private void txtOperacao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                callSearchOperacao(txtOperacao.Text);
            }
        }

        private void txtOperacao_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // "5" loads operation 5, while "x" or an empty box fails the check and resets to
                // an empty Operacao.
                if (!string.IsNullOrEmpty(txtOperacao.Text) && int.TryParse(txtOperacao.Text, out int i))
                    selOperacao = BLL.OperacaoBLL.get(int.Parse(txtOperacao.Text));
                else
                    selOperacao = new Operacao();

                fillOperacao();
            }
            catch(Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #endregion

        #region Funcionários

        void verificaFuncionario()
        {
            try
            {
                // A nonzero value loads that employee, and 0 clears the selection. On an exception
                // the catch block redraws the previous selection, so the box and label keep
                // matching the field.
                if (txtFuncionario.getIntValue().isNotZero())
                    selFuncionario = BLL.FuncionarioBLL.get(txtFuncionario.getIntValue());
                else
                    selFuncionario = new Funcionario();

                fillFuncionario();
            }
            catch (Exception e)
            {
                fillFuncionario();
                bStatus.Content = e.getExceptionMessage();
            }
        }

        void fillFuncionario()
        {
            // EditValue takes the integer code and is then replaced by an empty string when the
            // code is zero.
            txtFuncionario.EditValue = selFuncionario.Codigo;
            lblFuncionario__Nome.Label = selFuncionario.Nome;
            if (selFuncionario.Codigo.isZero())
                txtFuncionario.EditValue = string.Empty;
        }

        void callSearchFuncionario(string start_filtro)
        {
            using (Configuracoes.FuncionarioUIs.FuncionarioUI_Search FSearchUI = new Configuracoes.FuncionarioUIs.FuncionarioUI_Search(start_filtro, true, Configuracoes.FuncionarioUIs.FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR.MIBEVIO))
            {
                bool? result = FSearchUI.ShowDialog();
                // As with the other searches, the selectedObject is applied without looking at the
                // dialog result.
                selFuncionario = FSearchUI.selectedObject;
                fillFuncionario();
            }
        }

        private void txtFuncionario_LostFocus(object sender, RoutedEventArgs e)
        {
            verificaFuncionario();
        }

        private void searchFuncionario_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // DisplayText passes the text as shown in the editor as the starting filter.
                callSearchFuncionario(txtFuncionario.DisplayText);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtFuncionario_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // The Down key opens the same search as the button, and search errors are reported
                // in the status bar.
                if (e.Key.Equals(Key.Down))
                    callSearchFuncionario(txtFuncionario.DisplayText);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #endregion
    }
}
