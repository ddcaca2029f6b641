/*
 * Shows the sale screen's secondary actions as tiles spread over three pages, and also binds them
 * to keyboard shortcuts, for the Venda_RapidaUI instance passed to the constructor. Every button
 * click and shortcut goes through one private call… method, and nearly all of these close this
 * window first and then forward to the matching method on that sale screen. Page navigation
 * (setPagina, callProximo, callVoltar) never closes the window; it only switches which of the
 * three tile groups is visible, and paginaExib records that page. callModoContingencia forwards
 * before closing, and callClose forwards nothing and only clears the result on v.principal. The
 * constructor must assign v before selectButtonLiberar reads v.selObject, and must set paginaExib
 * before callVoltar derives the first page from it.
 */
using DevExpress.Xpf.Core;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PDV
{
    /// <summary>
    /// Interação lógica para OutrasOpcoes.xam
    /// </summary>
    public partial class OutrasOpcoes : DXWindow, IDisposable
    {
        /// <summary>
        /// Sale screen that carries out every action offered here; assigned once in the constructor
        /// and dereferenced by almost every call… method. Its selObject drives which liberation
        /// button is shown, and its principal receives an empty result when the window opens or is
        /// dismissed.
        /// </summary>
        private Venda_RapidaUI v;

        /// <summary>
        /// Page whose tile group is currently visible. After the constructor only setPagina writes
        /// it, and callProximo and callVoltar read it to decide the neighbouring page, so it must
        /// stay in step with the tileGroup visibilities.
        /// </summary>
        private PAGINA paginaExib;

        /// <summary>
        /// Identifies the three tile pages. The code compares members with Equals and never uses
        /// the numbers 1 to 3 arithmetically, so stepping between pages is coded by hand in
        /// callProximo and callVoltar.
        /// </summary>
        enum PAGINA
        {
            PAG1 = 1,
            PAG2 = 2,
            PAG3 = 3
        };

        /// <summary>
        /// Builds the options window over an existing sale screen. The order of steps matters:
        /// controls exist only after InitializeComponent, v must be set before selectButtonLiberar
        /// reads v.selObject, and paginaExib must hold PAG1 before callVoltar runs.
        /// </summary>
        public OutrasOpcoes(Venda_RapidaUI venda)
        {
            // Must run first, because configBotoes, selectButtonLiberar and setPagina all touch
            // named controls that the XAML creates here.
            this.InitializeComponent();
            paginaExib = PAGINA.PAG1;
            v = venda;
            configBotoes();
            selectButtonLiberar();
            // With paginaExib at PAG1, callVoltar resolves to setPagina(PAG1). That collapses all
            // three groups and shows only tileGroup1, so the window always opens on page one
            // whatever visibility the XAML declares.
            callVoltar();
            // Clears any earlier result on the sale screen's principal object, so a value left by
            // a previous dialog is not read as this window's outcome. callClose does the same when
            // the window is dismissed without choosing an action.
            v.principal.setResult(String.Empty);
        }

        /// <summary>
        /// Releases nothing. The body is empty; the window is closed through Close in the action
        /// methods, not through disposal.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Sets every tile caption from Entity.ButtonItem, so the labels are defined there rather
        /// than in the XAML. It also leaves keyboard focus on the next-page button.
        /// </summary>
        private void configBotoes()
        {
            // Each assignment pairs a control with the Entity.ButtonItem member of the same
            // action. A new tile needs its own line here, or it keeps whatever content the XAML
            // gives it.
            btnSair.Content = Entity.ButtonItem.Sair;
            btnFechar.Content = Entity.ButtonItem.Fechar;
            btnBuscarSequencia.Content = Entity.ButtonItem.BuscaSequencia;
            btnJuntarMesa.Content = Entity.ButtonItem.JuntarMesa;
            btnListarMesas.Content = Entity.ButtonItem.ListarMesa;
            btnLiberaVenda.Content = Entity.ButtonItem.LiberarVenda;
            btnConsultaProduto.Content = Entity.ButtonItem.ConsultarProduto;
            btnTotem.Content = Entity.ButtonItem.Totem;
            btnDescAcrItem.Content = Entity.ButtonItem.DescontoAcrescimoItem;
            btnAbrirGaveta.Content = Entity.ButtonItem.AbrirGaveta;
            btnQuantidade.Content = Entity.ButtonItem.QtdeValor;
            btnTicket.Content = Entity.ButtonItem.Ticket;
            btnNFCe.Content = Entity.ButtonItem.Nfce;
            btnNFCe_Exportar.Content = Entity.ButtonItem.NfceExportar;
            btnNFCe_Cancela.Content = Entity.ButtonItem.NfceCancelar;
            btnNFCeContingencia.Content = Entity.ButtonItem.NotasContingencia;
            btnCfe.Content = Entity.ButtonItem.Cfe;
            btnCfe_Exportar.Content = Entity.ButtonItem.CfeExportar;
            btnCfe_Cancela.Content = Entity.ButtonItem.CfeCancelar;
            btnLeituraQRCode.Content = Entity.ButtonItem.LerQrCode;
            btnTroca.Content = Entity.ButtonItem.TrocaSimplificada;
            btnCarne.Content = Entity.ButtonItem.CarneRapido;
            btnDescAcrVenda.Content = Entity.ButtonItem.DescontoAcrescimoVenda;
            btnRelatorio.Content = Entity.ButtonItem.ResumoCaixa;
            btnRetirada.Content = Entity.ButtonItem.RetiradaCaixa;
            btnCreditar.Content = Entity.ButtonItem.EntradaCaixa;
            btnAlteraComposicao.Content = Entity.ButtonItem.AlterarComposicao;
            btnVendedor.Content = Entity.ButtonItem.InformarVendedor;
            btnTabela.Content = Entity.ButtonItem.TrocarTabela;
            btnRelatoriosGerenciais.Content = Entity.ButtonItem.RelatorioGerenciais;
            btnTrocaOperacao.Content = Entity.ButtonItem.TrocaOperacao;
            btnTransformaOrcamentoVenda.Content = Entity.ButtonItem.TransformaOrcamentoVenda;
            btnTransformaReservaVenda.Content = Entity.ButtonItem.TransformaReservaVenda;
            btnVoltar.Content = Entity.ButtonItem.Voltar;
            btnCalcPromocao.Content = Entity.ButtonItem.CalcularPromoAtacarejo;
            btnDesefetivar.Content = Entity.ButtonItem.Desefetivar;
            btnLiberar.Content = Entity.ButtonItem.LiberarMovimento;
            btnCancelarLiberar.Content = Entity.ButtonItem.CancelarLiberacao;
            btnMenuAdministrativo.Content = Entity.ButtonItem.TefMenuAdministrativo;
            btnContingencia.Content = Entity.ButtonItem.AtivarModoContingencia;
            btnLimpar.Content = Entity.ButtonItem.Limpar;
            btnGravar.Content = Entity.ButtonItem.Gravar;
            btnProximo.Content = Entity.ButtonItem.Proximo;
            btnObservacao.Content = Entity.ButtonItem.InformarDetalhes;
            btnSearchMovimentos.Content = Entity.ButtonItem.BuscaMovimento;
            btnMovimentoAnterior.Content = Entity.ButtonItem.MovimentoAnterior;
            btnProximoMovimento.Content = Entity.ButtonItem.MovimentoProximo;
            btnConferenciaMesa_Cancela.Content = Entity.ButtonItem.CancelaConferenciaMesa;
            btnAssociarComanda.Content = Entity.ButtonItem.AssociarComanda;
            btnReimprimirTef.Content = Entity.ButtonItem.TefReimprimir;
            btnOutrasFormas.Content = Entity.ButtonItem.OutrasFormas;
            btnCancelarItem.Content = Entity.ButtonItem.CancelarItem;
            btnBuscaCliente.Content = Entity.ButtonItem.BuscaCliente;
            btnOutrasOpcoes.Content = Entity.ButtonItem.OutrasOpcoes;
            btnImportarProdutosMovimento.Content = Entity.ButtonItem.ImportarProdutosMovimento;
            btnGerenciarDelivery.Content = Entity.ButtonItem.GerenciarDelivery;
            btnDelivery.Content = Entity.ButtonItem.Delivery;
            btnNfseImprimir.Content = Entity.ButtonItem.NfsePrint;
            btnNfseCancelar.Content = Entity.ButtonItem.NfseCancela;
            btnCancelarComissao.Content = Entity.ButtonItem.CancelarComissao;
            btnAlterarComissao.Content = Entity.ButtonItem.AlterarComissao;
            btnFrete.Content = Entity.ButtonItem.Frete;
            btnCancelarMesa.Content = Entity.ButtonItem.CancelarMesa;
            btnEfetivar.Content = Entity.ButtonItem.Efetivar;
            btnImprimirCarne.Content = Entity.ButtonItem.ImprimirCarne;
            btnRecalcularImpostos.Content = Entity.ButtonItem.RecalcularImpostos;
            btnPagina1.Content = Entity.ButtonItem.Pagina1;
            btnPagina2.Content = Entity.ButtonItem.Pagina2;
            btnPagina3.Content = Entity.ButtonItem.Pagina3;
            // Gives the next-page button initial keyboard focus once all captions are set.
            this.btnProximo.Focus();
        }

        /// <summary>
        /// Maps key releases to actions. The first matching branch wins, so order matters. Alt-only
        /// shortcuts read e.SystemKey and require Keyboard.Modifiers to equal exactly Alt, because
        /// WPF reports Alt-held keys as Key.System with the real key in SystemKey. Ctrl and
        /// Ctrl+Alt shortcuts read e.Key instead. Keys that match no branch do nothing and are not
        /// marked handled.
        /// </summary>
        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape is marked handled so the release does not travel further. It then dismisses
            // the window through callClose, which performs no sale action.
            if (e.Key == Key.Escape)
            {
                // Esc
                e.Handled = true;
                // Dismisses without an action; unlike the forwarding methods it also clears the
                // result on v.principal.
                callClose();
            }
            else if (e.Key == Key.F2)
            {
                // F2
                callGravar();
            }
            else if (e.Key == Key.F5)
            {
                // F5
                callLimpar();
            }
            else if ((e.Key == Key.D8) && ((ModifierKeys.Shift) == Keyboard.Modifiers) || e.Key == Key.Multiply)
            {
                // Shift + *  ou *
                callQtde();
            }
            else if (e.SystemKey == Key.A && Keyboard.Modifiers == ModifierKeys.Alt)
            {
                //Alt + A
                callAbreGaveta();
            }
            else if (e.SystemKey == Key.B && Keyboard.Modifiers == ModifierKeys.Alt)
            {
                //Alt + B
                e.Handled = true;
                // Besides Escape, this is the only Alt-only branch that marks the event handled.
                // The Ctrl and Ctrl+Alt branches below also set Handled.
                callHabilitaLeituraQRCode();
            }
            else if (e.SystemKey == Key.C && Keyboard.Modifiers == ModifierKeys.Alt)
            {
                //Alt + C
                callCancelaNFCe();
            }
            else if (e.SystemKey == Key.D && Keyboard.Modifiers == ModifierKeys.Alt)
            {
                //Alt + D
                callDescontoAcrescimo();
            }
            else if (e.SystemKey == Key.E && Keyboard.Modifiers == ModifierKeys.Alt)
            {
                //Alt + E
                callCarneRapido();
            }
            else if (e.SystemKey.Equals(Key.F) && Keyboard.Modifiers.Equals(ModifierKeys.Alt))
            {
                //Alt + F
                callFrete();
            }
            else if (e.SystemKey == Key.G && Keyboard.Modifiers == ModifierKeys.Alt)
            {
                //Alt + G
                callModoContingencia();
            }
            else if (e.SystemKey == Key.H && Keyboard.Modifiers == ModifierKeys.Alt)
            {
                // Alt + H
                callConsultaProduto();
            }
            else if (e.SystemKey == Key.I && Keyboard.Modifiers == ModifierKeys.Alt)
            {
                // Alt + I
                callDescontoAcrescimo(true);
            }
            else if (e.SystemKey == Key.J && Keyboard.Modifiers == ModifierKeys.Alt)
            {   // Alt + J
                // Alt+J calls callContingencia, while Alt+G above calls callModoContingencia.
                // These are two different methods on the sale screen, and only
                // callModoContingencia runs before this window closes.
                callContingencia();
            }
            else if (e.SystemKey == Key.K && Keyboard.Modifiers == ModifierKeys.Alt)
            {   // Alt + K
                // Goes to the confirming variant on the sale screen, callDesefetivaWithConfirm,
                // not a direct call.
                callDesefetivar();
            }
            else if (e.SystemKey == Key.L && Keyboard.Modifiers == ModifierKeys.Alt)
            {  // Alt + L
                // Same action as the btnLiberaVenda tile.
                callLiberaVenda();
            }
            else if (e.SystemKey == Key.M && Keyboard.Modifiers == ModifierKeys.Alt)
            {  // Alt + M
                // Lists tables by passing an empty string to the sale screen's callListarMesas.
                callListarMesas();
            }
            else if (e.SystemKey == Key.N && Keyboard.Modifiers == ModifierKeys.Alt)
            {   // Alt + N
                callNFCe();
            }
            else if (e.SystemKey == Key.O && Keyboard.Modifiers == ModifierKeys.Alt)
            {   // Alt + O
                // Alt+O leaves through saiDaVenda, which closes this window and then calls
                // v.callEscape.
                saiDaVenda();
            }
            else if (e.SystemKey == Key.P && Keyboard.Modifiers == ModifierKeys.Alt)
            {  // Alt + P
                // Same action as the btnAlteraComposicao tile.
                callAlteraComposicao();
            }
            else if (e.SystemKey == Key.Q && Keyboard.Modifiers == ModifierKeys.Alt)
            {  // Alt + Q
                // Alt+Q has a reservation counterpart, Alt+Ctrl+E, handled further down.
                callTransformaOrcamentoVenda();
            }
            else if (e.SystemKey == Key.R && Keyboard.Modifiers == ModifierKeys.Alt)
            {  // Alt + R
                // Same action as the btnRelatorio tile.
                callRelatorioCaixaAberto();
            }
            else if (e.SystemKey == Key.S && Keyboard.Modifiers == ModifierKeys.Alt)
            {  // Alt + S
                // Calls the sale screen's callTicket with true, the same call the btnTicket tile
                // makes.
                callTicket();
            }
            else if (e.SystemKey == Key.T && Keyboard.Modifiers == ModifierKeys.Alt)
            {  // Alt + T
                // Same action as the btnRelatoriosGerenciais tile.
                callRelatoriosGerenciais();
            }
            else if (e.SystemKey == Key.U && Keyboard.Modifiers == ModifierKeys.Alt)
            {  // Alt + U
                // Same action as the btnTabela tile.
                callTrocaTabela();
            }
            else if (e.SystemKey == Key.V && Keyboard.Modifiers == ModifierKeys.Alt)
            {  // Alt + V
                // Same action as the btnVendedor tile.
                callInformaVendedor();
            }
            else if (e.SystemKey == Key.X && Keyboard.Modifiers == ModifierKeys.Alt)
            {  // Alt + X
                // Same action as the btnCalcPromocao tile.
                callCalcPromocao();
            }
            else if (e.SystemKey == Key.Y && Keyboard.Modifiers == ModifierKeys.Alt)
            {  // Alt + Y
                // Same action as the btnMenuAdministrativo tile.
                callTefMenuAdministrativo();
            }
            else if (e.SystemKey == Key.W && Keyboard.Modifiers == ModifierKeys.Alt)
            {  // Alt + W
                // Same action as the btnTrocaOperacao tile.
                callTrocaOperacao();
            }
            else if (e.SystemKey == Key.Z && Keyboard.Modifiers == ModifierKeys.Alt)
            {  // Alt + Z
                // Same action as the btnTroca tile.
                callTroca();
            }
            else if ((e.SystemKey.Equals(Key.NumPad1) || e.SystemKey.Equals(Key.D1)) && Keyboard.Modifiers == ModifierKeys.Alt)
            {  // Alt + 1
                // Alt+1 accepts both the numeric keypad key and the top-row digit. Like the other
                // page shortcuts, it switches pages without closing the window.
                setPagina(PAGINA.PAG1);
            }
            else if ((e.SystemKey.Equals(Key.NumPad2) || e.SystemKey.Equals(Key.D2)) && Keyboard.Modifiers == ModifierKeys.Alt)
            {  // Alt + 2
                // Either the keypad or the top-row 2 with Alt shows the second tile group.
                setPagina(PAGINA.PAG2);
            }
            else if ((e.SystemKey.Equals(Key.NumPad3) || e.SystemKey.Equals(Key.D3)) && Keyboard.Modifiers == ModifierKeys.Alt)
            {  // Alt + 3
                // Either the keypad or the top-row 3 with Alt shows the third tile group.
                setPagina(PAGINA.PAG3);
            }
            else if (e.SystemKey == Key.Left && Keyboard.Modifiers == ModifierKeys.Alt)
            {  // Alt + <-
                // Alt with the arrow keys steps through movements on the sale screen; Alt+Left
                // loads the previous one and closes this window.
                callMovimentoAnterior();
            }
            else if (e.SystemKey == Key.Right && Keyboard.Modifiers == ModifierKeys.Alt)
            {  // Alt + ->
                // Alt+Right loads the next movement through v.loadProximoMovimento.
                callProximoMovimento();
            }
            else if ((e.SystemKey == Key.OemPlus || e.SystemKey == Key.Add) && Keyboard.Modifiers == ModifierKeys.Alt)
            {  // Alt + +
                // Both the main-keyboard plus key and the keypad Add key count, as long as Alt
                // alone is held.
                callEntradaCaixa();
            }
            else if ((e.SystemKey == Key.OemMinus || e.SystemKey == Key.Subtract) && Keyboard.Modifiers == ModifierKeys.Alt)
            {  // Alt + -
                // Both the main-keyboard minus key and the keypad Subtract key count, as long as
                // Alt alone is held.
                callRetiradaCaixa();
            }
            else if ((e.SystemKey == Key.Oem6) || ((Keyboard.Modifiers == (ModifierKeys.Alt | ModifierKeys.Control))
                && (e.Key == Key.Oem6)))
            { // Alt + [  {
                // The first test matches Oem6 whenever it arrives as a system key. The second
                // covers Ctrl and Alt reported together, as AltGr produces on Windows, where the
                // key comes in e.Key instead of SystemKey. Either way the previous page is shown
                // and the window stays open.
                callVoltar();
            }
            else if ((e.SystemKey == Key.Oem5) || ((Keyboard.Modifiers == (ModifierKeys.Alt | ModifierKeys.Control))
                && (e.Key == Key.Oem5)))
            {  // Alt + \
                // Mirrors the Oem6 branch above for Oem5, moving forward a page instead of back.
                callProximo();
            }
            else if (e.Key == Key.F && Keyboard.Modifiers == ModifierKeys.Control)
            { // Ctrl + F
                // Needs exactly Ctrl. Ctrl+Alt+F fails this test and reaches the later Alt+Ctrl+F
                // branch, which cancels a table instead.
                e.Handled = true;
                callSearchSeq();
            }
            else if (e.Key == Key.L && Keyboard.Modifiers == ModifierKeys.Control)
            { // Ctrl + L
                e.Handled = true;
                // Exactly Ctrl+L cancels liberation, while Alt+Ctrl+L further down searches for a
                // customer. The exact-equality test here is what keeps the two apart.
                callCancelarLiberacao();
            }
            else if (e.Key == Key.M && Keyboard.Modifiers == ModifierKeys.Control)
            { // Ctrl + M
                e.Handled = true;
                // Exactly Ctrl+M joins tables; adding Alt leads to the movement search branch
                // below.
                callJuntarMesa();
            }
            else if (e.Key == Key.T && Keyboard.Modifiers == ModifierKeys.Control)
            { // Ctrl + T
                e.Handled = true;
                // Exactly Ctrl+T reprints TEF; Alt+Ctrl+T instead prints the NFS-e.
                callReimprimirTef();
            }
            else if (e.Key == Key.A && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
                 & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {  // Alt+Ctrl+A            
                // The Ctrl+Alt branches test with HasFlag, so extra modifiers such as Shift still
                // match. The bitwise & evaluates both HasFlag calls but gives the same boolean as
                // &&. These branches come after the Ctrl-only ones, whose exact comparison rules
                // them out first.
                e.Handled = true;
                callLiberarMovimento();
            }
            else if (e.Key == Key.B && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
                & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {  // Alt + Ctrl + B
                e.Handled = true;
                // Alt+Ctrl+B leads to callObservacao, which opens the sale screen's
                // callSolicitaCpfUI with true.
                callObservacao();
            }
            else if (e.Key == Key.C && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
                 & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {  // Alt+Ctrl+C            
                e.Handled = true;
                // Alt+Ctrl+C cancels a CF-e, while Alt+C above cancels an NFC-e.
                callCancelaCfe();
            }
            else if (e.Key == Key.I && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
                 & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {  // Alt+Ctrl+I            
                e.Handled = true;
                // Calls the sale screen's cancelaItem with (true, false), the same call the
                // btnCancelarItem tile makes.
                callCancelarItem();
            }
            else if (e.Key == Key.L && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
                 & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {  // Alt+Ctrl+L            
                e.Handled = true;
                // Reached only when Alt is held with Ctrl; Ctrl+L alone stops at the
                // cancel-liberation branch.
                callBuscaCliente();
            }
            else if (e.Key == Key.M && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
               & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {  // Alt + Ctrl + M  
                e.Handled = true;
                // Opens the movement search through v.callBuscaMovimento.
                callSearchMovimentos();
            }
            else if (e.Key == Key.N && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
                 & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {  // Alt+Ctrl+N            
                e.Handled = true;
                // Alt+Ctrl+N issues a CF-e, while Alt+N issues an NFC-e.
                callCfe();
            }
            else if (e.Key == Key.O && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
                 & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {  // Alt+Ctrl+O            
                e.Handled = true;
                // Goes to v.callRecebimento, the same method the BtnPagamento tile reaches.
                callOutrasFormas();
            }
            else if (e.Key == Key.P && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
                 & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {  // Alt+Ctrl+P            
                e.Handled = true;
                // Closes this window and asks the sale screen for its other-options action.
                callOutrasOpcoes();
            }
            else if (e.Key == Key.Q && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
                 & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {  // Alt+Ctrl+Q            
                e.Handled = true;
                // Forwards to v.callCancelaModoRecebimento, not to a method named after table
                // checking.
                callCancelarConferenciaMesa();
            }
            else if (e.Key == Key.R && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
                 & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {  // Alt+Ctrl+R            
                e.Handled = true;
                // Alt+Ctrl+R exports CF-e; the NFC-e export uses Alt+Ctrl+U.
                callExportarCfe();
            }
            else if (e.Key == Key.U && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
                 & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {  // Alt+Ctrl+U            
                e.Handled = true;
                // Alt+Ctrl+U exports NFC-e.
                callExportarNFCe();
            }
            else if (e.Key.Equals(Key.S) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
                & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {  // Alt+Ctrl+S
                e.Handled = true;
                // Same action as the btnAssociarComanda tile.
                callAssociarComanda();
            }
            else if (e.Key.Equals(Key.E) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
                & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {  // Alt + Ctrl + E
                e.Handled = true;
                // Reservation counterpart of Alt+Q.
                callTransformaReservaVenda();
            }
            else if (e.Key.Equals(Key.K) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
                & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {  // Alt + Ctrl + K
                e.Handled = true;
                // Alt+Ctrl+K opens the delivery monitor, while Alt+Ctrl+G below opens delivery
                // itself; these are two different methods on the sale screen.
                callMonitorDelivery();
            }
            else if (e.Key.Equals(Key.G) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
                & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {  // Alt + Ctrl + G
                e.Handled = true;
                // Same action as the btnDelivery tile.
                callDelivery();
            }
            else if (e.Key.Equals(Key.T) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
                & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {  // Alt + Ctrl + T
                e.Handled = true;
                // Same action as the btnNfseImprimir tile.
                callPrintNfse();
            }
            else if (e.Key.Equals(Key.J) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
                & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {  // Alt + Ctrl + J
                e.Handled = true;
                // Same action as the btnNfseCancelar tile.
                callCancelaNfse();
            }
            else if (e.Key.Equals(Key.X) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
                & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {  // Alt + Ctrl + X
                e.Handled = true;
                // Same action as the btnCancelarComissao tile.
                callCancelarComissao();
            }
            else if (e.Key.Equals(Key.Y) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
                & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {  // Alt + Ctrl + Y
                e.Handled = true;
                // Same action as the btnAlterarComissao tile.
                callAlterarComissao();
            }
            else if (e.Key.Equals(Key.H) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
                & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {  // Alt + Ctrl + H
                e.Handled = true;
                // Same action as the btnTotem tile.
                callTotem();
            }
            else if (e.Key.Equals(Key.F) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
                & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {  // Alt + Ctrl + F
                e.Handled = true;
                // Alt+Ctrl+F cancels a table; exact Ctrl+F was already taken by the sequence
                // search above.
                callCancelarMesa();
            }
            else if (e.Key.Equals(Key.V) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
                & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {  // Alt + Ctrl + V
                e.Handled = true;
                // Same action as the btnEfetivar tile.
                callEfetivar();
            }
            else if (e.Key.Equals(Key.Z) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
                & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {  // Alt + Ctrl + Z
                e.Handled = true;
                // Same action as the btnImprimirCarne tile.
                callImprimirCarne();
            }
            else if (e.Key.Equals(Key.W) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
                & e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
            {  // Alt + Ctrl + W
                e.Handled = true;
                // Last mapped combination. btnImportarProdutosMovimento has no branch in this
                // handler, so that action is only reachable by clicking its tile.
                callRecalcularImpostos();
            }
        }

        /// <summary>
        /// The tile handlers below forward straight to the same call… methods the keyboard handler
        /// uses, so button and shortcut behave the same.
        /// </summary>
        private void btnSair_Click(object sender, EventArgs e)
        {
            saiDaVenda();
        }

        private void btnLiberaVenda_Click(object sender, EventArgs e)
        {
            callLiberaVenda();
        }

        private void btnDescAcr_Click(object sender, EventArgs e)
        {
            callDescontoAcrescimo();
        }

        /// <summary>
        /// Passes true so the discount or surcharge applies to an item; the whole-sale tile relies
        /// on the default false.
        /// </summary>
        private void btnDescAcrItem_Click(object sender, EventArgs e)
        {
            callDescontoAcrescimo(true);
        }

        private void btnAbrirGaveta_Click(object sender, EventArgs e)
        {
            callAbreGaveta();
        }

        private void btnQuantidade_Click(object sender, EventArgs e)
        {
            callQtde();
        }

        private void btnTicket_Click(object sender, EventArgs e)
        {
            callTicket();
        }

        private void btnCarne_Click(object sender, EventArgs e)
        {
            callCarneRapido();
        }

        private void btnConsultaProduto_Click(object sender, EventArgs e)
        {
            callConsultaProduto();
        }

        private void btnTotem_Click(object sender, EventArgs e) => callTotem();

        private void btnNFCe_Click(object sender, EventArgs e)
        {
            callNFCe();
        }

        private void btnNFCe_Exportar_Click(object sender, EventArgs e)
        {
            callExportarNFCe();
        }

        private void btnNFCe_Cancela_Click(object sender, EventArgs e)
        {
            callCancelaNFCe();
        }

        private void btnNFCeContingencia_Click(object sender, EventArgs e)
        {
            callContingencia();
        }

        private void btnCfe_Click(object sender, EventArgs e)
        {
            callCfe();
        }

        private void btnCfe_Exportar_Click(object sender, EventArgs e)
        {
            callExportarCfe();
        }

        private void btnCfe_Cancela_Click(object sender, EventArgs e)
        {
            callCancelaCfe();
        }

        private void btnRelatorio_Click(object sender, EventArgs e)
        {
            callRelatorioCaixaAberto();
        }

        private void btnRetirada_Click(object sender, EventArgs e)
        {
            callRetiradaCaixa();
        }

        private void btnCreditar_Click(object sender, EventArgs e)
        {
            callEntradaCaixa();
        }

        private void btnAlteraComposicao_Click(object sender, EventArgs e)
        {
            callAlteraComposicao();
        }

        private void btnTroca_Click(object sender, EventArgs e)
        {
            callTroca();
        }

        private void btnVendedor_Click(object sender, EventArgs e)
        {
            callInformaVendedor();
        }

        private void btnTabela_Click(object sender, EventArgs e)
        {
            callTrocaTabela();
        }

        private void btnRelatoriosGerenciais_Click(object sender, EventArgs e)
        {
            callRelatoriosGerenciais();
        }

        private void btnBuscarSequencia_Click(object sender, EventArgs e)
        {
            callSearchSeq();
        }

        private void btnTrocaOperacao_Click(object sender, EventArgs e)
        {
            callTrocaOperacao();
        }

        private void btnTransformaOrcamentoVenda_Click(object sender, EventArgs e)
        {
            callTransformaOrcamentoVenda();
        }

        private void btnTransformaReservaVenda_Click(object sender, EventArgs e) => callTransformaReservaVenda();

        private void btnCalcPromocao_Click(object sender, EventArgs e)
        {
            callCalcPromocao();
        }

        private void btnDesefetivar_Click(object sender, EventArgs e)
        {
            callDesefetivar();
        }

        private void btnLiberar_Click(object sender, EventArgs e)
        {
            callLiberarMovimento();
        }

        private void btnCancelarLiberar_Click(object sender, EventArgs e)
        {
            callCancelarLiberacao();
        }

        private void btnJuntarMesa_Click(object sender, EventArgs e)
        {
            callJuntarMesa();
        }

        private void btnListarMesas_Click(object sender, EventArgs e)
        {
            callListarMesas();
        }

        private void btnMenuAdministrativo_Click(object sender, EventArgs e)
        {
            callTefMenuAdministrativo();
        }

        private void btnContingencia_Click(object sender, EventArgs e)
        {
            callModoContingencia();
        }

        private void btnLeituraQRCode_Click(object sender, EventArgs e)
        {
            callHabilitaLeituraQRCode();
        }

        private void btnProximo_Click(object sender, EventArgs e) => callProximo();

        private void btnVoltar_Click(object sender, EventArgs e) => callVoltar();

        private void btnLimpar_Click(object sender, EventArgs e)
        {
            callLimpar();
        }

        private void btnGravar_Click(object sender, EventArgs e)
        {
            callGravar();
        }

        private void btnFechar_Click(object sender, EventArgs e)
        {
            callClose();
        }

        private void btnObservacao_Click(object sender, EventArgs e)
        {
            callObservacao();
        }

        private void btnSearchMovimentos_Click(object sender, EventArgs e)
        {
            callSearchMovimentos();
        }

        private void btnConferenciaMesa_Cancela_Click(object sender, EventArgs e)
        {
            callCancelarConferenciaMesa();
        }

        private void btnMovimentoAnterior_Click(object sender, EventArgs e)
        {
            callMovimentoAnterior();
        }

        private void btnProximoMovimento_Click(object sender, EventArgs e)
        {
            callProximoMovimento();
        }

        private void btnReimprimirTef_Click(object sender, EventArgs e)
        {
            callReimprimirTef();
        }

        /// <summary>
        /// Despite its name this handler triggers callOutrasFormas, which forwards to
        /// v.callRecebimento.
        /// </summary>
        private void BtnPagamento_Click(object sender, EventArgs e)
        {
            callOutrasFormas();
        }

        private void BtnCancelarItem_Click(object sender, EventArgs e)
        {
            callCancelarItem();
        }

        private void BtnBuscaCliente_Click(object sender, EventArgs e)
        {
            callBuscaCliente();
        }

        /// <summary>
        /// Closes this window and then calls v.callOutrasOpcoes on the sale screen.
        /// </summary>
        private void BtnOutrasOpcoes_Click(object sender, EventArgs e)
        {
            callOutrasOpcoes();
        }

        /// <summary>
        /// Keyboard shortcuts cannot reach this action; only the tile calls
        /// callImportarProdutosMovimento.
        /// </summary>
        private void btnImportarProdutosMovimento_Click(object sender, EventArgs e) => callImportarProdutosMovimento();

        private void btnRecalcularImpostos_Click(object sender, EventArgs e) => callRecalcularImpostos();

        private void btnAssociarComanda_Click(object sender, EventArgs e) => callAssociarComanda();

        private void btnGerenciarDelivery_Click(object sender, EventArgs e) => callMonitorDelivery();

        private void btnDelivery_Click(object sender, EventArgs e) => callDelivery();

        private void btnNfseImprimir_Click(object sender, EventArgs e) => callPrintNfse();

        private void btnNfseCancelar_Click(object sender, EventArgs e) => callCancelaNfse();

        private void btnCancelarComissao_Click(object sender, EventArgs e) => callCancelarComissao();

        private void btnAlterarComissao_Click(object sender, EventArgs e) => callAlterarComissao();

        /// <summary>
        /// The three page tiles call setPagina directly, so the window stays open and only the
        /// visible tile group changes.
        /// </summary>
        private void btnPagina1_Click(object sender, EventArgs e) => setPagina(PAGINA.PAG1);

        private void btnPagina2_Click(object sender, EventArgs e) => setPagina(PAGINA.PAG2);

        private void btnPagina3_Click(object sender, EventArgs e) => setPagina(PAGINA.PAG3);

        private void btnFrete_Click(object sender, EventArgs e) => callFrete();

        private void btnCancelarMesa_Click(object sender, EventArgs e) => callCancelarMesa();

        private void btnEfetivar_Click(object sender, EventArgs e) => callEfetivar();

        /// <summary>
        /// Wired as ItemClick rather than Click, but forwards to callImprimirCarne like the other
        /// handlers.
        /// </summary>
        private void btnImprimirCarne_ItemClick(object sender, EventArgs e) => callImprimirCarne();

        /// <summary>
        /// Shows at most one of the two liberation buttons, based on the sale screen's selected
        /// object. Both start collapsed, and one is revealed only when the operation requires
        /// liberation and the object is not yet Efetivado. Example: Solicita_Liberar_Movimento
        /// true, Efetivado false and Liberar_Movimento 2 shows only btnCancelarLiberar; values 0, 1
        /// or 3 show only btnLiberar; any other value, or Efetivado true, leaves both hidden.
        /// </summary>
        private void selectButtonLiberar()
        {
            // Collapses both buttons first, so every path out of the checks below leaves a
            // consistent state.
            btnCancelarLiberar.Visibility = Visibility.Collapsed;
            btnLiberar.Visibility = Visibility.Collapsed;
            // Reads v.selObject, which is why the constructor must assign v before calling this
            // method.
            if (v.selObject.Operacao.Solicita_Liberar_Movimento && !v.selObject.Efetivado)
            {
                // Liberar_Movimento 0, 1 and 3 all lead to offering liberation.
                if (v.selObject.Liberar_Movimento.Equals(1)
                          || v.selObject.Liberar_Movimento.Equals(3)
                          || v.selObject.Liberar_Movimento.Equals(0))
                {
                    btnLiberar.Visibility = Visibility.Visible;
                    btnCancelarLiberar.Visibility = Visibility.Collapsed;
                }
                else
                if (v.selObject.Liberar_Movimento.Equals(2)) //Liberado
                {
                    btnCancelarLiberar.Visibility = Visibility.Visible;
                    btnLiberar.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Closes this window and then hands off to v.callEscape, the same exit path as Alt+O and
        /// the btnSair tile.
        /// </summary>
        private void saiDaVenda()
        {
            this.Close();
            v.callEscape();
        }

        /// <summary>
        /// Forwarding pattern used from here on: this window closes first, then the sale screen
        /// runs the action, so the action never runs while this window is still open.
        /// </summary>
        private void callSearchSeq()
        {
            this.Close();
            v.callSearchSeq();
        }

        private void callEntradaCaixa()
        {
            this.Close();
            // Cash entry, withdrawal and opening the drawer all pass the current user from
            // Entity.Login.get.User to the sale screen.
            v.callEntradaCaixa(Entity.Login.get.User);
        }

        private void callRetiradaCaixa()
        {
            this.Close();
            // Passes the current user, like callEntradaCaixa.
            v.callRetiradaCaixa(Entity.Login.get.User);
        }

        private void callContingencia()
        {
            this.Close();
            v.callContingencia();
        }

        private void callRelatorioCaixaAberto()
        {
            this.Close();
            v.callRelatorioCaixaAberto();
        }

        private void callRelatoriosGerenciais()
        {
            this.Close();
            v.callRelatoriosGerenciais();
        }

        private void callAbreGaveta()
        {
            this.Close();
            // Passes the current user, like the cash entry and withdrawal methods.
            v.callAbreGaveta(Entity.Login.get.User);
        }

        private void callLiberaVenda()
        {
            this.Close();
            v.callLiberaVenda();
        }

        /// <summary>
        /// Shared by the sale-level and item-level discount actions; descontoNoItem is passed
        /// unchanged to the sale screen's callDescontoAcrescimo.
        /// </summary>
        private void callDescontoAcrescimo(bool descontoNoItem = false)
        {
            this.Close();
            v.callDescontoAcrescimo(descontoNoItem);
        }

        private void callQtde()
        {
            this.Close();
            v.callQtde();
        }

        private void callTicket()
        {
            this.Close();
            // Always passes true to the sale screen's callTicket.
            v.callTicket(true);
        }

        private void callNFCe()
        {
            this.Close();
            v.callNFCe();
        }

        private void callExportarNFCe()
        {
            this.Close();
            v.callExportarNFCe();
        }

        private void callCancelaNFCe()
        {
            this.Close();
            v.callCancelaNFCe();
        }

        private void callCfe()
        {
            this.Close();
            // Note the different casing on the sale screen's side: callCfe here forwards to
            // v.callCFe.
            v.callCFe();
        }

        private void callExportarCfe()
        {
            this.Close();
            v.callExportarCfe();
        }

        private void callCancelaCfe()
        {
            this.Close();
            v.callCancelaCfe();
        }

        private void callTroca()
        {
            this.Close();
            v.callTroca();
        }

        private void callInformaVendedor()
        {
            this.Close();
            v.callInformaVendedor();
        }

        private void callTrocaTabela()
        {
            this.Close();
            v.callTrocaTabela();
        }

        private void callCarneRapido()
        {
            this.Close();
            v.callCarneRapido();
        }

        /// <summary>
        /// After the sale screen cancels the liberation, selectButtonLiberar re-reads v.selObject
        /// so the two liberation buttons match the new Liberar_Movimento value.
        /// </summary>
        private void callCancelarLiberacao()
        {
            this.Close();
            v.callCancelarLiberacao();
            selectButtonLiberar();
        }

        /// <summary>
        /// Same refresh as callCancelarLiberacao: the liberation buttons are recomputed after the
        /// sale screen acts.
        /// </summary>
        private void callLiberarMovimento()
        {
            this.Close();
            v.callLiberarMovimento();
            selectButtonLiberar();
        }

        private void callConsultaProduto()
        {
            this.Close();
            // The product-lookup action forwards to v.callSearchProduto.
            v.callSearchProduto();
        }

        private void callTotem()
        {
            this.Close();
            v.callTotem();
        }

        private void callAlteraComposicao()
        {
            this.Close();
            v.callAlteraComposicao();
        }

        private void callTrocaOperacao()
        {
            this.Close();
            v.callTrocaOperacao();
        }

        private void callTransformaOrcamentoVenda()
        {
            this.Close();
            v.callTransformaOrcamentoVenda();
        }

        private void callTransformaReservaVenda()
        {
            this.Close();
            v.callTransformaReservaVenda();
        }

        private void callCalcPromocao()
        {
            this.Close();
            v.callCalcPromocao();
        }

        private void callDesefetivar()
        {
            this.Close();
            // Goes through the sale screen's confirming variant rather than a direct call.
            v.callDesefetivaWithConfirm();
        }

        private void callJuntarMesa()
        {
            this.Close();
            v.callJuntarMesa();
        }

        private void callListarMesas()
        {
            this.Close();
            // Passes an empty string as the argument to the sale screen's callListarMesas.
            v.callListarMesas("");
        }

        private void callTefMenuAdministrativo()
        {
            this.Close();
            v.callTefMenuAdministrativo();
        }

        /// <summary>
        /// Unlike the other forwarding methods, this one calls the sale screen first and closes
        /// this window afterwards, so the window is still open while callModoContingencia runs.
        /// </summary>
        private void callModoContingencia()
        {
            v.callModoContingencia();
            this.Close();
        }

        private void callHabilitaLeituraQRCode()
        {
            this.Close();
            // Passes false to the sale screen's callHabilitaLeituraQRCode.
            v.callHabilitaLeituraQRCode(false);
        }

        private void callGravar()
        {
            this.Close();
            // F2 forwards to v.callGravar with true.
            v.callGravar(true);
        }

        /// <summary>
        /// Dismisses without any sale action. It clears v.principal's result before closing, so the
        /// sale screen sees an empty result just as it did when the window opened.
        /// </summary>
        private void callClose()
        {
            v.principal.setResult(String.Empty);
            this.Close();
        }

        private void callLimpar()
        {
            this.Close();
            // F5 forwards to v.callLimpar.
            v.callLimpar();
        }

        /// <summary>
        /// Collapses all three tile groups; setPagina calls it first so that exactly one group ends
        /// up visible.
        /// </summary>
        private void resetPaginas()
        {
            tileGroup1.Visibility = Visibility.Collapsed;
            tileGroup2.Visibility = Visibility.Collapsed;
            tileGroup3.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Moves forward one page without wrapping: PAG1 goes to PAG2, and both PAG2 and PAG3 go to
        /// PAG3, so the last page stays put.
        /// </summary>
        private void callProximo()
        {
            if (paginaExib.Equals(PAGINA.PAG1))
            {
                setPagina(PAGINA.PAG2);
            }
            else
            if (paginaExib.Equals(PAGINA.PAG2) || paginaExib.Equals(PAGINA.PAG3))
            {
                setPagina(PAGINA.PAG3);
            }
        }

        /// <summary>
        /// Moves back one page without wrapping: PAG3 goes to PAG2, and both PAG2 and PAG1 go to
        /// PAG1, so the first page stays put.
        /// </summary>
        private void callVoltar()
        {
            if (paginaExib.Equals(PAGINA.PAG1) || paginaExib.Equals(PAGINA.PAG2))
            {
                setPagina(PAGINA.PAG1);
            }
            else
            if (paginaExib.Equals(PAGINA.PAG3))
            {
                setPagina(PAGINA.PAG2);
            }
        }

        /// <summary>
        /// Keeps the page invariant: after resetPaginas, only the requested group is made visible
        /// and paginaExib is set to match. A value outside the three members would leave every
        /// group collapsed and paginaExib unchanged.
        /// </summary>
        private void setPagina(PAGINA pagina)
        {
            resetPaginas();
            if (pagina.Equals(PAGINA.PAG1))
            {
                tileGroup1.Visibility = Visibility.Visible;
                paginaExib = PAGINA.PAG1;
            }
            else
            if (pagina.Equals(PAGINA.PAG2))
            {
                tileGroup2.Visibility = Visibility.Visible;
                paginaExib = PAGINA.PAG2;
            }
            else
            if (pagina.Equals(PAGINA.PAG3))
            {
                tileGroup3.Visibility = Visibility.Visible;
                paginaExib = PAGINA.PAG3;
            }
        }

        private void callObservacao()
        {
            this.Close();
            // The observation action forwards to v.callSolicitaCpfUI with true.
            v.callSolicitaCpfUI(true);
        }

        private void callSearchMovimentos()
        {
            this.Close();
            // The movement search forwards to v.callBuscaMovimento.
            v.callBuscaMovimento();
        }

        private void callOutrasFormas()
        {
            this.Close();
            // The other-payment-forms action forwards to v.callRecebimento.
            v.callRecebimento();
        }

        private void callCancelarItem()
        {
            this.Close();
            // Passes (true, false) to the sale screen's cancelaItem.
            v.cancelaItem(true, false);
        }

        private void callBuscaCliente()
        {
            this.Close();
            // Passes false to the sale screen's callBuscaCliente.
            v.callBuscaCliente(false);
        }

        private void callOutrasOpcoes()
        {
            this.Close();
            v.callOutrasOpcoes();
        }

        private void callCancelarConferenciaMesa()
        {
            this.Close();
            // Cancelling the table check forwards to v.callCancelaModoRecebimento.
            v.callCancelaModoRecebimento();
        }

        private void callMovimentoAnterior()
        {
            this.Close();
            // Loads the previous movement on the sale screen once this window has closed.
            v.loadMovimentoAnterior();
        }

        private void callProximoMovimento()
        {
            this.Close();
            // Loads the next movement on the sale screen once this window has closed.
            v.loadProximoMovimento();
        }

        private void callReimprimirTef()
        {
            this.Close();
            v.callReimprimirTef();
        }

        private void callImportarProdutosMovimento()
        {
            this.Close();
            v.callImportarProdutosMovimento();
        }

        private void callRecalcularImpostos()
        {
            this.Close();
            v.callRecalcularImpostos();
        }

        private void callAssociarComanda()
        {
            this.Close();
            v.callAssociarComanda();
        }

        private void callMonitorDelivery()
        {
            this.Close();
            // Opens the delivery monitor, which differs from callDelivery below.
            v.callMonitorDelivery();
        }

        private void callDelivery()
        {
            this.Close();
            v.callDelivery();
        }

        private void callPrintNfse()
        {
            this.Close();
            v.callPrintNfse();
        }

        private void callCancelaNfse()
        {
            this.Close();
            v.callCancelaNfse();
        }

        private void callAlterarComissao()
        {
            this.Close();
            v.callAlterarComissao();
        }

        private void callCancelarComissao()
        {
            this.Close();
            v.callCancelarComissao();
        }

        private void callFrete()
        {
            this.Close();
            // The freight action, reached by Alt+F or the btnFrete tile.
            v.callFrete();
        }

        private void callCancelarMesa()
        {
            this.Close();
            v.callCancelarMesa();
        }

        private void callEfetivar()
        {
            this.Close();
            v.callEfetivar();
        }

        private void callImprimirCarne()
        {
            this.Close();
            // Last forwarding method; like the others, it closes this window before the sale
            // screen prints.
            v.callImprimirCarne();
        }
    }
}
