/*
 * Runs the payment-receipt screen for a sale movement. The user types an amount, picks a payment
 * form from the grid, then picks an installment plan from tiles or a grid. Depending on the form,
 * the user may also choose an entry form and fill in card, bank-account, customer-credit or cheque
 * details, then confirms. Confirming adds financial entries to the movement and tries to finalize
 * the sale once nothing remains to pay. The WindowsMode field decides which panels showWindowsMode
 * makes visible, and the key handlers branch on it. The selected form, installment and pending
 * entry lists live in fields that the selection steps fill, confirmDetail consumes and
 * cancelFormaPagamentoRecebimento resets.
 */
using BLL;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.WindowsUI;
using Entity;
using Entity.Configs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Extensions;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using BLL.Tef;
using MibeVio.Financeiro.ContaBancariaUIs;
using MibeVio.Financeiro.RecebiveisUIs.AdministradoraCartaoUIs;

namespace MibeVio.Comercial.SaidaUIs
{
    /// <summary>
    /// Interaction logic for SaidaUIRecebimento.xaml
    /// </summary>
    public partial class SaidaUIRecebimento : ThemedWindow, IDisposable
    {
        /// <summary>
        /// The movement being received. The constructor replaces this empty instance with the
        /// caller's movement. Totals are read from it, and fillTotal rereads it after each BLL call
        /// so the labels follow whatever those calls changed.
        /// </summary>
        private Movimento movimento = new Movimento();
        
        /// <summary>
        /// Active payment forms bound to gridFormaPagamento. fillGridFormaPagamento recomputes
        /// their condition values in place for the typed amount before rebinding. The list is also
        /// passed to isValidForUse when a main or entry form is chosen.
        /// </summary>
        List<FormaPagamento> loFormaPagamento = new List<FormaPagamento>();
        /// <summary>
        /// Forms flagged UsarComoEntrada, used to build the entry tiles and grid. They are deep
        /// clones, so they are separate objects from the ones shown in the main form grid.
        /// </summary>
        List<FormaPagamento> loFormaPagamentoEntrada = new List<FormaPagamento>();

        /// <summary>
        /// Screen state. Each value selects a set of panels in showWindowsMode, and the key
        /// handlers (Esc, F-keys, Enter) choose their action from it. NONE is the starting state,
        /// where only the amount field and the form grid are in use.
        /// </summary>
        public enum MODE
        {
            NONE,
            FORMAS_TILE,
            FORMAS_GRID,
            SELECT_ENTRADA_TILE,
            SELECT_ENTRADA_GRID,
            DETALHE_ENTRADA,
            DETALHE_PARCELA,
	        FORMAS_LANCADA_TILE,
            FORMAS_LANCADA_GRID
        }

        /// <summary>
        /// OUTRAS_OPCOES is the full flow with the form grid and client prompts. RECEBIMENTO_RAPIDO
        /// starts from a form preselected by the caller, hides the form grid, closes after one
        /// confirmation, and rethrows tile-filling errors instead of showing them.
        /// </summary>
        public enum TIPO
        {
            OUTRAS_OPCOES,
            RECEBIMENTO_RAPIDO
        }

        /// <summary>
        /// Main form chosen by the user. An empty Ide means nothing is selected;
        /// fillTilesFormaPagamentoSelecoinada and closeWindow test for that.
        /// </summary>
        FormaPagamento selFormaPagamento = new FormaPagamento();
        /// <summary>
        /// Form chosen as the entry (down payment) when the main form has ComEntradaObrigatoria
        /// set.
        /// </summary>
        FormaPagamento selFormaPagamentoEntrada = new FormaPagamento();
        /// <summary>
        /// Form supplied by the caller for the quick flow. A null argument becomes an empty
        /// FormaPagamento, which has no Ide, so showRecebimentoRapidoInicio then does nothing.
        /// </summary>
        FormaPagamento selFormaPagamentoRecebimentoRapido = new FormaPagamento();

        /// <summary>
        /// Installment plan chosen for selFormaPagamento. Card and bank-account details are written
        /// into its DetalheParcela.
        /// </summary>
        FormaPagamentoParcela selParcela = new FormaPagamentoParcela();
        /// <summary>
        /// First active installment of the entry form, set by selectEntrada. It receives the
        /// entry's card or bank details while in DETALHE_ENTRADA.
        /// </summary>
        FormaPagamentoParcela selParcelaEntrada = new FormaPagamentoParcela();

        /// <summary>
        /// Entries built for the main form by initResumoFormaPagamento and shown in the summary
        /// grid. Its first item is handed to the TEF dialog and to TEF cancellation.
        /// </summary>
        List<Movimento_Financeiro> selFinanceiroAdicionar = new List<Movimento_Financeiro>();
        /// <summary>
        /// Entry-side entries. Only the cheque branch of selectEntrada fills this list, and its
        /// first item goes to TEF dialogs for the entry and to TEF cancellation.
        /// </summary>
        List<Movimento_Financeiro> selFinanceiroAdicionarEntrada = new List<Movimento_Financeiro>();

        /// <summary>
        /// Kind of change to generate on finalization. It stays ERROR unless
        /// TrocaSimplificadaPagamentoUI is shown and confirmed, and it is also passed to the TEF
        /// dialog.
        /// </summary>
        private Movimento_Financeiro.TIPO troco = Movimento_Financeiro.TIPO.ERROR;

        /// <summary>
        /// Barcode credit codes confirmed in this window. confirmCodebarCredito appends to it, and
        /// it is passed to both credit validations so they know which codes were already used.
        /// </summary>
        List<string> listHistoryCodes = new List<string>();

        /// <summary>
        /// dialogShown is true only while an error box is open. handlerDialogShow stays true after
        /// the box closes until tratarEnterShowDialog swallows the next key event, so the key that
        /// dismissed the box is not taken as a new command.
        /// </summary>
        bool dialogShown = false;
        bool handlerDialogShow = false;
        /// <summary>
        /// Set at the end of the constructor so the first KeyUp, possibly from the key that opened
        /// this window, is ignored. It is cleared by that KeyUp or by ContentRendered, whichever
        /// comes first.
        /// </summary>
        bool skipKeyInitializeWindow = false;

        /// <summary>
        /// Forwarded unchanged to EfetivaSaidaPeloOutrosPdv when the sale is finalized.
        /// </summary>
        bool verificarEstoqueAoEfetivar = false;

        /// <summary>
        /// Entries added to the movement by the current confirmation, plus any change entry created
        /// by efetivaVenda. revertFinanceiroAdicionado receives it when the change prompt is
        /// cancelled or finalization fails.
        /// </summary>
        List<Movimento_Financeiro> selFinanceiroAdicionarParaEfetivar = new List<Movimento_Financeiro>();

        private MODE WindowsMode = MODE.NONE;

        private TIPO WindowsTipo = TIPO.OUTRAS_OPCOES;

        /// <summary>
        /// Steps run in a fixed order. The form list and permissions load first. fillTotal runs
        /// before fillGridFormaPagamento because the grid is computed from the amount that
        /// fillTotal puts in txtValorReceber. showWindowsMode then shows NONE. The last branch
        /// picks the start: a movement already finalized financially opens on the summary tiles,
        /// the quick flow tries to finalize and then opens its form, and the full flow finalizes at
        /// once when nothing remains to pay.
        /// </summary>
        public SaidaUIRecebimento(Movimento movimentoSaida, bool verificarEstoqueAoEfetivar, FormaPagamento formaPagamento = null, TIPO windowsTipo = TIPO.OUTRAS_OPCOES, decimal valorReceber = 0, Window owner = null)
        {
            InitializeComponent();

            movimento = movimentoSaida;
            this.selFormaPagamentoRecebimentoRapido = formaPagamento ?? new FormaPagamento();
            this.WindowsTipo = windowsTipo;
            this.ownerWindow = owner;
            this.verificarEstoqueAoEfetivar = verificarEstoqueAoEfetivar;

            loFormaPagamento = FormaPagamentoBLL.listAllOnlyAtivoAndNotDinheiroComDescontoJuro();

            loFormaPagamentoEntrada.AddRange(loFormaPagamento.Where(i => i.UsarComoEntrada).Select(i => i.deepCloneByExpressionTree()).ToList());

            cbContaBancariaCarteira.ItemsSource = ContaBancariaCarteiraBLL.list(string.Empty, null, 0, int.MaxValue, false);

            // True when the negative-permission check for NaoPermiteAlterarDetalhesNoRecebimento
            // passes for the current user, or when the movement has Liberou_Saida set. It gates
            // the card administrator field here and the editable columns of the summary grid in
            // populeColumnGridResumo.
            permiteAlterarDetalheRecebimento = CommonBLL.valPermissaoNegativaBoolean(Tela.NaoPermiteAlterarDetalhesNoRecebimento, Tipo.ESCRITA, Login.get.User) || movimento.Liberou_Saida;

            txtAdministradoraCartao__Codigo.IsEnabled = permiteAlterarDetalheRecebimento;

            // Puts the remaining value, clamped at zero, into the amount field, which the next
            // call uses to price every form.
            fillTotal();

            fillGridFormaPagamento();

            showWindowsMode();

            txtValorReceber.focusAndSelectAll();

            // Only one start path runs. An already finalized movement is never re-finalized here
            // and only shows what was received.
            if (movimento.isEfetivadoFinanceiro())
                showFormaLancadaTile();
            else if (WindowsTipo.Equals(TIPO.RECEBIMENTO_RAPIDO))
                fillFormForRecebimentoRapido(valorReceber);
            else if (WindowsTipo.Equals(TIPO.OUTRAS_OPCOES))
                checkForEfetivarVenda();

            // Set last, after any dialogs opened during construction, so that only the first KeyUp
            // reaching the shown window is skipped.
            skipKeyInitializeWindow = true;
        }

        /// <summary>
        /// Releases nothing; the method only satisfies IDisposable.
        /// </summary>
        public void Dispose() { }

