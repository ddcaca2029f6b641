/*
 * Collects how a sale (Movimento) is paid and then closes it through MovimentoBLL.fechamentoVenda.
 * The accepted forms are cash, cheques, card, parcels, customer credit and a bank-account entry.
 * The constructor runs the bridge-mode checks, stores the caller's flags and configs, and calls
 * fillForm, which reloads the sale's active financial lines into the per-type lists and fields.
 * Every edit ends in calculeRecebidos, which sums all sources into totalRecebido and writes the
 * Recebido, Falta and Troco labels; validForm and the top-up buttons read those labels back.
 * confirmarForm rebuilds selObject.Financeiro from the fields and lists, runs the overdue and
 * credit-limit checks, and calls fechamentoVenda. Closing the window then reaches callClose, which
 * removes the financial lines unless confirmation cleared cancelaRecebimentoAoFechar.
 */
using DevExpress.Xpf.Editors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using Util.Extensions;
using Util.Exceptions;
using MibeVio.Financeiro.CaixaUIs;
using Entity;
using Entity.Configs;
using BLL;
using Util;
using MibeVio.Financeiro.RecebiveisUIs.BancoUIs;
using MibeVio.Financeiro.RecebiveisUIs.AdministradoraCartaoUIs;
using MibeVio.Financeiro.ContaBancariaUIs;
using MibeVio.Comercial.SaidaUIs;

namespace MibeVio.Comercial
{
    /// <summary>
    /// Lógica interna para SaidaUI_Recebimento.xaml
    /// </summary>
    public partial class SaidaUI_Recebimento : DevExpress.Xpf.Core.DXWindow, IDisposable
    {
        /// <summary>
        /// The sale being received. confirmarForm replaces its Financeiro list and sets its Caixa,
        /// so the caller sees these changes on the same object after the window closes.
        /// </summary>
        public Movimento selObject;
        /// <summary>
        /// The selected lookups start as freshly constructed entities. Codigo 0 or Ide Guid.Empty
        /// therefore means "nothing chosen", and the validation methods test exactly those values.
        /// </summary>
        Caixa selCaixa;
        Banco selBanco;
        AdministradoraCartao selAdmin_Cartao;
        ContaBancaria selConta_Corrente;
        ContaBancariaCarteira selConta_Corrente_Carteira;

        /// <summary>
        /// Flags supplied by the caller. The first enables the overdue-account check, the second
        /// enables the credit field, the third allows the change-to-credit question, and the last
        /// is passed unchanged to fechamentoVenda.
        /// </summary>
        bool blnClienteContaAtraso;
        bool blnCredito;
        bool blnTrocoCredito;
        bool blnVerificarEstoque;

        /// <summary>
        /// Per-type lines built or reloaded in this window. Within each list, Linha is the 1-based
        /// position. confirmarForm appends these same objects to selObject.Financeiro.
        /// </summary>
        List<Movimento_Financeiro> selCheques;
        List<Movimento_Financeiro> selCartoes;
        List<Movimento_Financeiro> selParcelas;

        /// <summary>
        /// Only one of these is read for each setting: configVR is used wherever configTela is
        /// null.
        /// </summary>
        Saida_Config configTela;
        Venda_Rapida_Config configVR;

        /// <summary>
        /// Cached result of the last calculeRecebidos call. completaValorRestante reads it without
        /// recalculating, so it reflects the fields as they were at that call.
        /// </summary>
        decimal totalRecebido;

        /// <summary>
        /// Gives SelectAll a concrete delegate type, because Dispatcher.BeginInvoke takes a
        /// Delegate and cannot accept a bare method group.
        /// </summary>
        private delegate void SimpleDelegate();

        public void Dispose()
        {

        }

        /// <summary>
        /// Starts true, so closing by Escape-then-close, Cancel or the window frame before a
        /// successful confirmation removes the sale's financial lines in callClose.
        /// </summary>
        bool cancelaRecebimentoAoFechar = true;
        /// <summary>
        /// Throws ExceptionFP before any field is set when a bridge rule blocks the sale, so the
        /// caller must be ready to catch it. configvr is optional and is read only when configtela
        /// is null.
        /// </summary>
        public SaidaUI_Recebimento(Movimento o, bool cliente_atraso, bool credito, bool trococredito, bool verificarestoque, Saida_Config configtela, Venda_Rapida_Config configvr = null)
        {
            InitializeComponent();
            bStatus.Content = string.Empty;


            // selObject is assigned first because both bridge checks below read its state.
            selObject = o;

            // A pending sale that was generated in bridge mode cannot be received on the server
            // unless it has been released (Liberar_Movimento 2).
            if (!selObject.Efetivado && selObject.Status == 1 && !Login.get.ModoBridge && Login.get.BridgeServer && !selObject.Liberar_Movimento.Equals(2))
                throw new ExceptionFP("Operação bloqueada para movimentos gerados em modo bridge");

            // In bridge mode, a sale already released to the server must have its release
            // cancelled there first.
            if (!selObject.Efetivado && Login.get.ModoBridge && selObject.Liberar_Movimento.Equals(2))
                throw new ExceptionFP("Necessário cancelar a liberação no servidor para poder editar o movimento");

            blnClienteContaAtraso = cliente_atraso;
            blnCredito = credito;
            blnTrocoCredito = trococredito;
            blnVerificarEstoque = verificarestoque;

            configTela = configtela;
            configVR = configvr;

            // Empty lookup entities stand in until the user picks something. selBanco.Codigo == 0
            // and similar checks then reject a launch that has no selection.
            selCaixa = new Caixa();
            selBanco = new Banco();
            selAdmin_Cartao = new AdministradoraCartao();
            selConta_Corrente = new ContaBancaria();
            selConta_Corrente_Carteira = new ContaBancariaCarteira();

            selCheques = new List<Movimento_Financeiro>();
            selCartoes = new List<Movimento_Financeiro>();
            selParcelas = new List<Movimento_Financeiro>();

            // Cash gets focus and has its text selected, so typing an amount replaces the current
            // value.
            txtDinheiro.Focus();
            txtDinheiro.SelectAll();

            // Credit starts at zero so calculeRecebidos always parses a number. fillForm
            // overwrites it with any stored credit.
            txtCredito.EditValue = 0M;
            // Registered on PreviewKeyDown, so Escape reaches HandleEsc before child controls can
            // handle it.
            this.PreviewKeyDown += HandleEsc;

            // fillForm creates new lists again and reloads them from selObject. The empty lists
            // above only matter if something reads them before this call.
            fillForm();

            // A completed sale is shown read-only: cash, credit and confirmation are disabled.
            if (selObject.Efetivado)
            {
                txtDinheiro.IsEnabled = false;
                txtCredito.IsEnabled = false;
                btnConfirmar.IsEnabled = false;
            }

            // Registers a class handler so every TextEdit selects its whole content on focus.
            // BeginInvoke defers the selection until after the focus processing that would
            // otherwise clear it. Class handlers are process-wide and stay registered after this
            // window closes.
            EventManager.RegisterClassHandler(typeof(TextEdit), TextEdit.GotFocusEvent,
                new RoutedEventHandler((s, e) =>
                {
                    // The handler is registered for TextEdit only, so the sender can be cast
                    // without a type check.
                    var st = (TextEdit)s;
                    st.Dispatcher.BeginInvoke((SimpleDelegate)st.SelectAll);
                }));
        }

        /// <summary>
        /// Escape only hides the window. Neither Escape handler calls callClose, so the financial
        /// lines are kept.
        /// </summary>
        private void HandleEsc(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                this.Hide();
        }

        /// <summary>
        /// F2 confirms the same way the Confirmar button does, and the return stops the Escape test
        /// from running for that key. Escape here only hides the window, like HandleEsc.
        /// </summary>
        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
            {
                confirmarForm();
                return;
            }

            if (e.Key == Key.Escape)
                this.Hide();
        }

        /// <summary>
        /// Every close passes through here, including the Close at the end of a successful
        /// confirmation. cancelaRecebimentoAoFechar decides whether callClose removes the financial
        /// lines.
        /// </summary>
        private void win_Closed(object sender, EventArgs e)
        {
            callClose();
        }

