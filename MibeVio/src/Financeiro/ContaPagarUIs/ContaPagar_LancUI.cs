/*
 * Windows form that creates and edits an accounts-payable entry (Financeiro_Conta), kept in
 * selObj, which every fill method reads and saveForm writes into. The constructor first builds a
 * blank form through initializeWindow and clearForm, then installs the caller's entry; if that
 * entry has an Ide, fillForm loads every control from it. The Filial, Cliente, plano de conta,
 * centro de custo and CFOP lookups each follow one pattern: a fill method shows the code and name,
 * LostFocus reloads by the typed code, and the Down arrow or a button opens a search dialog whose
 * pick is stored and shown. saveForm copies all fields, adds fixed payable, normal and analytic
 * markers, and saves through Financeiro_ContaBLL. The herdaCCMov flag changes how the value is
 * edited, mirrors it into the paid total, hides Novo and closes the dialog after a save.
 */
using BLL;
using Entity;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static Entity.PlanoConta3;
using Entity.Configs;
using Util.Extensions;

namespace MibeVio.Financeiro.ContaPagarUIs {
    /// <summary>
    /// Interaction logic for ContaPagar_LancUI.xaml
    /// </summary>
    public partial class ContaPagar_LancUI : DevExpress.Xpf.Ribbon.DXRibbonWindow, IDisposable {

        #region Members
        /// <summary>
        /// The entry being edited. The fill methods dereference it and its Filial, Cliente,
        /// Plano_Conta and Centro_Custo, so it must not be null. clearForm resets it to a new
        /// Financeiro_Conta, and the constructor replaces it with the caller's object.
        /// </summary>
        public Financeiro_Conta selObj;
        /// <summary>
        /// CFOP chosen for the DFe section, held apart from selObj. fillCfop displays it, but
        /// saveForm stores only the code typed in txtCFOPDfe into CfopDfe, not this object.
        /// </summary>
        private Cfop selCfop = new Cfop();

        /// <summary>
        /// Parameterless delegate type, so that a TextEdit's SelectAll can be handed to
        /// Dispatcher.BeginInvoke, which takes a Delegate.
        /// </summary>
        private delegate void SimpleDelegate();
        #endregion

        #region Instance

        /// <summary>
        /// When true, txtValor stays enabled whatever the situation and the paid value mirrors
        /// txtValor. For a loaded entry the Novo button is also hidden, and a successful save sets
        /// DialogResult to true.
        /// </summary>
        private bool herdaCCMov = false;
        public ContaPagar_LancUI(Financeiro_Conta finc, bool herdaCCMov = false) {

            // Order matters here: initializeWindow runs clearForm on a fresh blank entry, and only
            // afterwards is the caller's entry installed and loaded. A passed entry with an empty
            // Ide therefore leaves the controls blank, while selObj still points to that passed
            // object.
            initializeWindow();

            try {
                selObj = finc;
                // selCfop is taken from the entry before fillForm runs, because fillCfop displays
                // selCfop rather than selObj.Cfop.
                selCfop = selObj.Cfop;
                this.herdaCCMov = herdaCCMov;

                fillForm();

                this.bStatus.Content = string.Empty;

                // The handler is registered on the TextEdit class itself, so WPF runs it for every
                // TextEdit that gains focus, not only the editors of this window.
                EventManager.RegisterClassHandler(typeof(DevExpress.Xpf.Editors.TextEdit),
                    UIElement.GotFocusEvent, new RoutedEventHandler((s, e) => {
                        DevExpress.Xpf.Editors.TextEdit senderTb = s as DevExpress.Xpf.Editors.TextEdit;
                        SimpleDelegate delegateSimple = senderTb.SelectAll;
                        // SelectAll is queued on the dispatcher instead of being called inside the
                        // GotFocus handler, so it runs after the focus change has been processed.
                        senderTb.Dispatcher.BeginInvoke(delegateSimple);
                    }));

            } catch (Exception er) {
                // Any failure while loading is shown in the status bar instead of escaping the
                // constructor, so the window can still open with partly filled controls.
                this.bStatus.Content = Extensions.getExceptionMessage(er);

            }
        }

        private void initializeWindow() {
            App.valCurrentUserActive();
            InitializeComponent();

            // Permission for the Conta_Pagar screen is checked as a form before the access is
            // written to the log.
            CommonBLL.valPermissao(Tela.Conta_Pagar, Tipo.FORMULARIO);
            LogBLL.save(Tipo.FORMULARIO, Tela.Conta_Pagar.logAcessou(), Tela.Conta_Pagar);

            // The freight combo must be filled from the MODALIDADE_FRETE enum before clearForm
            // runs, because clearForm selects the item whose int value is 0.
            cbModalidadeFrete.Items.AddRange(Util.Enum<Financeiro_Conta.MODALIDADE_FRETE>.toItemCombobox.ToArray());
            clearForm();
        }

