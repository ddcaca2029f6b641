/*
 * Window that gathers filters for a payables report, checks them and opens a ContaPagarRelResult
 * window built from a parameter object suited to the report kind chosen in cbAgrupamento. Branch,
 * client/supplier, cost centre and chart-of-accounts lookups all work the same way: each keeps a
 * selected entity in a field, fills it from a typed code on focus loss or from a modal search
 * window, and shows its code and name through a fill method. The chosen report kind sets which
 * extra filter groups are visible and whether the add-favourite or remove-favourite button is
 * shown. Printing first validates the branch and dates, and every exception thrown while printing
 * is shown in bStatus.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Entity;
using Entity.Configs;
using Entity.Parameters.Reports.Financeiro;
using Util.Collections;
using Util.Exceptions;
using DevExpress.Xpf.LayoutControl;
using static Entity.Keys;
using System.Collections.Generic;
using Util.CustomClasses;
using MibeVio.CRM;
using MibeVio.Financeiro.CentroCustoUIs;
using Entity.Reports;
using Entity.Reports.Enums;
using Util;
using Util.Extensions;

namespace MibeVio.Financeiro.Relatorios.ContaPagarUIs
{
    public partial class ContaPagarRelUI : DevExpress.Xpf.Core.ThemedWindow
    {
        /// <summary>
        /// Static, so it is shared by every instance of the window; each report parameter built
        /// here receives this same situation text.
        /// </summary>
        static String situacao = Financeiro_Conta.SITUACAO.Todos.toStringDescription();
        /// <summary>
        /// Only assigned in removeFavorito, where it holds the favourite just read back so its Ide
        /// can be deleted.
        /// </summary>
        FuncionarioRelatorioFavorito relFavorito = new FuncionarioRelatorioFavorito();
        Filial selFilial;
        Cli_For selCliente;
        Funcionario selVendedor;
        CentroCusto selCentroCusto;
        PlanoConta1 selPlanoConta;
        List<Grupo_Mala_Direta> selGrupoMalaDireta = new List<Grupo_Mala_Direta>();
        List<ItemCombobox> loTipo = new List<ItemCombobox>();

        public ContaPagarRelUI()
        {
            initializeWindow();
        }
        
        /// <summary>
        /// Opens with a report kind already chosen. The kind is matched against the combo items by
        /// string, so 3 matches an item whose Value is "3"; if nothing matches, SelectedItem
        /// becomes null.
        /// </summary>
        public ContaPagarRelUI(int selectedTipoRelatorio)
        {
            initializeWindow();

            this.cbAgrupamento.SelectedItem = loTipo.FirstOrDefault(i => i.Value.Equals(selectedTipoRelatorio.ToString()));
            // Called here so that the visible groups and favourite buttons match the preselected
            // kind.
            fillTipoRel();
        }

        public void initializeWindow()
        {
            // The active-user check and InitializeComponent come before any access to named
            // controls, which do not exist until InitializeComponent runs.
            App.valCurrentUserActive(TIPO_SERIAL.LAM);
            InitializeComponent();

            // The permission check for browsing this screen runs before the access is logged.
            BLL.CommonBLL.valPermissao(Tela.Conta_Pagar_Rel, BLL.Tipo.Browse);
            BLL.LogBLL.save(BLL.Tipo.Browse, Tela.Conta_Pagar_Rel.logAcessou(), Tela.Conta_Pagar_Rel);

            // The combo items come from the report menu entries, with each item's Value being the
            // report code as a string; getIntValue on the combo turns it back into the code that
            // btnImprimir_Click and fillTipoRel compare against.
            loTipo = BLL.CommonBLL.convertMenuReportItensToItemCombobox(MenuModuloSub.ContaPagarModulo);
            cbAgrupamento.ItemsSource = loTipo;

            // inicia codigos
            this.selFilial = new Filial();
            // Starts every lookup with a non-null empty entity, so the fill methods and the
            // parameter constructors can read Codigo and Nome before the user selects anything.
            this.selCliente = new Cli_For();
            this.selVendedor = new Funcionario();
            this.selVendedor = new Funcionario();
            this.selCentroCusto = new CentroCusto();
            this.selPlanoConta = new PlanoConta1();

            // fillTipoRel and fillCbOrdem need loTipo already bound and cbOrdem empty, so they run
            // after the combo setup.
            fillTipoRel();
            fillCbOrdem();

            selGrupoMalaDireta = BLL.Grupo_Mala_DiretaBLL.listAll();
            // The blank entry with Codigo 0 at index 0 lets the group combo offer an empty choice;
            // the chosen item is passed on as GrupoCliente only for the supplier report.
            selGrupoMalaDireta.Insert(0, new Grupo_Mala_Direta { Codigo = 0, Nome = String.Empty });
            cbGrupo.ItemsSource = selGrupoMalaDireta;
            cbGrupo.RefreshData();


            this.cbShortcutData.fillShortcutData();

            // Replaces the empty branch with a copy of the logged-in branch, so the window opens
            // with that branch already filled in.
            this.selFilial = Login.get.copyFilial;
            fillFilial();

            this.cbAgrupamento.Focus();
        }

        void CbShortcutData_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // Picking a date shortcut writes the matching start and end dates into both date
            // editors.
            this.cbShortcutData.setDataEdits(this.txtDataIN, txtDataFN);
        }

        /// <summary>
        /// Throws ExceptionFP at the first failing rule; btnImprimir_Click catches it and shows its
        /// message. Equal start and end dates pass, since only a start later than the end is
        /// rejected.
        /// </summary>
        void validForm()
        {
            // A branch with code zero comes from clearing the branch field, because
            // txtFilial_LostFocus then stores a new empty Filial.
            if (this.selFilial.Codigo.isZero())
                throw new ExceptionFP("Não foi possível identificar a filial selecionada");

            if (this.txtDataIN.getDateTimeValue().isDefaultDate())
                throw new ExceptionFP("Data inicial é obrigatória.");

            if (this.txtDataFN.getDateTimeValue().isDefaultDate())
                throw new ExceptionFP("Data final é obrigatória.");

            if (this.txtDataIN.getDateTimeValue() > this.txtDataFN.getDateTimeValue())
                throw new ExceptionFP("A data inicial não pode ser maior que a data final.");
        }

        /// <summary>
        /// The selected report code is compared against each report's Codigo in turn. If it matches
        /// none of them, nothing is printed and no message appears.
        /// </summary>
        void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                validForm();

                if (this.cbAgrupamento.getIntValue().Equals(MenuReportItem.ContaPagarPorVencimento.Codigo))
                    callPrintPorVencimento();
                else if (this.cbAgrupamento.getIntValue().Equals(MenuReportItem.ContaPagarPorEmissao.Codigo))
                    callPrintPorEmissao();
                else if (this.cbAgrupamento.getIntValue().Equals(MenuReportItem.ContaPagarPorFornecedor.Codigo))
                    callPrintPorFornecedor();
                else if (this.cbAgrupamento.getIntValue().Equals(MenuReportItem.ContaPagarPorPlanoConta.Codigo))
                    callPrintPorPlanoConta();
                else if (this.cbAgrupamento.getIntValue().Equals(MenuReportItem.ContaPagarPorDataCompetencia.Codigo))
                    callPorDataCompetencia();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Collects the shared filters into a parameter object filtered by due date. The entity
        /// fields are passed even when they still hold the empty starting objects.
        /// </summary>
        void callPrintPorVencimento()
        {
            RelContaPagarPorVencimentoParameter parameter =
                new RelContaPagarPorVencimentoParameter(
                    this.selFilial,
                    new DateRange(this.txtDataIN.getDateTimeValue(), this.txtDataFN.getDateTimeValue()),
                    this.selCliente,
                    this.selPlanoConta,
                    this.selCentroCusto);
            parameter.TipoFiltroData = RelContaPagarPorVencimentoParameter.FILTRO_DATA.VENCIMENTO;
            parameter.Situacao = situacao;
            // The combo's integer is cast straight to the enum, and such a cast does not check
            // that the value is a defined member.
            parameter.SituacaoEntrega = (RelContaParameter.EntregueNaoEntregue)this.cbeEntregue.getIntValue();

            // This call runs inside the caller's try block, so any exception it throws ends up in
            // bStatus and the result window is never opened.
            parameter.isValid();

            ContaPagarRelResult wdw = new ContaPagarRelResult(parameter);
            wdw.Show();
        }

        /// <summary>
        /// Same as callPrintPorVencimento except that the parameter type filters by issue date.
        /// </summary>
        void callPrintPorEmissao()
        {
            RelContaPagarPorEmissaoParameter parameter =
                new RelContaPagarPorEmissaoParameter(
                    this.selFilial,
                    new DateRange(this.txtDataIN.getDateTimeValue(), this.txtDataFN.getDateTimeValue()),
                    this.selCliente,
                    this.selPlanoConta,
                    this.selCentroCusto);
            parameter.TipoFiltroData = RelContaPagarPorEmissaoParameter.FILTRO_DATA.EMISSAO;
            parameter.Situacao = situacao;
            parameter.SituacaoEntrega = (RelContaParameter.EntregueNaoEntregue)this.cbeEntregue.getIntValue();

            parameter.isValid();

            ContaPagarRelResult wdw = new ContaPagarRelResult(parameter);
            wdw.Show();
        }

        void callPrintPorFornecedor()
        {
            RelContaPagarPorFornecedorParameter parameter =
               new RelContaPagarPorFornecedorParameter(
                   this.selFilial,
                   new DateRange(this.txtDataIN.getDateTimeValue(), this.txtDataFN.getDateTimeValue()),
                   this.selCliente,
                   this.selPlanoConta,
                   this.selCentroCusto);

            parameter.TipoFiltroData = RelContaPagarPorFornecedorParameter.FILTRO_DATA.VENCIMENTO;
            parameter.Situacao = situacao;
            parameter.SituacaoEntrega = (RelContaParameter.EntregueNaoEntregue)this.cbeEntregue.getIntValue();
            // Only this report carries the group. A direct cast of a null SelectedItem gives null,
            // and the blank first entry is passed as an object with Codigo 0.
            parameter.GrupoCliente = (Grupo_Mala_Direta)cbGrupo.SelectedItem;

            parameter.isValid();

            ContaPagarRelResult wdw = new ContaPagarRelResult(parameter);
            wdw.Show();
        }

        void callPrintPorPlanoConta()
        {
            RelContaPagarPorPlanoContaParameter parameter =
               new RelContaPagarPorPlanoContaParameter(
                   this.selFilial,
                   new DateRange(this.txtDataIN.getDateTimeValue(), this.txtDataFN.getDateTimeValue()),
                   this.selCliente,
                   this.selPlanoConta,
                   this.selCentroCusto);
            parameter.TipoFiltroData = RelContaPagarPorPlanoContaParameter.FILTRO_DATA.VENCIMENTO;
            parameter.Situacao = situacao;
            parameter.SituacaoEntrega = (RelContaParameter.EntregueNaoEntregue)this.cbeEntregue.getIntValue();

            parameter.isValid();

            ContaPagarRelResult wdw = new ContaPagarRelResult(parameter);
            wdw.Show();
        }

        /// <summary>
        /// Only this report takes the ordering from cbOrdem, which fillTipoRel makes visible only
        /// for this kind. The dates are parsed from the editors' display text.
        /// </summary>
        void callPorDataCompetencia()
        {
            RelContaPagaDataCompetenciaParameter parameter =
                new RelContaPagaDataCompetenciaParameter(
                    this.selFilial,
                    new DateRange(this.txtDataIN.DisplayText.toDateTime(), this.txtDataFN.DisplayText.toDateTime()),
                    this.selCliente,
                    this.selPlanoConta,
                    this.selCentroCusto);

            // The combo Value holds the enum's integer, so it casts back to the same ORDEM member.
            parameter.Ordem = (RelContaParameter.ORDEM)this.cbOrdem.getIntValue();
            parameter.TipoFiltroData = RelContaParameter.FILTRO_DATA.COMPETENCIA;
            parameter.Situacao = situacao;
            parameter.SituacaoEntrega = (RelContaParameter.EntregueNaoEntregue)this.cbeEntregue.getIntValue();

            parameter.isValid();

            ContaPagarRelResult wdw = new ContaPagarRelResult(parameter);
            wdw.Show();
        }

        void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        void cbAgrupamento_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            fillTipoRel();
        }

        /// <summary>
        /// Every optional group is hidden first and then only the ones the selected kind needs are
        /// shown again, so switching kinds never leaves an old group visible. Each branch also
        /// reads the current user's favourite for that report code to set the favourite buttons.
        /// </summary>
        void fillTipoRel()
        {
            llgFornecedor.Visibility =
            llgOrdem.Visibility =
            llyGrupo.Visibility = Visibility.Collapsed;

            //  nao mexer ordem do ifs
            if (this.cbAgrupamento.getIntValue().Equals(MenuReportItem.ContaPagarPorFornecedor.Codigo))
            {
                llyGrupo.Visibility = Visibility.Visible;
                llgFornecedor.Visibility = Visibility.Visible;
                fillFavorito(BLL.FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.ContaPagarPorFornecedor.Codigo));
            }
            else if (this.cbAgrupamento.getIntValue().Equals(MenuReportItem.ContaPagarPorDataCompetencia.Codigo))
            {
                llgOrdem.Visibility = Visibility.Visible;
                fillFavorito(BLL.FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.ContaPagarPorDataCompetencia.Codigo));
            }
            else if (this.cbAgrupamento.getIntValue().Equals(MenuReportItem.ContaPagarPorVencimento.Codigo))
                fillFavorito(BLL.FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.ContaPagarPorVencimento.Codigo));
            else if (this.cbAgrupamento.getIntValue().Equals(MenuReportItem.ContaPagarPorEmissao.Codigo))
                fillFavorito(BLL.FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.ContaPagarPorEmissao.Codigo));
            else if (this.cbAgrupamento.getIntValue().Equals(MenuReportItem.ContaPagarPorPlanoConta.Codigo))
                fillFavorito(BLL.FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.ContaPagarPorPlanoConta.Codigo));
        }

        /// <summary>
        /// Lists every ORDEM member except the one with value zero and DATA_BAIXA, each as an item
        /// with its description as text and its integer as a string value.
        /// </summary>
        void fillCbOrdem()
        {
            try
            {
                foreach (RelContaParameter.ORDEM tipoRelatorio in Enum.GetValues(typeof(RelContaParameter.ORDEM)))
                {
                    if (tipoRelatorio.toInt().isNotZero() && !tipoRelatorio.Equals(RelContaParameter.ORDEM.DATA_BAIXA))
                    {
                        ItemCombobox item = new ItemCombobox
                        {
                            Text = tipoRelatorio.toStringDescription(),
                            Value = tipoRelatorio.toInt().ToString(),
                        };
                        cbOrdem.Items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens a modal branch search starting from the typed text. Whatever the window exposes as
        /// filialSelected after it closes replaces the current branch, and the using block disposes
        /// the window.
        /// </summary>
        void callFilialSearch(String start_filtro)
        {
            using (Configuracoes.FilialUI_Search wdw = new Configuracoes.FilialUI_Search(start_filtro))
            {
                wdw.ShowDialog();
                this.selFilial = wdw.filialSelected;
                fillFilial();
            }
        }

        void txtFilial_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callFilialSearch(this.txtFilial.DisplayText);
        }

        /// <summary>
        /// A typed code is looked up by its integer value; an empty field resets the branch to an
        /// empty Filial, which validForm later rejects.
        /// </summary>
        void txtFilial_LostFocus(object sender, RoutedEventArgs e)
        {
            this.bStatus.Content = String.Empty;

            if (this.txtFilial.DisplayText.isNotEmpty())
                this.selFilial = BLL.FilialBLL.get(this.txtFilial.getIntValue());
            else
                this.selFilial = new Filial();

            fillFilial();
        }

        void searchFilial_Click(object sender, RoutedEventArgs e)
        {
            this.callFilialSearch(this.txtFilial.DisplayText);
        }

        /// <summary>
        /// A zero code is shown as empty text instead of "0", and the name label always shows the
        /// entity's Nome.
        /// </summary>
        void fillFilial()
        {
            this.txtFilial.EditValue = this.selFilial.Codigo.isNotZero() ? this.selFilial.Codigo.ToString() : String.Empty;
            this.lblFilial__Nome.Label = this.selFilial.Nome;
        }

        void fillCliente()
        {
            this.txtCliente.EditValue = (this.selCliente.Codigo.isNotZero()) ? this.selCliente.Codigo.ToString() : String.Empty;
            this.lblCliente__Nome.Label = this.selCliente.Nome;
        }

        /// <summary>
        /// The search is set up for the client, supplier and carrier type and the billing-client
        /// search setup; its selectedObject becomes the selected client.
        /// </summary>
        void callSearchCliente(String start_filtro)
        {
            using (Cliente_SearchUI wdw =
                new Cliente_SearchUI(start_filtro,
                    Cli_For.TIPO.CLIENTE_FORNECEDOR_TRANSPORTADOR,
                    Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.CLIENTE_COBRANCA))
            {
                wdw.ShowDialog();
                this.selCliente = wdw.selectedObject;
                fillCliente();
            }
        }

        void txtCliente_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchCliente(this.txtCliente.DisplayText);
        }

        /// <summary>
        /// Client codes are read as long, while branch, cost-centre and plan codes are read as int.
        /// </summary>
        void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.txtCliente.DisplayText.isNotEmpty())
                this.selCliente = BLL.Cli_ForBLL.get(this.txtCliente.getLongValue());
            else
                this.selCliente = new Cli_For();

            fillCliente();
        }

        /// <summary>
        /// Opens the client registration window in the mode set by the true flag. Whatever it
        /// exposes as selectedObject after closing becomes the selected client, and any error is
        /// shown in bStatus.
        /// </summary>
        void newCliente_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (ClienteUI wdw = new ClienteUI(true))
                {
                    wdw.ShowDialog();
                    this.selCliente = wdw.selectedObject;
                    fillCliente();
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        void searchCliente_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchCliente(this.txtCliente.DisplayText);
        }


        void searchCentroCusto_Click(object sender, RoutedEventArgs e)
        {
            callSearchCentroCusto(this.txtCentroCusto.DisplayText);
        }

        void txtCentroCusto_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchCentroCusto(this.txtCentroCusto.DisplayText);
        }

        /// <summary>
        /// Cost-centre search with the same true flag that the focus-loss lookup passes to
        /// CentroCustoBLL.get.
        /// </summary>
        void callSearchCentroCusto(String start_filtro)
        {
            using (CentroCustoUISearch wdw = new CentroCustoUISearch(start_filtro, true))
            {
                wdw.ShowDialog();
                this.selCentroCusto = wdw.selectedObject;
                fillCentroCusto();
            }
        }

        void fillCentroCusto()
        {
            this.txtCentroCusto.EditValue = (this.selCentroCusto.Codigo.isNotZero()) ? this.selCentroCusto.Codigo.ToString() : String.Empty;
            this.lblCentroCusto__Nome.Label = this.selCentroCusto.Nome;
        }

        void txtCentroCusto_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = String.Empty;

            if (txtCentroCusto.DisplayText.isNotEmpty())
                selCentroCusto = BLL.CentroCustoBLL.get(this.txtCentroCusto.getIntValue(), true);
            else
                selCentroCusto = new CentroCusto();

            fillCentroCusto();
        }

        void fillPlano()
        {
            this.txtPlano.EditValue = (this.selPlanoConta.Codigo.isNotZero()) ? this.selPlanoConta.Codigo.ToString() : String.Empty;
            this.lblPlano__Nome.Label = this.selPlanoConta.Nome;
        }

        void callSearchPlano(String start_filtro)
        {
            // Both the search and the lookup in txtPlano_LostFocus ask for analytical accounts
            // only (PlanoConta3.TIPO.ANALITICO).
            using (PlanoConta1UISearch wdw = new PlanoConta1UISearch(start_filtro, PlanoConta3.TIPO.ANALITICO, TIPO.PlanoConta))
            {
                wdw.ShowDialog();
                this.selPlanoConta = wdw.selObject;
                fillPlano();
            }
        }

        void txtPlano_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchPlano(this.txtPlano.DisplayText);
        }

        /// <summary>
        /// Unlike the branch and client lookups, this one is wrapped in a try block, so a failed
        /// account lookup shows its message in bStatus instead of being thrown from the event
        /// handler.
        /// </summary>
        void txtPlano_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.bStatus.Content = String.Empty;

                if (this.txtPlano.DisplayText.isNotEmpty())
                    this.selPlanoConta = BLL.PlanoConta1BLL.getTipo(this.txtPlano.getIntValue(), PlanoConta3.TIPO.ANALITICO);
                else
                    this.selPlanoConta = new PlanoConta1();

                fillPlano();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        void searchPlano_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchPlano(this.txtPlano.DisplayText);
        }



        /// <summary>
        /// By default the remove button is shown. An empty Ide means no stored favourite, and then
        /// only the add button is shown.
        /// </summary>
        void fillFavorito(FuncionarioRelatorioFavorito relatorioFavorito)
        {
            this.btnAdcionarFavorito.Visibility = System.Windows.Visibility.Collapsed;
            this.btnRemoverFavorito.Visibility = System.Windows.Visibility.Visible;

            if (relatorioFavorito.Ide.isEmpty())
            {
                this.btnAdcionarFavorito.Visibility = System.Windows.Visibility.Visible;
                this.btnRemoverFavorito.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        void btnAdcionarFavorito_Click(object sender, RoutedEventArgs e)
        {
            this.salvaFavorito();
        }

        void btnRemoverFavorito_Click(object sender, RoutedEventArgs e)
        {
            this.removeFavorito();
        }

        /// <summary>
        /// Saves a favourite made of the current user and the selected report code. The buttons
        /// then follow the Ide held by the saved object, so if Ide is still empty after the save,
        /// the add button stays visible.
        /// </summary>
        void salvaFavorito()
        {
            try
            {
                FuncionarioRelatorioFavorito newRelatorioFavorito = new FuncionarioRelatorioFavorito();
                newRelatorioFavorito.Funcionario__Ide = Login.get.copyUser.Ide;
                newRelatorioFavorito.RelatorioId = this.cbAgrupamento.getIntValue();
                BLL.FuncionarioRelatorioFavoritoBLL.save(newRelatorioFavorito);

                fillFavorito(newRelatorioFavorito);
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Reads the stored favourite for the current user and report kind to get the Ide to
        /// delete, then resets the buttons from a newly constructed favourite object.
        /// </summary>
        void removeFavorito()
        {
            try
            {
                relFavorito = BLL.FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, this.cbAgrupamento.getIntValue());

                BLL.FuncionarioRelatorioFavoritoBLL.del(relFavorito.Ide);
                fillFavorito(new FuncionarioRelatorioFavorito());
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }
    }
}
