/*
 * Shows a modal filter dialog for receivables: a client, branch, revenue account, card
 * administrator, cash register and boleto number. The caller passes starting keys, and the
 * constructor loads them into the public sel* fields. Each lookup field follows one cycle. Leaving
 * its box parses the typed code and loads the entity. Pressing Down or the search button opens a
 * modal search seeded with the typed text. The matching fill method then writes the code and name
 * back. Confirm closes with DialogResult true so the caller reads the sel* fields.
 */
using DevExpress.Xpf.Core;
using MibeVio.Financeiro.RecebiveisUIs.AdministradoraCartaoUIs;
using Entity;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Util.Extensions;

namespace MibeVio.Financeiro.RecebiveisUIs
{
    public partial class Recebiveis_SuperBuscaUI : DXWindow, IDisposable
    {
        /// <summary>
        /// These public fields are the dialog's result, read by the caller after ShowDialog. They
        /// start as empty entities, so the fill methods can read Codigo and Nome before any lookup
        /// runs.
        /// </summary>
        public Cli_For selCliente = new Cli_For();
        public Filial selFilial = new Filial();
        public PlanoConta1 selPlano_Conta = new PlanoConta1();
        public AdministradoraCartao selAdminCartao = new AdministradoraCartao();
        public Caixa selCaixa = new Caixa();
        public string selNumBoleto = string.Empty;

        /// <summary>
        /// Lets TextEdit.SelectAll be queued on the dispatcher by the focus handler below.
        /// </summary>
        private delegate void SimpleDelegate();

        public void Dispose() { }

        public Recebiveis_SuperBuscaUI(Guid ideCliente,
            int intFilial, 
            int intPlano = 0,
            string numBoleto = "",
            int codAdmCartao = 0,
            int codCaixa = 0)
        {
            App.valCurrentUserActive();
            InitializeComponent();

            // Resets every field and its controls first. The lookups below then overwrite every
            // selection, including the branch that clearForm took from the login.
            clearForm();

            selCliente = BLL.Cli_ForBLL.get(ideCliente);
            selFilial = BLL.FilialBLL.get(intFilial);
            selPlano_Conta = BLL.PlanoConta1BLL.get(intPlano);
            selAdminCartao = BLL.AdministradoraCartaoBLL.get(codAdmCartao);
            selCaixa = BLL.CaixaBLL.get(codCaixa);
            selNumBoleto = numBoleto;
            fillForm();

            // Registers a class-wide GotFocus handler, so every TextEdit selects its whole text
            // when focused. BeginInvoke defers SelectAll until the dispatcher runs queued work
            // after the focus change.
            EventManager.RegisterClassHandler(typeof(DevExpress.Xpf.Editors.TextEdit),
                                              UIElement.GotFocusEvent,
                                              new RoutedEventHandler(delegate (object s, RoutedEventArgs e) {
                                                  DevExpress.Xpf.Editors.TextEdit x = (DevExpress.Xpf.Editors.TextEdit)s;
                                                  x.Dispatcher.BeginInvoke(new SimpleDelegate(x.SelectAll));
                                              }));
        }

        /// <summary>
        /// Used at startup and by the clear button. The branch defaults to the logged-in user's
        /// branch rather than an empty one; the other fields become empty entities.
        /// </summary>
        void clearForm()
        {
            selCliente = new Cli_For();
            selFilial = Login.get.Filial;
            selPlano_Conta = new PlanoConta1();
            selAdminCartao = new AdministradoraCartao();
            selCaixa = new Caixa();
            selNumBoleto = string.Empty;
            fillForm();
        }

        /// <summary>
        /// Pushes every sel* field into its controls; the boleto number is copied to txtBoleto as
        /// is.
        /// </summary>
        void fillForm()
        {
            fillCliente();
            fillFilial();
            fillPlano();
            fillAdmin_cartao();
            fillCaixa();
            txtBoleto.Text = selNumBoleto.ToString();
        }