        /// <summary>
        /// Empty, because the window holds nothing to release. The interface only lets the window
        /// be wrapped in a using block, the same way this form wraps the dialogs it opens.
        /// </summary>
        public void Dispose() {
        }
        #endregion

        #region Methods

        #region Clear/Save/fill

        /// <summary>
        /// Resets the window to a new, unsaved entry. Controls get empty text or 0.00, and selCfop
        /// and selObj become new objects. The fill methods then redraw the lookups from those empty
        /// objects, which blanks their code boxes.
        /// </summary>
        private void clearForm() {

            bStatus.Content = string.Empty;

            selCfop = new Cfop();

            this.txtDescricao.EditValue = string.Empty;
            this.txtEmissao.EditValue = null;
            this.txtVencimento.EditValue = null;
            this.txtCompetencia.EditValue = string.Empty;
            this.txtFatura.EditValue = string.Empty;
            this.txtSequencia.EditValue = string.Empty;
            this.txtControle.EditValue = string.Empty;
            this.txtDesconto.EditValue = 0.00m;
            this.txtJuros.EditValue = 0.00m;
            this.txtMulta.EditValue = 0.00m;
            this.txtValor.EditValue = 0.00m;
            this.txtValor_Final.EditValue = 0.00m;
            this.txtValor_Quitado.EditValue = 0.00m;
            this.cbSituacao.SelectedIndex = 0;
            this.chkConfirmacaoEntregue.IsChecked = false;

            this.txtNotaEntrada.EditValue = string.Empty;
            this.txtModeloDfe.EditValue = string.Empty;
            this.txtSerieDfe.EditValue = string.Empty;
            // Subserie is cleared like the other DFe text fields; the empty statement after it has
            // no effect.
            this.txtSubserieDfe.EditValue = string.Empty; ;
            this.txtChaveDfe.EditValue = string.Empty;
            this.txtCFOPDfe.EditValue = string.Empty;
            this.dxliCFOP__Nome.Label = string.Empty;
            
            this.txtEmissaoDfe.EditValue = string.Empty;
            this.txtDataEntradaDfe.EditValue = string.Empty;
            
            this.cbModalidadeFrete.selectIndexFromIntValue(0);
            
            this.txtCstIcms.EditValue = string.Empty;
            this.txtBcIcmsStDfe.EditValue = 0.00m;
            this.txtValorIcmsStDfe.EditValue = 0.00m;
            this.txtBcIcmsDfe.EditValue = 0.00m;
            this.txtValorIcmsDfe.EditValue = 0.00m;
            this.txtIcmsPercDfe.EditValue = 0.00m;
            this.txtValorOutrosDfe.EditValue = 0.00m;
            this.txtValorDescontoDfe.EditValue = 0.00m;
            this.txtValorFreteDfe.EditValue = 0.00m;
            this.txtValorSeguroDfe.EditValue = 0.00m;
            this.txtValorTotalDfe.EditValue = 0.00m;
            this.txtValorIsencaoDfe.EditValue = 0.00m;
            
            // selObj is replaced after the controls are reset and before the fill calls, because
            // fillFilial, fillCliente, fillPlano, fillCentroCusto and fillSituacao all read from
            // it.
            selObj = new Financeiro_Conta();

            fillFilial();
            fillCliente();
            fillPlano();
            fillCentroCusto();

            // With every amount at zero, the final value recomputes to 0. The paid value is zeroed
            // only if the selected situation is ABERTO.
            fillCalculeTotal();

            fillSituacao();

            // A new entry starts with txtValor editable.
            setEnableValoresFields(true);
        }

