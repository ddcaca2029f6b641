/*
 * Lets the user pick earlier outgoing movements and attach them as referenced documents to the
 * movement passed to the constructor. The window starts from that movement's client, the logged-in
 * branch and an empty operation, and shows the last 30 days. Each filter (operation, client,
 * branch) has its own selected object, which a search dialog, a lost-focus lookup or a fill method
 * keeps in sync with its text box and label. callSearch reads those selections and the date and
 * sequence boxes, then loads matching movements into the grid. Importing sends the Ide values of
 * the selected rows and the target movement to MibeVio's business layer and closes the window.
 */
using Entity;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using static Entity.Keys;
using Util;
using Util.Extensions;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.LayoutControl;
using Entity.Configs;
using static Entity.Configs.Cli_For_Search_Config;

namespace MibeVio.Comercial.SaidaUIs {
    public partial class SaidaUIImportarDocReferenciado {
        /// <summary>
        /// Target movement that the chosen rows are imported into as references.
        /// </summary>
        Movimento selMovimento { get; set; }
        Cli_For selCliente { get; set; }
        Filial selFilial { get; set; }
        Operacao selOperacao { get; set; }
        /// <summary>
        /// Last search result bound to the grid; callSearch replaces it on each run.
        /// </summary>
        List<Movimento> movs = new List<Movimento>();
        DateTime dataIN { get; set; }
        DateTime dataFN { get; set; }
        Int32 sequencia { get; set; }

        /// <summary>
        /// The client filter starts from the movement's own client. The operation filter starts
        /// empty, so the first search is not narrowed by operation unless one is picked.
        /// </summary>
        public SaidaUIImportarDocReferenciado(Movimento movimento) {
            selMovimento = movimento;
            selCliente = movimento.Cli_For;
            selOperacao = new Operacao();
            initializeWindow();
        }

        private void initializeWindow() {

            InitializeComponent();

            // These checks run before any data is filled in, so an exception from them stops the
            // window from being set up. The access is logged only after both checks pass.
            App.valCurrentUserActive(TIPO_SERIAL.Saida);
            BLL.CommonBLL.valPermissao(Tela.MovimentoDocumentoReferenciado, BLL.Tipo.Saida);
            BLL.LogBLL.save(BLL.Tipo.Acessou, Tela.MovimentoDocumentoReferenciado.logAcessou(), Tela.MovimentoDocumentoReferenciado);

            selFilial = Login.get.Filial;
            fillOperacao();
            fillCliente();
            // Passing true shows the branch already taken from the login without looking it up
            // again by code.
            fillFilial(true);

            // The default range covers the 30 days before today; for example, opened on the 31st
            // of a month, it starts on the 1st.
            txtSearch_DataIN.EditValue = DateTime.Now.Date.AddDays(-30);
            txtSearch_DataFN.EditValue = DateTime.Now.Date;
        }

        void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e) {
            // Hides the window instead of closing it.
            if (e.Key.Equals(Key.Escape)) Hide();
        }

        public void callSearch() {
            try {
                String tipo = Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription();
                Movimento.TIPO_BUSCA_MOVIMENTO tipo_busca = Movimento.TIPO_BUSCA_MOVIMENTO.Finais;

                dataIN = txtSearch_DataIN.getDateTimeValue();
                dataFN = txtSearch_DataFN.getDateTimeValue();
                sequencia = txtSearch_Seq.getIntValue();

                // Filters by branch, client and operation code, plus the date range and the
                // sequence number typed by the user. Errors here leave the previous grid contents
                // unchanged and show the message in the status bar.
                movs = BLL.MovimentoBLL.listMovimentosComProdutos(dataIN, dataFN, tipo, tipo_busca, selFilial.Codigo, selCliente.Ide, selOperacao.Codigo, true, sequencia, true);
                grid.ItemsSource = movs;
                grid.RefreshData();
                // Clears the selection so that a later import only uses rows the user picks from
                // the new result.
                tableView1.DataControl.UnselectAll();

            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e) {
            callSearch();
        }

        private void btnImportar_Click(object sender, RoutedEventArgs e) {

            try {
                // Collects the Ide column of every selected row; the window closes only if the
                // import does not throw.
                List<Guid> idemMovs = grid.listGuidFromSelectedRows("Ide");
                BLL.MovimentoBLL.importReferenciaNota(idemMovs, selMovimento);
                Close();

            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #region Operacao

        private void fillOperacao() {
            // A zero code is shown as an empty box instead of "0".
            txtOperacao.EditValue = selOperacao.Codigo.isNotZero() ? selOperacao.Codigo.ToString() : String.Empty;
            lblOperacao__Nome.Label = selOperacao.Nome;
        }

        private void callSearchOperacao(String start_filtro) {
            // The search is limited to outgoing (Saida) operations and starts filtered by the text
            // already typed.
            using (Configuracoes.OperacaoUIs.OperacaoSearchUI search = new Configuracoes.OperacaoUIs.OperacaoSearchUI(start_filtro, Operacao.ENTRADA_SAIDA.Saida.toStringDescription(), "", false)) {
                search.ShowDialog();
                // The dialog's selectedObject is taken whatever the dialog result is.
                selOperacao = search.selectedObject;
                fillOperacao();
            }
        }

        private void searchOperacao_Click(object sender, RoutedEventArgs e) {
            callSearchOperacao(txtOperacao.DisplayText);
        }

        private void txtOperacao_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Down)) {
                callSearchOperacao(txtOperacao.DisplayText);
            }
        }

