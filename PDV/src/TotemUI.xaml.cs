/*
 * Drives a price-check screen: a code typed or scanned into txtCodigoEan is looked up on Enter,
 * showing the product's name, its price from the default price table and its photo. Down opens the
 * product search window, F5 clears the screen and Escape closes the window. Each lookup restarts
 * an idle timer that clears the screen, while another timer refreshes the clock every second.
 * Without a product photo the image falls back to the partner logo, the Filial logo, then a
 * built-in logo.
 */
using BLL;
using BLL.Configs;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.LayoutControl;
using Entity;
using Entity.Configs;
using Entity.Parameter;
using Util.Extensions;

namespace PDV {
    /// <summary>
    /// Interaction logic for TotemUI.xaml
    /// </summary>
    public partial class TotemUI : ThemedWindow {

        private byte[] logoFilial;
        private Venda_RapidaUI vendaUI;
        public Principal principal;

        public Produto selectedProduto { get; private set; }

        private DispatcherTimer timerHora = new DispatcherTimer();
        private DispatcherTimer timerResetBusca = new DispatcherTimer();
        private Filial selectedFilial = new Filial();
        private int modoAberturaPdv = Venda_Rapida_PDV_ConfigBLL.getModo_AberturaPDV();
        /// <summary>
        /// Idle time in seconds before the screen is cleared; zero or less disables the clear.
        /// </summary>
        private int tempoOciosidade = Venda_Rapida_PDV_ConfigBLL.getTempoOciosidadeTotem();
        private Partner selectedPartner = new Partner();
        private Produto_Search_Config.WINDOWS_PROD_SEARCH windowsType = Produto_Search_Config.WINDOWS_PROD_SEARCH.PDV;
        private TabelaPreco selectedTabela = new TabelaPreco();
        private Uri logoVr = DevExpress.Utils.AssemblyHelper.GetResourceUri(typeof(ImageConverter).Assembly, "/Resources/img/pdv/logo_vr.png");
        private Venda_Rapida_PDV_Config config = Venda_Rapida_PDV_ConfigBLL.leXmlPDV_Config();
        private SuperBuscaProdutoParameter superBuscaProdutoParameter = new SuperBuscaProdutoParameter(false, false, false, false);
       
        public TotemUI(Principal principalWindow, Produto_Search_Config.WINDOWS_PROD_SEARCH tela = Produto_Search_Config.WINDOWS_PROD_SEARCH.PDV, Venda_RapidaUI winPai = null) {
            InitializeComponent();
            this.principal = principalWindow;
            this.vendaUI = winPai;
            this.windowsType = tela;

            selectedProduto = new Produto();

            selectedTabela = TabelaPrecoBLL.get(config.TabelaPadrao);
            
            // A Minimized setting opens the window Normal instead, so the screen never starts
            // hidden; any other value keeps the XAML state.
            if (modoAberturaPdv.Equals(WindowState.Maximized.toInt())) this.WindowState = WindowState.Maximized;
            else if (modoAberturaPdv.Equals(WindowState.Minimized.toInt())) this.WindowState = WindowState.Normal;

            // Splits the primary screen width 65/35 between the main and side panels and enlarges
            // the image by 64 percent, e.g. a height of 200 becomes 328.
            if (this.WindowState.Equals(WindowState.Maximized)) {
                MainPanel.MinWidth = SystemParameters.PrimaryScreenWidth * 0.65;
                SidePanel.MinWidth = SystemParameters.PrimaryScreenWidth * 0.35;
                SidePanelCol.MinWidth = SystemParameters.PrimaryScreenWidth * 0.35;
                ImgProduto.Width = SidePanelCol.MinWidth;
                ImgProduto.Height += ImgProduto.Height * 0.64;
                grpProdutoPreco.MaxWidth = SidePanelCol.MinWidth - 10;
                txtCodigoEan.FontSize = 32;
                txtProdutoNome.FontSize = 72;
            }

            // logoFilial must be set before setaFotoProduto below, which reads its length to
            // choose the fallback image.
            selectedFilial = FilialBLL.getWithLogo(config.FilialPadrao);
            logoFilial = selectedFilial.Logo;
            
            fillFilial();
            
            selectedPartner = PartnerBLL.get();
            fillPartner(lblPartnerTelefone, lblPartnerNome);
            fillDataHora();
            
            startTimerHora();

            // An empty code shows the default image and waits for input; otherwise the code is
            // looked up at once.
            if (txtCodigoEan.getStringValue().isEmpty()) {
                setaFotoProduto();
                focusAndSelectCodigo();
            } else buscarProduto();
        }

