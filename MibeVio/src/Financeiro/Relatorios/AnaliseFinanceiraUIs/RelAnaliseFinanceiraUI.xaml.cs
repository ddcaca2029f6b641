/*
 * Lets the user pick one financial analysis report type, a date range and filters (branch, account
 * plan, seller, cost center and cost price table), then opens a result window with a parameter
 * object for that report. Building the window checks the login and the permission, logs the
 * access, loads the report types and cost tables, and defaults the branch to the logged-in one.
 * Choosing a report type runs fillFiltros, which shows the filter groups that type uses and sets
 * the favorite buttons. The four lookup filters follow one pattern: a typed code is resolved on
 * lost focus, the Down key or a button opens a search dialog, and a fill method copies the
 * selected object's code and name into the editors. btnImprimir_Click validates the form, then
 * dispatches on the selected report code.
 */
using BLL;
using Entity;
using Entity.Enumerators.ConfiguracaoEnumerators;
using MibeVio.Financeiro;
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Util.Extensions;
using FuncionarioEnumerators = Entity.Enumerators.ConfiguracaoEnumerators.FuncionarioEnumerators;

namespace MibeVio.Financeiro.Relatorios.AnaliseFinanceiraUIs
{
    public partial class RelAnaliseFinanceiraUI : DevExpress.Xpf.Core.ThemedWindow
    {
        #region "Entitys" 
        /// <summary>
        /// Current filter selections, passed into the report parameters. An empty new instance
        /// (Codigo zero) stands for nothing chosen, and the fill methods show a blank code for it.
        /// </summary>
        Filial selFilial;
        PlanoConta1 selPlanoConta;
        Funcionario selVendedor;
        CentroCusto selCentroCusto;
        /// <summary>
        /// Loaded once in initializeWindow. Used as the combo source and to find the default cost
        /// table when the cost-of-sale box is unchecked.
        /// </summary>
        List<TabelaPreco> tabelasCusto = new List<TabelaPreco>();
        #endregion
        #region "Globais" 
        /// <summary>
        /// Only assigned in removeFavorito, with the favorite record read just before deleting it.
        /// </summary>
        FuncionarioRelatorioFavorito relFavorito = new FuncionarioRelatorioFavorito();
        #endregion
        #region "Inicializar" 
        public RelAnaliseFinanceiraUI()
        {
            initializeWindow();
        }

        /// <summary>
        /// Preselects a report type by comparing each combo item's string Value with the number as
        /// text, so 12 matches "12". If nothing matches, FirstOrDefault gives null and no type is
        /// selected.
        /// </summary>
        public RelAnaliseFinanceiraUI(int selectedTipoRelatorio)
        {
            initializeWindow();
             cbTipo.SelectedItem = loTipo.FirstOrDefault(i => i.Value.Equals(selectedTipoRelatorio.ToString()));
            // Run again because initializeWindow already called fillFiltros before any type was
            // selected. This makes the filter groups and favorite buttons match the preselected
            // type.
            fillFiltros();
        }

