/*
 * A filter dialog for cheque payables that starts from the caller's client, bank, issue-date range
 * and sequence and lets the user change the client, bank and dates. The client and bank can be
 * picked in a search dialog, opened with the Down arrow or a button, or typed as a code that is
 * looked up when the box loses focus. Each change is kept in the public sel fields and shown again
 * through the fill methods. F2 or Confirm reads both date editors and closes, F5 or the clear item
 * resets everything, and Escape closes.
 */
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using Entity;
using Entity.Configs;
using MibeVio.CRM;
using MibeVio.Financeiro.RecebiveisUIs.BancoUIs;
using System;
using System.Windows;
using System.Windows.Input;
using Util.Collections;
using Util.Extensions;

namespace MibeVio.Financeiro.ContaPagarUIs
{
    public partial class ContaPagarChequeViewSuperBusca : ThemedWindow
    {
        /// <summary>
        /// Set only by the constructor and by clearForm; no control in this window shows or edits
        /// it.
        /// </summary>
        public int selSequencia;

        /// <summary>
        /// Starts as an empty instance so fillCliente can read Codigo and Nome before any client is
        /// loaded; clearForm resets it the same way.
        /// </summary>
        public Cli_For selCliente = new Cli_For();

        public DateRange selEmissao = new DateRange();

        public Banco selBanco = new Banco();

        public ContaPagarChequeViewSuperBusca(Guid ideCliente, DateRange emissao, int sequencia, int codigoBanco)
        {
            InitializeComponent();

            // The client is looked up by Guid here, but a code typed into the box is looked up as
            // a long in txtCliente_LostFocus.
            selCliente = Cli_ForBLL.get(ideCliente);
            selBanco = BancoBLL.get(codigoBanco);
            selEmissao = emissao;
            selSequencia = sequencia;

            txtCliente.focusAndSelectAll();

            // Must run after all sel fields are assigned, because it copies them into the
            // controls.
            fillForm();
        }

        private void searchCliente_Click(object sender, RoutedEventArgs e) => callClienteSearch(txtCliente.DisplayText);

        private void txtCliente_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // The Down arrow opens the search with the typed text as its starting filter.
            if (e.Key.Equals(Key.Down)) callClienteSearch(txtCliente.getStringValue());
        }

        private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            // The typed code replaces the selected client with whatever the lookup returns, and
            // fillCliente then rewrites the box from that result.
            selCliente = Cli_ForBLL.get(txtCliente.getLongValue());
            fillCliente();
        }

        private void callClienteSearch(string startFiltro)
        {
            using (var search = new Cliente_SearchUI(startFiltro, Cli_For.TIPO.CLIENTE,
                Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.CONTA_PAGAR_CHEQUE))
            {
                search.Owner = this;
                search.ShowDialog();
                // The selection is read however the dialog was closed, so its result always
                // replaces the previous client.
                selCliente = search.selectedObject;
                fillCliente();
            }
        }

        private void fillCliente()
        {
            txtCliente.EditValue = selCliente.Codigo.emptyIfZero();
            lblClienteNome.Label = selCliente.Nome;
        }

        private void callSearchBanco(string startFiltro)
        {
            using (var search = new BancoUI_Search(startFiltro))
            {
                search.Owner = this;
                search.ShowDialog();
                selBanco = search.selectedObject;
                fillBanco();
            }
        }

        private void fillBanco()
        {
            txtBanco.EditValue = selBanco.Codigo.emptyIfZero();
            lblBancoNome.Label = selBanco.Nome;
        }

        private void txtBanco_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down)) callSearchBanco(txtBanco.getStringValue());
        }

        private void txtBanco_LostFocus(object sender, RoutedEventArgs e)
        {
            selBanco = BancoBLL.get(txtBanco.getIntValue());
            fillBanco();
        }

        private void searchBanco_Click(object sender, RoutedEventArgs e) => callSearchBanco(txtBanco.getStringValue());

        /// <summary>
        /// Dates are stored on lost focus, but confirmarForm reads both editors again before
        /// closing.
        /// </summary>
        private void txtEmissaoIN_LostFocus(object sender, RoutedEventArgs e) => selEmissao.StartDate = txtEmissaoIN.getDateTimeValue();

        private void txtEmissaoFN_LostFocus(object sender, RoutedEventArgs e) => selEmissao.EndDate = txtEmissaoFN.getDateTimeValue();

        private void ThemedWindow_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // F2 confirms, F5 clears, and Escape closes without reading the date editors again.
            if (e.Key.Equals(Key.F2))
                confirmarForm();
            else if (e.Key.Equals(Key.F5))
                clearForm();
            else if (e.Key.Equals(Key.Escape))
                Close();
        }

        private void clearForm()
        {
            selCliente = new Cli_For();
            selBanco = new Banco();
            selEmissao = new DateRange();
            selSequencia = 0;
            fillForm();
        }

        private void fillForm()
        {
            fillCliente();
            fillBanco();
            txtEmissaoIN.EditValue = selEmissao.StartDate.toDateTimeOrNull();
            txtEmissaoFN.EditValue = selEmissao.EndDate.toDateTimeOrNull();
        }

        private void biLimparFiltro_ItemClick(object sender, ItemClickEventArgs e) => clearForm();

        private void biConfirmar_ItemClick(object sender, ItemClickEventArgs e) => confirmarForm();

        private void confirmarForm()
        {
            // A date typed into an editor that has not lost focus yet has not been stored, so both
            // editors are read here before closing.
            selEmissao.StartDate = txtEmissaoIN.getDateTimeValue();
            selEmissao.EndDate = txtEmissaoFN.getDateTimeValue();
            Close();
        }
    }
}
