/*
 * Shows a window for entering or viewing one customer credit entry (a Financeiro_Conta), kept in
 * the shared creditoCliente field that every handler reads and writes. The constructor first runs
 * initializeWindow, which checks the user, checks permission, logs the access and clears the form.
 * It then stores the passed record and calls fillForm, which locks the key fields when that record
 * is already saved. The branch and customer lookups put their result on creditoCliente and then
 * redraw the text boxes from it. saveForm validates the form, writes it in one transaction,
 * reloads the record and sets saveSucceeded, and printing depends on that flag.
 */
using System;
using DevExpress.Xpf.Ribbon;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Entity;
using MibeVio.Financeiro;
using DevExpress.Xpf.Editors;
using Util.Extensions;
using DevExpress.Xpf.Core;
using Util;
using BLL;
using MibeVio.CRM;
using MibeVio.Configuracoes;
using Util.Exceptions;

namespace MibeVio.Financeiro.CreditoUIs {
    public partial class CreditoUI_Lancar : DXRibbonWindow {

        /// <summary>
        /// Record being edited; Ide equal to Guid.Empty marks one not yet saved, which validForm,
        /// saveForm, fillForm and the history button all test.
        /// </summary>
        Financeiro_Conta creditoCliente;
        /// <summary>
        /// Tells the next txtCliente_LostFocus to keep a customer that has code zero but a
        /// non-empty Ide, since its text box is blank and a lookup would replace it with an empty
        /// Cli_For.
        /// </summary>
        Boolean skipLostFocusCliente = false;
        /// <summary>
        /// Becomes true only after a save finishes with no exception; callImpressao reads it
        /// because saveForm never rethrows.
        /// </summary>
        Boolean saveSucceeded = false;

        delegate void SimpleDelegate();

	    public CreditoUI_Lancar (Financeiro_Conta o) {
            initializeWindow();
            creditoCliente = o;
            fillForm();
	        // The handler is registered for the TextEdit class, so it applies to every TextEdit,
	        // and BeginInvoke defers SelectAll until the focus event has been processed.
	        EventManager.RegisterClassHandler (typeof(TextEdit), TextEdit.GotFocusEvent, new RoutedEventHandler ((s, args) => {
                TextEdit textEdit = (TextEdit)s;
                textEdit.Dispatcher.BeginInvoke (new SimpleDelegate (textEdit.SelectAll));
            }));
        }

        /// <summary>
        /// clearForm runs here, before the constructor assigns the passed record, so that record is
        /// not replaced by the blank one clearForm creates.
        /// </summary>
        void initializeWindow() {
            App.valCurrentUserActive ();
            InitializeComponent ();
            CommonBLL.valPermissao (Tela.Credito_Cliente, Tipo.Insc);
            LogBLL.save (Tipo.Insc, Tela.Credito_Cliente.logAcessou (), Tela.Credito_Cliente);
	        clearForm ();
        }

        void clearForm () {
            creditoCliente = new Financeiro_Conta();
            txtData.EditValue = null;
            // The value starts at zero, so saving without typing an amount fails validation.
            txtValor.EditValue = decimal.Parse("0");
            txtDescricao.Text = string.Empty;
            txtFilial.IsEnabled = true;
            txtCliente.IsEnabled = true;
            txtValor.IsEnabled = true;
            txtData.IsEnabled = true;
            fillCliente ();
            fillFilial ();
            txtFilial.Focus ();
        }

        void validForm () {
            if (string.IsNullOrEmpty (txtDescricao.Text))
                throw new ExceptionFP ("Descrição é obrigatório");
            // A date that converts to 1900-01-01 counts as missing.
            if (App.getDateTimeEdit (txtData.DisplayText) == new DateTime(1900,1,1))
                throw new ExceptionFP("Data é obrigatório");
            // Zero is rejected here, and a negative value on a new credit; a stored credit used in
            // a movement holds a negative value and can still be saved or printed.
            if (App.getDecimalTextBox(txtValor.DisplayText) == decimal.Zero
                || (creditoCliente.Ide == Guid.Empty && App.getDecimalTextBox(txtValor.DisplayText) < decimal.Zero))
                throw new ExceptionFP("Valor deve ser maior que zero");
         }