        private void DXWindow_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Checks run in order and the first failure throws ExceptionFP. confirmarForm catches it
        /// and shows its message in bStatus. A Caixa with Codigo 0 is the empty placeholder, so a
        /// till is required.
        /// </summary>
        private void validForm()
        {
            if (selCaixa.Codigo == 0)
                throw new ExceptionFP("Caixa é obrigatório");

            // The sale can only close when nothing is left to receive. This relies on
            // calculeRecebidos having refreshed lblFalta from the latest field values.
            if (decimal.Parse(lblFalta.Label.ToString()) != 0)
                throw new ExceptionFP("Falta receber " + lblFalta.Label.ToString());

            // The sign checks run after the balance check. A negative cash amount offset by larger
            // cheques can therefore pass the Falta test and still be rejected here.
            if (txtDinheiro.getDecimalValue() < 0)
                throw new ExceptionFP("Dinheiro não pode ser negativo.");

            if (txtCredito.getDecimalValue() < 0)
                throw new ExceptionFP("Crédito não pode ser negativo.");

            if (txtContaValor.getDecimalValue() < 0)
                throw new ExceptionFP("Conta corrente não pode ser negativo.");

            // Checks against the database that the sale has not already been completed, since
            // another station may have closed it while this window was open.
            MovimentoBLL.validEfetivadoDb(selObject.Ide);
        }

        /// <summary>
        /// Runs calculeRecebidos and validForm, rebuilds the financial lines, applies the credit
        /// rules, asks about change, sets the till and calls fechamentoVenda. Any exception lands
        /// in the catch, which keeps the window open and shows the message.
        /// </summary>
        private void confirmarForm()
        {
            try
            {
                bStatus.Content = string.Empty;

                // calculeRecebidos must run before validForm, because validForm reads lblFalta and
                // the labels would otherwise reflect older field values.
                calculeRecebidos();
                validForm();

                // The financial lines are rebuilt from scratch on every confirmation, so a retry
                // after a failed attempt never duplicates lines.
                selObject.Financeiro = new List<Movimento_Financeiro>();



                // Selling on credit (parcels or cheques) to a customer with overdue accounts is
                // blocked unless the sale was explicitly released (Liberou_Saida). Cash, card and
                // customer-credit-only sales skip this check.
                if (blnClienteContaAtraso)
                    if (!selObject.Liberou_Saida)
                        if (selParcelas.Count > 0 || selCheques.Count > 0)
                            if (BLL.Financeiro_ContaBLL.checkClienteContaAtraso(selObject.Cli_For.Ide))
                                throw new ExceptionFP("Cliente possui contas em atraso, não é permitido vender a prazo para clientes com conta em atraso");

                // Exactly one of configTela and configVR is expected to be set. When configTela is
                // null, the quick-sale config supplies the credit rules.
                var VerificarLimiteCredito = configTela == null ? configVR.VerificarLimiteCredito : configTela.VerificarLimiteCredito;
                // NaoVenderSemLimite lets the limit check below run even when the customer's
                // Limite_Credito is zero. In that case any parcel or cheque amount above the
                // customer's existing debt total plus zero fails the check.
                var NaoVenderSemLimite = configTela == null ? configVR.NaoVenderSemLimite : configTela.NaoVenderSemLimite;

                // In bridge mode the server lookup below may take time, so a splash screen is
                // shown. The catch block hides it again if a check throws.
                if (Login.get.ModoBridge) App.setSplashScreen("Verificando as informações de crédito do cliente no servidor...");

                //Calcula limite de credito caso aja alguma linha de crédito (cheque ou duplicata)
                if (!selObject.Liberou_Saida && VerificarLimiteCredito && (selObject.Cli_For.Limite_Credito > 0 || NaoVenderSemLimite))
                    if (selParcelas.Count > 0 || selCheques.Count > 0)
                        if (this.selParcelas.Sum(p => p.Valor) + this.selCheques.Sum(i => i.Valor) + Financeiro_ContaBLL.getTotalDebitoServer(selObject.Cli_For, "") > selObject.Cli_For.Limite_Credito)
                            throw new ExceptionFP("O total em aberto ultrapassará o limite de crédito disponível do cliente");

                // Reached only when both server checks passed. On a throw, the catch hides the
                // splash instead.
                if (Login.get.ModoBridge) App.hideSplashScreen();

                // Change is read back from lblTroco as written by the calculeRecebidos call at the
                // start of this method.
                var _troco = App.getDecimalTextBox((lblTroco.Label.ToString()));

                // Becomes true only if the user answers Yes to the change question further down.
                // It then selects TIPO.L for fechamentoVenda.
                var converteTrocoCredito = false;

                #region Dinheiro
                // Cash is read from the displayed text. Zero adds no line, and negative cash was
                // already rejected by validForm.
                decimal tmp_valor_dinheiro = App.getDecimalTextBox(txtDinheiro.DisplayText);
                if (tmp_valor_dinheiro > 0)
                {
                    Movimento_Financeiro cp = new Movimento_Financeiro();
                    cp.Ide = Guid.NewGuid();
                    cp.Movimento__Ide = selObject.Ide;
                    cp.Tipo = ((char)Movimento_Financeiro.TIPO.DINHEIRO).ToString();
                    cp.Linha = 1;
                    cp.Total_Linhas = 1;

                    // Cash, credit and change lines are dated today, with the time part dropped.
                    cp.Vencimento = DateTime.Now.Date;
                    if (converteTrocoCredito) cp.Valor = tmp_valor_dinheiro;
                    else cp.Valor = tmp_valor_dinheiro;

                    selObject.Financeiro.Add(cp);
                }
                #endregion

                #region Cheque
                // Total_Linhas is set to the size of each group, so every cheque, card or parcel
                // knows how many lines its group has.
                if (selCheques.Count > 0)
                {
                    // Mutates the objects held in selCheques, which the grid also shows. A
                    // confirmation after the list changes resets the count. For example, 3 cheques
                    // gives each cheque Total_Linhas 3.
                    foreach (Movimento_Financeiro i in selCheques)
                        i.Total_Linhas = selCheques.Count;

                    selObject.Financeiro.AddRange(selCheques);
                }
                #endregion

                #region Cartão
                // Card lines get their group size the same way as cheques. Each card entry counts
                // as one line regardless of its Cartao_Qtde.
                if (selCartoes.Count > 0)
                {
                    foreach (Movimento_Financeiro i in selCartoes)
                        i.Total_Linhas = selCartoes.Count;

                    selObject.Financeiro.AddRange(selCartoes);
                }
                #endregion

                #region Parcelas
                // Parcels get their group size the same way. For example, 4 parcels gives each
                // parcel Total_Linhas 4.
                if (selParcelas.Count > 0)
                {
                    foreach (Movimento_Financeiro i in selParcelas)
                        i.Total_Linhas = selParcelas.Count;

                    selObject.Financeiro.AddRange(selParcelas);
                }
                #endregion

                #region Crédito
                // Customer credit becomes one line of type CREDITO_CLIENTE when the field is
                // positive.
                var tmp_valor_credito = App.getDecimalTextBox(txtCredito.DisplayText);
                if (tmp_valor_credito > 0)
                {
                    Movimento_Financeiro cp = new Movimento_Financeiro();
                    cp.Ide = Guid.NewGuid();
                    cp.Movimento__Ide = selObject.Ide;
                    cp.Tipo = ((char)Movimento_Financeiro.TIPO.CREDITO_CLIENTE).ToString();
                    cp.Linha = 1;
                    cp.Total_Linhas = 1;

                    cp.Vencimento = DateTime.Now.Date;
                    cp.Valor = tmp_valor_credito;

                    // Customer code 1 skips the available-credit check. compCredito_Click blocks
                    // that customer from the manual credit button, so for them credit comes in
                    // through the barcode flow.
                    if (!selObject.Cli_For.Codigo.Equals(1) && App.getDecimalTextBox(txtCreditoDisponivel.DisplayText) < tmp_valor_credito)
                        throw new ExceptionFP("Valor informado no crédito é superior ao crédito disponível");

                    selObject.Financeiro.Add(cp);
                }
                #endregion

                #region Conta Corrente
                // A positive bank value requires validContaCorrente to pass, which needs a chosen
                // account and a date. Its exception aborts the whole confirmation. The line keeps
                // the typed date rather than today.
                var tmp_valor_conta_corrente = App.getDecimalTextBox(txtContaValor.DisplayText);
                if (tmp_valor_conta_corrente > 0)
                {
                    validContaCorrente();
                    selObject.Financeiro.Add(new Movimento_Financeiro()
                    {
                        Ide = Guid.NewGuid(),
                        Movimento__Ide = selObject.Ide,
                        Tipo = ((char)Movimento_Financeiro.TIPO.CONTA_BANCARIA).ToString(),
                        Linha = 1,
                        Total_Linhas = 1,
                        Vencimento = App.getDateTimeEdit(txtContaData.DisplayText),
                        Valor = tmp_valor_conta_corrente,
                        Conta_Corrente = selConta_Corrente
                    });
                }
                #endregion

                #region Troco
                // A change line (R) is added only when some payment exists, there is change to
                // give, and any trade-in value does not exceed the sale total. Its Linha follows
                // the active financial lines.
                if (selObject.FinanceiroOnlyAtivos.Any() && _troco > 0 && selObject.getTroca__Total_Final <= selObject.Total_Final)
                {
                    // Unlike the other lines, the change line also records the branch (Filial)
                    // taken from the sale.
                    Movimento_Financeiro cp = new Movimento_Financeiro();
                    cp.Ide = Guid.NewGuid();
                    cp.Filial = selObject.Filial.Codigo;
                    cp.Movimento__Ide = selObject.Ide;
                    cp.Tipo = ((char)Movimento_Financeiro.TIPO.TROCO).ToString();
                    // Counts active lines after every payment above was added. For example, with
                    // cash plus two cheques active the change line gets Linha 4.
                    cp.Linha = selObject.FinanceiroOnlyAtivos.Count + 1;
                    cp.Vencimento = DateTime.Now.Date;
                    cp.Valor = _troco;

                    selObject.Financeiro.Add(cp);
                }

                // A trade-in worth more than the sale, combined with any payment, leaves nothing
                // to receive and is rejected.
                if (!selObject.Troca__Ide.Equals(Guid.Empty))
                    if (selObject.getTroca__Total_Final > selObject.Total_Final && selObject.FinanceiroOnlyAtivos.Any())
                        throw new ExceptionFP("Valor da troca é maior do que a venda não há o que receber");
                // The change-to-credit question is asked only when change exists and the caller
                // allowed it (blnTrocoCredito). The answer picks the change type passed to
                // fechamentoVenda: L for credit, R for cash change.
                if (_troco > 0)
                    if (blnTrocoCredito)
                    {
                        // The question is asked after the change line was built. The answer
                        // changes only the type passed to fechamentoVenda, not the line itself.
                        var resultado = MessageBox.Show("Deseja transformar o troco em crédito ?", "Confirmar troco", MessageBoxButton.YesNo);
                        converteTrocoCredito = resultado == MessageBoxResult.Yes;
                    }
                #endregion

                // The chosen till is stamped on the sale, and on its trade-in when hasTroca
                // reports one, so both are recorded against the same till.
                selObject.Caixa = selCaixa;

                if (selObject.hasTroca())
                    selObject.Troca.Caixa = selCaixa;


                // The flag is cleared before closing so the Closed handler (callClose) does not
                // wipe the financial lines just saved. The catch block sets it again so a failed
                // attempt is cleaned up on close.
                this.cancelaRecebimentoAoFechar = false;
                // L or R tells fechamentoVenda whether the change becomes customer credit or is
                // paid out as cash.
                var tmp = converteTrocoCredito ? Movimento_Financeiro.TIPO.L : Movimento_Financeiro.TIPO.R;

                // The value returned by fechamentoVenda becomes the dialog result the caller
                // reads. In WPF, setting DialogResult on a window opened with ShowDialog also
                // closes it.
                this.DialogResult = MovimentoBLL.fechamentoVenda(selObject, tmp, blnVerificarEstoque);
                this.Close();
            }
            catch (Exception exc)
            {
                // Restoring the flag means a later Cancel or window close after this failure still
                // removes the financial lines.
                this.cancelaRecebimentoAoFechar = true;
                if (Login.get.ModoBridge) App.hideSplashScreen();

                // A refused connection during the server checks gets an extra hint to use the sale
                // release option. The message text is matched exactly, so any change in its
                // wording disables the hint.
                if (Extensions.getExceptionMessage(exc).Equals("O computador remoto recusou a conexão de rede"))
                    MessageBox.Show("Não foi possível verificar limite de crédito e contas em atraso no servidor. Utilize a opção \"Liberar Venda\" caso necessário");

                // Both validation messages (ExceptionFP) and other errors are shown in the status
                // bar. The window stays open for correction.
                bStatus.Content = exc.getExceptionMessage();
            }
        }