        /// <summary>
        /// Central keyboard handler. Left focuses the form grid. Esc backs out one step. F1 to F11
        /// pick tiles by position through callFx, while F2, F9 and F12 first try mode-specific
        /// actions. Alt+V refocuses the amount only in NONE. The first KeyUp after construction is
        /// dropped through skipKeyInitializeWindow.
        /// </summary>
        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (skipKeyInitializeWindow)
                skipKeyInitializeWindow = false;
            else if (e.Key.Equals(Key.Left))
                callLeft();
            else if (e.Key.Equals(Key.Escape))
                callEsc(e);
            else if (e.Key.Equals(Key.F1))
                callFx(1);
            else if (e.Key.Equals(Key.F2))
                callF2();
            else if (e.Key.Equals(Key.F3))
                callFx(3);
            else if (e.Key.Equals(Key.F4))
                callFx(4);
            else if (e.Key.Equals(Key.F5))
                callFx(5);
            else if (e.Key.Equals(Key.F6))
                callFx(6);
            else if (e.Key.Equals(Key.F7))
                callFx(7);
            else if (e.Key.Equals(Key.F8))
                callFx(8);
            else if (e.Key.Equals(Key.F9))
                callF9(9);
            else if (e.Key.Equals(Key.F10) || e.SystemKey.Equals(Key.F10))
            {
                // WPF delivers F10 as a system key (menu activation), so both Key and SystemKey
                // are tested. The event is marked handled so the default menu behaviour does not
                // follow.
                callFx(10);
                e.Handled = true;
            }
            else if (e.Key.Equals(Key.F11))
                callFx(11);
            else if (e.Key.Equals(Key.F12))
                callF12();
            else if (e.SystemKey.Equals(Key.V) && Keyboard.Modifiers.Equals(ModifierKeys.Alt) && WindowsMode.Equals(MODE.NONE))
                callFocoValorAReceber();
        }

        /// <summary>
        /// A negative value means overpayment. It is shown as a green "Troco" box with the sign
        /// removed, so -5.5 displays 5.50. Zero or a positive value shows a red "Falta" box with
        /// the value as is, so 12 displays 12.00.
        /// </summary>
        private void fillFaltaTroco(decimal valorTrocoFalta)
        {
            if (valorTrocoFalta.isLessThanZero())
            {
                lgbFalta.BorderBrush = lgbFalta.Background = (Brush)new BrushConverter().ConvertFromString("#2CC233");
                lblValorFalta.Content = (valorTrocoFalta * -1).ToString("n2");
                lblFalta.Text = "Troco:";
            }
            else
            {
                lgbFalta.BorderBrush = lgbFalta.Background = (Brush)new BrushConverter().ConvertFromString("#FC3C3F");
                lblValorFalta.Content = valorTrocoFalta.ToString("n2");
                lblFalta.Text = "Falta:";
            }
        }

