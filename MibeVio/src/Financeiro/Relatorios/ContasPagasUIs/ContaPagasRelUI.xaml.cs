/*
 * A WPF window that gathers filters for the paid accounts-payable reports and opens the report
 * chosen in cbAgrupamento. The filters are branch, supplier, expense plan account, cost center,
 * CFOP, DFe model, date range and, for one report type, sort order. Each selected entity lives in
 * a sel* field and can be set two ways: from a modal search dialog (Down key or button) or from a
 * code typed and looked up on LostFocus. The matching fill* method then copies the field back into
 * its edit box and name label. Printing dispatches on the report type to a callPrint* method,
 * which builds that type's parameter object, calls isValid and shows ContaPagaRelResult. Favorite
 * buttons are toggled per report type through FuncionarioRelatorioFavoritoBLL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;
using Util;
using Util.CustomClasses;
using MibeVio.Configuracoes;
using MibeVio.Estoque;
using BLL;
using MibeVio.CRM;
using Util.Collections;
using MibeVio.Financeiro.CentroCustoUIs;
using Entity;
using Entity.Configs;
using Entity.Parameters.Reports.Financeiro;
using Entity.Reports;
using Entity.Reports.Enums;

namespace MibeVio.Financeiro.Relatorios.ContasPagasUIs
{
    /// <summary>
    /// Interaction logic for ContaPagasRelUI.xaml
    /// </summary>
    public partial class ContaPagasRelUI
    {
        /// <summary>
        /// Each print method assigns this before reading it. The renegotiation report sets
        /// Renegociado and the others set Quitado, so a value left by one print never carries into
        /// the next.
        /// </summary>
        private string situacao = (Financeiro_Conta.SITUACAO.Quitado).toStringDescription();
        /// <summary>
        /// Only callPorDataCompetencia reads this, and it assigns DATA_COMPETENCIA just before
        /// building its parameters.
        /// </summary>
        private RelContaParameter.FILTRO_DATA filtroData = RelContaParameter.FILTRO_DATA.DATA_QUITACAO;
        /// <summary>
        /// Assigned only in removeFavorito, to hold the record fetched for deletion.
        /// </summary>
        private FuncionarioRelatorioFavorito relFavorito = new FuncionarioRelatorioFavorito();
        /// <summary>
        /// Report-type items shown in cbAgrupamento; the second constructor searches their Value
        /// strings to preselect a type.
        /// </summary>
        private List<ItemCombobox> loTipo = new List<ItemCombobox>();

        /// <summary>
        /// initializeWindow sets these selection fields to fresh empty instances (Codigo zero). The
        /// fill* methods and parameter constructors therefore start from objects rather than from
        /// the null defaults.
        /// </summary>
        private Filial selFilial;
        private Cli_For selCliente;
        private Funcionario selVendedor;
        private CentroCusto selCentroCusto;
        private PlanoConta1 selPlanoConta;
        /// <summary>
        /// Also reset to a new Cfop in initializeWindow, so this initializer is overwritten on
        /// every construction.
        /// </summary>
        private Cfop selCfop = new Cfop();
        

        //constructor
        public ContaPagasRelUI() => this.initializeWindow();

        /// <summary>
        /// Runs initializeWindow first so the combobox already has its items. It then selects the
        /// item whose Value equals the number as text; with no match, FirstOrDefault yields null as
        /// the selection. fillTipoRel is called again because the call inside initializeWindow ran
        /// before this selection existed.
        /// </summary>
        public ContaPagasRelUI(int selectedTipoRelatorio)
        {
            this.initializeWindow();
            cbAgrupamento.SelectedItem = loTipo.FirstOrDefault(i => i.Value.Equals(selectedTipoRelatorio.ToString()));
            fillTipoRel();
        }

        /// <summary>
        /// Checks the active user before building the controls, then checks screen permission
        /// before writing the access log. The report list must be bound before fillTipoRel reads
        /// the combobox value.
        /// </summary>
        public void initializeWindow()
        {
            App.valCurrentUserActive();
            this.InitializeComponent();

            CommonBLL.valPermissao(Tela.Conta_Pagar_Rel);
            LogBLL.save(Tipo.Acesso, Tela.Conta_Pagar_Rel.logAcessou(), Tela.Conta_Pagar_Rel);

            // Report items for the accounts-payable submenu become the choices of cbAgrupamento.
            loTipo = CommonBLL.convertMenuReportItensToItemCombobox(MenuModuloSub.ContaPagar);
            cbAgrupamento.ItemsSource = loTipo;
            fillTipoRel();

            selFilial = new Filial();
            selCliente = new Cli_For();
            selVendedor = new Funcionario();
            selCentroCusto = new CentroCusto();
            selPlanoConta = new PlanoConta1();
            selCfop = new Cfop();
            
            // fillCbOrdem adds items on every call, so it must run only once per window.
            fillCbOrdem();
            cbShortcutData.fillShortcutData();

            // The default branch is a copy of the logged-in branch, replacing the empty Filial set
            // just above.
            selFilial = Login.get.copyFilial;
            fillFilial();

            this.cbAgrupamento.Focus();
        }

        /// <summary>
        /// Adds one item per ORDEM value except the one equal to zero. Value holds the integer as
        /// text so callPorDataCompetencia can cast getIntValue back to ORDEM.
        /// </summary>
        private void fillCbOrdem()
        {
            try
            {
                foreach (RelContaParameter.ORDEM e in Enum.GetValues(typeof(RelContaParameter.ORDEM)))
                {
                    if (e.toInt().isNotZero())
                    {
                        var i = new ItemCombobox { Text = e.toStringDescription(), Value = e.toInt().ToString() };
                        cbOrdem.Items.Add(i);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The shortcut combobox writes its start and end dates into the two date edits.
        /// </summary>
        private void CbShortcutData_SelectedIndexChanged(object sender, System.Windows.RoutedEventArgs e) => cbShortcutData.setDataEdits(txtDataIN, txtDataFN);

        /// <summary>
        /// Compares the selected report code with each MenuReportItem code and calls the matching
        /// print method; a code with no match does nothing. Any exception raised while building,
        /// validating or opening the report appears in bStatus instead of propagating.
        /// </summary>
        private void btnImprimir_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                if (cbAgrupamento.getIntValue().Equals(MenuReportItem.ContaPagasPorQuitacao.Codigo))
                    this.callPrintPorQuitacao();

                else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.ContaPagasPorRenegociacao.Codigo))
                    this.callPrintPorRenegociacao();

                else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.ContaPagasPorFornecedor.Codigo))
                    this.callPrintPorFornecedor();

                else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.ContaPagasPorPlanoConta.Codigo))
                    this.callPrintPorPlanoConta();

                else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.ContaPagasPorDataCompetencia.Codigo))
                    this.callPorDataCompetencia();

                else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.ContaPagasPorEmissao.Codigo))
                    this.callPrintPorEmissao();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Builds quitação-report parameters from the shared selections and the two date edits,
        /// with situação forced to Quitado.
        /// </summary>
        private void callPrintPorQuitacao()
        {
            situacao = (Financeiro_Conta.SITUACAO.Quitado).toStringDescription();
            var param = new RelContaPagaQuitacaoParameter(this.selFilial,
                new DateRange(this.txtDataIN.getDateTimeValue(),this.txtDataFN.getDateTimeValue()),
                this.selCliente,this.selPlanoConta, this.selCentroCusto)
            {
                Situacao = situacao,
                ModeloDfe = this.txtModeloDfe.getIntValue(),
                Cfop = this.selCfop
            };
            // isValid runs before the result window is created, so any exception it raises stops
            // the print and reaches btnImprimir's catch.
            param.isValid();

            var result = new ContaPagaRelResult(param);
            result.Show();
        }

        /// <summary>
        /// The only report that sets situação to Renegociado; the other fields match the quitação
        /// report.
        /// </summary>
        private void callPrintPorRenegociacao()
        {
            situacao = (Financeiro_Conta.SITUACAO.Renegociado).toStringDescription();
            var param = new RelContaPagaRenegociacaoParameter(this.selFilial,
                new DateRange(this.txtDataIN.getDateTimeValue(), this.txtDataFN.getDateTimeValue()),
                this.selCliente,this.selPlanoConta, this.selCentroCusto)
            {
                Situacao = situacao,
                ModeloDfe = this.txtModeloDfe.getIntValue(),
                Cfop = this.selCfop
            };
            param.isValid();

            var result = new ContaPagaRelResult(param);
            result.Show();
        }

        /// <summary>
        /// Same filter set as the quitação report, built into the supplier-grouped parameter type.
        /// </summary>
        private void callPrintPorFornecedor()
        {
            situacao = (Financeiro_Conta.SITUACAO.Quitado).toStringDescription();
            var param = new RelContaPagaFornecedorParameter(this.selFilial,
                new DateRange(this.txtDataIN.getDateTimeValue(),this.txtDataFN.getDateTimeValue()), 
                this.selCliente,this.selPlanoConta, this.selCentroCusto)
            {
                Situacao = situacao,
                ModeloDfe = this.txtModeloDfe.getIntValue(),
                Cfop = this.selCfop
            };
            param.isValid();

            var result = new ContaPagaRelResult(param);
            result.Show();
        }

        /// <summary>
        /// Plan account and cost center go both to the constructor and to the initializer
        /// properties, so both hold the current selections.
        /// </summary>
        private void callPrintPorPlanoConta()
        {
            situacao = (Financeiro_Conta.SITUACAO.Quitado).toStringDescription();
            var param = new RelContaPagaPlanoContaParameter(this.selFilial,
                new DateRange(this.txtDataIN.getDateTimeValue(), this.txtDataFN.getDateTimeValue()),
                this.selCliente,this.selPlanoConta, this.selCentroCusto)
            {
                Situacao = situacao,
                PlanoConta = this.selPlanoConta,
                CentroCusto = this.selCentroCusto,
                ModeloDfe = this.txtModeloDfe.getIntValue(),
                Cfop = this.selCfop
            };
            param.isValid();

            var result = new ContaPagaRelResult(param);
            result.Show();
        }

        /// <summary>
        /// Unlike the other print methods, this one reads dates from DisplayText through toDateTime
        /// and uses the sort order from cbOrdem. That control is visible only when this report type
        /// is selected.
        /// </summary>
        private void callPorDataCompetencia()
        {
            filtroData = RelContaParameter.FILTRO_DATA.DATA_COMPETENCIA;
            situacao = (Financeiro_Conta.SITUACAO.Quitado).toStringDescription();
            var param = new RelContaPagaDataCompetenciaParameter(this.selFilial, 
                new DateRange(this.txtDataIN.DisplayText.toDateTime(), this.txtDataFN.DisplayText.toDateTime()), 
                this.selCliente,this.selPlanoConta, this.selCentroCusto)
            {
                // The cast assumes the selected item's Value is one of the ORDEM integers added by
                // fillCbOrdem.
                Ordem = (RelContaParameter.ORDEM)this.cbOrdem.getIntValue(),
                Situacao = situacao,
                TipoFiltroData = filtroData,
                ModeloDfe = this.txtModeloDfe.getIntValue(),
                Cfop = this.selCfop
            };
            param.isValid();

            var result = new ContaPagaRelResult(param);
            result.Show();
        }

        /// <summary>
        /// Sets the date filter to CONTA_EMISSAO directly rather than through the filtroData field.
        /// </summary>
        private void callPrintPorEmissao()
        {
            situacao = (Financeiro_Conta.SITUACAO.Quitado).toStringDescription();
            var param = new RelContaPagaEmissaoParameter(this.selFilial,
                new DateRange(this.txtDataIN.getDateTimeValue(), this.txtDataFN.getDateTimeValue()),
                this.selCliente,this.selPlanoConta, this.selCentroCusto)
            {
                Situacao = situacao,
                TipoFiltroData = RelContaParameter.FILTRO_DATA.CONTA_EMISSAO,
                ModeloDfe = this.txtModeloDfe.getIntValue(),
                Cfop = this.selCfop
            };
            param.isValid();

            var result = new ContaPagaRelResult(param);
            result.Show();
        }

        /// <summary>
        /// Looks up the current user's favorite for the selected report code and updates the
        /// add/remove buttons. A code with no matching branch leaves the buttons as they were.
        /// </summary>
        private void fillTipoRel()
        {
            if (cbAgrupamento.getIntValue().Equals(MenuReportItem.ContaPagasPorQuitacao.Codigo))
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide,MenuReportItem.ContaPagasPorQuitacao.Codigo));
            
            else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.ContaPagasPorRenegociacao.Codigo))
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide,MenuReportItem.ContaPagasPorRenegociacao.Codigo));

            else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.ContaPagasPorFornecedor.Codigo))
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide,MenuReportItem.ContaPagasPorFornecedor.Codigo));

            else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.ContaPagasPorPlanoConta.Codigo))
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide,MenuReportItem.ContaPagasPorPlanoConta.Codigo));

            else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.ContaPagasPorDataCompetencia.Codigo))
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide,MenuReportItem.ContaPagasPorDataCompetencia.Codigo));

            else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.ContaPagasPorEmissao.Codigo))
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide,MenuReportItem.ContaPagasPorEmissao.Codigo));
        }

        private void btnCancelar_Click(object sender, System.Windows.RoutedEventArgs e) => this.Close();

        /// <summary>
        /// Opens the branch search pre-filtered by the given text. After the dialog closes,
        /// whatever filialSelected holds replaces selFilial and is displayed.
        /// </summary>
        private void callFilialSearch(string start_filtro)
        {
            using (var filialSearch = new FilialUI_Search(start_filtro))
            {
                filialSearch.ShowDialog();
                this.selFilial = filialSearch.filialSelected;
                this.fillFilial();
            }
        }

        private void txtFilial_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                this.callFilialSearch(this.txtFilial.DisplayText);
        }

        /// <summary>
        /// Clears the status, then loads the branch for the typed code. Empty text resets the field
        /// to an empty Filial so the display is cleared.
        /// </summary>
        private void txtFilial_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            this.bStatus.Content = string.Empty;
            if (this.txtFilial.DisplayText.isNotEmpty())
                this.selFilial = FilialBLL.get(this.txtFilial.getIntValue());
            else
                this.selFilial = new Filial();
            this.fillFilial();
        }

        private void searchFilial_Click(object sender, System.Windows.RoutedEventArgs e) => this.callFilialSearch(this.txtFilial.DisplayText);

        /// <summary>
        /// A zero code shows a blank box, otherwise the code as text; for example Codigo 3 shows
        /// "3" with the branch name in the label.
        /// </summary>
        private void fillFilial()
        {
            this.txtFilial.EditValue = this.selFilial.Codigo.isNotZero() ? this.selFilial.Codigo.ToString() : string.Empty;
            this.lblFilial__Nome.Label = this.selFilial.Nome;
        }

        private void fillCliente()
        {
            this.txtCliente.EditValue = this.selCliente.Codigo.isNotZero() ? this.selCliente.Codigo.ToString() : string.Empty;
            this.lblCliente__Nome.Label = this.selCliente.Nome;
        }

        /// <summary>
        /// The search is limited to suppliers and uses the account-payable report's search
        /// configuration.
        /// </summary>
        private void callSearchCliente(string start_filtro)
        {
            using (CRM.Cliente_SearchUI cliFornSearch = new CRM.Cliente_SearchUI(start_filtro, Cli_For.TIPO.FORNECEDOR, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.Conta_Pagar_Rel))
            {
                cliFornSearch.ShowDialog();
                this.selCliente = cliFornSearch.selectedObject;
                this.fillCliente();
            }
        }

        private void txtCliente_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                this.callSearchCliente(this.txtCliente.DisplayText);
        }

        /// <summary>
        /// Supplier codes are read as long values, unlike the int codes of the other lookups.
        /// </summary>
        private void txtCliente_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.txtCliente.DisplayText.isNotEmpty())
                this.selCliente = Cli_ForBLL.get(this.txtCliente.getLongValue());
            else
                this.selCliente = new Cli_For();
            this.fillCliente();
        }

        /// <summary>
        /// Opens the client form as a dialog and takes its selectedObject as the supplier
        /// afterwards; errors go to the status bar.
        /// </summary>
        private void newCliente_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                using (var ficha = new CRM.ClienteUI(true))
                {
                    ficha.ShowDialog();
                    this.selCliente = ficha.selectedObject;
                    this.fillCliente();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Passes Text as the start filter, while the key handler passes DisplayText.
        /// </summary>
        private void searchCliente_Click(object sender, System.Windows.RoutedEventArgs e) => this.callSearchCliente(this.txtCliente.Text);

        private void searchCentroCusto_Click(object sender, System.Windows.RoutedEventArgs e) => this.callSearchCentroCusto(this.txtCentroCusto.DisplayText);

        private void txtCentroCusto_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                this.callSearchCentroCusto(this.txtCentroCusto.DisplayText);
        }

        /// <summary>
        /// The same true flag is passed here and to CentroCustoBLL.get on LostFocus.
        /// </summary>
        private void callSearchCentroCusto(string start_filtro)
        {
            using (var centroCustoSearch = new CentroCustoUISearch(start_filtro, true))
            {
                centroCustoSearch.ShowDialog();
                this.selCentroCusto = centroCustoSearch.selectedObject;
                this.fillCentroCusto();
            }
        }

        private void fillCentroCusto()
        {
            this.txtCentroCusto.EditValue = this.selCentroCusto.Codigo.isNotZero() ? this.selCentroCusto.Codigo.ToString() : string.Empty;
            this.lblCentroCusto__Nome.Label = this.selCentroCusto.Nome;
        }

        /// <summary>
        /// Empty text resets to an empty CentroCusto; otherwise the cost center is loaded by the
        /// typed code.
        /// </summary>
        private void txtCentroCusto_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            this.bStatus.Content = string.Empty;
            if (this.txtCentroCusto.DisplayText.isNotEmpty())
                this.selCentroCusto = CentroCustoBLL.get(this.txtCentroCusto.getIntValue(), true);
            else
                this.selCentroCusto = new CentroCusto();
            this.fillCentroCusto();
        }

        private void fillPlano()
        {
            this.txtPlano.EditValue = this.selPlanoConta.Codigo.isNotZero() ? this.selPlanoConta.Codigo.ToString() : string.Empty;
            this.lblPlano__Nome.Label = this.selPlanoConta.Nome;
        }

        /// <summary>
        /// Both the search and the LostFocus lookup restrict plan accounts to the DESPESA type.
        /// </summary>
        private void callSearchPlano(string start_filtro)
        {
            using (var planoSearch = new PlanoConta1UISearch(start_filtro, PlanoConta3.TIPO.DESPESA))
            {
                planoSearch.ShowDialog();
                this.selPlanoConta = planoSearch.selObject;
                this.fillPlano();
            }
        }

        private void txtPlano_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                this.callSearchPlano(this.txtPlano.DisplayText);
        }

        private void txtPlano_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            this.bStatus.Content = string.Empty;
            if (this.txtPlano.DisplayText.isNotEmpty())
                this.selPlanoConta = PlanoConta1BLL.getTipo(this.txtPlano.getIntValue(), PlanoConta3.TIPO.DESPESA);
            else
                this.selPlanoConta = new PlanoConta1();
            this.fillPlano();
        }

        private void searchPlano_Click(object sender, System.Windows.RoutedEventArgs e) => this.callSearchPlano(this.txtPlano.DisplayText);

        /// <summary>
        /// Writes the code first, then blanks the box when the code is zero. The result matches the
        /// other fill methods: empty for zero, the number otherwise.
        /// </summary>
        private void fillCfop()
        {
            this.txtCFOPDfe.EditValue = this.selCfop.Codigo.ToString();
            this.dxliCFOP__Nome.Label = this.selCfop.Nome;

            if (this.selCfop.Codigo.isZero())
                this.txtCFOPDfe.EditValue = string.Empty;
        }

        /// <summary>
        /// Unlike the other LostFocus lookups, this one catches errors and shows them in bStatus.
        /// </summary>
        private void txtCFOPDfe_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            this.bStatus.Content = string.Empty;
            try
            {
                if (this.txtCFOPDfe.DisplayText.isNotEmpty())
                    this.selCfop = CfopBLL.get(this.txtCFOPDfe.getIntValue());
                else
                    this.selCfop = new Cfop();
                this.fillCfop();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void callCFOP_Search(string start_filtro)
        {
            using (var searchCFOP = new CfopSearchUI(start_filtro))
            {
                searchCFOP.ShowDialog();
                this.selCfop = searchCFOP.selectedObject;
                this.fillCfop();
            }
        }

        /// <summary>
        /// Handles the key on PreviewKeyDown, while the other fields use PreviewKeyUp.
        /// </summary>
        private void txtCFOPDfe_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key == System.Windows.Input.Key.Down)
                    callCFOP_Search(this.txtCFOPDfe.DisplayText);
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Opens the CFOP search with an empty filter, ignoring any typed text.
        /// </summary>
        private void searchCFOP_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.bStatus.Content = string.Empty;
            try { callCFOP_Search(string.Empty); }
            catch (Exception ex) { this.bStatus.Content = ex.getExceptionMessage(); }
        }

        /// <summary>
        /// An empty Ide means no saved favorite: the add button shows and the remove button hides,
        /// otherwise the reverse. Exactly one of the two is visible after each call.
        /// </summary>
        private void fillFavorito(FuncionarioRelatorioFavorito relatorioFavorito)
        {
            this.btnAdcionarFavorito.Visibility = relatorioFavorito.Ide.isEmpty()
                ? System.Windows.Visibility.Visible
                : System.Windows.Visibility.Collapsed;

            this.btnRemoverFavorito.Visibility = relatorioFavorito.Ide.isNotEmpty()
                ? System.Windows.Visibility.Visible
                : System.Windows.Visibility.Collapsed;
        }

        private void btnAdcionarFavorito_Click(object sender, System.Windows.RoutedEventArgs e) => salvaFavorito();

        private void btnRemoverFavorito_Click(object sender, System.Windows.RoutedEventArgs e) => removeFavorito();

        /// <summary>
        /// Saves a favorite for the current user and selected report, then toggles the buttons from
        /// that same object. The remove button appears only if the record carries a non-empty Ide
        /// after save.
        /// </summary>
        private void salvaFavorito()
        {
            try
            {
                var rel = new FuncionarioRelatorioFavorito
                {
                    Funcionario__Ide = Entity.Login.get.copyUser.Ide,
                    RelatorioId = cbAgrupamento.getIntValue()
                };

                FuncionarioRelatorioFavoritoBLL.save(rel);

                fillFavorito(rel);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Re-reads the favorite from storage to get its Ide, deletes it, then passes an empty
        /// record so the add button returns.
        /// </summary>
        private void removeFavorito()
        {
            try
            {
                relFavorito = FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, cbAgrupamento.getIntValue());

                FuncionarioRelatorioFavoritoBLL.del(relFavorito.Ide);

                fillFavorito(new FuncionarioRelatorioFavorito());
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Refreshes the favorite buttons for the new report type. The sort-order group stays
        /// hidden except for the competence-date report, the only print path that reads cbOrdem.
        /// </summary>
        private void CbAgrupamento_SelectedIndexChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            fillTipoRel();
            llgOrdem.Visibility = System.Windows.Visibility.Collapsed;

            if (cbAgrupamento.getIntValue().Equals(MenuReportItem.ContaPagasPorDataCompetencia.Codigo))
                llgOrdem.Visibility = System.Windows.Visibility.Visible;
        }
    }
}
