/*
 * Collects filters for the paid receivables and payables reports and opens a result window for the
 * chosen report. Each filter field (branch, client, salesperson, card administrator, account plan,
 * city) keeps a selected entity. That entity starts as an empty new object, is replaced by a
 * search dialog or a code lookup on lost focus, and is shown back on screen by a matching fill
 * method. fillTipoRel runs on every change of type, card filter or grouping: it shows or hides the
 * card and installment controls, narrows the grouping list and refreshes the favorite buttons.
 * Printing checks the installment selection, then dispatches on type and grouping to a callRel
 * method that packs all current selections into a report parameter, validates it and shows
 * RecebivelPagoRelatorioResult. Exceptions from these steps are written to the status bar instead
 * of propagating.
 */
using BLL;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Editors.Settings;
using MibeVio.Configuracoes;
using MibeVio.Configuracoes.FuncionarioUIs;
using MibeVio.CRM;
using MibeVio.Financeiro.RecebiveisUIs.AdministradoraCartaoUIs;
using Entity;
using Entity.Configs;
using Entity.Parameters.Reports.Financeiro;
using Entity.Reports;
using Entity.Reports.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Util.Collections;
using Util.CustomClasses;
using Util.Extensions;
using Entity.Parameters.Reports;
using System.Windows.Controls;
using DevExpress.Xpf.Core;

namespace MibeVio.Financeiro.Relatorios.RecebiveisPagosUIs
{
    /// <summary>
    /// Lógica interna para RecebivelPagoRelatorioUI.xaml
    /// </summary>
    public partial class RecebivelPagoRelatorioUI : ThemedWindow
    {
        #region Variáveis
        /// <summary>
        /// Every selection starts as an empty entity rather than null, so the fill methods can read
        /// Codigo and Nome without null checks. A zero Codigo is displayed as an empty text box.
        /// </summary>
        Filial selFilial = new Filial();
        Cli_For selCliente = new Cli_For();
        Funcionario selFuncionario = new Funcionario();
        AdministradoraCartao selAdministradora = new AdministradoraCartao();
        PlanoConta1 selPlanoConta = new PlanoConta1();
        /// <summary>
        /// Holds the favorite last loaded by removeFavorito. No other method in this window reads
        /// it.
        /// </summary>
        FuncionarioRelatorioFavorito relFavorito = new FuncionarioRelatorioFavorito();
        /// <summary>
        /// Report kinds offered in cbAgrupamento, built from the report menu items of the
        /// Recebiveis module. Each item's Value is a report code in string form, which the favorite
        /// constructor and the grouping filters compare against.
        /// </summary>
        List<ItemCombobox> loAgrupamento = new List<ItemCombobox>();
        /// <summary>
        /// Unlike the other selections, the city is not reset in initializeWindow. It keeps this
        /// empty value until a search or a lost-focus lookup replaces it.
        /// </summary>
        Cidades selCidade = new Cidades();

        /// <summary>
        /// Cleared and refilled from cbParcelamento at the start of every print, then handed to
        /// each report parameter as TiposParcelamento.
        /// </summary>
        List<string> listTiposParcelamento = new List<string>();
        #endregion

        #region Construtores
        /// <summary>
        /// Opens with whatever grouping fillTipoRel picks, which is index 1 when nothing is
        /// selected yet.
        /// </summary>
        public RecebivelPagoRelatorioUI()
        {
            initializeWindow();
        }

        /// <summary>
        /// Construtor utilizado quando o usuário utiliza a tecla favorito, assim abrindo com o tipo de relatorio que ele escolheu como favorito.
        /// </summary>
        /// <param name="selectedTipoRelatorio"></param>
        public RecebivelPagoRelatorioUI(int selectedTipoRelatorio)
        {
            // Must run first: it loads loAgrupamento and binds it to the combo, and the lookup on
            // the next line searches that list.
            initializeWindow();

            // Matches by string because the item values are strings. For a code such as 12, the
            // item whose Value is "12" is selected. When no item matches, FirstOrDefault gives
            // null, so nothing is selected and fillTipoRel falls back to index 1.
            this.cbAgrupamento.SelectedItem = this.loAgrupamento.FirstOrDefault(i => i.Value.Equals(selectedTipoRelatorio.ToString()));
            // Re-run so that the visible controls, the grouping filter and the favorite buttons
            // follow the grouping just selected.
            fillTipoRel();
        }