        private void startTimerHora() {
            timerHora.Tick += timerHoraTick;
            timerHora.Interval = new TimeSpan(0, 0, 1);
            timerHora.Start();
        }

        private void timerHoraTick(object sender, EventArgs e) { fillDataHora(); }

        /// <summary>
        /// Stopping first restarts the countdown from zero on every search. A zero or negative idle
        /// time leaves the timer stopped, so the screen is never cleared rallenorlly.
        /// </summary>
        private void startTimerResetBusca() {
            timerResetBusca.Stop();
            // Removing before adding keeps exactly one handler attached however many searches call
            // this.
            timerResetBusca.Tick -= timerResetBuscaTick;
            timerResetBusca.Tick += timerResetBuscaTick;
            if (tempoOciosidade.isGreaterThanZero()) {
                timerResetBusca.Interval = new TimeSpan(0, 0, tempoOciosidade);
                timerResetBusca.Start();
            }
        }

        private void timerResetBuscaTick(object sender, EventArgs e) {
            // Clears once, then stops the timer so it does not fire again until the next search
            // restarts it.
            clearForm();
            ((DispatcherTimer)sender).Stop();
        }

        private void clearForm() {
            // The name color is left as is; after an error it stays red until fillProduto sets it
            // back to black.
            txtCodigoEan.EditValue = string.Empty;
            txtProdutoNome.Text = string.Empty;
            grpProdutoPreco.Visibility = Visibility.Hidden;
            clearFotoProduto();
            focusAndSelectCodigo();
        }

        private void buscarProduto() {
            try {
                // Restarted before the lookup, so even a failed search is cleared after the idle
                // time.
                startTimerResetBusca();
                selectedProduto = ProdutoBLL.getAllCodigoForMovimento(txtCodigoEan.getStringValue());
                // Any failure in the lookup or in this check lands in the catch below, where the
                // message replaces the product name.
                ProdutoBLL.isValidProdutoTotem(txtCodigoEan.getStringValue(), selectedProduto);
                fillProduto();
            } catch (Exception e) {
                // clearForm runs first because it empties txtProdutoNome, which then receives the
                // error text in red.
                clearForm();
                txtProdutoNome.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Red);
                txtProdutoNome.Text = e.getExceptionMessage();
            }
        }

        private void callProcuraProduto() {
            try {
                // Only one leading asterisk is dropped when the text starts with two, e.g. "**123"
                // becomes "*123"; other text passes unchanged.
                string busca = txtCodigoEan.getStringValue().StartsWith("**") ? txtCodigoEan.getStringValue().Substring(1) : txtCodigoEan.getStringValue();

                Procura_ProdutosUI win = new Procura_ProdutosUI(busca, windowsType, superBuscaProdutoParameter) { Owner = principal };
                // Only a true result takes the selection; otherwise focus returns to the code box.
                var resultWindow = win.ShowDialog().Value;
                if (resultWindow) {
                    selectedProduto = win.selectedObject;
                    txtCodigoEan.EditValue = selectedProduto.getCodigo_PadraoFilial.ToString();
                    fillProduto();
                } else focusAndSelectCodigo();
            } catch (Exception e) {
                focusAndSelectCodigo();
                // Errors go through the sale window's message when one was passed in, else through
                // a standard message box.
                if (vendaUI != null) vendaUI.mensagemPdv(e.getExceptionMessage(), "", MessageBoxImage.Hand, true);
                else MessageBox.Show(e.getExceptionMessage(), "", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        //eventos controles
        private void txtCodigoEan_KeyUp(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Return)) buscarProduto();
            if (e.Key.Equals(Key.Down)) callProcuraProduto();
            if (e.Key.Equals(Key.F5)) {
                clearForm();
                timerResetBusca.Stop();
            }
        }

        private void txtCodigoEan_KeyDown(object sender, KeyEventArgs e) {
            // Escape is handled on KeyDown and marked handled so it does not travel further.
            if (e.Key.Equals(Key.Escape)) {
                this.Close();
                e.Handled = true;
            }
        }

        private void txtCodigoEan_GotMouseCapture(object sender, RoutedEventArgs e) {
            focusAndSelectCodigo();
        }

        private void focusAndSelectCodigo() {
            txtCodigoEan.Focus();
            // SelectAll is queued on the dispatcher so it runs after the focus change has been
            // processed.
            txtCodigoEan.Dispatcher.BeginInvoke((System.Action)(() => txtCodigoEan.SelectAll()));
        }

        private void ThemedWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            timerHora.Stop();
            timerResetBusca.Stop();
        }