        /// <summary>
        /// Refreshes the amount field and the three summary labels from the movement; a remaining
        /// value of -3 puts 0 in the amount field. The "view receipts" link is toggled only in NONE
        /// and is left as it was in other modes.
        /// </summary>
        private void fillTotal()
        {
            txtValorReceber.EditValue = movimento.getValorRestanteVenda.isLessThanZero() ? 0 : movimento.getValorRestanteVenda;
            lblValorTotal.Content = movimento.Total_Final.ToString("n2");
            lblValorRecebido.Content = movimento.RecebidoTotalWithoutTroco.ToString("n2");
            fillFaltaTroco(movimento.getValorRestanteVendaComTroca());

            // The link appears only after something has been received, measured without change.
            if (WindowsMode.Equals(MODE.NONE) && movimento.RecebidoTotalWithoutTroco.isGreaterThanZero())
                lblVisualizarRecebimentos.Visibility = Visibility.Visible;
            else if (WindowsMode.Equals(MODE.NONE))
                lblVisualizarRecebimentos.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Called on every non-Enter key in the amount field, so each form's condition value
        /// follows the typed amount. RefreshData makes the grid show the values recomputed in place
        /// on the same list.
        /// </summary>
        private void fillGridFormaPagamento()
        {
            FormaPagamentoBLL.fillValorCondicao(loFormaPagamento, txtValorReceber.getDecimalValue());
            gridFormaPagamento.ItemsSource = loFormaPagamento;
            gridFormaPagamento.RefreshData();
        }

        private void tableViewFormaPagamento_RowDoubleClick(object sender, RowDoubleClickEventArgs e) => selectFormaGridAndShowTilesOrDetail();

        /// <summary>
        /// The deep clone is a snapshot taken before efetivaVenda, which acts only if nothing
        /// remains to pay. Passing false keeps DialogResult unset, because WPF rejects setting
        /// DialogResult on a window that is not yet shown as a dialog. When the sale stays open,
        /// the preselected form's tiles or detail open. Errors are rethrown to the caller when the
        /// movement has change pending, and otherwise shown in a box.
        /// </summary>
        public void fillFormForRecebimentoRapido(decimal valorReceber)
        {
            try
            {
                lycGridFormaPagamento.Visibility = Visibility.Hidden;
                txtValorReceber.EditValue = valorReceber;
                selFormaPagamentoRecebimentoRapido.ValorCondicao = valorReceber;
                selFormaPagamentoRecebimentoRapido.ValorRestanteVendaCondicao = valorReceber;
                efetivaVenda(movimento.deepCloneByExpressionTree(), false);
                if (!movimento.Efetivado) showRecebimentoRapidoInicio();
            }
            catch (Exception ex)
            {
                if (movimento.getTrocoValor().isGreaterThanZero()) throw ex;
                showMessageErroWindow(ex.getCompleteExceptionMessage());
            }
        }

        /// <summary>
        /// When the mandatory-permission check for NaoPermiteEfetivarFinanceiroMovimento returns
        /// false and the movement is not a delivery, it tries to finalize at once. A movement whose
        /// remaining value is already zero or below is then finalized as soon as the window opens.
        /// </summary>
        public void checkForEfetivarVenda()
        {
            try
            {
                if (!CommonBLL.valPermissaoObrigatoriedadeBool(Tela.NaoPermiteEfetivarFinanceiroMovimento, Tipo.ESCRITA) && movimento.isNotDelivery())
                    efetivaVenda(movimento.deepCloneByExpressionTree(), false);
            }
            catch (Exception ex)
            {
                // With change pending, the exception goes to the code constructing the window
                // instead of to a message box.
                if (movimento.getTrocoValor().isGreaterThanZero()) throw ex;
                showMessageErroWindow(ex.getCompleteExceptionMessage());
            }
        }

        /// <summary>
        /// Hides every mode-dependent panel, then shows only the ones for the current mode. Callers
        /// that need extra panels, such as the card, bank, credit or cheque panels, make them
        /// visible after calling this, so calling it again afterwards hides them.
        /// </summary>
        private void showWindowsMode()
        {
            itcFormaPagamentoDetalhe.Visibility = itcFormaPagamentoEntrada.Visibility = itcFormaPagamentoLancada.Visibility =
                gridFormaPagamentoParcela.Visibility = gridFormaPagamentoEntrada.Visibility = gridParcelasResumo.Visibility =
                lycDetailFormaPagamento.Visibility = lygContaBancaria.Visibility = lygCartao.Visibility = lygCreditoCliente.Visibility =
                lygConfirmButton.Visibility = gbxOnlyForma.Visibility = gbxEntrada.Visibility = gbxResumo.Visibility =
                gbxResumoDetalheParcela.Visibility = lygDinheiroRapido.Visibility = lygLabels.Visibility =
		        lblVisualizarDelAllItemMovimentoFinanceiro.Visibility = lblVisualizarDelItemMovimentoFinanceiro.Visibility = lblVisualizarListaMovimentoFinanceiro.Visibility =
		        lblConfirmarSemEfetivar.Visibility = lygValorReceber.Visibility = scvFormaPagamento.Visibility = Visibility.Hidden;

            if (WindowsMode.Equals(MODE.FORMAS_TILE))
            {
                itcFormaPagamentoDetalhe.Visibility = Visibility.Visible;
                scvFormaPagamento.Visibility = Visibility.Visible;
            }
            else if (WindowsMode.Equals(MODE.SELECT_ENTRADA_TILE))
            {
                itcFormaPagamentoEntrada.Visibility = Visibility.Visible;
                scvFormaPagamento.Visibility = Visibility.Visible;
            }
            else if (WindowsMode.Equals(MODE.FORMAS_GRID))
                gridFormaPagamentoParcela.Visibility = Visibility.Visible;
            else if (WindowsMode.Equals(MODE.SELECT_ENTRADA_GRID))
                gridFormaPagamentoEntrada.Visibility = Visibility.Visible;
            else if (WindowsMode.Equals(MODE.DETALHE_ENTRADA))
            {
                // DETALHE_ENTRADA and DETALHE_PARCELA share the detail container and the confirm
                // button. The caller decides which inner panel appears.
                lycDetailFormaPagamento.Visibility = Visibility.Visible;
                lygConfirmButton.Visibility = Visibility.Visible;
            }
            else if (WindowsMode.Equals(MODE.DETALHE_PARCELA))
            {
                lycDetailFormaPagamento.Visibility = Visibility.Visible;
                lygConfirmButton.Visibility = Visibility.Visible;
            }
            else if (WindowsMode.Equals(MODE.NONE))
                lygValorReceber.Visibility = Visibility.Visible;
            else if (WindowsMode.Equals(MODE.FORMAS_LANCADA_TILE))
            {
                itcFormaPagamentoLancada.Visibility = Visibility.Visible;
		        // The labels offer the list view (F9) and closing without finalizing (F2), the two
		        // actions callF9 and callF2 take in this mode.
		        lygLabels.Visibility = lblVisualizarListaMovimentoFinanceiro.Visibility = lblConfirmarSemEfetivar.Visibility = scvFormaPagamento.Visibility = Visibility.Visible;
            }
	        else if (WindowsMode.Equals(MODE.FORMAS_LANCADA_GRID))
	        {
		        // The summary grid reuses the detail container. Its columns and the delete hints
		        // are set by showFormaLancadaGrid.
		        gridParcelasResumo.Visibility = Visibility.Visible;
		        lycDetailFormaPagamento.Visibility = Visibility.Visible;
	        }
        }

        /// <summary>
        /// Default before the constructor computes the real value.
        /// </summary>
        bool permiteAlterarDetalheRecebimento = true;

        /// <summary>
        /// Asks for an authorizing password and returns whether it was validated. The
        /// barcode-password dialog is used when the PDV has UsarSenhaBarras, otherwise the
        /// user-and-password dialog. tipoPermissao reaches only the second dialog. A log entry with
        /// customLogMenssagem and the authorizing user is saved only when saveLog is set and
        /// validation succeeded. Any exception is shown and counts as refused.
        /// </summary>
        public bool callLiberarPassword(Tela telaPermissao, Tipo tipoPermissao = Tipo.ESCRITA, bool validaPermissaoNegativa = false, bool saveLog = false, string customLogMenssagem = "")
        {
	        try
	        {
		        if (Login.get.PDV.UsarSenhaBarras)
		        {
			        Venda_RapidaUI_ExigeSenha oVenda_RapidaUI_ExigeSenha = new Venda_RapidaUI_ExigeSenha(telaPermissao, validaPermissaoNegativa, Tipo.ESCRITA) { Owner = this };
			        oVenda_RapidaUI_ExigeSenha.ShowDialog();
			        if(saveLog && oVenda_RapidaUI_ExigeSenha.blnValidado) LogBLL.save(Tipo.ESCRITA, customLogMenssagem, telaPermissao, oVenda_RapidaUI_ExigeSenha.userLiberou);
			        return oVenda_RapidaUI_ExigeSenha.blnValidado;
		        }
		        else
		        {
			        Venda_RapidaUI_ExigeSenhaUser oVenda_RapidaUI_ExigeSenhaUser = new Venda_RapidaUI_ExigeSenhaUser(telaPermissao, tipoPermissao, validaPermissaoNegativa) { Owner = this };
			        oVenda_RapidaUI_ExigeSenhaUser.ShowDialog();
			        if(saveLog && oVenda_RapidaUI_ExigeSenhaUser.blnValidado) LogBLL.save(Tipo.ESCRITA, customLogMenssagem, telaPermissao, oVenda_RapidaUI_ExigeSenhaUser.userLiberou);
			        return oVenda_RapidaUI_ExigeSenhaUser.blnValidado;
		        }
	        }
	        catch (Exception ex)
	        {
		        showMessageErroWindow(ex.getCompleteExceptionMessage());
		        return false;
	        }
        }

        /// <summary>
        /// Runs the steps that follow choosing a main form; with no form selected it does nothing.
        /// It validates the form, asks for authorization or a client when the flow requires it, and
        /// validates the receipt against the typed amount. It then resets the form's installment
        /// details. Several active installments open the tiles, and exactly one is selected
        /// directly with no tile screen. With none, only the title changes and the mode stays the
        /// same.
        /// </summary>
        private void fillTilesFormaPagamentoSelecoinada()
        {
            try
            {
                if (selFormaPagamento.Ide.isNotEmpty())
                {
                    FormaPagamentoBLL.isValidForUse(selFormaPagamento, loFormaPagamento);

                    // The authorization prompt appears only in the full flow, for forms with
                    // SolicitarAutorizacao when the permission is mandatory. A refusal returns
                    // before anything else changes.
                    if (selFormaPagamento.SolicitarAutorizacao && CommonBLL.valPermissaoObrigatoriedadeBool(Tela.NaoPermiteReceberFormasComAutorizacao) && WindowsTipo.Equals(TIPO.OUTRAS_OPCOES))
                        if (!callLiberarPassword(Tela.NaoPermiteReceberFormasComAutorizacao, Tipo.ESCRITA, true, true, "Permitiu recebimento forma " + selFormaPagamento.Descricao + " no movimento " + movimento.getSeqOrIde))
                            return;

                    if (WindowsTipo.Equals(TIPO.OUTRAS_OPCOES))
                        checkInformarCliente(this);

                    FormaPagamentoBLL.isValidRecebimento(selFormaPagamento, movimento, txtValorReceber.getDecimalValue());
                    lblTitleFormaPagamento.Text = selFormaPagamento.Descricao;
                    selFormaPagamento.resetParcelaDetail(movimento);

                    // Tiles are filled after showWindowsMode, which only sets visibility. The tile
                    // order is the order callFx maps to F1, F2 and so on.
                    if (selFormaPagamento.ParcelaOnlyAtivo.Count > 1)
                    {
                        WindowsMode = MODE.FORMAS_TILE;
                        showWindowsMode();
                        itcFormaPagamentoDetalhe.ItemsSource = selFormaPagamento.createListaButtonForPdv();
                    }
                    else if (selFormaPagamento.ParcelaOnlyAtivo.Any())
                    {
                        selParcela = selFormaPagamento.getFirsParcelaFillFieldsTile();
                        selectFormaPagamentoParcela();
                    }
                }
            }
            catch (Exception ex)
            {
                // In the quick flow the error goes up to fillFormForRecebimentoRapido or
                // cancelFormaPagamentoRecebimento's callers instead of being shown here.
                if (WindowsTipo.Equals(TIPO.OUTRAS_OPCOES))
                    showMessageErroWindow(ex.getCompleteExceptionMessage());
                else
                    throw;
            }
        }

        /// <summary>
        /// Clears the status bar, then takes the grid's current row as the main form. Errors not
        /// handled inside the tile step are shown here.
        /// </summary>
        private void selectFormaGridAndShowTilesOrDetail()
        {
            try
            {
                bStatus.Content = string.Empty;
                selFormaPagamento = gridFormaPagamento.getSelectedItem<FormaPagamento>();
                fillTilesFormaPagamentoSelecoinada();
            }
            catch (Exception ex) { showMessageErroWindow(ex.getCompleteExceptionMessage()); }
        }

        /// <summary>
        /// Both flags are set before the modal box opens. Only dialogShown is cleared afterwards,
        /// which leaves handlerDialogShow pending for tratarEnterShowDialog.
        /// </summary>
        private void showMessageErroWindow(string ex)
        {
            dialogShown = handlerDialogShow = true;
            WinUIMessageBox.Show(Window.GetWindow(this), string.Empty, ex, MessageBoxButton.OK, MessageBoxImage.Error);
            dialogShown = false;
        }

        /// <summary>
        /// In the full flow, with a form chosen on a movement that is not finalized, the user must
        /// confirm leaving. Answering No keeps the window open. In every other case the window
        /// closes with DialogResult false.
        /// </summary>
        private void closeWindow()
        {
            if (movimento.isNotEfetivado() && selFormaPagamento.Ide.isNotEmpty() && WindowsTipo.Equals(TIPO.OUTRAS_OPCOES))
            {
                MessageBoxResult result = WinUIMessageBox.Show(Window.GetWindow(this), string.Empty, "Tem pagamentos sem registro, tem certeza que deseja sair? Tudo será perdido.", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                if (result == MessageBoxResult.Yes)
                {
                    DialogResult = false;
                    Close();
                }
            }
            else
            {
                DialogResult = false;
                Close();
            }
        }

        /// <summary>
        /// Cancels any TEF tied to the first pending main and entry entries before anything is
        /// reset. Focus returns to the amount field later, on the dispatcher. Some states have no
        /// earlier screen, and closeWindow is asked to close the window in those. The rest of the
        /// state is then reset: the quick flow's detail returns to the same form's tiles, and every
        /// other case clears the form and goes back to NONE.
        /// </summary>
        private void cancelFormaPagamentoRecebimento()
        {
            CancelamentoVendaTefBLL.cancelarTEF(selFinanceiroAdicionar.FirstOrDefault(), selFinanceiroAdicionarEntrada.FirstOrDefault());

            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => { txtValorReceber.focusAndSelectAll(); }));

            // The window closes when in NONE, on quick-flow tiles, or on a quick-flow detail for
            // money or for a form with one active installment. That last detail is reached without
            // a tile screen.
            if (WindowsMode.Equals(MODE.NONE) || (WindowsTipo.Equals(TIPO.RECEBIMENTO_RAPIDO) && WindowsMode.Equals(MODE.FORMAS_TILE)) || 
                (WindowsTipo.Equals(TIPO.RECEBIMENTO_RAPIDO) && WindowsMode.Equals(MODE.DETALHE_PARCELA) && selFormaPagamento.isDinheiro()) || (WindowsTipo.Equals(TIPO.RECEBIMENTO_RAPIDO) && WindowsMode.Equals(MODE.DETALHE_PARCELA) && selFormaPagamento.ParcelaOnlyAtivo.Count.Equals(1)))
                closeWindow();

            // Only the quick flow's detail keeps selFormaPagamento, so its tiles can be shown
            // again.
            if (!WindowsTipo.Equals(TIPO.RECEBIMENTO_RAPIDO) || !WindowsMode.Equals(MODE.DETALHE_PARCELA))
            {
                selFormaPagamento = new FormaPagamento();
                WindowsMode = MODE.NONE;
            }
            else
                WindowsMode = MODE.FORMAS_TILE;

            selFormaPagamentoEntrada = new FormaPagamento();
            selParcela = new FormaPagamentoParcela();
            selParcelaEntrada = new FormaPagamentoParcela();
            selFinanceiroAdicionar = new List<Movimento_Financeiro>();

            lblTitleFormaPagamento.Text = "Selecione uma forma de pagamento ao lado";
            txtValorReceber.IsEnabled = true;
            // Also sets the credit field back to barcode input, undoing any switch made with the
            // plus key.
            resetForCodigoBarraInputValorCredito();
            showWindowsMode();
        }

        private void callFocoValorAReceber()
        {
            if (txtValorReceber.IsEnabled)
                txtValorReceber.focusAndSelectAll();
        }

        /// <summary>
        /// Moves selection to the first form in the grid, giving keyboard access back to the form
        /// list from tiles or NONE.
        /// </summary>
        private void callLeft()
        {
            if (WindowsMode.Equals(MODE.FORMAS_TILE) || WindowsMode.Equals(MODE.NONE))
                gridFormaPagamento.selectFirstItem();
        }

        /// <summary>
        /// A key that follows an error box is swallowed first. Esc then closes the window where
        /// there is nothing to go back to. Otherwise a finalized movement goes back to its summary
        /// tiles, the quick flow restarts its preselected form, and the full flow cancels the
        /// current selection.
        /// </summary>
        private void callEsc(KeyEventArgs e)
        {
            tratarEnterShowDialog(e);
            if (e.Handled)
                return;

	        if (WindowsMode.Equals(MODE.NONE) || (movimento.isEfetivadoFinanceiro() && WindowsMode.Equals(MODE.FORMAS_LANCADA_TILE)) || (WindowsTipo.Equals(TIPO.RECEBIMENTO_RAPIDO) && WindowsMode.Equals(MODE.FORMAS_TILE)) ||
		        (WindowsTipo.Equals(TIPO.RECEBIMENTO_RAPIDO) && WindowsMode.Equals(MODE.DETALHE_PARCELA) && (selFormaPagamento.isDinheiro() || selFormaPagamento.isCartao() || selFormaPagamento.isParcelado())))
                closeWindow();
            else if (movimento.isEfetivadoFinanceiro())
                showFormaLancadaTile();
            else if (WindowsTipo.Equals(TIPO.RECEBIMENTO_RAPIDO))
                showRecebimentoRapidoInicio();
            else
                cancelFormaPagamentoRecebimento();
        }