        /// <summary>
        /// With no branch chosen (Codigo 0), the branch falls back to the logged-in one before the
        /// caller sees it. Setting DialogResult to true is what makes ShowDialog return true;
        /// Cancel closes without it.
        /// </summary>
        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            if (selFilial.Codigo == 0) selFilial = Login.get.Filial;
            this.DialogResult = true;
            this.Close();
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
        /// Opens the branch search filtered by the typed text. Whatever filialSelected holds when
        /// the window closes becomes the selection.
        /// </summary>
        void callFilialSearch(string start_filtro)
        {
            using (Configuracoes.FilialUI_Search ui = new Configuracoes.FilialUI_Search(start_filtro))
            {
                ui.ShowDialog();
                selFilial = ui.filialSelected;
                fillFilial();
            }
        }

        private void txtFilial_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                callFilialSearch(txtFilial.Text);
        }
        
        /// <summary>
        /// Clears the status bar, then resolves the typed code. For example, "12" loads branch 12,
        /// while "" or "abc" resets to an empty branch. fillFilial then redisplays, so invalid text
        /// is wiped from the box.
        /// </summary>
        private void txtFilial_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            if (!string.IsNullOrEmpty(txtFilial.Text))
            {
                int nValue;
                if (int.TryParse(txtFilial.Text, out nValue))
                    selFilial = BLL.FilialBLL.get(int.Parse(txtFilial.Text));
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
        /// Shows code 0 as a blank box rather than "0"; the name label is always set.
        /// </summary>
        void fillFilial()
        {
            txtFilial.Text = selFilial.Codigo.ToString();
            lblFilial__Nome.Label = selFilial.Nome;
            if (selFilial.Codigo == 0) txtFilial.Text = string.Empty;
        }

        void fillCliente()
        {
            txtCliente.Text = selCliente.Codigo.ToString();
            lblCliente__Nome.Label = selCliente.Nome;
            if (selCliente.Codigo == 0) txtCliente.Text = string.Empty;
        }

        void callSearchCliente(string start_filtro)
        {
            // The client search is opened with Cli_For.TIPO.AMBOS and the Recebiveis search
            // configuration.
            using (CRM.Cliente_SearchUI ui = new CRM.Cliente_SearchUI(start_filtro, Cli_For.TIPO.AMBOS, Entity.Configs.Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.Recebiveis))
            {
                ui.ShowDialog();
                selCliente = ui.selectedObject;
                fillCliente();
            }
        }

        private void txtCliente_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {

                callSearchCliente(txtCliente.Text);
            }
        }

