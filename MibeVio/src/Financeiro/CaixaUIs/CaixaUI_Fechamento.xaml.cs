/*
 * Shows and confirms the closing of one cash register movement. The constructor runs two
 * view-permission checks, logs the access, loads the movement's register and opening user, then
 * fills the register header and the amount fields. The fillForm method puts the movement's summed
 * entries per payment kind beside the counted amounts already stored on the movement. The
 * confirmForm method sends the eight counted amounts to Financeiro_Caixa_MovBLL.fecharTransaction,
 * then closes the window and has the parent list search again. The register can be replaced by
 * typing a code or through the search dialog.
 */
using BLL;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;

using Entity;

using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using Util.Extensions;

namespace MibeVio.Financeiro.CaixaUIs {
    public partial class CaixaUI_Fechamento : DXRibbonWindow {

        /// <summary>
        /// The movement being closed; its Ide selects the entries and its Confere_* fields seed the
        /// counted inputs.
        /// </summary>
        public Financeiro_Caixa_Mov selObject;
        private Caixa selCaixa;
        private Funcionario selUser;

        private Caixa_ConsultaUI formPai;

        public CaixaUI_Fechamento(Financeiro_Caixa_Mov obj, Caixa_ConsultaUI formPai) {
            InitializeComponent();

            // Both checks run before logging and loading, so nothing is read unless they pass.
            CommonBLL.valPermissao(Tela.Fechamento_Caixa, Tipo.Consulta);
            CommonBLL.valPermissao(Tela.FechamentoCaixaPeloCaixasAbertos, Tipo.Consulta);

			LogBLL.save(Tipo.Consulta, Tela.Fechamento_Caixa.logAcessou(), Tela.Fechamento_Caixa);

			this.formPai = formPai;
            selObject = obj;
            selCaixa = CaixaBLL.get(selObject.Caixa);
            selUser = FuncionarioBLL.get(selObject.Abertura_Usuario__Ide);
            // fillCaixa reads selCaixa, so it must come after the lookup above.
            fillCaixa();
            fillForm();

            txtCaixa.Focus();
        }

        private void fillCaixa() {
            txtCaixa.Text = selCaixa.Codigo.ToString();
            lblCaixa__Nome.Label = selCaixa.Nome;
            // Disabled after filling, so the register shown is the one loaded here or picked in
            // the search dialog.
            txtCaixa.IsEnabled = false;
        }

