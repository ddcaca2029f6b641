/*
 * Builds the PDV main window plus a few helper types for its ribbon, bar items and images.
 * Principal shows one view at a time in a grid (closed till, open till or a sale), and the views
 * call back into it for every action. These actions are opening sales, the sale search, settings,
 * closing and locking the till, the fuel screen and the delivery monitor. The window keeps the
 * defaults read from this machine's PDV settings (client, operation, price table, till) and
 * reloads them after login and after settings change. It also runs the status bar, which shows the
 * sale's state and a contingency countdown driven by a one-minute timer. Most actions report
 * ExceptionFP in the status bar and other exceptions in a message box.
 */
using BLL;
using BLL.Configs;
using DAL;
using Entity;
using static Entity.Keys;
using Util.Exceptions;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Util;
using DevExpress.Xpf.WindowsUI;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Printing;
using System.Windows.Media.Imaging;
using Color = System.Windows.Media.Color;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Bars;
using System.Windows.Media.TextFormatting;
using Util.Extensions;
using System.Collections.Concurrent;
using System.Linq;

namespace PDV {
    /// <summary>
    /// Holds a button's caption, shortcut text and image path, each starting as an empty string
    /// rather than null.
    /// </summary>
    public class ButtonsPDV {
        public string Descricao { get; set; }
        public string Shortcut { get; set; }
        public string getUriImagemTipo { get; set; }

        public ButtonsPDV() {
            this.Descricao = string.Empty;
            this.Shortcut = string.Empty;
            this.getUriImagemTipo = string.Empty;
        }
    }

    public class MyBarStaticItem : BarStaticItem {
        /// <summary>
        /// Makes the links created for this item use MyBarStaticItemLink instead of the base link
        /// type.
        /// </summary>
        protected override Type GetLinkType() {
            return typeof(MyBarStaticItemLink);
        }

        public string TextBlockText { get; set; }
    }

    public class MyBarStaticItemLink : BarStaticItemLink
    {
    }

    public class MyBarStaticItemLinkControl : BarStaticItemLinkControl {


        public MyBarStaticItemLinkControl() : base() { }
        public MyBarStaticItemLinkControl(BarStaticItemLink link) : base(link) { }

        /// <summary>
        /// Removes the default margin around the content before the glyph is updated. With no
        /// layout panel yet, there is nothing to adjust.
        /// </summary>
        protected override void UpdateLayoutPanelShowGlyph() {
            if (LayoutPanel == null)
                return;

            LayoutPanel.CommonContentMargin = new Thickness(0, 0, 0, 0);

            UpdateLayoutPanelActualGlyph();
        }
    }

    public class ImageConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or empty value gives no image.
            if (value == null || value.ToString().isEmpty())
                return null;