        //objetos/metodos
        private void fillDataHora() {
            lblHora.Content = DateTime.Now.ToLongTimeString();
            lblData.Content = DateTime.Now.ToShortDateString();
        }

        private void fillProduto() {
            txtProdutoNome.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Black);
            txtProdutoNome.Text = selectedProduto.Nome;
            grpProdutoPreco.Visibility = Visibility.Visible;
            // Price comes from the default table held in selectedTabela, formatted with the
            // product's own mask.
            txtProdutoPreco.Content = selectedProduto.getPrecoTabela(selectedTabela).ToString(selectedProduto.getMaskValor);
            focusAndSelectCodigo();
            setaFotoProduto();
        }

        private void fillPartner(System.Windows.Controls.Label telefone, System.Windows.Controls.Label nome) {
            telefone.Visibility = Visibility.Visible;
            // With a partner id, its phone and name are shown; without one, a fixed placeholder
            // number is shown and the name label is hidden.
            if (selectedPartner.Ide.isNotEmpty()) {
                telefone.Content = selectedPartner.Fone1;
                nome.Visibility = Visibility.Visible;
                nome.Content = "Partner: " + selectedPartner.Nome;
            } else {
                telefone.Content = "00 5555-0100";
                nome.Visibility = Visibility.Hidden;
            }
        }

        private void fillFilial() {
            lblFilialFantasia.Content = selectedFilial.Fantasia;
            lblFilialTelefone.Content = selectedFilial.Telefone;
            // Street, number and district are joined with commas, as are city, UF and CEP on the
            // second line.
            lblFilialEnderecoRuaBairro.Content = selectedFilial.Endereco + ", " + selectedFilial.Num + ", " + selectedFilial.Bairro;
            lblFilialEnderecoCidadeUfCep.Content = selectedFilial.Cidade + ", " + selectedFilial.UF + ", " + selectedFilial.CEP;
        }

        private void setaFotoProduto() {
            // Takes the first main photo for the product's Foto__RelacionadoIde, or an empty array
            // when there is none.
            Byte[] foto = FotoBLL.listFotoPrincipal(selectedProduto.Foto__RelacionadoIde).FirstOrDefault()?.getFotoArray() ?? new byte[] { };
            // The partner logo wins when it has bytes and either PriorizarLogoPartner is on or the
            // Filial has no logo; e.g. with both logos present and priority off, the Filial logo
            // is shown.
            if (foto.isNotEmpty()) imgImagem.EditValue = foto;
            else if (principal.partner.Logo.Length.isGreaterThanZero() && (Login.get.PDV.PriorizarLogoPartner || logoFilial.Length.isZero())) imgImagem.EditValue = principal.partner.Logo;
            else if (logoFilial.Length.isGreaterThanZero()) imgImagem.EditValue = logoFilial;
            else imgImagem.Source = new BitmapImage(logoVr);
        }

        private void clearFotoProduto() {
            if (principal.partner.Logo.Length.isGreaterThanZero() && (Login.get.PDV.PriorizarLogoPartner || logoFilial.Length.isZero())) imgImagem.EditValue = principal.partner.Logo;
            else if (logoFilial.Length.isGreaterThanZero()) imgImagem.EditValue = logoFilial;
            else imgImagem.Source = new BitmapImage(logoVr);
        }

    }
}