        /// <summary>
        /// Copies every control into selObj, saves it and reports the outcome in the status bar. A
        /// parse or BLL exception anywhere in this block stops the save and its message is shown
        /// instead.
        /// </summary>
        private void saveForm() {
            bStatus.Content = string.Empty;

            try {

                selObj.Descricao = txtDescricao.DisplayText;
                selObj.Emissao = this.txtEmissao.getDateTimeValue();
                selObj.Vencimento = this.txtVencimento.getDateTimeValue();
                selObj.DataCompetencia = this.txtCompetencia.getDateTimeValue();
                selObj.Fatura = this.txtFatura.DisplayText;
                selObj.Sequencia = this.txtSequencia.getIntValue();
                selObj.NotaEntrada = this.txtNotaEntrada.getIntValue();
                selObj.Valor = this.txtValor.getDecimalValue();
                selObj.Desconto = this.txtDesconto.getDecimalValue();
                selObj.Juros = this.txtJuros.getDecimalValue();
                selObj.Multa = this.txtMulta.getDecimalValue();
                selObj.Valor_Final = this.txtValor_Final.getDecimalValue();
                selObj.Situacao = this.cbSituacao.getStringValue();
                selObj.Controle = this.txtControle.getIntValue();
                // Quitacao comes from txtPagamento, which fillSituacao clears while the situation
                // is ABERTO.
                selObj.Quitacao = this.txtPagamento.getDateTimeValue();
                selObj.ConfirmacaoEntregue = chkConfirmacaoEntregue.IsChecked.toBool();

                selObj.ModeloDfe = this.txtModeloDfe.getIntValue();
                selObj.SerieDfe = txtSerieDfe.DisplayText;
                selObj.SubserieDfe = txtSubserieDfe.DisplayText;
                selObj.ChaveDfe = txtChaveDfe.DisplayText;
                // The CFOP code is read from the text box, not from selCfop.
                selObj.CfopDfe = txtCFOPDfe.getIntValue();
                
                // Only the date part of the DFe emission is kept, while the entry date and time
                // below keep their time.
                selObj.EmissaoDfe = txtEmissaoDfe.getDateTimeValue().Date;
                selObj.DataHoraEntradaDfe = txtDataEntradaDfe.getDateTimeValue();
                selObj.ModalidadeFreteDfe = this.cbModalidadeFrete.getIntValue();
                
                selObj.CstIcmsDfe = this.txtCstIcms.getIntValue();
                selObj.BcIcmsStDfe = this.txtBcIcmsStDfe.getDecimalValue();
                selObj.ValorIcmsStDfe = this.txtValorIcmsStDfe.getDecimalValue();
                selObj.BcIcmsDfe = this.txtBcIcmsDfe.getDecimalValue();
                selObj.ValorIcmsDfe = this.txtValorIcmsDfe.getDecimalValue();
                selObj.IcmsPercDfe = this.txtIcmsPercDfe.getDecimalValue();
                selObj.ValorOutrosDfe = this.txtValorOutrosDfe.getDecimalValue();
                selObj.ValorDescontoDfe = this.txtValorDescontoDfe.getDecimalValue();
                selObj.ValorFreteDfe = this.txtValorFreteDfe.getDecimalValue();
                selObj.ValorSeguroDfe = this.txtValorSeguroDfe.getDecimalValue();
                selObj.ValorTotalDfe = this.txtValorTotalDfe.getDecimalValue();
                selObj.ValorIsencaoDfe = this.txtValorIsencaoDfe.getDecimalValue();

                // These three markers are written on every save, so this form always records a
                // payable, normal, analytic entry whatever the loaded object held.
                selObj.Pagar_Receber = Financeiro_Conta.PAGAR_RECEBER.PAGAR.toStringDescription();
                selObj.Tipo = Financeiro_Conta.TIPO.NORMAL.toStringDescription();
                selObj.Tipo_Conta = Financeiro_Conta.TIPO_CONTA.ANALITICO.toStringDescription();

                Financeiro_ContaBLL.saveContaPagar(selObj);

                bStatus.Content = "Gravado com sucesso!";

                // A non-empty Ide after saving triggers a reload from the BLL, so selObj then
                // holds the stored state. The controls themselves are not refilled from it.
                if (selObj.Ide.isNotEmpty()) selObj = Financeiro_ContaBLL.get(selObj.Ide);
                // Setting DialogResult closes a window opened with ShowDialog and returns true to
                // its caller. This happens only in herdaCCMov mode.
                if (herdaCCMov) DialogResult = true;

            } catch (Exception er) {
                bStatus.Content = Extensions.getExceptionMessage(er);
            }
        }