        private void fillCaixasPadrao()
        {
            // Choice of till, in order: the till already on the sale (locked for editing), then
            // the quick-sale default, then the screen's default, and finally till 1.
            if (selObject.Caixa.Codigo > 0)
            {
                // A sale that already has a till keeps it, and the field is disabled so that till
                // cannot be changed here.
                selCaixa = selObject.Caixa;
                fillCaixa();
                txtCaixa.IsEnabled = false;
            }
            else if (configTela == null)
            {
                // Quick-sale mode: configVR supplies the default till whenever configTela is null.
                selCaixa = CaixaBLL.get(configVR.CaixaPadrao);
                fillCaixa();
            }
            else
                if (!configTela.CaixaPadrao.Equals(0))
            {
                selCaixa = CaixaBLL.get(configTela.CaixaPadrao);
                fillCaixa();
            }
            else
            {
                // Till 1 is the fallback when the screen config has no default till.
                selCaixa = CaixaBLL.get(1);
                fillCaixa();
            }

        }

        /// <summary>
        /// The lists are reset and refilled from the sale's active financial lines, so reopening
        /// the window shows what was recorded before.
        /// </summary>
        private void fillForm()
        {
            // New lists keep a repeated fillForm from doubling the lines. AddRange below adds
            // references, so the list entries are the same objects held in selObject.Financeiro.
            selCheques = new List<Movimento_Financeiro>();
            selCartoes = new List<Movimento_Financeiro>();
            selParcelas = new List<Movimento_Financeiro>();
            // The till is reset so that fillCaixasPadrao alone decides which till is shown.
            selCaixa = new Caixa();

            fillCaixasPadrao();

            // The total is written with the "n" format. calculeRecebidos parses this label back,
            // so it is the total the balance uses.
            lblTotal_Final.Label = selObject.Total_Final.ToString("n");

            #region Carregar dados financeiro
            // All active cash lines are merged into one field value. For example, lines of 10.00
            // and 15.00 show 25.00, and confirmation later writes them back as a single line.
            txtDinheiro.EditValue = selObject.FinanceiroOnlyAtivos.Where(i => i.Tipo.Equals(((char)Movimento_Financeiro.TIPO.DINHEIRO).ToString())).Sum(i => i.Valor);
            selCheques.AddRange(selObject.FinanceiroOnlyAtivos.Where(i => i.Tipo.Equals(((char)Movimento_Financeiro.TIPO.CHEQUE).ToString())));
            selCartoes.AddRange(selObject.FinanceiroOnlyAtivos.Where(i => i.Tipo.Equals(((char)Movimento_Financeiro.TIPO.CARTAO).ToString())));
            selParcelas.AddRange(selObject.FinanceiroOnlyAtivos.Where(i => i.Tipo.Equals(((char)Movimento_Financeiro.TIPO.PARCELAMENTO).ToString())));
            // Only the first bank-account line is loaded. FirstOrDefault follows the Any test, so
            // tmp is not null here.
            if (selObject.FinanceiroOnlyAtivos.Any(i => i.Tipo.Equals(((char)Movimento_Financeiro.TIPO.CONTA_BANCARIA).ToString())))
            {
                var tmp = selObject.FinanceiroOnlyAtivos.FirstOrDefault(i => i.Tipo.Equals(((char)Movimento_Financeiro.TIPO.CONTA_BANCARIA).ToString()));

                selConta_Corrente = tmp.Conta_Corrente;
                fillContaCorrente();

                txtContaValor.EditValue = tmp.Valor;
                txtContaData.EditValue = tmp.Vencimento;
            }
            // The trade-in field is filled only when the sale has a trade-in. Otherwise it keeps
            // its default, which calculeRecebidos adds as troca.
            if (!selObject.Troca__Ide.Equals(Guid.Empty))
                txtTroca.EditValue = selObject.getTroca__Total_Final;

            // Stored credit counts both CREDITO_CLIENTE lines and lines whose Tipo equals the
            // description of Financeiro_Conta.TIPO.Crédito.
            txtCredito.EditValue = selObject.FinanceiroOnlyAtivos.Where(i => i.Tipo.Equals(((char)Movimento_Financeiro.TIPO.CREDITO_CLIENTE).ToString())
                                                           || i.Tipo.Equals(Financeiro_Conta.TIPO.Crédito.toStringDescription())).Sum(i => i.Valor);

            // Credit previously stored on the sale includes the trade-in value, which is shown
            // separately in txtTroca, so that value is subtracted here.
            if (txtCredito.getDecimalValue() > 0)
                txtCredito.EditValue = txtCredito.getDecimalValue() - selObject.getTroca__Total_Final;

            // Credit disabled gives a disabled field. Customer code 1 with credit enabled gives a
            // read-only field, so their credit can only be set through the barcode button.
            if (!blnCredito)
                txtCredito.IsEnabled = false;
            else
                if (blnCredito && !selObject.Cli_For.Codigo.Equals(1))
            {
                // Available credit is fetched only for credit-enabled customers other than code 1.
                // For code 1, txtCreditoDisponivel keeps its default, and confirmarForm skips the
                // comparison for that customer.
                var totalCredito = Financeiro_ContaBLL.getTotalCreditoServer(selObject.Cli_For, true);
                txtCreditoDisponivel.EditValue = totalCredito;

                // The credit field's upper limit is the customer's available credit, never below
                // zero.
                txtCredito.MaxValue = (totalCredito < 0 ? 0 : totalCredito);
            }
            else
                    txtCredito.IsReadOnly = true;

            // Each fill method binds its grid and calls calculeRecebidos, so the labels match the
            // loaded values when the window opens.
            fillListCheques();
            fillListCartao();
            fillListParc();
            #endregion
        }

