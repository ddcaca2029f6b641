/*
 * Settles one or more accounts payable that the parent view passes in. The constructor totals the
 * accounts and prefills the cash register, party and chart-of-accounts entry when they can be
 * taken from the accounts or from the user's open cash session. The user may adjust discount, fine
 * and interest, then cover the final total with cash, a bank-account entry, open cheques and newly
 * generated instalments. calculeRecebidos recomputes the received, missing and change labels after
 * each input, and validForm later parses those labels, so handlers must rerun it before
 * confirming. On confirm, one business-layer transaction gets every selection, and closing the
 * window refreshes the parent grid.
 */
using BLL;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using MibeVio.CRM;
using MibeVio.Financeiro.CaixaUIs;
using MibeVio.Financeiro.ContaBancariaUIs;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Util;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Financeiro.ContaPagarUIs
{
    /// <summary>
    /// Interaction logic for ContaPagar_ManutencaoUI.xaml
    /// </summary>
    public partial class ContaPagar_ManutencaoUI : ThemedWindow
    {
        #region field
        /// <summary>
        /// Sum of Valor over the accounts passed in, set once in the constructor and used as the
        /// starting total before discount, fine or interest.
        /// </summary>
        decimal dcmTotal = 0;
        private Caixa selCaixa = new Caixa();
        private Cli_For selCli_For = new Cli_For();
        private PlanoConta1 selPlano_Conta = new PlanoConta1();
        private ContaBancaria selConta_Corrente = null;
        private List<Financeiro_Conta> selFinanceiroContas = new List<Financeiro_Conta>();
        /// <summary>
        /// Instalments created in this window; their Valor counts as received, and their Linha is
        /// kept 1-based and consecutive after removals.
        /// </summary>
        private List<Movimento_Financeiro> selParcelas = new List<Movimento_Financeiro>();
        /// <summary>
        /// Ids of the chosen cheques; this list is the selection itself, and selCheques is rebuilt
        /// from it on each fillCheque.
        /// </summary>
        private List<Guid> selChequesIdes = new List<Guid>();
        /// <summary>
        /// Open cheque receivables loaded once in the constructor; the cheque picker and the
        /// take-all button both draw from this pool.
        /// </summary>
        private List<Financeiro_Conta> allCheques = new List<Financeiro_Conta>();
        /// <summary>
        /// Open Financeiro_Conta rows for selChequesIdes, bound to gridCheque; emptiness decides
        /// whether cheque values are summed.
        /// </summary>
        private List<Financeiro_Conta> selCheques = new List<Financeiro_Conta>();

        /// <summary>
        /// Lets TextEdit.SelectAll be queued on the dispatcher from the focus handler.
        /// </summary>
        private delegate void SimpleDelegate();
        List<Financeiro_Conta> lo = new List<Financeiro_Conta>();

        private string currentTab = string.Empty;
        ContaPagar_View winPai;
        #endregion field

        #region method
        #region outros
        /// <summary>
        /// The active-user and permission checks and the access log run before the accounts are
        /// read; the accounts list is checked by isValidContasParaManutencao before any total is
        /// taken from it.
        /// </summary>
        public ContaPagar_ManutencaoUI(ContaPagar_View winPai, List<Financeiro_Conta> contasParaBaixar)
        {
            App.valCurrentUserActive();
            InitializeComponent();
            CommonBLL.valPermissao(Tela.Conta_Pagar_Manutencao, Tipo.Consultar);
            LogBLL.save(Tipo.Consultar, Tela.Conta_Pagar_Manutencao.logAcessou(), Tela.Conta_Pagar_Manutencao);
            this.winPai = winPai;
            selCaixa = new Caixa();
            selCli_For = new Cli_For();
            selPlano_Conta = new PlanoConta1();
            lo = contasParaBaixar;
            Financeiro_ContaBLL.isValidContasParaManutencao(lo);
            dcmTotal = lo.Sum(i => i.Valor);
            // The party is prefilled only when every account shares the first one's Cliente Ide;
            // for example, three accounts of the same party prefill it, while one differing
            // account leaves it blank.
            if (lo.All(i => i.Cliente.Ide.Equals(lo.First().Cliente.Ide)))
            {
                selCli_For = lo.First().Cliente;
                fillCliente();
            }
            else selCli_For = new Cli_For();
            txtQtde_Contas.EditValue = lo.Count;
            txtTotalContas.EditValue = dcmTotal;
            txtTotalFinal.EditValue = dcmTotal;
            lblTotal_Final.Label = dcmTotal.ToString("n");
            txtPagamento.EditValue = DateTime.Now;
            // calculeRecebidos reads lblTotal_Final, so it must run after that label is set above.
            calculeRecebidos();
            tabRecebimento.SelectedIndex = 1;
            // When the current user has an open cash session (non-empty Ide), its register is used
            // and the field is locked so it cannot be changed.
            Financeiro_Caixa_Mov caixaMov = Financeiro_Caixa_MovBLL.old_getCaixaAbertoByUsuario(Login.get.User.Ide);
            // With several accounts, the chart-of-accounts entry is prefilled only if all share
            // the first one's Codigo, and the party check is repeated by Codigo.
            if (lo.Count > 1)
            {
                if (lo.Where(i => i.Plano_Conta.Codigo.Equals(lo.First().Plano_Conta.Codigo)).Count().Equals(lo.Count()))
                {
                    selPlano_Conta = lo.First().Plano_Conta;
                    fillPlano();
                }
                if (lo.Where(i => i.Cliente.Codigo.Equals(lo.First().Cliente.Codigo)).Count().Equals(lo.Count()))
                {
                    selCli_For = lo.First().Cliente;
                    fillCliente();
                }
            }
            if (caixaMov.Ide.isNotEmpty())
            {
                selCaixa = caixaMov.CaixaObj;
                txtCaixa.IsEnabled = false;
                fillCaixa();
            }

            // Only receivables of type Cheque in situation Aberta are requested; the other filter
            // arguments are passed as default dates, empty strings, Guid.Empty or zero.
            allCheques = Financeiro_ContaBLL.listRecebiveisByTipo(Tool.getDefaultDateTime(), Tool.getDefaultDateTime(),new List<string>() {Financeiro_Conta.TIPO.Cheque.toStringDescription() },Guid.Empty,0, new List<string>() {Financeiro_Conta.SITUACAO.Aberta.toStringDescription() },0,"", 0,0);
            // With no cheque ids chosen yet, this binds an empty grid and recalculates the totals.
            fillCheque();

            // Every TextEdit selects its whole text on focus; the SelectAll is queued through
            // BeginInvoke so it runs after the current focus event has been handled.
            EventManager.RegisterClassHandler(
            typeof(TextEdit),
            UIElement.GotFocusEvent,
            new RoutedEventHandler((s, e) =>
            {
                TextEdit te = (TextEdit)s;
                te.Dispatcher.BeginInvoke(new SimpleDelegate(te.SelectAll));
            }));
            // Escape hides the window through the PreviewKeyDown handler.
            PreviewKeyDown += new KeyEventHandler(HandleEsc);
        }

        private void HandleEsc(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape) Hide();
        }

        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 runs the same confirmation path as the confirm button.
            if (e.Key == Key.F2) efetivarForm();
        }

        /// <summary>
        /// Checks use the labels written by calculeRecebidos, so payment must match exactly: with
        /// total 100 and only 60 in cash, the missing label shows 40 and this throws; with 120 it
        /// throws on the change label.
        /// </summary>
        private void validForm()
        {
            if (selCaixa.Codigo == 0) throw new ExceptionFP("Caixa é obrigatório");
            if (decimal.Parse(lblFalta.Label.ToString()) != 0)
                throw new ExceptionFP("Falta receber " + lblFalta.Label);
            if (decimal.Parse(lblTroco.Label.ToString()) != 0)
                throw new ExceptionFP("Recebimento não pode ser maior que o valor das contas");

            // A chart-of-accounts entry and a party are only required when new instalments were
            // added, and focus moves to the missing field.
            if (selParcelas.Count > 0)
            {
                if (selPlano_Conta.Codigo == 0)
                {
                    txtPlano.Focus();
                    throw new ExceptionFP("Selecione um Plano de Contas para as novas parcelas");
                }
                if (selCli_For.Codigo == 0)
                {
                    txtCliente.Focus();
                    throw new ExceptionFP("Selecione um Fornecedor para as novas parcelas");
                }
            }

            // The bank-account fields are only checked when a bank value above zero was typed.
            if (txtContaValor.getDecimalValue() > 0) validContaCorrente();
        }

        /// <summary>
        /// Validation runs before the splash screen is shown, and the window closes only after the
        /// transaction returns; any exception goes to the status bar, and finally always removes
        /// the splash.
        /// </summary>
        private void efetivarForm()
        {
            try
            {
                validForm();
                DXSplashScreen.Show<SplashScreen_View>();

                // Every amount and date is read from the controls at this moment, so edits made
                // without a recalculation still reach the transaction.
                Financeiro_ContaBLL.efetivaPagamentoContaPagarTransaction(lo, selConta_Corrente, txtContaValor.getDecimalValue(), txtContaData.getDateTimeValue(), selCheques, selParcelas, selCli_For, Login.get.copyUser, selPlano_Conta, selCaixa, txtPagamento.getDateTimeValue(), txtDinheiro.getDecimalValue(), txtTotalContas.getDecimalValue(), txtTotalDesconto.getDecimalValue(), txtTotalMulta.getDecimalValue(), txtTotalJuros.getDecimalValue());
                Close();
            }
            catch (ExceptionFP ex) { bStatus.Content = ex.getExceptionMessage(); }
            catch (Exception ex) { bStatus.Content = ex.getExceptionMessage(); }
            finally
            {
                if (DXSplashScreen.IsActive) DXSplashScreen.Close();
            }
        }

        private void biConfirmar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) { efetivarForm(); }

        private void biCancelar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) { this.Close(); }

        /// <summary>
        /// Received is cash + instalments + bank value + cheques, and the difference from the final
        /// total goes into exactly one of missing or change; the cheque value is asked of the
        /// business layer from selChequesIdes only when selCheques has rows.
        /// </summary>
        private void calculeRecebidos()
        {
            decimal valorConta = lblTotal_Final.Label.toDecimal(",", ".");
            decimal valorDinheiro = txtDinheiro.getDecimalValue();
            decimal valorRecebiveis = 0, valorParcelas = 0;
            decimal valorContaValor = txtContaValor.getDecimalValue();

            if (selCheques.Any())
                valorRecebiveis = Financeiro_ContaBLL.calcValorRecebiveis(selChequesIdes);

            foreach (Movimento_Financeiro item in selParcelas)
                valorParcelas += item.Valor;

            decimal recebido = valorDinheiro + valorParcelas + valorContaValor + valorRecebiveis;
            lblRecebido.Label = recebido.ToString("n");

            // Example: total 1000 with cash 300, bank 200 and instalments 400 gives received 900,
            // missing 100, change 0; cash 1200 alone gives falta -200, so change shows 200.
            decimal falta = valorConta - recebido;
            if (falta >= 0)
            {
                lblFalta.Label = falta.ToString("n");
                lblTroco.Label = "0,00";
            }
            else
            {
                lblTroco.Label = (falta * -1).ToString("n");
                lblFalta.Label = "0,00";
            }
        }
        /// <summary>
        /// Final total = accounts - discount + fine + interest, e.g. 500 - 20 + 10 + 5 = 495; the
        /// label is updated too, because calculeRecebidos reads the label rather than
        /// txtTotalFinal.
        /// </summary>
        private void txtTotalDesconto_LostFocus(object sender, RoutedEventArgs e)
        {
            decimal valorContasReceber = App.getDecimalTextBox(txtTotalContas.DisplayText);
            decimal valDesconto = App.getDecimalTextBox(txtTotalDesconto.DisplayText);
            decimal multa = App.getDecimalTextBox(txtTotalMulta.DisplayText);
            decimal juros = App.getDecimalTextBox(txtTotalJuros.DisplayText);

            decimal toatlFinal = valorContasReceber - valDesconto + multa + juros;
            txtTotalFinal.EditValue = toatlFinal;
            lblTotal_Final.Label = toatlFinal.ToString("n");
            calculeRecebidos();
        }

        /// <summary>
        /// Recalculates first so the missing label is current, then tops cash up by that amount:
        /// cash 50 with 150 missing becomes 200, and the second recalculation brings missing to 0.
        /// </summary>
        private void compDinheiro_Click(object sender, RoutedEventArgs e)
        {
            calculeRecebidos();
            decimal valFalta = decimal.Parse(lblFalta.Label.ToString());
            decimal valorConta = App.getDecimalTextBox(txtDinheiro.DisplayText);
            decimal total = valorConta + valFalta;
            txtDinheiro.Text = total.ToString("n");
            calculeRecebidos();
        }

        private void txtDinheiro_LostFocus(object sender, RoutedEventArgs e) { calculeRecebidos(); }

        private void txtDinheiro_KeyUp(object sender, KeyEventArgs e) { calculeRecebidos(); }

        /// <summary>
        /// Adds the missing amount to the instalment value field; typed instalment values only
        /// count once launched, so no recalculation follows here.
        /// </summary>
        private void compParc_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            decimal valFalta = decimal.Parse(lblFalta.Label.ToString());
            decimal valorConta = App.getDecimalTextBox(txtParc_Valor.DisplayText);
            decimal total = valorConta + valFalta;
            txtParc_Valor.Text = total.ToString("n");
        }
        /// <summary>
        /// A date equal to 1900-01-01 is treated as no due date entered; due dates before today are
        /// refused.
        /// </summary>
        private void validParc()
        {
            if (App.getDecimalTextBox(txtParc_Valor.DisplayText) == 0) throw new ExceptionFP("Valor deve ser maior que zero");
            if (App.getDateTimeEdit(txtParc_Vencimento.DisplayText) == new DateTime(1900, 1, 1)) throw new ExceptionFP("Vencimento é obrigatório");
            if (App.getDateTimeEdit(txtParc_Vencimento.DisplayText) < DateTime.Now.Date) throw new ExceptionFP("Vencimento é anterior a data atual");
        }

        private void btnParcLancar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;
                validParc();
                // Blank quantity means a single instalment.
                int vezesQuant = string.IsNullOrEmpty(txtParc_Qtde.Text) ? 1 : int.Parse(txtParc_Qtde.Text);
                decimal valorProPalestraConta = App.getDecimalTextBox(txtParc_Valor.DisplayText), valorNormal = 0, valorX = valorProPalestraConta;
                if (vezesQuant > 1)
                {
                    // Each instalment is rounded to cents and the rounding remainder goes to the
                    // first: 100 in 3 gives 33.33 × 3 = 99.99, remainder 0.01, so 33.34, 33.33,
                    // 33.33.
                    valorNormal = decimal.Round(valorProPalestraConta / vezesQuant, 2, MidpointRounding.AwayFromZero);
                    valorX = valorNormal;
                    decimal valOrigOp = valorNormal * vezesQuant;
                    decimal restOPe = valorProPalestraConta - valOrigOp;
                    if (restOPe != 0) valorX = decimal.Round(valorX + restOPe, 2, MidpointRounding.AwayFromZero);
                }
                // Blank interval means 1; the combo value "M" steps by months, anything else by
                // days.
                int vezesPara_defasagem = string.IsNullOrEmpty(txtParc_Intervalo.Text) ? 1 : int.Parse(txtParc_Intervalo.Text);
                string tipoDefasagem = cbParc_Intervalo.getStringValue();
                // New lines continue after the existing ones: with 2 instalments already listed,
                // the new ones get Linha 3, 4 and so on.
                short novaLinha = short.Parse(selParcelas.Count.ToString());
                for (int i = 1; i <= vezesQuant; i++)
                {
                    Movimento_Financeiro mf = new Movimento_Financeiro();
                    mf.Filial = Login.get.Filial.Codigo;
                    // The instalment is not linked to any movement yet, so its movement Ide is
                    // left empty.
                    mf.Movimento__Ide = Guid.Empty;
                    mf.Tipo = ((char)Movimento_Financeiro.TIPO.CONTA_PAGAR).ToString();
                    mf.Linha = short.Parse((novaLinha + i).ToString());
                    mf.Tipo_Parcelamento = Financeiro_Conta.TIPO_CONTA.OUTRO.toStringDescription();

                    // The first instalment takes the remainder-adjusted value and the typed due
                    // date; instalment i is shifted by (i - 1) × interval, e.g. with interval 1
                    // "M": D, D+1 month, D+2 months.
                    if (i == 1)
                    {
                        mf.Valor = valorX; mf.Vencimento = App.getDateTimeEdit(txtParc_Vencimento.DisplayText);
                    }
                    else
                    {
                        mf.Valor = valorNormal;
                        int fator = (i - 1) * vezesPara_defasagem;
                        if (tipoDefasagem.Equals("M")) mf.Vencimento = App.getDateTimeEdit(txtParc_Vencimento.DisplayText).AddMonths(fator);
                        else mf.Vencimento = App.getDateTimeEdit(txtParc_Vencimento.DisplayText).AddDays(fator);
                    }

                    selParcelas.Add(mf);
                }
                fillListParc();
            }
            catch (ExceptionFP ex) { bStatus.Content = ex.getExceptionMessage(); }
            catch (Exception ex) { MessageBox.Show(ex.getExceptionMessage()); }
        }
        /// <summary>
        /// Rebinds the grid to the instalment list and recalculates, since instalments count as
        /// received.
        /// </summary>
        private void fillListParc()
        {
            gridControl_Parc.DataContext = selParcelas;
            gridControl_Parc.RefreshData();
            calculeRecebidos();
        }
        /// <summary>
        /// Renumbers Linha 1..n in list order so line numbers typed in the remove dialog match list
        /// positions.
        /// </summary>
        private void recalculeLinhas_ListParc()
        {
            int i = 1;
            foreach (Movimento_Financeiro item in selParcelas)
            {
                item.Linha = i;
                i++;
            }
        }

        private void btnParcRemove_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            using (Comercial.Popup_Remove form = new Comercial.Popup_Remove())
            {
                if (form.ShowDialog().Value)
                {
                    int linha = form.Linha;
                    if (linha == 0) selParcelas.Clear();
                    else if (linha <= selParcelas.Count) selParcelas.RemoveAt(linha - 1);
                    this.recalculeLinhas_ListParc();
                    this.fillListParc();
                }
            }
        }

        /// <summary>
        /// A register with Codigo 0 is shown as an empty field rather than "0".
        /// </summary>
        private void fillCaixa()
        {
            txtCaixa.Text = selCaixa.Codigo.ToString();
            lblCaixa__Nome.Label = selCaixa.Nome;
            if (selCaixa.Codigo == 0) txtCaixa.Text = string.Empty;
        }

        #endregion outros

        #region Caixa
        /// <summary>
        /// Whatever the search form returns replaces the current register, then the fields are
        /// refreshed.
        /// </summary>
        private void callSearchCaixa(string start_filtro = null)
        {
            using (CaixaUI_Search form = new CaixaUI_Search(start_filtro))
            {
                form.ShowDialog();
                selCaixa = form.selectedObject;
                fillCaixa();
            }
        }

        private void txtCaixa_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Down arrow opens the search, using the typed text as its starting filter.
            if (e.Key == Key.Down)
            {
                callSearchCaixa(txtCaixa.Text);
            }
        }
        /// <summary>
        /// A numeric code is looked up; text that is not a number, or an empty field, resets to a
        /// blank register; the cheque list is then rebuilt and totals recalculated.
        /// </summary>
        private void txtCaixa_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            if (!string.IsNullOrEmpty(txtCaixa.Text))
            {
                int valConvert;
                if (int.TryParse(txtCaixa.Text, out valConvert))
                {
                    selCaixa = CaixaBLL.get(int.Parse((txtCaixa.Text)));
                    lblCaixa__Nome.Label = selCaixa.Nome;
                    if (selCaixa.Codigo == 0) txtCaixa.Text = string.Empty;
                }
                else
                {
                    selCaixa = new Caixa();
                    lblCaixa__Nome.Label = string.Empty;
                    txtCaixa.Text = string.Empty;
                }
            }
            else
            {
                selCaixa = new Caixa();
                lblCaixa__Nome.Label = string.Empty;
                txtCaixa.Text = string.Empty;
            }
            fillCheque();
        }
        private void searchCaixa_Click(object sender, RoutedEventArgs e) { callSearchCaixa(txtCaixa.Text); }
        #endregion Caixa

        #region Cliente
        private void fillCliente()
        {
            txtCliente.Text = selCli_For.Codigo.ToString();
            lblCliente__Nome.Label = selCli_For.Nome;
            if (selCli_For.Codigo == 0) txtCliente.Text = string.Empty;
        }
        /// <summary>
        /// The search is opened with Cli_For.TIPO.Cli and the CLI_FOR_WINDOW_FIADA search config;
        /// its result replaces selCli_For.
        /// </summary>
        private void callSearchCliente(string start_filtro = null)
        {
            using (Cliente_SearchUI form = new Cliente_SearchUI(start_filtro, Cli_For.TIPO.Cli, Entity.Configs.Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.CLI_FOR_WINDOW_FIADA))
            {
                form.ShowDialog();
                selCli_For = form.selectedObject;
                fillCliente();
            }
        }
        private void txtCliente_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                callSearchCliente(this.txtCliente.Text);
            }
        }
        /// <summary>
        /// A numeric code is looked up through Cli_ForBLL; anything else resets to a blank party
        /// before the fields are refreshed.
        /// </summary>
        private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtCliente.Text))
            {
                long valConvert;
                if (long.TryParse(txtCliente.Text, out valConvert))
                    selCli_For = Cli_ForBLL.get(txtCliente.getLongValue());
                else selCli_For = new Cli_For();
            }
            else selCli_For = new Cli_For();
            fillCliente();
        }
        /// <summary>
        /// Opens the registration form with true and takes its selectedObject as the current party.
        /// </summary>
        private void newCliente_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (ClienteUI form = new ClienteUI(true))
                {
                    form.ShowDialog();
                    selCli_For = form.selectedObject;
                    fillCliente();
                }
            }
            catch (ExceptionFP ex) { bStatus.Content = ex.getExceptionMessage(); }
            catch (Exception ex) { MessageBox.Show(ex.getExceptionMessage()); }
        }
        private void searchCliente_Click(object sender, RoutedEventArgs e) { callSearchCliente(this.txtCliente.Text); }
        #endregion Cliente

        #region Plano_COnta
        private void fillPlano()
        {
            txtPlano.Text = selPlano_Conta.Codigo.ToString();
            lblPlano__Nome.Label = selPlano_Conta.Nome;
            if (selPlano_Conta.Codigo == 0) txtPlano.Text = string.Empty;
        }
        /// <summary>
        /// The search is limited to PlanoConta3.TIPO.Secundário with Keys.TIPO.Rateio_Conta; its
        /// selObject replaces the current entry.
        /// </summary>
        private void callSearchPlano(string start_filtro = null)
        {
            using (PlanoConta1UISearch form = new PlanoConta1UISearch(start_filtro, PlanoConta3.TIPO.Secundário, Keys.TIPO.Rateio_Conta))
            {
                form.ShowDialog();
                selPlano_Conta = form.selObject;
                fillPlano();
            }
        }
        private void txtPlano_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                callSearchPlano(this.txtPlano.Text);
            }
        }
        /// <summary>
        /// Lookups by code are also limited to the Secundário type, so a code of another type does
        /// not come back as that account.
        /// </summary>
        private void txtPlano_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtPlano.Text))
            {
                int valConvert;
                if (int.TryParse(txtPlano.Text, out valConvert))
                    selPlano_Conta = PlanoConta1BLL.getTipo(txtPlano.getIntValue(), PlanoConta3.TIPO.Secundário);
                else selPlano_Conta = new PlanoConta1();
            }
            else selPlano_Conta = new PlanoConta1();
            fillPlano();
        }
        private void searchPlano_Click(object sender, RoutedEventArgs e) { callSearchPlano(this.txtPlano.Text); }
        #endregion Plano_COnta

        #region ContaBancaria
        /// <summary>
        /// The selected bank account replaces selConta_Corrente, which starts as null until a
        /// search or lookup fills it.
        /// </summary>
        private void callSearchContaCorrente(string start_filtro = null)
        {
            using (ContaBancariaUISearch form = new ContaBancariaUISearch(start_filtro))
            {
                form.ShowDialog();
                selConta_Corrente = form.selectedObject;
                fillContaCorrente();
            }
        }

        /// <summary>
        /// An account with an empty Ide is shown with a blank code field.
        /// </summary>
        private void fillContaCorrente()
        {
            if (selConta_Corrente.Ide.Equals(Guid.Empty))
                txtContaCorrente.Text = string.Empty;
            else
                txtContaCorrente.Text = selConta_Corrente.Codigo.ToString();
            lblContaCorrente__Nome.Label = selConta_Corrente.Nome;
        }

        private void tabMovConta_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focus is queued at ContextIdle so it lands on the bank-account field after the tab's
            // own focus handling.
            Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(delegate ()
            {
                txtContaCorrente.Focus();
            }));
        }
        private void txtContaCorrente_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            bStatus.Content = string.Empty;
            if (e.Key == Key.Down)
            {
                callSearchContaCorrente(this.txtContaCorrente.Text);
            }
        }

        /// <summary>
        /// A numeric code is looked up through ContaBancariaBLL; anything else becomes a blank
        /// account with an empty Ide.
        /// </summary>
        private void txtContaCorrente_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            if (!string.IsNullOrEmpty(txtContaCorrente.Text))
            {
                int valConvert;
                if (int.TryParse(txtContaCorrente.Text, out valConvert))
                    selConta_Corrente = ContaBancariaBLL.get(int.Parse(txtContaCorrente.Text));
                else selConta_Corrente = new ContaBancaria();
            }
            else selConta_Corrente = new ContaBancaria();
            fillContaCorrente();
        }

        private void searchContaCorrente_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            callSearchContaCorrente(this.txtContaCorrente.Text);
        }

        private void txtContaValor_LostFocus(object sender, RoutedEventArgs e)
        {
            calculeRecebidos();
        }

        private void txtContaValor_KeyUp(object sender, KeyEventArgs e)
        {
            calculeRecebidos();
        }

        /// <summary>
        /// Same top-up as cash: the bank value becomes its current amount plus what is missing,
        /// with recalculation before and after.
        /// </summary>
        private void compContaValor_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            calculeRecebidos();
            decimal valFalta = decimal.Parse(lblFalta.Label.ToString());
            decimal valorConta = App.getDecimalTextBox(txtContaValor.DisplayText);
            decimal total = valorConta + valFalta;
            txtContaValor.Text = total.ToString("n");
            calculeRecebidos();
        }

        private void validContaCorrente()
        {
            // Checks null as well as an empty Ide, since selConta_Corrente is null until an
            // account is chosen.
            if (selConta_Corrente == null || selConta_Corrente.Ide.Equals(Guid.Empty)) throw new ExceptionFP("Informe a conta bancária");
            if (App.getDecimalTextBox(txtContaValor.DisplayText) == 0) throw new ExceptionFP("Valor de conta bancária deve ser maior que zero");
            if (App.getDateTimeEdit(txtContaData.DisplayText) == new DateTime(1900, 1, 1)) throw new ExceptionFP("Informe uma data para o lançamento bancario");
        }
        #endregion ContaBancaria

        private void DXWindow_Closed(object sender, EventArgs e)
        {
            try
            {
                // Closing refreshes the parent's grid so settled accounts show their new state;
                // errors go to the status bar or a message box.
                winPai.fillGrid();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        #region cheque
        private void btnListarCheques_Click(object sender, RoutedEventArgs e)
        {
            // The picker gets the current ids and the open-cheque pool; the selection is replaced
            // only when the dialog returns true.
            ContaPagarChequeView view = new ContaPagarChequeView(selChequesIdes, allCheques);
            view.ShowDialog();
            if (view.DialogResult.HasValue && view.DialogResult.Value)
            {
                this.selChequesIdes = view.chequesSelecionados;
                this.fillCheque();
            }
        }
        private void fillCheque()
        {
           // Reloads the chosen ids, keeps only rows still open, binds them and recalculates, so a
           // cheque no longer open drops out of both the grid and the totals.
           this.selCheques=Financeiro_ContaBLL.listOnlyFinanceiroConta(this.selChequesIdes).Where(i=>i.isAberta()).ToList() ;
            gridCheque.ItemsSource = selCheques;
            calculeRecebidos();
        }
        /// <summary>
        /// Selects every cheque in the pool and then disables both cheque buttons.
        /// </summary>
        private void btnRetirarTodosCheques_Click(object sender, RoutedEventArgs e)
        {
            btnListarCheques.IsEnabled = false;
            btnRetirarTodosCheques.IsEnabled = false;
            selChequesIdes.Clear();
            selChequesIdes.AddRange(allCheques.Select(i => i.Ide).ToList());
            fillCheque();
        }
        private void verificaQtdeCheques()
        {
            // Both cheque buttons are enabled only while the pool has at least one cheque.
            btnListarCheques.IsEnabled = allCheques.Count.isNotZero();
            btnRetirarTodosCheques.IsEnabled = allCheques.Count.isNotZero();
        }
        private void deletarCheque()
        {
            // The selected row's Ide is read, with the row validated first; a failure there
            // surfaces through gridCheque_PreviewKeyUp's catch into the status bar.
            Guid ide = gridCheque.getIdeFromSelectedItemAndValidateRow();
            this.selChequesIdes.Remove(ide);
            fillCheque();
        }

        private void gridCheque_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Delete)) this.deletarCheque();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }




        private void tabRecebimento_SelectionChanged(object sender, TabControlSelectionChangedEventArgs e)
        {
            // The cheque buttons and ribbon group are shown only while the selected tab's Name
            // matches the cheque tab.
            btnListarCheques.IsVisible = btnRetirarTodosCheques.IsVisible = rpgCheques.IsVisible =    (e.NewSelectedItem as DevExpress.Xpf.Core.DXTabItem).Name.Equals(tiChequeCliente.Name );

        }
        #endregion cheque
        #endregion method


    }
}