        /// <summary>
        /// Fills the controls only when selObj has an Ide. For an entry without one, the blank
        /// state from clearForm remains.
        /// </summary>
        private void fillForm() {

            if (selObj.Ide.isNotEmpty()) {

                fillFilial();
                fillCliente();
                fillPlano();
                fillCentroCusto();
               
                this.txtDescricao.EditValue = selObj.Descricao;
                this.txtEmissao.EditValue = selObj.Emissao;
                this.txtVencimento.EditValue = selObj.Vencimento;
                
                // A default date is not shown, so the competency field stays empty instead of
                // displaying that date.
                if (!selObj.DataCompetencia.isDefaultDate())
                    this.txtCompetencia.EditValue = selObj.DataCompetencia;

                this.txtFatura.EditValue = selObj.Fatura;
                // Zero numbers are shown as empty text. For example, Sequencia 0 shows "" and
                // Sequencia 3 shows "3"; Nota Entrada and Controle follow the same rule.
                this.txtSequencia.EditValue = selObj.Sequencia.isZero() ? string.Empty : selObj.Sequencia.ToString();
                this.txtNotaEntrada.EditValue = selObj.NotaEntrada.isZero() ? string.Empty : selObj.NotaEntrada.ToString();
                this.txtValor.EditValue = selObj.Valor;

                this.txtDesconto.EditValue = selObj.Desconto;
                this.txtJuros.EditValue = selObj.Juros;
                this.txtMulta.EditValue = selObj.Multa;
                this.txtValor_Final.EditValue = selObj.Valor_Final;
                this.txtValor_Quitado.EditValue = selObj.Valor_Quitado;
                
                this.txtModeloDfe.EditValue = selObj.ModeloDfe;
                this.txtSerieDfe.EditValue = selObj.SerieDfe;
                this.txtSubserieDfe.EditValue = selObj.SubserieDfe;
                this.txtChaveDfe.EditValue = selObj.ChaveDfe;
                
                // Shows selCfop, which the constructor took from selObj.Cfop.
                fillCfop();
                
                this.cbModalidadeFrete.selectIndexFromIntValue(selObj.ModalidadeFreteDfe);
                
                this.txtCstIcms.EditValue = selObj.CstIcmsDfe;

                // The DFe dates are cleared first because the lines below set them only when they
                // are not default. Without the clear, a value already in the control would remain.
                this.txtEmissaoDfe.Clear();
                this.txtDataEntradaDfe.Clear();

                if (selObj.EmissaoDfe.isNotDefaultDate())
                    this.txtEmissaoDfe.EditValue = selObj.EmissaoDfe;

                if (selObj.DataHoraEntradaDfe.isNotDefaultDate())
                    this.txtDataEntradaDfe.EditValue = selObj.DataHoraEntradaDfe;

                this.txtBcIcmsStDfe.EditValue = selObj.BcIcmsStDfe;
                this.txtValorIcmsStDfe.EditValue = selObj.ValorIcmsStDfe;
                this.txtBcIcmsDfe.EditValue = selObj.BcIcmsDfe;
                this.txtValorIcmsDfe.EditValue = selObj.ValorIcmsDfe;
                this.txtIcmsPercDfe.EditValue = selObj.IcmsPercDfe ;
                this.txtValorOutrosDfe.EditValue = selObj.ValorOutrosDfe;
                this.txtValorDescontoDfe.EditValue = selObj.ValorDescontoDfe;
                this.txtValorFreteDfe.EditValue = selObj.ValorFreteDfe;
                this.txtValorSeguroDfe.EditValue = selObj.ValorSeguroDfe;
                this.txtValorTotalDfe.EditValue = selObj.ValorTotalDfe;
                this.txtValorIsencaoDfe.EditValue = selObj.ValorIsencaoDfe;

                this.txtPagamento.EditValue = selObj.Quitacao;
                this.cbSituacao.selectIndexFromStringValue(selObj.Situacao);
                // The situation cannot be changed once an entry is loaded.
                this.cbSituacao.IsEnabled = false;
                // Called directly, so the quitação group and the payment field match the loaded
                // situation.
                fillSituacao();
                this.txtControle.EditValue = selObj.Controle.isZero() ? string.Empty : selObj.Controle.ToString();
                this.chkConfirmacaoEntregue.IsChecked = selObj.ConfirmacaoEntregue;
                fillFuncionario();


                // Example: a loaded entry in any situation other than ABERTO gets txtValor
                // disabled, unless herdaCCMov is set.
                if (selObj.Situacao.Equals(Financeiro_Conta.SITUACAO.ABERTO.toStringDescription()))
                    setEnableValoresFields(true);
                else
                    setEnableValoresFields(false);

                // In herdaCCMov mode a loaded entry cannot be swapped for a new one from this
                // window.
                if (herdaCCMov) biNovo.IsVisible = false;
            }
        }

        /// <summary>
        /// Works as herdaCCMov || sit. With herdaCCMov true the value field is always enabled;
        /// otherwise sit decides.
        /// </summary>
        private void setEnableValoresFields(bool sit) {
            this.txtValor.IsEnabled = herdaCCMov ? herdaCCMov : sit;
        }