        /// <summary>
        /// Parses as long, so non-numeric text such as "abc" clears the client. The lookup uses
        /// getLongValue on the same text.
        /// </summary>
        private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtCliente.Text))
            {
                long nValue;
                if (long.TryParse(txtCliente.Text, out nValue))
                    selCliente = BLL.Cli_ForBLL.get(txtCliente.getLongValue());
                else selCliente = new Cli_For();
            }
            else selCliente = new Cli_For();

            fillCliente();
        }

        /// <summary>
        /// Opens the client registration window and takes its selectedObject as the client. An
        /// ExceptionFP goes to the status bar, and any other exception to a message box.
        /// </summary>
        private void newCliente_Click(object sender, RoutedEventArgs e)
        {
            try {
                using (CRM.ClienteUI ui = new CRM.ClienteUI(true))
                {
                    ui.ShowDialog();
                    selCliente = ui.selectedObject;
                    fillCliente();
                }
            } catch (Util.Exceptions.ExceptionFP uiEx) {
                bStatus.Content = uiEx.getExceptionMessage();
            } catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void searchCliente_Click(object sender, RoutedEventArgs e)
        {
            callSearchCliente(txtCliente.Text);
        }

        void fillPlano()
        {
            txtPlano.Text = selPlano_Conta.Codigo.ToString();
            lblPlano__Nome.Label = selPlano_Conta.Nome;
            if (selPlano_Conta.Codigo == 0) txtPlano.Text = string.Empty;
        }

        void callSearchPlano(string start_filtro)
        {
            // The account search is restricted to PlanoConta3.TIPO.RECEITA.
            using (PlanoConta1UISearch ui = new PlanoConta1UISearch(start_filtro, PlanoConta3.TIPO.RECEITA))
            {
                ui.ShowDialog();
                selPlano_Conta = ui.selObject;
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
        /// A typed code is looked up through getTipo with RECEITA, unlike the constructor, which
        /// used PlanoConta1BLL.get without a type.
        /// </summary>
        private void txtPlano_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtPlano.Text))
            {
                int nValue;
                if (int.TryParse(txtPlano.Text, out nValue))
                    selPlano_Conta = BLL.PlanoConta1BLL.getTipo(txtPlano.getIntValue(), PlanoConta3.TIPO.RECEITA);
                else selPlano_Conta = new PlanoConta1();
            }
            else selPlano_Conta = new PlanoConta1();

            fillPlano();
        }

        private void searchPlano_Click(object sender, RoutedEventArgs e)
        {
            callSearchPlano(txtPlano.Text);
        }

        #region verAdmin_Cartao

        /// <summary>
        /// The code passes through emptyIfZero before becoming EditValue; the name label is filled
        /// from selAdminCartao whatever its code.
        /// </summary>
        void fillAdmin_cartao()
        {
            txtAdminCartao.EditValue = selAdminCartao.Codigo.emptyIfZero();
            lblAdminCartao__Nome.Label = selAdminCartao.Nome;
        }

        /// <summary>
        /// Exceptions from opening or using the search window are shown in the status bar instead
        /// of propagating to the event handler.
        /// </summary>
        void callSearchAdminCartao(string start_filtro)
        {
            try
            {
                using (AdministradoraCartaoUI_Search ui = new AdministradoraCartaoUI_Search(start_filtro))
                {
                    ui.ShowDialog();
                    selAdminCartao = ui.selectedObject;
                    fillAdmin_cartao();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// The key handler seeds the search with DisplayText, while the search button uses
        /// EditText.
        /// </summary>
        private void txtAdminCartao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchAdminCartao(txtAdminCartao.DisplayText);
        }

        /// <summary>
        /// There is no numeric check before getIntValue here. Any exception from parsing or lookup
        /// is caught and shown in the status bar, and the previous selection is kept.
        /// </summary>
        private void txtAdminCartao_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;
                selAdminCartao = BLL.AdministradoraCartaoBLL.get(txtAdminCartao.getIntValue());
                fillAdmin_cartao();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void searchAdminCartao_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            callSearchAdminCartao(txtAdminCartao.EditText);
        }

        #endregion

        #region verCaixa

        /// <summary>
        /// Same display rule as fillAdmin_cartao: the code goes through emptyIfZero and the name is
        /// always written.
        /// </summary>
        void fillCaixa()
        {
            txtCaixa.EditValue = selCaixa.Codigo.emptyIfZero();
            lblCaixa__Nome.Label = selCaixa.Nome;
        }

        /// <summary>
        /// Clears the status bar before searching, so only an error from this search remains
        /// visible.
        /// </summary>
        void callSearchCaixa(string start_filtro)
        {
            try
            {
                bStatus.Content = string.Empty;
                using (MibeVio.Financeiro.CaixaUIs.CaixaUI_Search ui = new MibeVio.Financeiro.CaixaUIs.CaixaUI_Search(start_filtro))
                {
                    ui.ShowDialog();
                    selCaixa = ui.selectedObject;
                    fillCaixa();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtCaixa_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchCaixa(txtCaixa.DisplayText);
        }

        /// <summary>
        /// Resolves the typed register code like txtAdminCartao_LostFocus. On an exception the old
        /// selCaixa and its display stay unchanged.
        /// </summary>
        private void txtCaixa_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;
                selCaixa = BLL.CaixaBLL.get(txtCaixa.getIntValue());
                fillCaixa();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Unlike searchAdminCartao_Click, this handler seeds the search with DisplayText.
        /// </summary>
        private void searchCaixa_Click(object sender, RoutedEventArgs e)
        {
            callSearchCaixa(txtCaixa.DisplayText);
        }

        #endregion
    }
}
