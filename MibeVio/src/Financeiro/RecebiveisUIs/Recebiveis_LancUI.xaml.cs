/*
 * Provides a WPF window for entering and editing a single receivable (an account record whose
 * receive/pay flag is always set to R on save). The form state lives in the shared `selObj` field:
 * the fill methods copy `selObj` into the controls, lookup handlers replace its related objects
 * (branch, cash register, client, salesperson, chart-of-accounts entry, card administrator, bank,
 * billing account), and `saveForm` copies the controls back before persisting through
 * `Financeiro_ContaBLL`. `clearForm` resets both the controls and `selObj`, so the constructor
 * must load the passed record only after `initializeWindow` has run. `fillTipo`, `fillSituacao`
 * and `fillCalculeTotal` recompute which groups are visible and which totals are derived whenever
 * the type, situation or value fields change.
 */
using BLL;
using System.Windows;
using Entity;
using System.Windows.Controls;
using System;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Core;
using MibeVio.Comercial;
using Util;
using System.Collections.Generic;
using Util.CustomClasses;
using MibeVio.Configuracoes;
using Util.Extensions;
using Util.Exceptions;
using System.Windows.Input;
using MibeVio.CRM;
using MibeVio.Configuracoes.FuncionarioUIs;
using MibeVio.Financeiro.RecebiveisUIs.AdministradoraCartaoUIs;
using MibeVio.Financeiro.RecebiveisUIs.BancoUIs;
using MibeVio.Financeiro.ContaBancariaUIs;

namespace MibeVio.Financeiro.RecebiveisUIs
{
    public partial class Recebiveis_LancUI : IDisposable
    {
        /// <summary>
        /// Parameterless delegate type used to queue `TextEdit.SelectAll` on the dispatcher.
        /// </summary>
        private delegate void SimpleDelegate();

        /// <summary>
        /// Has no body; it exists so the window can be used in `using` blocks, and it releases
        /// nothing.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// The account being shown and edited. `clearForm` replaces it with a new instance, the
        /// lookup handlers overwrite its related objects, and a successful save replaces it with
        /// the stored copy.
        /// </summary>
        public Financeiro_Conta selObj = new Financeiro_Conta();
        public PlanoConta1 obj = new PlanoConta1();
        /// <summary>
        /// When true, the value field stays enabled, the paid value mirrors the value, and a save
        /// sets DialogResult to true.
        /// </summary>
        private bool herdaCCMov = false;

        /// <summary>
        /// `herdaccmov` defaults to false. An existing record, meaning one whose Ide is not
        /// Guid.Empty, is refused in Bridge mode before any control is built.
        /// </summary>
        public Recebiveis_LancUI(Financeiro_Conta financeiroConta, bool herdaccmov = false)
        {
            // Applies the logged-in user's theme to this window before its components are
            // initialized.
            DevExpress.Xpf.Core.ThemeManager.SetThemeName(this, Entity.Login.get.User.getTheme());
            if (Entity.Login.get.ModoBridge && !financeiroConta.Ide.Equals(Guid.Empty))
                throw new Util.Exceptions.ExceptionFP("Operação bloqueada no modo Bridge.");
            // `initializeWindow` ends in `clearForm`, which replaces `selObj` with a blank
            // account, so the passed record can only be assigned after this call.
            initializeWindow();
            selObj = financeiroConta;
            // Rebuilt here because `clearForm` built the list from the blank account. Only now can
            // the passed record's own account kind decide whether the Dinheiro option is added.
            createComboboxParcelamento();
            // Must be set before `fillForm`, because `fillForm` calls `setEnableValoresFields`,
            // which reads this flag.
            herdaCCMov = herdaccmov;
            fillForm();

            // A class handler applies to every `TextEdit` in the application, not only those in
            // this window, and is registered again each time the constructor runs.
            EventManager.RegisterClassHandler(typeof(TextEdit), TextEdit.GotFocusEvent, new RoutedEventHandler((s, e) =>
            {
                var text = (TextEdit)s;
                // `BeginInvoke` queues `SelectAll` to run after the current focus handling
                // finishes, instead of selecting the text inside the GotFocus event itself.
                text.Dispatcher.BeginInvoke(new SimpleDelegate(text.SelectAll));
            }));

        }

        private void initializeWindow()
        {
            // Checks that the current user is still active before the window builds its controls.
            App.valCurrentUserActive();

            InitializeComponent();

            // At this point `selObj` still holds the field-initializer instance, not the record
            // passed to the constructor.
            if (Entity.Login.get.ModoBridge && !selObj.Ide.Equals(Guid.Empty))
                throw new Util.Exceptions.ExceptionFP("Operação bloqueada no modo Bridge.");

            // Requires GET permission on the receivables screen, then logs the access. A failed
            // permission check stops construction before the log entry is written.
            CommonBLL.valPermissao(Entity.Tela.Recebiveis_Lanc, Tipo.GET);
            LogBLL.save(Tipo.GET, Entity.Tela.Recebiveis_Lanc.logAcessou(), Entity.Tela.Recebiveis_Lanc);

            // Gives every control a defined starting value and fills `selObj`'s empty related
            // objects into their lookup fields.
            clearForm();
        }

