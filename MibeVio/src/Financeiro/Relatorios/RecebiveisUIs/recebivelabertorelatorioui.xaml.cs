/*
 * Collects filters for open-receivables reports, validates them and opens a result window for the
 * chosen grouping. The current branch, customer, chart-of-accounts entry, salesperson, card
 * administrator and city are held in the sel* properties. Each lookup field can be filled three
 * ways: the Down key or a button opens a modal search, and leaving the field loads the record by
 * its typed code. In both cases a fill* method then writes the code and name back to the screen.
 * fillTipoRel is the shared layout routine: whenever the grouping, type or card filter changes, it
 * shows or hides panels, limits the order and grouping options with DevExpress filter criteria,
 * and refreshes the favorite buttons. Printing validates the form, gathers the selected
 * installment types, then calls the call* method that matches the grouping code; that method
 * builds a parameter object, calls isValid and shows RecebivelAbertoRelatorioResult. Errors are
 * written to bStatus instead of being thrown out of the handlers.
 */
using BLL;
using DevExpress.XtraReports.UI;
using DevExpress.Data.Filtering;
using MibeVio.Financeiro.RecebiveisUIs.AdministradoraCartaoUIs;
using MibeVio.Configuracoes.FuncionarioUIs;
using MibeVio.CRM;
using Entity;
using Entity.Configs;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Financeiro;
using Entity.Reports;
using Entity.Reports.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Util;
using Util.Collections;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Extensions;
using static Entity.Extensions;
using static BLL.CommonBLL;
using MibeVio.Configuracoes;
using Entity.Enumerators.ConfiguracaoEnumerators;
using Entity.Enumerators.ConfiguracaoEnumerators.FuncionarioEnumerators;

namespace MibeVio.Financeiro.Relatorios.RecebiveisUIs
{
    public partial class RecebivelAbertoRelatorioUI : DevExpress.Xpf.Core.ThemedWindow
    {
        #region Propriedades
        /// <summary>
        /// Branch used by every report. It starts as an empty Filial in initializeWindow and is
        /// then replaced by the login's branch copy. validForm refuses a zero Codigo.
        /// </summary>
        Filial selFilial { get; set; }
        /// <summary>
        /// Customer passed to every parameter constructor; the by-customer report also assigns it
        /// to Cliente. It is reset to an empty Cli_For when the customer field is left blank.
        /// </summary>
        Cli_For selCliente { get; set; }
        /// <summary>
        /// Chart-of-accounts entry passed to every report. It is replaced by the search dialog
        /// result, or by PlanoConta1BLL.getTipo when the field loses focus.
        /// </summary>
        PlanoConta1 selPlanoConta { get; set; } = new PlanoConta1();
        /// <summary>
        /// Salesperson passed to every report; it holds an empty Funcionario when the field is
        /// blank.
        /// </summary>
        Funcionario selFuncionario { get; set; }
        /// <summary>
        /// Card administrator passed to every report. It is reset to an empty instance whenever the
        /// cbCartao selection changes.
        /// </summary>
        AdministradoraCartao selAdministradora { get; set; }
        /// <summary>
        /// Written only by removeFavorito, where it holds the favorite record looked up just before
        /// that record is deleted.
        /// </summary>
        FuncionarioRelatorioFavorito relFavorito { get; set; } = new FuncionarioRelatorioFavorito();
        /// <summary>
        /// Groups bound to cbGrupo. The list is loaded from Grupo_Mala_DiretaBLL with a blank entry
        /// (Codigo 0) inserted at position 0.
        /// </summary>
        List<Grupo_Mala_Direta> selGrupoMalaDireta { get; set; } = new List<Grupo_Mala_Direta>();
        /// <summary>
        /// Grouping choices built from the RECEBIVEIS report menu items. Their Value is a string,
        /// which is why the int constructor compares against selectedTipoRelatorio.ToString().
        /// </summary>
        List<ItemCombobox> loAgrupamento { get; set; } = new List<ItemCombobox>();
        /// <summary>
        /// Starts as a new Cidades, so fillCidade finds Id zero and shows an empty field until a
        /// city is chosen.
        /// </summary>
        Cidades selCidade { get; set; } = new Cidades();
        /// <summary>
        /// Installment types sent to the report. The list is cleared and refilled from
        /// cbParcelamento on every print, so selections from an earlier print do not pile up.
        /// </summary>
        List<string> listTiposParcelamento { get; set; } = new List<string>();
        #endregion

        #region Construtores
        /// <summary>
        /// Builds the window without choosing a grouping; the layout is whatever fillTipoRel sets
        /// for the combo's initial state.
        /// </summary>
        public RecebivelAbertoRelatorioUI() => initializeWindow();

        /// <summary>
        /// Opens the window with a grouping already chosen. For example, 5 selects the item whose
        /// Value is "5". If no item matches, FirstOrDefault returns null and SelectedItem becomes
        /// null. fillTipoRel runs again afterwards so the panels, order filter and favorite buttons
        /// match the preselected grouping.
        /// </summary>
        public RecebivelAbertoRelatorioUI(int selectedTipoRelatorio)
        {
            initializeWindow();
            cbAgrupamento.SelectedItem = loAgrupamento.FirstOrDefault(i => i.Value.Equals(selectedTipoRelatorio.ToString()));
            fillTipoRel();
        }

