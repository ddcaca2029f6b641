/*
 * Lets the user pick a client, a branch and an account plan entry, and hands them back through
 * public fields once confirmed. Each of the three has a code box and a name label. Leaving the box
 * looks up the typed code, while the Down key or the search button opens a search dialog seeded
 * with the box's text. Each change to a selection is followed by its fill method, so the box and
 * label show the stored object. Callers read the fields after ShowDialog returns true, which only
 * Confirm sets.
 */
using BLL;
using DevExpress.Xpf.Core;
using Entity;
using Entity.Configs;
using static Entity.Keys;
using System;
using System.Windows;
using System.Windows.Input;
using static Util.Extensions.IntExtension;
using static Util.Extensions.LongExtension;

namespace MibeVio.Financeiro {

    public partial class FinanceiroContaSuperBuscaUI: ThemedWindow, IDisposable {

        /// <summary>
        /// Public so the caller can read the choices after the window closes. They start as empty
        /// objects so the fill methods always have an object to read.
        /// </summary>
        public Cli_For selCliente = new Cli_For();
        public Filial selFilial = new Filial();
        public PlanoConta1 selPlano_Conta = new PlanoConta1();

        /// <summary>
        /// Checks the current user first, then clears the form and replaces each selection with the
        /// lookup of the given id: the client by Guid, the branch and the plan by int code.
        /// </summary>
        public FinanceiroContaSuperBuscaUI(Guid ideCliente, int intFilial, int intPlano) {
            App.valCurrentUserActive(TIPO_SERIAL.CREDITO);
            InitializeComponent();
            clearForm();
            selCliente = Cli_ForBLL.get(ideCliente);
            selFilial = FilialBLL.get(intFilial);
            selPlano_Conta = PlanoConta1BLL.get(intPlano);
            fillForm();
        }

        /// <summary>
        /// The branch falls back to the logged-in user's branch instead of an empty one, while the
        /// client and plan are emptied.
        /// </summary>
        void clearForm() {
            selCliente = new Cli_For();
            selFilial = Login.get.Filial;
            selPlano_Conta = new PlanoConta1();
            fillForm();
        }

        void fillForm() {
            fillCliente();
            fillFilial();
            fillPlano();
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e) {
            // A branch with code zero is replaced by the login branch here, so a confirmed dialog
            // never returns a zero branch.
            if (selFilial.Codigo.isZero()) selFilial = Login.get.Filial;
            this.DialogResult = true;
            this.Close();
        }
        private void btnLimpar_Click(object sender, RoutedEventArgs e) => clearForm();
        private void btnCancelar_Click(object sender, RoutedEventArgs e) => this.Close();

        void callFilialSearch(string start_filtro) {
            // Whatever the dialog holds as its selected branch replaces the current one after it
            // closes, and then the box and label are refreshed.
            using (Configuracoes.FilialUI_Search x = new Configuracoes.FilialUI_Search(start_filtro)) {
                x.ShowDialog();
                selFilial = x.filialSelected;
                fillFilial();
            }
        }

        private void txtFilial_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Down)) callFilialSearch(txtFilial.DisplayText);
        }
        private void txtFilial_LostFocus(object sender, RoutedEventArgs e) {
            bStatus.Content = string.Empty;
            selFilial = FilialBLL.get(txtFilial.getIntValue());
            fillFilial();
        }
        private void searchFilial_Click(object sender, RoutedEventArgs e) => callFilialSearch(txtFilial.DisplayText);
        void fillFilial() {
            txtFilial.EditValue = selFilial.Codigo.emptyIfZero();
            lblFilial__Nome.Label = selFilial.Nome;
        }

        void fillCliente() {
            txtCliente.EditValue = selCliente.Codigo.emptyIfZero();
            lblCliente__Nome.Label = selCliente.Nome;
        }

        void callSearchCliente(string start_filtro) {
            using (CRM.Cliente_SearchUI x = new CRM.Cliente_SearchUI(start_filtro, Cli_For.TIPO.TODOS, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.NENHUMA)) {
                x.ShowDialog();
                selCliente = x.selectedObject;
                fillCliente();
            }
        }
        private void txtCliente_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Down)) callSearchCliente(txtCliente.DisplayText);
        }

        private void txtCliente_LostFocus(object sender, RoutedEventArgs e) {
            selCliente = Cli_ForBLL.get(txtCliente.getLongValue());
            fillCliente();
        }
        private void searchCliente_Click(object sender, RoutedEventArgs e) {
            callSearchCliente(txtCliente.DisplayText);
        }

        void fillPlano() {
            txtPlano.EditValue = selPlano_Conta.Codigo.emptyIfZero();
            lblPlano__Nome.Label = selPlano_Conta.Nome;
        }

        void callSearchPlano(string filtro) {
            // Only analytical plan entries are offered, the same type enforced when a code is
            // typed into the box.
            using (PlanoConta1UISearch x = new PlanoConta1UISearch(filtro, PlanoConta3.TIPO.ANALITICO, TIPO.NENHUM)) {
                x.ShowDialog();
                selPlano_Conta = x.selObject;
                fillPlano();
            }
        }

        private void txtPlano_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Down)) callSearchPlano(txtPlano.DisplayText);
        }

        private void txtPlano_LostFocus(object sender, RoutedEventArgs e) {
            // Typed plan codes are also looked up with the analytical type, so the box follows the
            // same rule as the search dialog.
            selPlano_Conta = PlanoConta1BLL.getTipo(txtPlano.getIntValue(), PlanoConta3.TIPO.ANALITICO);
            fillPlano();
        }
        private void searchPlano_Click(object sender, RoutedEventArgs e) => callSearchPlano(txtPlano.DisplayText);
        public void Dispose() {
        }

    }
}