        /// <summary>
        /// Fills the instalment-kind combo with Boleto, Carteira and Carnê. The combo values come
        /// from the TIPO_CONTA descriptions, which `saveForm` stores in `Tipo_Conta`.
        /// </summary>
        private void createComboboxParcelamento()
        {
            List<ItemCombobox> tp = new List<ItemCombobox>()
            {
                new ItemCombobox() { Text = "Boleto", Value = Financeiro_Conta.TIPO_CONTA.B.toStringDescription()},
                new ItemCombobox() { Text = "Carteira",Value=Financeiro_Conta.TIPO_CONTA.C.toStringDescription()} ,
                new ItemCombobox() { Text = "Carnê",Value=Financeiro_Conta.TIPO_CONTA.T.toStringDescription()} ,
            };

            // Dinheiro is offered only when the current record is already of that kind, so such a
            // record can be shown but the option is not available for other records.
            if (selObj.Tipo_Conta.Equals(Financeiro_Conta.TIPO_CONTA.D.toStringDescription()))
                tp.Add(new ItemCombobox() { Text = "Dinheiro", Value = Financeiro_Conta.TIPO_CONTA.D.toStringDescription() });

            cbParcelamento.ItemsSource = tp;


        }

        /// <summary>
        /// Returns the window to the new-record state: empty texts, zeroed totals, the first
        /// situation and type selected, the type combo and the branch and cash-register fields
        /// unlocked.
        /// </summary>
        private void clearForm()
        {
            txtDescricao.Text = string.Empty;
            txtEmissao.EditValue = null;
            txtVencimento.EditValue = null;
            txtCompetencia.EditValue = null;
            txtNota.Text = string.Empty;
            txtSequencia.Text = string.Empty;
            txtValor.Text = string.Empty;
            txtValorLiquido.Text = string.Empty;
            txtDesconto.Text = string.Empty;
            txtJuros.Text = string.Empty;
            txtMulta.Text = string.Empty;
            txtBoleto.Text = string.Empty;

            txtValor_Final.EditValue = 0;
            txtValor_Quitado.EditValue = 0;
            cbSituacao.SelectedIndex = 0;
            cbTipo.SelectedIndex = 0;
            cbTipo.IsEnabled = true;

            txtCartao_Numero.Text = string.Empty;
            txtCheque_Agencia.Text = string.Empty;
            txtCheque_Conta.Text = string.Empty;
            txtCheque_Numero.Text = string.Empty;
            txtCheque_Terceiro.Text = string.Empty;

            // Replaced before the fill calls below, so each lookup field shows the new account's
            // defaults; any code of 0 is shown as an empty box.
            selObj = new Financeiro_Conta();
            fillFilial();
            txtFilial.IsEnabled = true;
            fillCaixa();
            txtCaixa.IsEnabled = true;
            fillCliente();
            fillVendedor();
            fillPlano();
            // Recomputes the net and final values from the freshly emptied value fields.
            fillCalculeTotal();
            fillSituacao();
            fillTipo();
            fillAdminCartao();
            fillCheque_Banco();
            fillFuncionario();
            setEnableValoresFields(true);

            // Rebuilt because `selObj` is now a blank account, which drops the Dinheiro option if
            // the previous record had added it.
            createComboboxParcelamento();

            // Puts the cursor on the branch field, the first field of a new entry.
            txtFilial.focusAndSelectAll();
        }