        /// <summary>
        /// Final value = Valor − Desconto + Juros + Multa. For example, 100.00 − 10.00 + 2.00 +
        /// 3.00 gives 95.00.
        /// </summary>
        private void fillCalculeTotal() {
            decimal vlr = this.txtValor.getDecimalValue();
            decimal desc = this.txtDesconto.getDecimalValue();
            decimal juros = this.txtJuros.getDecimalValue();
            decimal multa = this.txtMulta.getDecimalValue();

            decimal valor = vlr - desc + juros + multa;

            this.txtValor_Final.EditValue = valor;

            // An ABERTO situation zeroes the paid value.
            if (this.cbSituacao.getStringValue().Equals(Financeiro_Conta.SITUACAO.ABERTO.toStringDescription()))
                this.txtValor_Quitado.EditValue = 0;

            // Checked last, so in herdaCCMov mode the paid value is overwritten with txtValor's
            // display text even when the ABERTO branch has just zeroed it.
            if (herdaCCMov)
                this.txtValor_Quitado.EditValue = this.txtValor.DisplayText;
        }

        /// <summary>
        /// Recalculates on each key release, so the final value follows the typing; errors go to
        /// the status bar.
        /// </summary>
        private void txtValor_KeyUp(object sender, System.Windows.Input.KeyEventArgs e) {
            try {

                fillCalculeTotal();

            } catch (Exception er) {
                bStatus.Content = Extensions.getExceptionMessage(er);
            }
        }

        /// <summary>
        /// ABERTO clears the payment date and hides the quitação group, while any other situation
        /// shows it.
        /// </summary>
        private void fillSituacao() {
            if (this.cbSituacao.getStringValue().Equals(Financeiro_Conta.SITUACAO.ABERTO.toStringDescription())) {
                this.txtPagamento.EditValue = string.Empty;
                this.lgQuitado.Visibility = Visibility.Collapsed;
            }
            else
                this.lgQuitado.Visibility = Visibility.Visible; 

            // Separately, the payment controls are enabled only for an entry that already has an
            // Ide, so the payment date cannot be edited before the first save.
            if (selObj.Ide.isEmpty()) {
                this.txtPagamento.IsEnabled = false;
                this.lgQuitado.IsEnabled = false;
            } else {
                this.txtPagamento.IsEnabled = true;
                this.lgQuitado.IsEnabled = true;
            }
        }
        /// <summary>
        /// Shows the employee who settled the entry; a zero code appears as empty text.
        /// </summary>
        private void fillFuncionario() {
            this.txtFuncionarioQuitacao.EditValue = selObj.FuncionarioQuitacao.Codigo.emptyIfZero();
            this.lblFuncionarioQuitado.Label = selObj.FuncionarioQuitacao.Apelido;
        }

        private void cbSituacao_SelectedIndexChanged(object sender, RoutedEventArgs e) {
            bStatus.Content = string.Empty;

            try {

                fillSituacao();

            } catch (Exception er) {
                bStatus.Content = Extensions.getExceptionMessage(er);
            }
        }

        /// <summary>
        /// Filial
        /// </summary>
        private void callFilialSearch(string start_filtro) {
            // The dialog's result is not inspected: selObj.Filial takes filialSelected however the
            // dialog closed, and fillFilial then shows it.
            using (Configuracoes.FilialUI_Search search = new Configuracoes.FilialUI_Search(start_filtro)) {
                var result = search.ShowDialog();

                selObj.Filial = search.filialSelected;

                fillFilial();
            }
        }

        private void txtFilial_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            try {

                // The Down arrow opens the search, seeded with the text already typed.
                if (e.Key == System.Windows.Input.Key.Down)
                    callFilialSearch(this.txtFilial.DisplayText);

            } catch (Exception er) {
                bStatus.Content = Extensions.getExceptionMessage(er);
            }
        }

        private void txtFilial_LostFocus(object sender, RoutedEventArgs e) {
            bStatus.Content = string.Empty;

            try {

                // A typed code is looked up. An empty box resets to a new Filial, which fillFilial
                // shows as blank.
                if (this.txtFilial.DisplayText.isNotEmpty())
                    selObj.Filial = FilialBLL.get(this.txtFilial.getIntValue());
                else
                    selObj.Filial = new Filial();

                fillFilial();

            } catch (Exception er) {
                bStatus.Content = Extensions.getExceptionMessage(er);
            }
        }

        private void searchFilial_Click(object sender, RoutedEventArgs e) {
            try {

                callFilialSearch(this.txtFilial.DisplayText);

            } catch (Exception er) {
                bStatus.Content = Extensions.getExceptionMessage(er);
            }
        }

