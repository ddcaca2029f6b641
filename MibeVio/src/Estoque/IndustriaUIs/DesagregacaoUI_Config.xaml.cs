/*
 * Loads, edits and saves the stored defaults for the disaggregation screen: a disaggregation
 * operation, a final-product operation, a loss operation, a client and a supplier. Each of the
 * five values is held as a selected entity in a private field. A text box's LostFocus, a
 * Down-arrow KeyUp or a search button replaces that entity, and a matching fill method writes its
 * code and name back to the form. On open the window checks permission, logs the access and
 * preloads whatever the stored config holds. Confirming with the button or F2 checks edit
 * permission, rebuilds the whole config from the five selections, saves it and closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MibeVio.Configuracoes.OperacaoUIs;
using Entity;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Editors;
using BLL;
using Entity.Configs;
using BLL.Configs;
using MibeVio.CRM;
using Util.Extensions;

namespace MibeVio.Estoque.IndustriaUIs
{
    /// <summary>
    /// Interação lógica para DesagregacaoUI_Config.xaml
    /// </summary>
    public partial class DesagregacaoUI_Config : ThemedWindow
    {
        public const string SAIDA = "S";
        /// <summary>
        /// The selections start as empty objects, so the fill methods and confirmForm can read
        /// Codigo, Nome and Ide before the user has picked anything.
        /// </summary>
        private Operacao selOperacaoDesagregacao = new Operacao();
        private Operacao selOperacaoProdutoFinal = new Operacao();
        private Operacao selOperacaoPerda = new Operacao();
        /// <summary>
        /// For client and supplier, confirmForm stores Ide while the fill methods display Codigo.
        /// </summary>
        private Cli_For selCliente = new Cli_For ();
        private Cli_For selFornecedor = new Cli_For();

        public DesagregacaoUI_Config() => initializeWindow();
        private void initializeWindow()
        {
            // InitializeComponent has to run before fillForm, because the fill methods write into
            // the XAML controls. The permission check also runs before the access is logged and
            // before any config is read.
            InitializeComponent();
            CommonBLL.valPermissao(Tela.Desagregacao_Config);
            LogBLL.save(Tipo.Consulta, Tela.Desagregacao_Config.logAcessou(), Tela.Desagregacao_Config);
           fillForm();
        }

        void fillForm()
        {
            // Each stored value is loaded only when it is non-zero or non-empty. Otherwise the
            // empty default selection stays and its box is left untouched. For example,
            // OperacaoPadraoPerdas = 0 skips the lookup and txtOperacaoPerdas stays blank. Stored
            // operation codes are fetched without the entry/exit filter that the LostFocus
            // handlers apply.
            DesagregacaoConfig c = DesagregacaoConfigBLL.get();

            if (c.OperacaoPadraoDesagregacao.isNotZero ())
            {
                selOperacaoDesagregacao = BLL.OperacaoBLL.get(c.OperacaoPadraoDesagregacao);
                fillOperacaoDesagregacao();
            }

            if(c.OperacaoPadraoProdutoFinal.isNotZero())
            {
                selOperacaoProdutoFinal = BLL.OperacaoBLL.get(c.OperacaoPadraoProdutoFinal);
                fillOperacaoProdutoFinal();
            }

            if (c.OperacaoPadraoPerdas.isNotZero())
            {
                selOperacaoPerda = BLL.OperacaoBLL.get(c.OperacaoPadraoPerdas);
                fillOperacaoPerdas();
            }

            // Client and supplier are tested with isNotEmpty, unlike the operation codes, which
            // are tested with isNotZero.
            if(c.Cliente.isNotEmpty ())
            {
                selCliente = BLL.Cli_ForBLL.get(c.Cliente);
                fillCliente();
            }
            if (c.Fornecedor.isNotEmpty())
            {
                selFornecedor = BLL.Cli_ForBLL.get(c.Fornecedor);
                fillFornecedor();
            }
            
        }

        void confirmForm()
        {
            // The edit-permission check comes before the config object is built or saved.
            CommonBLL.valPermissao(Tela.Desagregacao_Config, Tipo.Edição);

            // A fresh config is built, and every field is written from the current selections. A
            // field the user cleared has its selection reset to a new object by LostFocus, so it
            // is saved with that object's default Codigo or Ide rather than keeping the old stored
            // value.
            DesagregacaoConfig c = new DesagregacaoConfig();

            c.OperacaoPadraoDesagregacao = selOperacaoDesagregacao.Codigo;
            c.OperacaoPadraoProdutoFinal = selOperacaoProdutoFinal.Codigo;
            c.OperacaoPadraoPerdas = selOperacaoPerda.Codigo;
            c.Cliente = selCliente.Ide;
            c.Fornecedor = selFornecedor.Ide;

            DesagregacaoConfigBLL.save(c);
            LogBLL.save(Tipo.Edição, "Gravou configurações da tela de desagregação", Tela.Desagregacao_Config);

            // The saved values are read only in fillForm and the other screens, so the message
            // asks the user to reopen, and this window closes right after saving.
            MessageBox.Show("Para que as configurações sejam aplicadas feche e abra a tela novamente");
            Close();
        }

        #region Operaçao de Desagregação
        private void SearchOperacaoDesagregacao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The search button seeds the dialog with DisplayText, while the KeyUp handler
                // passes Text.
                callSearchOperacaoDesagregacao(txtOperacaoDesagregacao.DisplayText);
            }
            catch (Exception error)
            {
                bStatus.Content = error.getExceptionMessage();
            }
        }
        private void TxtOperacaoDesagregacao_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Only the Down arrow opens the search. Every other key is ignored here.
                if (e.Key.Equals(Key.Down)) callSearchOperacaoDesagregacao(txtOperacaoDesagregacao.Text);
            }
            catch (Exception error)
            {
                bStatus.Content = error.getExceptionMessage();
            }
        }
        private void fillOperacaoDesagregacao()
        {
            // A zero code empties the box instead of showing "0". The name label is set in every
            // case, so it is blank for an empty selection.
            txtOperacaoDesagregacao.EditValue = (selOperacaoDesagregacao.Codigo.isNotZero()) ? selOperacaoDesagregacao.Codigo.ToString() : string.Empty;
            lblOperacaoDesagregacao__Nome.Label = selOperacaoDesagregacao.Nome;
        }
        void callSearchOperacaoDesagregacao(string start_filtro)
        {
            // Disaggregation operations are searched among exit (SAIDA) operations. The selection
            // changes only when ShowDialog returns true, so cancelling keeps the previous one.
            using (OperacaoSearchUI searchOperacao = new OperacaoSearchUI(start_filtro, Operacao.ENTRADA_SAIDA.SAIDA.toStringDescription(), string.Empty, false))
            {
                if ((bool)searchOperacao.ShowDialog())
                {
                    selOperacaoDesagregacao = searchOperacao.selectedObject;
                    fillOperacaoDesagregacao();
                }
            }
        }
        private void TxtOperacaoDesagregacao_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            { 
                // Empty or non-numeric text resets the selection to an empty Operacao, and the
                // fill then clears the box. For example, "12" calls OperacaoBLL.get(12, SAIDA),
                // while "abc" gives new Operacao(). The lookup is restricted to exit operations,
                // matching the search dialog.
                selOperacaoDesagregacao = (txtOperacaoDesagregacao.DisplayText.isNotEmpty() && int.TryParse(txtOperacaoDesagregacao.DisplayText, out int code))
                ? OperacaoBLL.get(code, Operacao.ENTRADA_SAIDA.SAIDA)
                : selOperacaoDesagregacao = new Operacao();
                fillOperacaoDesagregacao();
            }
            catch (Exception error)
            {
                bStatus.Content = error.getExceptionMessage();
            }
        }

        #endregion

        #region Operação de Produto final
        private void SearchOperacaoProdutoFinal_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callSearchOperacaoProdutoFinal(txtOperacaoProdutoFinal.DisplayText);
            }
            catch (Exception error)
            {
                bStatus.Content = error.getExceptionMessage();
            }
        }
        private void TxtOperacaoProdutoFinal_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Down)) callSearchOperacaoProdutoFinal(txtOperacaoProdutoFinal.Text);
            }
            catch (Exception error)
            {
                bStatus.Content = error.getExceptionMessage();
            }
        }
        private void fillOperacaoProdutoFinal()
        {
            txtOperacaoProdutoFinal.EditValue = (selOperacaoProdutoFinal.Codigo.isNotZero()) ? selOperacaoProdutoFinal.Codigo.ToString() : string.Empty;
            lblOperacaoProdutoFinal__Nome.Label = selOperacaoProdutoFinal.Nome;
        }
        void callSearchOperacaoProdutoFinal(string start_filtro)
        {
            // The final-product operation is searched among entry (ENTRADA) operations. This
            // differs from the disaggregation and loss fields, which use exit operations.
            using (OperacaoSearchUI searchOperacao = new OperacaoSearchUI(start_filtro, Operacao.ENTRADA_SAIDA.ENTRADA.toStringDescription(), string.Empty, false))
            {
                if ((bool)searchOperacao.ShowDialog())
                {
                    selOperacaoProdutoFinal = searchOperacao.selectedObject;
                    fillOperacaoProdutoFinal();
                }
            }
        }
        private void TxtOperacaoProdutoFinal_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // The same parse-or-reset rule as for disaggregation applies, but the lookup is
                // restricted to entry operations.
                selOperacaoProdutoFinal = (txtOperacaoProdutoFinal.DisplayText.isNotEmpty () && int.TryParse(txtOperacaoProdutoFinal.DisplayText, out int code))
                ? OperacaoBLL.get(code, Operacao.ENTRADA_SAIDA.ENTRADA)
                : selOperacaoProdutoFinal = new Operacao();
                fillOperacaoProdutoFinal();
            }
            catch (Exception error)
            {
                bStatus.Content = error.getExceptionMessage();
            }
        }
        #endregion

        #region Operaçao de Perdas
        private void SearchOperacaoPerdas_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callSearchOperacaoPerda(txtOperacaoPerdas.DisplayText);
            }
            catch (Exception error)
            {
                bStatus.Content = error.getExceptionMessage();
            }
        }
        private void TxtOperacaoPerdas_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Down)) callSearchOperacaoPerda(txtOperacaoPerdas.Text);
            }
            catch (Exception error)
            {
                bStatus.Content = error.getExceptionMessage();
            }
        }
        void fillOperacaoPerdas()
        {
            
            txtOperacaoPerdas.EditValue = (selOperacaoPerda.Codigo.isNotZero()) ? selOperacaoPerda.Codigo.ToString() : string.Empty;
            lblOperacaoPerdas__Nome.Label = selOperacaoPerda.Nome;
        }
        void callSearchOperacaoPerda(string start_filtro)
        {
            // Loss operations use the exit filter, like the disaggregation operation.
            using (OperacaoSearchUI searchOperacao = new OperacaoSearchUI(start_filtro, Operacao.ENTRADA_SAIDA.SAIDA.toStringDescription(), string.Empty,false))
            {

                if ((bool)searchOperacao.ShowDialog())
                {
                    selOperacaoPerda = searchOperacao.selectedObject;
                    fillOperacaoPerdas();
                }
            }
        }
        private void TxtOperacaoPerdas_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Numeric text loads an exit operation by code. Anything else resets the selection
                // to an empty Operacao.
                selOperacaoPerda = (txtOperacaoPerdas.DisplayText.isNotEmpty() && int.TryParse(txtOperacaoPerdas.DisplayText, out int code))
                ? OperacaoBLL.get(code, Operacao.ENTRADA_SAIDA.SAIDA)
                : selOperacaoPerda = new Operacao();
                fillOperacaoPerdas();

            }
            catch (Exception error)
            {
                bStatus.Content = error.getExceptionMessage();
            }
        }
        #endregion

        #region Cliente
        private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Client codes are parsed as long, while operation codes are parsed as int. The
                // lookup by code has no client/supplier type filter.
                selCliente = (txtCliente.DisplayText.isNotEmpty() && long.TryParse(txtCliente.DisplayText, out long code))
                ? BLL.Cli_ForBLL.get(code)
                : selCliente = new Cli_For();
                fillCliente();
            }
            catch (Exception error)
            {
                bStatus.Content = error.getExceptionMessage();
            }
        }

        void fillCliente()
        {

            // Client and supplier boxes are written through Text, whereas the operation boxes use
            // EditValue.
            txtCliente.Text = selCliente.Codigo.isNotZero() ? selCliente.Codigo.ToString() : string.Empty;
            lblCliente__Nome.Label = selCliente.Nome;
        }
        
        private void TxtCliente_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Down)) callSearchCliente(txtCliente.DisplayText);
            }
            catch (Exception error)
            {
                bStatus.Content = error.getExceptionMessage();
            }
        }

        void callSearchCliente(string start_filtro)
        {
            // Unlike the operation searches, the selection is taken from the dialog's
            // selectedObject whatever ShowDialog returns. The search is limited to CLIENTE
            // records.
            using (Cliente_SearchUI contact = new Cliente_SearchUI(start_filtro, Cli_For.TIPO.CLIENTE, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.CLI_FOR_UI))
            {
                contact.ShowDialog();
                selCliente = contact.selectedObject;
                fillCliente();
            }
        }
        private void searchCliente_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callSearchCliente(txtCliente.DisplayText);
            }
            catch (Exception error)
            {
                bStatus.Content = error.getExceptionMessage();
            }
        }

        private void newCliente_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // The client form opens as a dialog, and its selectedObject becomes the client
                // selection once the form closes.
                using (ClienteUI contactUI = new ClienteUI(true))
                {
                    contactUI.ShowDialog();
                    selCliente = contactUI.selectedObject;
                    fillCliente();

                }

            }
            catch (Exception error)
            {
                bStatus.Content = error.getExceptionMessage();
            }
        }
        #endregion

        #region Fornecedor
        private void txtFornecedor_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // This is the same parse-or-reset rule as for the client: a long code loads a
                // Cli_For, and empty or non-numeric text gives an empty one.
                selFornecedor = (txtFornecedor.DisplayText.isNotEmpty() && long.TryParse(txtFornecedor.DisplayText, out long code))
                ? BLL.Cli_ForBLL.get(code)
                : selFornecedor = new Cli_For();
                fillFornecedor();
            }
            catch (Exception error)
            {
                bStatus.Content = error.getExceptionMessage();
            }
        }

        void fillFornecedor()
        {

            txtFornecedor.Text = selFornecedor.Codigo.isNotZero() ? selFornecedor.Codigo.ToString() : string.Empty;
            lblFornecedor__Nome.Label = selFornecedor.Nome;
        }

        private void TxtFornecedor_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Down)) callSearchFornecedor(txtFornecedor.DisplayText);
            }
            catch (Exception error)
            {
                bStatus.Content = error.getExceptionMessage();
            }
        }

        void callSearchFornecedor(string start_filtro)
        {
            // The supplier search is limited to FORNECEDOR records. As with the client search,
            // selectedObject is assigned without checking the dialog result.
            using (Cliente_SearchUI contact = new Cliente_SearchUI(start_filtro, Cli_For.TIPO.FORNECEDOR, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.CLI_FOR_UI))
            {
                contact.ShowDialog();
                selFornecedor = contact.selectedObject;
                fillFornecedor();
            }
        }
        private void searchFornecedor_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callSearchFornecedor(txtFornecedor.DisplayText);
            }
            catch (Exception error)
            {
                bStatus.Content = error.getExceptionMessage();
            }
        }

        private void newFornecedor_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // The supplier "new" button opens the same ClienteUI(true) form as the client
                // button, and its result replaces the supplier selection.
                using (ClienteUI contactUI = new ClienteUI(true))
                {
                    contactUI.ShowDialog();
                    selFornecedor = contactUI.selectedObject;
                    fillFornecedor();

                }

            }
            catch (Exception error)
            {
                bStatus.Content = error.getExceptionMessage();
            }
        }
        #endregion
        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Failures from the permission check or the save go to the status bar, and the
                // window stays open because Close is never reached.
                confirmForm();
            }
            catch (Exception error)
            {

                bStatus.Content = error.getExceptionMessage();
            }
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e) => Close();
        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // F2 is a shortcut for Confirmar. Escape closes the window without saving, like
                // Cancelar.
                if (e.Key.Equals(Key.F2)) confirmForm();
                else if (e.Key.Equals(Key.Escape)) Close();
            }
            catch (Exception error)
            {

                bStatus.Content = error.getExceptionMessage();
            }
        }
    }
}