        /// <summary>
        /// Copies the controls into `selObj`, checks POST permission and saves. If `close` is true,
        /// the window closes after a successful save; if false, it stays open with the stored
        /// record loaded. Any exception stops the remaining steps and leaves the window open.
        /// </summary>
        private void saveForm(bool close)
        {
            try
            {
                selObj.Descricao = txtDescricao.Text;
                // The issue and due dates are parsed from the editors' display text by
                // `App.getDateTimeEdit`, while the competence date uses the editor's value
                // directly.
                selObj.Emissao = App.getDateTimeEdit(txtEmissao.DisplayText);
                selObj.Vencimento = App.getDateTimeEdit(txtVencimento.DisplayText);
                selObj.DataCompetencia = txtCompetencia.getDateTimeValue();
                selObj.Fatura = txtNota.DisplayText;
                selObj.Sequencia = txtSequencia.getIntValue();
                selObj.Valor = App.getDecimalTextBox(txtValor.DisplayText);
                selObj.ValorLiquido = App.getDecimalTextBox(txtValorLiquido.DisplayText);
                selObj.Desconto = App.getDecimalTextBox(txtDesconto.DisplayText);
                selObj.Juros = App.getDecimalTextBox(txtJuros.DisplayText);
                selObj.Multa = App.getDecimalTextBox(txtMulta.DisplayText);
                selObj.Valor_Final = App.getDecimalTextBox(txtValor_Final.DisplayText);
                // If nothing is selected, an empty `ItemCombobox` stands in for the selection, and
                // its Value is what gets stored.
                selObj.Situacao = ((ItemCombobox)cbSituacao.SelectedItem ?? new ItemCombobox()).Value.ToString();
                selObj.Quitacao = txtPagamento.getDateTimeValue();
                selObj.Nosso_Numero = txtBoleto.Text;
                selObj.Pagar_Receber = Financeiro_Conta.PAGAR_RECEBER.R.toStringDescription();
                selObj.Tipo = cbTipo.getStringValue();
                // Only the P type stores the instalment-kind combo's choice. Every other type
                // forces the O account kind.
                if (selObj.Tipo.Equals(Financeiro_Conta.TIPO.P.toStringDescription()))
                    selObj.Tipo_Conta = cbParcelamento.getStringValue();
                else
                    selObj.Tipo_Conta = Financeiro_Conta.TIPO_CONTA.O.toStringDescription();

                // Only the cheque type copies the cheque fields, and only the T type copies the
                // card number. For other types, those properties keep whatever `selObj` already
                // held.
                if (selObj.Tipo.Equals(Financeiro_Conta.TIPO.C.toStringDescription()))
                {
                    selObj.Cheque_Agencia = txtCheque_Agencia.DisplayText;
                    selObj.Cheque_Conta = txtCheque_Conta.DisplayText;
                    selObj.Cheque_Numero = txtCheque_Numero.DisplayText;
                    selObj.Cheque_Terceiro = txtCheque_Terceiro.DisplayText;
                }
                else if (selObj.Tipo.Equals(Financeiro_Conta.TIPO.T.toStringDescription()))
                {
                    selObj.Cartao_Numero = txtCartao_Numero.DisplayText;
                }

                // The POST permission is checked after the fields are copied but before anything
                // is persisted. A refusal ends in the catch blocks with `selObj` modified but not
                // saved.
                CommonBLL.valPermissao(Entity.Tela.Recebiveis_Lanc, Tipo.POST);
                // The saved object returned by the business layer replaces `selObj`, so later
                // saves act on the stored record.
                selObj = Financeiro_ContaBLL.saveLancamentoTransaction(selObj);

                bStatus.Content = "Salvo com sucesso!";

                // After a save that produced an Ide, the record is read back with `old_get`, and
                // branch and cash register are locked, as `fillForm` does for existing records.
                if (selObj.Ide.isNotEmpty())
                {
                    selObj = Financeiro_ContaBLL.old_get(selObj.Ide);
                    txtFilial.IsEnabled = false;
                    txtCaixa.IsEnabled = false;
                }

                // Used when the window was opened as a dialog with `herdaccmov`. In WPF, setting
                // DialogResult on a dialog also closes it.
                if (herdaCCMov)
                    this.DialogResult = true;

                if (close)
                    this.Close();

            }
            catch (ExceptionFP exFP)
            {
                // Business-rule exceptions (`ExceptionFP`) appear in the status bar. Any other
                // exception opens a message box.
                bStatus.Content = exFP.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            saveForm(true);
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            clearForm();
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs only for a record that has an Ide. A new record keeps the state left by
        /// `clearForm`. The branch field is always locked, and the cash-register field stays
        /// editable only while no register (code 0) is set.
        /// </summary>
        private void fillForm()
        {
            if (selObj.Ide.isNotEmpty())
            {
                fillFilial();
                txtFilial.IsEnabled = false;
                fillCaixa();
                txtCaixa.IsEnabled = selObj.Caixa__Codigo == 0;
                fillCliente();
                fillVendedor();
                fillPlano();
                fillAdminCartao();
                fillCheque_Banco();
                fillContaCorrenteBoleto();

                // Once the type is chosen it is shown but locked. `fillTipo` then sets which
                // type-specific groups are visible for it.
                cbTipo.selectIndexFromStringValue(selObj.Tipo);
                cbTipo.IsEnabled = false;
                fillTipo();
                cbParcelamento.selectIndexFromStringValue(selObj.Tipo_Conta);
                txtDescricao.Text = selObj.Descricao;
                txtEmissao.EditValue = selObj.Emissao;
                txtVencimento.EditValue = selObj.Vencimento;
                // A default competence date is not displayed, so the editor stays empty instead of
                // showing the minimum date.
                if (!selObj.DataCompetencia.isDefaultDate())
                    txtCompetencia.EditValue = selObj.DataCompetencia;
                txtNota.EditValue = selObj.Fatura;
                txtSequencia.EditValue = selObj.Sequencia;
                txtValor.EditValue = selObj.Valor;
                txtValorLiquido.EditValue = selObj.ValorLiquido;
                txtDesconto.EditValue = selObj.Desconto;
                txtJuros.EditValue = selObj.Juros;
                txtMulta.EditValue = selObj.Multa;
                txtValor_Final.EditValue = selObj.Valor_Final;
                txtValor_Quitado.EditValue = selObj.Valor_Quitado;
                txtCheque_Agencia.Text = selObj.Cheque_Agencia;
                txtCheque_Conta.Text = selObj.Cheque_Conta;
                txtCheque_Numero.Text = selObj.Cheque_Numero;
                txtCheque_Terceiro.Text = selObj.Cheque_Terceiro;
                txtCartao_Numero.Text = selObj.Cartao_Numero;
                txtBoleto.Text = selObj.Nosso_Numero;
                txtContaCorrenteBoleto.EditValue = selObj.ContaCorrenteCarteira.Codigo;

                txtPagamento.EditValue = selObj.Quitacao;

                // The situation is shown but cannot be changed here. `fillSituacao` then shows or
                // hides the paid-data group to match it.
                cbSituacao.selectIndexFromStringValue(selObj.Situacao);
                cbSituacao.IsEnabled = false;

                fillSituacao();
                fillFuncionario();

                // Value editing is allowed only while the record is open, unless `herdaCCMov`
                // overrides it in `setEnableValoresFields`.
                if (selObj.isAberta())
                    setEnableValoresFields(true);
                else
                    setEnableValoresFields(false);
            }
        }

        /// <summary>
        /// Only the gross value field is affected. With `herdaCCMov` true the field is always
        /// enabled: for example, `sit` = false still yields IsEnabled = true.
        /// </summary>
        private void setEnableValoresFields(bool sit)
        {
            txtValor.IsEnabled = this.herdaCCMov ? this.herdaCCMov : sit;
        }

        /// <summary>
        /// Derives the net value and the final value from the value, discount, interest and penalty
        /// fields. It runs on key-up and lost-focus of the bound value fields and from `clearForm`.
        /// Choosing a card administrator does not call it, so the net value catches up only on the
        /// next call.
        /// </summary>
        private void fillCalculeTotal()
        {
            decimal valor = App.getDecimalTextBox(this.txtValor.DisplayText);
            decimal desconto = App.getDecimalTextBox(this.txtDesconto.DisplayText);
            decimal juros = App.getDecimalTextBox(this.txtJuros.DisplayText);
            decimal multa = App.getDecimalTextBox(this.txtMulta.DisplayText);

            // The card administrator's rate is applied only when an administrator is set, its rate
            // is above zero and the value field is editable. Otherwise the net value equals the
            // gross value.
            if (this.selObj.AdministradoraCartao != null && txtValor.IsEnabled && this.selObj.AdministradoraCartao.Taxa > 0m)
            {
                this.txtValorLiquido.EditValue = valor.applyDescontoPerc(this.selObj.AdministradoraCartao.Taxa, 2);
            }
            else
            {
                this.txtValorLiquido.EditValue = valor;
            }

            // Final = value − discount + interest + penalty. For example, 100 − 10 + 5 + 2 gives
            // 97.
            decimal total = valor - desconto + juros + multa;
            this.txtValor_Final.EditValue = total;


            // An open situation (A) forces the paid value to 0.
            if (((ItemCombobox)cbSituacao.SelectedItem ?? new ItemCombobox()).Value.Equals(Financeiro_Conta.SITUACAO.A.toStringDescription()))
                txtValor_Quitado.EditValue = 0;

            // Runs after the open-situation reset, so with `herdaCCMov` the paid value always
            // equals the typed value, even when the situation is open.
            if (this.herdaCCMov) this.txtValor_Quitado.EditValue = this.txtValor.EditValue;

        }

        private void txtValor_KeyUp(object sender, KeyEventArgs e)
        {
            fillCalculeTotal();
        }

        private void txtValor_LostFocus(object sender, RoutedEventArgs e)
        {
            fillCalculeTotal();
        }

        /// <summary>
        /// For situation A the paid-data group is hidden and the payment date is cleared, so
        /// `saveForm` reads an empty payment date. Any other situation shows the group.
        /// </summary>
        private void fillSituacao()
        {
            if (((ItemCombobox)cbSituacao.SelectedItem ?? new ItemCombobox()).Value.Equals("A"))
            {
                txtPagamento.EditValue = null;
                this.lgQuitado.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
                this.lgQuitado.Visibility = System.Windows.Visibility.Visible;

            // The paid-data group can only be edited on a record that has already been saved
            // (non-empty Ide).
            if (selObj.Ide.Equals(Guid.Empty))
                lgQuitado.IsEnabled = false;
            else
                lgQuitado.IsEnabled = true;
        }

        private void cbSituacao_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            fillSituacao();
        }

        /// <summary>
        /// Collapses every type-specific group, then shows only those for the selected type. C
        /// shows the cheque group. T shows the card group and the net value. P shows the
        /// instalment-kind combo, plus the boleto group only when that combo is on B. Any other
        /// type shows none of them.
        /// </summary>
        private void fillTipo()
        {
            lgpCartao.Visibility = Visibility.Collapsed;
            lgpCheques.Visibility = Visibility.Collapsed;
            cbParcelamento.Visibility = Visibility.Collapsed;
            lgpBoleto.Visibility = Visibility.Collapsed;
            lliValorLiquido.Visibility = Visibility.Collapsed;
            string val = cbTipo.getStringValue();
            // Read before any branch, so on the P path the boleto group follows whatever the
            // instalment-kind combo holds at this moment.
            string con = cbParcelamento.getStringValue();
            if (val.Equals("C"))
                lgpCheques.Visibility = Visibility.Visible;
            else if (val.Equals("T"))
            {
                lgpCartao.Visibility = Visibility.Visible;
                lliValorLiquido.Visibility = Visibility.Visible;
            }
            else if (val.Equals("P"))
            {
                cbParcelamento.Visibility = Visibility.Visible;
                if (con.Equals("B"))
                {
                    this.lgpBoleto.Visibility = Visibility.Visible;
                }
            }
        }

        private void cbTipo_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            fillTipo();
        }

        #region Controlo de Filial
        /// <summary>
        /// Opens the branch search modally, filtered by the typed text. Its selected branch is
        /// assigned whatever the dialog returned, then the field is redrawn.
        /// </summary>
        private void callFilialSearch(string start_filtro)
        {
            using (FilialUI_Search uiFilial = new FilialUI_Search(start_filtro))
            {
                var possibleUIFilialResult = uiFilial.ShowDialog();
                selObj.Filial = uiFilial.filialSelected;
                fillFilial();
            }
        }
        private void txtFilial_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The Down arrow key opens the search instead of moving the focus.
            if (e.Key == Key.Down)
            {
                callFilialSearch(txtFilial.Text);
            }
        }