        /// <summary>
        /// Order matters here: the controls exist only after InitializeComponent. All combo
        /// sources, editor values and default selections are therefore set after it.
        /// </summary>
        public void initializeWindow()
        {
            App.valCurrentUserActive();
            InitializeComponent();

            CommonBLL.valPermissao(Tela.Relatorio_Analise_Financ, Tipo.VISUALIZAR);

            // The access is logged only after the permission check for viewing this screen.
            LogBLL.save(Tipo.VISUALIZAR, Tela.Relatorio_Analise_Financ.logAcessou(), Tela.Relatorio_Analise_Financ);

            // Report types come from the analysis submenu. loTipo is kept so the second
            // constructor can search it.
            loTipo = CommonBLL.convertMenuReportItensToItemCombobox(Entity.Reports.Enums.MenuModuloSub.Analise_Financeira);
            cbTipo.ItemsSource = loTipo;

            // Starts every filter as an empty instance so the fill methods and report parameters
            // have objects to read before the user picks anything.
            selFilial = new Filial();
            selPlanoConta = new PlanoConta1();
            selVendedor = new Funcionario();
            selCentroCusto = new CentroCusto();

            tabelasCusto = TabelaPrecoBLL.listCustos();
            cbTabelaCusto.ItemsSource = tabelasCusto;
            cbTabelaCusto.RefreshData();
            // Checked by default, so the result report gets an empty TabelaPreco unless the user
            // unchecks it and picks a table.
            chkCustoVenda.IsChecked = true;

            cbShortcutData.fillShortcutData();
            // Replaces the empty branch with the logged-in branch copy. fillFilial then shows its
            // code and name.
            selFilial = Login.get.copyFilial;

            fillFilial();
            cbTipo.Focus();
            fillFiltros();
        }
        #endregion
        #region "Content" 
        private void CbShortcutData_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // A date shortcut writes both the start and end editors at once.
            cbShortcutData.setDataEdits(txtDataIN, txtDataFN);
        }

        /// <summary>
        /// Throws ExceptionFP on the first failed rule, and the caller shows the message in the
        /// status bar. Both dates are required first, then their order is checked: a start of 10
        /// March with an end of 1 March fails. Last, the user's access to selFilial is checked.
        /// </summary>
        private  void validForm()
        {

            if (txtDataIN.getDateTimeValue().isDefaultDate()) throw new Util.Exceptions.ExceptionFP("Data inicial é obrigatória.");
            if (txtDataFN.getDateTimeValue().isDefaultDate()) throw new Util.Exceptions.ExceptionFP("Data final é obrigatória.");

            if (txtDataFN.getDateTimeValue() < txtDataIN.getDateTimeValue()) throw new Util.Exceptions.ExceptionFP("A data inicial não pode ser maior que a data final.");

            Login.get.User.checkFilial(FuncionarioEnumerators.PermissaoAcessoFilial.NENHUMA_CONTA, selFilial);
        }
              
        /// <summary>
        /// Compares the selected type's int with each report code in turn. A type matching none of
        /// them does nothing. Any exception from validation or from building the report ends up as
        /// text in bStatus.
        /// </summary>
        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                validForm();

