/*
 * Loads, edits and saves the default settings used by the quick carnê receivables screen: a
 * default cash register, bank, card administrator and revenue account plan, reparcel rules, print
 * copies, TEF use and the carnê layout. The constructor applies the user's theme, checks access
 * permission and logs the visit, then fillForm reads the stored config and pushes it into the
 * controls. For each of the four lookups, a sel field holds the current choice, and its fill
 * method redraws the code box and name label. Confirm builds a fresh config from those fields and
 * controls, saves it, logs and closes; an exception leaves the window open with its message in the
 * status bar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using Entity;
using Entity.Configs;
using BLL;
using BLL.Configs;
using MibeVio.Financeiro.CaixaUIs;
using MibeVio.Financeiro.RecebiveisUIs.BancoUIs;
using MibeVio.Financeiro.RecebiveisUIs.AdministradoraCartaoUIs;

namespace MibeVio.Financeiro.RecebiveisUIs {

    public partial class Recebiveis_CarneRapidoUI_Config {

        /// <summary>
        /// Each lookup starts as an empty object whose Codigo is expected to be 0, which the fill
        /// methods show as a blank code box and which fillForm treats as no default on reload.
        /// </summary>
        private Caixa selCaixa = new Caixa();
        private Cli_For selCli_For = new Cli_For();
        private Banco selBanco = new Banco();
        private AdministradoraCartao selAdmin_Cartao = new AdministradoraCartao();
        private PlanoConta1 selPlano_Conta = new PlanoConta1();
        /// <summary>
        /// Starts with one blank EtiquetaReport so the combo offers an empty choice ahead of the
        /// carnê layouts that fillForm appends.
        /// </summary>
        private List<EtiquetaReport> listEtiquetas = new List<EtiquetaReport>() { new EtiquetaReport() };

        public Recebiveis_CarneRapidoUI_Config() {
            ThemeManager.SetThemeName(this, Login.get.User.getTheme());
            // InitializeComponent has to run before fillForm, which writes into the named
            // controls.
            InitializeComponent();
            CommonBLL.valPermissao(Tela.Carne_Rapido_Config, BLL.Tipo.Acessar);
            LogBLL.save(BLL.Tipo.Acessar, Tela.Carne_Rapido_Config.logAcessou(), Tela.Carne_Rapido_Config);
            fillForm();
        }

        private void fillForm() {
            Recebiveis_CarneRapido_Config obj = Recebiveis_CarneRapido_ConfigBLL.get();
            // Only codes above zero count as a saved default; otherwise the empty object stays and
            // the field remains blank.
            if (obj.CaixaPadrao > 0) {
                selCaixa = CaixaBLL.get(obj.CaixaPadrao);
                fillCaixa();
            }
            if (obj.BancoPadrao > 0) {
                selBanco = BancoBLL.get(obj.BancoPadrao);
                fillBanco();
            }
            if (obj.CartaoPadrao > 0) {
                selAdmin_Cartao = AdministradoraCartaoBLL.get(obj.CartaoPadrao);
                fillAdminCartao();
            }
            if (obj.PlanoPadrao > 0) {
                // The plan is fetched through getTipo with Receita, the same type the plan search
                // dialog is limited to.
                selPlano_Conta = PlanoConta1BLL.getTipo(obj.PlanoPadrao, PlanoConta3.TIPO.Receita);
                fillPlano();
            }
            chkNao_Permitir_Reparcelar.IsChecked = obj.Nao_Permite_Reparcelar;
            txtDias_Reparcelar.EditValue = obj.Reparcelar_Dias;
            txtVias_Impressao.EditValue = obj.Numero_Vias_Impressao;
            chkUtilizarTef.IsChecked = obj.UtilizarTef;

            listEtiquetas.AddRange(EtiquetaReportBLL.listByTipo(EtiquetaReport.TIPO.Carne));
            cbTicketCarne.ItemsSource = listEtiquetas;
            // Picks the list item whose Ide equals the saved layout's Ide; if the saved layout
            // matches the second carnê report, that item is shown, and with no match a new blank
            // EtiquetaReport is assigned.
            cbTicketCarne.SelectedItem = listEtiquetas.FirstOrDefault(i => i.Ide.Equals(obj.LayoutCarne.Ide)) ?? new EtiquetaReport();
            cbTicketCarne.RefreshData();
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e) {
            // Clears any message left by an earlier failed attempt.
            bStatus.Content = string.Empty;
            try {
                Recebiveis_CarneRapido_Config c = new Recebiveis_CarneRapido_Config();
                c.CaixaPadrao = selCaixa.Codigo;
                c.BancoPadrao = selBanco.Codigo;
                c.CartaoPadrao = selAdmin_Cartao.Codigo;
                c.Nao_Permite_Reparcelar = chkNao_Permitir_Reparcelar.IsChecked.Value;
                c.Reparcelar_Dias = txtDias_Reparcelar.getIntValue();
                c.PlanoPadrao = selPlano_Conta.Codigo;
                c.Numero_Vias_Impressao = txtVias_Impressao.getIntValue();
                c.UtilizarTef = chkUtilizarTef.IsChecked.Value;
                // The selected combo item becomes the stored layout; the blank first entry can be
                // saved this way.
                c.LayoutCarne = cbTicketCarne.toObj<EtiquetaReport>();

                Recebiveis_CarneRapido_ConfigBLL.save(c);
                LogBLL.save(BLL.Tipo.Gravar, "Gravou configurações da tela de Recebíveis - Carnê Rápido", Tela.Carne_Rapido_Config);
                // The saved values reach the quick carnê screen only when that screen is reopened.
                MessageBox.Show("Para que as configurações sejam aplicadas fecha e abra a tela novamente");
                Close();
            } catch (Exception ex) {
                // Any failure while reading the controls or saving keeps the window open and shows
                // the message instead of closing.
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e) {
            Close();
        }

        #region Caixa
        private void fillCaixa() {
            txtCaixa.Text = selCaixa.Codigo.ToString();
            lblCaixa__Nome.Label = selCaixa.Nome;
            // Codigo 0 means nothing is selected, so the "0" written above is replaced with empty
            // text while the label still shows the empty object's Nome.
            if (selCaixa.Codigo == 0) txtCaixa.Text = string.Empty;
        }

        private void callSearchCaixa(string start_filtro) {
            using (CaixaUI_Search c = new CaixaUI_Search(start_filtro)) {
                c.ShowDialog();
                // Whatever the dialog leaves in selectedObject replaces the current choice, and
                // the form is redrawn from it.
                selCaixa = c.selectedObject;
                fillCaixa();
            }
        }

        private void txtCaixa_PreviewKeyDown(object sender, KeyEventArgs e) {
            // The Down arrow opens the search dialog, filtered by whatever is already typed.
            if (e.Key == Key.Down) {
                callSearchCaixa(txtCaixa.Text);
            }
        }

        private void txtCaixa_LostFocus(object sender, RoutedEventArgs e) {
            bStatus.Content = string.Empty;
            int codigo;
            // Text that is empty or not an integer, such as "abc", resets to an empty Caixa and
            // blanks the box; "12" loads cash register 12.
            if (!string.IsNullOrEmpty(txtCaixa.Text) && int.TryParse(txtCaixa.Text, out codigo))
                selCaixa = CaixaBLL.get(codigo);
            else
                selCaixa = new Caixa();
            fillCaixa();
        }

        private void searchCaixa_Click(object sender, RoutedEventArgs e) {
            callSearchCaixa(txtCaixa.Text);
        }
        #endregion

        #region Banco
        /// <summary>
        /// Shows the bank code and name, blanking the code box when Codigo is 0.
        /// </summary>
        private void fillBanco() {
            txtBanco.Text = selBanco.Codigo.ToString();
            lblBanco__Nome.Label = selBanco.Nome;
            if (selBanco.Codigo == 0) txtBanco.Text = string.Empty;
        }

        private void callSearchBanco(string start_filtro) {
            using (BancoUI_Search c = new BancoUI_Search(start_filtro)) {
                c.ShowDialog();
                selBanco = c.selectedObject;
                fillBanco();
            }
        }

        private void txtBanco_PreviewKeyDown(object sender, KeyEventArgs e) {
            // Unlike the cash register handler, this one clears the status bar on every key, not
            // just on Down.
            bStatus.Content = string.Empty;
            if (e.Key == Key.Down) {
                callSearchBanco(txtBanco.Text);
            }
        }

        private void txtBanco_LostFocus(object sender, RoutedEventArgs e) {
            bStatus.Content = string.Empty;
            int codigo;
            // Same rule as the cash register: only a parseable integer triggers a lookup; anything
            // else clears the selection.
            if (!string.IsNullOrEmpty(txtBanco.Text) && int.TryParse(txtBanco.Text, out codigo))
                selBanco = BancoBLL.get(codigo);
            else
                selBanco = new Banco();
            fillBanco();
        }

        private void searchBanco_Click(object sender, RoutedEventArgs e) {
            bStatus.Content = string.Empty;
            callSearchBanco(txtBanco.Text);
        }
        #endregion

        #region Administradora de Cartão
        /// <summary>
        /// Shows the card administrator code and name, blanking the code box when Codigo is 0.
        /// </summary>
        private void fillAdminCartao() {
            txtAdmin_Cartao.Text = selAdmin_Cartao.Codigo.ToString();
            lblAdmin_Cartao__Nome.Label = selAdmin_Cartao.Nome;
            if (selAdmin_Cartao.Codigo == 0) txtAdmin_Cartao.Text = string.Empty;
        }

        private void callSearchAdmin_Cartao(string start_filtro) {
            using (AdministradoraCartaoUI_Search c = new AdministradoraCartaoUI_Search(start_filtro)) {
                c.ShowDialog();
                selAdmin_Cartao = c.selectedObject;
                fillAdminCartao();
            }
        }

        private void txtAdmin_Cartao_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Down) {
                callSearchAdmin_Cartao(txtAdmin_Cartao.Text);
            }
        }

        private void txtAdmin_Cartao_LostFocus(object sender, RoutedEventArgs e) {
            bStatus.Content = string.Empty;
            int codigo;
            // Empty or non-numeric text resets to an empty AdministradoraCartao before redrawing.
            if (!string.IsNullOrEmpty(txtAdmin_Cartao.Text) && int.TryParse(txtAdmin_Cartao.Text, out codigo))
                selAdmin_Cartao = AdministradoraCartaoBLL.get(codigo);
            else
                selAdmin_Cartao = new AdministradoraCartao();
            fillAdminCartao();
        }

        private void searchAdmin_Cartao_Click(object sender, RoutedEventArgs e) {
            bStatus.Content = string.Empty;
            callSearchAdmin_Cartao(txtAdmin_Cartao.Text);
        }
        #endregion

        #region Plano de Contas
        /// <summary>
        /// Shows the account plan code and name, blanking the code box when Codigo is 0.
        /// </summary>
        private void fillPlano() {
            txtPlano.Text = selPlano_Conta.Codigo.ToString();
            lblPlano__Nome.Label = selPlano_Conta.Nome;
            if (selPlano_Conta.Codigo == 0) txtPlano.Text = string.Empty;
        }

        private void callSearchPlano(string start_filtro) {
            // The search only offers revenue plans of the Analitico kind, so the default plan
            // stays in that group.
            using (PlanoConta1UISearch c = new PlanoConta1UISearch(start_filtro, PlanoConta3.TIPO.Receita, Keys.TIPO.Analitico)) {
                c.ShowDialog();
                // This dialog exposes its choice as selObject, and it replaces the current plan
                // unconditionally.
                selPlano_Conta = c.selObject;
                fillPlano();
            }
        }

        private void txtPlano_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Down) {
                callSearchPlano(txtPlano.Text);
            }
        }

        private void txtPlano_LostFocus(object sender, RoutedEventArgs e) {
            int codigo;
            // The parse only decides whether to look the plan up; this handler does not clear the
            // status bar as the other LostFocus handlers do.
            if (!string.IsNullOrEmpty(txtPlano.Text) && int.TryParse(txtPlano.Text, out codigo))
                selPlano_Conta = PlanoConta1BLL.getTipo(txtPlano.getIntValue(), PlanoConta3.TIPO.Receita);
            else
                selPlano_Conta = new PlanoConta1();
            fillPlano();
        }

        private void searchPlano_Click(object sender, RoutedEventArgs e) {
            callSearchPlano(txtPlano.Text);
        }
        #endregion

        private void chkNao_Permitir_Reparcelar_EditValueChanged(object sender, EditValueChangedEventArgs e) {
            CheckEdit c = (CheckEdit)sender;
            // Checking "do not allow reparceling" disables the days box, but confirm still saves
            // whatever number it holds.
            txtDias_Reparcelar.IsEnabled = !c.IsChecked.Value;
        }
    }
}