        #endregion

        #region Inicialização
        /// <summary>
        /// Setup order matters. The user-active check runs first. InitializeComponent must come
        /// before any control is touched. The permission check and the access log come before any
        /// data is loaded. cbAgrupamento gets its items before the first fillTipoRel, because that
        /// method reads the grouping value.
        /// </summary>
        public void initializeWindow()
        {
            App.valCurrentUserActive();

            InitializeComponent();

            CommonBLL.valPermissao(Tela.Recebiveis_Rel);

            LogBLL.save(Tipo.Visualizar, Tela.Recebiveis_Rel.logAcessou(), Tela.Recebiveis_Rel);

            // The grouping list is stored in loAgrupamento as well as bound to the combo, so the
            // int constructor can search it later.
            loAgrupamento = convertMenuReportItensToItemCombobox(MenuModuloSub.RECEBIVEIS);
            cbAgrupamento.ItemsSource = loAgrupamento;

            // This first fillTipoRel runs before cbOrdem has items. The FilterCriteria it sets
            // stays on the control and applies to the order items added below.
            fillTipoRel();

            // All selections start as empty entities, so later reads of Codigo, Nome or Id do not
            // run into null before the user picks anything.
            selFilial = new Filial();
            selCliente = new Cli_For();
            selFuncionario = new Funcionario();
            selAdministradora = new AdministradoraCartao();
            selPlanoConta = new PlanoConta1();

            cbCartao.fillFrom_filtroCartao();
            // Order options come from the ORDEM_RECEBIVEIS_ABERTO enum. fillTipoRel hides some of
            // them by Value, depending on the grouping.
            cbOrdem.Items.AddRange(Util.Enum<RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO>.toItemCombobox.ToArray());
            // Every installment type starts selected.
            cbParcelamento.SelectAllItems();

            selGrupoMalaDireta = Grupo_Mala_DiretaBLL.listAll();
            // The blank entry with Codigo 0 gives the user a "no group" choice at the top of
            // cbGrupo.
            selGrupoMalaDireta.Insert(0, new Grupo_Mala_Direta { Codigo = 0, Nome = string.Empty });
            cbGrupo.ItemsSource = selGrupoMalaDireta;
            cbGrupo.RefreshData();

            cbShortcutData.fillShortcutData();

            // Defaults the branch to the logged-in branch copy and shows its code and name.
            selFilial = Login.get.copyFilial;
            fillFilial();

            cbTipo.Focus();

        }

        #endregion

        /// <summary>
        /// Writes the date range of the chosen shortcut into the start and end date editors.
        /// </summary>
        private void CbShortcutData_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            cbShortcutData.setDataEdits(txtDataIN, txtDataFN);
        }

        #region Validações