        private void fillFilial() {
            this.txtFilial.EditValue = selObj.Filial.Codigo.ToString();
            this.lblFilial__Nome.Label = selObj.Filial.Nome;

            // Code 0 means no filial, so the code box is blanked after the name label is set.
            if (selObj.Filial.Codigo.isZero())
                this.txtFilial.EditValue = string.Empty;
        }

        /// <summary>
        /// Set when a picked Cliente has code 0 but a non-empty Ide. fillCliente shows "0" for such
        /// a Cliente, and without this flag the next LostFocus of txtCliente would look up code 0
        /// and replace the pick.
        /// </summary>
        private bool skipLostFocusCliente = false;

        /// <summary>
        /// Acts only for a Cliente with code 0 and a non-empty Ide. It arms skipLostFocusCliente
        /// before moving focus to txtPlano, so the focus change does not trigger the lookup by
        /// code.
        /// </summary>
        private void trocaFocoVendedorClienteLocalizadoEmBridge() {

            if (selObj.Cliente.Codigo.isZero()) {

                if (selObj.Cliente.Ide.isNotEmpty()) {

                    skipLostFocusCliente = true;

                    this.txtPlano.selectAllAndFocus();
                }

            }

        }

        private void fillCliente() {
            this.txtCliente.EditValue = selObj.Cliente.Codigo.ToString();
            this.lblCliente__Nome.Label = selObj.Cliente.Nome;

            // Unlike the other fill methods, blanking here depends on an empty Ide rather than a
            // zero code, so a Cliente with code 0 and an Ide still shows "0".
            if (selObj.Cliente.Ide.isEmpty())
                this.txtCliente.EditValue = string.Empty;
        }

        private void callSearchCliente(string start_filtro) {
            // The search is limited to Cli_For.TIPO.CLIENTE under the CONTAS_A_PAGAR search
            // configuration.
            using (CRM.Cliente_SearchUI cliSearch = new CRM.Cliente_SearchUI(start_filtro, Cli_For.TIPO.CLIENTE, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.CONTAS_A_PAGAR)) {
                bool? result = cliSearch.ShowDialog();

                selObj.Cliente = cliSearch.selectedObject;

                fillCliente();

                // Runs after fillCliente, so the skip flag is set before focus leaves txtCliente.
                trocaFocoVendedorClienteLocalizadoEmBridge();
            }
        }