        /// <summary>
        /// Shared setup for both constructors. The order matters because later steps read lists and
        /// controls prepared by earlier ones: the grouping items must be bound before fillTipoRel
        /// filters them.
        /// </summary>
        public void initializeWindow()
        {
            // The active-user check runs before the XAML controls are created, and the permission
            // check runs before the access is logged.
            App.valCurrentUserActive();
            InitializeComponent();

            // Both the permission check and the access log use the receivables report screen.
            CommonBLL.valPermissao(Tela.Recebiveis_Rel);
            LogBLL.save(Tipo.Acesso, Tela.Recebiveis_Rel.logAcessou(), Tela.Recebiveis_Rel);
            //Carregando combobox com tipo de relatorios
            this.loAgrupamento = CommonBLL.convertMenuReportItensToItemCombobox(MenuModuloSub.Recebiveis);
            // Binding must happen before fillTipoRel below, which applies FilterCriteria to these
            // items and may select index 1.
            this.cbAgrupamento.ItemsSource = this.loAgrupamento;

            // Resets every selection except the city to an empty entity. selFilial is overwritten
            // again a few lines further down.
            selFilial = new Filial();
            selCliente = new Cli_For();
            selFuncionario = new Funcionario();
            selAdministradora = new AdministradoraCartao();
            selPlanoConta = new PlanoConta1();

            // Sets the initial control visibility, grouping filter and favorite buttons for the
            // type currently in cbTipo.
            fillTipoRel();
            this.cbCartao.fillFrom_filtroCartao();
            // All installment types start checked. This is why callPrint's required-value check
            // passes even while cbParcelamento is collapsed, unless the user has cleared it.
            cbParcelamento.SelectAllItems();
            // Loads the date shortcut options. Choosing one later fills both date editors through
            // CbShortcutData_SelectedIndexChanged.
            this.cbShortcutData.fillShortcutData();

            // Pegando a empresa selecionada
            this.selFilial = Login.get.copyFilial;
            fillFilial();

            cbTipo.Focus();
        }
        #endregion



        #region Geral
        /// <summary>
        /// Copies the range of the chosen shortcut into the start and end date editors. Every
        /// report parameter reads these editors as its DateRange.
        /// </summary>
        private void CbShortcutData_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            this.cbShortcutData.setDataEdits(this.txtDataIN, this.txtDataFN);
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            callPrint();
        }

