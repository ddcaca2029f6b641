/*
 * Builds and saves a batch of payable Financeiro_Conta entries from a single form. The user picks
 * a Filial, a Cli_For, a Despesa account plan and a cost centre, either by typing a code or
 * through search dialogs; each pick is kept in a sel* field and shown by its fill method.
 * callGerar copies those picks and the header fields into a template entry and hands it to
 * Financeiro_ContaBLL.genContasPagar, which returns the instalments stored in contas and shown in
 * the grid. saveForm writes contas in one call and then locks generation and grid editing until
 * clearLancamentos or clearForm unlocks them.
 */
using BLL;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Entity;
using MibeVio.CRM;
using MibeVio.Financeiro.CentroCustoUIs;
using MibeVio.Configuracoes;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Util;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Financeiro.ContaPagarUIs
{
    public partial class ContaPagarGerarLancUI
    {
        public void Dispose()
        {
        }

        /// <summary>
        /// Lets TextEdit.SelectAll be queued on the dispatcher by the focus handler in the
        /// constructor.
        /// </summary>
        private delegate void SimpleDelegate();

        #region variaveis

        /// <summary>
        /// Each selection starts as an empty entity so the fill methods can read Codigo and Nome
        /// before anything is chosen; a Codigo of zero is treated as no selection.
        /// </summary>
        private Filial selFilial = new Filial();
        private Cli_For selCliente = new Cli_For();
        private PlanoConta1 selPlanoConta = new PlanoConta1();
        private CentroCusto selCentroCusto = new CentroCusto();
        /// <summary>
        /// Replaced rather than cleared by clearLancamentos and callGerar, so the grid shows the
        /// new list only after fillParcelas rebinds it.
        /// </summary>
        public List<Financeiro_Conta> contas = new List<Financeiro_Conta>();

        #endregion

        #region construtor e carregamento
        public ContaPagarGerarLancUI()
        {
            initializeWindow();

            // A class handler applies to every TextEdit of the application, not only to this
            // window. BeginInvoke delays SelectAll until the focus event has been handled, so the
            // whole text ends up selected when a field gains focus.
            EventManager.RegisterClassHandler(typeof(TextEdit), GotFocusEvent,
                new RoutedEventHandler((s, e) =>
                {
                    var textbox = (TextEdit)s;
                    Dispatcher.BeginInvoke(new SimpleDelegate(textbox.SelectAll));
                }));
        }

        /// <summary>
        /// InitializeComponent must run before the permission check, the access log and clearForm,
        /// since clearForm touches the named controls. An exception from any of these calls escapes
        /// the constructor.
        /// </summary>
        private void initializeWindow()
        {
            App.valCurrentUserActive();
            InitializeComponent();

            CommonBLL.valPermissao(Tela.Conta_Pagar);
            LogBLL.save(Tipo.Acesso, Tela.Conta_Pagar.logAcessou(), Tela.Conta_Pagar);

            clearForm();
        }
        #endregion

        #region formulario
        /// <summary>
        /// Resets the header fields and the four selections, refreshes their displays, then resets
        /// the instalments; any error is shown in the status bar instead of being thrown.
        /// </summary>
        private void clearForm()
        {
            try
            {
                txtDescricao.EditValue = string.Empty;
                txtEmissao.EditValue = null;
                txtControle.EditValue = string.Empty;
                txtFatura.EditValue = string.Empty;
                txtSequencia.EditValue = string.Empty;
                txtNotaEntrada.EditValue = string.Empty;
                cbLancamento.SelectedIndex = 0;


                selFilial = new Filial();
                selCliente = new Cli_For();
                selPlanoConta = new PlanoConta1();
                selCentroCusto = new CentroCusto();

                fillFilial();
                fillCliente();
                fillPlano();
                fillCentroCusto();
                clearLancamentos();

                txtFilial.Focus();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Also re-enables Gerar, Confirmar and the grid columns that saveForm locked. It empties
        /// the instalment list and restores the defaults: value 0, an interval of 1 and an empty
        /// quantity.
        /// </summary>
        private void clearLancamentos()
        {
            try
            {
                bStatus.Content = string.Empty;

                enableGerar();

                contas = new List<Financeiro_Conta>();

                txtParcValor.EditValue = decimal.Zero;
                txtVencimento.EditValue = null;
                txtParcQtde.EditValue = string.Empty;
                txtParcIntervalo.EditValue = 1;
                cbParcIntervalo.SelectedIndex = 0;

                fillParcelas();

                txtParcValor.Focus();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// List&lt;T&gt; raises no change notifications, so the grid is rebound and refreshed after
        /// every change to contas.
        /// </summary>
        private void fillParcelas()
        {
            gridControlParc.ItemsSource = contas;
            gridControlParc.RefreshData();
        }
        #endregion

        #region filial
        /// <summary>
        /// Whatever the dialog exposes in filialSelected after it closes becomes the new selection,
        /// and the display is refreshed from it.
        /// </summary>
        private void callFilialSearch(string startFiltro)
        {
            using (FilialUI_Search tela = new FilialUI_Search(startFiltro))
            {
                tela.ShowDialog();
                selFilial = tela.filialSelected;
                fillFilial();
            }
        }

        private void txtFilial_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callFilialSearch(txtFilial.DisplayText);

        }
        private void txtFilial_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            // Typing a code and leaving the field looks the Filial up by that code; fillFilial
            // then shows the result.
            selFilial = FilialBLL.get(txtFilial.DisplayText.toInt());
            fillFilial();
        }

        private void searchFilial_Click(object sender, RoutedEventArgs e)
        {
            callFilialSearch(txtFilial.DisplayText);
        }

        /// <summary>
        /// The code is written first and then blanked when it is zero. For example, an empty Filial
        /// would otherwise display "0".
        /// </summary>
        private void fillFilial()
        {
            txtFilial.EditValue = selFilial.Codigo.ToString();
            lblFilial__Nome.Label = selFilial.Nome;

            if (selFilial.Codigo.isZero())
                txtFilial.EditValue = string.Empty;
        }
        #endregion

        #region cliente
        private void fillCliente()
        {
            txtCliente.EditValue = selCliente.Codigo.ToString();
            lblCliente__Nome.Label = selCliente.Nome;

            if (selCliente.Codigo.isZero())
                txtCliente.EditValue = string.Empty;
        }

        private void callSearchCliente(string startFiltro)
        {
            using (Cliente_SearchUI tela = new Cliente_SearchUI(startFiltro, Cli_For.TIPO.Todos))
            {
                tela.ShowDialog();
                selCliente = tela.selectedObject;
                fillCliente();
            }
        }

        private void txtCliente_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchCliente(txtCliente.DisplayText);
        }

        private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            // The Cli_For code is read as a long, unlike the other lookups, which read an int.
            selCliente = Cli_ForBLL.get(txtCliente.getLongValue());
            fillCliente();
        }

        /// <summary>
        /// Opens the Cli_For form with true and takes its selectedObject as the current selection
        /// once it closes.
        /// </summary>
        private void newCliente_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (ClienteUI tela = new ClienteUI(true))
                {
                    tela.ShowDialog();
                    selCliente = tela.selectedObject;
                    fillCliente();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void searchCliente_Click(object sender, RoutedEventArgs e)
        {
            callSearchCliente(txtCliente.DisplayText);
        }
        #endregion

        #region plano de conta
        private void fillPlano()
        {
            txtPlano.EditValue = selPlanoConta.Codigo.ToString();
            lblPlano__Nome.Label = selPlanoConta.Nome;
            // The group box takes the brush of the selected plan, so the chosen plan's colour
            // stays visible.
            gbxPlanoContaCor.Background = selPlanoConta.getBrush;

            if (selPlanoConta.Codigo.isZero())
                txtPlano.EditValue = string.Empty;
        }

        private void callSearchPlano(string startFiltro)
        {
            // The search is limited to Despesa plans, and the LostFocus lookup filters by the same
            // type, so both ways pick from the same set.
            using (PlanoConta1UISearch tela = new PlanoConta1UISearch(startFiltro, PlanoConta3.TIPO.Despesa))
            {
                tela.ShowDialog();
                selPlanoConta = tela.selObject;
                fillPlano();
            }
        }

        private void txtPlano_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchPlano(txtPlano.DisplayText);
        }

        private void txtPlano_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            selPlanoConta = PlanoConta1BLL.getTipo(txtPlano.getIntValue(), PlanoConta3.TIPO.Despesa);
            fillPlano();
        }

        private void searchPlano_Click(object sender, RoutedEventArgs e)
        {
            callSearchPlano(txtPlano.DisplayText);
        }
        #endregion

        #region centro custo
        private void fillCentroCusto()
        {
            txtCentroCusto.EditValue = selCentroCusto.Codigo.ToString();
            lblCentroCusto__Nome.Label = selCentroCusto.Nome;

            if (selCentroCusto.Codigo.isZero())
                txtCentroCusto.EditValue = string.Empty;
        }

        private void callSearchCentroCusto(string startFiltro)
        {
            using (CentroCustoUISearch tela = new CentroCustoUISearch(startFiltro, true))
            {
                tela.ShowDialog();
                selCentroCusto = tela.selectedObject;
                fillCentroCusto();
            }
        }

        private void txtCentroCusto_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchCentroCusto(txtCentroCusto.DisplayText);
        }

        private void txtCentroCusto_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            // Passes true, the same flag that callSearchCentroCusto gives the search dialog.
            selCentroCusto = CentroCustoBLL.get(txtCentroCusto.DisplayText.toInt(), true);
            fillCentroCusto();
        }

        private void searchCentroCusto_Click(object sender, RoutedEventArgs e)
        {
            callSearchCentroCusto(txtCentroCusto.DisplayText);
        }
        #endregion

        #region controle
        private void newControle_Click(object sender, RoutedEventArgs e)
        {
            // A new control code is fetched only while the field is enabled; otherwise the click
            // does nothing.
            if (txtControle.IsEnabled)
                txtControle.EditValue = Financeiro_ContaBLL.nextCodigoControle().ToString();
        }

        #endregion

        #region eventos

        /// <summary>
        /// The function keys mirror the status bar buttons: F2 generates, F3 confirms, F5 starts a
        /// new form, F6 clears the instalments and F12 closes. F2 and F3 do nothing while their
        /// buttons are disabled.
        /// </summary>
        private void DXRibbonWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F2))
            {
                if (biGerar.IsEnabled)
                    callGerar();
            }
            else if (e.Key.Equals(Key.F3))
            {
                if (biConfirmar.IsEnabled)
                    saveForm();
            }
            else if (e.Key.Equals(Key.F5))
                clearForm();
            else if (e.Key.Equals(Key.F6))
                clearLancamentos();
            else if (e.Key.Equals(Key.F12))
                this.Close();
        }

        private void biFechar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            this.Close();
        }

        private void biNovo_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            clearForm();
        }

        private void biLimpar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            clearLancamentos();
        }

        private void biGerar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callGerar();
        }

        private void biConfirmar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            saveForm();
        }

        private void tableViewParc_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            callEdit();
        }
        #endregion

        #region metodos internos

        /// <summary>
        /// Discards the previous instalments, builds one template entry from the current selections
        /// and form fields, and lets genContasPagar expand it according to the launch type,
        /// interval type, interval count and quantity. Errors are shown in the status bar.
        /// </summary>
        private void callGerar()
        {
            try
            {
                bStatus.Content = string.Empty;

                // contas is replaced before the template is built, so if a later step throws,
                // contas is left empty.
                contas = new List<Financeiro_Conta>();

                Financeiro_Conta financeiro = new Financeiro_Conta();
                financeiro.Filial = selFilial;
                financeiro.Cliente = selCliente;
                financeiro.Plano_Conta = selPlanoConta;
                financeiro.Centro_Custo = selCentroCusto;

                financeiro.Descricao = txtDescricao.DisplayText;
                financeiro.Emissao = txtEmissao.getDateTimeValue();
                financeiro.Controle = txtControle.getIntValue();
                financeiro.Fatura = txtFatura.DisplayText;

                financeiro.Sequencia = txtSequencia.getIntValue();
                financeiro.NotaEntrada = txtNotaEntrada.getIntValue();

                // Every generated entry starts with the same fixed situation, payable direction,
                // Despesa type and Financeiro account type, stored as enum description strings.
                financeiro.Situacao = Financeiro_Conta.SITUACAO.AguardandoAprovacao.toStringDescription();
                financeiro.Pagar_Receber = Financeiro_Conta.PAGAR_RECEBER.Pagar.toStringDescription();
                financeiro.Tipo = Financeiro_Conta.TIPO.Despesa.toStringDescription();
                financeiro.Tipo_Conta = Financeiro_Conta.TIPO_CONTA.Financeiro.toStringDescription();

                // The original and final values start equal to the entered instalment value, and
                // the original due date equals the entered one.
                financeiro.Valor = financeiro.Valor_Final = txtParcValor.getDecimalValue();
                financeiro.Vencimento = financeiro.Vencimento_Original = txtVencimento.getDateTimeValue();

                // The combo values are cast straight to the enums: Lançamento Parcelado is DIVIDIR
                // and Recorrente REPETIR, Intervalo Mês is MES and Dia DIA.
                contas.AddRange(
                    Financeiro_ContaBLL.genContasPagar(
                        financeiro,
                        (Financeiro_Conta.TIPO_LANCAMENTO)cbLancamento.getIntValue(),
                        (Financeiro_Conta.TIPO_INTERVALO)cbParcIntervalo.getIntValue(),
                        txtParcIntervalo.getIntValue(),
                        txtParcQtde.getIntValue()));

                // The grid is rebound only after generation succeeds.
                fillParcelas();

                bStatus.Content = "Gerado com sucesso!";
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Opens the selected instalment in ContaPagar_LancUI and refreshes the grid after that
        /// dialog closes.
        /// </summary>
        private void callEdit()
        {
            try
            {

                // With no row selected, financeiro is null and the Ide check throws; the catch
                // then reports the error in the status bar.
                Financeiro_Conta financeiro = gridControlParc.SelectedItem as Financeiro_Conta;

                // Rows with an empty Ide are refused with a message asking the user to confirm the
                // launch first.
                if (financeiro.Ide.isEmpty())
                    throw new ExceptionFP("Confirme o lançamento antes de editar.");

                ContaPagar_LancUI tela = new ContaPagar_LancUI(financeiro, false);
                tela.ShowDialog();

                fillParcelas();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Asks the user to confirm, locks generation, then saves every entry in contas with one
        /// saveTransactionContaPagar call.
        /// </summary>
        private void saveForm()
        {
            try
            {
                bStatus.Content = string.Empty;

                // Answering No returns before anything is locked or saved.
                if (System.Windows.MessageBox.Show("Esta operação não pode ser desfeita. Deseja confirmar?",
                    "Gerar", MessageBoxButton.YesNo).Equals(MessageBoxResult.No))
                    return;

                // Locking before the save keeps the F2 and F3 keys and the buttons from generating
                // or saving again; on success the lock stays until F5 or F6.
                disableGerar();

                Financeiro_ContaBLL.saveTransactionContaPagar(contas);

                bStatus.Content = "Gravado com sucesso!";
            }
            catch (Exception ex)
            {
                // A failed save unlocks generation and editing so the user can correct the data
                // and retry.
                enableGerar();
                bStatus.Content = ex.getExceptionMessage();
            }

        }

        /// <summary>
        /// Unlocks both actions and editing of the due date and value columns of the grid.
        /// </summary>
        private void enableGerar()
        {
            biGerar.IsEnabled = true;
            biConfirmar.IsEnabled = true;
            colParcVenc.AllowEditing = DevExpress.Utils.DefaultBoolean.True;
            colParcValor.AllowEditing = DevExpress.Utils.DefaultBoolean.True;
        }

        /// <summary>
        /// Mirror of enableGerar, applied while a save is under way and after it succeeds.
        /// </summary>
        private void disableGerar()
        {
            biGerar.IsEnabled = false;
            biConfirmar.IsEnabled = false;
            colParcVenc.AllowEditing = DevExpress.Utils.DefaultBoolean.False;
            colParcValor.AllowEditing = DevExpress.Utils.DefaultBoolean.False;
        }

        #endregion
    }
}