        void saveForm () {
            saveSucceeded = false;
            try {
                validForm ();
                // The fixed type and status codes and the original due and settlement dates are
                // set only on a new record; a saved record keeps them.
                if (creditoCliente.Ide == Guid.Empty) {
                    creditoCliente.Pagar_Receber = 'C'.ToString();
                    creditoCliente.Tipo = 'L'.ToString();
                    creditoCliente.Tipo_Conta = 'O'.ToString();
                    creditoCliente.Situacao = 'Q'.ToString();
                    creditoCliente.Vencimento_Original = App.getDateTimeEdit (txtData.DisplayText);
                    creditoCliente.Quitacao_Original = App.getDateTimeEdit (txtData.DisplayText);
                }
                // The chart-of-accounts entry is set again on every save, whether the record is
                // new or existing.
                creditoCliente.Plano_Conta = PlanoConta1BLL.get (10004);

                // Emission, due and settlement take the same form date, and Valor, Valor_Final and
                // Valor_Quitado take the same amount.
                creditoCliente.Emissao = App.getDateTimeEdit (txtData.DisplayText);
                creditoCliente.Vencimento = App.getDateTimeEdit (txtData.DisplayText);
                creditoCliente.Valor = App.getDecimalTextBox (txtValor.DisplayText);
                creditoCliente.Valor_Final = App.getDecimalTextBox (txtValor.DisplayText);
                creditoCliente.Quitacao = App.getDateTimeEdit (txtData.DisplayText);
                creditoCliente.Valor_Quitado = App.getDecimalTextBox (txtValor.DisplayText);
                creditoCliente.Descricao = txtDescricao.Text;

                // The user and the Incl permission are checked again just before writing, apart
                // from the Insc check made when the window opened.
                App.valCurrentUserActive ();
                CommonBLL.valPermissao (Tela.Credito_Cliente, Tipo.Incl);
                DAL.Repositorys.UnitOfWork UoW = null;
                // The save and its log line share one unit of work, so a failure in either rolls
                // both back and goes on to the outer catch blocks.
                try {
                    UoW = new DAL.Repositorys.UnitOfWork();
                    UoW.BeginTransaction();
                    creditoCliente = Financeiro_ContaBLL.oldSave(creditoCliente, UoW, false);
                    LogBLL.saveUnitOfWork(Tipo.Incl, Tela.Credito_Cliente.logGravou("Cliente: " + creditoCliente.Cliente.Codigo.ToString()
                        + " - Data: " + creditoCliente.Vencimento.ToShortDateString() 
                        + " - Valor: " + creditoCliente.Valor.ToString("n")), 
                        Tela.Credito_Cliente, UoW);
                    UoW.CommitAndSave();
                    bStatus.Content = "Salvo com sucesso";
                } catch {
                    if (UoW != null)
                        UoW.Rollback();
                    throw;
                }

                // Reloads the stored record so the form shows what was saved; fillForm then
                // disables the branch, customer, value and date fields.
                if (creditoCliente.Ide != Guid.Empty) {
                    creditoCliente = Financeiro_ContaBLL.old_get(creditoCliente.Ide);
                    fillForm();
                }
                saveSucceeded = true;
            }
            catch (ExceptionFP ex) {
                // ExceptionFP, used for validation messages, goes to the status bar; any other
                // exception opens a message box.
                bStatus.Content = ex.getExceptionMessage ();
            }
            catch (Exception ex) {
                MessageBox.Show (ex.getExceptionMessage ());
            }
        }

        void fillForm () {
            // A new record leaves the form as clearForm set it.
            if (creditoCliente.Ide != Guid.Empty) {
                fillFilial();
                fillCliente();
                txtData.EditValue = creditoCliente.Vencimento;
                txtValor.EditValue = creditoCliente.Valor;
                txtDescricao.EditValue = creditoCliente.Descricao;
                txtFilial.IsEnabled = false;
                txtCliente.IsEnabled = false;
                txtValor.IsEnabled = false;
                txtData.IsEnabled = false;
            }
        }

        private void btnSalvar_Click(object sender, RoutedEventArgs e) {
            saveForm ();
        }

        private void btnVoltar_Click(object sender, RoutedEventArgs e) {
            this.Close ();
        }

        private void btnHistorico_Click(object sender, RoutedEventArgs e) {
            try {
                // History needs a stored record, and a fresh copy is loaded for the dialog.
                if (creditoCliente.Ide == Guid.Empty)
                    throw new ExceptionFP("Salve um registro antes");
                using (Financeiro_ContaUI_Link uc = new Financeiro_ContaUI_Link(Financeiro_ContaBLL.old_get(creditoCliente.Ide), Entity.Keys.TIPO.V)) {
                    uc.ShowDialog();
                }
            }
            catch (ExceptionFP ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void btnNovo_Click(object sender, RoutedEventArgs e) {
            clearForm ();
        }

        #region Filial

        void callFilialSearch(string start_filtro) {
            using (FilialUI_Search uc = new FilialUI_Search(start_filtro)) {
                uc.ShowDialog();
                // The dialog's selection is assigned to the record as it is, without checking
                // whether anything was chosen.
                creditoCliente.Filial = uc.filialSelected;
                fillFilial();
            }
        }

        private void txtFilial_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Down)
                callFilialSearch(txtFilial.Text);
        }