        /// <summary>
        /// Builds and shows the report chosen by the type and grouping combos, reporting any
        /// failure in the status bar instead of throwing.
        /// </summary>
        private void callPrint()
        {
            try
            {
                InitializeComponent();
                // The button is disabled and the status text set before the work starts. DoEvents
                // lets the window repaint so the message appears while the report is built on the
                // UI thread. The finally block re-enables the button on every path, including
                // failures.
                this.btnImprimir.IsEnabled = false;
                this.bStatus.Content = "Aguarde, gerando relatório...";
                App.DoEvents();

                //Populando lista de parcelamentos selecionados
                this.listTiposParcelamento.Clear();
                // A null value means no installment type is checked. The exception is caught below
                // and its message is shown in the status bar, so no report opens.
                if (this.cbParcelamento.EditValue == null) throw new Exception("Tipo de parcelamento é obrigatório");
                // Each checked item is stored in string form. For example, two checked items give
                // a two-entry list that every report parameter then receives.
                List<object> lo = this.cbParcelamento.EditValue as List<object>;
                foreach (var i in lo) this.listTiposParcelamento.Add(i.ToString());

                //Populando e chamando relatórios
                if (cbTipo.getStringValue().Equals(Financeiro_Conta.TIPO.A_RECEBER.toStringDescription()))
                {
                    if (this.cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisPagosPorQuitacao.Codigo))
                    {
                        callRelRecebivelCartaoQuitacao();
                    }
                    else if (this.cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisPagosPorRenegociacao.Codigo))
                    {
                        callRelRecebivelCartaoRenegociacao();
                    }
                    else if (this.cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisPagosPorVendedor.Codigo))
                    {
                        callRelRecebivelCartaoQuitVendedor();
                    }
                    else if (this.cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisPagosPorClienteResumido.Codigo))
                    {
                        callRelRecebivelClienteResumido();
                    }
                    else if (this.cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisPagosPorPlanoConta.Codigo))
                    {
                        this.callRelRecebivelPlanoContas();
                    }
                    else if (this.cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisPagosPorAdminCartao.Codigo))
                    {
                        this.callRelRecebivelAdminCartao();
                    }
                }
                else
                {
                    if (this.cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisPagosPorQuitacao.Codigo))
                    {
                        callRelRecebivelQuitacao();
                    }
                    else if (this.cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisPagosPorRenegociacao.Codigo))
                    {
                        callRelRecebivelRenegociacao();
                    }
                    else if (this.cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisPagosPorVendedor.Codigo))
                    {
                        this.callRelRecebivelVendedorQuitacao();
                    }
                    else if (this.cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisPagosQuitadoAposVencimento.Codigo))
                    {
                        this.callRelRecebivelAposVencimento();
                    }
                    else if (this.cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisPagosPorClienteResumido.Codigo))
                    {
                        callRelRecebivelClienteResumido();
                    }
                    else if (this.cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisPagosPorPlanoConta.Codigo))
                    {
                        this.callRelRecebivelPlanoContas();
                    }
                }
                // Cleared when no exception occurred, which includes the case where no grouping
                // branch matched.
                this.bStatus.Content = string.Empty;
            }
            catch (Exception e1)
            {
                // Any exception from the installment check, parameter construction, validation or
                // the result window ends up here as a status message.
                bStatus.Content = Extensions.getExceptionMessage(e1);
            }
            finally
            {
                // Runs on success and on failure alike, so the print button is never left
                // disabled. DoEvents lets the restored state repaint at once.
                this.btnImprimir.IsEnabled = true;
                App.DoEvents();
            }
        }

        /// <summary>
        /// Card variant of the settlement report, built with situation Quitado. Each callRel method
        /// follows the same steps: the type text, five entity selections, the date range, the
        /// situation, the account plan and the city go to the constructor. The administrator,
        /// installment list and card filter are then set as properties, isValid runs, and only then
        /// is the result window created and shown.
        /// </summary>
        private void callRelRecebivelCartaoQuitacao()
        {
            RecebivelPagoCartaoQuitacaoRelatorioParameter p = new RecebivelPagoCartaoQuitacaoRelatorioParameter(
                cbTipo.getStringValue(),
                this.selFilial,
                this.selCliente,
                selFuncionario,
                new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()),
                Financeiro_Conta.SITUACAO.Quitado.toStringDescription(),
                this.selPlanoConta,
                this.selCidade)
            {
                AdminCartao = selAdministradora,
                TiposParcelamento = this.listTiposParcelamento,
                TipoCartao = (Financeiro_Conta.FILTRO_CARTAO)this.cbCartao.getIntValue()
            };
            // Validation runs before the result window is created. Any exception it raises is
            // caught in callPrint and no window opens.
            p.isValid();
            RecebivelPagoRelatorioResult r = new RecebivelPagoRelatorioResult(p);
            r.Show();
        }

        /// <summary>
        /// Same shape as the card settlement report, but the situation passed is Renegociado.
        /// </summary>
        private void callRelRecebivelCartaoRenegociacao()
        {
            RecebivelPagoCartaoRenegociacaoRelatorioParameter p = new RecebivelPagoCartaoRenegociacaoRelatorioParameter(
                cbTipo.getStringValue(),
                this.selFilial,
                this.selCliente,
                selFuncionario,
                new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()),
                Financeiro_Conta.SITUACAO.Renegociado.toStringDescription(),
                this.selPlanoConta,
                this.selCidade)
            {
                AdminCartao = selAdministradora,
                TiposParcelamento = this.listTiposParcelamento,
                TipoCartao = (Financeiro_Conta.FILTRO_CARTAO)this.cbCartao.getIntValue()
            };
            p.isValid();
            RecebivelPagoRelatorioResult r = new RecebivelPagoRelatorioResult(p);
            r.Show();
        }

        /// <summary>
        /// Card variant grouped by salesperson. The situation passed is Quitado, the same as the
        /// card settlement report.
        /// </summary>
        private void callRelRecebivelCartaoQuitVendedor()
        {
            RecebivelPagoCartaoQuitVendedorRelatorioParameter p = new RecebivelPagoCartaoQuitVendedorRelatorioParameter(
                cbTipo.getStringValue(),
                this.selFilial,
                this.selCliente,
                selFuncionario,
                new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()),
                Financeiro_Conta.SITUACAO.Quitado.toStringDescription(),
                this.selPlanoConta,
                this.selCidade)
            {
                AdminCartao = selAdministradora,
                TiposParcelamento = this.listTiposParcelamento,
                TipoCartao = (Financeiro_Conta.FILTRO_CARTAO)this.cbCartao.getIntValue()
            };
            p.isValid();
            RecebivelPagoRelatorioResult r = new RecebivelPagoRelatorioResult(p);
            r.Show();
        }

        /// <summary>
        /// Non-card settlement report, used for every type other than A_RECEBER. The situation
        /// passed is Quitado.
        /// </summary>
        private void callRelRecebivelQuitacao()
        {
            RecebivelPagoQuitacaoRelatorioParameter p = new RecebivelPagoQuitacaoRelatorioParameter(
                cbTipo.getStringValue(),
                this.selFilial,
                this.selCliente,
                selFuncionario,
                new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()),
                Financeiro_Conta.SITUACAO.Quitado.toStringDescription(),
                this.selPlanoConta,
                this.selCidade)
            {
                AdminCartao = selAdministradora,
                TiposParcelamento = this.listTiposParcelamento,
                TipoCartao = (Financeiro_Conta.FILTRO_CARTAO)this.cbCartao.getIntValue()
            };
            p.isValid();
            RecebivelPagoRelatorioResult r = new RecebivelPagoRelatorioResult(p);
            r.Show();
        }

        /// <summary>
        /// Non-card renegotiation report. The situation passed is Renegociado.
        /// </summary>
        private void callRelRecebivelRenegociacao()
        {
            RecebivelPagoRenegociacaoRelatorioParameter p = new RecebivelPagoRenegociacaoRelatorioParameter(
                cbTipo.getStringValue(),
                this.selFilial,
                this.selCliente,
                selFuncionario,
                new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()),
                Financeiro_Conta.SITUACAO.Renegociado.toStringDescription(),
                this.selPlanoConta,
                this.selCidade)
            {
                AdminCartao = selAdministradora,
                TiposParcelamento = this.listTiposParcelamento,
                TipoCartao = (Financeiro_Conta.FILTRO_CARTAO)this.cbCartao.getIntValue()
            };
            p.isValid();
            RecebivelPagoRelatorioResult r = new RecebivelPagoRelatorioResult(p);
            r.Show();
        }

        /// <summary>
        /// Non-card salesperson report. The situation passed is Quitado.
        /// </summary>
        private void callRelRecebivelVendedorQuitacao()
        {
            RecebivelPagoVendedorQuitacaoRelatorioParameter p = new RecebivelPagoVendedorQuitacaoRelatorioParameter(
                cbTipo.getStringValue(),
                this.selFilial,
                this.selCliente,
                selFuncionario,
                new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()),
                Financeiro_Conta.SITUACAO.Quitado.toStringDescription(),
                this.selPlanoConta,
                this.selCidade)
            {
                AdminCartao = selAdministradora,
                TiposParcelamento = this.listTiposParcelamento,
                TipoCartao = (Financeiro_Conta.FILTRO_CARTAO)cbCartao.getIntValue()
            };
            p.isValid();
            RecebivelPagoRelatorioResult r = new RecebivelPagoRelatorioResult(p);
            r.Show();
        }

        /// <summary>
        /// The only parameter built with FiltrarVencidos set to true. It is otherwise identical to
        /// the non-card settlement report. callPrint reaches it only outside the A_RECEBER branch.
        /// </summary>
        private void callRelRecebivelAposVencimento()
        {
            RecebivelPagoAposVencimentoRelatorioParameter p = new RecebivelPagoAposVencimentoRelatorioParameter(
                 cbTipo.getStringValue(),
                this.selFilial,
                this.selCliente,
                selFuncionario,
                new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()),
                Financeiro_Conta.SITUACAO.Quitado.toStringDescription(),
                this.selPlanoConta,
                this.selCidade)
            {
                AdminCartao = selAdministradora,
                TiposParcelamento = this.listTiposParcelamento,
                TipoCartao = (Financeiro_Conta.FILTRO_CARTAO)cbCartao.getIntValue(),
                FiltrarVencidos = true
            };
            p.isValid();
            RecebivelPagoRelatorioResult r = new RecebivelPagoRelatorioResult(p);
            r.Show();
        }

        /// <summary>
        /// Reached from both branches of callPrint, so receivables and every other type share this
        /// summary parameter. The situation passed is always Quitado.
        /// </summary>
        private void callRelRecebivelClienteResumido()
        {
            RecebivelPagoClienteRelatorioResumido p = new RecebivelPagoClienteRelatorioResumido(
                cbTipo.getStringValue(),
                this.selFilial,
                this.selCliente,
                selFuncionario,
                new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()),
                Financeiro_Conta.SITUACAO.Quitado.toStringDescription(),
                this.selPlanoConta,
                this.selCidade)
            {
                AdminCartao = selAdministradora,
                TiposParcelamento = this.listTiposParcelamento,
                TipoCartao = (Financeiro_Conta.FILTRO_CARTAO)cbCartao.getIntValue()
            };
            p.isValid();
            RecebivelPagoRelatorioResult r = new RecebivelPagoRelatorioResult(p);
            r.Show();
        }

        /// <summary>
        /// Also shared by both branches of callPrint. The chosen account plan goes in like every
        /// other selection.
        /// </summary>
        private void callRelRecebivelPlanoContas()
        {
            RecebivelPagoPlanoContaRelatorioParameter p = new RecebivelPagoPlanoContaRelatorioParameter(
                 cbTipo.getStringValue(),
                this.selFilial,
                this.selCliente,
                selFuncionario,
                new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()),
                Financeiro_Conta.SITUACAO.Quitado.toStringDescription(),
                this.selPlanoConta,
                this.selCidade)
            {
                AdminCartao = selAdministradora,
                TiposParcelamento = this.listTiposParcelamento,
                TipoCartao = (Financeiro_Conta.FILTRO_CARTAO)cbCartao.getIntValue()
            };
            p.isValid();
            RecebivelPagoRelatorioResult r = new RecebivelPagoRelatorioResult(p);
            r.Show();
        }

        /// <summary>
        /// Reachable only when the type is A_RECEBER. fillTipoRel also hides this grouping from the
        /// combo for the other types.
        /// </summary>
        private void callRelRecebivelAdminCartao()
        {
            RecebivelPagoAdminCartaoRelatorioParameter p = new RecebivelPagoAdminCartaoRelatorioParameter(
                 cbTipo.getStringValue(),
                this.selFilial,
                this.selCliente,
                selFuncionario,
                new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()),
                Financeiro_Conta.SITUACAO.Quitado.toStringDescription(),
                this.selPlanoConta,
                this.selCidade)
            {
                AdminCartao = selAdministradora,
                TiposParcelamento = this.listTiposParcelamento,
                TipoCartao = (Financeiro_Conta.FILTRO_CARTAO)cbCartao.getIntValue()
            };
            p.isValid();
            RecebivelPagoRelatorioResult r = new RecebivelPagoRelatorioResult(p);
            r.Show();
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void cbTipo_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            fillTipoRel();
        }

        /// <summary>
        /// Changing the card filter discards the chosen card administrator and blanks its field,
        /// then refreshes the layout for the new filter.
        /// </summary>
        private void cbCartao_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            this.selAdministradora = new AdministradoraCartao();
            this.fillAdminCartao();
            fillTipoRel();
        }

        /// <summary>
        /// Starts by collapsing every optional control and resetting the grouping filter, so each
        /// branch turns on only what its type needs. Without the reset, a filter set for the
        /// previous type would remain in effect.
        /// </summary>
        private void fillTipoRel()
        {
            this.llyCartao.Visibility = Visibility.Collapsed;
            this.llgAdministradora.Visibility = Visibility.Collapsed;
            this.cbParcelamento.Visibility = Visibility.Collapsed;
            // This base filter hides items with empty Text. Each branch below replaces it with its
            // own criteria rather than adding to it.
            this.cbAgrupamento.FilterCriteria = CriteriaOperator.Parse("Not(Text='')");

            if (cbTipo.getStringValue().Equals(Movimento_Financeiro.TIPO.A_RECEBER.toStringDescription()))
            {
                this.llyCartao.Visibility = Visibility.Visible;
                this.llgAdministradora.Visibility = Visibility.Visible;
                // For receivables, the card filter item whose Value is '3' is excluded and the
                // after-due-date grouping is hidden.
                this.cbCartao.FilterCriteria = CriteriaOperator.Parse("Not(Value='3')");
                this.cbAgrupamento.FilterCriteria = CriteriaOperator.Parse($"Not(Value='{MenuReportItem.RecebiveisPagosQuitadoAposVencimento.Codigo}')");
                // When nothing is selected, index 1 (the second item) is chosen, not index 0.
                if (this.cbAgrupamento.SelectedIndex < 0) this.cbAgrupamento.SelectedIndex = 1;
            }
            else if (cbTipo.getStringValue().Equals(Movimento_Financeiro.TIPO.A_PAGAR.toStringDescription()))
            {
                // Payables hide the card administrator grouping and are the only type that shows
                // the installment selector.
                this.cbAgrupamento.FilterCriteria = CriteriaOperator.Parse($"Not(Value='{MenuReportItem.RecebiveisPagosPorAdminCartao.Codigo}')");
                this.cbParcelamento.Visibility = Visibility.Visible;
                if (this.cbAgrupamento.SelectedIndex.isLessThanZero()) this.cbAgrupamento.SelectedIndex = 1;
            }
            else
            {
                // Any other type hides both the after-due-date and card administrator groupings,
                // and keeps the installment and administrator controls collapsed.
                this.cbParcelamento.Visibility = Visibility.Collapsed;
                this.llgAdministradora.Visibility = Visibility.Collapsed;
                this.cbAgrupamento.FilterCriteria = CriteriaOperator.Parse($"Not(Value='{MenuReportItem.RecebiveisPagosQuitadoAposVencimento.Codigo}') AND Not(Value='{MenuReportItem.RecebiveisPagosPorAdminCartao.Codigo}')");
                if (this.cbAgrupamento.SelectedIndex < 0) this.cbAgrupamento.SelectedIndex = 1;
            }
            // Runs last so the favorite buttons match the grouping selected after the defaults
            // above were applied.
            fillRelFavorito();
        }

        /// <summary>
        /// Loads the stored favorite for the logged-in user and the selected grouping code, then
        /// lets fillFavorito toggle the buttons. A code that matches none of the seven listed
        /// reports leaves the buttons as they were.
        /// </summary>
        private void fillRelFavorito()
        {
            if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisPagosPorQuitacao.Codigo)) fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.RecebiveisPagosPorQuitacao.Codigo));
            else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisPagosPorRenegociacao.Codigo)) fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.RecebiveisPagosPorRenegociacao.Codigo));
            else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisPagosPorVendedor.Codigo)) fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.RecebiveisPagosPorVendedor.Codigo));
            else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisPagosQuitadoAposVencimento.Codigo)) fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.RecebiveisPagosQuitadoAposVencimento.Codigo));
            else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisPagosPorClienteResumido.Codigo)) fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.RecebiveisPagosPorClienteResumido.Codigo));
            else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisPagosPorPlanoConta.Codigo)) fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.RecebiveisPagosPorPlanoConta.Codigo));
            else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisPagosPorAdminCartao.Codigo)) fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.RecebiveisPagosPorAdminCartao.Codigo));
        }

        /// <summary>
        /// Opens the branch search modally, seeded with the typed text. Whatever the dialog exposes
        /// on close replaces selFilial before the field is redrawn.
        /// </summary>
        private void callFilialSearch(string start_filtro)
        {
            using (FilialUI_Search ui = new FilialUI_Search(start_filtro))
            {
                ui.ShowDialog();
                selFilial = ui.filialSelected;
                this.fillFilial();
            }
        }

        private void txtFilial_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Pressing the down arrow in the code field opens the search instead of moving focus.
            if (e.Key.Equals(Key.Down)) callFilialSearch(txtFilial.DisplayText);
        }

        private void txtFilial_LostFocus(object sender, RoutedEventArgs e)
        {
            this.bStatus.Content = string.Empty;
            // A typed code is looked up in the data layer. An empty field resets to an empty
            // Filial, so fillFilial shows blanks.
            if (this.txtFilial.DisplayText.isNotEmpty()) selFilial = FilialBLL.get(txtFilial.getIntValue());
            else selFilial = new Filial();
            fillFilial();
        }

        private void searchFilial_Click(object sender, RoutedEventArgs e)
        {
            callFilialSearch(txtFilial.DisplayText);
        }

        private void fillFilial()
        {
            // A zero code is shown as empty text, so a freshly reset selection leaves the field
            // blank instead of showing 0.
            this.txtFilial.Text = selFilial.Codigo.isNotZero() ? selFilial.Codigo.ToString() : string.Empty;
            lblFilial__Nome.Label = selFilial.Nome;
        }
        private void fillCliente()
        {
            this.txtCliente.Text = selCliente.Codigo.isNotZero() ? selCliente.Codigo.ToString() : string.Empty;
            lblCliente__Nome.Label = selCliente.Nome;
        }

        void callSearchCliente(string start_filtro)
        {
            // The search is limited to clients and opened with the financial-movements search
            // configuration.
            using (Cliente_SearchUI ui = new Cliente_SearchUI(start_filtro, Cli_For.TIPO.CLIENTE, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.Movimentos_Financeiros))
            {
                ui.ShowDialog();
                selCliente = ui.selectedObject;
                this.fillCliente();
            }
        }

        private void txtCliente_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down)) callSearchCliente(txtCliente.DisplayText);
        }

        private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            // Client codes are read as long, unlike the int codes used by the other lookups.
            if (this.txtCliente.DisplayText.isNotEmpty()) selCliente = Cli_ForBLL.get(txtCliente.getLongValue());
            else selCliente = new Cli_For();
            fillCliente();
        }

        private void newCliente_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the client form with the true argument and adopts the client it exposes
                // after closing. Failures are shown in the status bar.
                using (ClienteUI ui = new ClienteUI(true))
                {
                    ui.ShowDialog();
                    selCliente = ui.selectedObject;
                    this.fillCliente();
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void searchCliente_Click(object sender, RoutedEventArgs e)
        {
            callSearchCliente(txtCliente.DisplayText);
        }

        private void fillVendedor()
        {
            this.txtVendedor.Text = selFuncionario.Codigo.isNotZero() ? selFuncionario.Codigo.ToString() : string.Empty;
            lblVendedor__Nome.Label = selFuncionario.Nome;
        }

        void callSearchFuncionario(string start_filtro)
        {
            // The salesperson search is opened with the MIBEVIO search type and all remaining
            // flags set to false.
            using (FuncionarioUI_Search ui = new FuncionarioUI_Search(start_filtro, false, FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR.MIBEVIO, false, false, false, false))
            {
                ui.ShowDialog();
                selFuncionario = ui.selectedObject;
                this.fillVendedor();
            }
        }

        private void txtVendedor_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down)) callSearchFuncionario(txtVendedor.DisplayText);
        }

        private void txtVendedor_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.txtVendedor.DisplayText.isNotEmpty())
            {
                selFuncionario = FuncionarioBLL.get(txtVendedor.getIntValue());
            }
            else selFuncionario = new Funcionario();
            fillVendedor();
        }

        private void searchVendedor_Click(object sender, RoutedEventArgs e)
        {
            callSearchFuncionario(txtVendedor.DisplayText);
        }

        private void fillPlano()
        {
            // emptyIfZero gives the same blank-for-zero display that the other fill methods build
            // by hand.
            this.txtPlano.EditValue = selPlanoConta.Codigo.emptyIfZero();
            lblPlano__Nome.Label = selPlanoConta.Nome;
        }

        void callSearchPlano(string start_filtro)
        {
            // Only analytic plan-of-accounts entries are offered.
            using (PlanoConta1UISearch ui = new PlanoConta1UISearch(start_filtro, PlanoConta3.TIPO.ANALITICO, Keys.TIPO.PLANO_CONTA1))
            {
                ui.ShowDialog();
                selPlanoConta = ui.selObject;
                this.fillPlano();
            }
        }

        private void txtPlano_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
            {
                callSearchPlano(txtPlano.DisplayText);
            }
        }

        private void txtPlano_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.bStatus.Content = string.Empty;
                // Unlike most other lookups, this runs even when the field is empty, and asks only
                // for an analytic account. If the lookup throws, the message goes to the status
                // bar and the previous selection stays in place.
                selPlanoConta = PlanoConta1BLL.getTipo(this.txtPlano.getIntValue(), PlanoConta3.TIPO.ANALITICO);
                this.fillPlano();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = Extensions.getExceptionMessage(ex);
            }
        }

        private void searchPlano_Click(object sender, RoutedEventArgs e)
        {
            callSearchPlano(txtPlano.DisplayText);
        }

        private void callSearchAdmin_Cartao(string start_filtro)
        {
            // Opens the card administrator search, seeded with the typed text. Its result replaces
            // selAdministradora and is shown by fillAdminCartao.
            using (AdministradoraCartaoUI_Search ui = new AdministradoraCartaoUI_Search(start_filtro))
            {
                ui.ShowDialog();
                selAdministradora = ui.selectedObject;
                this.fillAdminCartao();
            }
        }

        private void txtAdmin_Cartao_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
            {
                callSearchAdmin_Cartao(txtAdmin_Cartao.DisplayText);
            }
        }

        private void txtAdmin_Cartao_LostFocus(object sender, RoutedEventArgs e)
        {
            this.bStatus.Content = string.Empty;
            if (this.txtAdmin_Cartao.DisplayText.isNotEmpty())
            {
                // A typed code is looked up. An empty field resets to an empty administrator.
                selAdministradora = AdministradoraCartaoBLL.get(txtAdmin_Cartao.getIntValue());
            }
            else selAdministradora = new AdministradoraCartao();
            fillAdminCartao();
        }

        private void searchAdmin_Cartao_Click(object sender, RoutedEventArgs e)
        {
            callSearchAdmin_Cartao(txtAdmin_Cartao.DisplayText);
        }

        private void fillAdminCartao()
        {
            this.txtAdmin_Cartao.Text = selAdministradora.Codigo.isNotZero() ? selAdministradora.Codigo.ToString() : string.Empty;
            lblAdmin_Cartao__Nome.Label = selAdministradora.Nome;
        }
        #endregion

        #region Tecla Favorito
        private void fillFavorito(FuncionarioRelatorioFavorito relatorioFavorito)
        {
            // An empty Ide means no favorite is stored, so only the add button shows. Otherwise
            // only the remove button shows.
            this.btnAdcionarFavorito.Visibility = relatorioFavorito.Ide.isEmpty() ? Visibility.Visible : Visibility.Collapsed;
            this.btnRemoverFavorito.Visibility = relatorioFavorito.Ide.isNotEmpty() ? Visibility.Visible : Visibility.Collapsed;
        }

        private void btnAdcionarFavorito_Click(object sender, RoutedEventArgs e)
        {
            salvaFavorito();
        }

        private void btnRemoverFavorito_Click(object sender, RoutedEventArgs e)
        {
            removeFavorito();
        }

        private void salvaFavorito()
        {
            try
            {
                // A new record is built on every call from the logged-in user and the current
                // grouping code. After saving, the button state is set from this same object.
                FuncionarioRelatorioFavorito relatorioFavorito = new FuncionarioRelatorioFavorito();
                relatorioFavorito.Funcionario__Ide = Login.get.copyUser.Ide;
                relatorioFavorito.RelatorioId = this.cbAgrupamento.getIntValue();
                FuncionarioRelatorioFavoritoBLL.save(relatorioFavorito);
                this.fillFavorito(relatorioFavorito);
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void removeFavorito()
        {
            try
            {
                // The favorite is re-read from storage before deleting, so the delete uses the
                // stored Ide. The buttons are then reset as if no favorite existed.
                this.relFavorito = FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, this.cbAgrupamento.getIntValue());
                FuncionarioRelatorioFavoritoBLL.del(relFavorito.Ide);
                this.fillFavorito(new FuncionarioRelatorioFavorito());
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region Relatorios
        private void CbAgrupamento_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // Re-running the layout on every grouping change keeps the favorite buttons in step
            // with the selected report.
            fillTipoRel();
        }
        #endregion

        #region Buscas
        #region Cidades
        private void txtCidade_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // This field reacts on PreviewKeyDown, whereas the other lookup fields use
            // PreviewKeyUp.
            if (e.Key.Equals(Key.Down)) callCidadeClienteSearch(this.txtCidade.DisplayText);
        }
        private void searchCidadeCliente_Click(object sender, RoutedEventArgs e)
        {
            callCidadeClienteSearch(this.txtCidade.DisplayText);
        }
        void callCidadeClienteSearch(string start_filtro)
        {
            // Opens the city search seeded with the typed text. Its result replaces selCidade and
            // is then displayed.
            using (CRM.CidadesUIs.CidadesSearch ui = new CRM.CidadesUIs.CidadesSearch(start_filtro))
            {
                ui.ShowDialog();
                this.selCidade = ui.selObj;
                this.fillCidade();
            }
        }
        void fillCidade()
        {
            // A zero Id is shown as empty text. The city and state labels come from the selected
            // record.
            this.txtCidade.EditValue = this.selCidade.Id.isZero() ? string.Empty : this.selCidade.Id.ToString();
            this.lblCidadeNome.Label = selCidade.Cidade;
            this.lblUFNome.Label = selCidade.UF;
        }
        private void txtCidade_LostFocus(object sender, RoutedEventArgs e)
        {
            // Looks up whatever integer the field holds, even when it is empty, and displays the
            // result.
            this.selCidade = CidadesBLL.get(this.txtCidade.getIntValue());
            this.fillCidade();
        }
        #endregion
        #endregion

    }
}