        /// <summary>
        /// A numeric code is looked up by `FilialBLL.get`. Empty or non-numeric text resets the
        /// branch to a blank `Filial`, and `fillFilial` then shows an empty box.
        /// </summary>
        private void txtFilial_LostFocus(object sender, RoutedEventArgs e)
        {

            bStatus.Content = string.Empty;
            if (!string.IsNullOrEmpty(txtFilial.Text))
            {
                int num;
                if (int.TryParse(txtFilial.Text, out num))
                    selObj.Filial = BLL.FilialBLL.get(int.Parse(txtFilial.Text));
                else
                    selObj.Filial = new Filial();
            }
            else
                selObj.Filial = new Filial();
            fillFilial();
        }

        private void searchFilial_Click(object sender, RoutedEventArgs e)
        {
            callFilialSearch(txtFilial.Text);
        }

        /// <summary>
        /// Shows the code and name. A code of 0 is shown as an empty box rather than "0".
        /// </summary>
        private void fillFilial()
        {
            txtFilial.Text = selObj.Filial.Codigo.ToString();
            lblFilial__Nome.Label = selObj.Filial.Nome;
            if (selObj.Filial.Codigo == 0) txtFilial.Text = string.Empty;
        }
        #endregion

        #region Controlo de Caixa

        /// <summary>
        /// Same pattern as the branch lookup: the modal search result is assigned to `selObj.Caixa`
        /// whether or not a row was chosen.
        /// </summary>
        private void callSearchCaixa(string start_filtro)
        {
            using (MibeVio.Financeiro.CaixaUIs.CaixaUI_Search search = new MibeVio.Financeiro.CaixaUIs.CaixaUI_Search(start_filtro))
            {
                var possibleSearchResult = search.ShowDialog();
                selObj.Caixa = search.selectedObject;
                fillCaixa();
            }
        }