            // The value is a resource path inside this assembly, which is turned into a resource
            // URI and loaded as a bitmap.
            Uri uri = DevExpress.Utils.AssemblyHelper.GetResourceUri(typeof(ImageConverter).Assembly, value.ToString());
            return new System.Windows.Media.Imaging.BitmapImage(uri);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings can use this converter.
            throw new NotSupportedException();
        }
    }

    public class MyRibbonPagesItemsPanel : RibbonPagesItemsPanel
    {
        protected override Size ArrangeOverride(Size finalSize) {
            // Every page is arranged at the same origin, one over another. Only the selected page
            // is visible and takes mouse input; the rest stay laid out but transparent. Each child
            // must be a RibbonPageGroupsControl, or the null from the as-cast throws.
            foreach (UIElement item in Children) {
                var control = item as RibbonPageGroupsControl;
                if (control.Page.IsSelected)
                {
                    item.Opacity = 1;
                    item.IsHitTestVisible = true;

                }
                else {
                    item.Opacity = 0;
                    item.IsHitTestVisible = false;
                }
                // Width is the panel's width, or wider when the page wants more; height is always
                // the panel's.
                item.Arrange(new Rect(0, 0, Math.Max(item.DesiredSize.Width, finalSize.Width), finalSize.Height));
            }
            return finalSize;
        }
    }

    /// <summary>
    /// Main window of the PDV. It shows one view at a time (closed till, open till or the sale)
    /// and holds the status bar and the defaults that the views read.
    /// </summary>
    public partial class Principal : DXWindow, IDisposable {
        /// <summary>
        /// Latest instance of each view; showView keeps only one view in the grid at a time.
        /// </summary>
        public CaixaFechado caixaFechadoView;
        public CaixaAberto caixaAbertoView;
        public Venda_RapidaUI vendaRapidaView;
        /// <summary>
        /// Empty until the constructor loads it; configHeaderViews treats a null partner, or one
        /// with an empty Ide, as no partner.
        /// </summary>
        public Partner partner = new Partner();
        /// <summary>
        /// Defaults from this machine's PDV settings. setConfig reloads all four, and they seed new
        /// sales such as the fuel sale.
        /// </summary>
        public Cli_For selClientePadrao = new Cli_For();
        public Operacao selOperacaoPadrao = new Operacao();
        public TabelaPreco selTabelaPadrao = new TabelaPreco();
        public Caixa selCaixaPadrao = new Caixa();
        /// <summary>
        /// 1900-01-01 means contingency mode is off; otherwise this holds the moment the mode was
        /// turned on.
        /// </summary>
        public DateTime HoraModoContingencia = new DateTime(1900, 1, 1);
        /// <summary>
        /// Static, and replaced by a new timer each time contingency is turned on.
        /// </summary>
        private static System.Windows.Threading.DispatcherTimer aTimer;

        public Principal() {
            try {
                InitializeComponent();
                // Opens maximized only when the configured opening mode equals MAXIMIZADO. A
                // failure here or while loading the partner is shown in the status bar, and the
                // constructor does not throw.
                WindowState = Venda_Rapida_PDV_ConfigBLL.getModo_AberturaPDV().Equals((int)Entity.Configs.Venda_Rapida_PDV_Config.MODO_ABERTURA.MAXIMIZADO) ? WindowState.Maximized : WindowState.Normal;
                partner = PartnerBLL.get();
            }
            catch (Exception ex) {
                setResult(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// The window shows the closed-till view first.
        /// </summary>
        private void DXWindow_Loaded(object sender, RoutedEventArgs e) => callCaixaFechado();

        /// <summary>
        /// CaixaFechado's XAML wires no KeyDown, so its keys are handed on from the window.
        /// </summary>
        private void DXWindow_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            if (caixaFechadoView != null && caixaFechadoView.IsVisible)
                caixaFechadoView.UserControl_KeyDown(sender, e);
        }

        private void showView(UIElement view) {
            // Clearing first keeps a single view in the grid. The old view is only detached, and
            // its field still points at it.
            grdView.Children.Clear();
            grdView.Children.Add(view);
        }

        public void callCaixaFechado() {
            // A new instance is made each time, so the view's constructor setup runs again.
            caixaFechadoView = new CaixaFechado(this);
            showView(caixaFechadoView);
        }

        public void callCaixaAberto() {
            caixaAbertoView = new CaixaAberto(this);
            showView(caixaAbertoView);
        }

        /// <summary>
        /// Runs after a successful till login: loads the defaults and the user's open till. With
        /// no open till the opening window is shown; the login's splash is closed first.
        /// </summary>
        public void startUpPDV() {
            // Needs Login.get.PDV and Login.get.User to be set by the login; the four defaults are
            // loaded before the checks run.
            setConfig();
            if (DXSplashScreen.IsActive)
                DXSplashScreen.Close();
            try {
                // Gourmet's start checks, in its order: the ERP and module serials, the seat, then
                // registration and release. A refused check closes the PDV.
                KeysBLL.validSerial();
                KeysBLL.validSerial(Keys.TIPO.PDV);
                // As MibeVio and Gourmet do: this machine takes a PDV seat only while the network serials
                // outnumber the active seats; otherwise the active-users screen opens and no seat is taken.
                if (KeysBLL.countRedes(Keys.TIPO.PDV, 0) > Usuarios_AtivosBLL.countItems(Keys.TIPO.PDV))
                    Usuarios_AtivosBLL.insertCurrent(Keys.TIPO.PDV);
                else
                    new MibeVio.Configuracoes.Usuarios_AtivosUI(Keys.TIPO.PDV).ShowDialog();
                MibeVio.App.checarRegistroELiberacao();
            }
            catch (Exception ex) {
                MessageBox.Show($"{ex.getExceptionMessage()} \nO sistema será encerrado.");
                // Shutdown is requested and the method returns at once, so no till is loaded.
                Application.Current.Shutdown();
                return;
            }
            Login.get.CaixaMov = Financeiro_Caixa_MovBLL.getCaixaAbertoByUsuario(Login.get.User.Ide);

            // The user has an open till only when the record returned for them has a non-empty
            // Ide.
            if (Login.get.CaixaMov.Ide.isEmpty()) {
                var abertura = new MibeVio.Financeiro.CaixaUIs.AberturaCaixa(Login.get.User, false, true) { Owner = this };
                // Only a confirmed opening reloads the till; cancelling leaves it empty, and the
                // closed view is shown below.
                if (abertura.ShowDialog() == true) {
                    Login.get.CaixaMov = Financeiro_Caixa_MovBLL.getCaixaAbertoByUsuario(Login.get.User.Ide);
                    // The opening dialog can ask for the settings screen right after the till
                    // opens.
                    if (abertura.abrirConfiguracoes)
                        callConfigurar();
                }
            }

            if (Login.get.CaixaMov.Ide.isEmpty()) callCaixaFechado();
            else callCaixaAberto();
        }

        private void setConfig() {
            selClientePadrao = Cli_ForBLL.get(Login.get.PDV.ClientePadrao);
            selOperacaoPadrao = OperacaoBLL.get(Login.get.PDV.OperacaoPadrao.Codigo);
            selTabelaPadrao = TabelaPrecoBLL.get(Login.get.PDV.TabelaPadrao);
            selCaixaPadrao = CaixaBLL.get(Login.get.PDV.CaixaPadrao);
        }

        /// <summary>
        /// The ticket printer set on this machine must be installed before the till is opened.
        /// </summary>
        public void verifyPrintTicket() {
            // With no ticket printer configured, nothing is checked.
            if (Impressoras.printTicket.isNotEmpty() && !Tool.validImpressoraInstalled(Impressoras.printTicket))
                throw new ExceptionFP("Impressora de ticket '" + Impressoras.printTicket + "' não está instalada.");
        }

        public void abreVenda(string ean) {
            try {
                vendaRapidaView = new Venda_RapidaUI(this, ean);
                showView(vendaRapidaView);
                // Pop-ups are set up only after the view is placed in the grid. If the constructor
                // fails, the previous view keeps showing.
                vendaRapidaView.callInitializePopUps();
            }
            catch (ExceptionFP ex) {
                setResult(ex.getExceptionMessage());
            }
            catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        public void fillMovimento(Movimento mov) {
            // Loads an existing sale into a new view without the pop-up setup that abreVenda does;
            // exceptions reach the caller.
            vendaRapidaView = new Venda_RapidaUI(this, mov);
            showView(vendaRapidaView);
        }

        public void openBusca_Venda() {
            try {
                // The contingency flag is read when the search opens, and reading it also
                // refreshes the countdown in the status bar.
                var busca = new MibeVio.Comercial.Busca_VendaUI(Login.get.CaixaMov, 1, Login.get.PDV.UsarSenhaBarras, MibeVio.Comercial.Busca_VendaUI.TIPO_BUSCA_VENDAS.PDV, modoContingencia()) { Owner = this };
                busca.ShowDialog();
                // Only a sale chosen for opening replaces the current view.
                if (busca.openVenda)
                    fillMovimento(busca.selObject);
            }
            catch (ExceptionFP ex) {
                setResult(ex.getExceptionMessage());
            }
            catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        public void callConfigurar() {
            try {
                using (var config = new Venda_Rapida_ConfigUI() { Owner = this })
                    config.ShowDialog();
                // Reloads the four defaults once the dialog closes, whatever it returned, so the
                // next sale uses the saved settings.
                setConfig();
            }
            catch (ExceptionFP ex) {
                setResult(ex.getExceptionMessage());
            }
            catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        public void callFechamentoCaixa() {
            try {
                // Throws before anything is read when the user lacks the till-closing permission.
                CommonBLL.valPermissao(Tela.Fechamento_Caixa, Tipo.PDV);
                // The open till is read again through Financeiro_Caixa_MovBLL rather than taken
                // from Login.get.CaixaMov.
                Financeiro_Caixa_Mov caixaMov = Financeiro_Caixa_MovBLL.getCaixaAbertoByUsuario(Login.get.User.Ide);
                var fechamento = new MibeVio.Financeiro.CaixaUIs.PDVsUIs.FechamentoCaixaUI(caixaMov) { Owner = this };
                if (fechamento.ShowDialog() == true) {
                    if (fechamento.imprimir)
                        TicketBLL.printTermica_FechamentoCaixa(caixaMov.Ide);
                    // Resetting to an empty record makes later checks on CaixaMov.Ide see no open
                    // till.
                    Login.get.CaixaMov = new Financeiro_Caixa_Mov();
                    callCaixaFechado();
                }
            }
            catch (ExceptionFP ex) {
                setResult(ex.getExceptionMessage());
            }
            catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// The view is cleared while locked; only a new till login opens it again. This machine's
        /// PDV record keeps the locking user, so the login lets in only that user or one allowed
        /// to open a locked till (FuncionarioBLL.startLogin).
        /// </summary>
        public void callBloquearCaixa() {
            var pdv = PDVBLL.get(Login.get.Machine_Name);
            // Machine_Name is set again so that the saved record is tied to this machine, whatever
            // get returned.
            pdv.Machine_Name = Login.get.Machine_Name;
            pdv.Bloqueado_Por = Login.get.User.Codigo;
            pdv.Bloqueado_Por__Ide = Login.get.User.Ide;
            PDVBLL.save(pdv);
            grdView.Children.Clear();
            using (MibeVio.LoginUI login = new MibeVio.LoginUI(TIPO.CAIXA)) {
                login.Owner = this;
                // A successful login reruns the whole start-up, including the serial and seat
                // checks, and picks the view from the user's open till. Cancelling shows the
                // closed-till view.
                if (login.ShowDialog() == true) startUpPDV();
                else callCaixaFechado();
            }
        }

        public void callContingenciaWindow() {
            // The contingency screen opens only while a contingency sale is still pending.
            if (MovimentoBLL.valLastContingenciaPendente()) {
                using (var f = new MibeVio.Comercial.ContingenciaUI(false, false, TIPO.PDV)) {
                    f.Owner = this;
                    f.ShowDialog();
                }
            }
        }

        public void callAbastecimento() {
            try {
                using (var abastecimento = new AbastecimentoSearchUI() { Owner = this }) {
                    if (abastecimento.ShowDialog() == true) {
                        // The sale starts as a new one does, with the nozzle's product at the fueled
                        // volume; the search path saves it with its fueling.
                        Canal_Abastecimento_Bico bico = Canal_Abastecimento_BicoBLL.get(abastecimento.selObject.Bico);
                        Movimento mov = new Movimento {
                            Tipo = Entity.Operacao.ENTRADA_SAIDA.Saida.toStringDescription(),
                            Filial = Login.get.copyFilial,
                            Operacao = selOperacaoPadrao,
                            Cli_For = selClientePadrao,
                            Tabela_Preco = selTabelaPadrao.Nome,
                            Caixa = selCaixaPadrao,
                            Tipo_Operacao = selOperacaoPadrao.Tipo,
                            Caixa_MovIde = Login.get.CaixaMov.Ide,
                            Vendedor = Login.get.copyUser,
                            Abastecimento = abastecimento.selObject
                        };
                        // The item uses the nozzle's product, the fueled volume as quantity and
                        // the nozzle's own price table, while the sale header names the default
                        // table.
                        MovimentoBLL.addOutgoingItem(mov, bico.Produto, mov.Vendedor, abastecimento.selObject.Volume, bico.Tabela_Preco,
                            Entity.Configs.Saida_Config.TIPO_LANCA_ITEM.Novo.toStringDescription(), 0, Login.get.PDV.ProdSemEstoque);
                        fillMovimento(mov);
                    }
                }
            }
            catch (ExceptionFP ex) {
                setResult(ex.getExceptionMessage());
            }
            catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        public void callMonitorDelivery() {
            try {
                // Allows at most one delivery monitor: an open one is brought forward instead of
                // creating another.
                var monitorAberto = System.Windows.Application.Current.Windows.OfType<MibeVio.Comercial.MonitorDeliveryUIs.MonitorDeliveryUI>().FirstOrDefault();
                if (monitorAberto == null)
                    new MibeVio.Comercial.MonitorDeliveryUIs.MonitorDeliveryUI(this).Show();
                else
                    monitorAberto.Activate();
            }
            catch (Exception ex) {
                setResult(ex.getExceptionMessage());
            }
        }

        public void exit() => Close();

        /// <summary>
        /// With no partner the header shows a placeholder phone and hides the name.
        /// </summary>
        public void configHeaderViews(Label telefone, Label nome) {
            telefone.Visibility = Visibility.Visible;
            if (this.partner != null && !this.partner.Ide.Equals(Guid.Empty)) {
                telefone.Content = this.partner.Fone1;
                nome.Visibility = Visibility.Visible;
                nome.Content = "Partner: " + this.partner.Nome;
            }
            else {
                telefone.Content = "00 0000-0000";
                nome.Visibility = Visibility.Hidden;
            }
        }

        public void setResult(string value) {
            // Status-bar text; the views send their ExceptionFP messages here.
            this.bResult.Content = value;
        }

        public void setIconsFooter(Movimento selObject, bool byPassClearStatusText = false) {
            if (!byPassClearStatusText)
                this.bResult.Content = string.Empty;
            // Each segment shows only when its condition holds: a saved sale (non-empty Ide), a
            // note number above zero, a sale already applied to the financial records, and an exit
            // released. The texts are set even when the segments are hidden.
            this.bSeq.IsVisible = !selObject.Ide.Equals(Guid.Empty);
            this.bSequencia.Content = selObject.Sequencia.ToString();
            this.bPrint.IsVisible = selObject.Dados_NFe.Numero_Nota > 0;
            this.bPrt.Content = selObject.Dados_NFe.NFe_Situacao + " - " + selObject.Dados_NFe.Numero_Nota.ToString();
            this.bFinanceiro.IsVisible = selObject.EfetivadoFinanceiro;
            this.bFinanc.Content = "Efetivado em " + selObject.EfetivadoFinanceiroData.ToShortDateString() + " por " + selObject.EfetivadoFinanceiroPor.ToString();
            this.bLiberar.IsVisible = selObject.Liberou_Saida;
            this.bLiberarVenda.Content = "Saída liberada por " + selObject.Liberou_User.Apelido;
        }

        /// <summary>
        /// Contingency is off while HoraModoContingencia holds 1900-01-01. It ends by itself once the
        /// configured hours have passed; the status bar shows the time left.
        /// </summary>
        public bool modoContingencia() {
            // Time left is the configured hours minus the time since the start. With 2 hours
            // configured and a start 75 minutes ago, this gives 00:45, shown as "00:45h". While
            // the mode is off, the start is 1900-01-01 and the figure is never shown.
            TimeSpan temp = TimeSpan.FromHours(Login.get.PDV.Time_Modo_Contingencia) - (DateTime.Now - HoraModoContingencia);
            this.bContingencia.Content = temp.ToString(@"hh\:mm") + "h";
            // The mode ends when it was never started or the time has run out; ending resets the
            // start and hides the label.
            if (HoraModoContingencia == new DateTime(1900, 1, 1) || temp <= TimeSpan.Zero) {
                HoraModoContingencia = new DateTime(1900, 1, 1);
                this.bContingencia.IsVisible = false;
                return false;
            }
            return true;
        }

        public void toggleModoContingencia() {
            try {
                // With zero hours configured, the mode can be neither turned on nor off, and the
                // error goes to the status bar.
                if (Login.get.PDV.Time_Modo_Contingencia == 0)
                    throw new ExceptionFP("Tempo em contingência não configurado.");
                if (HoraModoContingencia == new DateTime(1900, 1, 1)) {
                    HoraModoContingencia = DateTime.Now;
                    this.bContingencia.IsVisible = true;
                    this.bContingencia.Content = TimeSpan.FromHours(Login.get.PDV.Time_Modo_Contingencia).ToString(@"hh\:mm") + "h";
                    // Every minute the timer calls modoContingencia, which refreshes the countdown
                    // and ends the mode once it reaches zero.
                    aTimer = new System.Windows.Threading.DispatcherTimer { Interval = new TimeSpan(0, 1, 0) };
                    aTimer.Tick += (o, e) => modoContingencia();
                    aTimer.Start();
                }
                else {
                    // Turning off before the time runs out stops the timer that was started when
                    // the mode was turned on.
                    HoraModoContingencia = new DateTime(1900, 1, 1);
                    this.bContingencia.IsVisible = false;
                    aTimer.Stop();
                }
            }
            catch (Exception ex) {
                setResult(ex.getExceptionMessage());
            }
        }

        public void Dispose() {
        }
    }

}