        /// <summary>
        /// F12 switches installment tiles to the full installment grid, switches entry tiles to the
        /// entry grid, and in NONE opens the summary of entries already launched.
        /// </summary>
        private void callF12()
        {
            if (WindowsMode.Equals(MODE.FORMAS_TILE))
                showFormaInGrid();
            else if (WindowsMode.Equals(MODE.SELECT_ENTRADA_TILE))
                showFormaEntradaInGrid();
            else if(WindowsMode.Equals(MODE.NONE))
                showFormaLancadaTile();
        }

        /// <summary>
        /// Enter confirms only in the two detail modes; it has no effect elsewhere.
        /// </summary>
        private void callEnter()
        {
            if (WindowsMode.Equals(MODE.DETALHE_ENTRADA) || WindowsMode.Equals(MODE.DETALHE_PARCELA))
                confirmDetail();
        }

        /// <summary>
        /// In detail modes F2 confirms. On the summary tiles it closes without finalizing.
        /// Elsewhere it selects the second tile.
        /// </summary>
        private void callF2()
        {
            if (WindowsMode.Equals(MODE.DETALHE_ENTRADA) || WindowsMode.Equals(MODE.DETALHE_PARCELA))
                confirmDetail();
            else if (WindowsMode.Equals(MODE.FORMAS_LANCADA_TILE))
                closeFormSemEfetivar();
            else
                callFx(2);
        }

        /// <summary>
        /// On the summary tiles F9 switches to the editable list; otherwise it selects the ninth
        /// tile.
        /// </summary>
        private void callF9(int functionKeyNumber)
        {
            if (WindowsMode.Equals(MODE.FORMAS_LANCADA_TILE))
                showFormaLancadaGrid();
            else
                callFx(functionKeyNumber);
        }

        /// <summary>
        /// Key Fn selects tile n, found at index n-1, only when at least n tiles exist. With three
        /// installment tiles, F3 picks the third and F4 does nothing. Modes without tiles ignore
        /// the key.
        /// </summary>
        private void callFx(int functionKeyNumber)
        {
            if (WindowsMode.Equals(MODE.FORMAS_TILE))
            {
                if (itcFormaPagamentoDetalhe.Items.Count >= functionKeyNumber || functionKeyNumber.Equals(12))
                    selectFormaPagamentoParcelaOrShowGrid((FormaPagamentoParcela)itcFormaPagamentoDetalhe.Items[functionKeyNumber - 1]);
            }
            else if (WindowsMode.Equals(MODE.SELECT_ENTRADA_TILE))
            {
                if (itcFormaPagamentoEntrada.Items.Count >= functionKeyNumber || functionKeyNumber.Equals(12))
                    selectEntradaOrShowDetail((FormaPagamento)itcFormaPagamentoEntrada.Items[functionKeyNumber - 1]);
            }
        }

        /// <summary>
        /// Closes with DialogResult true, without finalizing, once nothing remains to pay. While a
        /// balance remains, the status bar explains why the window stays open.
        /// </summary>
        private void closeFormSemEfetivar()
        {
            try
            {
                if (movimento.getValorRestanteVenda.isLessThanEqualToZero())
                {
                    DialogResult = true;
                    Close();
                }
                else
                    throw new ExceptionFP("Existem valores pendentes a receber");
            }
            catch (Exception ex) { bStatus.Content = ex.getCompleteExceptionMessage(); }
        }