                if (cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.AnaliseFinanceiraDemonstrativoDeResultado.Codigo))
                {
                    callDemonstrativoResultado();
                }
                else if (cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.AnaliseFinanceiraFluxoCaixaDetalhado.Codigo))
                {
                    callFluxoCaixaEfetivadoDetalhado();
                }
                else if (cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.AnaliseFinanceiraFluxoCaixaResumido.Codigo))
                {
                    callFluxoCaixaEfetivadoResumido();
                }
                else if (cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.AnaliseFinanceiraFluxoCaixaEmAbertoDetalhado.Codigo))
                {
                    callFluxoCaixaAbertoDetalhado();
                }
                else if (cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.AnaliseFinanceiraFluxoCaixaEmAbertoResumido.Codigo))
                {
                    callFluxoCaixaAbertoResumido();
                }
                else if (cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.AnaliseFinanceiraComissoesPorRecebiveisEfetivados.Codigo))
                {
                    callComissoesRecebiveisEfetivado();
                }

            }
            catch (Exception erro)
            {
                bStatus.Content = erro.getExceptionMessage();
            }

        }

        private void callDemonstrativoResultado()
        {      

            // Only the result (DRE) report carries the account plan, seller and cost table
            // together with the cost center.
            var paramet = new Entity.Parameters.Reports.Financeiro.DreRelatorioParameter(
                Entity.Reports.MenuReportItem.AnaliseFinanceiraDemonstrativoDeResultado.Codigo,
                selFilial,
                new Util.Collections.DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()))
            {
                // A checked box sends an empty TabelaPreco. Otherwise the combo's selected item is
                // cast and sent, and it is null when nothing is selected.
                tabelaCusto = (chkCustoVenda.IsChecked.Value ? new TabelaPreco() : (TabelaPreco)cbTabelaCusto.SelectedItem),
                Vendedor = selVendedor,
                PlanoConta = selPlanoConta,
                CentroCusto = selCentroCusto
            };
            var result = new RelAnaliseFinanceiraUIResult(paramet);
            result.Show();
        }

        private void callFluxoCaixaEfetivadoDetalhado()
        {
            // The four cash-flow methods differ only in parameter class, report code and
            // situation. The two realized ones use EFETIVADO and the two open ones use EM_ABERTO,
            // sent as the enum's description string.
            var paramet = new Entity.Parameters.Reports.Financeiro.RelAnaliseFinanceiraCaixaEfetivadoDetalhadoParameter(
                Entity.Reports.MenuReportItem.AnaliseFinanceiraFluxoCaixaDetalhado.Codigo,
                selFilial,
                new Util.Collections.DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()))
            {
                Situacao = Financeiro_Conta.SITUACAO.EFETIVADO.toStringDescription(),
                CentroCusto = selCentroCusto
            };
            var result = new RelAnaliseFinanceiraUIResult(paramet);
            result.Show();
        }

        private void callFluxoCaixaEfetivadoResumido()
        {
            var paramet = new Entity.Parameters.Reports.Financeiro.RelAnaliseFinanceiraFluxoCaixaEfetivadoResumidoParameter(
                Entity.Reports.MenuReportItem.AnaliseFinanceiraFluxoCaixaResumido.Codigo,
                selFilial,
                new Util.Collections.DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()))
            {
                Situacao = Financeiro_Conta.SITUACAO.EFETIVADO.toStringDescription(),
                CentroCusto = selCentroCusto
            };
            var result = new RelAnaliseFinanceiraUIResult(paramet);
            result.Show();
        }

        private void callFluxoCaixaAbertoDetalhado()
        {
            // Open-items variant: the situation is EM_ABERTO instead of EFETIVADO.
            var paramet = new Entity.Parameters.Reports.Financeiro.RelAnaliseFinanceiraCaixaAbertoDetalhadoParameter(
                Entity.Reports.MenuReportItem.AnaliseFinanceiraFluxoCaixaEmAbertoDetalhado.Codigo,
                selFilial,
                new Util.Collections.DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()))
            {
                Situacao = Financeiro_Conta.SITUACAO.EM_ABERTO.toStringDescription(),
                CentroCusto = selCentroCusto
            };
            var result = new RelAnaliseFinanceiraUIResult(paramet);
            result.Show();
        }

        private void callFluxoCaixaAbertoResumido()
        {
            var paramet = new Entity.Parameters.Reports.Financeiro.RelAnaliseFinanceiraFluxoCaixaAbertoResumidoParameter(
                Entity.Reports.MenuReportItem.AnaliseFinanceiraFluxoCaixaEmAbertoResumido.Codigo,
                selFilial,
                new Util.Collections.DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()))
            {
                Situacao = Financeiro_Conta.SITUACAO.EM_ABERTO.toStringDescription(),
                CentroCusto = selCentroCusto
            };
            var result = new RelAnaliseFinanceiraUIResult(paramet);
            result.Show();
        }

        private void callComissoesRecebiveisEfetivado()
        {
            // The commission report carries the seller and no cost center, in line with
            // fillFiltros hiding the cost center group for this type.
            var paramet = new Entity.Parameters.Reports.Financeiro.RelAnaliseFinanceiraComissoesEfetivadosParameter(
                Entity.Reports.MenuReportItem.AnaliseFinanceiraComissoesPorRecebiveisEfetivados.Codigo,
                selFilial,
                new Util.Collections.DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()))
            {
                Vendedor = selVendedor,
                Situacao = Financeiro_Conta.SITUACAO.EFETIVADO.toStringDescription(),
            };
            var result = new RelAnaliseFinanceiraUIResult(paramet);
            result.Show();
        }

        #endregion
        #region "Buttons" 

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion
        #region "Combobox" 
        private List<Util.CustomClasses.ItemCombobox> loTipo = new List<Util.CustomClasses.ItemCombobox>();

        public void cbTipoIndexChange(object sender, RoutedEventArgs e)
        {

            fillFiltros();
        }

        /// <summary>
        /// First resets every group to its default: only the cost center is visible. Then the
        /// branch for the selected type makes its own groups visible. Each matched type also reads
        /// the user's stored favorite for that code to set the add/remove buttons. If the type
        /// matches no branch, the favorite buttons keep their previous state.
        /// </summary>
        public void fillFiltros()
        {
            lgoPlanoContas.Visibility = Visibility.Collapsed;
            lgoVendedor.Visibility = Visibility.Collapsed;
            lgoCentroCusto.Visibility = Visibility.Visible;
            lgoTabelaCusto.Visibility = Visibility.Collapsed;

            if (cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.AnaliseFinanceiraDemonstrativoDeResultado.Codigo))
            {
                lgoPlanoContas.Visibility = Visibility.Visible;
                lgoTabelaCusto.Visibility = Visibility.Visible;
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, Entity.Reports.MenuReportItem.AnaliseFinanceiraDemonstrativoDeResultado.Codigo));
            }
            else if (cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.AnaliseFinanceiraComissoesPorRecebiveisEfetivados.Codigo))
            {
                lgoVendedor.Visibility = Visibility.Visible;
                lgoCentroCusto.Visibility = Visibility.Collapsed;
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, Entity.Reports.MenuReportItem.AnaliseFinanceiraComissoesPorRecebiveisEfetivados.Codigo));

            }
            else if (cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.AnaliseFinanceiraFluxoCaixaDetalhado.Codigo))
            {
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, Entity.Reports.MenuReportItem.AnaliseFinanceiraFluxoCaixaDetalhado.Codigo));
            }
            else if (cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.AnaliseFinanceiraFluxoCaixaResumido.Codigo))
            {
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, Entity.Reports.MenuReportItem.AnaliseFinanceiraFluxoCaixaResumido.Codigo));
            }
            else if (cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.AnaliseFinanceiraFluxoCaixaEmAbertoDetalhado.Codigo))
            {
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, Entity.Reports.MenuReportItem.AnaliseFinanceiraFluxoCaixaEmAbertoDetalhado.Codigo));
            }
            else if (cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.AnaliseFinanceiraFluxoCaixaEmAbertoResumido.Codigo))
            {
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, Entity.Reports.MenuReportItem.AnaliseFinanceiraFluxoCaixaEmAbertoResumido.Codigo));
            }
        }
        #endregion
        #region "Use Events" 
        /// <summary>
        /// The dialog is modal. Whatever it leaves in filialSelected replaces selFilial before
        /// fillFilial reads its Codigo and Nome.
        /// </summary>
        private void callFilialSearch(string start_filtro)
        {
            using (var screen = new MibeVio.Configuracoes.FilialUI_Search( start_filtro ) )
            {
                screen.ShowDialog();
                this.selFilial = screen.filialSelected;
                fillFilial();
            }
        }

        private void txtFilial_PreviewKeyUp(object sender, KeyEventArgs e)
        {

            if (e.Key.Equals(Key.Down))
            {
                callFilialSearch(txtFilial.Text);
            }
        }

        /// <summary>
        /// Clears the old status message, then resolves the typed code to a branch. Empty text
        /// resets the filter to an empty Filial.
        /// </summary>
        private void txtFilial_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            if (txtFilial.DisplayText.isNotEmpty())
                selFilial = FilialBLL.get(txtFilial.getIntValue());
            else
                selFilial = new Filial();

            fillFilial();

        }

        private void searchFilial_Click(object sender, RoutedEventArgs e)
        {  callFilialSearch(txtFilial.DisplayText); 
        }

        private void fillFilial() {

            // Codigo zero is shown as a blank box rather than "0".
            txtFilial.EditValue = selFilial.Codigo.isNotZero() ? selFilial.Codigo.ToString() : string.Empty;
            lblFilial__Nome.Label = selFilial.Nome;
        }
         
        #endregion
        #region "Plano" 

        private void fillPlano()
        {

            txtPlano.EditValue = selPlanoConta.Codigo.isNotZero() ? selPlanoConta.Codigo.ToString() : string.Empty;
            lblPlano__Nome.Label = selPlanoConta.Nome;
        }

        private void callSearchPlano(string start_filtro)
        {
            // The search offers only PLANO-level accounts of type SAIDA.
            using (var screen = new PlanoConta1UISearch(start_filtro, PlanoConta3.TIPO.PLANO,  Keys.TIPO.SAIDA) )
            {
                screen.ShowDialog();
                this.selPlanoConta = screen.selObject;
                fillPlano();
            }
        }

        private void txtPlano_PreviewKeyUp(object sender, KeyEventArgs e)
        {

            if (e.Key.Equals(Key.Down))
            {
                callSearchPlano(txtPlano.DisplayText);
            }
        }

        /// <summary>
        /// A typed code is looked up with the same PLANO level the search dialog uses. Empty text
        /// resets the plan to an empty instance.
        /// </summary>
        private void txtPlano_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = "";
            if (txtPlano.DisplayText.isNotEmpty())
                selPlanoConta = PlanoConta1BLL.getTipo(txtPlano.getIntValue(), PlanoConta3.TIPO.PLANO );
            else
                selPlanoConta = new PlanoConta1();

            fillPlano();
        }

        private void searchPlano_Click(object sender, RoutedEventArgs e)
        {
            callSearchPlano(txtPlano.DisplayText);
        }

        #endregion 
        #region "Vendedor" 

        private void callVendedorSearch(string start_filtro)
        {
            // Seller search of the MIBEVIO kind. The result replaces selVendedor before
            // fillVendedor reads it.
            using (var screen = new MibeVio.Configuracoes.FuncionarioUIs.FuncionarioUI_Search( start_filtro , false, Configuracoes.FuncionarioUIs.FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR.MIBEVIO, false, false, false, false) )
            {
                screen.ShowDialog();
                this.selVendedor = screen.selectedObject;
                fillVendedor();
            }
        }

        private void txtVendedor_PreviewKeyUp(object sender, KeyEventArgs e)
        {

            if (e.Key.Equals(Key.Down))
            {
                callVendedorSearch(txtVendedor.DisplayText);
            }
        }

        /// <summary>
        /// Same pattern as the branch field: resolve the typed code, or reset to an empty
        /// Funcionario when the box is empty.
        /// </summary>
        private void txtVendedor_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            if (txtVendedor.DisplayText.isNotEmpty())
                selVendedor = FuncionarioBLL.get(txtVendedor.getIntValue());
            else
                selVendedor = new Funcionario();

            fillVendedor();
        }

        private void searchVendedor_Click(object sender, RoutedEventArgs e)
        {  callVendedorSearch(txtVendedor.DisplayText); 
        }

        private void fillVendedor() {

            txtVendedor.EditValue = selVendedor.Codigo.isNotZero() ? selVendedor.Codigo.ToString() : string.Empty;
            lblVendedor_Nome.Label = selVendedor.Nome;
        }
        #endregion
        #region "CentroCusto" 
        private void searchCentroCusto_Click(object sender, RoutedEventArgs e) { callSearchCentroCusto(txtCentroCusto.DisplayText); }

        private void txtCentroCusto_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
            {
                callSearchCentroCusto(txtCentroCusto.DisplayText);
            }

        }

        private void callSearchCentroCusto(string start_filtro)
        {
            // The selected cost center replaces selCentroCusto before fillCentroCusto reads its
            // code and name.
            using (var screen = new MibeVio.Financeiro.CentroCustoUIs.CentroCustoUISearch(start_filtro, true) )
            {
                screen.ShowDialog();
                this.selCentroCusto = screen.selectedObject;
                fillCentroCusto();
            }
        }

        private void fillCentroCusto()
        {
            txtCentroCusto.EditValue = selCentroCusto.Codigo.isNotZero() ? selCentroCusto.Codigo.ToString() : string.Empty;
            lblCentroCusto__Nome.Label = selCentroCusto.Nome;
        }

        /// <summary>
        /// Resolves a typed cost center code on leaving the box. Empty text resets it to an empty
        /// CentroCusto.
        /// </summary>
        private void txtCentroCusto_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            if (txtCentroCusto.DisplayText.isNotEmpty()) 
                selCentroCusto = CentroCustoBLL.get(txtCentroCusto.getIntValue(), false);
            else
                selCentroCusto = new CentroCusto();

            fillCentroCusto();

        }

        #endregion
        #region "Favorito" 
        /// <summary>
        /// The two buttons are mutually exclusive. An empty Ide means the report is not a favorite,
        /// so only "add" shows; a filled Ide shows only "remove".
        /// </summary>
        private void fillFavorito(FuncionarioRelatorioFavorito relatorioFavorito)
        {
            btnAdcionarFavorito.Visibility = relatorioFavorito.Ide.isEmpty() ? Visibility.Visible : Visibility.Collapsed;
            btnRemoverFavorito.Visibility = relatorioFavorito.Ide.isNotEmpty() ? Visibility.Visible : Visibility.Collapsed;
        }

        private void btnAdcionarFavorito_Click(object sender, RoutedEventArgs e)
        {
            salvaFavorito();
        }

        private void btnRemoverFavorito_Click(object sender, RoutedEventArgs e)
        {
            removeFavorito();
        }

        /// <summary>
        /// Builds a new favorite from the current user and report type, then saves it. The button
        /// state is taken from this same object, so it switches to "remove" only if its Ide is
        /// filled at that point.
        /// </summary>
        private void salvaFavorito()
        {
            try
            {
                var relatorioFavorito = new FuncionarioRelatorioFavorito();
                relatorioFavorito.Funcionario__Ide = Login.get.copyUser.Ide;
                relatorioFavorito.RelatorioId = cbTipo.getIntValue();

                FuncionarioRelatorioFavoritoBLL.save(relatorioFavorito);

                fillFavorito(relatorioFavorito);
            }
            catch (Exception erro)
            {
                bStatus.Content = erro.getExceptionMessage();
            }
        }

        /// <summary>
        /// Reads the stored favorite again to get its Ide, deletes it by that Ide, and passes an
        /// empty record so only "add" shows.
        /// </summary>
        private void removeFavorito()
        {
            try
            {
                relFavorito = FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, cbTipo.getIntValue());

                FuncionarioRelatorioFavoritoBLL.del(relFavorito.Ide);
                fillFavorito(new FuncionarioRelatorioFavorito());
            }
            catch (Exception erro)
            {
                bStatus.Content = erro.getExceptionMessage();
            }
        }

        #endregion

        /// <summary>
        /// Unchecking reveals the table row and preselects the login's default cost table, matched
        /// by Ide. If no loaded table matches, FirstOrDefault leaves the selection null.
        /// </summary>
        private void ChkCustoVenda_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (chkCustoVenda.IsChecked.Value)
            {
                lliTabela.Visibility = Visibility.Collapsed;
            }
            else
            {
                lliTabela.Visibility = Visibility.Visible;
                cbTabelaCusto.SelectedItem = tabelasCusto.FirstOrDefault(i => i.Ide.Equals(Login.get.TabelaPrecoCustoPadrao__Ide));
            }
        }

    }
}