        /// <summary>
        /// Throws ExceptionFP with the first rule that fails; btnImprimir_Click shows that message
        /// in the status bar. The day-base grouping needs both days to be non-zero with start ≤
        /// end: 5..20 passes, 20..5 fails with the "inicial maior" message. Every other grouping
        /// needs both dates to be non-default, and their order is not compared here.
        /// </summary>
        private void validForm()
        {
            if (selFilial.Codigo.isZero())
                throw new ExceptionFP("Filial é obrigatório.");

            if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisAbertoPorDiaBase.Codigo))
            {
                if (txtDiaBaseIN.getIntValue().isZero())
                    throw new ExceptionFP("Dia Base inicial é obrigatório");

                if (txtDiaBaseFN.getIntValue().isZero())
                    throw new ExceptionFP("Dia Base final é obrigatório");

                if (txtDiaBaseIN.getIntValue() > txtDiaBaseFN.getIntValue())
                    throw new ExceptionFP("Dia Base inicial maior que o final");
            }
            else
            {
                if (txtDataIN.getDateTimeValue().isDefaultDate())
                    throw new ExceptionFP("Data inicial é obrigatória.");

                if (txtDataFN.getDateTimeValue().isDefaultDate())
                    throw new ExceptionFP("Data final é obrigatória.");
            }
            
            // Branch access for financial entries is checked last, only after all field rules have
            // passed.
            Login.get.User.checkFilial(PermissaoAcessoFilial.LANCAMENTO_FINANCEIRO, selFilial);
        }

        #endregion

        #region Buttons

        /// <summary>
        /// Print flow: validate, collect installment types, then build and show the report for the
        /// selected grouping. Any exception along the way ends up in bStatus and the window stays
        /// open.
        /// </summary>
        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                InitializeComponent();

                validForm();

                // Cleared before the null check, so a failed print leaves the list empty rather
                // than holding the previous selection.
                listTiposParcelamento.Clear();

                // A null EditValue means no installment type is selected. The plain Exception is
                // caught below and its message shown in the status bar.
                if(this.cbParcelamento.EditValue == null)
                    throw new Exception("Tipo de parcelamento é obrigatório");

                // The multi-select value is read with "as List<object>", and each item's ToString
                // text is stored as one installment type.
                var lst = this.cbParcelamento.EditValue as List<object>;

                foreach (var item in lst)
                    listTiposParcelamento.Add(item.ToString());

               
                // Dispatch by grouping code, one branch per report. A code that matches none of
                // them produces no report and no message.
                if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisAbertoPorVencimento.Codigo))
                    callPorVencimento();
                else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisAbertoPorEmissao.Codigo))
                    callPorEmissao();
                else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisAbertoPorCliente.Codigo))
                    callPorCliente();
                else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisAbertoPorClienteResumido.Codigo))
                    callPorClienteResumido();
                else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisAbertoPorDiaBase.Codigo))
                    callPorDiaBase();
                else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisAbertoPorVendedor.Codigo))
                    callPorVendedor();
                else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisAbertoPorPlanoConta.Codigo))
                    callPorPlanoContas();
                else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisAbertoPorAdminCartao.Codigo))
                    callPorAdminCartao();
            }
            catch (Exception ex)
            {
                // Validation, lookup and report errors all end up here.
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #region iMPRIMIR

        /// <summary>
        /// Every call* method passes the same constructor arguments in this order: branch, date
        /// range from the editors, salesperson, administrator, the description text of situation
        /// EM_ABERTO, report code, type string, installment types, card filter, include-inactive
        /// flag, chart entry, order cast from cbOrdem's int, city and customer. isValid runs before
        /// the result window is created.
        /// </summary>
        void callPorVencimento()
        {

            var p = new RecebivelAbertoPorVencimentoRelatorioParameter(selFilial,
                                                                       new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()),
                                                                       selFuncionario,
                                                                       selAdministradora,
                                                                       Financeiro_Conta.SITUACAO.EM_ABERTO.toStringDescription(),
                                                                       MenuReportItem.RecebiveisAbertoPorVencimento.Codigo,
                                                                       cbTipo.getStringValue(),
                                                                       listTiposParcelamento,
                                                                       cbCartao.getIntValue(),
                                                                       chkIncluiInativo.IsChecked.Value,
                                                                       selPlanoConta,
                                                                       (RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO)cbOrdem.getIntValue(),selCidade,selCliente);

            p.isValid();

            var r = new RecebivelAbertoRelatorioResult(p);
            r.Show();

        }

        /// <summary>
        /// Same arguments as callPorVencimento; only the parameter type and the report code
        /// (RecebiveisAbertoPorEmissao) differ.
        /// </summary>
        void callPorEmissao()
        {
            var p = new RecebivelAbertoPorEmissaoRelatorioParameter(selFilial,
                                                                    new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()),
                                                                    selFuncionario,
                                                                    selAdministradora,
                                                                    Financeiro_Conta.SITUACAO.EM_ABERTO.toStringDescription(),
                                                                    MenuReportItem.RecebiveisAbertoPorEmissao.Codigo,
                                                                    cbTipo.getStringValue(),
                                                                    listTiposParcelamento,
                                                                    cbCartao.getIntValue(),
                                                                    chkIncluiInativo.IsChecked.Value,
                                                                    selPlanoConta,
                                                                    (RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO)cbOrdem.getIntValue(),selCidade,selCliente);

            p.isValid();

            var r = new RecebivelAbertoRelatorioResult(p);
            r.Show();
        }

        /// <summary>
        /// Also fills Cliente and GrupoCliente through the object initializer. If cbGrupo has no
        /// selection, the cast yields null; the blank entry is sent as a group with Codigo 0.
        /// </summary>
        void callPorCliente()
        {
            var p = new RecebivelAbertoPorClienteRelatorioParameter(selFilial,
                                                                    new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()),
                                                                    selFuncionario,
                                                                    selAdministradora,
                                                                    Financeiro_Conta.SITUACAO.EM_ABERTO.toStringDescription(),
                                                                    MenuReportItem.RecebiveisAbertoPorCliente.Codigo,
                                                                    cbTipo.getStringValue(),
                                                                    listTiposParcelamento,
                                                                    cbCartao.getIntValue(),
                                                                    chkIncluiInativo.IsChecked.Value,
                                                                    selPlanoConta,
                                                                    (RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO)cbOrdem.getIntValue(),selCidade,selCliente) { Cliente = selCliente, GrupoCliente = (Grupo_Mala_Direta)cbGrupo.SelectedItem};

            p.isValid();

            var r = new RecebivelAbertoRelatorioResult(p);
            r.Show();
        }

        /// <summary>
        /// Summary-by-customer variant with no extra properties beyond the shared arguments.
        /// </summary>
        void callPorClienteResumido()
        {
            var p = new RecebivelAbertoPorClienteResumidoRelatorioParameter(selFilial,
                                                                            new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()),
                                                                            selFuncionario,
                                                                            selAdministradora,
                                                                            Financeiro_Conta.SITUACAO.EM_ABERTO.toStringDescription(),
                                                                            MenuReportItem.RecebiveisAbertoPorClienteResumido.Codigo,
                                                                            cbTipo.getStringValue(),
                                                                            listTiposParcelamento,
                                                                            cbCartao.getIntValue(),
                                                                            chkIncluiInativo.IsChecked.Value,
                                                                            selPlanoConta,
                                                                            (RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO)cbOrdem.getIntValue(),selCidade,selCliente);

            p.isValid();

            var r = new RecebivelAbertoRelatorioResult(p);
            r.Show();
        }

        /// <summary>
        /// The date editors are hidden for this grouping, so the date range is set to now..now. The
        /// grouping code comes from REL_AGRUPAMENTO.DiaBase instead of a MenuReportItem code.
        /// DiaBase is built from the two day editors that validForm already checked, for example
        /// 5..20.
        /// </summary>
        void callPorDiaBase()
        {
            var p = new RecebivelAbertoPorDiaBaseRelatorioParameter(selFilial,
                                                                    new DateRange(DateTime.Now, DateTime.Now),
                                                                    selFuncionario,
                                                                    selAdministradora,
                                                                    Financeiro_Conta.SITUACAO.EM_ABERTO.toStringDescription(),
                                                                    RecebivelAbertoRelatorioParameter.REL_AGRUPAMENTO.DiaBase.toInt(),
                                                                    cbTipo.getStringValue(),
                                                                    listTiposParcelamento,
                                                                    cbCartao.getIntValue(),
                                                                    chkIncluiInativo.IsChecked.Value,
                                                                    selPlanoConta,
                                                                    (RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO)cbOrdem.getIntValue(),selCidade,selCliente)
            { DiaBase = new IntRange(txtDiaBaseIN.getIntValue(), txtDiaBaseFN.getIntValue()) };

            p.isValid();

            var r = new RecebivelAbertoRelatorioResult(p);
            r.Show();
        }

        /// <summary>
        /// Salesperson grouping, built from the shared arguments only.
        /// </summary>
        void callPorVendedor()
        {
            var p = new RecebivelAbertoPorVendedorRelatorioParameter(selFilial,
                                                                            new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()),
                                                                            selFuncionario,
                                                                            selAdministradora,
                                                                            Financeiro_Conta.SITUACAO.EM_ABERTO.toStringDescription(),
                                                                            MenuReportItem.RecebiveisAbertoPorVendedor.Codigo,
                                                                            cbTipo.getStringValue(),
                                                                            listTiposParcelamento,
                                                                            cbCartao.getIntValue(),
                                                                            chkIncluiInativo.IsChecked.Value,
                                                                            selPlanoConta,
                                                                            (RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO)cbOrdem.getIntValue(),selCidade,selCliente);

            p.isValid();

            var r = new RecebivelAbertoRelatorioResult(p);
            r.Show();
        }

        /// <summary>
        /// Chart-of-accounts grouping, built from the shared arguments only.
        /// </summary>
        void callPorPlanoContas()
        {
            var p = new RecebivelAbertoPorPlanoContasRelatorioParameter(selFilial,
                                                                        new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()),
                                                                        selFuncionario,
                                                                        selAdministradora,
                                                                        Financeiro_Conta.SITUACAO.EM_ABERTO.toStringDescription(),
                                                                        MenuReportItem.RecebiveisAbertoPorPlanoConta.Codigo,
                                                                        cbTipo.getStringValue(),
                                                                        listTiposParcelamento,
                                                                        cbCartao.getIntValue(),
                                                                        chkIncluiInativo.IsChecked.Value,
                                                                        selPlanoConta,
                                                                        (RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO)cbOrdem.getIntValue(),selCidade,selCliente);


            p.isValid();

            var r = new RecebivelAbertoRelatorioResult(p);
            r.Show();
        }

        /// <summary>
        /// Card administrator grouping, built from the shared arguments only. fillTipoRel offers it
        /// in the order setup only when the type is "T".
        /// </summary>
        void callPorAdminCartao()
        {
            var p = new RecebivelAbertoPorAdminCartaoRelatorioParameter(selFilial,
                                                                    new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()),
                                                                    selFuncionario,
                                                                    selAdministradora,
                                                                    Financeiro_Conta.SITUACAO.EM_ABERTO.toStringDescription(),
                                                                    MenuReportItem.RecebiveisAbertoPorAdminCartao.Codigo,
                                                                    cbTipo.getStringValue(),
                                                                    listTiposParcelamento,
                                                                    cbCartao.getIntValue(),
                                                                    chkIncluiInativo.IsChecked.Value,
                                                                    selPlanoConta,
                                                                    (RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO)cbOrdem.getIntValue(),selCidade,selCliente);


            p.isValid();

            var r = new RecebivelAbertoRelatorioResult(p);
            r.Show();
        }
        #endregion


        /// <summary>
        /// Closes the window without printing.
        /// </summary>
        private void btnCancelar_Click(object sender, RoutedEventArgs e) => Close();

        #endregion




        #region Filial

        /// <summary>
        /// Opens the branch search as a modal dialog, pre-filtered with the typed text. After it
        /// closes, its filialSelected replaces selFilial and the field is redrawn.
        /// </summary>
        void callFilialSearch(string start_filtro)
        {
            using (FilialUI_Search uis_search = new FilialUI_Search(start_filtro))
            {
                uis_search.ShowDialog();
                selFilial = uis_search.filialSelected;

                fillFilial();
            }
        }

        /// <summary>
        /// The Down arrow opens the search with whatever text is already in the field.
        /// </summary>
        private void txtFilial_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                callFilialSearch(txtFilial.DisplayText);
        }

        /// <summary>
        /// Clears the status bar, then loads the branch by its typed code; an empty field resets to
        /// an empty Filial. Either way the field is redrawn, so the text always reflects selFilial.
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

        private void searchFilial_Click(object sender, RoutedEventArgs e) => callFilialSearch(txtFilial.DisplayText);

        /// <summary>
        /// A zero code is shown as an empty text box rather than "0"; the label shows the branch
        /// name.
        /// </summary>
        private void fillFilial()
        {
            txtFilial.EditValue = selFilial.Codigo.isNotZero() ? selFilial.Codigo.ToString() : string.Empty;
            lblFilial__Nome.Label = selFilial.Nome;
        }
        #endregion
        #region Cliente
        /// <summary>
        /// Same display rule as fillFilial: a zero code shows an empty box. Here the value is
        /// written through Text instead of EditValue.
        /// </summary>
        private void fillCliente()
        {
            txtCliente.Text = selCliente.Codigo.isNotZero() ? selCliente.Codigo.ToString() : string.Empty;
            lblCliente__Nome.Label = selCliente.Nome;
        }

        /// <summary>
        /// Customer search limited to Cli_For.TIPO.CLIENTE, using the PAINEL_CLIENTE search
        /// configuration. The dialog's selectedObject replaces selCliente.
        /// </summary>
        void callSearchCliente(string start_filtro)
        {
            using (Cliente_SearchUI cliente_search = new Cliente_SearchUI(start_filtro,
                                                                                Cli_For.TIPO.CLIENTE,
                                                                                Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.PAINEL_CLIENTE))
            {
                cliente_search.ShowDialog();
                selCliente = cliente_search.selectedObject;

                fillCliente();
            }
        }

        /// <summary>
        /// The Down arrow opens the customer search with the typed text.
        /// </summary>
        private void txtCliente_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                callSearchCliente(txtCliente.DisplayText);
        }

        /// <summary>
        /// Customer codes are read as long (getLongValue), while the other lookups read int. A
        /// blank field resets to an empty Cli_For.
        /// </summary>
        private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtCliente.DisplayText.isNotEmpty())
                selCliente = Cli_ForBLL.get(txtCliente.getLongValue());
            else
                selCliente = new Cli_For();

            fillCliente();
        }

        private void searchCliente_Click(object sender, System.Windows.RoutedEventArgs e) => callSearchCliente(txtCliente.DisplayText);
        #endregion

        #region Vendedor
        /// <summary>
        /// Opens the salesperson search in MIBEVIO search mode. The dialog's selectedObject becomes
        /// selFuncionario.
        /// </summary>
        void callSearchFuncionario(string start_filtro)
        {
            using (FuncionarioUI_Search funcionario_search = new FuncionarioUI_Search(start_filtro,
                                                                                      false,
                                                                                      FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR.MIBEVIO))
            {
                funcionario_search.ShowDialog();
                selFuncionario = funcionario_search.selectedObject;

                fillVendedor();
            }
        }

        /// <summary>
        /// The Down arrow opens the salesperson search with the typed text.
        /// </summary>
        private void txtVendedor_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                callSearchFuncionario(txtVendedor.DisplayText);
        }

        /// <summary>
        /// Loads the salesperson by int code, or resets to an empty Funcionario when the field is
        /// blank.
        /// </summary>
        private void txtVendedor_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtVendedor.DisplayText.isNotEmpty())
                selFuncionario = FuncionarioBLL.get(txtVendedor.getIntValue());
            else
                selFuncionario = new Funcionario();

            fillVendedor();
        }

        private void searchVendedor_Click(object sender, System.Windows.RoutedEventArgs e) => callSearchFuncionario(txtVendedor.DisplayText);

        /// <summary>
        /// A zero code shows an empty box; the label shows the salesperson's name.
        /// </summary>
        private void fillVendedor()
        {
            txtVendedor.Text = selFuncionario.Codigo.isNotZero() ? selFuncionario.Codigo.ToString() : string.Empty;
            lblVendedor__Nome.Label = selFuncionario.Nome;
        }
        #endregion
        #region Plano Conta
        /// <summary>
        /// emptyIfZero gives the same blank-for-zero display as the other fill methods.
        /// </summary>
        private void fillPlano()
        {
            txtPlano.EditValue = selPlanoConta.Codigo.emptyIfZero();
            lblPlano__Nome.Label = selPlanoConta.Nome;
        }

        /// <summary>
        /// The search is restricted to PlanoConta3.TIPO.INTERMEDIARIA entries for
        /// Keys.TIPO.ENTIDADE, the same tier that txtPlano_LostFocus asks getTipo for.
        /// </summary>
        private void callSearchPlano(string start_filtro)
        {
            using (PlanoConta1UISearch p12uiS = new PlanoConta1UISearch(start_filtro, PlanoConta3.TIPO.INTERMEDIARIA, Keys.TIPO.ENTIDADE))
            {
                p12uiS.ShowDialog();
                selPlanoConta = p12uiS.selObject;

                fillPlano();
            }
        }

        /// <summary>
        /// The Down arrow opens the chart-of-accounts search with the typed text.
        /// </summary>
        private void txtPlano_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                callSearchPlano(txtPlano.DisplayText);
        }

        /// <summary>
        /// Unlike the other lookups, this calls getTipo even when the field is blank, and wraps the
        /// call in try. If the lookup throws, the assignment never happens, so selPlanoConta keeps
        /// its previous value and the message goes to the status bar.
        /// </summary>
        private void txtPlano_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;
                selPlanoConta = PlanoConta1BLL.getTipo(txtPlano.getIntValue(), PlanoConta3.TIPO.INTERMEDIARIA);
                fillPlano();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void searchPlano_Click(object sender, RoutedEventArgs e) => callSearchPlano(txtPlano.DisplayText);
        #endregion
        #region AdminCartao

        /// <summary>
        /// The administrator chosen in the dialog replaces selAdministradora. fillAdminCartao then
        /// also re-runs the layout.
        /// </summary>
        void callSearchAdmin_Cartao(string start_filtro)
        {
            using (AdministradoraCartaoUI_Search admin_search = new AdministradoraCartaoUI_Search(start_filtro))
            {
                admin_search.ShowDialog();
                selAdministradora = admin_search.selectedObject;
                fillAdminCartao();
            }
        }

        /// <summary>
        /// The Down arrow opens the administrator search with the typed text.
        /// </summary>
        private void txtAdmin_Cartao_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                callSearchAdmin_Cartao(txtAdmin_Cartao.DisplayText);
        }

        /// <summary>
        /// Clears the status bar, loads the administrator by int code or resets it when the field
        /// is blank, then redraws the field and layout.
        /// </summary>
        private void txtAdmin_Cartao_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            if (txtAdmin_Cartao.DisplayText.isNotEmpty())
                selAdministradora = AdministradoraCartaoBLL.get(txtAdmin_Cartao.getIntValue());
            else
                selAdministradora = new AdministradoraCartao();

            fillAdminCartao();
        }

        /// <summary>
        /// Clears the status bar first, then starts the search from the field's Text.
        /// </summary>
        private void searchAdmin_Cartao_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            callSearchAdmin_Cartao(txtAdmin_Cartao.Text);
        }

        /// <summary>
        /// Ends by calling fillTipoRel, so every administrator change also recalculates panels,
        /// order filters and favorite buttons.
        /// </summary>
        private void fillAdminCartao()
        {
            txtAdmin_Cartao.Text = selAdministradora.Codigo.isNotZero() ? selAdministradora.Codigo.ToString() : string.Empty;
            lblAdmin_Cartao__Nome.Label = selAdministradora.Nome;

            fillTipoRel();
        }

        #endregion
        #region combobox troca
        /// <summary>
        /// Any change of grouping recalculates the layout and favorite state.
        /// </summary>
        private void cbAgrupamento_SelectedIndexChanged(object sender, RoutedEventArgs e) => fillTipoRel();

        /// <summary>
        /// Any change of receivable type recalculates the layout, because the type decides the
        /// grouping filter and the extra panels.
        /// </summary>
        private void cbTipo_SelectedIndexChanged(object sender, RoutedEventArgs e) => fillTipoRel();

        /// <summary>
        /// Changing the card filter discards the chosen administrator. fillAdminCartao already runs
        /// fillTipoRel, so the layout is recalculated twice here.
        /// </summary>
        private void cbCartao_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            selAdministradora = new AdministradoraCartao();
            fillAdminCartao();

            fillTipoRel();
        }

        /// <summary>
        /// Works in four steps. It resets panels to defaults (dates shown; card, administrator,
        /// installment, day-base and group hidden). It sets cbOrdem's filter and default order for
        /// the grouping. It narrows cbAgrupamento and adds panels for the type. It refreshes the
        /// favorite buttons. Example: for by-customer grouping, order hides Plano_conta and
        /// DiaBase, Cliente is selected, and the fornecedor and group panels appear.
        /// </summary>
        private void fillTipoRel()
        {
            

            llyCartao.Visibility = System.Windows.Visibility.Collapsed;
            llgAdministradora.Visibility = System.Windows.Visibility.Collapsed;
            cbParcelamento.Visibility = System.Windows.Visibility.Collapsed;
            llgDiaBase.Visibility = System.Windows.Visibility.Collapsed;
            llgData.Visibility = System.Windows.Visibility.Visible;
            lliAtalho.Visibility = System.Windows.Visibility.Visible;
            llyGrupo.Visibility = System.Windows.Visibility.Collapsed;

            if (cbAgrupamento.SelectedIndex.isLessThanZero())
                cbAgrupamento.SelectedIndex.Equals(MenuReportItem.RecebiveisAbertoPorVencimento.Codigo);

            // By-customer: shows the fornecedor and group panels. The group panel feeds
            // GrupoCliente in callPorCliente.
            if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisAbertoPorCliente.Codigo))
            {
                llgFornecedor.Visibility = System.Windows.Visibility.Visible;
                llyGrupo.Visibility = System.Windows.Visibility.Visible;
                cbOrdem.FilterCriteria = CriteriaOperator.Parse(string.Format("Not(Value='{0}') AND Not(Value='{1}')", RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.Plano_conta.toInt(), RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.DiaBase.toInt()));
                cbOrdem.selectIndexFromIntValue(RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.Cliente.toInt());
            }
            else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisAbertoPorDiaBase.Codigo))
            {
                // Day-base grouping swaps the date editors and shortcut for the day-base editors,
                // matching the branch validForm checks.
                llgData.Visibility = System.Windows.Visibility.Collapsed;
                lliAtalho.Visibility = System.Windows.Visibility.Collapsed;
                llgDiaBase.Visibility = System.Windows.Visibility.Visible;
                cbOrdem.FilterCriteria = CriteriaOperator.Parse(string.Format("Not(Value='{0}')", RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.Plano_conta.toInt()));
                cbOrdem.selectIndexFromIntValue(RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.Cliente.toInt());
            }
            else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisAbertoPorVencimento.Codigo))
            {
                // By-due-date: the grouping's own field (Vencimento) and Plano_conta are removed
                // from the order choices, and Cliente is selected.
                cbOrdem.FilterCriteria = CriteriaOperator.Parse(string.Format("Not(Value='{0}') AND Not(Value='{1}')", RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.Vencimento.toInt(), RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.Plano_conta.toInt()));
                cbOrdem.selectIndexFromIntValue(RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.Cliente.toInt());
            }
            else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisAbertoPorEmissao.Codigo))
            {
                // By-issue-date: Emissao and Plano_conta are removed from the order choices, and
                // Cliente is selected.
                cbOrdem.FilterCriteria = CriteriaOperator.Parse(string.Format("Not(Value='{0}') AND Not(Value='{1}')", RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.Emissao.toInt(), RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.Plano_conta.toInt()));
                cbOrdem.selectIndexFromIntValue(RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.Cliente.toInt());
            }
            else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisAbertoPorClienteResumido.Codigo))
            {
                // Summary by customer hides Emissao, Vencimento and Cliente from the order
                // choices. It picks Plano_conta only when nothing is selected, so the user's
                // choice survives later layout calls. The other groupings reset the order on every
                // call.
                cbOrdem.FilterCriteria = CriteriaOperator.Parse(string.Format("Not(Value='{0}') AND Not(Value='{1}') AND Not(Value='{2}')", RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.Emissao.toInt(), RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.Vencimento.toInt(), RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.Cliente.toInt()));
                if (cbOrdem.SelectedIndex.isLessThanZero())
                    cbOrdem.selectIndexFromIntValue(RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.Plano_conta.toInt());
            }
            else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisAbertoPorVendedor.Codigo))
            {
                // By-salesperson uses the same order filter and default as by-customer.
                cbOrdem.FilterCriteria = CriteriaOperator.Parse(string.Format("Not(Value='{0}') AND Not(Value='{1}')", RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.Plano_conta.toInt(), RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.DiaBase.toInt()));
                cbOrdem.selectIndexFromIntValue(RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.Cliente.toInt());
            }
            else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisAbertoPorPlanoConta.Codigo))
            {
                // By-chart-of-accounts hides Plano_conta and Cliente from the order choices and
                // selects Emissao by default.
                cbOrdem.FilterCriteria = CriteriaOperator.Parse(string.Format("Not(Value='{0}') AND Not(Value='{1}')", RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.Plano_conta.toInt(), RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.Cliente.toInt()));
                cbOrdem.selectIndexFromIntValue(RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.Emissao.toInt());
            }
            else
                cbOrdem.FilterCriteria = CriteriaOperator.Parse("Not(Value='')");

            // Type "T" shows the card panel and lets through every grouping with a non-empty
            // Value. For the administrator grouping, the order filter set above is replaced here.
            if (cbTipo.getStringValue().Equals("T"))
            {
                cbAgrupamento.FilterCriteria = CriteriaOperator.Parse("Not(Value='')");
                llyCartao.Visibility = System.Windows.Visibility.Visible;
                if (cbAgrupamento.SelectedIndex.isLessThanZero())
                    cbAgrupamento.SelectedIndex.Equals(MenuReportItem.RecebiveisAbertoPorVencimento.Codigo);

                if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisAbertoPorAdminCartao.Codigo))
                {
                    cbOrdem.FilterCriteria = CriteriaOperator.Parse(string.Format("Not(Value='{0}') AND Not(Value='{1}')", RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.Plano_conta.toInt(), RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.Cliente.toInt()));
                    cbOrdem.selectIndexFromIntValue(RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.Emissao.toInt());
                }


                // The administrator panel appears only when the card filter equals
                // FILTRO_CARTAO.CARTAO.
                if (cbCartao.getIntValue().Equals(Financeiro_Conta.FILTRO_CARTAO.CARTAO.toInt()))
                {
                    llgAdministradora.Visibility = System.Windows.Visibility.Visible;
                    cbAgrupamento.FilterCriteria = CriteriaOperator.Parse("Not(Value='')");
                }
            }
            else if (cbTipo.getStringValue().Equals("P"))
            {
                // Type "P" shows the installment selector and hides the grouping item whose Value
                // is '111'.
                cbAgrupamento.FilterCriteria = CriteriaOperator.Parse("Not(Value='111')");
                cbParcelamento.Visibility = System.Windows.Visibility.Visible;
                if (cbAgrupamento.SelectedIndex.isLessThanZero())
                    cbAgrupamento.SelectedIndex.Equals(MenuReportItem.RecebiveisAbertoPorVencimento.Codigo);

            }
            else if (cbTipo.getStringValue().Equals("C"))
            {
                // Type "C" uses the same grouping filter as "P" but adds no panel.
                cbAgrupamento.FilterCriteria = CriteriaOperator.Parse("Not(Value='111')");
                if (cbAgrupamento.SelectedIndex.isLessThanZero())
                    cbAgrupamento.SelectedIndex.Equals(MenuReportItem.RecebiveisAbertoPorVencimento.Codigo);
            }
            else
            {
                // Any other type clears the installment selection (index -1), hides the
                // administrator panel and hides the 'RA' and '111' grouping items.
                cbParcelamento.selectIndexFromIntValue(-1);
                llgAdministradora.Visibility = System.Windows.Visibility.Collapsed;
                cbAgrupamento.FilterCriteria = CriteriaOperator.Parse("Not(Value='RA') AND Not(Value='111')");
                if (cbAgrupamento.SelectedIndex.isLessThanZero())
                    cbAgrupamento.SelectedIndex.Equals(MenuReportItem.RecebiveisAbertoPorVencimento.Codigo);
            }

            // Favorites are refreshed last, so they match the grouping left after all the
            // filtering above.
            fillRelatorioFavorito();
        }
        #endregion

        #region Favorito

        /// <summary>
        /// Looks up the current user's favorite for the selected grouping code. A code outside this
        /// list leaves the favorite buttons as they were.
        /// </summary>
        private void fillRelatorioFavorito()
        {
            if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisAbertoPorVencimento.Codigo))
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.RecebiveisAbertoPorVencimento.Codigo));

            else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisAbertoPorEmissao.Codigo))
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.RecebiveisAbertoPorEmissao.Codigo));

            else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisAbertoPorCliente.Codigo))
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.RecebiveisAbertoPorCliente.Codigo));

            else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisAbertoPorClienteResumido.Codigo))
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.RecebiveisAbertoPorClienteResumido.Codigo));

            else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisAbertoPorDiaBase.Codigo))
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.RecebiveisAbertoPorDiaBase.Codigo));

            else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisAbertoPorVendedor.Codigo))
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.RecebiveisAbertoPorVendedor.Codigo));

            else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisAbertoPorPlanoConta.Codigo))
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.RecebiveisAbertoPorPlanoConta.Codigo));

            else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.RecebiveisAbertoPorAdminCartao.Codigo))
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.RecebiveisAbertoPorAdminCartao.Codigo));

        }

        /// <summary>
        /// An empty Ide means no saved favorite. Exactly one button is visible: "add" when there is
        /// none, "remove" when there is one.
        /// </summary>
        private void fillFavorito(FuncionarioRelatorioFavorito relatorioFavorito)
        {
            this.btnAdcionarFavorito.Visibility = relatorioFavorito.Ide.isEmpty() ? Visibility.Visible : Visibility.Collapsed;
            this.btnRemoverFavorito.Visibility = relatorioFavorito.Ide.isNotEmpty() ? Visibility.Visible : Visibility.Collapsed;
        }

        private void btnAdcionarFavorito_Click(object sender, RoutedEventArgs e) => salvaFavorito();

        private void btnRemoverFavorito_Click(object sender, RoutedEventArgs e) => removeFavorito();

        /// <summary>
        /// Saves a favorite made of the user's Ide and the current grouping code. The buttons are
        /// then redrawn from that same object, so what they show depends on the Ide it holds after
        /// the save.
        /// </summary>
        void salvaFavorito()
        {
            try
            {
                var favorito = new FuncionarioRelatorioFavorito
                {
                    Funcionario__Ide = Login.get.copyUser.Ide,
                    RelatorioId = cbAgrupamento.getIntValue()
                };

                FuncionarioRelatorioFavoritoBLL.save(favorito);

                fillFavorito(favorito);

            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Reloads the favorite to get its Ide, deletes it by that Ide, then redraws with an empty
        /// favorite so "add" shows again. If any step fails, the message goes to the status bar and
        /// the buttons stay as they were.
        /// </summary>
        void removeFavorito()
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
        #endregion        

        #region cidade

        /// <summary>
        /// The city field reacts on PreviewKeyDown, whereas the other lookups use PreviewKeyUp;
        /// Down opens the city search.
        /// </summary>
        private void txtCidade_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                callCidadeClienteSearch(txtCidade.DisplayText);
        }

        private void searchCidadeCliente_Click(object sender, RoutedEventArgs e) => callCidadeClienteSearch(txtCidade.DisplayText);

        /// <summary>
        /// The city chosen in the modal search replaces selCidade and the code, city and state
        /// labels are redrawn.
        /// </summary>
        private void callCidadeClienteSearch(string start_filtro)
        {
            using (MibeVio.CRM.CidadesUIs.CidadesSearch uis_search = new MibeVio.CRM.CidadesUIs.CidadesSearch(start_filtro))
            {
                uis_search.ShowDialog();
                selCidade = uis_search.selObj;

                fillCidade();
            }
        }

        /// <summary>
        /// A zero Id shows an empty box; the two labels show the city name and its UF.
        /// </summary>
        void fillCidade()
        {
            txtCidade.EditValue = selCidade.Id.isZero() ? string.Empty : selCidade.Id.ToString();
            lblCidadeNome.Label = selCidade.Cidade;
            lblUFNome.Label = selCidade.UF;
        }

        /// <summary>
        /// Looks the city up by the field's int value even when the field is blank, then redraws
        /// from whatever the lookup returned.
        /// </summary>
        private void txtCidade_LostFocus(object sender, RoutedEventArgs e)
        {
            selCidade = CidadesBLL.get(txtCidade.getIntValue());

            fillCidade();
        }
        #endregion

    }
}