        private void txtCaixa_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                callSearchCaixa(txtCaixa.Text);
            }
        }

        /// <summary>
        /// Numeric text is looked up as a cash-register code. Anything else resets to a blank
        /// `Caixa`. The status bar is cleared first.
        /// </summary>
        private void txtCaixa_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            if (!string.IsNullOrEmpty(txtCaixa.Text))
            {
                int num;
                if (int.TryParse(txtCaixa.Text, out num))
                    selObj.Caixa = BLL.CaixaBLL.get(int.Parse(txtCaixa.Text));
                else
                    selObj.Caixa = new Caixa();
            }
            else
                selObj.Caixa = new Caixa();
            fillCaixa();
        }

        private void searchCaixa_Click(object sender, RoutedEventArgs e)
        {
            callSearchCaixa(txtCaixa.Text);
        }

        /// <summary>
        /// A code of 0 is displayed as empty.
        /// </summary>
        private void fillCaixa()
        {
            txtCaixa.Text = selObj.Caixa.Codigo.ToString();
            lblCaixa__Nome.Label = selObj.Caixa.Nome;
            if (selObj.Caixa.Codigo == 0) txtCaixa.Text = string.Empty;
        }

        #endregion



        #region Controlo de Cliente
        /// <summary>
        /// Shows the client code and name, blanking the code box when it is 0.
        /// </summary>
        private void fillCliente()
        {
            txtCliente.Text = selObj.Cliente.Codigo.ToString();
            lblCliente__Nome.Label = selObj.Cliente.Nome;
            if (selObj.Cliente.Codigo == 0) txtCliente.Text = string.Empty;
        }

        /// <summary>
        /// Uses `emptyIfZero` to blank a zero code, instead of overwriting the text afterwards as
        /// the other fill methods do.
        /// </summary>
        private void fillVendedor()
        {
            txtVendedor.Text = selObj.Vendedor.Codigo.emptyIfZero();
            lblVendedor__Nome.Label = selObj.Vendedor.Nome;
        }

        /// <summary>
        /// Shows who recorded the payment, labelling that employee by their `Apelido` rather than
        /// `Nome`.
        /// </summary>
        private void fillFuncionario()
        {
            txtFuncionarioQuitacao.EditValue = selObj.FuncionarioQuitacao.Codigo.emptyIfZero();
            lblFuncionarioQuitado.Label = selObj.FuncionarioQuitacao.Apelido;

        }

        private void callSearchCliente(string start_filtro)
        {
            // The search is limited to client-type records and opens with the receivables search
            // configuration.
            using (MibeVio.CRM.Cliente_SearchUI search = new MibeVio.CRM.Cliente_SearchUI(start_filtro, Cli_For.TIPO.C, Entity.Configs.Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.FIN_RECEBIVEIS))
            {
                bool? possibleSearchResult = search.ShowDialog();
                selObj.Cliente = search.selectedObject;
                fillCliente();
            }
        }

        private void callSearchVendedor(string start_filtro)
        {
            // The `true` flag and the MIBEVIO search kind are passed to the employee search; the
            // result becomes the salesperson.
            using (FuncionarioUI_Search search = new FuncionarioUI_Search(start_filtro, true, FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR.MIBEVIO))
            {
                bool? possibleSearchResult = search.ShowDialog();
                selObj.Vendedor = search.selectedObject;
                fillVendedor();
            }
        }

        private void txtCliente_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
            {
                callSearchCliente(txtCliente.Text);
            }
        }

        private void txtVendedor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchVendedor(txtVendedor.getStringValue());
        }

        /// <summary>
        /// Client codes are parsed as long, unlike the int codes of the other lookups. Empty or
        /// non-numeric text resets to a blank `Cli_For`.
        /// </summary>
        private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtCliente.Text))
            {
                long num;
                if (long.TryParse(txtCliente.Text, out num))
                    selObj.Cliente = BLL.Cli_ForBLL.get(txtCliente.getLongValue());
                else
                    selObj.Cliente = new Cli_For();
            }
            else
                selObj.Cliente = new Cli_For();
            fillCliente();
        }

        /// <summary>
        /// Unlike the other lookups, there is no empty or numeric check here: the field's int value
        /// goes straight to `FuncionarioBLL.get`.
        /// </summary>
        private void txtVendedor_LostFocus(object sender, RoutedEventArgs e)
        {
            selObj.Vendedor = FuncionarioBLL.get(txtVendedor.getIntValue());
            fillVendedor();
        }

        /// <summary>
        /// Opens the client registration window modally and takes its `selectedObject` as the
        /// receivable's client. Business-rule errors appear in the status bar.
        /// </summary>
        private void newCliente_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (MibeVio.CRM.ClienteUI option = new MibeVio.CRM.ClienteUI(close: true))
                {
                    option.ShowDialog();
                    this.selObj.Cliente = option.selectedObject;
                    this.fillCliente();
                }
            }
            catch (ExceptionFP exFP)
            {
                this.bStatus.Content = exFP.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void searchCliente_Click(object sender, RoutedEventArgs e) => callSearchCliente(txtCliente.getStringValue());

        private void searchVendedor_Click(object sender, RoutedEventArgs e) => callSearchVendedor(txtVendedor.getStringValue());
        #endregion


        #region Controle do Plano de Conta

        /// <summary>
        /// Besides the code and name, tints the plan group box with the plan's brush.
        /// </summary>
        private void fillPlano()
        {
            txtPlano.Text = selObj.Plano_Conta.Codigo.ToString();
            lblPlano__Nome.Label = selObj.Plano_Conta.Nome;
            gbxPlanoContaCor.Background = selObj.Plano_Conta.getBrush;
            if (selObj.Plano_Conta.Codigo == 0) txtPlano.Text = string.Empty;
        }

        private void callSearchPlano(string start_filtro)
        {
            // The search is restricted to type A plans in the receivables context.
            using (PlanoConta1UISearch search = new PlanoConta1UISearch(start_filtro, PlanoConta3.TIPO.A, Entity.Keys.TIPO.FinanceiroRecebiveis))
            {
                var possibleSearchResult = search.ShowDialog();
                selObj.Plano_Conta = search.selObject;
                fillPlano();
            }
        }

        private void txtPlano_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                callSearchPlano(txtPlano.Text);
            }
        }

        /// <summary>
        /// A typed code is looked up only among type A plans through `getTipo`. Non-numeric or
        /// empty text resets to a blank `PlanoConta1`.
        /// </summary>
        private void txtPlano_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtPlano.Text))
            {
                int num;
                if (int.TryParse(txtPlano.Text, out num))
                    selObj.Plano_Conta = BLL.PlanoConta1BLL.getTipo(txtPlano.getIntValue(), PlanoConta3.TIPO.A);
                else
                    selObj.Plano_Conta = new PlanoConta1();
            }
            else
                selObj.Plano_Conta = new PlanoConta1();
            fillPlano();
        }

        private void searchPlano_Click(object sender, RoutedEventArgs e)
        {
            callSearchPlano(txtPlano.Text);
        }

        #endregion

        #region Controlo de Admin CArtao
        /// <summary>
        /// The chosen administrator supplies the rate that `fillCalculeTotal` uses for the net
        /// value.
        /// </summary>
        private void callSearchAdmin_Cartao(string start_filtro)
        {
            using (AdministradoraCartaoUI_Search search = new AdministradoraCartaoUI_Search(start_filtro))
            {
                var possibleSearchResult = search.ShowDialog();
                selObj.AdministradoraCartao = search.selectedObject;
                fillAdminCartao();
            }
        }

        private void txtAdmin_Cartao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                callSearchAdmin_Cartao(txtAdmin_Cartao.Text);
            }
        }

        /// <summary>
        /// Numeric text is looked up as an administrator code. Anything else resets to a blank
        /// `AdministradoraCartao`, which has no rate for the net-value calculation.
        /// </summary>
        private void txtAdmin_Cartao_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            if (!string.IsNullOrEmpty(txtAdmin_Cartao.Text))
            {
                int num;
                if (int.TryParse(txtAdmin_Cartao.Text, out num))
                    selObj.AdministradoraCartao = BLL.AdministradoraCartaoBLL.get(int.Parse(txtAdmin_Cartao.Text));
                else
                    selObj.AdministradoraCartao = new AdministradoraCartao();
            }
            else
                selObj.AdministradoraCartao = new AdministradoraCartao();
            fillAdminCartao();
        }

        private void searchAdmin_Cartao_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            callSearchAdmin_Cartao(txtAdmin_Cartao.Text);
        }

        /// <summary>
        /// A code of 0 is displayed as empty.
        /// </summary>
        private void fillAdminCartao()
        {
            txtAdmin_Cartao.Text = selObj.AdministradoraCartao.Codigo.ToString();
            lblAdmin_Cartao__Nome.Label = selObj.AdministradoraCartao.Nome;
            if (selObj.AdministradoraCartao.Codigo == 0) txtAdmin_Cartao.Text = string.Empty;
        }
        #endregion

        #region Controlo de Cheque Banco
        private void callSearchBanco(string start_filtro)
        {
            using (BancoUI_Search search = new BancoUI_Search(start_filtro))
            {
                var possibleSearchResult = search.ShowDialog();
                selObj.Cheque_Banco = search.selectedObject;
                fillCheque_Banco();
            }
        }

        /// <summary>
        /// The status bar is cleared on every key press in the bank field, not only on the Down key
        /// that opens the search.
        /// </summary>
        private void txtBanco_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            bStatus.Content = string.Empty;
            if (e.Key == Key.Down)
            {
                callSearchBanco(txtBanco.Text);
            }
        }

        /// <summary>
        /// Numeric text is looked up as a bank code. Empty or non-numeric text resets to a blank
        /// `Banco`.
        /// </summary>
        private void txtBanco_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            if (!string.IsNullOrEmpty(txtBanco.Text))
            {
                int num;
                if (int.TryParse(txtBanco.Text, out num))
                    selObj.Cheque_Banco = BLL.BancoBLL.get(int.Parse(txtBanco.Text));
                else
                    selObj.Cheque_Banco = new Banco();
            }
            else
                selObj.Cheque_Banco = new Banco();
            fillCheque_Banco();
        }

        private void searchBanco_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            callSearchBanco(txtBanco.Text);
        }

        private void fillCheque_Banco()
        {
            txtBanco.Text = selObj.Cheque_Banco.Codigo.ToString();
            lblBanco__Nome.Label = selObj.Cheque_Banco.Nome;
            if (selObj.Cheque_Banco.Codigo == 0) txtBanco.Text = string.Empty;
        }
        #endregion

        #region Conta Corrente Boleto
        /// <summary>
        /// Opens the billing-account search on Down, filtering by the typed text.
        /// </summary>
        private void txtContaCorrenteBoleto_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            bStatus.Content = string.Empty;
            if (e.Key.Equals(Key.Down))
                callSearchContaCorrenteBoleto(txtContaCorrenteBoleto.DisplayText);
        }

        /// <summary>
        /// Validity is tested through `getIntValue().isNotZero()`, not TryParse, so text that
        /// yields 0 resets to a blank `ContaBancariaCarteira`.
        /// </summary>
        private void txtContaCorrenteBoleto_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            if (txtContaCorrenteBoleto.DisplayText.isNotEmpty())
            {
                if (txtContaCorrenteBoleto.getIntValue().isNotZero())
                    selObj.ContaCorrenteCarteira = ContaBancariaCarteiraBLL.get(txtContaCorrenteBoleto.getIntValue());
                else
                    selObj.ContaCorrenteCarteira = new ContaBancariaCarteira();
            }
            else
                selObj.ContaCorrenteCarteira = new ContaBancariaCarteira();
            fillContaCorrenteBoleto();
        }

        private void searchContaCorrenteBoleto_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            callSearchContaCorrenteBoleto(txtContaCorrenteBoleto.DisplayText);
        }

        private void callSearchContaCorrenteBoleto(string start_filtro)
        {
            using (ContaBancariaCarteiraUI_Search search = new ContaBancariaCarteiraUI_Search(start_filtro))
            {
                var possibleSearchResult = search.ShowDialog();
                selObj.ContaCorrenteCarteira = search.selectedObject;
                fillContaCorrenteBoleto();
            }
        }

        /// <summary>
        /// The code box is blank whenever the account has no Ide. The label shows "Carteira: …
        /// Convênio: …" only when a carteira value is present, otherwise it is empty.
        /// </summary>
        private void fillContaCorrenteBoleto()
        {
            if (selObj.ContaCorrenteCarteira.Ide.isEmpty())
                txtContaCorrenteBoleto.EditValue = string.Empty;
            else
                txtContaCorrenteBoleto.EditValue = selObj.ContaCorrenteCarteira.Codigo.ToString();
            if (selObj.ContaCorrenteCarteira.Carteira.isNotEmpty())
                lblContaCorrenteBoleto__Nome.Label = "Carteira: " + selObj.ContaCorrenteCarteira.Carteira +
                " Convênio: " + selObj.ContaCorrenteCarteira.Convenio;
            else
                lblContaCorrenteBoleto__Nome.Label = string.Empty;
        }
        #endregion
        /// <summary>
        /// Keyboard shortcuts: F2 saves and closes, F3 saves and stays open, F5 clears the form.
        /// </summary>
        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
                saveForm(true);
            else if (e.Key == Key.F3)
                saveForm(false);
            else if (e.Key == Key.F5)
                clearForm();
        }

        /// <summary>
        /// `saveForm` catches its own errors, so the print button is enabled even when the save
        /// failed. `btnImprimir_Click` still checks the Ide before printing.
        /// </summary>
        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e)
        {
            saveForm(false);
            btnImprimir.IsEnabled = true;
        }

        /// <summary>
        /// Generates the boleto HTML for a saved record and shows it in a non-modal output window.
        /// An unsaved record or an empty HTML result only sets the status message.
        /// </summary>
        private void btnImprimir_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                if (selObj.Ide.isNotEmpty())
                {
                    var x = String.Empty;
                    x = Financeiro_ContaBLL.genHTMLBoleto(selObj);
                    if (x.isNotEmpty())
                    {
                        var saidaUI_Boletos = new SaidaUI_Boletos(selObj, x);
                        saidaUI_Boletos.Show();
                    }
                    else
                        bStatus.Content = "Boletos não encontrados";
                }
                else
                    bStatus.Content = "Boletos não encontrados";
            }
            catch (ExceptionFP exFP)
            {
                // Here the status bar shows the exception's `Message` rather than
                // `getExceptionMessage()`.
                bStatus.Content = exFP.Message;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Reloads the record by Ide with `Financeiro_ContaBLL.get` and opens the linked-accounts
        /// window modally. The dialog's result is not used, and any exception opens a message box.
        /// </summary>
        private void BtnHistorico_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (Financeiro_ContaUI_Link link = new Financeiro_ContaUI_Link(Financeiro_ContaBLL.get(this.selObj.Ide), Keys.TIPO.FinanceiroRecebiveis))
                {
                    bool? nextConta = link.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
    }
}