        private void txtCliente_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            try {

                if (e.Key == Key.Down)
                    callSearchCliente(this.txtCliente.DisplayText);

            } catch (Exception er) {
                this.bStatus.Content = Extensions.getExceptionMessage(er);
            }
        }

        private void txtCliente_LostFocus(object sender, RoutedEventArgs e) {

            // Skipping requires the same condition that armed the flag. The flag is reset here, so
            // only one LostFocus is skipped.
            if (skipLostFocusCliente && selObj.Cliente.Codigo.isZero() && selObj.Cliente.Ide.isNotEmpty()) {
                skipLostFocusCliente = false;
            } else {

                bStatus.Content = string.Empty;

                try {
                    if (txtCliente.DisplayText.isNotEmpty()) {
                        // The typed code is read as a long.
                        Cli_For cliente = Cli_ForBLL.get(txtCliente.getLongValue());

                        // After loading by code, the supplier must also pass the access check; if
                        // it throws, selObj.Cliente keeps the previous supplier and the field is
                        // not refilled.
                        Cli_ForBLL.isValidAcessarPessoa(cliente);
                        selObj.Cliente = cliente;
                    } else {
                        // Empty text removes the Cliente.
                        selObj.Cliente = new Cli_For();
                    }

                    fillCliente();

                } catch (Exception er) {
                    bStatus.Content = Extensions.getExceptionMessage(er);
                }


            }
        }

        private void newCliente_Click(object sender, RoutedEventArgs e) {
            try {

                // Opens the client form to register a new Cliente. Its selectedObject then gets
                // the same display and focus handling as a search result.
                using (CRM.ClienteUI ui = new CRM.ClienteUI(true)) {
                    var result = ui.ShowDialog();

                    selObj.Cliente = ui.selectedObject;

                    fillCliente();

                    trocaFocoVendedorClienteLocalizadoEmBridge();
                }

            } catch (Exception er) {
                this.bStatus.Content = Extensions.getExceptionMessage(er);
            }
        }

        private void searchCliente_Click(object sender, RoutedEventArgs e) {
            bStatus.Content = string.Empty;

            try {

                callSearchCliente(this.txtCliente.DisplayText);

            } catch (Exception er) {
                bStatus.Content = Extensions.getExceptionMessage(er);
            }
        }

        private void fillPlano() {
            this.txtPlano.EditValue = selObj.Plano_Conta.Codigo.ToString();
            this.lblPlano__Nome.Label = selObj.Plano_Conta.Nome;
            // The group background takes its brush from the chosen plano de conta.
            this.gbxPlanoContaCor.Background = selObj.Plano_Conta.getBrush;

            if (selObj.Plano_Conta.Codigo.isZero())
                this.txtPlano.EditValue = String.Empty;
        }

        private void callSearchPlano(string start_filtro) {
            // Only DESPESA plans of ANALITICO type are offered.
            using (PlanoConta1UISearch pcs = new PlanoConta1UISearch(start_filtro, TIPO.DESPESA, Keys.TIPO.ANALITICO)) {
                var result = pcs.ShowDialog();

                selObj.Plano_Conta = pcs.selObject;

                fillPlano();
            }
        }

        private void txtPlano_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            try {

                if (e.Key == Key.Down)
                    callSearchPlano(this.txtPlano.DisplayText);

            } catch (Exception er) {
                this.bStatus.Content = Extensions.getExceptionMessage(er);
            }
        }

        private void txtPlano_LostFocus(object sender, RoutedEventArgs e) {
            try {

                if (this.txtPlano.DisplayText.isNotEmpty()) {
                    // The typed code is resolved only among DESPESA plans.
                    selObj.Plano_Conta = PlanoConta1BLL.getTipo(this.txtPlano.getIntValue(), TIPO.DESPESA);
                } else {
                    selObj.Plano_Conta = new PlanoConta1();
                }

                fillPlano();

            } catch (Exception er) {
                bStatus.Content = Extensions.getExceptionMessage(er);
            }
        }

        private void searchPlano_Click(object sender, RoutedEventArgs e) {
            this.bStatus.Content = string.Empty;

            try {

                callSearchPlano(this.txtPlano.DisplayText);

            } catch (Exception er) {
                this.bStatus.Content = Extensions.getExceptionMessage(er);
            }
        }

        private void fillCentroCusto() {
            // This lookup writes Text rather than EditValue.
            this.txtCentroCusto.Text = selObj.Centro_Custo.Codigo.ToString();
            this.lblCentroCusto__Nome.Label = selObj.Centro_Custo.Nome;

            if (selObj.Centro_Custo.Codigo.isZero())
                this.txtCentroCusto.Text = string.Empty;
        }

        private void callSearchCentroCusto(string start_filtro) {
            using (Financeiro.CentroCustoUIs.CentroCustoUISearch search = new Financeiro.CentroCustoUIs.CentroCustoUISearch(start_filtro, true)) {
                bool? result = search.ShowDialog();

                selObj.Centro_Custo = search.selectedObject;

                fillCentroCusto();
            }
        }

        private void txtCentroCusto_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            try {

                if (e.Key == Key.Down)
                    callSearchCentroCusto(this.txtCentroCusto.DisplayText);

            } catch (Exception er) {
                this.bStatus.Content = Extensions.getExceptionMessage(er);
            }
        }

        private void txtCentroCusto_LostFocus(object sender, RoutedEventArgs e) {
            bStatus.Content = string.Empty;

            try {

                if (this.txtCentroCusto.DisplayText.isNotEmpty()) {
                    // The typed code is passed with true as the second argument, the same flag the
                    // search dialog receives.
                    selObj.Centro_Custo = CentroCustoBLL.get(this.txtCentroCusto.DisplayText.toInt(), true);
                } else
                    selObj.Centro_Custo = new CentroCusto();

                fillCentroCusto();

            } catch (Exception er) {
                bStatus.Content = Extensions.getExceptionMessage(er);
            }
        }

        private void searchCentroCusto_Click(object sender, RoutedEventArgs e) {
            bStatus.Content = string.Empty;

            try {

                callSearchCentroCusto(this.txtCentroCusto.DisplayText);

            } catch (Exception er) {
                bStatus.Content = Extensions.getExceptionMessage(er);
            }
        }

        private void newControle_Click(object sender, RoutedEventArgs e) {
            bStatus.Content = string.Empty;

            try {

                // A new control code is fetched only while the field is enabled; otherwise the
                // click does nothing.
                if (this.txtControle.IsEnabled)
                    this.txtControle.EditValue = Financeiro_ContaBLL.nextCodigoControle();

            } catch (Exception er) {
                bStatus.Content = Extensions.getExceptionMessage(er);
            }
        }



        private void fillCfop() {
            this.txtCFOPDfe.EditValue = selCfop.Codigo.ToString();
            dxliCFOP__Nome.Label = selCfop.Nome;

            // Code 0 means no CFOP, so both the code box and the name label are blanked.
            if (selCfop.Codigo.isZero()) {
                this.txtCFOPDfe.EditValue = string.Empty;
                dxliCFOP__Nome.Label = string.Empty;
            }

        }

         private void txtCFOPDfe_LostFocus(object sender, RoutedEventArgs e) {
            bStatus.Content = string.Empty;

            try {

                // A typed CFOP replaces selCfop, and empty text resets it to a new Cfop.
                if (txtCFOPDfe.DisplayText.isNotEmpty())
                    selCfop = CfopBLL.get(txtCFOPDfe.getIntValue());
                else
                    selCfop = new Cfop();

                fillCfop();

            } catch (Exception er) {
                bStatus.Content = Extensions.getExceptionMessage(er);
            }


        }

        private void callCFOP_Search(string start_filtro) {
            using (MibeVio.Estoque.CfopSearchUI cs = new MibeVio.Estoque.CfopSearchUI(start_filtro)) {
                var result = cs.ShowDialog();

                selCfop = cs.selectedObject;

                fillCfop();
            }

        }

        private void txtCFOPDfe_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            try {

                if (e.Key == Key.Down)
                    callCFOP_Search(this.txtCFOPDfe.DisplayText);

            } catch (Exception er) {
                bStatus.Content = Extensions.getExceptionMessage(er);
            }
        }

        private void searchCFOP_Click(object sender, RoutedEventArgs e) {
            bStatus.Content = string.Empty;

            try {

                // The button search starts with an empty filter, unlike the Down arrow, which
                // seeds the filter with the typed text.
                callCFOP_Search(string.Empty);
                
            } catch (Exception er) {
                bStatus.Content = Extensions.getExceptionMessage(er);
            }
        }


        #endregion

        #region buttons uiCommands
        private void biGravar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            // saveForm catches and reports its own errors.
            saveForm();
        }

        private void biNovo_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            bStatus.Content = string.Empty;

            try {

                // Discards unsaved edits by resetting the window to a new entry.
                clearForm();

            } catch (Exception er) {
                bStatus.Content = Extensions.getExceptionMessage(er);
            }
        }

        private void biFechar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {

            try {
                this.Close();
            } catch (Exception er) {
                bStatus.Content = Extensions.getExceptionMessage(er);
            }

        }

        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e) {
            try {

                // Shortcuts are handled on key release: F2 saves, F3 opens the history, F5 starts
                // a new entry and F12 closes; other keys are ignored.
                if (e.Key.Equals(Key.F2))
                    saveForm();
                else if (e.Key.Equals(Key.F3))
                    callHistorico();
                else if (e.Key.Equals(Key.F5))
                    clearForm();
                else if (e.Key.Equals(Key.F12))
                    this.Close();

            } catch (Exception er) {
                this.bStatus.Content = Extensions.getExceptionMessage(er);
            }
        }

        #endregion

        /// <summary>
        /// Shared validation for calculator editors. The new value is parsed to decimal, and a
        /// value outside 0 to 999,999,999,999,999.99 restores the old value.
        /// </summary>
        private void popupCalcEdit_EditValueChanging(object sender, DevExpress.Xpf.Editors.EditValueChangingEventArgs e) {
            bStatus.Content = string.Empty;

            try {
                DevExpress.Xpf.Editors.PopupCalcEdit tb = (DevExpress.Xpf.Editors.PopupCalcEdit)sender;

                decimal value = e.NewValue.ToString().toDecimal();
                // For example, typing -5 puts back the previous value and shows "Preencha um valor
                // válido.". The exception is thrown only so that the catch below routes the
                // message to the status bar.
                if (value > 999999999999999.99M || value < 0) {
                    tb.EditValue = e.OldValue;
                    throw new Util.Exceptions.ExceptionFP("Preencha um valor válido.");
                }

            } catch (Exception er) {
                bStatus.Content = Extensions.getExceptionMessage(er);
            }

        }

        #endregion

        #region Linking

        public void callHistorico() {

            try {

                // Opens the link window for whatever selObj holds now. After a save, that is the
                // entry reloaded from the BLL.
                using (Financeiro_ContaUI_Link Financeiro_ContaUI_Link = new Financeiro_ContaUI_Link(selObj, Keys.TIPO.ANALITICO)) {
                    Financeiro_ContaUI_Link.ShowDialog();
                }


            } catch (Exception er) {
                bStatus.Content = Extensions.getExceptionMessage(er);
            }
        }
        #endregion

        private void biHistorico_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            // Same action as the F3 shortcut.
            callHistorico();
        }

    }
}
