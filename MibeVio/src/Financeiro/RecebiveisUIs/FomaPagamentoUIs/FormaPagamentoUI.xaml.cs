/*
 * Shows and edits one payment-method record held in obj, using DevExpress editors. Both
 * constructors build the window and run clearForm, then fillForm copies a saved record into the
 * controls, and saveForm copies the controls back into obj and persists it through
 * FormaPagamentoBLL. Combo handlers for usage, type, installment type, interval and behavior show
 * or hide field groups, and they regenerate obj.Parcela when notSkipForFillForm is true. The bank,
 * wallet, card-administrator and current-account regions share one pattern: a search dialog or a
 * code lookup on lost focus hands an entity to a fill method, which stores it on obj and shows its
 * code and name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using Entity;
using Util;
using Util.Extensions;
using BLL;
using Util.CustomClasses;

namespace MibeVio.Financeiro.RecebiveisUIs.FomaPagamentoUIs
{
    /// <summary>
    /// Interaction logic for FormaPagamentoUI.xaml
    /// </summary>
    public partial class FormaPagamentoUI
    {
        /// <summary>
        /// Record being edited; the fill methods write into it, saveForm persists it, and clearForm
        /// replaces it with a new instance.
        /// </summary>
        FormaPagamento obj = new FormaPagamento();
        /// <summary>
        /// The single blank LayoutImpressao stays at index 0, so clearForm's SelectedIndex 0
        /// selects no layout; the loaded tickets are appended after it.
        /// </summary>
        private List<LayoutImpressao> listTickets = new List<LayoutImpressao>() { new LayoutImpressao() };
        private List<TabelaPreco> listTabelaPreco = new List<TabelaPreco>();
        /// <summary>
        /// Set to false while fillForm copies stored values, so alteraCamposVisiveis keeps obj's
        /// linked entities and createFormaPagamentoParcela keeps the stored installments when
        /// selection handlers run during filling.
        /// </summary>
        public bool notSkipForFillForm = true;

        public FormaPagamentoUI()
        {
            initializeWindow();
            fillForm();
        }

        /// <summary>
        /// initializeWindow calls clearForm, which replaces obj, so the passed record is assigned
        /// only afterwards; a record with no active installments gets them generated from the
        /// filled controls.
        /// </summary>
        public FormaPagamentoUI(FormaPagamento forma_Pagamento)
        {
            initializeWindow();
            this.obj = forma_Pagamento;
            fillForm();
            if (!obj.ParcelaOnlyAtivo.Any())
                createFormaPagamentoParcela();
        }

        /// <summary>
        /// Order matters: the controls must exist before the access checks and logging, cmbTipo
        /// needs its items from adicionaItens and the combos need their lists before clearForm
        /// selects index 0, and alteraCamposVisiveis runs last so the layout matches the cleared
        /// defaults.
        /// </summary>
        private void initializeWindow()
        {
            InitializeComponent();
            App.valCurrentUserActive(Login.get.TipoSerial);
            CommonBLL.verifBlockedByModoBridge();
            adicionaItens();
            CommonBLL.valPermissao(Tela.Forma_Pagamento, Tipo.NAV);
            LogBLL.save(Tipo.NAV, Tela.Forma_Pagamento.logAcessou(), Tela.Forma_Pagamento);
            listTickets.AddRange(LayoutImpressaoBLL.listTicket(LayoutImpressao.TIPO_IMPRESSAO_TICKET.ABERTURA_VENDA));
            cbTipoImpressaoTicket.ItemsSource = listTickets;
            cbTipoImpressaoTicket.RefreshData();
            cbJurosTipo.ItemsSource = FormaPagamentoParcela.createEnumTipoJuros();
            listTabelaPreco = TabelaPrecoBLL.listAll(false, false, true);
            // Blank price table at index 0 means no table; clearForm selects it and saveForm then
            // stores that blank entry's Ide.
            listTabelaPreco.Insert(0, new TabelaPreco());
            cbxTabela.ItemsSource = listTabelaPreco;
            cbxTabela.RefreshData();

            clearForm();
            alteraCamposVisiveis();

            // A class handler applies to every TextEdit in the application, not only this window's
            // editors; BeginInvoke delays SelectAll until focus handling has finished, so the
            // focused editor ends with all of its text selected.
            EventManager.RegisterClassHandler(typeof(TextEdit), UIElement.GotFocusEvent,
                    new RoutedEventHandler(delegate (object s, RoutedEventArgs e) {
                        var box = (TextEdit)s;
                        box.Dispatcher.BeginInvoke(new SimpleDelegate(box.SelectAll));
                    }));
        }

        /// <summary>
        /// Returns to a new record: lookup codes and description are emptied, checkboxes unchecked,
        /// combos set to their first item, money fields set to 0 and the day, interval, split,
        /// maximum and TEF-copy counts set to 1.
        /// </summary>
        private void clearForm()
        {
            obj = new FormaPagamento();
            txtCodigo.Text =
            txtContaBancaria__Codigo.Text =
            txtAdministradoraCartao__Codigo.Text =
            txtBanco__Codigo.Text =
            txtContaBancariaCarteira__Codigo.Text =
            txtDescricao.Text = string.Empty;

            chkEntrada.IsChecked =
            chkSolicitarCliente.IsChecked =
            chkSelfSendCfe.IsChecked =
            chkSelf_Send_NFCe.IsChecked =
            chkTicketAutomatico.IsChecked =
            chkInativo.IsChecked =
            chkSolicitarAutorizacao.IsChecked =
            chkUsarComoEntrada.IsChecked =
            chkTEF.IsChecked =
            chkFinanciamentoAdministradora.IsChecked = false;

            cbTipoImpressaoTicket.SelectedIndex =
            cmbTipo.SelectedIndex =
            cmbTipoIntervalo.SelectedIndex =
            cbParc_Tipo.SelectedIndex =
            cbxTabela.SelectedIndex =
            cmbUtilizarEm.SelectedIndex = 0;

            txtValorMinimo.EditValue = txtEntradaPercMinimo.EditValue = 0M;
            txtDiaBase.EditValue = txtIntervalo.EditValue =
            txtDividirEm.EditValue = txtParcelaQtdeMax.EditValue = txtViasTef.EditValue = 1;
            txtDescricao.Focus();
        }

        /// <summary>
        /// Runs only for a record with a non-empty Ide, so a new FormaPagamento leaves the cleared
        /// controls as they are.
        /// </summary>
        private void fillForm()
        {
            if (obj.Ide.isNotEmpty())
            {
                notSkipForFillForm = false;
                txtAdministradoraCartao__Codigo.Text = obj.AdministradoraCartao__Codigo.ToString();
                lblAdminstradorCartao__Nome.Label = obj.AdministradoraCartao.Nome;
                txtBanco__Codigo.Text = obj.Banco__Codigo.ToString();
                lblBanco__Nome.Label = obj.Banco.Nome;
                // Shows the wallet code and only the Carteira text, while
                // fillContaBancariaCarteira also adds the Convênio.
                txtContaBancariaCarteira__Codigo.Text = obj.ContaBancariaCarteira.Codigo.ToString();
                lblContaBancariaCarteira__Nome.Label = obj.ContaBancariaCarteira.Carteira;
                txtDescricao.Text = obj.Descricao;
                txtDiaBase.Text = obj.DiaBase.ToString();
                txtIntervalo.Text = obj.Intervalo.ToString();
                txtEntradaPercMinimo.EditValue = obj.EntradaPercMinimo;

                // Where it is used is selected first, because changing it rebuilds the type items
                // and drops the selected type, which the type handler then copies into obj.Tipo.
                var tipo = obj.Tipo;
                cmbUtilizarEm.selectIndexFromStringValue(obj.UtilizarEm.ToString());
                cmbTipo.selectIndexFromStringValue(tipo.ToString());
                cbParc_Tipo.selectIndexFromStringValue(obj.TipoParcelamento.ToString());
                cmbTipoIntervalo.selectIndexFromStringValue(obj.TipoIntervalo.ToString());

                txtDividirEm.Text = obj.DividirEm.ToString();
                chkEntrada.IsChecked = obj.ComEntradaObrigatoria;
                chkSolicitarCliente.IsChecked = obj.SolicitarCliente;
                chkSelf_Send_NFCe.IsChecked = obj.SelfSendNfce;
                chkSelfSendCfe.IsChecked = obj.SelfSendCfe;
                chkTicketAutomatico.IsChecked = obj.TicketAutomatico;
                chkInativo.IsChecked = obj.Inativo;
                chkTEF.IsChecked = obj.UtilizarTef;
                txtViasTef.EditValue = obj.ViasTef;

                // Stores the same account back on obj and leaves the code box blank when its Ide
                // is empty.
                fillContaCorrente(obj.ContaBancaria);

                // Matches the price table by Ide; when no entry matches, a new TabelaPreco is
                // assigned.
                cbxTabela.SelectedItem = listTabelaPreco.FirstOrDefault(i => i.Ide.Equals(obj.TabelaPreco__Ide)) ?? new TabelaPreco();
                txtValorMinimo.EditValue = obj.ValorMinimoAceito;

                cbComportamento.selectIndexFromIntValue(obj.Comportamento);
                // Only toggles visibility, so the stored DividirEm and ParcelaQtdeMax keep their
                // values; fillComportamentoChanged would force one of them to 1.
                fillOnlyVisualComportamentoChanged();

                txtParcelaQtdeMax.EditValue = obj.ParcelaQtdeMax;
                chkUsarComoEntrada.IsChecked = obj.UsarComoEntrada;
                chkFinanciamentoAdministradora.IsChecked = obj.FinanciadoAdministradora;
                chkSolicitarAutorizacao.IsChecked = obj.SolicitarAutorizacao;
                txtCodigo.EditValue = obj.Codigo;

                // Re-enabled before showing the grid; fillFormaPagamentoParcela only binds
                // obj.ParcelaOnlyAtivo and does not regenerate it.
                notSkipForFillForm = true;
                fillFormaPagamentoParcela();
                // The ticket layout is selected only when the stored Ide is in the loaded list;
                // otherwise the combo keeps its current selection.
                if (listTickets.Any(i => i.Ide.Equals(obj.LayoutTicket.Ide)))
                    cbTipoImpressaoTicket.SelectedItem = listTickets.FirstOrDefault(i => i.Ide.Equals(obj.LayoutTicket.Ide));
            }
        }

        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            saveForm(true);
        }
        /// <summary>
        /// Copies every control into obj and persists it. On success it shows a status message and
        /// closes when close is true. Any exception is shown in the status bar, the window stays
        /// open, and obj keeps the values copied before the failure.
        /// </summary>
        private void saveForm(bool close)
        {
            try
            {
                obj.ComEntradaObrigatoria = chkEntrada.IsChecked.Value;
                obj.SolicitarCliente = chkSolicitarCliente.IsChecked.Value;
                obj.SelfSendNfce = chkSelf_Send_NFCe.IsChecked.Value;
                obj.SelfSendCfe = chkSelfSendCfe.IsChecked.Value;
                obj.TicketAutomatico = chkTicketAutomatico.IsChecked.Value;
                obj.Inativo = chkInativo.IsChecked.Value;

                obj.Descricao = txtDescricao.DisplayText;
                obj.DiaBase = txtDiaBase.getIntValue();
                obj.DividirEm = txtDividirEm.getIntValue();
                obj.Intervalo = txtIntervalo.getIntValue();
                obj.EntradaPercMinimo = txtEntradaPercMinimo.getDecimalValue();

                obj.Tipo = cmbTipo.getIntValue();
                obj.TipoParcelamento = cbParc_Tipo.getStringValue();
                obj.TipoIntervalo = cmbTipoIntervalo.getStringValue();
                obj.UtilizarEm = cmbUtilizarEm.getStringValue();
                obj.UtilizarTef = chkTEF.IsChecked.Value;
                obj.ViasTef = txtViasTef.getIntValue();
                // No selection is saved as a new, empty LayoutImpressao rather than null.
                obj.LayoutTicket = cbTipoImpressaoTicket.SelectedItem != null ? (LayoutImpressao)cbTipoImpressaoTicket.SelectedItem : new LayoutImpressao();

                obj.Comportamento = cbComportamento.getIntValue();
                obj.ParcelaQtdeMax = txtParcelaQtdeMax.getIntValue();
                // A null selection is saved as Guid.Empty.
                obj.TabelaPreco__Ide = ((TabelaPreco)cbxTabela.SelectedItem)?.Ide ?? Guid.Empty;
                obj.ValorMinimoAceito = txtValorMinimo.getDecimalValue();
                obj.UsarComoEntrada = chkUsarComoEntrada.IsChecked.Value;
                obj.FinanciadoAdministradora = chkFinanciamentoAdministradora.IsChecked.Value;
                obj.SolicitarAutorizacao = chkSolicitarAutorizacao.IsChecked.Value;
                obj.Codigo = txtCodigo.DisplayText;

                FormaPagamentoBLL.saveAndValidePermissaoLogTransaction(obj);
                bStatus.Content = "Gravado com sucesso!";
                if (close)
                    Close();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e)
        {
            saveForm(false);
        }

        private void btnNovo_Click(object sender, RoutedEventArgs e)
        {
            clearForm();
        }

        /// <summary>
        /// F2, F3 and F5 do the same as the Save, Save-and-continue and New buttons.
        /// </summary>
        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F2))
                saveForm(true);
            else if (e.Key.Equals(Key.F3))
                saveForm(false);
            else if (e.Key.Equals(Key.F5))
                clearForm();
        }
        #region Banco
        /// <summary>
        /// Opens a modal bank search seeded with the code box text; once it closes, its
        /// selectedObject goes to RetornoBanco, and the using block disposes the dialog.
        /// </summary>
        private void callSearchBanco(string start_filtro)
        {
            using (var frmBanco_Busca = new BancoUIs.BancoUI_Search(txtBanco__Codigo.Text))
            {
                frmBanco_Busca.ShowDialog();
                RetornoBanco(frmBanco_Busca.selectedObject);
            }
        }

        /// <summary>
        /// Stores the bank on obj and shows its code and name; a Codigo of 0 blanks the code box
        /// but the name label still shows Nome. selectedObject is dereferenced, so callers must
        /// pass an object.
        /// </summary>
        private void RetornoBanco(Entity.Banco selectedObject)
        {
            obj.Banco = selectedObject;
            txtBanco__Codigo.Text = obj.Banco.Codigo.ToString();
            lblBanco__Nome.Label = obj.Banco.Nome;

            if (selectedObject.Codigo == 0)
                txtBanco__Codigo.Text = string.Empty;
        }


        private void searchBanco_Click(object sender, RoutedEventArgs e)
        {
            callSearchBanco(txtBanco__Codigo.Text);
        }

        private void searchBanco_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                callSearchBanco(txtBanco__Codigo.Text);
        }

        /// <summary>
        /// Opens the bank registration window and adopts whatever bank it returns as
        /// selectedObject.
        /// </summary>
        private void newBando_Click(object sender, RoutedEventArgs e)
        {
            var ctrl = new BancoUIs.BancoUI();
            ctrl.ShowDialog();
            RetornoBanco(ctrl.selectedObject);
        }


        /// <summary>
        /// A non-numeric code leaves result at 0, so "abc" looks up BancoBLL.get(0), while "12"
        /// looks up 12; the int.Parse repeats what TryParse already produced.
        /// </summary>
        private void txtCodBanco_LostFocus(object sender, RoutedEventArgs e)
        {
            int result;
            if (int.TryParse(txtBanco__Codigo.Text, out result))
                result = int.Parse(txtBanco__Codigo.Text);
            RetornoBanco(BancoBLL.get(result));
        }

        /// <summary>
        /// Spinning down opens the search instead; Handled stops the editor from also changing the
        /// value.
        /// </summary>
        private void txtCodBanco_Spin(object sender, SpinEventArgs e)
        {
            if (!e.IsSpinUp)
            {
                callSearchBanco(txtBanco__Codigo.Text);
                e.Handled = true;
            }
        }
        #endregion

        #region Carteira
        private void callSearchCarteira(string start_filtro)
        {
            using (var frmCarteira_Busca = new ContaBancariaUIs.ContaBancariaCarteiraUI_Search(txtContaBancariaCarteira__Codigo.Text))
            {
                frmCarteira_Busca.ShowDialog();
                fillContaBancariaCarteira(frmCarteira_Busca.selectedObject);
            }
        }

        /// <summary>
        /// Emptiness is judged by Ide rather than Codigo; an empty wallet clears both the code box
        /// and the label.
        /// </summary>
        private void fillContaBancariaCarteira(Entity.ContaBancariaCarteira selectedObject)
        {
            obj.ContaBancariaCarteira = selectedObject;
            txtContaBancariaCarteira__Codigo.Text = obj.ContaBancariaCarteira.Codigo.ToString();
            // Builds, for wallet "17" and agreement "123", the label "Carteira: 17 - Convênio:
            // 123".
            lblContaBancariaCarteira__Nome.Label = "Carteira: " + obj.ContaBancariaCarteira.Carteira + " - Convênio: " + obj.ContaBancariaCarteira.Convenio;

            if (obj.ContaBancariaCarteira.Ide.isEmpty())
            {
                txtContaBancariaCarteira__Codigo.Text = string.Empty;
                lblContaBancariaCarteira__Nome.Label = string.Empty;
            }
        }

        private void searchCarteira_Click(object sender, RoutedEventArgs e)
        {
            callSearchCarteira(txtContaBancariaCarteira__Codigo.Text);
        }

        private void searchCarteira_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                callSearchCarteira(txtContaBancariaCarteira__Codigo.Text);
        }

        private void txtCodCarteira_LostFocus(object sender, RoutedEventArgs e)
        {
            fillContaBancariaCarteira(ContaBancariaCarteiraBLL.get(txtContaBancariaCarteira__Codigo.getIntValue()));
        }

        private void txtCodCarteira_Spin(object sender, SpinEventArgs e)
        {
            if (!e.IsSpinUp)
            {
                callSearchCarteira(txtContaBancariaCarteira__Codigo.Text);
                e.Handled = true;
            }
        }
        #endregion        

        #region AdmCartao
        /// <summary>
        /// Same dialog pattern as the bank search, seeded with start_filtro.
        /// </summary>
        private void callSearchAdmCartao(string start_filtro)
        {
            using (var ctrl = new AdministradoraCartaoUIs.AdministradoraCartaoUI_Search(start_filtro))
            {
                ctrl.ShowDialog();
                fillAdministadoraCartao(ctrl.selectedObject);
            }
        }
        /// <summary>
        /// Same rules as RetornoBanco: a Codigo of 0 blanks only the code box, and selectedObject
        /// must not be null.
        /// </summary>
        private void fillAdministadoraCartao(Entity.AdministradoraCartao selectedObject)
        {
            obj.AdministradoraCartao = selectedObject;
            txtAdministradoraCartao__Codigo.Text = obj.AdministradoraCartao.Codigo.ToString();
            lblAdminstradorCartao__Nome.Label = obj.AdministradoraCartao.Nome;
            if (selectedObject.Codigo == 0)
                txtAdministradoraCartao__Codigo.Text = string.Empty;
        }

        private void searchAdmCartao_Click(object sender, RoutedEventArgs e)
        {
            callSearchAdmCartao(txtAdministradoraCartao__Codigo.Text);
        }

        private void txtCodAdmCartao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                callSearchAdmCartao(txtAdministradoraCartao__Codigo.Text);
        }

        private void txtCodAdmCartao_LostFocus(object sender, RoutedEventArgs e)
        {
            fillAdministadoraCartao(AdministradoraCartaoBLL.get(txtAdministradoraCartao__Codigo.getIntValue()));
        }

        private void txtCodAdmCartao_Spin(object sender, SpinEventArgs e)
        {
            if (!e.IsSpinUp)
            {
                callSearchAdmCartao(txtAdministradoraCartao__Codigo.Text);
                e.Handled = true;
            }
        }

        private void newAdmCartao_Click(object sender, RoutedEventArgs e)
        {
            var ctrl = new AdministradoraCartaoUIs.AdministradoraCartaoUI();
            ctrl.ShowDialog();
            fillAdministadoraCartao(ctrl.selectedObject);
        }
        #endregion
        #region ContaCorrente
        private void callSearchContaCorrente(string start_filtro)
        {
            using (var ctrl = new ContaBancariaUIs.ContaBancariaUISearch(start_filtro))
            {
                ctrl.ShowDialog();
                fillContaCorrente(ctrl.selectedObject);
            }
        }
        /// <summary>
        /// Unlike the other lookups, this search opens on the Down key, not Return; any key press
        /// clears the status text first.
        /// </summary>
        private void txtContaCorrente_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            bStatus.Content = string.Empty;

            if (e.Key.Equals(Key.Down))
                callSearchContaCorrente(txtContaBancaria__Codigo.Text);
        }

        /// <summary>
        /// The code box is blank when the account's Ide is empty; the label shows Nome in every
        /// case.
        /// </summary>
        private void fillContaCorrente(ContaBancaria contaBancaria)
        {
            obj.ContaBancaria = contaBancaria;
            txtContaBancaria__Codigo.EditValue = obj.ContaBancaria.Ide.isNotEmpty() ? obj.ContaBancaria.Codigo.ToString() : string.Empty;
            lblContaBancaria__Nome.Label = obj.ContaBancaria.Nome;
        }

        private void txtContaCorrente_LostFocus(object sender, RoutedEventArgs e)
        {
            fillContaCorrente(ContaBancariaBLL.get(txtContaBancaria__Codigo.getIntValue()));
        }

        private void searchContaCorrente_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            callSearchContaCorrente(txtContaBancaria__Codigo.Text);
        }
        #endregion

        /// <summary>
        /// Records the new type on obj before rebuilding the layout; failures appear in the status
        /// bar with the complete message.
        /// </summary>
        private void cmbTipo_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                obj.Tipo = cmbTipo.getIntValue();
                alteraCamposVisiveis();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }


        /// <summary>
        /// Collapses every optional group, then shows the groups for the selected type: 2 card
        /// administrator, TEF and installment type; 3 bank; 4 installment type plus wallet for
        /// boleto; 7 current account. Types 1 and 5 show nothing extra. Installments are
        /// regenerated at the end.
        /// </summary>
        private void alteraCamposVisiveis()
        {
            litTipoParcelamento.Visibility =
            litAdminCartao.Visibility =
            llyAdminCartao.Visibility =
            gpbAdminstradorCartao__Nome.Visibility =
            litBanco.Visibility =
            gpbBanco__Nome.Visibility =
            litCarteira.Visibility =
            gpbContaBancariaCarteira__Nome.Visibility =
            litTipointervalo.Visibility =
            litDiaBase.Visibility =
            litIntervalo.Visibility =
            litTEF.Visibility =
            litContaCorrente.Visibility =
            gpbContaBancaria__Nome.Visibility =
            lygTipoParcelamento.Visibility = Visibility.Collapsed;


            if (notSkipForFillForm)
            {
                // Outside fillForm, changing the type discards the previously chosen bank, card
                // administrator, account and wallet, and it resets the installment type to
                // PARCELADO's description, so the fill calls below show blanks.
                obj.AdministradoraCartao = new AdministradoraCartao();
                obj.Banco = new Entity.Banco();
                obj.ContaBancaria = new ContaBancaria();
                obj.ContaBancariaCarteira = new ContaBancariaCarteira();
                obj.TipoParcelamento = Financeiro_Conta.TIPO_CONTA.PARCELADO.toStringDescription();
            }

            switch (cmbTipo.getIntValue())
            {
                case 2:
                    litAdminCartao.Visibility =
                    llyAdminCartao.Visibility =
                    gpbAdminstradorCartao__Nome.Visibility =
                    lygTipoParcelamento.Visibility =
                    litTEF.Visibility = Visibility.Visible;
                    fillAdministadoraCartao(obj.AdministradoraCartao);
                    fillComportamentoChanged();
                    break;
                case 3:
                    litBanco.Visibility =
                    gpbBanco__Nome.Visibility = Visibility.Visible;
                    RetornoBanco(obj.Banco);
                    visibilidadeParcelados();
                    break;
                case 4:
                    litTipoParcelamento.Visibility = Visibility.Visible;
                    visibilidadeParcelados();

                    // Reads the boleto choice from the cbParc_Tipo combo, not from
                    // obj.TipoParcelamento.
                    if (cbParc_Tipo.getStringValue().Equals(Financeiro_Conta.TIPO_CONTA.BOLETO_BANCARIO.toStringDescription()))
                    {
                        litCarteira.Visibility =
                        gpbContaBancariaCarteira__Nome.Visibility = Visibility.Visible;
                        fillContaCorrente(obj.ContaBancaria);
                        fillContaBancariaCarteira(obj.ContaBancariaCarteira);
                    }
                    break;
                case 7:
                    litContaCorrente.Visibility =
                    gpbContaBancaria__Nome.Visibility = Visibility.Visible;
                    fillContaCorrente(obj.ContaBancaria);
                    break;
            }

            createFormaPagamentoParcela();
        }
        /// <summary>
        /// Binds only active installments to the grid.
        /// </summary>
        private void fillFormaPagamentoParcela()
        {
            gridParcela.ItemsSource = obj.ParcelaOnlyAtivo;
            gridParcela.RefreshData();
        }
        /// <summary>
        /// Rebuilds obj.Parcela from obj, the behavior, the divide-into count and the maximum
        /// count, and rebinds the grid. While notSkipForFillForm is false this does nothing, so
        /// stored installments survive fillForm.
        /// </summary>
        private void createFormaPagamentoParcela()
        {
            if (notSkipForFillForm)
            {
                obj.Parcela = FormaPagamentoParcelaBLL.createParcelas(obj, cbComportamento.getIntValue(), txtDividirEm.getIntValue(), txtParcelaQtdeMax.getIntValue());
                fillFormaPagamentoParcela();
            }
        }

        /// <summary>
        /// Shows the interval type and the installment group, then a monthly interval shows the
        /// base-day field and any other interval shows the interval field. fillComportamentoChanged
        /// may reset the counts and regenerate installments.
        /// </summary>
        private void visibilidadeParcelados()
        {
            //VISIBILIDADE PARA CRIAR PARCELAS
            litDiaBase.Visibility =
            litIntervalo.Visibility = Visibility.Collapsed;

            litTipointervalo.Visibility =
            lygTipoParcelamento.Visibility = Visibility.Visible;

            fillComportamentoChanged();

            if (cmbTipoIntervalo.getStringValue().Equals(FormaPagamento.TIPO_INTERVALO.MENSAL.toStringDescription()))
                litDiaBase.Visibility = Visibility.Visible;
            else
                litIntervalo.Visibility = Visibility.Visible;
        }

        private void cmbTipoIntervalo_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            visibilidadeParcelados();
        }

        /// <summary>
        /// Reruns the whole layout, so outside fillForm changing the installment type also resets
        /// obj's linked entities.
        /// </summary>
        private void cbParc_Tipo_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            alteraCamposVisiveis();
        }

        private void cmbUtilizarEm_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            adicionaItens();
        }

        /// <summary>
        /// Clearing the items drops the current type selection. Dinheiro (1) and Parcelado (4) are
        /// always offered; usage "E" adds Cartão (2), Cheque (3), Crédito Cliente (5) and Conta
        /// Bancária (7).
        /// </summary>
        private void adicionaItens()
        {
            cmbTipo.Items.Clear();
            cmbTipo.Items.Add(new ItemCombobox { Text = "Dinheiro", Value = "1" });
            cmbTipo.Items.Add(new ItemCombobox { Text = "Parcelado", Value = "4" });
            if (cmbUtilizarEm.getStringValue().Equals("E"))
            {
                cmbTipo.Items.Add(new ItemCombobox { Text = "Cartão", Value = "2" });
                cmbTipo.Items.Add(new ItemCombobox { Text = "Cheque", Value = "3" });
                cmbTipo.Items.Add(new ItemCombobox { Text = "Crédito Cliente", Value = "5" });
                cmbTipo.Items.Add(new ItemCombobox { Text = "Conta Bancária", Value = "7" });
            }
        }

        /// <summary>
        /// DIVIDIR shows only the maximum-count field and PARCELAR only the divide-into field; any
        /// other behavior hides both.
        /// </summary>
        private void fillOnlyVisualComportamentoChanged()
        {
            litParcelaQtdeMax.Visibility =
            lyiDividirEm.Visibility = Visibility.Collapsed;
            if (cbComportamento.getIntValue().Equals(FormaPagamento.COMPORTAMENTO.DIVIDIR.toInt()))
                litParcelaQtdeMax.Visibility = Visibility.Visible;
            else if (cbComportamento.getIntValue().Equals(FormaPagamento.COMPORTAMENTO.PARCELAR.toInt()))
                lyiDividirEm.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Types other than PARCELADO and CHEQUE force both counts to 1, and the behavior then sets
        /// the hidden count to 1. For example, Parcelado with DIVIDIR, DividirEm 3 and maximum 6
        /// becomes DividirEm 1 and maximum 6 before the installments are regenerated.
        /// </summary>
        private void fillComportamentoChanged()
        {
            fillOnlyVisualComportamentoChanged();

            if (!cmbTipo.getIntValue().Equals(FormaPagamento.TIPO_FORMA_PAGAMENTO.PARCELADO.toInt())
                && !cmbTipo.getIntValue().Equals(FormaPagamento.TIPO_FORMA_PAGAMENTO.CHEQUE.toInt()))
                txtDividirEm.EditValue =
                txtParcelaQtdeMax.EditValue = 1;

            if (cbComportamento.getIntValue().Equals(FormaPagamento.COMPORTAMENTO.DIVIDIR.toInt()))
                txtDividirEm.EditValue = 1;
            else if (cbComportamento.getIntValue().Equals(FormaPagamento.COMPORTAMENTO.PARCELAR.toInt()))
                txtParcelaQtdeMax.EditValue = 1;

            createFormaPagamentoParcela();
        }

        private void cbComportamento_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            fillComportamentoChanged();
        }

        /// <summary>
        /// Checks only the JurosValor and JurosPerc cells: null, non-decimal or negative values are
        /// rejected with the same message, and zero is accepted, so "-0.5" and "abc" both fail.
        /// </summary>
        private void tableView1_ValidateCell(object sender, DevExpress.Xpf.Grid.GridCellValidationEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                if (e.Column.FieldName.Equals("JurosValor") || e.Column.FieldName.Equals("JurosPerc"))
                {
                    decimal valor;
                    if ((e.Value == null || !decimal.TryParse(e.Value.ToString(), out valor)) ||
                        decimal.Parse(e.Value.ToString()) < 0.0000M)
                    {
                        e.IsValid = false;
                        e.ErrorContent = "Este valor não pode ser negativo";
                    }
                }
            }
            catch(Exception ex)
            {
                // On an unexpected error the row edit is cancelled and the message is shown in a
                // dialog.
                tableView1.CancelRowEdit();
                MessageBox.Show(ex.getExceptionMessage());
            }            
        }

        /// <summary>
        /// The minimum entry percent is editable only while the box is checked. Unchecking resets
        /// it to 0, and checking clears chkUsarComoEntrada, so the two options cannot both be on.
        /// </summary>
        private void chkEntrada_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            txtEntradaPercMinimo.IsEnabled = (sender as CheckEdit).IsChecked.Value;
            if (!(sender as CheckEdit).IsChecked.Value)
                txtEntradaPercMinimo.EditValue = 0M;
            else
                chkUsarComoEntrada.IsChecked = false;
        }

        /// <summary>
        /// Only checking acts: it clears chkEntrada and disables and zeroes the minimum percent.
        /// Unchecking changes nothing.
        /// </summary>
        private void chkUsarComoEntrada_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if ((sender as CheckEdit).IsChecked.Value)
            {
                chkEntrada.IsChecked =
                txtEntradaPercMinimo.IsEnabled = false;
                txtEntradaPercMinimo.EditValue = 0M;
            }
        }

        /// <summary>
        /// Regenerates installments on every key release, so typing a count rebuilds them once per
        /// keystroke.
        /// </summary>
        private void txtDividirEm_KeyUp(object sender, KeyEventArgs e)
        {
            createFormaPagamentoParcela();
        }

        private void txtParcelaQtdeMax_KeyUp(object sender, KeyEventArgs e)
        {
            createFormaPagamentoParcela();
        }

        /// <summary>
        /// Turning TEF on resets the copy count to 1 and shows it; turning it off only hides the
        /// field and keeps the value.
        /// </summary>
        private void ChkTEF_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if ((sender as CheckEdit).IsChecked.Value)
            {
                txtViasTef.EditValue = 1;
                llyViasTef.Visibility = Visibility.Visible;
            }
            else
                llyViasTef.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Acts only while the code box is editable: it fills in the next code from
        /// FormaPagamentoBLL and moves focus to the description.
        /// </summary>
        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            if (txtCodigo.IsEnabled)
            {
                txtCodigo.EditValue = FormaPagamentoBLL.nextCodigo();
                txtDescricao.Focus();
            }
        }

        /// <summary>
        /// Signature used to queue TextEdit.SelectAll through the dispatcher.
        /// </summary>
        private delegate void SimpleDelegate();
    }
}
