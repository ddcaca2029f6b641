/*
 * Lets the user settle a list of Financeiro_Conta records in one operation by splitting the amount
 * due among cash, customer credit, a bank deposit, cheques, card entries and newly generated
 * installments. Construction checks the accounts and permissions, presets the client, seller,
 * chart-of-accounts entry and cash register, then refreshValores derives the totals from the
 * account list. Every entry handler ends in calculeRecebidos, which writes the received, shortfall
 * and change labels; validForm and confirmForm later parse those labels back, so the labels act as
 * shared state. confirmForm hands every selection to
 * Financeiro_ContaBLL.efetivaRecebimentoRecebiveis and closes the dialog with a true result when
 * it returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Util.Exceptions;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using BLL;
using BLL.Configs;
using Entity;
using Util.Extensions;
using MibeVio.Comercial;
using MibeVio.Comercial.SaidaUIs;
using Entity.Configs;
using DevExpress.Xpf.Printing;

namespace MibeVio.Financeiro.RecebiveisUIs
{
    /// <summary>
    /// Interaction logic for Recebiveis_ManutencaoUI.xaml
    /// </summary>
    public partial class Recebiveis_ManutencaoUI : DXWindow, IDisposable
    {
        #region VARIABLES

        /// <summary>
        /// Starts empty; a Codigo of 0 means no cash register is chosen, which validForm rejects.
        /// It is preset from the user's open cash session when one exists.
        /// </summary>
        private Caixa selCaixa = new Caixa();
        /// <summary>
        /// Fixed to the accounts' common client when they all share one; otherwise the user picks
        /// it, and validForm requires it only when new cheques, cards, installments or a deposit
        /// are being created.
        /// </summary>
        private Cli_For selCli_For = new Cli_For();
        private Funcionario selVendedor = new Funcionario();
        private PlanoConta1 selPlano_Conta = new PlanoConta1();
        private Banco selBanco = new Banco();
        private AdministradoraCartao selAdmin_Cartao = new AdministradoraCartao();
        private ContaBancariaCarteira selConta_Corrente_Carteira = new ContaBancariaCarteira();
        /// <summary>
        /// Left null until a search or a typed code assigns it; validContaCorrente treats null the
        /// same as an empty Ide.
        /// </summary>
        private ContaBancaria selConta_Corrente;
        /// <summary>
        /// Accounts being received. All screen totals are summed from it, and the same list is
        /// handed to the business layer on confirm and on interest cancellation.
        /// </summary>
        private List<Financeiro_Conta> lo = new List<Financeiro_Conta>();
        /// <summary>
        /// Pending installment, cheque and card entries built on their tabs. Linha holds each
        /// entry's 1-based position and is renumbered after removals; the Valor sums feed
        /// calculeRecebidos.
        /// </summary>
        private List<Movimento_Financeiro> selParcelas = new List<Movimento_Financeiro>();
        private List<Movimento_Financeiro> selCheques = new List<Movimento_Financeiro>();
        private List<Movimento_Financeiro> selCartoes = new List<Movimento_Financeiro>();
        /// <summary>
        /// Supplies PlanoPadrao, the chart-of-accounts entry used when the caller passes a plan
        /// with a zero Codigo.
        /// </summary>
        private Entity.Configs.Recebiveis_CarneRapido_Config configTela;
        /// <summary>
        /// Optional owner view; when set, DXWindow_Closed asks it to reload its data.
        /// </summary>
        private Recebiveis_View winPai;

        /// <summary>
        /// Passed unchanged to efetivaRecebimentoRecebiveis on confirm.
        /// </summary>
        public Financeiro_Caixa financeiroCaixa = new Financeiro_Caixa();
        /// <summary>
        /// Change amount parsed from lblTroco at confirmation and passed to the business layer;
        /// readable by the caller afterwards.
        /// </summary>
        public decimal Troco = 0;
        /// <summary>
        /// Set only by the credit completion button, to whether txtCredito ends non-zero; typing a
        /// credit value by hand does not update it.
        /// </summary>
        public bool pagoComCredito = false;

        #endregion

        #region CONSTRUTORES

        /// <summary>
        /// Opens with a caller-supplied screen configuration and plan; a plan with a zero Codigo
        /// falls back to the configuration's default.
        /// </summary>
        public Recebiveis_ManutencaoUI(List<Financeiro_Conta> list, Entity.Configs.Recebiveis_CarneRapido_Config configTela,
            Entity.Keys.TIPO tipo, PlanoConta1 planoConta) { initializeWindow(list, configTela, tipo, planoConta); }

        /// <summary>
        /// Opens from the owner view using the stored screen configuration.
        /// </summary>
        public Recebiveis_ManutencaoUI(Recebiveis_View winPai, List<Financeiro_Conta> list, Entity.Keys.TIPO tipo = Entity.Keys.TIPO.CREATE)
        {
            // The plan passed is the field's freshly constructed PlanoConta1, so initializeWindow
            // takes the default-plan branch whenever that object's Codigo is zero.
            initializeWindow(list, Recebiveis_CarneRapido_ConfigBLL.get(), tipo, selPlano_Conta);
            // Assigned after initialization, so nothing during initializeWindow can reach the
            // owner view.
            this.winPai = winPai;
        }
        /// <summary>
        /// Shared by both constructors. It runs the checks before any field is filled, so a
        /// throwing check stops the window from being built at all.
        /// </summary>
        private void initializeWindow(List<Financeiro_Conta> list, Entity.Configs.Recebiveis_CarneRapido_Config configTela,
            Entity.Keys.TIPO tipo, PlanoConta1 planoConta1)
        {
            // The theme is applied before InitializeComponent so the XAML controls are created
            // with it.
            ThemeManager.SetThemeName(this, Login.get.User.getTheme());
            InitializeComponent();

            this.configTela = configTela;
            lo = list;

            // The active-user check is skipped in bridge mode.
            if (!Login.get.ModoBridge) App.valCurrentUserActive(tipo);

            // Its return value is ignored, so it can only stop construction by throwing.
            Financeiro_ContaBLL.isValidContasParaManutencao(list);

            // Permission check and access log both use the Conta_Pagar_Manutencao screen entry.
            CommonBLL.valPermissao(Tela.Conta_Pagar_Manutencao);
            LogBLL.save(Tipo.ACC, Tela.Conta_Pagar_Manutencao.logAcessou(), Tela.Conta_Pagar_Manutencao);

            // All returns true for an empty list, and First then throws, so at least one account
            // is required. When every account has the same client Codigo, the client is locked and
            // the credit tab is offered.
            if (lo.All(x => x.Cliente.Codigo.Equals(lo.First().Cliente.Codigo)))
            {
                selCli_For = lo.First().Cliente;
                fillCliente();

                txtCliente.IsEnabled = false;
                tabCredito.Visibility = Visibility.Visible;

                // The available credit is both shown and used as txtCredito's MaxValue, so a typed
                // credit cannot exceed it.
                Decimal credito = Financeiro_ContaBLL.getTotalCreditoServer(lo.First().Cliente, !Login.get.ModoBridge);
                txtCreditoDisponivel.EditValue = credito;
                txtCredito.MaxValue = credito;
            }
            else
            {
                // With mixed clients the credit tab is hidden and both credit fields are zeroed,
                // so calculeRecebidos adds no credit.
                selCli_For = new Cli_For();

                txtCliente.IsEnabled = true;
                tabCredito.Visibility = Visibility.Collapsed;
                txtCredito.EditValue = 0;
                txtCreditoDisponivel.EditValue = 0;
            }

            // When all accounts share a seller, that seller is reloaded by Ide; otherwise the
            // lookup uses the Ide of a new Funcionario.
            selVendedor = FuncionarioBLL.get((lo.All(x => x.Vendedor.Ide.Equals(lo.First().Vendedor.Ide)) ? lo.First().Vendedor : new Funcionario()).Ide);
            fillVendedor();

            // A zero plan Codigo falls back to the configuration's PlanoPadrao, restricted to
            // analytic accounts.
            selPlano_Conta = planoConta1.Codigo.isZero() ? PlanoConta1BLL.getTipo(configTela.PlanoPadrao, PlanoConta3.TIPO.ANALITICA) : planoConta1;
            fillPlano();

            // The payment date defaults to the current moment and stays editable.
            txtPagamento.EditValue = DateTime.Now;

            // Looks up the current user's open cash session. When one is found its register is
            // used and txtCaixa is locked; otherwise the user must pick one before validForm
            // passes.
            Financeiro_Caixa_Mov financeiroCaixaMov = Financeiro_Caixa_MovBLL.old_getCaixaAbertoByUsuario(Login.get.User.Ide);
            if (financeiroCaixaMov.Ide.isNotEmpty()) { selCaixa = financeiroCaixaMov.CaixaObj; txtCaixa.IsEnabled = false; fillCaixa(); }

            // Totals have to exist before the shortfall label means anything, so this runs after
            // all fields are set.
            refreshValores();
            tabRecebimento.SelectedIndex = 1;

            // Registered on the TextEdit class, so it applies to every TextEdit in the
            // application, not only this window, and each new instance of this window adds another
            // handler. SelectAll is queued through the dispatcher so it runs after the focus
            // change completes, instead of being undone by the caret placement of a mouse click.
            EventManager.RegisterClassHandler(typeof(TextEdit), UIElement.GotFocusEvent,
                new RoutedEventHandler((s, e1) => { ((TextEdit)s).Dispatcher.BeginInvoke(new SimpleDelegate(((TextEdit)s).SelectAll)); }));

            // Listens on PreviewKeyDown so Esc is seen before the focused editor can handle it.
            PreviewKeyDown += HandleEsc;
        }
        /// <summary>
        /// Parameterless delegate used to queue SelectAll on the dispatcher.
        /// </summary>
        private delegate void SimpleDelegate();

        /// <summary>
        /// Esc hides the window instead of closing it, so DXWindow_Closed does not run at that
        /// point.
        /// </summary>
        private void HandleEsc(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                this.Hide();
        }
        /// <summary>
        /// F2 confirms the receipt and F4 cancels interest and fines, the same paths as their
        /// buttons.
        /// </summary>
        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F2))
                confirmForm();

            else if (e.Key.Equals(Key.F4))
                biCancelarJurosMulta();
        }

        #endregion

        /// <summary>
        /// Releases nothing.
        /// </summary>
        public void Dispose() { }

        /// <summary>
        /// Closes without setting DialogResult.
        /// </summary>
        void btnCancelar_Click(object sender, RoutedEventArgs e) { base.Close(); }

        #region VALORES

        /// <summary>
        /// Recomputes the received, shortfall and change labels. The target comes from
        /// lblTotal_Final rather than txtTotalFinal, so every path that changes the total must also
        /// update that label. Example: a final total of 100 with cash 50, cheques 30 and cards 30
        /// gives a received amount of 110 and a result of -10, so the change label shows 10,00 and
        /// the shortfall label shows 0,00.
        /// </summary>
        private void calculeRecebidos()
        {
            decimal decTotalFinal = App.getDecimalTextBox(lblTotal_Final.Label.ToString());

            decimal decDinheiro = App.getDecimalTextBox(txtDinheiro.DisplayText);
            decimal decCredito = App.getDecimalTextBox(txtCredito.DisplayText);
            decimal decDeposito = App.getDecimalTextBox(txtContaValor.DisplayText);

            // Cheques, cards and installments count only once launched into their lists; a value
            // still sitting in their input fields is ignored.
            decimal decChequeTotal = 0;
            foreach (Movimento_Financeiro cp in selCheques)
                decChequeTotal += cp.Valor;

            decimal decCartaoTotal = 0;
            foreach (Movimento_Financeiro cp in selCartoes)
                decCartaoTotal += cp.Valor;

            decimal decParcelaTotal = 0;
            foreach (Movimento_Financeiro cp in selParcelas)
                decParcelaTotal += cp.Valor;

            // Cash, credit and deposit are read from the display text of their fields, so they
            // count as soon as they are typed.
            decimal total = decDinheiro + decChequeTotal + decCartaoTotal + decParcelaTotal + decCredito + decDeposito;
            lblRecebido.Label = total.ToString("n");

            decimal resultado = decTotalFinal - total;

            // The shortfall and the change are mutually exclusive: one of them is always zero, so
            // the shortfall label is never negative.
            if (resultado >= 0)
            {
                lblFalta.Label = resultado.ToString("n");
                // validForm parses lblFalta and demands zero, so this literal must parse as zero
                // under the current culture.
                lblTroco.Label = "0,00";
            }
            else
            {
                lblTroco.Label = (resultado * -1).ToString("n");
                lblFalta.Label = "0,00";
            }
        }

        /// <summary>
        /// Re-reads every total from the accounts, discarding any manual discount or total edits,
        /// then refreshes the received labels. It runs at startup and again after interest
        /// cancellation.
        /// </summary>
        private void refreshValores()
        {
            txtQtde_Contas.EditValue = lo.Count;

            txtTotalContas.EditValue = lo.Sum(x => x.getValorOrLiquido);
            txtTotalFinal.EditValue = lo.Sum(x => x.getValor_Final_Calculado);
            // Sets the label that calculeRecebidos reads as the target total.
            lblTotal_Final.Label = txtTotalFinal.getDecimalValue();

            txtTotalDesconto.EditValue = lo.Sum(x => x.getDesconto_Calculado);
            txtTotalJuros.EditValue = lo.Sum(x => x.getJuros_Calculado);
            txtTotalMulta.EditValue = lo.Sum(x => x.getMulta_Calculado);

            calculeRecebidos();
        }

        /// <summary>
        /// Recomputes the final total from the on-screen figures as (value − discount) + fine +
        /// interest. Example: 200 − 20 + 5 + 3 = 188. Only the screen totals and labels change; the
        /// accounts in lo are not modified.
        /// </summary>
        private void txtTotalDesconto_LostFocus(object sender, RoutedEventArgs e)
        {
            decimal decValor = App.getDecimalTextBox(txtTotalContas.DisplayText);

            decimal decDesconto = App.getDecimalTextBox(txtTotalDesconto.DisplayText);
            decimal decMulta = App.getDecimalTextBox(txtTotalMulta.DisplayText);
            decimal decJuros = App.getDecimalTextBox(txtTotalJuros.DisplayText);

            decimal decTotal = (decValor - decDesconto) + decMulta + decJuros;

            txtTotalFinal.EditValue = decTotal;
            lblTotal_Final.Label = decTotal.ToString("n");

            calculeRecebidos();
        }

        #endregion       

        #region DINHEIRO

        /// <summary>
        /// Fills the cash field with whatever is still missing. calculeRecebidos runs first so the
        /// shortfall is current, and again so the labels reflect the new cash. Example: shortfall
        /// 40 with 10 already typed sets cash to 50. Because the shortfall is never negative, this
        /// never lowers the value.
        /// </summary>
        private void compDinheiro_Click(object sender, RoutedEventArgs e)
        {
            calculeRecebidos();

            // decimal.Parse uses the current culture and accepts the group separators that the "n"
            // format inserts into the label.
            decimal decFalta = decimal.Parse(lblFalta.Label.ToString());
            decimal decDinheiro = App.getDecimalTextBox(txtDinheiro.DisplayText);

            decimal decResultado = (decDinheiro + decFalta);
            txtDinheiro.Text = decResultado.ToString("n");

            calculeRecebidos();
        }

        /// <summary>
        /// Recomputes on leaving the field and on every key release, so the labels follow the
        /// typing.
        /// </summary>
        private void txtDinheiro_LostFocus(object sender, RoutedEventArgs e) { calculeRecebidos(); }

        private void txtDinheiro_KeyUp(object sender, KeyEventArgs e) { calculeRecebidos(); }

        #endregion

        #region CHEQUE

        /// <summary>
        /// Adds the last computed shortfall to the cheque value field. Unlike the cash button it
        /// does not recompute first, and the field is not counted until the cheques are launched.
        /// </summary>
        private void compCheque_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            decimal decFalta = decimal.Parse(lblFalta.Label.ToString());
            decimal decChequeValor = App.getDecimalTextBox(txtCheque_Valor.DisplayText);

            decimal decResultado = (decChequeValor + decFalta);
            txtCheque_Valor.Text = decResultado.ToString("n");
        }

        /// <summary>
        /// Checks run in order and the first failure throws ExceptionFP, which the caller shows in
        /// the status bar. 1900-01-01 is the value treated as no due date. The comparison uses
        /// today's date, so a cheque due today is accepted.
        /// </summary>
        private void validCheques()
        {
            if (selBanco.Codigo == 0) throw new ExceptionFP("Selecione o banco");

            if (App.getDecimalTextBox(txtCheque_Valor.DisplayText) == 0) throw new ExceptionFP("Valor deve ser maior que zero");

            if (App.getDateTimeEdit(txtCheque_Vencimento.DisplayText) == new DateTime(1900, 1, 1)) throw new ExceptionFP("Vencimento é obrigatório");

            if (App.getDateTimeEdit(txtCheque_Vencimento.DisplayText) < DateTime.Now.Date) throw new ExceptionFP("Vencimento é anterior a data atual");

        }

        /// <summary>
        /// Splits the typed amount into a quantity of sequential cheques. Each share is rounded to
        /// two decimals by formatting with "n" and parsing back, and the first cheque absorbs the
        /// rounding remainder. Example: 100 in 3 gives 33,33 each, 3 × 33,33 = 99,99, a difference
        /// of 0,01, so the first cheque is 33,34.
        /// </summary>
        private void btnChequeLancar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                validCheques();

                // An empty quantity means 1. Non-numeric text makes int.Parse throw, which the
                // general catch shows in a message box. A quantity of zero or less adds no
                // cheques.
                int intQtde = string.IsNullOrEmpty(txtCheque_Qtde.Text) ? 1 : int.Parse(txtCheque_Qtde.Text);
                decimal decValorTotal = App.getDecimalTextBox(txtCheque_Valor.DisplayText);

                decimal decValorParc = 0;
                decimal decValorPrimeiraParc = decValorTotal;

                if (intQtde > 1)
                {
                    decValorParc = decimal.Parse((decValorTotal / intQtde).ToString("n"));
                    decValorPrimeiraParc = decimal.Parse(decValorParc.ToString("n"));
                    decimal decTotalOutrasParcelas = decimal.Parse(decValorParc.ToString("n")) * intQtde;

                    decimal decDiferencaValor = decValorTotal - decTotalOutrasParcelas;
                    if (decDiferencaValor != 0) decValorPrimeiraParc += decDiferencaValor;
                }

                // Interval type "M" steps by months; any other value steps by days. An empty
                // interval means 1.
                int intIntervalo = string.IsNullOrEmpty(txtCheque_Intervalo.Text) ? 1 : int.Parse(txtCheque_Intervalo.Text);
                string strTipoIntervalo = cbCheque_Intervalo.getStringValue();
                // New entries continue numbering after the existing ones. short.Parse throws once
                // the count exceeds 32767.
                short shortPos = short.Parse(selCheques.Count.ToString());

                // The first cheque takes the typed number, or 1 when empty, and each following
                // cheque adds one. "000000" pads to at least six digits, so 123 becomes "000123"
                // and the next cheque "000124".
                int intCodigo = string.IsNullOrEmpty(txtCheque_Numero.Text) ? 1 : int.Parse(txtCheque_Numero.Text);

                for (int i = 1; i <= intQtde; i++)
                {
                    Movimento_Financeiro cp = new Movimento_Financeiro();
                    cp.Filial = Login.get.Filial.Codigo;
                    // Entries are created unlinked (empty Ide). The Tipo letters 'C', 'T' and 'P'
                    // tag the cheque, card and installment lists respectively.
                    cp.Movimento__Ide = Guid.Empty;
                    cp.Tipo = 'C'.ToString();
                    cp.Linha = short.Parse((shortPos + i).ToString());
                    cp.Banco = selBanco;
                    cp.Cheque_Agencia = txtCheque_Agencia.Text;
                    cp.Cheque_Conta = txtCheque_Conta.Text;
                    cp.Cheque_Terceiro = txtCheque_Terceiro.Text;

                    // The first cheque gets the typed due date and the adjusted amount. Cheque i
                    // falls (i − 1) × interval after that date; for example, cheque 3 with a
                    // 2-month interval is due 4 months later. AddMonths clamps to the last day of
                    // shorter months.
                    if (i == 1)
                    {
                        cp.Cheque_Numero = intCodigo.ToString("000000");
                        cp.Valor = decValorPrimeiraParc;
                        cp.Vencimento = App.getDateTimeEdit(txtCheque_Vencimento.DisplayText);
                    }
                    else
                    {
                        cp.Cheque_Numero = (intCodigo + (i - 1)).ToString("000000");
                        cp.Valor = decValorParc;

                        int intAcrescentaData = (i - 1) * intIntervalo;

                        if (strTipoIntervalo.Equals("M"))
                            cp.Vencimento = App.getDateTimeEdit(txtCheque_Vencimento.DisplayText).AddMonths(intAcrescentaData);
                        else
                            cp.Vencimento = App.getDateTimeEdit(txtCheque_Vencimento.DisplayText).AddDays(intAcrescentaData);
                    }
                    selCheques.Add(cp);
                }

                // Rebinding refreshes the grid and the received totals.
                fillListCheques();
            }
            catch (ExceptionFP ex)
            {
                // Validation messages go to the status bar; any other error is shown in a message
                // box.
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// The plain List raises no change notifications, so RefreshData is needed after every add
        /// or remove.
        /// </summary>
        private void fillListCheques()
        {
            gridControl_Cheque.DataContext = selCheques;
            gridControl_Cheque.RefreshData();

            calculeRecebidos();
        }

        /// <summary>
        /// Renumbers Linha 1..n in list order so positions match what the remove popup expects
        /// after a removal.
        /// </summary>
        private void recalculeLinhas_ListCheques()
        {
            int i = 1;
            foreach (Movimento_Financeiro vp in selCheques)
            {
                vp.Linha = i;
                i++;
            }
        }

        /// <summary>
        /// Popup_Remove returns a 1-based row: 0 clears all cheques, a number up to Count removes
        /// that row, and a larger number removes nothing. Renumbering and rebinding run only when
        /// the popup returns true.
        /// </summary>
        private void btnChequeRemove_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            using (Popup_Remove ui = new Popup_Remove())
            {
                if (ui.ShowDialog().Value)
                {
                    int intLinha = ui.Linha;

                    if (intLinha == 0)
                        selCheques.Clear();
                    else if (intLinha <= selCheques.Count)
                        selCheques.RemoveAt((intLinha - 1));

                    recalculeLinhas_ListCheques();
                    fillListCheques();
                }
            }
        }

        #endregion

        #region CARTAO

        /// <summary>
        /// Same completion logic as for cheques, applied to the card value field, without
        /// recomputing first.
        /// </summary>
        private void compCartao_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            decimal decFalta = decimal.Parse(lblFalta.Label.ToString());
            decimal decCartaoValor = App.getDecimalTextBox(txtCartao_Valor.DisplayText);

            decimal decResultado = (decCartaoValor + decFalta);
            txtCartao_Valor.Text = decResultado.ToString("n");
        }

        /// <summary>
        /// A card administrator and a non-zero value are required; no date is involved because card
        /// entries are dated today.
        /// </summary>
        private void validCartoes()
        {
            if (selAdmin_Cartao.Codigo == 0) throw new ExceptionFP("Selecione um cartão");

            if (App.getDecimalTextBox(txtCartao_Valor.DisplayText) == 0) throw new ExceptionFP("Valor deve ser maior que zero");
        }

        private void fillListCartao()
        {
            gridControl_Cartao.DataContext = selCartoes;
            gridControl_Cartao.RefreshData();

            calculeRecebidos();
        }

        /// <summary>
        /// Creates a single card entry for the full value. The typed quantity (default 1) is stored
        /// in Cartao_Qtde rather than splitting the amount, and the due date is today.
        /// </summary>
        private void btnCartaoLancar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                validCartoes();

                Movimento_Financeiro cp = new Movimento_Financeiro();
                cp.Filial = Login.get.Filial.Codigo;
                cp.Movimento__Ide = Guid.Empty;
                cp.Tipo = 'T'.ToString();
                // Count + 1 keeps Linha 1-based and contiguous as long as removals renumber the
                // list.
                cp.Linha = selCartoes.Count + 1;
                cp.AdministradoraCartao = selAdmin_Cartao;
                cp.Cartao_Qtde = string.IsNullOrEmpty(txtCartao_Qtde.Text) ? 1 : int.Parse(txtCartao_Qtde.Text);
                cp.Cartao_Numero = txtCartao_Numero.Text;
                cp.Valor = App.getDecimalTextBox(txtCartao_Valor.DisplayText);
                cp.Vencimento = DateTime.Now.Date;

                selCartoes.Add(cp);

                fillListCartao();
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

        /// <summary>
        /// Renumbers card rows 1..n after a removal.
        /// </summary>
        private void recalculeLinhas_ListCartoes()
        {
            int i = 1;
            foreach (Movimento_Financeiro vp in selCartoes)
            {
                vp.Linha = i;
                i++;
            }
        }

        /// <summary>
        /// Same row rules as cheque removal: 0 clears the list, out-of-range numbers remove
        /// nothing.
        /// </summary>
        private void btnCartaoRemove_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            using (Popup_Remove ui = new Popup_Remove())
            {
                if (ui.ShowDialog().Value)
                {
                    int intLinha = ui.Linha;

                    if (intLinha == 0)
                        selCartoes.Clear();
                    else if (intLinha <= selCartoes.Count)
                        selCartoes.RemoveAt((intLinha - 1));

                    recalculeLinhas_ListCartoes();
                    fillListCartao();
                }
            }
        }

        #endregion        

        #region PARCELA

        /// <summary>
        /// Adds the last computed shortfall to the installment value field without recomputing
        /// first.
        /// </summary>
        private void compParc_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            decimal decFalta = decimal.Parse(lblFalta.Label.ToString());
            decimal decParcValor = App.getDecimalTextBox(txtParc_Valor.DisplayText);

            decimal decResultado = (decParcValor + decFalta);
            txtParc_Valor.Text = decResultado.ToString("n");
        }

        /// <summary>
        /// An installment type is required in addition to a value and a due date that is not in the
        /// past; 1900-01-01 is treated as no date.
        /// </summary>
        private void validParc()
        {
            if (App.getDecimalTextBox(txtParc_Valor.DisplayText) == 0) throw new ExceptionFP("Valor deve ser maior que zero");

            if (string.IsNullOrEmpty(cbParc_Tipo.getStringValue())) throw new ExceptionFP("Selecione o tipo de parcelamento");

            if (App.getDateTimeEdit(txtParc_Vencimento.DisplayText) == new DateTime(1900, 1, 1)) throw new ExceptionFP("Vencimento é obrigatório");

            if (App.getDateTimeEdit(txtParc_Vencimento.DisplayText) < DateTime.Now.Date) throw new ExceptionFP("Vencimento é anterior a data atual");

        }

        /// <summary>
        /// Generates installments like the cheque split, but rounds with Math.Round, away from
        /// zero. The first installment absorbs the difference, which can be negative. Example: 200
        /// in 3 gives 66,67 each, 3 × 66,67 = 200,01, a difference of −0,01, so the first
        /// installment is 66,66.
        /// </summary>
        private void btnParcLancar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                validParc();

                int intQtde = string.IsNullOrEmpty(txtParc_Qtde.Text) ? 1 : int.Parse(txtParc_Qtde.Text);
                decimal decValorTotal = App.getDecimalTextBox(txtParc_Valor.DisplayText);

                decimal decValorParc = 0;
                decimal decValorPrimeiraParc = decValorTotal;

                if (intQtde > 1)
                {
                    decValorParc = Math.Round(decValorTotal / intQtde, 2, MidpointRounding.AwayFromZero);
                    decValorPrimeiraParc = decValorParc;

                    decimal decTotalOutrasParcelas = decValorParc * intQtde;

                    decimal decDiferencaValor = decValorTotal - decTotalOutrasParcelas;
                    if (decDiferencaValor != 0) decValorPrimeiraParc = Math.Round(decValorPrimeiraParc + decDiferencaValor, 2, MidpointRounding.AwayFromZero);
                }

                int intIntervalo = string.IsNullOrEmpty(txtParc_Intervalo.Text) ? 1 : int.Parse(txtParc_Intervalo.Text);
                string strTipoIntervalo = cbParc_Intervalo.getStringValue();
                short shortPos = short.Parse(selParcelas.Count.ToString());

                for (int i = 1; i <= intQtde; i++)
                {
                    Movimento_Financeiro cp = new Movimento_Financeiro();
                    cp.Filial = Login.get.Filial.Codigo;
                    cp.Movimento__Ide = Guid.Empty;
                    cp.Tipo = 'P'.ToString();
                    cp.Linha = short.Parse((shortPos + i).ToString());
                    // Every installment carries the chosen type and the selected wallet's Ide,
                    // including when the boleto group is hidden.
                    cp.Tipo_Parcelamento = cbParc_Tipo.getStringValue();
                    cp.Conta_Corrente_Carteira__Ide = selConta_Corrente_Carteira.Ide;

                    if (i == 1)
                    {
                        cp.Valor = decValorPrimeiraParc;
                        cp.Vencimento = App.getDateTimeEdit(txtParc_Vencimento.DisplayText);
                    }
                    else
                    {
                        cp.Valor = decValorParc;

                        int intAcrescentaData = (i - 1) * intIntervalo;

                        if (strTipoIntervalo.Equals("M"))
                            cp.Vencimento = App.getDateTimeEdit(txtParc_Vencimento.DisplayText).AddMonths(intAcrescentaData);
                        else
                            cp.Vencimento = App.getDateTimeEdit(txtParc_Vencimento.DisplayText).AddDays(intAcrescentaData);
                    }
                    selParcelas.Add(cp);
                }

                fillListParc();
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

        /// <summary>
        /// Rebinds the installment grid and recomputes the received totals.
        /// </summary>
        private void fillListParc()
        {
            gridControl_Parc.DataContext = selParcelas;
            gridControl_Parc.RefreshData();

            calculeRecebidos();
        }

        /// <summary>
        /// Renumbers installment rows 1..n after a removal.
        /// </summary>
        private void recalculeLinhas_ListParc()
        {
            int i = 1;
            foreach (Movimento_Financeiro vp in selParcelas)
            {
                vp.Linha = i;
                i++;
            }
        }

        /// <summary>
        /// Same row rules as the other removals; the row number is read before the result is
        /// checked but is used only when the popup returns true.
        /// </summary>
        private void btnParcRemove_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            using (Popup_Remove ui = new Popup_Remove())
            {
                var result = ui.ShowDialog();
                int intLinha = ui.Linha;

                if (result.Value)
                {
                    if (intLinha == 0)
                        selParcelas.Clear();
                    else if (intLinha <= selParcelas.Count)
                        selParcelas.RemoveAt((intLinha - 1));

                    recalculeLinhas_ListParc();
                    fillListParc();
                }
            }
        }

        #endregion

        #region CREDITO

        /// <summary>
        /// Recomputes the labels when the credit field loses focus.
        /// </summary>
        private void txtCredito_LostFocus(object sender, RoutedEventArgs e) { calculeRecebidos(); }

        /// <summary>
        /// Adds the current shortfall to the credit field, capped at the available credit. Example:
        /// with 30 available, a shortfall of 50 and no credit typed, the result of 50 exceeds 30,
        /// so credit is set to 30 and 20 remains missing.
        /// </summary>
        private void compCredito_Click(object sender, RoutedEventArgs e)
        {
            calculeRecebidos();

            decimal decFalta = decimal.Parse(lblFalta.Label.ToString());
            // Parsed from the display text of the available-credit field, so that field's display
            // format must be parseable by decimal.Parse under the current culture.
            decimal decCreditoDisponivel = decimal.Parse(txtCreditoDisponivel.DisplayText);
            decimal decCredito = App.getDecimalTextBox(txtCredito.DisplayText);
            decimal decResultado = decCredito + decFalta;

            if (decResultado > decCreditoDisponivel)
                txtCredito.EditValue = decCreditoDisponivel;
            else
                txtCredito.EditValue = decResultado;

            pagoComCredito = Entity.Extensions.getDecimalValue(txtCredito).isNotZero();
            calculeRecebidos();
        }

        #endregion

        #region CONTA BANCARIA

        /// <summary>
        /// The search window's selectedObject is taken as the new bank account however the window
        /// was closed.
        /// </summary>
        private void callSearchContaCorrente(string start_filtro)
        {
            using (MibeVio.Financeiro.ContaBancariaUIs.ContaBancariaUISearch ui =
                new MibeVio.Financeiro.ContaBancariaUIs.ContaBancariaUISearch(start_filtro))
            {
                ui.ShowDialog();
                this.selConta_Corrente = ui.selectedObject;
                fillContaCorrente();
            }
        }

        /// <summary>
        /// Down arrow opens the account search, using the typed text as the starting filter; the
        /// other lookup fields follow the same pattern.
        /// </summary>
        private void txtContaCorrente_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            bStatus.Content = string.Empty;

            if (e.Key.Equals(Key.Down))
                callSearchContaCorrente(txtContaCorrente.Text);
        }

        /// <summary>
        /// An empty Ide blanks the code field, while the name label is always copied from the
        /// object.
        /// </summary>
        private void fillContaCorrente()
        {
            if (selConta_Corrente.Ide.Equals(Guid.Empty))
                txtContaCorrente.Text = String.Empty;
            else
                txtContaCorrente.Text = selConta_Corrente.Codigo.ToString();

            lblContaCorrente__Nome.Label = this.selConta_Corrente.Nome;
        }

        /// <summary>
        /// A numeric entry is looked up by code; anything else, including empty text, resets to an
        /// empty account.
        /// </summary>
        private void txtContaCorrente_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            if (!string.IsNullOrEmpty(txtContaCorrente.Text))
            {
                int result;
                if (int.TryParse(txtContaCorrente.Text, out result))
                    this.selConta_Corrente = ContaBancariaBLL.get(int.Parse(txtContaCorrente.Text));
                else
                    this.selConta_Corrente = new ContaBancaria();
            }
            else
                this.selConta_Corrente = new ContaBancaria();

            fillContaCorrente();
        }

        private void searchContaCorrente_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            callSearchContaCorrente(txtContaCorrente.Text);
        }

        /// <summary>
        /// Completes the deposit value with the shortfall, recomputing before and after like the
        /// cash button.
        /// </summary>
        private void compContaValor_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            calculeRecebidos();

            decimal decFalta = decimal.Parse(lblFalta.Label.ToString());
            decimal decValor = App.getDecimalTextBox(txtContaValor.DisplayText);

            decimal decResultado = (decValor + decFalta);
            txtContaValor.Text = decResultado.ToString("n");

            calculeRecebidos();
        }

        /// <summary>
        /// Called only when a deposit value is present: it requires a chosen account, a non-zero
        /// value and a posting date other than 1900-01-01.
        /// </summary>
        private void validContaCorrente()
        {
            if (selConta_Corrente == null || selConta_Corrente.Ide.Equals(Guid.Empty)) throw new ExceptionFP("Informe a conta bancária");

            if (App.getDecimalTextBox(txtContaValor.DisplayText) == 0) throw new ExceptionFP("Valor de conta bancária deve ser maior que zero");

            if (App.getDateTimeEdit(txtContaData.DisplayText) == new DateTime(1900, 1, 1)) throw new ExceptionFP("Informe uma data para o lançamento bancario");
        }

        /// <summary>
        /// Recomputes the labels when the deposit value field loses focus.
        /// </summary>
        private void txtContaValor_LostFocus(object sender, RoutedEventArgs e) { calculeRecebidos(); }

        /// <summary>
        /// Recomputes the labels on each key release in the deposit value field.
        /// </summary>
        private void txtContaValor_KeyUp(object sender, KeyEventArgs e) { calculeRecebidos(); }

        /// <summary>
        /// Focus is moved at ContextIdle priority so it happens after the tab finishes its own
        /// focus handling.
        /// </summary>
        private void tabMovConta_GotFocus(object sender, RoutedEventArgs e)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle,
                new Action(delegate () { txtContaCorrente.Focus(); }));
        }

        #endregion
        #region CONFIRMA

        /// <summary>
        /// Runs before anything is posted. It requires a cash register and a zero shortfall; any
        /// change is allowed. When new cheques, cards, installments or a deposit exist, it also
        /// requires a plan and a client, switching to the first tab and focusing the missing field
        /// before throwing.
        /// </summary>
        private void validForm()
        {
            if (selCaixa.Codigo == 0) throw new ExceptionFP("Caixa é obrigatório");

            // Only the shortfall has to be zero, so overpayment passes and becomes change.
            if (decimal.Parse(lblFalta.Label.ToString()) != 0)
                throw new ExceptionFP("Falta receber " + lblFalta.Label.ToString());

            if (selCheques.Any() || selCartoes.Any() || selParcelas.Any() ||
                Entity.Extensions.getDecimalValue(txtContaValor).isGreaterThanZero())
            {
                if (selPlano_Conta.Codigo.isZero())
                {
                    tabRecebimento.SelectedIndex = 0;
                    txtPlano.Focus();
                    throw new ExceptionFP("Selecione um Plano de Contas para as novas parcelas");
                }

                if (selCli_For.Codigo.isZero())
                {
                    tabRecebimento.SelectedIndex = 0;
                    txtCliente.Focus();
                    throw new ExceptionFP("Selecione um Fornecedor para as novas parcelas");
                }
            }

            // The deposit details are validated only when a deposit value is entered.
            if (Entity.Extensions.getDecimalValue(txtContaValor).isGreaterThanZero())
                validContaCorrente();

        }

        /// <summary>
        /// Asks for authorization and returns whether it was granted. The barcode-password dialog
        /// is used when the PDV has UsarSenhaBarras set; otherwise the user-and-password dialog is
        /// used. The barcode branch always passes Tipo.LIBERAR, ignoring type. Exceptions are
        /// rethrown unchanged.
        /// </summary>
        public bool callLiberarPassword(Entity.Tela telaPermissao, BLL.Tipo type = BLL.Tipo.LIBERAR,
            bool validaPermissaoNegativa = false)
        {
            bool result;

            try
            {
                if (Login.get.PDV != null && Login.get.PDV.UsarSenhaBarras)
                {
                    Venda_RapidaUI_ExigeSenha ui = new Venda_RapidaUI_ExigeSenha(telaPermissao,
                        validaPermissaoNegativa, Tipo.LIBERAR) { Owner = this };
                    ui.ShowDialog();
                    result = ui.blnValidado;
                }
                else
                {
                    Venda_RapidaUI_ExigeSenhaUser u = new Venda_RapidaUI_ExigeSenhaUser(telaPermissao, type,
                        validaPermissaoNegativa) { Owner = this };
                    u.ShowDialog();
                    result = u.blnValidado;
                }

            }
            catch (Exception)
            {
                throw;
            }

            return result;
        }

        /// <summary>
        /// Validates, asks whether change should become credit, shows a splash screen, posts
        /// everything in one business-layer call, then sets DialogResult to true, which closes a
        /// window opened with ShowDialog. ExceptionFP from validation or posting goes to the status
        /// bar; the finally block closes the splash screen on every outcome.
        /// </summary>
        private void confirmForm()
        {
            try
            {
                bStatus.Content = string.Empty;

                validForm();

                bool blnTransformaTroco = false;
                // Change is read back from the label computed by calculeRecebidos, not
                // recalculated here.
                Troco = ((string)lblTroco.Label).toDecimal();
                // The credit question is asked only when there is change; otherwise the change is
                // never converted.
                if (Troco.isGreaterThanZero())
                {
                    blnTransformaTroco = MessageBox.Show("Deseja transformar o troco em crédito?", "Confirmar troco", MessageBoxButton.YesNo).Equals(MessageBoxResult.Yes);
                }

                DXSplashScreen.Show<SplashScreen_View>();
                // The credit and deposit amounts are read from their fields, and the three entry
                // lists are passed as built.
                Financeiro_ContaBLL.efetivaRecebimentoRecebiveis(
                    lo, financeiroCaixa, blnTransformaTroco,
                    txtCredito.getDecimalValue(),
                    selConta_Corrente, txtContaData.getDateTimeValue(), txtContaValor.getDecimalValue(), txtCreditoDisponivel.getDecimalValue(),
                    selCheques, selCartoes, selParcelas, selCli_For, selVendedor, selPlano_Conta, selCaixa, txtPagamento.getDateTimeValue(), txtDinheiro.getDecimalValue(), Troco);

                this.DialogResult = true;
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();

                MessageBox.Show(ex.getExceptionMessage());
            }
            finally
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
            }
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e) { confirmForm(); }

        #endregion        

        #region CAIXA

        /// <summary>
        /// Copies the register's code and name into the fields, blanking the code when Codigo is 0.
        /// </summary>
        private void fillCaixa()
        {
            txtCaixa.Text = selCaixa.Codigo.ToString();
            lblCaixa__Nome.Label = selCaixa.Nome;

            if (selCaixa.Codigo == 0) txtCaixa.Text = string.Empty;
        }

        /// <summary>
        /// Takes the search result whatever it is and blanks the code field when no register was
        /// chosen.
        /// </summary>
        private void callSearchCaixa(string start_filtro)
        {
            using (MibeVio.Financeiro.CaixaUIs.CaixaUI_Search ui =
                new MibeVio.Financeiro.CaixaUIs.CaixaUI_Search(start_filtro))
            {
                ui.ShowDialog();
                selCaixa = ui.selectedObject;
                txtCaixa.Text = selCaixa.Codigo.ToString();
                lblCaixa__Nome.Label = selCaixa.Nome;

                if (ui.selectedObject.Codigo == 0)
                    txtCaixa.Text = string.Empty;
            }
        }

        /// <summary>
        /// Down arrow opens the cash register search with the typed text as filter.
        /// </summary>
        private void txtCaixa_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchCaixa(txtCaixa.Text);
        }

        /// <summary>
        /// A numeric code is looked up; an unknown code leaves an empty code field. Non-numeric or
        /// empty text resets to an empty register.
        /// </summary>
        private void txtCaixa_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            if (!string.IsNullOrEmpty(txtCaixa.Text))
            {
                int result;
                if (int.TryParse(txtCaixa.Text, out result))
                {
                    selCaixa = CaixaBLL.get(int.Parse(txtCaixa.Text));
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
        }

        /// <summary>
        /// Opens the cash register search with the current text as filter.
        /// </summary>
        private void searchCaixa_Click(object sender, RoutedEventArgs e) { callSearchCaixa(txtCaixa.Text); }

        #endregion

        #region CLIENTE

        /// <summary>
        /// Shows the client's code and name, blanking the code when Codigo is 0.
        /// </summary>
        private void fillCliente()
        {
            txtCliente.Text = selCli_For.Codigo.ToString();
            lblCliente__Nome.Label = selCli_For.Nome;

            if (selCli_For.Codigo == 0) txtCliente.Text = string.Empty;
        }

        /// <summary>
        /// The search is limited to clients and opened with this screen's search configuration.
        /// </summary>
        private void callSearchCliente(string start_filtro)
        {
            using (MibeVio.CRM.Cliente_SearchUI ui = new MibeVio.CRM.Cliente_SearchUI(start_filtro,
                Entity.Cli_For.TIPO.CLIENTE, Entity.Configs.Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.WINDOWS_CLI_FOR_SEARCH_CLI_FOR_FINANCEIRO_RECEBIVEIS_MANUTENCAO))
            {
                ui.ShowDialog();
                selCli_For = ui.selectedObject;
                fillCliente();
            }
        }

        /// <summary>
        /// Down arrow opens the client search with the typed text as filter.
        /// </summary>
        private void txtCliente_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchCliente(txtCliente.Text);
        }

        /// <summary>
        /// Client codes are parsed as long, unlike the int codes of the other lookups. Non-numeric
        /// or empty text clears the selection.
        /// </summary>
        private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!String.IsNullOrEmpty(txtCliente.Text))
            {
                long result;
                if (long.TryParse(txtCliente.Text, out result))
                    selCli_For = Cli_ForBLL.get(txtCliente.getLongValue());
                else
                    selCli_For = new Cli_For();
            }
            else
                selCli_For = new Cli_For();

            fillCliente();
        }

        /// <summary>
        /// Opens the client registration window and adopts its selectedObject, so a newly created
        /// client can be used immediately.
        /// </summary>
        private void newCliente_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (MibeVio.CRM.ClienteUI ui = new MibeVio.CRM.ClienteUI(true))
                {
                    ui.ShowDialog();
                    selCli_For = ui.selectedObject;
                    fillCliente();
                }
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

        /// <summary>
        /// Opens the client search with the current text as filter.
        /// </summary>
        private void searchCliente_Click(object sender, RoutedEventArgs e)
        {
            callSearchCliente(txtCliente.Text);
        }

        #endregion

        #region VENDEDOR

        /// <summary>
        /// A zero code is shown as empty.
        /// </summary>
        private void fillVendedor()
        {
            txtVendedor.EditValue = selVendedor.Codigo.emptyIfZero();
            lblVendedorNome.Label = selVendedor.Nome;
        }

        /// <summary>
        /// Opens the seller search and adopts whatever it returns.
        /// </summary>
        private void callSearchVendedor(string filtro)
        {
            using (Configuracoes.FuncionarioUIs.FuncionarioUI_Search dialog =
                new Configuracoes.FuncionarioUIs.FuncionarioUI_Search(filtro, true,
                MibeVio.Configuracoes.FuncionarioUIs.FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR.MIBEVIO))
            {
                dialog.ShowDialog();
                selVendedor = dialog.selectedObject;
                fillVendedor();
            }
        }

        /// <summary>
        /// Down arrow opens the seller search with the displayed text as filter.
        /// </summary>
        private void txtVendedor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down)) callSearchVendedor(txtVendedor.DisplayText);
        }

        /// <summary>
        /// Looks up the seller by the field's integer value without checking for empty text first.
        /// </summary>
        private void txtVendedor_LostFocus(object sender, RoutedEventArgs e)
        {
            selVendedor = FuncionarioBLL.get(txtVendedor.getIntValue());
            fillVendedor();
        }

        /// <summary>
        /// Opens the seller search with the displayed text as filter.
        /// </summary>
        private void searchVendedor_Click(object sender, RoutedEventArgs e) => callSearchVendedor(txtVendedor.DisplayText);

        #endregion

        #region PLANO

        /// <summary>
        /// Shows the plan's code and name, blanking the code when Codigo is 0.
        /// </summary>
        private void fillPlano()
        {
            txtPlano.Text = selPlano_Conta.Codigo.ToString();
            lblPlano__Nome.Label = selPlano_Conta.Nome;

            if (selPlano_Conta.Codigo == 0) txtPlano.Text = string.Empty;
        }

        /// <summary>
        /// The search offers only analytic accounts, matching the default-plan lookup in
        /// initializeWindow.
        /// </summary>
        private void callSearchPlano(string start_filtro)
        {
            using (PlanoConta1UISearch ui = new PlanoConta1UISearch(start_filtro, PlanoConta3.TIPO.ANALITICA, Entity.Keys.TIPO.CREATE))
            {
                ui.ShowDialog();
                selPlano_Conta = ui.selObject;
                fillPlano();
            }
        }

        /// <summary>
        /// Down arrow opens the plan search with the typed text as filter.
        /// </summary>
        private void txtPlano_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchPlano(txtPlano.Text);
        }

        /// <summary>
        /// A numeric code is looked up among analytic accounts; anything else resets to an empty
        /// plan.
        /// </summary>
        private void txtPlano_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtPlano.Text))
            {
                int result;
                if (int.TryParse(txtPlano.Text, out result))
                    selPlano_Conta = PlanoConta1BLL.getTipo(txtPlano.getIntValue(), PlanoConta3.TIPO.ANALITICA);
                else
                    selPlano_Conta = new PlanoConta1();
            }
            else
                selPlano_Conta = new PlanoConta1();

            fillPlano();
        }

        /// <summary>
        /// Opens the plan search with the current text as filter.
        /// </summary>
        private void searchPlano_Click(object sender, RoutedEventArgs e)
        {
            callSearchPlano(txtPlano.Text);
        }

        #endregion

        #region BANCO

        /// <summary>
        /// The chosen bank is stamped on every cheque launched afterwards; a Codigo of 0 makes
        /// validCheques fail.
        /// </summary>
        private void callSearchBanco(string start_filtro)
        {
            using (MibeVio.Financeiro.RecebiveisUIs.BancoUIs.BancoUI_Search ui =
                new MibeVio.Financeiro.RecebiveisUIs.BancoUIs.BancoUI_Search(start_filtro))
            {
                ui.ShowDialog();
                selBanco = ui.selectedObject;
                txtBanco.Text = selBanco.Codigo.ToString();
                lblBanco__Nome.Label = selBanco.Nome;

                if (ui.selectedObject.Codigo == 0)
                    txtBanco.Text = string.Empty;
            }
        }

        /// <summary>
        /// Down arrow opens the bank search with the typed text as filter.
        /// </summary>
        private void txtBanco_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            bStatus.Content = string.Empty;

            if (e.Key == Key.Down)
                callSearchBanco(txtBanco.Text);
        }

        /// <summary>
        /// Same lookup-or-reset rules as the cash register field, applied to banks.
        /// </summary>
        private void txtBanco_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            if (!string.IsNullOrEmpty(txtBanco.Text))
            {
                int result;
                if (int.TryParse(txtBanco.Text, out result))
                {
                    selBanco = BancoBLL.get(int.Parse(txtBanco.Text));
                    lblBanco__Nome.Label = selBanco.Nome;

                    if (selBanco.Codigo == 0) txtBanco.Text = string.Empty;
                }
                else
                {
                    selBanco = new Banco();
                    lblBanco__Nome.Label = string.Empty;

                    txtBanco.Text = string.Empty;
                }
            }
            else
            {
                selBanco = new Banco();
                lblBanco__Nome.Label = string.Empty;

                txtBanco.Text = string.Empty;
            }
        }

        /// <summary>
        /// Clears the status bar and opens the bank search.
        /// </summary>
        private void searchBanco_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            callSearchBanco(txtBanco.Text);
        }

        #endregion

        #region ADMINISTRADORA CARTAO

        /// <summary>
        /// The chosen administrator is stamped on each card entry launched afterwards; a Codigo of
        /// 0 makes validCartoes fail.
        /// </summary>
        private void callSearchAdmin_Cartao(string start_filtro)
        {
            using (MibeVio.Financeiro.RecebiveisUIs.AdministradoraCartaoUIs.AdministradoraCartaoUI_Search ui =
                new MibeVio.Financeiro.RecebiveisUIs.AdministradoraCartaoUIs.AdministradoraCartaoUI_Search(start_filtro))
            {
                ui.ShowDialog();
                selAdmin_Cartao = ui.selectedObject;
                txtAdmin_Cartao.Text = selAdmin_Cartao.Codigo.ToString();
                lblAdmin_Cartao__Nome.Label = selAdmin_Cartao.Nome;

                if (ui.selectedObject.Codigo == 0)
                    txtAdmin_Cartao.Text = string.Empty;
            }
        }

        /// <summary>
        /// Down arrow opens the card administrator search with the typed text as filter.
        /// </summary>
        private void txtAdmin_Cartao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                callSearchAdmin_Cartao(txtAdmin_Cartao.Text);
        }

        /// <summary>
        /// Same lookup-or-reset rules as the bank field.
        /// </summary>
        private void txtAdmin_Cartao_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            if (!string.IsNullOrEmpty(txtAdmin_Cartao.Text))
            {
                int result;
                if (int.TryParse(txtAdmin_Cartao.Text, out result))
                {
                    selAdmin_Cartao = AdministradoraCartaoBLL.get(int.Parse(txtAdmin_Cartao.Text));
                    lblAdmin_Cartao__Nome.Label = selAdmin_Cartao.Nome;

                    if (selAdmin_Cartao.Codigo == 0) txtAdmin_Cartao.Text = string.Empty;
                }
                else
                {
                    selAdmin_Cartao = new AdministradoraCartao();
                    lblAdmin_Cartao__Nome.Label = string.Empty;

                    txtAdmin_Cartao.Text = string.Empty;
                }
            }
            else
            {
                selAdmin_Cartao = new AdministradoraCartao();
                lblAdmin_Cartao__Nome.Label = string.Empty;

                txtAdmin_Cartao.Text = string.Empty;
            }
        }

        /// <summary>
        /// Clears the status bar and opens the card administrator search.
        /// </summary>
        private void searchAdmin_Cartao_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            callSearchAdmin_Cartao(txtAdmin_Cartao.Text);
        }

        #endregion

        #region DXWINDOW

        /// <summary>
        /// Runs on any close, confirmed or cancelled, so the owner view reloads either way.
        /// </summary>
        private void DXWindow_Closed(object sender, EventArgs e)
        {
            if (winPai != null) winPai.updateLinq();
        }

        #endregion

        #region PARCELAS

        /// <summary>
        /// The wallet group is shown only for the boleto installment type. Hiding it does not reset
        /// selConta_Corrente_Carteira, so a wallet picked earlier still goes onto later
        /// installments.
        /// </summary>
        private void cbParc_Tipo_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            if (cbParc_Tipo.getStringValue().Equals(Financeiro_Conta.TIPO_CONTA.BOLETO.toStringDescription()))
            {
                LayoutGroupCedente.Visibility = Visibility.Visible;
            }
            else
            {
                LayoutGroupCedente.Visibility = Visibility.Collapsed;
            }
        }

        #endregion

        #region CARTEIRA

        /// <summary>
        /// Down arrow opens the wallet search with the typed text as filter.
        /// </summary>
        private void txtContaCorrenteBoleto_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            bStatus.Content = string.Empty;

            if (e.Key.Equals(Key.Down))
                callSearchContaCorrenteBoleto(txtContaCorrenteBoleto.Text);
        }

        /// <summary>
        /// A non-zero code is looked up; zero, non-numeric or empty text resets to an empty wallet.
        /// </summary>
        private void txtContaCorrenteBoleto_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            if (txtContaCorrenteBoleto.DisplayText.isNotEmpty())
            {
                if (txtContaCorrenteBoleto.getIntValue().isNotZero())
                    this.selConta_Corrente_Carteira = ContaBancariaCarteiraBLL.get(txtContaCorrenteBoleto.getIntValue());
                else
                    this.selConta_Corrente_Carteira = new ContaBancariaCarteira();
            }
            else
                this.selConta_Corrente_Carteira = new ContaBancariaCarteira();

            fillContaCorrenteBoleto();
        }

        /// <summary>
        /// Clears the status bar and opens the wallet search.
        /// </summary>
        private void searchContaCorrenteBoleto_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            callSearchContaCorrenteBoleto(txtContaCorrenteBoleto.Text);
        }

        /// <summary>
        /// Adopts the search result and refreshes the wallet fields.
        /// </summary>
        private void callSearchContaCorrenteBoleto(string start_filtro)
        {
            using (MibeVio.Financeiro.ContaBancariaUIs.ContaBancariaCarteiraUI_Search ui =
                new MibeVio.Financeiro.ContaBancariaUIs.ContaBancariaCarteiraUI_Search(start_filtro))
            {
                ui.ShowDialog();
                this.selConta_Corrente_Carteira = ui.selectedObject;
                fillContaCorrenteBoleto();
            }
        }

        /// <summary>
        /// The code is blanked for an empty Ide, and the label is filled only when the wallet has a
        /// Carteira value.
        /// </summary>
        private void fillContaCorrenteBoleto()
        {
            if (selConta_Corrente_Carteira.Ide.isEmpty())
                txtContaCorrenteBoleto.EditValue = String.Empty;
            else
                txtContaCorrenteBoleto.EditValue = selConta_Corrente_Carteira.Codigo.ToString();

            if (selConta_Corrente_Carteira.Carteira.isNotEmpty())
                lblContaCorrenteBoleto__Nome.Label = "Carteira: " + selConta_Corrente_Carteira.Carteira + " - Convênio: " + selConta_Corrente_Carteira.Convenio;
            else
                lblContaCorrenteBoleto__Nome.Label = string.Empty;
        }

        #endregion

        /// <summary>
        /// Same action as the F4 key.
        /// </summary>
        private void btnCancelarJurosDescontos_Click(object sender, RoutedEventArgs e) { biCancelarJurosMulta(); }

        /// <summary>
        /// When the logged user lacks the Cancelar_Juros permission, an authorization dialog is
        /// shown, and a refusal returns silently. After the business layer cancels interest and
        /// discounts on the accounts, refreshValores re-reads every total, so entries already
        /// launched stay and the shortfall or change shifts accordingly.
        /// </summary>
        private void biCancelarJurosMulta()
        {
            bStatus.Content = string.Empty;

            try
            {
                if (!CommonBLL.valPermissao(Tela.Cancelar_Juros, Tipo.LIBERAR, Login.get.User))
                {
                    if (!callLiberarPassword(Tela.Cancelar_Juros, Tipo.LIBERAR))
                        return;
                }

                Financeiro_ContaBLL.cancelarJurosEDescontos(lo);

                refreshValores();
            }
            catch (ExceptionFP ex) { bStatus.Content = ex.getExceptionMessage(); }
            catch (Exception ex) { MessageBox.Show(ex.getExceptionMessage()); }
        }
    }
}