        /// <summary>
        /// Lists the entries already launched as tiles. For a finalized movement the form grid is
        /// hidden as well, so no new receipt can be started.
        /// </summary>
        private void showFormaLancadaTile()
        {
            WindowsMode = MODE.FORMAS_LANCADA_TILE;
            showWindowsMode();
            lblTitleFormaPagamento.Text = "Resumo pagamento";
            itcFormaPagamentoLancada.ItemsSource = FormaPagamentoBLL.createListForTileFinanceiroLancado(movimento);

            if (movimento.isEfetivadoFinanceiro())
                lycGridFormaPagamento.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Toggles editing only on the detail columns listed. Other columns keep their editing
        /// setting.
        /// </summary>
        private void setEditingColumnGridParcelaResumo(bool editing)
        {
            gridParcelasResumo.Columns["Banco__Codigo"].AllowEditing =
                gridParcelasResumo.Columns["Vencimento"].AllowEditing =
                gridParcelasResumo.Columns["Conta_Corrente_Carteira__Ide"].AllowEditing =
                gridParcelasResumo.Columns["Cheque_Agencia"].AllowEditing =
                gridParcelasResumo.Columns["Cheque_Conta"].AllowEditing =
                gridParcelasResumo.Columns["Cheque_Numero"].AllowEditing =
                gridParcelasResumo.Columns["Cheque_Terceiro"].AllowEditing = editing ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
        }

        /// <summary>
        /// Hides every optional column so the callers can show only those relevant to the forms
        /// present.
        /// </summary>
        private void hideAllColumnGridParcelaResumo()
        {
            gridParcelasResumo.Columns["Banco__Codigo"].Visible =
                    gridParcelasResumo.Columns["Vencimento"].Visible =
                    gridParcelasResumo.Columns["getFormaPgto"].Visible =
                    gridParcelasResumo.Columns["Linha"].Visible =
                    gridParcelasResumo.Columns["getAdministradoraCartao__Nome"].Visible =
                    gridParcelasResumo.Columns["Cartao_Numero"].Visible =
                    gridParcelasResumo.Columns["Conta_Corrente_Carteira__Ide"].Visible =
                    gridParcelasResumo.Columns["Cheque_Agencia"].Visible =
                    gridParcelasResumo.Columns["Cheque_Conta"].Visible =
                    gridParcelasResumo.Columns["Cheque_Numero"].Visible =
                    gridParcelasResumo.Columns["Cheque_Terceiro"].Visible = false;
        }

        /// <summary>
        /// The grid is read-only, and its columns are the union of those needed by the active
        /// entries. Cheque plus card entries, for example, show the cheque columns, Vencimento, the
        /// card number and the administrator name. The delete hints appear only while the movement
        /// is not finalized, matching the condition checked by tableViewParcelasResumo_KeyUp.
        /// </summary>
        private void showFormaLancadaGrid()
        {
            WindowsMode = MODE.FORMAS_LANCADA_GRID;
            showWindowsMode();
            lblTitleFormaPagamento.Text = "Resumo pagamento";
            hideAllColumnGridParcelaResumo();
            setEditingColumnGridParcelaResumo(false);
	
	        lygLabels.Visibility = lblVisualizarDelAllItemMovimentoFinanceiro.Visibility = lblVisualizarDelItemMovimentoFinanceiro.Visibility = movimento.isNotEfetivado() ? Visibility.Visible : Visibility.Collapsed;

            gridParcelasResumo.Columns["getFormaPgto"].Visible = true;

            if (movimento.FinanceiroOnlyAtivos.Any(i => i.Forma_Pagamento.isCheque()))
            {
                gridParcelasResumo.Columns["Vencimento"].Visible =
                    gridParcelasResumo.Columns["Banco__Codigo"].Visible =
                    gridParcelasResumo.Columns["Cheque_Agencia"].Visible =
                    gridParcelasResumo.Columns["Cheque_Conta"].Visible =
                    gridParcelasResumo.Columns["Cheque_Numero"].Visible =
                    gridParcelasResumo.Columns["Cheque_Terceiro"].Visible = true;
            }

            if (movimento.FinanceiroOnlyAtivos.Any(i => i.Forma_Pagamento.isBoleto()))
            {
                gridParcelasResumo.Columns["Conta_Corrente_Carteira__Ide"].Visible =
                    gridParcelasResumo.Columns["Vencimento"].Visible = true;
            }

            if (movimento.FinanceiroOnlyAtivos.Any(i => i.Forma_Pagamento.isParcelado()))
                gridParcelasResumo.Columns["Vencimento"].Visible = true;

            if (movimento.FinanceiroOnlyAtivos.Any(i => i.Forma_Pagamento.isCartao()))
            {
                gridParcelasResumo.Columns["Cartao_Numero"].Visible =
                    gridParcelasResumo.Columns["getAdministradoraCartao__Nome"].Visible = true;
            }

            gridParcelasResumo.ItemsSource = movimento.FinanceiroOnlyAtivos;
            gridParcelasResumo.RefreshData();

            gridParcelasResumo.selectFirstItem();
        }

        /// <summary>
        /// Shows every installment of the chosen form in a grid. The tiles built by
        /// createListaButtonForPdv may include a "show more" tile that leads here.
        /// </summary>
        private void showFormaInGrid()
        {
            WindowsMode = MODE.FORMAS_GRID;
            showWindowsMode();
            gridFormaPagamentoParcela.ItemsSource = selFormaPagamento.createListaButtonForPdvInGrid();
            gridFormaPagamentoParcela.RefreshData();
            gridFormaPagamentoParcela.selectFirstItem();
        }

        /// <summary>
        /// The entry value shown is computed for the chosen installment through getParcelaNotZero,
        /// together with the remaining value of the sale.
        /// </summary>
        private void showFormaEntradaInGrid()
        {
            WindowsMode = MODE.SELECT_ENTRADA_GRID;
            showWindowsMode();
            gridFormaPagamentoEntrada.ItemsSource = FormaPagamentoBLL.createListForTileEntradaInGrid(loFormaPagamentoEntrada, selFormaPagamento.getEntrada(selParcela.getParcelaNotZero), movimento.getValorRestanteVenda);
            gridFormaPagamentoEntrada.RefreshData();
            gridFormaPagamentoEntrada.selectFirstItem();
        }

        /// <summary>
        /// Clears any earlier entry choice and pending entries before branching. A form with a
        /// mandatory entry goes first to the entry tiles; any other form goes straight to its
        /// summary.
        /// </summary>
        private void selectFormaPagamentoParcela()
        {
            selFormaPagamentoEntrada = new FormaPagamento();
            selParcelaEntrada = new FormaPagamentoParcela();
            selFinanceiroAdicionar = new List<Movimento_Financeiro>();

            if (selFormaPagamento.ComEntradaObrigatoria)
            {
                WindowsMode = MODE.SELECT_ENTRADA_TILE;
                showWindowsMode();
                lblTitleFormaPagamento.Text = "Entrada - " + selFormaPagamento.Descricao;
                itcFormaPagamentoEntrada.ItemsSource = FormaPagamentoBLL.createListForTileEntrada(loFormaPagamentoEntrada, selFormaPagamento.getEntrada(selParcela.getParcelaNotZero), movimento.getValorRestanteVenda);
            }
            else
                showResumoFormaPagamento();
        }

        /// <summary>
        /// A tile flagged IsShowMore opens the full installment grid instead of selecting an
        /// installment.
        /// </summary>
        private void selectFormaPagamentoParcelaOrShowGrid(FormaPagamentoParcela pagamentoParcela)
        {
            selParcela = pagamentoParcela;
            if (selParcela.IsShowMore)
                showFormaInGrid();
            else
                selectFormaPagamentoParcela();
        }

        /// <summary>
        /// Marks the event handled while an error box is open or right after one closed. Copying
        /// dialogShown into handlerDialogShow clears the pending flag on the first key after the
        /// box closes, because dialogShown is false by then. Exactly one post-dialog event is
        /// swallowed.
        /// </summary>
        private void tratarEnterShowDialog(KeyEventArgs e)
        {
            if (dialogShown || handlerDialogShow)
            {
                e.Handled = true;
                handlerDialogShow = dialogShown;
            }
        }

        /// <summary>
        /// The tile's Content is the installment it represents.
        /// </summary>
        private void btnFormaSelecoinada_Click(object sender, EventArgs e) => selectFormaPagamentoParcelaOrShowGrid((FormaPagamentoParcela)((Tile)sender).Content);

        private void tableViewFormaPagamento_KeyUp(object sender, KeyEventArgs e)
        {
            tratarEnterShowDialog(e);
            if (e.Handled)
                return;
            if (e.Key.Equals(Key.Return))
                selectFormaGridAndShowTilesOrDetail();
        }

        private void selectFormaPagamentoParcelaByGrid()
        {
            selParcela = gridFormaPagamentoParcela.getSelectedItem<FormaPagamentoParcela>();
            selectFormaPagamentoParcela();
        }

        private void tableViewFormaPagamentoParcela_KeyUp(object sender, KeyEventArgs e)
        {
            tratarEnterShowDialog(e);
            if (e.Handled)
                return;
            if (e.Key.Equals(Key.Return))
                selectFormaPagamentoParcelaByGrid();
        }

        private void tableViewFormaPagamentoParcela_RowDoubleClick(object sender, RowDoubleClickEventArgs e) => selectFormaPagamentoParcelaByGrid();

        /// <summary>
        /// The tile's Content is the entry form it represents.
        /// </summary>
        private void btnFormaEntrada_Click(object sender, EventArgs e) => selectEntradaOrShowDetail((FormaPagamento)((Tile)sender).Content);

        private void selectEntradaOrShowDetail(FormaPagamento formaPagamentoEntrada)
        {
            selFormaPagamentoEntrada = formaPagamentoEntrada;
            selectEntrada();
        }

        private void selectEntradaInGrid()
        {
            selFormaPagamentoEntrada = gridFormaPagamentoEntrada.getSelectedItem<FormaPagamento>();
            selectEntrada();
        }

        /// <summary>
        /// When the administrator code is editable it gets focus, and the search opens at once if
        /// the code is empty. Otherwise focus goes straight to the card number.
        /// </summary>
        private void setFocusCartao()
        {
            if (txtAdministradoraCartao__Codigo.IsEnabled)
            {
                txtAdministradoraCartao__Codigo.focusAndSelectAll();
                if (txtAdministradoraCartao__Codigo.DisplayText.isEmpty())
                    callSearchAdmCartao(txtAdministradoraCartao__Codigo.DisplayText);
            }
            else
                txtCartao_Numero.focusAndSelectAll();
        }

        private void setFocusContaBancaria()
        {
            // The date defaults to today every time the bank panel opens, replacing any earlier
            // value.
            txtContaBancariaData.EditValue = DateTime.Now.Date;

            if (txtContaBancaria__Codigo.IsEnabled)
                txtContaBancaria__Codigo.focusAndSelectAll();
            else
                txtContaBancariaData.focusAndSelectAll();
        }

        /// <summary>
        /// Validates the entry form, resets its installment details and takes its first active
        /// installment. Card without TEF, customer credit, cheque and bank-account entries open a
        /// DETALHE_ENTRADA panel. Any other kind skips to the main form's summary. Each panel is
        /// made visible after showWindowsMode, and its filling and focusing are queued at
        /// Background priority so they run after the panel has been laid out.
        /// </summary>
        private void selectEntrada()
        {
            FormaPagamentoBLL.isValidForUse(selFormaPagamentoEntrada, loFormaPagamento);
            selFormaPagamentoEntrada.resetParcelaDetail(movimento);
            selParcelaEntrada = selFormaPagamentoEntrada.ParcelaOnlyAtivo.FirstOrDefault();

            if (selFormaPagamentoEntrada.isCartaoSemTef())
            {
                WindowsMode = MODE.DETALHE_ENTRADA;
                showWindowsMode();
                lygCartao.Visibility = Visibility.Visible;
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                 {
                     fillAdministradoraCartaoAndObject(selParcelaEntrada.DetalheParcela.AdministradoraCartao);
                     setFocusCartao();
                 }));
            }
            else if (selFormaPagamentoEntrada.isCreditoCliente())
            {
                WindowsMode = MODE.DETALHE_ENTRADA;
                showWindowsMode();
                lygCreditoCliente.Visibility = Visibility.Visible;
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                { 
                    txtValorCredito.focusAndSelectAll();
                }));
            }
            else if (selFormaPagamentoEntrada.isCheque())
            {
                WindowsMode = MODE.DETALHE_ENTRADA;
                showWindowsMode();
                gridParcelasResumo.Visibility = Visibility.Visible;
                lblTipoPagamentoResumo.Text = selFormaPagamentoEntrada.getNomeTipo().ToLower();
                // A cheque entry is edited in the summary grid as a one-row list. That list
                // becomes selFinanceiroAdicionarEntrada, the list later passed on for TEF and
                // finalization.
                selFinanceiroAdicionarEntrada = new List<Movimento_Financeiro>() { selFormaPagamentoEntrada.ParcelaOnlyAtivo.FirstOrDefault().DetalheParcela };
                gridParcelasResumo.ItemsSource = selFinanceiroAdicionarEntrada;
                gridParcelasResumo.RefreshData();
                populeColumnGridResumo(selFormaPagamentoEntrada);

                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    gridParcelasResumo.selectFirstItem();
                }));
            }
            else if (selFormaPagamentoEntrada.isContaBancaria())
            {
                WindowsMode = MODE.DETALHE_ENTRADA;
                showWindowsMode();
                lygContaBancaria.Visibility = Visibility.Visible;
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    fillContaCorrente(selParcelaEntrada.DetalheParcela.Conta_Corrente);
                    setFocusContaBancaria();
                }));
            }
            else
                showResumoFormaPagamento();
        }

        private void tableViewFormaPagamentoEntrada_KeyUp(object sender, KeyEventArgs e)
        {
            tratarEnterShowDialog(e);
            if (e.Handled)
                return;
            if (e.Key.Equals(Key.Return))
                selectEntradaInGrid();
        }

        private void tableViewFormaPagamentoEntrada_RowDoubleClick(object sender, RowDoubleClickEventArgs e) => selectEntradaInGrid();

        private void btnConfirmar_Click(object sender, RoutedEventArgs e) => confirmDetail(true);

        /// <summary>
        /// Commits the edited row. If committing throws, the edit is cancelled, the message goes to
        /// the status bar, and the grid is refreshed to the stored values.
        /// </summary>
        private void tableViewParcelasResumo_ValidateRow(object sender, GridRowValidationEventArgs e)
        {
            try
            {
                object row = tableViewParcelasResumo.Grid.GetRow(e.RowHandle);
                if (row == null) return;

                var item = row as Movimento_Financeiro;

                tableViewParcelasResumo.CommitEditing();
            }
            catch (Exception ex)
            {
                tableViewParcelasResumo.CancelRowEdit();
                bStatus.Content = ex.getCompleteExceptionMessage();
                gridParcelasResumo.RefreshData();
            }
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e) => cancelFormaPagamentoRecebimento();

        /// <summary>
        /// Vencimento and Linha are always shown, together with the cheque columns for cheques or
        /// the carteira account for boletos. Whether they are editable follows
        /// permiteAlterarDetalheRecebimento.
        /// </summary>
        private void populeColumnGridResumo(FormaPagamento formaPagamento)
        {
            hideAllColumnGridParcelaResumo();
            setEditingColumnGridParcelaResumo(permiteAlterarDetalheRecebimento);

            gridParcelasResumo.Columns["Vencimento"].Visible =
                    gridParcelasResumo.Columns["Linha"].Visible = true;

            if (formaPagamento.isCheque())
            {
                gridParcelasResumo.Columns["Cheque_Numero"].Visible =
                    gridParcelasResumo.Columns["Cheque_Terceiro"].Visible =
                    gridParcelasResumo.Columns["Cheque_Conta"].Visible =
                    gridParcelasResumo.Columns["Cheque_Agencia"].Visible =
                    gridParcelasResumo.Columns["Banco__Codigo"].Visible = true;
            }
            else if (formaPagamento.isBoleto())
                gridParcelasResumo.Columns["Conta_Corrente_Carteira__Ide"].Visible = true;
        }

        /// <summary>
        /// Builds the main form's entries for the chosen installment and fills the
        /// interest/discount box. For DESCONTO it shows the sum of FormaPagamentoDesconto, for
        /// SEM_JUROS the box stays hidden, and for any other type it shows the sum of
        /// FormaPagamentoJuros. The calculated total comes from getValorTotal for the installment
        /// count, and the total label shows the typed amount.
        /// </summary>
        private void initResumoFormaPagamento()
        {
            selFinanceiroAdicionar = FormaPagamentoBLL.createListMovimentoFinanceiroResumoFormaPagamento(movimento, selFormaPagamento, selParcela);

            if (!selParcela.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.SEM_JUROS.toInt()))
                gbxResumo.Visibility = Visibility.Visible;

            if (selParcela.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.DESCONTO.toInt()))
            {
                lygJurosResumo.Visibility = lygTotalCalculado.Visibility = Visibility.Visible;
                lblJurosTitleResumo.Text = "desconto";
                lblJurosTotalResumo.Text = selFinanceiroAdicionar.Sum(i => i.FormaPagamentoDesconto).ToString("n2");
                lblTotalCalculado.Text = selFormaPagamento.getValorTotal(selParcela.Parcela).ToString("n2");
            }
            else if (selParcela.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.SEM_JUROS.toInt()))
            {
                lygJurosResumo.Visibility = lygTotalCalculado.Visibility = Visibility.Collapsed;
            }
            else
            {
                lygJurosResumo.Visibility = lygTotalCalculado.Visibility = Visibility.Visible;
                lblJurosTitleResumo.Text = "juros";
                lblJurosTotalResumo.Text = selFinanceiroAdicionar.Sum(i => i.FormaPagamentoJuros).ToString("n2");
                lblTotalCalculado.Text = selFormaPagamento.getValorTotal(selParcela.Parcela).ToString("n2");
            }

            lblTotalResumo.Text = txtValorReceber.getDecimalValue().ToString("n2");
        }

        /// <summary>
        /// Enters DETALHE_PARCELA and chooses the detail panel by form kind, in a fixed order.
        /// Cheque or parcelado opens an editable grid, card without TEF opens card fields, and
        /// customer credit opens the credit field. Bank account opens the account fields, and money
        /// in the quick flow opens the cash field. Any other form just shows its name and total and
        /// focuses Confirm. The entry box appears above whichever panel applies when the form
        /// requires an entry.
        /// </summary>
        private void showResumoFormaPagamento()
        {
            WindowsMode = MODE.DETALHE_PARCELA;
            lblTitleFormaPagamento.Text = "Resumo - " + selFormaPagamento.Descricao;
            lblTipoPagamentoResumo.Text = selFormaPagamento.getNomeTipo().ToLower();

            showWindowsMode();

            initResumoFormaPagamento();

            if (selFormaPagamento.ComEntradaObrigatoria)
            {
                gbxEntrada.Visibility = Visibility.Visible;
                lblResumoValorEntrada.Text = selFormaPagamento.getEntrada(selParcela.Parcela).ToString("n2");
            }

            if (selFormaPagamento.isChequeOrParcelado())
            {
                gridParcelasResumo.Visibility = gbxResumo.Visibility = Visibility.Visible;
                gridParcelasResumo.ItemsSource = selFinanceiroAdicionar;
                gridParcelasResumo.RefreshData();
                populeColumnGridResumo(selFormaPagamento);

                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    gridParcelasResumo.selectFirstItem();
                }));
            }
            else if (selFormaPagamento.isCartaoSemTef())
            {
                lygCartao.Visibility = gbxResumoDetalheParcela.Visibility = Visibility.Visible;
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    // A non-empty PrimeiraParcela is shown before DemaisParcela, joined by " + ".
                    // Otherwise only DemaisParcela is shown.
                    lblResumoParcelaDetalhe.Text = "parcela: " + (selParcela.PrimeiraParcela.isNotEmpty() ? selParcela.PrimeiraParcela + " + " : string.Empty) + selParcela.DemaisParcela;
                    lblResumoParcelaDetalheTotal.Text = selParcela.TotalFormat;

                    fillAdministradoraCartaoAndObject(selParcela.DetalheParcela.AdministradoraCartao);
                    setFocusCartao();
                }));
            }
            else if (selFormaPagamento.isCreditoCliente())
            {
                lygCreditoCliente.Visibility = Visibility.Visible;
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    txtValorCredito.focusAndSelectAll();
                }));
            }
            else if (selFormaPagamento.isContaBancaria())
            {
                lygContaBancaria.Visibility = gbxResumoDetalheParcela.Visibility = Visibility.Visible;
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    lblResumoParcelaDetalhe.Text = selFormaPagamento.getNomeTipo().ToLower();
                    lblResumoParcelaDetalheTotal.Text = selParcela.TotalFormat;

                    fillContaCorrente(selParcela.DetalheParcela.Conta_Corrente);
                    setFocusContaBancaria();
                }));
            }
            else if (selFormaPagamento.isDinheiro() && WindowsTipo.Equals(TIPO.RECEBIMENTO_RAPIDO))
            {
                lygDinheiroRapido.Visibility = Visibility.Visible;
                txtDinheiroRapido.EditValue = selFormaPagamento.ValorCondicao;
                // The remaining value is parsed back from the labels, so it relies on fillTotal
                // having run. With a total of 100.00 and 30.00 received it is 70.
                decimal valorRestante = lblValorTotal.Content.toDecimal() - lblValorRecebido.Content.toDecimal();

                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    txtDinheiroRapido.focusAndSelectAll();
                    fillFaltaTroco(Movimento_FinanceiroBLL.calcValorTrocoAoDigitar(valorRestante, txtDinheiroRapido.getDecimalValue(), selFormaPagamento, selParcela));
                }));
            }
            else
            {
                gbxOnlyForma.Visibility = Visibility.Visible;
                lblOnlyFormaNome.Text = selFormaPagamento.Descricao.ToLower();
                // Shows the sum of the built entries, which can differ from the typed amount when
                // the installment applies interest or discount.
                lblOnlyFormaValor.Text = selFinanceiroAdicionar.Sum(i => i.Valor).ToString("n2");

                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    btnConfirmar.Focus();
                }));
            }
        }

        /// <summary>
        /// Enter moves to the first form in the grid, deferred so the key finishes processing
        /// first. Any other key reprices the grid from the new amount.
        /// </summary>
        private void txtValorReceber_KeyUp(object sender, KeyEventArgs e)
        {
            tratarEnterShowDialog(e);
            if (e.Handled)
                return;

            if (e.Key.Equals(Key.Return))
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    gridFormaPagamento.selectFirstItem();
                }));
            else
                fillGridFormaPagamento();
        }

        /// <summary>
        /// Only TEF forms open the TEF dialog. For the main form the value passed as valorEntrada
        /// is the typed amount minus the remaining value, so typing 120 with 100 remaining passes
        /// 20; for an entry it is 0. The total sent always uses selParcela's installment count. A
        /// dialog that closes with false throws ExceptionFP carrying the TEF status, and
        /// confirmDetail shows it.
        /// </summary>
        private void checkIsTefAndShowAdm(FormaPagamento formaPagamento, bool entrada)
        {
            if (formaPagamento.isTef())
            {
                decimal valorEntrada = 0;

                if (!entrada)
                    valorEntrada = txtValorReceber.getDecimalValue() - movimento.getValorRestanteVenda;

                Movimento_Financeiro movimentoFinanceiroEntrada = entrada ? selFinanceiroAdicionarEntrada.FirstOrDefault() : selFinanceiroAdicionar.FirstOrDefault();

                SaidaUI_EnviarTEF oSaidaUI_EnviarTEF = new SaidaUI_EnviarTEF(movimento, formaPagamento, formaPagamento.getValorTotal(selParcela.Parcela), troco, ((Saida_Config)Login.get.PDV).VerificarContasVencidas, true, valorEntrada, false, false, movimentoFinanceiroEntrada);

                Window oWindowTef = App.criaWindow(oSaidaUI_EnviarTEF, this, null);
                if (!oWindowTef.ShowDialog().Value)
                    throw new ExceptionFP("Operação de TEF não autorizada." + Environment.NewLine + oSaidaUI_EnviarTEF.strStatus);
            }
        }

        /// <summary>
        /// Acts only when nothing remains to pay. A change entry is created and recorded for
        /// reverting unless the movement is only an exchange or already has a change or
        /// credit/refund entry. When change exists and the PDV config asks, the user must pick a
        /// change kind; cancelling reverts and throws. Finalization then runs, and the window
        /// closes on success, with DialogResult true only when shown as a dialog. Failure reverts
        /// the added entries to movimentoOriginal and rethrows.
        /// </summary>
        private void efetivaVenda(Movimento movimentoOriginal, bool executadoEmShowDialog = true)
        {
            if (movimento.getValorRestanteVenda.isLessThanEqualToZero())
            {
                if (movimento.isNotOnlyTroca() && !movimento.FinanceiroOnlyAtivos.Any(i => i.isTroco() || i.isGerarCreditoOrDevolveDinheiro()))
                    selFinanceiroAdicionarParaEfetivar.Add(MovimentoBLL.createTroco(movimento, movimento.getTrocoValor(), true));

                if ((movimento.FinanceiroOnlyAtivos.Any(i => i.isTroco()) || movimento.getTrocoValor().isGreaterThanZero()) && ((Saida_Config)Login.get.PDV).perguntarGerarCreditoDoTroco(movimento))
                {
                    using (TrocaSimplificadaPagamentoUI oTrocaSimplificadaPagamento = new TrocaSimplificadaPagamentoUI())
                    {
                        oTrocaSimplificadaPagamento.Owner = ownerWindow ?? this;
                        if (oTrocaSimplificadaPagamento.ShowDialog().Value)
                            troco = oTrocaSimplificadaPagamento.TipoPagamento;
                        else
                        {
                            Movimento_FinanceiroBLL.revertFinanceiroAdicionado(movimento, movimentoOriginal, selFinanceiroAdicionarParaEfetivar);
                            throw new ExceptionFP("Escolha uma opção de troco.");
                        }
                    }
                }
                try
                {
                    MovimentoBLL.EfetivaSaidaPeloOutrosPdv(movimento, troco, movimento.getTrocoValor(), verificarEstoqueAoEfetivar);

                    if (executadoEmShowDialog) DialogResult = true;
                    Close();
                }
                catch (Exception)
                {
                    Movimento_FinanceiroBLL.revertFinanceiroAdicionado(movimento, movimentoOriginal, selFinanceiroAdicionarParaEfetivar);
                    throw;
                }
            }
        }

        /// <summary>
        /// A deep clone is taken before any change so the BLL can compare or restore against it.
        /// Only ExceptionFP is shown here; other exceptions still pass through finally and
        /// propagate. Confirming a parcela adds the entries, tries to finalize, and otherwise
        /// returns to NONE with the new remaining value. Confirming an entry stores its details and
        /// moves on to the main form's summary. The finally block hides any splash screen and
        /// prints any pending TEF cancellation in every case.
        /// </summary>
        private void confirmDetail(bool creditoViaConfirmar = false)
        {
            Movimento _movimento = movimento.deepCloneByExpressionTree();
	        try
            {
	            try
	                {
                    isValidForCreditoCliente(creditoViaConfirmar);

                    if (WindowsMode.Equals(MODE.DETALHE_PARCELA))
                    {
                        // TEF runs before the credit-limit check and the database check. Throwing
                        // there stops the confirmation before any entry is added.
                        checkIsTefAndShowAdm(selFormaPagamento, false);

                        if (Login.get.ModoBridge)
                            App.setSplashScreen("Verificando as informações de crédito do cliente no servidor...", true);

                        Cli_ForBLL.verificaLimiteCreditoAndAtrasoAndSpcNoServidor(movimento, selFormaPagamento, selFormaPagamento.getValorTotal(selParcela.Parcela));

                        // Checks in the database that the movement has not been finalized
                        // elsewhere before entries are added.
                        MovimentoBLL.validEfetivadoDb(movimento.Ide);

                        if (Login.get.ModoBridge)
                            App.hideSplashScreen();

                        // A separate copy, because efetivaVenda may append a change entry to this
                        // list while selFinanceiroAdicionar keeps only the form's own entries.
                        selFinanceiroAdicionarParaEfetivar = new List<Movimento_Financeiro>(selFinanceiroAdicionar);

                        if (WindowsTipo.Equals(TIPO.RECEBIMENTO_RAPIDO) && selFormaPagamento.isDinheiro())
                            selFormaPagamento.ValorRecebidoDinheiro = txtDinheiroRapido.getDecimalValue();

                        Movimento_FinanceiroBLL.addMovimentoFinanceiroToMovimentoAndEfetivar(movimento, _movimento, selFinanceiroAdicionarParaEfetivar, selFinanceiroAdicionar,
                                                                                            selFinanceiroAdicionarEntrada, selFormaPagamento, selParcela,
                                                                                            selFormaPagamentoEntrada, selParcelaEntrada, txtCartao_Numero.DisplayText, txtContaBancariaData.getDateTimeValue(),
                                                                                            txtDinheiroRapido.getDecimalValue());

                        efetivaVenda(movimento);

                        // When efetivaVenda did not close the window because a balance remains,
                        // the quick flow still closes here with DialogResult true after one
                        // confirmation.
                        if (WindowsTipo.Equals(TIPO.RECEBIMENTO_RAPIDO) && !DialogResult.GetValueOrDefault())
                        { 
                            DialogResult = true;
                            Close();
                        }

                        // Partial payment in the full flow leaves the window open in NONE, ready
                        // for the next form.
                        lblTitleFormaPagamento.Text = "Selecione uma forma de pagamento ao lado";
                        WindowsMode = MODE.NONE;
                        showWindowsMode();
                        fillTotal();
                        // Deferred so the amount shows the new remaining value, unclamped, after
                        // the layout change. The form grid is repriced from it.
                        this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                        {
                            txtValorReceber.EditValue = movimento.getValorRestanteVenda;
                            txtValorReceber.focusAndSelectAll();
                            fillGridFormaPagamento();
                        }));
                    }
                    else if (WindowsMode.Equals(MODE.DETALHE_ENTRADA))
                    {
                        // Writes the card number and bank date into the entry installment's detail
                        // before the TEF step for the entry.
                        selFormaPagamentoEntrada.fillDetalheFormaPagamentoEntrada(selParcelaEntrada, txtCartao_Numero.DisplayText.ToString(), 1, txtContaBancariaData.getDateTimeValue());
                        checkIsTefAndShowAdm(selFormaPagamentoEntrada, true);
                        showResumoFormaPagamento();
                    }

                    // Clears the credit field after either branch succeeds, so a used barcode is
                    // not left in it.
                    txtValorCredito.EditValue = string.Empty;
                }
                catch (ExceptionFP ex) { showMessageErroWindow(ex.getCompleteExceptionMessage()); }
            }
            finally
            {
	            if (Login.get.ModoBridge)
		            App.hideSplashScreen();
		        
	            PrintTefBLL.printCancelamentoTEF();
	        }
        }

        /// <summary>
        /// Editing the bank code reloads the bank name for that row. For cheque or parcelado forms
        /// with more than one row, an edit on the first row (handle 0) is copied to the other rows.
        /// The flag tells the BLL whether the cheque number column was the one edited. Errors go to
        /// the status bar.
        /// </summary>
        private void tableViewParcelasResumo_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                if(e.Cell.Property.Equals("Banco__Codigo"))
                {
                    object row = tableViewParcelasResumo.Grid.GetRow(e.RowHandle);
                    if (row == null) return;

                    var item = row as Movimento_Financeiro;

                    item.Banco.Nome = BancoBLL.get(item.Banco.Codigo).Nome;
                }

                if (selFormaPagamento.isChequeOrParcelado() && e.RowHandle.isZero() && selFinanceiroAdicionar.Count > 1)
                    Movimento_FinanceiroBLL.replicarPrimeiraLinhaDemais(selFinanceiroAdicionar, e.Cell.Property.Equals("Cheque_Numero"));

                gridParcelasResumo.RefreshData();
            }
            catch (Exception ex) { bStatus.Content = ex.getCompleteExceptionMessage(); }
        }

        /// <summary>
        /// Owner for the change-kind dialog opened by efetivaVenda; when null, this window is used.
        /// </summary>
        private Window ownerWindow = null;

        /// <summary>
        /// Runs only for forms with SolicitarCliente when no PDV is configured or the movement
        /// still has the PDV's default client. The movement must not be finalized or merged. A
        /// chosen client replaces the movement's client and the totals are refreshed. The client's
        /// notes are shown later at ContextIdle when the client code is neither 0 nor 1, is not the
        /// default, and has notes. Any SPC situation is shown afterwards. Cancelling the search
        /// throws ExceptionFP.
        /// </summary>
        public void checkInformarCliente(Window owner)
        {
            if (selFormaPagamento.SolicitarCliente && (Login.get.PDV == null || movimento.Cli_For.Ide.Equals(((Saida_Config)Login.get.PDV).ClientePadrao)))
            {
                MovimentoBLL.validMovimentoEfetivadoOuMesclado(movimento, false);

                CRM.Cliente_SearchUI oCliente_SearchUI = new CRM.Cliente_SearchUI(new Cli_For(), movimento, false, false, Cli_For.TIPO.AMBOS, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.RECEBIMENTO_PDV, false);
                oCliente_SearchUI.Owner = owner;
                if (oCliente_SearchUI.ShowDialog().Value)
                {
                    MovimentoBLL.changeClienteMovimento(movimento, oCliente_SearchUI.selectedObject, ((Saida_Config)Login.get.PDV).VerificarEstoque, true);
                    fillTotal();
                    
                    if (Login.get.PDV != null && Login.get.PDV.ExibirObsCliente && movimento.Cli_For.Codigo.isNotZero() && !movimento.Cli_For.Codigo.Equals(1) && !movimento.Cli_For.Ide.Equals(((Saida_Config)Login.get.PDV).ClientePadrao) && movimento.Cli_For.Obs.isNotEmpty())
                        this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(() =>
                        {
                            WinUIMessageBox.Show(Window.GetWindow(this), movimento.Cli_For.Obs, string.Empty, MessageBoxButton.OK);
                        }));

                    this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                    {
                        if (movimento.Cli_For.isValidConsultaSpc)
                            showMessageErroWindow(Cli_ForBLL.getSituacaoConsultaSpcCliente(movimento.Cli_For));
                    }));
                }
                else
                    throw new ExceptionFP("Selecione um cliente");
            }
        }

        /// <summary>
        /// Closing is cancelled while the movement has a TEF entry, is not finalized and has
        /// nothing left to pay; the status bar explains why the window stays open.
        /// </summary>
        private void ThemedWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (Movimento_FinanceiroBLL.valExisteTEF(movimento) && movimento.isNotEfetivado() && movimento.getValorRestanteVenda.isLessThanEqualToZero())
            {
                e.Cancel = true;
                bStatus.Content = "Operação TEF já foi efetivada";
            }
        }

        /// <summary>
        /// Restarts the quick flow from the form the caller supplied, going through the same
        /// validation and tile logic as a grid selection.
        /// </summary>
        private void showRecebimentoRapidoInicio()
        {
            selFormaPagamento = this.selFormaPagamentoRecebimentoRapido;
            fillTilesFormaPagamentoSelecoinada();
        }

        /// <summary>
        /// Opens the administrator search as a modal dialog and then applies its selectedObject to
        /// the current installment, whether or not a choice was made.
        /// </summary>
        private void callSearchAdmCartao(string start_filtro)
        {
            using (AdministradoraCartaoUI_Search oAdministradoraCartaoUI_Search = new AdministradoraCartaoUI_Search(start_filtro))
            {
                oAdministradoraCartaoUI_Search.ShowDialog();
                fillAdministradoraCartaoAndObject(oAdministradoraCartaoUI_Search.selectedObject);
            }
        }

        /// <summary>
        /// In DETALHE_ENTRADA the administrator goes to the entry installment, otherwise to the
        /// main one. A code of 0 shows an empty code field.
        /// </summary>
        private void fillAdministradoraCartaoAndObject(AdministradoraCartao obj)
        {
            if (WindowsMode.Equals(MODE.DETALHE_ENTRADA))
                selParcelaEntrada.DetalheParcela.AdministradoraCartao = obj;
            else
                selParcela.DetalheParcela.AdministradoraCartao = obj;
            this.txtAdministradoraCartao__Codigo.EditValue = obj.Codigo.isNotZero() ? obj.Codigo.ToString() : string.Empty;

            this.lblAdminstradorCartao__Nome.Label = obj.Nome;
        }

        private void searchAdmCartao_Click(object sender, RoutedEventArgs e) => callSearchAdmCartao(txtAdministradoraCartao__Codigo.DisplayText);

        /// <summary>
        /// Leaving the code field looks the typed code up and applies the result to the current
        /// installment.
        /// </summary>
        private void txtCodAdmCartao_LostFocus(object sender, RoutedEventArgs e) => fillAdministradoraCartaoAndObject(AdministradoraCartaoBLL.get(txtAdministradoraCartao__Codigo.getIntValue()));

        /// <summary>
        /// Spinning down opens the search instead of changing the number.
        /// </summary>
        private void txtCodAdmCartao_Spin(object sender, SpinEventArgs e)
        {
            if (!e.IsSpinUp)
            {
                callSearchAdmCartao(txtAdministradoraCartao__Codigo.DisplayText);
                e.Handled = true;
            }
        }

        private void txtCartao_Numero_KeyUp(object sender, KeyEventArgs e)
        {
            tratarEnterShowDialog(e);
            if (e.Handled)
                return;

            if (e.Key.Equals(Key.Return))
                confirmDetail();
        }

        /// <summary>
        /// Enter moves on to the card number and Down opens the administrator search.
        /// </summary>
        private void txtAdministradoraCartao__Codigo_KeyUp(object sender, KeyEventArgs e)
        {
            tratarEnterShowDialog(e);
            if (e.Key.Equals(Key.Return))
                txtCartao_Numero.focusAndSelectAll();
            else if (e.Key.Equals(Key.Down))
                callSearchAdmCartao(txtAdministradoraCartao__Codigo.DisplayText);
        }

        private void callSearchContaCorrente(string start_filtro)
        {
            using (ContaBancariaUISearch oContaBancariaUISearch = new ContaBancariaUISearch(start_filtro))
            {
                oContaBancariaUISearch.ShowDialog();
                fillContaCorrente(oContaBancariaUISearch.selectedObject);
            }
        }

        /// <summary>
        /// Same routing as the card administrator: entry installment in DETALHE_ENTRADA, main
        /// installment otherwise. The code is shown only when the account has an Ide.
        /// </summary>
        private void fillContaCorrente(ContaBancaria contaBancaria)
        {
            if (WindowsMode.Equals(MODE.DETALHE_ENTRADA))
                selParcelaEntrada.DetalheParcela.Conta_Corrente = contaBancaria;
            else
                selParcela.DetalheParcela.Conta_Corrente = contaBancaria;
            this.txtContaBancaria__Codigo.EditValue = contaBancaria.Ide.isNotEmpty() ? contaBancaria.Codigo.ToString() : string.Empty;

            this.lblContaBancaria__Nome.Label = contaBancaria.Nome;
        }

        private void txtContaCorrente_LostFocus(object sender, RoutedEventArgs e) => fillContaCorrente(ContaBancariaBLL.get(Entity.Extensions.getIntValue(txtContaBancaria__Codigo)));

        private void searchContaCorrente_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            callSearchContaCorrente(txtContaBancaria__Codigo.Text);
        }

        /// <summary>
        /// Down opens the account search and Enter moves to the date field, whose Enter confirms.
        /// </summary>
        private void txtContaBancaria__Codigo_KeyUp(object sender, KeyEventArgs e)
        {
            tratarEnterShowDialog(e);
            if (e.Handled)
                return;

            if (e.Key.Equals(Key.Down))
                callSearchContaCorrente(txtContaBancaria__Codigo.DisplayText);
            else if (e.Key.Equals(Key.Return))
                this.txtContaBancariaData.focusAndSelectAll();

        }

        private void txtContaBancariaData_KeyUp(object sender, KeyEventArgs e)
        {
            tratarEnterShowDialog(e);
            if (e.Handled)
                return;

            if (e.Key.Equals(Key.Return))
                confirmDetail();
        }

        /// <summary>
        /// In entry mode the credit to pay is the main form's entry value for the chosen
        /// installment; otherwise it is the typed amount.
        /// </summary>
        private decimal getValorPagarCredito() => WindowsMode.Equals(MODE.DETALHE_ENTRADA) ? selFormaPagamento.getEntrada(selParcela.Parcela) : txtValorReceber.getDecimalValue();

        /// <summary>
        /// When no active entry is left, the screen is reset as a cancel would reset it; otherwise
        /// the summary grid is rebound. In both cases the totals are refreshed and the form grid is
        /// repriced.
        /// </summary>
        private void showAfterDeleteMovimentoFinanceiro()
        {
	        if (!movimento.FinanceiroOnlyAtivos.Any()) cancelFormaPagamentoRecebimento();
	        else
	        {
		        gridParcelasResumo.ItemsSource = movimento.FinanceiroOnlyAtivos;
                gridParcelasResumo.RefreshData();
	        }
	        fillTotal();
            fillGridFormaPagamento();
        }

        /// <summary>
        /// Recomputes the shortfall or change on each keystroke from the label totals and the cash
        /// typed. Enter confirms.
        /// </summary>
        private void txtDinheiroRapido_KeyUp(object sender, KeyEventArgs e)
        {
            tratarEnterShowDialog(e);
            if (e.Handled)
                return;

            decimal valorRestante = lblValorTotal.Content.toDecimal() - lblValorRecebido.Content.toDecimal();

            if (e.Key.Equals(Key.Return))
                confirmDetail();
            else
                fillFaltaTroco(Movimento_FinanceiroBLL.calcValorTrocoAoDigitar(valorRestante, txtDinheiroRapido.getDecimalValue(), selFormaPagamento, selParcela));
        }

        /// <summary>
        /// Once the window has rendered, the first key is no longer skipped, even if no KeyUp
        /// arrived during construction.
        /// </summary>
        private void ThemedWindow_ContentRendered(object sender, EventArgs e) => skipKeyInitializeWindow = false;

        /// <summary>
        /// Works only in the summary grid of a movement that is not finalized. Shift+Delete removes
        /// all financial entries and Delete removes the selected one. Errors go to the status bar.
        /// </summary>
        private void tableViewParcelasResumo_KeyUp(object sender, KeyEventArgs e)
        {
	        if (WindowsMode.Equals(MODE.FORMAS_LANCADA_GRID) && e.Key.Equals(Key.Delete) && Keyboard.Modifiers == ModifierKeys.Shift && movimento.isNotEfetivado())
	        {
		        try
		        {
			        MovimentoBLL.removeAllFinanceiro(movimento, true);
			        showAfterDeleteMovimentoFinanceiro();
		        }
		        catch (Exception ex) { bStatus.Content = ex.getCompleteExceptionMessage(); }
	        }
	        else if (WindowsMode.Equals(MODE.FORMAS_LANCADA_GRID) && e.Key.Equals(Key.Delete) && movimento.isNotEfetivado())
	        {
		        try
		        {
			        MovimentoBLL.removeFinanceiro(movimento, gridParcelasResumo.getIdeFromSelectedItemAndValidateRow("Ide"), true);
			        showAfterDeleteMovimentoFinanceiro();
		        }
		        catch (Exception ex) { bStatus.Content = ex.getCompleteExceptionMessage(); }
	        }
        }

        /// <summary>
        /// An entry paid with customer credit is validated against the entry or first-installment
        /// value. A main credit form is validated against the typed amount. An empty mask tells the
        /// validator that the field holds a barcode, not a value.
        /// </summary>
        private void isValidForCreditoCliente(bool creditoViaConfirmar)
        {
            if (WindowsMode.Equals(MODE.DETALHE_ENTRADA) && selFormaPagamentoEntrada.isCreditoCliente())
                Financeiro_ContaBLL.isValidRecebimentoCreditoValor(movimento, selFormaPagamento.getEntradaOuPrimeiraParcela(selParcela.getParcelaNotZero), txtValorCredito.Mask.isEmpty(), txtValorCredito.DisplayText, listHistoryCodes, creditoViaConfirmar);
            else if (selFormaPagamento.isCreditoCliente())
                Financeiro_ContaBLL.isValidRecebimentoCreditoValor(movimento, txtValorReceber.getDecimalValue(), txtValorCredito.Mask.isEmpty(), txtValorCredito.DisplayText, listHistoryCodes, creditoViaConfirmar);
        }

        /// <summary>
        /// Does nothing while the credit field is empty. Enter confirms the value in value mode
        /// (mask set) or treats the text as a barcode in barcode mode. The plus key, on the main or
        /// numeric keypad, toggles between the two modes. Errors go to the status bar and focus
        /// returns to the field with its text selected.
        /// </summary>
        public void atalhosTxtValorCredito(Key key)
        {
            try
            {
                if (txtValorCredito.DisplayText.isNotEmpty())
                {
                    if (key.Equals(Key.Return) && txtValorCredito.Mask.isNotEmpty())
                        confirmDetail();
                    else if (key.Equals(Key.Return))
                        confirmCodebarCredito();
                    else if (key.Equals(Key.OemPlus) || key.Equals(Key.Add))
                        configValorCredito();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
                txtValorCredito.Focus();
                txtValorCredito.SelectAll();
            }
        }

        /// <summary>
        /// The code is validated for duplicates against the client and listHistoryCodes and
        /// recorded before confirming, so the same code is not accepted twice in this window.
        /// </summary>
        private void confirmCodebarCredito()
        {
            try
            {
                Financeiro_Conta.validCreditoClienteDuplicidadeCodigoBarra(txtValorCredito.DisplayText, movimento.Cli_For, listHistoryCodes, getValorPagarCredito(), true);
                listHistoryCodes.Add(txtValorCredito.DisplayText);
                confirmDetail();
            }
            catch (Exception) { throw; }
        }

        private void txtValorCredito_KeyUp(object sender, KeyEventArgs e) => atalhosTxtValorCredito(e.Key);

        /// <summary>
        /// Barcode mode: no mask, editable and empty.
        /// </summary>
        private void resetForCodigoBarraInputValorCredito()
        {
            txtValorCredito.Mask = "";
            txtValorCredito.IsEnabled = true;
            txtValorCredito.EditValue = string.Empty;
            txtValorCredito.MaskType = DevExpress.Xpf.Editors.MaskType.None;
        }

        /// <summary>
        /// The first toggle switches to a read-only numeric value equal to the credit to pay; the
        /// next toggle returns to barcode input with focus.
        /// </summary>
        private void configValorCredito()
        {
            if (txtValorCredito.Mask.isEmpty())
            {
                txtValorCredito.Mask = "n2";
                txtValorCredito.EditValue = getValorPagarCredito();
                txtValorCredito.IsEnabled = false;
                txtValorCredito.MaskType = DevExpress.Xpf.Editors.MaskType.Numeric;
            }
            else
            {
                resetForCodigoBarraInputValorCredito();
                txtValorCredito.focusAndSelectAll();
            }
        }
    }
}