        private void txtOperacao_LostFocus(object sender, RoutedEventArgs e) {
            try {
                // Checks that the logged-in user may use the typed operation before loading it. If
                // either step throws, the filter is reset to a new Operacao.
                BLL.FuncionarioBLL.validOperacao(Login.get.User, txtOperacao.getIntValue());
                selOperacao = BLL.OperacaoBLL.get(txtOperacao.getIntValue(), Operacao.ENTRADA_SAIDA.Saida);
                fillOperacao();

            } catch (Exception ex) {
                selOperacao = new Operacao();
                fillOperacao();
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #endregion

        #region Cliente
        private void fillCliente() {
            txtCliente.EditValue = selCliente.Codigo.isNotZero() ? selCliente.Codigo.ToString() : String.Empty;
            lblCliente__Nome.Label = selCliente.Nome;
        }

        private void callSearchCliente(String start_filtro) {
            try {
                using (CRM.Cliente_SearchUI search = new CRM.Cliente_SearchUI(start_filtro, Cli_For.TIPO.Cliente, WINDOWS_CLI_FOR_SEARCH.Normal)) {
                    Boolean? retorno = search.ShowDialog();
                    selCliente = search.selectedObject;
                    fillCliente();
                }
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtCliente_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Down)) {
                callSearchCliente(txtCliente.DisplayText);
            }
        }

        private void txtCliente_LostFocus(object sender, RoutedEventArgs e) {
            try {
                // If the lookup fails, the previously selected client is kept and only the error
                // is shown.
                selCliente = BLL.Cli_ForBLL.get(txtCliente.getLongValue());
                fillCliente();
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void searchCliente_Click(object sender, RoutedEventArgs e) {
            callSearchCliente(txtCliente.DisplayText);
        }

        #endregion

        #region Filial

        private void callFilialSearch(String start_filtro) {

            try {
                using (Configuracoes.FilialUI_Search search = new Configuracoes.FilialUI_Search(start_filtro)) {
                    search.ShowDialog();
                    selFilial = search.filialSelected;
                    fillFilial(true);
                }
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtFilial_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Down)) {
                callFilialSearch(txtFilial_Codigo.DisplayText);
            }
        }

        private void txtFilial_LostFocus(object sender, RoutedEventArgs e) {
            fillFilial(false);
        }

        private void searchFilial_Click(object sender, RoutedEventArgs e) {
            callFilialSearch(txtFilial_Codigo.DisplayText);
        }

        /// <summary>
        /// With search true, only selFilial is displayed, because it was already set by the login
        /// or the search dialog. With false, it is first reloaded from the typed code, so typing 3
        /// and leaving the box loads branch 3.
        /// </summary>
        private void fillFilial(Boolean search) {
            try {
                if (!search) selFilial = BLL.FilialBLL.get(txtFilial_Codigo.getIntValue());

                txtFilial_Codigo.EditValue = selFilial.Codigo.isNotZero() ? selFilial.Codigo.ToString() : String.Empty;
                lblFilial__Nome.Label = selFilial.Nome;

            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #endregion
    }
}
