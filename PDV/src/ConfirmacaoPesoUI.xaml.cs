/*
 * Runs a modal check of a weighed product's weight. When the window first renders it reads the
 * scale and passes the reading, product, price table and label value to the shared validation. A
 * passing check closes the window with a true dialog result. A failed read or check shows the
 * error and reveals the retry and release buttons. Release (button or F8) succeeds only when the
 * owning quick-sale control's password authorization returns true, and Escape or Cancel closes
 * without a result.
 */
using BLL;
using BLL.Toledo;
using Entity;
using System;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;


namespace PDV {
    /// <summary>
    /// Interaction logic for ConfirmacaoPesoUI.xaml
    /// </summary>
    public partial class ConfirmacaoPesoUI : ThemedWindow {

        /// <summary>
        /// Holds the latest scale reading and is overwritten on every attempt, including retries.
        /// </summary>
        private decimal PesoCorfirmado;
        private BalancaBLL balancaBLL;
        private Produto selProduto;
        private TabelaPreco selTabelaPreco;
        private decimal valorEtiqueta;


        /// <summary>
        /// The owning control supplies the Owner window and handles the password authorization used
        /// to release the item.
        /// </summary>
        private Venda_RapidaUI vendaRapidaUI;

        public ConfirmacaoPesoUI(Venda_RapidaUI vendaRapidaUI, Produto produto, TabelaPreco tabelaPreco, decimal valorEtiqueta) {            
            InitializeWindow(vendaRapidaUI, produto, tabelaPreco, valorEtiqueta);
        }

        private void InitializeWindow(Venda_RapidaUI vendaRapidaUI, Produto produto, TabelaPreco tabelaPreco, decimal valorEtiqueta) {
            try {
                InitializeComponent();

                Owner = vendaRapidaUI.principal;
                this.vendaRapidaUI = vendaRapidaUI;

                // These stay hidden until a read or validation fails, so the first attempt offers
                // no bypass.
                btnRepetir.Visibility = btnLiberar.Visibility = Visibility.Collapsed;

                balancaBLL = new BalancaBLL(StopBits.None, Handshake.None, 1500, 1500, true, true);
                selProduto = produto;
                selTabelaPreco = tabelaPreco;
                this.valorEtiqueta = valorEtiqueta;
            } catch (Exception x) {
                lblMain.Content = x.getExceptionMessage();
            }
        }


        private void lerPeso() {
            try {
                PesoCorfirmado = balancaBLL.Read();
                // The label return type is read from the logged-in PDV configuration and cast to
                // the Saida_Config enum before validation.
                ProdutoBLL.validConfirmacaoPeso(selProduto, selTabelaPreco, (Entity.Configs.Saida_Config.ETIQUETA_RETORNO)Login.get.PDV.BalancaEtiquetaTipoRetorno, valorEtiqueta, PesoCorfirmado);
                DialogResult = true;
            } catch (Exception x) {
                // Only the exact text "Peso zerado." is replaced with a prompt to weigh the
                // product; every other message is shown unchanged.
                lblMain.Content = x.getExceptionMessage().Equals("Peso zerado.") ? "Efetue a pesagem do produto." : x.getExceptionMessage();
                btnRepetir.Visibility = btnLiberar.Visibility = Visibility.Visible;
                btnRepetir.Focus();
            }
        }

        private void liberarLancamento() {
            // The dialog result is set only when authorization succeeds; otherwise the window
            // stays open for another try.
            if (vendaRapidaUI.callLiberarPassword(Entity.Tela.LiberarConfirmacaoPeso, BLL.Tipo.ITEM, false, false, "")) DialogResult = true;
        }

        private void DXWindow_KeyUp(object sender, KeyEventArgs e) {

            if (e.Key.Equals(Key.Escape))
                Close();
            else if (e.Key.Equals(Key.F8))
                liberarLancamento();
        }

        /// <summary>
        /// The first read happens only after the content is rendered, so any error goes to a
        /// visible label.
        /// </summary>
        private void DXWindow_ContentRendered(object sender, EventArgs e) => lerPeso();
        private void BtnRepetir_Click(object sender, RoutedEventArgs e) => lerPeso();
        private void BtnLiberar_Click(object sender, RoutedEventArgs e) => liberarLancamento();
        private void BtnCancelar_Click(object sender, RoutedEventArgs e) => Close();

    }
}