        /// <summary>
        /// Shows the till code and name. An empty till (Codigo 0) shows blank text instead of "0".
        /// </summary>
        private void fillCaixa()
        {
            txtCaixa.Text = selCaixa.Codigo.ToString();
            lblCaixa__Nome.Label = selCaixa.Nome;

            if (selCaixa.Codigo == 0)
                txtCaixa.Text = string.Empty;
        }

        /// <summary>
        /// The dialog result is not checked: selCaixa is taken from selectedObject whichever way
        /// the search window closed.
        /// </summary>
        private void callSearchCaixa(string start_filtro)
        {
            using (CaixaUI_Search win_search = new CaixaUI_Search(start_filtro))
            {
                var result = win_search.ShowDialog();
                selCaixa = win_search.selectedObject;
                txtCaixa.Text = selCaixa.Codigo.ToString();
                lblCaixa__Nome.Label = selCaixa.Nome;

                if (win_search.selectedObject.Codigo == 0)
                    txtCaixa.Text = string.Empty;
            }
        }

        /// <summary>
        /// The Down arrow opens the search prefiltered with what is typed so far.
        /// </summary>
        private void txtCaixa_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                callSearchCaixa(txtCaixa.Text);
                return;
            }
        }

        /// <summary>
        /// Numeric text is looked up. Non-numeric or empty text resets to an empty Caixa. A lookup
        /// that returns Codigo 0 blanks the code but still shows whatever name came back.
        /// </summary>
        private void txtCaixa_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            if (!string.IsNullOrEmpty(txtCaixa.Text))
            {
                int valor;
                // TryParse guards the int.Parse below, so only numeric text reaches CaixaBLL.get.
                if (int.TryParse(txtCaixa.Text, out valor))
                {
                    selCaixa = CaixaBLL.get(int.Parse(txtCaixa.Text));
                    lblCaixa__Nome.Label = selCaixa.Nome;

                    if (selCaixa.Codigo == 0)
                        txtCaixa.Text = string.Empty;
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

        private void searchCaixa_Click(object sender, RoutedEventArgs e)
        {
            callSearchCaixa(txtCaixa.Text);
        }

        /// <summary>
        /// Reads every source from the displayed text and the lists, then writes lblRecebido,
        /// lblFalta and lblTroco. Key, focus and grid handlers call it so the labels follow each
        /// edit.
        /// </summary>
        private void calculeRecebidos()
        {
            // The total comes from the label that fillForm formatted, not directly from
            // selObject.Total_Final.
            decimal total_final = decimal.Parse(lblTotal_Final.Label.ToString());
            decimal dinheiro = App.getDecimalTextBox(txtDinheiro.DisplayText);
            // The trade-in value counts toward the amount received, using whatever txtTroca
            // displays.
            decimal troca = App.getDecimalTextBox(txtTroca.DisplayText);
            decimal valor_cheque = 0;
            decimal valor_credito = App.getDecimalTextBox(txtCredito.DisplayText);
            decimal valor_conta_corrente = App.getDecimalTextBox(txtContaValor.DisplayText);
            foreach (Movimento_Financeiro item in selCheques)
                valor_cheque += item.Valor;
            decimal valor_cartao = 0;
            foreach (Movimento_Financeiro item in selCartoes)
                valor_cartao += item.Valor;
            // valor_dobradinha holds the sum of the parcel lines.
            decimal valor_dobradinha = 0;
            foreach (Movimento_Financeiro item in selParcelas)
                valor_dobradinha += item.Valor;

            // The total received counts every kind of payment, and the trade-in value (troca)
            // counts as received too. Example: total 150.00, cash 100.00 and troca 30.00 leave
            // 20.00 still due.
            totalRecebido = dinheiro + valor_cheque + valor_cartao + valor_dobradinha + troca + valor_credito + valor_conta_corrente;
            // Recebido shows the full sum, including the trade-in and customer credit.
            lblRecebido.Label = totalRecebido.ToString("n");


            // A positive difference is shown as the amount still due (Falta). A negative one is
            // shown as change (Troco). Only one of the two is ever non-zero. Example: total 80.00
            // and received 100.00 gives Falta 0,00 and Troco 20,00.
            var falta = total_final - totalRecebido;

            // A balance of exactly zero takes this branch, so both Falta and Troco show zero.
            if (falta >= 0)
            {
                lblFalta.Label = falta.ToString("n");
                // The literal "0,00" assumes a comma decimal separator. validForm and
                // compDinheiro_Click read these labels back with decimal.Parse under the current
                // culture.
                lblTroco.Label = "0,00";
            }
            else
            {
                // The negated difference is the change. For example, total 80.00 and received
                // 100.00 gives falta -20.00, shown as Troco 20.00.
                lblTroco.Label = (falta * -1).ToString("n");
                lblFalta.Label = "0,00";
            }
        }

        #region Dinheiro
        /// <summary>
        /// Tops up cash by what is still due. For example, total 100.00 with cash 40.00 and a 30.00
        /// cheque leaves 30.00 due, so cash becomes 70.00.
        /// </summary>
        private void compDinheiro_Click(object sender, RoutedEventArgs e)
        {
            calculeRecebidos();

            // Tops up cash by the amount still due. If nothing is due, cash is set to zero rather
            // than left as it was.
            var falta = decimal.Parse(lblFalta.Label.ToString());
            if (falta.Equals(0))
                txtDinheiro.EditValue = "0,00";
            else
            {
                // The current cash is re-read from the field so that the missing amount is added
                // on top of it.
                decimal tmp_dinheiro = App.getDecimalTextBox(txtDinheiro.DisplayText);
                decimal tmp = tmp_dinheiro + falta;
                txtDinheiro.EditValue = tmp.ToString("n");
            }

            // Recalculates so that Falta shows zero after the top-up.
            calculeRecebidos();
        }

        /// <summary>
        /// Used by the cheque, card, parcel and bank-value buttons to prefill their amount. For
        /// example, total 200.00 with 150.00 received gives "50.00" in the current culture's
        /// format.
        /// </summary>
        private string completaValorRestante()
        {
            // Fills a value field with what is still due, floored at zero. It uses totalRecebido
            // as last computed by calculeRecebidos.
            return (selObject.Total_Final - totalRecebido > 0 ? selObject.Total_Final - totalRecebido : 0).ToString("n2");
        }

        /// <summary>
        /// Recalculating on LostFocus and on every KeyUp keeps the labels current while cash is
        /// typed.
        /// </summary>
        private void txtDinheiro_LostFocus(object sender, RoutedEventArgs e)
        {
            calculeRecebidos();
        }

        private void txtDinheiro_KeyUp(object sender, KeyEventArgs e)
        {
            calculeRecebidos();
        }
        #endregion

        #region Cheque

        #region Banco
        /// <summary>
        /// Same pattern as the till search: the result is ignored and selBanco takes selectedObject
        /// whichever way the dialog closed.
        /// </summary>
        private void callSearchBanco(string start_filtro)
        {
            using (BancoUI_Search win_search = new BancoUI_Search(start_filtro))
            {
                var result = win_search.ShowDialog();
                selBanco = win_search.selectedObject;
                this.txtBanco.Text = selBanco.Codigo.ToString();
                this.lblBanco__Nome.Label = selBanco.Nome;

                if (win_search.selectedObject.Codigo == 0)
                    this.txtBanco.Text = string.Empty;
            }
        }

        /// <summary>
        /// The Down arrow opens the bank search prefiltered with the typed text.
        /// </summary>
        private void txtBanco_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            bStatus.Content = string.Empty;
            if (e.Key == Key.Down)
            {
                callSearchBanco(txtBanco.Text);
                return;
            }
        }

        /// <summary>
        /// Numeric text is looked up through BancoBLL. Anything else resets to an empty Banco,
        /// which validCheques then rejects.
        /// </summary>
        private void txtBanco_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            if (!string.IsNullOrEmpty(txtBanco.Text))
            {
                int valor;
                if (int.TryParse(txtBanco.Text, out valor))
                {
                    selBanco = BancoBLL.get(int.Parse(txtBanco.Text));
                    lblBanco__Nome.Label = selBanco.Nome;

                    if (selBanco.Codigo == 0)
                        txtBanco.Text = string.Empty;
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

        private void searchBanco_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            callSearchBanco(txtBanco.Text);
        }
        #endregion

        #region Componente
        /// <summary>
        /// Only prefills the cheque value. A cheque is added only when Lancar is pressed.
        /// </summary>
        private void compCheque_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            txtCheque_Valor.EditValue = completaValorRestante();
        }
        #endregion

        #region ValidCheque
        /// <summary>
        /// Precondition for btnChequeLancar_Click: a bank, a positive value and a due date that is
        /// today or later.
        /// </summary>
        private void validCheques()
        {
            if (selBanco.Codigo == 0)
                throw new ExceptionFP("Selecione o banco");
            if (txtCheque_Valor.getDecimalValue() <= 0)
                throw new ExceptionFP("Valor deve ser maior que zero");
            // 1900-01-01 is what App.getDateTimeEdit returns for an empty date, so it is treated
            // as missing.
            if (App.getDateTimeEdit(txtCheque_Vencimento.DisplayText) == new DateTime(1900, 01, 01))
                throw new ExceptionFP("Vencimento é obrigatório");
            // Due dates in the past are rejected, but today's date is allowed.
            if (App.getDateTimeEdit(txtCheque_Vencimento.DisplayText) < DateTime.Now.Date)
                throw new ExceptionFP("Vencimento é anterior a data atual");
        }
        #endregion

        #region Lancar Cheque
        /// <summary>
        /// Validates, splits the value over the quantity, appends the new cheque lines and
        /// refreshes the grid. ExceptionFP goes to the status bar. Other errors, such as a
        /// FormatException from non-numeric quantity text, open a message box.
        /// </summary>
        private void btnChequeLancar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;
                validCheques();
                // Empty quantity means one cheque. A quantity of zero or less leaves the loop
                // below adding nothing.
                int qtde = String.IsNullOrEmpty(txtCheque_Qtde.Text) ? 1 : int.Parse(txtCheque_Qtde.Text);

                decimal tmp = App.getDecimalTextBox(txtCheque_Valor.DisplayText);
                decimal valor = 0;

                // valor_old is the first cheque's value. With a single cheque it is the whole
                // typed amount.
                decimal valor_old = tmp;
                if (qtde > 1)
                {
                    // Splits the cheque total evenly, rounding each share to two places through a
                    // "n" format round-trip, and the first cheque absorbs the remainder. Example:
                    // 100.00 over 3 gives 33.33 each, 33.33 × 3 = 99.99, so the first cheque
                    // becomes 33.34.
                    valor = decimal.Parse((tmp / qtde).ToString("n"));

                    valor_old = decimal.Parse(valor.ToString("n"));
                    decimal totalValorNovo = (decimal.Parse(valor.ToString("n")) * qtde);
                    decimal diferenca_entre_o_novo_e_o_antigo_valor = tmp - totalValorNovo;
                    if (diferenca_entre_o_novo_e_o_antigo_valor != 0)
                        valor_old += diferenca_entre_o_novo_e_o_antigo_valor;
                }


                // An empty interval defaults to 1 unit of whatever interval type is selected.
                int intervalo = String.IsNullOrEmpty(txtCheque_Intervalo.Text) ? 1 : int.Parse(txtCheque_Intervalo.Text);
                string tipo_intervalo = cbCheque_Intervalo.getStringValue();
                // New cheques are numbered after the ones already in the list. With 2 cheques
                // listed and 3 added, the new rows get Linha 3, 4 and 5.
                short linha_novo = short.Parse(selCheques.Count.ToString());
                // An empty number starts the sequence at 1, which is written as "000001".
                int cheque_numero = String.IsNullOrEmpty(txtCheque_Numero.Text) ? 1 : int.Parse(txtCheque_Numero.Text);
                for (int nova_linha = 1; nova_linha <= qtde; nova_linha++)
                {
                    Movimento_Financeiro cp = new Movimento_Financeiro();
                    cp.Ide = Guid.NewGuid();
                    cp.Movimento__Ide = selObject.Ide;
                    cp.Tipo = ((char)Movimento_Financeiro.TIPO.CHEQUE).ToString();
                    // Linha is the existing count plus the position in this batch. The short.Parse
                    // round trip throws OverflowException above 32767, and that lands in the
                    // generic catch.
                    cp.Linha = (int)short.Parse((linha_novo + nova_linha).ToString());
                    // Every cheque in the batch shares the same bank object and the same agency,
                    // account and third-party text from the form.
                    cp.Banco = selBanco;
                    cp.Cheque_Agencia = this.txtCheque_Agencia.Text;
                    cp.Cheque_Conta = this.txtCheque_Conta.Text;
                    cp.Cheque_Terceiro = this.txtCheque_Terceiro.Text;
                    if (nova_linha == 1)
                    {
                        // The first cheque takes the typed number, the remainder-adjusted value
                        // and the typed due date.
                        cp.Cheque_Numero = cheque_numero.ToString("000000");
                        cp.Valor = valor_old;
                        cp.Vencimento = App.getDateTimeEdit(txtCheque_Vencimento.DisplayText);
                    }
                    else
                    {
                        // Cheque numbers go up by one from the typed number and are zero-padded to
                        // six digits. For example, 123 gives "000123", "000124" and so on.
                        cp.Cheque_Numero = (cheque_numero + (nova_linha - 1)).ToString("000000");
                        cp.Valor = valor;

                        // The first cheque keeps the typed due date, and cheque n is offset by
                        // (n-1) × intervalo. With intervalo 30 in "D" mode, the third cheque falls
                        // due 60 days after the first. In "M" mode the offset counts months
                        // instead of days.
                        int dias = (nova_linha - 1) * intervalo;
                        if (tipo_intervalo.Equals("M"))
                            cp.Vencimento = App.getDateTimeEdit(txtCheque_Vencimento.DisplayText).AddMonths(dias);
                        else
                            cp.Vencimento = App.getDateTimeEdit(txtCheque_Vencimento.DisplayText).AddDays(dias);
                    }

                    // Cheques are appended, so several launches accumulate in one list.
                    selCheques.Add(cp);
                }

                // Refreshing the grid also recalculates the totals, so Falta drops by the amount
                // just added.
                fillListCheques();
            }
            catch (ExceptionFP exc)
            {
                bStatus.Content = exc.getExceptionMessage();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.getExceptionMessage());
            }

        }
        #endregion

        #region Grid Cheque
        /// <summary>
        /// The grid is bound to the list itself. RefreshData redraws it after rows are added or
        /// removed in place.
        /// </summary>
        private void fillListCheques()
        {
            gridControl_Cheque.DataContext = selCheques;
            gridControl_Cheque.RefreshData();

            calculeRecebidos();
        }

        /// <summary>
        /// Renumbers from 1 in list order, so Linha matches the row number typed into Popup_Remove.
        /// </summary>
        private void recalculeLinhas_ListCheques()
        {
            int i = 1;
            foreach (Movimento_Financeiro item in selCheques)
            {
                item.Linha = i;
                i++;
            }
        }

        /// <summary>
        /// Asks which row to remove. On confirmation, Linha 0 clears all cheques, a valid row
        /// number removes that row, and any larger number removes nothing.
        /// </summary>
        private void btnChequeRemove_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            using (Popup_Remove oPopup = new Popup_Remove())
            {
                var result = oPopup.ShowDialog();
                if (result.Value)
                {
                    // Linha 0 clears the whole list. A number above the count is ignored. The
                    // remaining rows are renumbered from 1 so Linha keeps matching their position.
                    var linha = oPopup.Linha;
                    if (linha == 0)
                        selCheques.Clear();
                    else
                        if (linha <= selCheques.Count)
                        selCheques.RemoveAt(linha - 1);
                    // Renumbering runs even when nothing was removed. That is harmless, since the
                    // numbers already match positions.
                    recalculeLinhas_ListCheques();
                    fillListCheques();
                }
            }
        }
        #endregion

        #endregion

        #region Cartao

        #region Admin_Cartao
        /// <summary>
        /// Same selection pattern as the bank search: the chosen administrator comes from
        /// selectedObject whichever way the dialog closed.
        /// </summary>
        private void callSearchAdmin_Cartao(string start_filtro)
        {
            using (AdministradoraCartaoUI_Search win_search = new AdministradoraCartaoUI_Search(start_filtro))
            {
                var result = win_search.ShowDialog();
                selAdmin_Cartao = win_search.selectedObject;
                this.txtAdmin_Cartao.Text = selAdmin_Cartao.Codigo.ToString();
                this.lblAdmin_Cartao__Nome.Label = selAdmin_Cartao.Nome;

                if (win_search.selectedObject.Codigo == 0)
                    this.txtAdmin_Cartao.Text = string.Empty;
            }
        }

        /// <summary>
        /// The Down arrow opens the card-administrator search prefiltered with the typed text.
        /// </summary>
        private void txtAdmin_Cartao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                callSearchAdmin_Cartao(txtAdmin_Cartao.Text);
                return;
            }
        }

        /// <summary>
        /// Numeric text is looked up through AdministradoraCartaoBLL. Anything else resets to an
        /// empty administrator, which validCartoes rejects.
        /// </summary>
        private void txtAdmin_Cartao_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            if (!string.IsNullOrEmpty(txtAdmin_Cartao.Text))
            {
                int valor;
                if (int.TryParse(txtAdmin_Cartao.Text, out valor))
                {
                    selAdmin_Cartao = AdministradoraCartaoBLL.get(int.Parse(txtAdmin_Cartao.Text));
                    lblAdmin_Cartao__Nome.Label = selAdmin_Cartao.Nome;

                    if (selAdmin_Cartao.Codigo == 0)
                        txtAdmin_Cartao.Text = string.Empty;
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

        private void searchAdmin_Cartao_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            callSearchAdmin_Cartao(txtAdmin_Cartao.Text);
        }
        #endregion

        #region Componente

        /// <summary>
        /// Only prefills the card value with what is still due. Lancar adds the line.
        /// </summary>
        private void compCartao_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            txtCartao_Valor.EditValue = completaValorRestante();
        }
        #endregion

        #region ValidCartao
        /// <summary>
        /// Requires a card administrator and a positive value. Card lines have no due-date input.
        /// </summary>
        private void validCartoes()
        {
            bStatus.Content = string.Empty;
            if (selAdmin_Cartao.Codigo == 0)
                throw new ExceptionFP("Selecione um cartão");
            if (txtCartao_Valor.getDecimalValue() <= 0)
                throw new ExceptionFP("Valor deve ser maior que zero");
        }
        #endregion

        #region Lancar Cartao
        /// <summary>
        /// Binds the card grid and recalculates, in the same way as the cheque grid.
        /// </summary>
        private void fillListCartao()
        {
            gridControl_Cartao.DataContext = selCartoes;
            gridControl_Cartao.RefreshData();

            calculeRecebidos();
        }

        /// <summary>
        /// Adds one card line per launch. ExceptionFP messages go to the status bar, and other
        /// errors open a message box.
        /// </summary>
        private void btnCartaoLancar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                validCartoes();

                Movimento_Financeiro cp = new Movimento_Financeiro();
                cp.Ide = Guid.NewGuid();
                cp.Movimento__Ide = selObject.Ide;
                cp.Tipo = ((char)Movimento_Financeiro.TIPO.CARTAO).ToString();
                // Each card entry is one line whatever its instalment count (Cartao_Qtde), and it
                // is dated today.
                cp.Linha = selCartoes.Count + 1;
                cp.AdministradoraCartao = selAdmin_Cartao;
                // Empty quantity means 1. Non-numeric text throws FormatException, which opens a
                // message box.
                cp.Cartao_Qtde = String.IsNullOrEmpty(txtCartao_Qtde.Text) ? 1 : int.Parse(txtCartao_Qtde.Text); ;
                // The card number is stored as displayed by the editor.
                cp.Cartao_Numero = txtCartao_Numero.DisplayText;
                cp.Valor = App.getDecimalTextBox(txtCartao_Valor.DisplayText);
                cp.Vencimento = DateTime.Now.Date;

                selCartoes.Add(cp);

                fillListCartao();
            }
            catch (ExceptionFP exc)
            {
                bStatus.Content = exc.getExceptionMessage();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.getExceptionMessage());
            }

        }
        #endregion

        #region Grid Cartao
        /// <summary>
        /// Renumbers card lines from 1 after a removal, so Linha matches the row number.
        /// </summary>
        private void recalculeLinhas_ListCartoes()
        {
            int i = 1;
            foreach (Movimento_Financeiro item in selCartoes)
            {
                item.Linha = i;
                i++;
            }
        }

        /// <summary>
        /// Same removal rules as cheques: 0 clears all rows, an in-range number removes one row,
        /// and anything larger is ignored.
        /// </summary>
        private void btnCartaoRemove_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            using (Popup_Remove oPopup = new Popup_Remove())
            {
                var result = oPopup.ShowDialog();
                if (result.Value)
                {
                    var linha = oPopup.Linha;
                    if (linha == 0)
                        selCartoes.Clear();
                    else
                        if (linha <= selCartoes.Count)
                        selCartoes.RemoveAt(linha - 1);
                    recalculeLinhas_ListCartoes();
                    fillListCartao();
                }
            }
        }
        #endregion

        #endregion

        #region Dobradinha Parcelas

        #region Componente
        /// <summary>
        /// Only prefills the parcel value with what is still due.
        /// </summary>
        private void compParc_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            txtParc_Valor.EditValue = completaValorRestante();
        }
        #endregion

        #region ValidParcelas
        /// <summary>
        /// Checks run in order: parcel type, positive value, due date present, due date not in the
        /// past, and then the bank-slip account for type B.
        /// </summary>
        private void validParc()
        {
            if (string.IsNullOrEmpty(cbParc_Tipo.getStringValue()))
                throw new ExceptionFP("Selecione o tipo de parcelamento");
            if (txtParc_Valor.getDecimalValue() <= 0)
                throw new ExceptionFP("Valor deve ser maior que zero");
            if (App.getDateTimeEdit(txtParc_Vencimento.DisplayText) == new DateTime(1900, 01, 01))
                throw new ExceptionFP("Vencimento é obrigatório");
            if (App.getDateTimeEdit(txtParc_Vencimento.DisplayText) < DateTime.Now.Date)
                throw new ExceptionFP("Vencimento é anterior a data atual");
            // Bank-slip (B) parcels require a collection account, which is stored on every parcel
            // created.
            if (cbParc_Tipo.getStringValue().Equals(Movimento_Financeiro.TIPO_PARCELAMENTO.B.ToString()))
                if (selConta_Corrente_Carteira.Ide.Equals(Guid.Empty))
                    throw new ExceptionFP("A Conta Corrente do Boleto é obrigatória");
        }
        #endregion

        #region LancarParcelas
        /// <summary>
        /// Validates, splits the value into parcels, appends them and refreshes the grid. The catch
        /// rules are the same as for cheques.
        /// </summary>
        private void btnParcLancar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                validParc();
                // Empty quantity means one parcel. Zero or less adds nothing.
                int qtde = String.IsNullOrEmpty(txtParc_Qtde.Text) ? 1 : int.Parse(txtParc_Qtde.Text);

                decimal tmp = App.getDecimalTextBox(txtParc_Valor.DisplayText);
                decimal valor = 0;

                decimal valor_old = tmp;
                if (qtde > 1)
                {
                    // Same split as for cheques, but rounded with MidpointRounding.AwayFromZero.
                    // Example: 100.00 over 3 gives 33.33, 33.33, 33.33, and the first parcel is
                    // corrected to 33.34 so the parcels add up to exactly 100.00.
                    valor = decimal.Round(tmp / qtde, 2, MidpointRounding.AwayFromZero);

                    // For example, 10.00 over 3 gives valor 3.33 and a total of 9.99. The 0.01
                    // difference makes the first parcel 3.34.
                    valor_old = valor;
                    decimal totalValorNovo = (valor * qtde);
                    decimal diferenca_entre_o_novo_e_o_antigo_valor = tmp - totalValorNovo;
                    if (diferenca_entre_o_novo_e_o_antigo_valor != 0)
                        valor_old = decimal.Round(valor_old + diferenca_entre_o_novo_e_o_antigo_valor, 2, MidpointRounding.AwayFromZero);
                }


                int intervalo = String.IsNullOrEmpty(txtParc_Intervalo.Text) ? 1 : int.Parse(txtParc_Intervalo.Text);
                string tipo_intervalo = cbParc_Intervalo.getStringValue();
                // New parcels are numbered after the existing ones, as with cheques. With 2
                // parcels listed, a batch of 3 gets Linha 3, 4 and 5.
                short linha_novo = short.Parse(selParcelas.Count.ToString());

                for (int nova_linha = 1; nova_linha <= qtde; nova_linha++)
                {
                    Movimento_Financeiro cp = new Movimento_Financeiro();
                    cp.Ide = Guid.NewGuid();
                    cp.Movimento__Ide = selObject.Ide;
                    cp.Tipo = ((char)Movimento_Financeiro.TIPO.PARCELAMENTO).ToString();
                    cp.Linha = (int)short.Parse((linha_novo + nova_linha).ToString());
                    // Every parcel stores the chosen type and the carteira Ide. For types other
                    // than B this may be Guid.Empty.
                    cp.Tipo_Parcelamento = cbParc_Tipo.getStringValue();
                    cp.Conta_Corrente_Carteira__Ide = selConta_Corrente_Carteira.Ide;
                    if (nova_linha == 1)
                    {
                        cp.Valor = valor_old;
                        cp.Vencimento = App.getDateTimeEdit(txtParc_Vencimento.DisplayText);
                    }
                    else
                    {
                        cp.Valor = valor;

                        // Parcel due dates are offset in the same way as cheque due dates. With
                        // intervalo 1 in "M" mode, parcel 4 falls due three months after the
                        // first.
                        int dias = (nova_linha - 1) * intervalo;
                        if (tipo_intervalo.Equals("M"))
                            cp.Vencimento = App.getDateTimeEdit(txtParc_Vencimento.DisplayText).AddMonths(dias);
                        else
                            cp.Vencimento = App.getDateTimeEdit(txtParc_Vencimento.DisplayText).AddDays(dias);
                    }

                    selParcelas.Add(cp);
                }

                fillListParc();
            }
            catch (ExceptionFP exc)
            {
                bStatus.Content = exc.getExceptionMessage();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.getExceptionMessage());
            }
        }
        #endregion

        #region Grid Parc
        /// <summary>
        /// Binds the parcel grid and recalculates the totals.
        /// </summary>
        private void fillListParc()
        {
            gridControl_Parc.DataContext = selParcelas;
            gridControl_Parc.RefreshData();

            calculeRecebidos();
        }

        /// <summary>
        /// Renumbers parcels from 1 after a removal.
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

        /// <summary>
        /// Same removal rules as cheques: 0 clears the list, and an out-of-range number is ignored.
        /// </summary>
        private void btnParcRemove_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            using (Popup_Remove oPopup = new Popup_Remove())
            {
                var result = oPopup.ShowDialog();
                if (result.Value)
                {
                    var linha = oPopup.Linha;
                    if (linha == 0)
                        selParcelas.Clear();
                    else
                        if (linha <= selParcelas.Count)
                        selParcelas.RemoveAt(linha - 1);
                    recalculeLinhas_ListParc();
                    fillListParc();
                }
            }
        }
        #endregion


        #region Search Conta Corrente Boleto
        /// <summary>
        /// The Down arrow opens the collection-account search prefiltered with the typed text.
        /// </summary>
        private void txtContaCorrenteBoleto_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            bStatus.Content = string.Empty;
            if (e.Key == Key.Down)
            {
                callSearchContaCorrenteBoleto(txtContaCorrenteBoleto.Text);
                return;
            }
        }

        /// <summary>
        /// Numeric text is looked up through ContaBancariaCarteiraBLL, and anything else becomes an
        /// empty carteira. fillContaCorrenteBoleto then redisplays whatever was chosen.
        /// </summary>
        private void txtContaCorrenteBoleto_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            if (!string.IsNullOrEmpty(txtContaCorrenteBoleto.Text))
            {
                int valor;
                if (int.TryParse(txtContaCorrenteBoleto.Text, out valor))
                    selConta_Corrente_Carteira = ContaBancariaCarteiraBLL.get(int.Parse(txtContaCorrenteBoleto.Text));
                else
                    selConta_Corrente_Carteira = new ContaBancariaCarteira();
            }
            else
                selConta_Corrente_Carteira = new ContaBancariaCarteira();

            fillContaCorrenteBoleto();
        }

        private void searchContaCorrenteBoleto_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            callSearchContaCorrenteBoleto(txtContaCorrenteBoleto.Text);
        }

        /// <summary>
        /// The selection is taken from selectedObject without checking the dialog result, and is
        /// then shown.
        /// </summary>
        private void callSearchContaCorrenteBoleto(string start_filtro)
        {
            using (ContaBancariaCarteiraUI_Search win_search = new ContaBancariaCarteiraUI_Search(start_filtro))
            {
                var result = win_search.ShowDialog();
                selConta_Corrente_Carteira = win_search.selectedObject;

                fillContaCorrenteBoleto();
            }
        }

        /// <summary>
        /// An empty carteira (Ide Guid.Empty) shows a blank code, and validParc rejects it for type
        /// B parcels.
        /// </summary>
        private void fillContaCorrenteBoleto()
        {
            if (selConta_Corrente_Carteira.Ide.Equals(Guid.Empty))
                txtContaCorrenteBoleto.Text = string.Empty;
            else
                txtContaCorrenteBoleto.Text = selConta_Corrente_Carteira.Codigo.ToString();

            // The label is cleared when there is no carteira. This compares against string.Empty,
            // so a null Carteira still takes the first branch.
            if (selConta_Corrente_Carteira.Carteira != string.Empty)
                this.lblContaCorrenteBoleto__Nome.Label = "Carteira: " + selConta_Corrente_Carteira.Carteira + " - Convênio: " + selConta_Corrente_Carteira.Convenio;
            else
                this.lblContaCorrenteBoleto__Nome.Label = string.Empty;
        }
        #endregion

        #endregion

        #region Crédito

        /// <summary>
        /// Credit recalculates only on LostFocus, unlike cash, which also recalculates on every
        /// KeyUp.
        /// </summary>
        private void txtCredito_LostFocus(object sender, RoutedEventArgs e)
        {
            calculeRecebidos();
        }

        /// <summary>
        /// Tops up credit by the amount still due, limited to the available balance. Any failure,
        /// including the block for customer 1, is shown in the status bar.
        /// </summary>
        private void compCredito_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (selObject.Cli_For.Codigo.Equals(1))
                    throw new ExceptionFP("Essa opção está desabilitada para o cliente 1. Utilize processar por código de barras.");

                calculeRecebidos();

                var falta = decimal.Parse(lblFalta.Label.ToString());
                if (falta.Equals(0))
                    txtCredito.EditValue = (decimal)0;
                else
                {
                    // The available balance is parsed from the displayed text, as fillForm filled
                    // it from the server.
                    var disponivel = Util.Extensions.StringExtension.toDecimal((string)txtCreditoDisponivel.DisplayText);
                    var credito = txtCredito.getDecimalValue();
                    // tmp2 is the current credit plus what is still due. For example, 10.00 credit
                    // and 20.00 due gives 30.00.
                    var tmp2 = credito + falta;
                    // Credit is capped at the available balance when that balance is not negative.
                    // Example: 50.00 still due and 30.00 available gives 30.00.
                    if ((disponivel >= 0) && (tmp2 > disponivel))
                        txtCredito.EditValue = disponivel;
                    else
                        txtCredito.EditValue = tmp2;
                }

                // Recalculates so the labels reflect the new credit value.
                calculeRecebidos();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Opens the customer-credit window for this sale, owned by this window through
        /// App.criaWindow. When it returns true, its valorPago becomes the credit amount.
        /// </summary>
        private void compCreditoCodebar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var wndVendaRapidaUI_CreditoCliente = new Venda_RapidaUI_CreditoCliente(selObject, 0);
                var win = App.criaWindow(wndVendaRapidaUI_CreditoCliente, this);
                var ok = win.ShowDialog().Value;

                if (ok)
                {
                    txtCredito.EditValue = wndVendaRapidaUI_CreditoCliente.valorPago;
                    calculeRecebidos();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #endregion

        #region Movimentação de Conta

        #region Search Conta Corrente
        /// <summary>
        /// The chosen bank account comes from selectedObject whichever way the dialog closed, and
        /// is then displayed.
        /// </summary>
        private void callSearchContaCorrente(string start_filtro)
        {
            using (ContaBancariaUISearch win_search = new ContaBancariaUISearch(start_filtro))
            {
                var result = win_search.ShowDialog();
                selConta_Corrente = win_search.selectedObject;

                fillContaCorrente();
            }
        }

        /// <summary>
        /// The Down arrow opens the bank-account search prefiltered with the typed text.
        /// </summary>
        private void txtContaCorrente_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            bStatus.Content = string.Empty;
            if (e.Key == Key.Down)
            {
                callSearchContaCorrente(txtContaCorrente.Text);
                return;
            }
        }

        /// <summary>
        /// A blank code means no account is chosen. The name label is set from Nome in either case.
        /// </summary>
        private void fillContaCorrente()
        {
            if (selConta_Corrente.Ide.Equals(Guid.Empty))
                txtContaCorrente.Text = string.Empty;
            else
                txtContaCorrente.Text = selConta_Corrente.Codigo.ToString();

            this.lblContaCorrente__Nome.Label = selConta_Corrente.Nome;
        }


        /// <summary>
        /// Numeric text is looked up through ContaBancariaBLL, and anything else becomes an empty
        /// account. validContaCorrente then rejects that when a bank value is entered.
        /// </summary>
        private void txtContaCorrente_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            if (!string.IsNullOrEmpty(txtContaCorrente.Text))
            {
                int valor;
                if (int.TryParse(txtContaCorrente.Text, out valor))
                    selConta_Corrente = ContaBancariaBLL.get(int.Parse(txtContaCorrente.Text));
                else
                    selConta_Corrente = new ContaBancaria();
            }
            else
                selConta_Corrente = new ContaBancaria();

            fillContaCorrente();
        }

        private void searchContaCorrente_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            callSearchContaCorrente(txtContaCorrente.Text);
        }
        #endregion

        #region compContaValor
        /// <summary>
        /// Only prefills the bank value with what is still due.
        /// </summary>
        private void compContaValor_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            txtContaValor.EditValue = completaValorRestante();
        }
        #endregion

        #region ValidContaCorrente
        /// <summary>
        /// Called from confirmarForm only when the bank value is positive. It requires a chosen
        /// account and a date, where 1900-01-01 means the date field is empty.
        /// </summary>
        private void validContaCorrente()
        {
            if (selConta_Corrente.Ide.Equals(Guid.Empty))
                throw new ExceptionFP("Informe a conta bancária");
            if (txtContaValor.getDecimalValue() <= 0)
                throw new ExceptionFP("Valor de conta bancária deve ser maior que zero");
            if (App.getDateTimeEdit(txtContaData.DisplayText) == new DateTime(1900, 01, 01))
                throw new ExceptionFP("Informe uma data para o lançamento bancario");
        }
        #endregion

        /// <summary>
        /// Recalculates on LostFocus and KeyUp, as the cash field does, so the labels follow the
        /// bank value as it is typed.
        /// </summary>
        private void txtContaValor_LostFocus(object sender, RoutedEventArgs e)
        {
            calculeRecebidos();
        }

        private void txtContaValor_KeyUp(object sender, KeyEventArgs e)
        {
            calculeRecebidos();
        }
        #endregion

        #region GotFocus

        /// <summary>
        /// Each tab's GotFocus handler moves focus to that tab's first input at ContextIdle.
        /// </summary>
        private void tabDinheiro_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focus is moved at ContextIdle so it happens after the tab switch has finished moving
            // focus itself.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(delegate()
            {
                txtDinheiro.Focus();
            }));
        }

        /// <summary>
        /// The cheque tab starts at the bank code, the first value validCheques requires.
        /// </summary>
        private void tabCheque_GotFocus(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(delegate()
            {
                txtBanco.Focus();
            }));
        }

        /// <summary>
        /// The card tab starts at the administrator code, which validCartoes requires.
        /// </summary>
        private void tabCartao_GotFocus(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(delegate()
            {
                txtAdmin_Cartao.Focus();
            }));
        }

        /// <summary>
        /// The parcel tab starts at the due date, pre-filled when the field is empty and the
        /// customer has a base day.
        /// </summary>
        private void tabFinanceiro_GotFocus(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(delegate()
            {
                // An empty parcel due date is pre-filled from the customer's base billing day,
                // when one is set.
                if (txtParc_Vencimento.Text == string.Empty && selObject.Cli_For.Dia_Base != 0)
                    txtParc_Vencimento.EditValue = selObject.Cli_For.getDataVencimentoBase;
                txtParc_Vencimento.Focus();
            }));
        }

        /// <summary>
        /// The bank tab starts at the account code.
        /// </summary>
        private void tabMovConta_GotFocus(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(delegate()
            {
                txtContaCorrente.Focus();
            }));
        }

        /// <summary>
        /// The cedente group holds the collection-account fields. It is visible only for type B,
        /// the type whose parcels validParc requires to have that account.
        /// </summary>
        private void cbParc_Tipo_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            if (cbParc_Tipo.getStringValue().Equals("B"))
                LayoutGroupCedente.Visibility = Visibility.Visible;
            else
                LayoutGroupCedente.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The credit tab moves focus straight to the credit amount.
        /// </summary>
        private void tabCredito_GotFocus(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(delegate()
            {
                txtCredito.Focus();
            }));
        }

        #endregion

        #region Click
        /// <summary>
        /// Confirm button, same path as F2.
        /// </summary>
        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            confirmarForm();
        }

        /// <summary>
        /// Closing without a successful confirmation clears the sale's financial lines through
        /// MovimentoBLL.clearFinanceiros.
        /// </summary>
        private void callClose()
        {
            // The flag is still true unless confirmarForm cleared it just before calling
            // fechamentoVenda, so confirmed lines are kept.
            if (cancelaRecebimentoAoFechar)
                MovimentoBLL.removeAllFinanceiro(selObject);

            this.Close();
        }

        /// <summary>
        /// Cancel takes the same path as closing the window, removing the lines when nothing was
        /// confirmed.
        /// </summary>
        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            callClose();
        }
        #endregion
    }
}
