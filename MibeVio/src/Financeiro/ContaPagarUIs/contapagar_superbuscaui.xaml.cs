/*
 * Collects a set of payable-account selection values in a modal window: partner, branch,
 * chart-of-accounts entry, cash box, CFOP, cost center, note, invoice and control numbers, and
 * emission and entry dates. The constructor resets the form, loads the entities for the codes it
 * receives, shows them, and keeps a snapshot for Cancel. Each lookup field works the same way: the
 * Down key or a search button opens a modal search window, its selection goes into a sel* field,
 * and a fill method shows that field; leaving the box parses the typed code and loads the entity
 * again. Confirm copies the number and date boxes into the public sel* fields before closing, so
 * those fields hold the result once the window is closed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util;
using Util.Exceptions;
using Util.Extensions;
using Entity;
using BLL;
using System.Windows.Threading;
using WpfKb;
using DevExpress.Xpf.Printing;
using MibeVio.Configuracoes;
using static Entity.Cli_For;
using static Entity.Filial;
using static Entity.Configs.Cli_For_Search_Config;
using DevExpress.Xpf.Editors;
using MibeVio.CRM;
using System.Windows.Controls.Primitives;
using MibeVio.Financeiro.CaixaUIs;
using MibeVio.Estoque;
using MibeVio.Financeiro.CentroCustoUIs;

namespace MibeVio.Financeiro.ContaPagarUIs
{
    /// <summary>
    /// Interaction logic for ContaPagar_SuperBuscaUI.xaml
    /// </summary>
    public partial class ContaPagar_SuperBuscaUI : DevExpress.Xpf.Core.DXWindow, IDisposable
    {
        #region disponibilização


        /// <summary>
        /// Number selections; zero means no value, and Confirm overwrites them from their text
        /// boxes.
        /// </summary>
        public int selControle = 0;
        public int selNota = 0;
        public int selFatura = 0;
        /// <summary>
        /// The default date from Tool.getDefaultDateTime means unset; fillForm clears the matching
        /// box for it.
        /// </summary>
        public DateTime selEmissao;
        public DateTime selEntrada;

        /// <summary>
        /// There are no resources to release; implementing IDisposable lets the window sit in a
        /// using statement, as this class does with its own search windows.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #region variáveis e constantes

        /// <summary>
        /// Each selection starts as an empty instance, and the fill methods read Codigo and Nome
        /// from it directly.
        /// </summary>
        public Cli_For selCliente = new Cli_For();
        public Filial selFilial = new Filial();
        public PlanoConta1 selPlano_Conta = new PlanoConta1();
        public Caixa selCaixa = new Caixa();
        public Cfop selCfop = new Cfop();
        public CentroCusto selCentroCusto = new CentroCusto();

        /// <summary>
        /// Used only to queue TextEdit.SelectAll on the dispatcher.
        /// </summary>
        private delegate void SimpleDelegate();

        /// <summary>
        /// Set once in the constructor; Cancel calls it to put every sel* field back to the values
        /// passed in.
        /// </summary>
        private Action restoreSelection;

        #endregion

        #region construtoras

        /// <summary>
        /// clearForm runs first, so any code that loads nothing keeps its reset value. Entities are
        /// then loaded by their codes; the partner is looked up by Guid, and the cost center is
        /// taken as given.
        /// </summary>
        public ContaPagar_SuperBuscaUI(Guid ideCliente, int intCaixa, int intCfop, int intFilial, int intNota, int intFatura, DateTime dateEmissao, DateTime dateEntrada, int intPlano, int intControle, CentroCusto centroCusto)
        {
            App.valCurrentUserActive(Keys.TIPO_SERIAL.Financeiro);
            InitializeComponent();
            clearForm();
            selCliente = Cli_ForBLL.get(ideCliente);
            selFilial = FilialBLL.get(intFilial);
            selPlano_Conta = PlanoConta1BLL.get(intPlano);
            selCaixa = CaixaBLL.get(intCaixa);
            selCfop = CfopBLL.get(intCfop);
            selControle = intControle;
            selNota = intNota;
            selFatura = intFatura;
            selEmissao = dateEmissao;
            selEntrada = dateEntrada;
            selCentroCusto = centroCusto;
            // Locals capture the loaded instances so the restore lambda still sees them after
            // lookups reassign the fields; the number, date and cost-center parameters are
            // captured directly.
            Cli_For origCliente = selCliente;
            Filial origFilial = selFilial;
            PlanoConta1 origPlano = selPlano_Conta;
            Caixa origCaixa = selCaixa;
            Cfop origCfop = selCfop;
            restoreSelection = () =>
            {
                selCliente = origCliente; selFilial = origFilial; selPlano_Conta = origPlano;
                selCaixa = origCaixa; selCfop = origCfop; selCentroCusto = centroCusto;
                selControle = intControle; selNota = intNota; selFatura = intFatura;
                selEmissao = dateEmissao; selEntrada = dateEntrada;
            };

            // Second fill, this time showing the loaded values instead of the reset ones.
            fillForm();
            // A class handler applies to every TextEdit in the application, not only this
            // window's, and this constructor registers another one each time it runs.
            EventManager.RegisterClassHandler(typeof(TextEdit), TextBox.GotFocusEvent, new RoutedEventHandler((sender, args) =>
            {
                TextEdit edit = (TextEdit)sender;
                // Queued rather than called at once, so the select-all is applied after the focus
                // change has finished being processed.
                edit.Dispatcher.BeginInvoke(new SimpleDelegate(edit.SelectAll), new object[0]);
            }));

        }

        #endregion








        #region funções auxiliares

        /// <summary>
        /// Resets every selection. The branch falls back to the logged-in user's branch instead of
        /// an empty one. Used by the constructor and by the Clear button.
        /// </summary>
        private void clearForm()
        {
            selCliente = new Cli_For();
            selFilial = Login.get.Filial;
            selPlano_Conta = new PlanoConta1();
            selCaixa = new Caixa();
            selCfop = new Cfop();
            selControle = selFatura = selNota = 0;
            selEmissao = selEntrada = Tool.getDefaultDateTime();
            selCentroCusto = new CentroCusto();
            fillForm();


        }

        /// <summary>
        /// Copies the sel* fields into the controls. Note, invoice and control boxes get the number
        /// as it is, zero included, while default dates empty the date boxes.
        /// </summary>
        private void fillForm()
        {
            fillCliente();
            fillFilial();
            fillPlano();
            fillCfop();
            fillCaixa();
            fillCentroCusto();
            txtNotaEntrada.EditValue = selNota;
            txtFatura.EditValue = selFatura;
            if (selEmissao.isDefaultDate()) txtEmissao.Clear(); else txtEmissao.EditValue = selEmissao;
            if (selEntrada.isDefaultDate()) txtEntrada.Clear(); else txtEntrada.EditValue = selEntrada;
            txtControle.EditValue = selControle;

        }

        #endregion


        #region formulario



        /// <summary>
        /// Entity selections are already current from the lookups, so only the typed boxes are read
        /// here, because their LostFocus handlers may not have run. A branch with code 0 falls back
        /// to the login branch, and .Date drops the time part.
        /// </summary>
        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            if (selFilial.Codigo == 0) selFilial = Login.get.Filial;

            selNota = txtNotaEntrada.getIntValue();
            selFatura = txtFatura.getIntValue();
            selControle = txtControle.getIntValue();
            selEmissao = txtEmissao.getDateTimeValue().Date;
            selEntrada = txtEntrada.getDateTimeValue().Date;
            this.Close();
        }

        /// <summary>
        /// Clearing changes only the current values; Cancel still goes back to the constructor's
        /// values.
        /// </summary>
        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            clearForm();
        }

        /// <summary>
        /// Discards all edits, including a Clear, by restoring the constructor's snapshot before
        /// closing.
        /// </summary>
        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            restoreSelection();
            this.Close();
        }
        #endregion


        #region filial

        /// <summary>
        /// The dialog result is ignored: the selection is replaced by whatever the search window
        /// exposes after it closes, and the branch box is refreshed.
        /// </summary>
        private void callFilialSearch(string start_filtro)
        {
            using (MibeVio.Configuracoes.FilialUI_Search s = new MibeVio.Configuracoes.FilialUI_Search(start_filtro))
            {
                var Result = s.ShowDialog();
                selFilial = s.filialSelected;
                fillFilial();
            }
        }

        private void txtFilial_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Down)
                callFilialSearch(txtFilial.Text);
        }

        /// <summary>
        /// Example: "12" loads FilialBLL.get(12), while "ab" or an empty box gives an empty Filial,
        /// and fillFilial then clears the box.
        /// </summary>
        private void txtFilial_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            if (!string.IsNullOrEmpty(txtFilial.Text))
            {
                int outint;
                bool success = int.TryParse(txtFilial.Text, out outint);
                if (success) selFilial = FilialBLL.get(int.Parse(txtFilial.Text));
                else selFilial = new Filial();
            }
            else selFilial = new Filial();
            fillFilial();
        }

        private void searchFilial_Click(object sender, RoutedEventArgs e)
        {
            callFilialSearch(txtFilial.Text);
        }

        /// <summary>
        /// Code 0 blanks the code box but still sets the label from Nome.
        /// </summary>
        private void fillFilial()
        {
            txtFilial.Text = selFilial.Codigo.ToString();
            lblFilial__Nome.Label = selFilial.Nome;
            if (selFilial.Codigo == 0) txtFilial.Text = string.Empty;
        }

        #endregion

        #region cliente

        private void fillCliente()
        {
            txtCliente.Text = selCliente.Codigo.ToString();
            lblCliente__Nome.Label = selCliente.Nome;
            if (selCliente.Codigo == 0) txtCliente.Text = string.Empty;
        }

        /// <summary>
        /// Opens the partner search pre-filtered with the typed text; as with the branch, the
        /// selection comes from the window whatever the dialog result.
        /// </summary>
        private void callSearchCliente(string start_filtro)
        {
            using (MibeVio.CRM.Cliente_SearchUI ComponentsFormSearch = new MibeVio.CRM.Cliente_SearchUI(start_filtro, Cli_For.TIPO.CLIENTE_FORNECEDOR, WINDOWS_CLI_FOR_SEARCH.LOJA))
            {
                var Result = ComponentsFormSearch.ShowDialog();
                selCliente = ComponentsFormSearch.selectedObject;
                fillCliente();
            }
        }

        private void txtCliente_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Down)
            {
                callSearchCliente(txtCliente.Text);
            }
        }

        /// <summary>
        /// Partner codes are parsed as long, unlike the int codes of the other fields; text that
        /// does not parse or is empty gives an empty partner.
        /// </summary>
        private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtCliente.Text))
            {
                long outlong;
                bool success = long.TryParse(txtCliente.Text, out outlong);
                if (success) selCliente = Cli_ForBLL.get(txtCliente.getLongValue());
                else selCliente = new Cli_For();
            }
            else selCliente = new Cli_For();
            fillCliente();
        }

        /// <summary>
        /// Opens the partner form with true and takes its selectedObject as the new partner.
        /// ExceptionFP messages go to the status bar, and any other exception is shown in a message
        /// box.
        /// </summary>
        private void newCliente_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (MibeVio.CRM.ClienteUI ComponentsForm = new MibeVio.CRM.ClienteUI(true))
                {
                    var Result = ComponentsForm.ShowDialog();
                    selCliente = ComponentsForm.selectedObject;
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

        private void searchCliente_Click(object sender, RoutedEventArgs e)
        {
            callSearchCliente(txtCliente.Text);
        }

        #endregion


        #region plano de contas

        private void fillPlano()
        {
            txtPlano.Text = selPlano_Conta.Codigo.ToString();
            lblPlano__Nome.Label = selPlano_Conta.Nome;
            if (selPlano_Conta.Codigo == 0) txtPlano.Text = string.Empty;
        }

        /// <summary>
        /// The search is limited to DESPESA and PAGAR, and its selection replaces the current
        /// account.
        /// </summary>
        private void callSearchPlano(string start_filtro)
        {
            using (PlanoConta1UISearch obj = new PlanoConta1UISearch(start_filtro, Entity.PlanoConta3.TIPO.DESPESA, Entity.Keys.TIPO.PAGAR))
            {
                var Result = obj.ShowDialog();
                selPlano_Conta = obj.selObject;
                fillPlano();
            }
        }

        private void txtPlano_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Down)
            {
                callSearchPlano(txtPlano.Text);
            }
        }

        /// <summary>
        /// The typed code goes through getTipo with DESPESA, so an account typed by hand is held to
        /// the same type as the search window's.
        /// </summary>
        private void txtPlano_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtPlano.Text))
            {
                int outint;
                bool success = int.TryParse(txtPlano.Text, out outint);
                if (success) selPlano_Conta = PlanoConta1BLL.getTipo(txtPlano.getIntValue(), Entity.PlanoConta3.TIPO.DESPESA);
                else selPlano_Conta = new PlanoConta1();
            }
            else selPlano_Conta = new PlanoConta1();
            fillPlano();
        }

        private void searchPlano_Click(object sender, RoutedEventArgs e)
        {
            callSearchPlano(txtPlano.Text);
        }
        #endregion

        #region cfop
        /// <summary>
        /// Unlike the branch, partner and account fields, a zero code here clears both the box and
        /// the label.
        /// </summary>
        private void fillCfop()
        {
            txtCFOP.EditValue = selCfop.Codigo.ToString();
            dxliCFOP__Nome.Label = selCfop.Nome;
            if (selCfop.Codigo.isZero())
            {
                txtCFOP.EditValue = string.Empty;
                dxliCFOP__Nome.Label = string.Empty;
            }
        }

        /// <summary>
        /// The status bar is cleared first, so it shows only this lookup's error, if any.
        /// </summary>
        private void txtCFOP_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                if (txtCFOP.DisplayText.isNotEmpty())
                    selCfop = BLL.CfopBLL.get(txtCFOP.getIntValue());
                else
                    selCfop = new Cfop();
                fillCfop();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void callCFOP_Search(string start_filtro)
        {
            using (Estoque.CfopSearchUI obj = new Estoque.CfopSearchUI(start_filtro))
            {
                var Result = obj.ShowDialog();
                selCfop = obj.selectedObject;
                fillCfop();
            }
        }
        /// <summary>
        /// Down opens the search filtered by the displayed text; errors from the search go to the
        /// status bar.
        /// </summary>
        private void txtCFOP_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key == System.Windows.Input.Key.Down)
                    callCFOP_Search(txtCFOP.DisplayText);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Unlike the Down key, the button opens the search with an empty filter.
        /// </summary>
        private void searchCFOP_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                callCFOP_Search(string.Empty);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #endregion

        #region caixa

        /// <summary>
        /// emptyIfZero shows a blank box for code 0 instead of a zero; the label still shows Nome.
        /// </summary>
        private void fillCaixa()
        {
            txtCaixa.EditValue = selCaixa.Codigo.emptyIfZero();
            lblCaixa__Nome.Label = selCaixa.Nome;
        }
        /// <summary>
        /// Any exception from opening or reading the search window is shown in the status bar.
        /// </summary>
        private void callSearchCaixa(String start_Filtro)
        {
            try
            {
                using (CaixaUI_Search obj = new CaixaUI_Search(start_Filtro))
                {
                    obj.ShowDialog();
                    selCaixa = obj.selectedObject;
                    fillCaixa();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void txtCaixa_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                callSearchCaixa(txtCaixa.DisplayText);
        }
        /// <summary>
        /// A lookup runs even when the box is empty, with whatever getIntValue returns for it;
        /// errors go to the status bar.
        /// </summary>
        private void txtCaixa_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;
                selCaixa = CaixaBLL.get(txtCaixa.getIntValue());
                fillCaixa();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void searchCaixa_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            callSearchCaixa(txtCaixa.DisplayText);
        }
        #endregion

        #region centro custo

        private void fillCentroCusto()
        {
            txtCentroCusto.EditValue = selCentroCusto.Codigo.emptyIfZero();
            lblCentroCusto__Nome.Label = selCentroCusto.Nome;
        }
        /// <summary>
        /// Filters the search with the current display text; the second argument is true, the same
        /// flag the cost-center lookup on leaving the box passes.
        /// </summary>
        private void callSearchCentroCusto()
        {
            using (CentroCustoUISearch uiSearch = new CentroCustoUISearch(txtCentroCusto.DisplayText, true))
            {
                uiSearch.ShowDialog();
                selCentroCusto = uiSearch.selectedObject;
                fillCentroCusto();
            }
        }
        /// <summary>
        /// This handler reacts to key-up, while the other fields open their searches on key-down.
        /// </summary>
        private void txtCentroCusto_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchCentroCusto();
        }
        private void txtCentroCusto_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            // No try/catch here, unlike the CFOP and cash-box handlers, so an exception from the
            // lookup is not shown in the status bar.
            selCentroCusto = CentroCustoBLL.get(Entity.Extensions.getIntValue(txtCentroCusto), true);
            fillCentroCusto();
        }
        private void searchCentroCusto_Click(object sender, RoutedEventArgs e) => callSearchCentroCusto();
        #endregion

        /// <summary>
        /// These keep the number selections in step as each box loses focus; Confirm reads the
        /// boxes again anyway, and Cancel restores the constructor's values.
        /// </summary>
        private void txtNota_LostFocus(object sender, RoutedEventArgs e) => selNota = Entity.Extensions.getIntValue(txtNotaEntrada);

        private void txtFatura_LostFocus(object sender, RoutedEventArgs e) => selFatura = Entity.Extensions.getIntValue(txtFatura);

        private void txtControle_LostFocus(object sender, RoutedEventArgs e) => selControle = Entity.Extensions.getIntValue(txtControle);
    }
}