        private void confirmForm() {
            try {
                // On failure the catch replaces this text with the error and the window stays
                // open, so the user can correct the amounts and try again.
                bStatus.Content = "Aguarde...";

                // Argument order is cash, cheque, credit, debit, boleto, carteira, carne, others;
                // carteira comes before carne here, unlike the field order in fillForm.
                Financeiro_Caixa_MovBLL.fecharTransaction(selObject,
                    txtConfDinheiro.getDecimalValue(),
                    txtConfCheque.getDecimalValue(),
                    txtConfCartaoCredito.getDecimalValue(),
                    txtConfCartaoDebito.getDecimalValue(),
                    txtConfBoleto.getDecimalValue(),
                    txtConfCarteira.getDecimalValue(),
                    txtConfCarne.getDecimalValue(),
                    txtConfOutros.getDecimalValue());

                bStatus.Content = "Caixa fechado com sucesso";
                // The parent searches again only after a successful close, so its list reflects
                // the new state.
                this.Close();
                formPai.callBuscaRapida();
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void fillForm() {
            // Entries whose Tipo_Movimentacao equals the Banco description are left out of every
            // total below.
            var lista = Financeiro_CaixaBLL.getListWithFillByFin_Caixa_Mov(selObject.Ide).Where(i => !i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.Banco.toStringDescription())).ToList();

            // Each total sums one column, for example two entries with Dinheiro 50 and 30 give 80.
            var totalDinheiro = lista.Sum(e => e.Dinheiro);
            var totalCheque = lista.Sum(e => e.Cheque);
            var totalCC = lista.Sum(e => e.Cartao_Credito);
            var totalCD = lista.Sum(e => e.Cartao_Debito);
            var totalPB = lista.Sum(e => e.Parcelamento_Boleto);

            var totalPC = lista.Sum(e => e.Parcelamento_Carne);
            var totalPCA = lista.Sum(e => e.Parcelamento_Carteira);
            var totalOutros = lista.Sum(e => e.Outros);

            //total do caixa
            txtDinheiro.EditValue = totalDinheiro;
            txtCheque.EditValue = totalCheque;
            txtCartaoCredito.EditValue = totalCC;
            txtCartaoDebito.EditValue = totalCD;
            txtBoleto.EditValue = totalPB;
            txtCarne.EditValue = totalPC;
            txtCarteira.EditValue = totalPCA;
            txtOutros.EditValue = totalOutros;

            //total do caixa declarado na conferencia
            txtConfDinheiro.EditValue = selObject.Confere_Dinheiro;
            txtConfCheque.EditValue = selObject.Confere_Cheque;
            txtConfCartaoCredito.EditValue = selObject.Confere_Cartao_Credito;
            txtConfCartaoDebito.EditValue = selObject.Confere_Cartao_Debito;
            txtConfBoleto.EditValue = selObject.Confere_Parcelamento_Boleto;
            txtConfCarne.EditValue = selObject.Confere_Parcelamento_Carne;
            txtConfCarteira.EditValue = selObject.Confere_Parcelamento_Carteira;
            txtConfOutros.EditValue = selObject.Confere_Outros;

            // For an already closed movement, the counted fields and the confirm button are
            // enabled only with permission to change a closed register.
            if (selObject.isFechado()) {//se caixa for fechado
                //o botao confirmar eh igual a permissao para alterar caixa fechado
                txtConfDinheiro.IsEnabled = txtConfCheque.IsEnabled = txtConfCartaoCredito.IsEnabled = txtConfCartaoDebito.IsEnabled = txtConfBoleto.IsEnabled = txtConfCarteira.IsEnabled = txtConfCarne.IsEnabled = txtConfOutros.IsEnabled = btnConfirmar.IsEnabled = CommonBLL.valPermissaoBool(Tela.PermiteAlterarFechamentoCaixa, Tipo.Alterar);
            }
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e) {
            this.Close();

        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e) {
            confirmForm();
        }

        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e) {
            // F2 confirms only while selCaixa.Codigo is 0; Escape always closes.
            if (e.Key == Key.F2 && selCaixa.Codigo == 0) confirmForm();
            else if (e.Key == Key.Escape) this.Close();
        }

        private void txtCaixa_LostFocus(object sender, RoutedEventArgs e) {
            if (!String.IsNullOrEmpty(txtCaixa.DisplayText)) {
                int valor;

                if (int.TryParse(txtCaixa.Text, out valor)) {
                    selCaixa = CaixaBLL.get(int.Parse(txtCaixa.Text));

                    lblCaixa__Nome.Label = selCaixa.Nome;
                    txtDinheiro.Focus();
                    btnConfirmar.IsEnabled = true;

                    // A code that finds no register still sets the label and enables confirm, but
                    // the typed text is cleared.
                    if (selCaixa.Codigo == 0)
                        txtCaixa.Text = string.Empty;
                } else {
                    // Non-numeric or empty input resets the selection to a new Caixa and clears
                    // the code and label.
                    selCaixa = new Caixa();

                    lblCaixa__Nome.Label = string.Empty;
                    txtCaixa.Text = string.Empty;
                }
            } else {
                selCaixa = new Caixa();

                lblCaixa__Nome.Label = string.Empty;
                txtCaixa.Text = string.Empty;
            }
        }

        private void txtCaixa_KeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Down) {
                callSearchCaixa(txtCaixa.Text);
            }
        }

        private void callSearchCaixa(string start_filtro) {
            using (CaixaUI_Search modal = new CaixaUI_Search(start_filtro)) {
                var result = modal.ShowDialog();
                // The picked object replaces selCaixa whatever the dialog returned, then fillCaixa
                // shows it.
                selCaixa = modal.selectedObject;

                fillCaixa();
            }
        }
    }
}