        private void txtFilial_LostFocus(object sender, RoutedEventArgs e) {
            // Empty or non-numeric text sets an empty Filial; for example "abc" becomes code 0,
            // and fillFilial then blanks the box.
            bStatus.Content = string.Empty;
            if (!string.IsNullOrEmpty(txtFilial.Text)) {
                if (int.TryParse(txtFilial.Text, out int num)) {
                    creditoCliente.Filial = FilialBLL.get(int.Parse(txtFilial.Text));
                } else
                    creditoCliente.Filial = new Filial();
            } else
                creditoCliente.Filial = new Filial();
            fillFilial();
        }

        private void searchFilial_Click(object sender, RoutedEventArgs e) {
            callFilialSearch(txtFilial.Text);
        }

        void fillFilial () {
            txtFilial.Text = creditoCliente.Filial.Codigo.ToString ();
            lblFilial__Nome.Label = creditoCliente.Filial.Nome;
            // Code 0 is shown as an empty box instead of "0".
            if (creditoCliente.Filial.Codigo == 0)
                txtFilial.Text = string.Empty;
        }
        #endregion

        #region Cliente
        void fillCliente() {
            txtCliente.Text = creditoCliente.Cliente.Codigo.ToString();
            lblCliente__Nome.Label = creditoCliente.Cliente.Nome;
            if (creditoCliente.Cliente.Codigo == 0)
                txtCliente.Text = string.Empty;
        }

        void trocaFocoVendedorClienteLocalizadoEmBridge() {
            // When the chosen customer has code 0 but a non-empty Ide, focus moves to the date
            // field, and the flag stops the LostFocus this triggers from dropping that customer.
            if (creditoCliente.Cliente.Codigo.isZero() && creditoCliente.Cliente.Ide.isNotEmpty()) {
                skipLostFocusCliente = true;
                txtData.selectAllAndFocus();
            }
        }

        void callSearchCliente(string start_filtro) {
            using (Cliente_SearchUI uc = new Cliente_SearchUI(start_filtro, Cli_For.TIPO.Cliente, Entity.Configs.Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.CreditoUI_Lancar)) {
                uc.ShowDialog();
                creditoCliente.Cliente = uc.selectedObject;
                fillCliente();
                trocaFocoVendedorClienteLocalizadoEmBridge();
            }
        }

        private void txtCliente_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Down) {
                callSearchCliente(txtCliente.Text);
            }
        }

        private void txtCliente_LostFocus(object sender, RoutedEventArgs e) {
            // The flag is cleared here, so it protects only one LostFocus.
            if (skipLostFocusCliente && creditoCliente.Cliente.Codigo.isZero() && creditoCliente.Cliente.Ide.isNotEmpty()) {
                skipLostFocusCliente = false;
            } else {
                if (!string.IsNullOrEmpty(txtCliente.Text)) {
                    if (long.TryParse(txtCliente.Text, out long num)) {
                        // TryParse only gates the branch; the customer code is read again through
                        // getLongValue.
                        creditoCliente.Cliente = Cli_ForBLL.get(txtCliente.getLongValue());
                    } else
                        creditoCliente.Cliente = new Cli_For();
                } else
                    creditoCliente.Cliente = new Cli_For();
                fillCliente();
            }
        }

        private void newCliente_Click(object sender, RoutedEventArgs e) {
            try {
                // Opens the customer form and takes whatever selectedObject it sets as the
                // credit's customer.
                using (ClienteUI uc = new ClienteUI(true)) {
                    uc.ShowDialog();
                    creditoCliente.Cliente = uc.selectedObject;
                    fillCliente();
                    trocaFocoVendedorClienteLocalizadoEmBridge();
                }
            }
            catch (ExceptionFP ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void searchCliente_Click(object sender, RoutedEventArgs e) {
            callSearchCliente(txtCliente.Text);
        }

        #endregion

        /// <summary>
        /// Saves first so the printout reflects the current form. saveForm shows its own errors and
        /// does not rethrow, so printing is skipped when the save did not succeed.
        /// </summary>
        private void callImpressao() {
            try {
                saveForm();
                if (!saveSucceeded)
                    return;
                Financeiro_ContaBLL.imprimirCreditoCliente(creditoCliente);
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e) => callImpressao();
    }
}
