/*
 * Collects filters for the commercial sales reports and opens a result window for the report the
 * user picks. The report combo cbTipo drives fillTipoRel, which collapses every optional filter
 * section, reloads the ordering, date-type and motive combos, and shows the sections that report
 * reads. It also refreshes the favourite buttons for that report. The print button routes on the
 * same code to one call method, which builds a report parameter object from the shared selection
 * fields and the date editors, validates it in most cases, and passes it to
 * VendaProdutoRelatorioUIResult. Each lookup filter works the same way: the Down key or a search
 * button opens a dialog, losing focus resolves a typed code through a BLL get, and a fill method
 * copies the selected entity's code and name into the text box and label. The period grid keeps
 * its own list, and only the multi-period report reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Util.Collections;
using Entity.Configs;
using Entity.Reports;
using Entity.Reports.Enums;
using Entity;
using Entity.Collections;
using DevExpress.Xpf.Editors;
using Entity.Parameters.Reports.Comercial;
using Util.Exceptions;
using System.Windows.Input;
using BLL.Reports.ComercialRelatorioBLL;
using Entity.Enumerators.ParameterEnumerators.ComercialParameterEnumerators.VendaPorPeriodoRelatorioEnumerators;
using Entity.Parameter;
using BLL;
using Entity.Parameter.RelatorioParameter.ComercialParameter.VendaPorPeriodoParameter;
using MibeVio.Financeiro.CaixaUIs;
using Util.CustomClasses;
using Entity.Parameter.RelatorioParameter.ComercialParameter.VendaPorProdutoParameter;
using Util;
using MibeVio.Estoque.ClasseUIs;
using MibeVio.Estoque.SubclasseUIs;
using MibeVio.Estoque.GrupoUIs;
using MibeVio.Estoque.FamiliaUIs;
using MibeVio.Configuracoes.FuncionarioUIs;
using Util.Extensions;
using VendaPorPeriodoRelatorioBLL = BLL.Reports.ComercialRelatorioBLL.VendaPorPeriodoRelatorioBLL;

namespace MibeVio.Comercial.RelatorioUIs
{
    public partial class VendaProdutoRelatorioUI
    {
        /// <summary>
        /// Each filter starts as an empty entity, so code zero means "no filter". The lookup
        /// handlers put a fresh empty entity back when their text box is cleared.
        /// </summary>
        Filial selFilial = new Filial();
        /// <summary>
        /// Operation filter read by most report parameters. Its focus handler is the only lookup
        /// handler here that catches a failed lookup and falls back to an empty operation.
        /// </summary>
        Operacao selOperacao = new Operacao();
        /// <summary>
        /// Cash-register filter, set either from the typed code through CaixaBLL.get or from
        /// CaixaUI_Search, and shown by fillCaixa.
        /// </summary>
        Caixa selCaixa = new Caixa();
        /// <summary>
        /// These four classification filters, together with selMarca, are packed into a
        /// ClassificacaoCollection by the totalizer, plain sales, multi-period, top-products and
        /// tax-situation reports. Their focus handlers set only the label and leave the typed text
        /// in the box.
        /// </summary>
        Classe selClasse = new Classe();
        Subclasse selSubclasse = new Subclasse();
        Grupo selGrupo = new Grupo();
        Familia selFamilia = new Familia();
        /// <summary>
        /// Seller filter, passed as Vendedor by the discount, increase, cancelled-items and ABC
        /// reports.
        /// </summary>
        Funcionario selFuncionario = new Funcionario();
        /// <summary>
        /// Cash operator filter. It is a separate Funcionario from selFuncionario, so the seller
        /// and the operator can be chosen independently, even though both use the same search
        /// dialog settings.
        /// </summary>
        Funcionario selOperadorCaixa = new Funcionario();
        /// <summary>
        /// Brand filter. Only its fill method tests for code zero inline, in a single expression.
        /// </summary>
        Marca selMarca = new Marca();
        /// <summary>
        /// Customer filter, set by the customer lookup with Cli_For.TIPO.COMUM.
        /// </summary>
        Cli_For selCliente = new Cli_For();
        /// <summary>
        /// Supplier filter, looked up with Cli_For.TIPO.FORNECEDOR and passed as Fornecedor by the
        /// totalizer, plain sales and top-products reports.
        /// </summary>
        Cli_For selFornecedor = new Cli_For();
        /// <summary>
        /// Product filter. Its "no filter" test in fillProduto is an empty Codigo rather than a
        /// zero code.
        /// </summary>
        Produto selProduto = new Produto();
        /// <summary>
        /// Overwritten by removeFavorito with the stored favourite just before the delete.
        /// salvaFavorito declares a local of the same name, so saving never changes this field.
        /// </summary>
        FuncionarioRelatorioFavorito relFavorito = new FuncionarioRelatorioFavorito();

        /// <summary>
        /// Periods gathered for the multi-period report. Each insert is checked against the ones
        /// already here.
        /// </summary>
        public List<DateRange> periodos = new List<DateRange>();
        /// <summary>
        /// Weekday numbers taken from cbDia just before printing top products.
        /// </summary>
        List<int> listDias = new List<int>();
        /// <summary>
        /// Ordering choices for the weekday sales report. The Value strings are read back as ints
        /// and cast to ORDEM_REL_VENDA.
        /// </summary>
        private List<ItemCombobox> comboBoxOrdemQtdeValor = new List<ItemCombobox>()
        {
            new ItemCombobox { Text = "Ranking Qtde", Value = "1" },
            new ItemCombobox { Text = "Ranking Valor", Value = "2" },
            new ItemCombobox { Text = "Data", Value = "3" }
        };

        /// <summary>
        /// Ranking-only ordering, used by the ABC and per-weekday product reports.
        /// </summary>
        private List<ItemCombobox> comboBoxOrdemRelAbc = new List<ItemCombobox>()
        {
            new ItemCombobox { Text = "Ranking Qtde", Value = "1" },
            new ItemCombobox { Text = "Ranking Valor", Value = "2" }
        };

        /// <summary>
        /// Report menu entries bound to cbTipo. The list is empty until initializeWindow fills it,
        /// and the int constructor matches report codes against the Value strings held here.
        /// </summary>
        List<ItemCombobox> loTipo = new List<ItemCombobox>();
        /// <summary>
        /// Options passed to the product search dialog.
        /// </summary>
        Entity.Parameter.SuperBuscaProdutoParameter superBuscaProdutoParameter = new Entity.Parameter.SuperBuscaProdutoParameter(false,
                                                                                                                                  false,
                                                                                                                                  false,
                                                                                                                                  false);
        /// <summary>
        /// Opens without choosing a report, so the report shown first comes from whatever cbTipo
        /// holds after start-up.
        /// </summary>
        public VendaProdutoRelatorioUI()
        {
            initializeWindow();
        }

        /// <summary>
        /// Opens with a report already chosen. For example, the code 15 is turned into the text
        /// "15", and only an item whose Value is "15" matches.
        /// </summary>
        public VendaProdutoRelatorioUI(int selectedTipoRelatorio)
        {
            initializeWindow();
            // Selects the requested report by matching its code against the combo values. If no
            // item matches, the selection becomes null. fillTipoRel is then called again so the
            // layout follows the chosen report.
            cbTipo.SelectedItem = loTipo.FirstOrDefault(i => i.Value.Equals(selectedTipoRelatorio.ToString()));
            this.fillTipoRel();
        }

        /// <summary>
        /// Shared start-up for both constructors: it checks the user and screen permission, logs
        /// the access, loads every combo and starts on the user's own branch.
        /// </summary>
        private void initializeWindow()
        {
            // The generated controls must exist before anything below touches cbTipo, the date
            // editors or the layout groups.
            this.InitializeComponent();
            App.valCurrentUserActive();
            // The permission check runs before the access log, so a refused user is not logged as
            // having opened the screen when the check throws.
            BLL.CommonBLL.valPermissao(Entity.Tela.Saida_Rel_Vendas);
            BLL.LogBLL.save(BLL.Tipo.Acessos, Entity.Tela.Saida_Rel_Vendas.logAcessou(), Entity.Tela.Saida_Rel_Vendas);

            // Both filters are set back to empty entities. selFilial is replaced again further
            // down by the user's branch.
            this.selFilial = new Filial();
            this.selOperacao = new Operacao();
            // This first call runs before cbTipo has items. The call after the items are bound is
            // the one that sets the layout for the first report.
            this.fillTipoRel();
            // The full date-type list is loaded once here. Branches in fillTipoRel that need a
            // different list reload it, and the others hide it.
            this.cbTipo_Data.fillFrom_TIPO_DATA_COMPLETO();
            // The report entries come from the commercial sales reports menu, turned into
            // ItemCombobox values that hold each report's code as text.
            this.loTipo = CommonBLL.convertMenuReportItensToItemCombobox(MenuModuloSub.ComercialVendasRelatorios);
            this.cbTipo.ItemsSource = this.loTipo;
            this.fillTipoRel();
            cbTipo.Focus();
            // Price tables and weekdays are loaded only once, at start-up. fillTipoRel later just
            // shows or hides their groups.
            this.fillCbTabela();
            this.fillCbDia();
            // The grouping items are generated from the AGRUPAMENTO enum itself, so their values
            // follow that enum.
            this.cbAgrupar.Items.AddRange(Util.Enum<RelVendaPorClassificacao.AGRUPAMENTO>.toItemCombobox.ToArray());
            // Loads the default motive list. cbMotivoCancelamento is then left with no selection,
            // so reports start unfiltered by motive.
            this.carregarListaMotivos();
            this.cbMotivoCancelamento.RefreshData();
            this.cbMotivoCancelamento.SelectedIndex = -1;
            // Fills the date shortcut combo. Picking a shortcut later writes both date editors
            // through CbShortcutData_SelectedIndexChanged.
            cbShortcutData.fillShortcutData();
            // The generic ordering list is bound here as a starting point. fillTipoRel rebinds
            // cbOrdem every time the report changes.
            this.cbOrdem.ItemsSource = RelVendaProdutoParameter.getOrdemCombobox();

            // The default branch is the logged-in user's branch.
            selFilial = Login.get.copyFilial;
            // Shows the branch code and name. A zero code leaves the box empty.
            fillFilial();

            // cbTipo is focused again after all the loading, so the last focus request made during
            // start-up is for the report combo.
            this.cbTipo.Focus();
        }

        private void CbShortcutData_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // The chosen shortcut writes the start and end date editors. Any mask set by
            // changeMaskData stays on those editors.
            cbShortcutData.setDataEdits(this.txtDataIN, this.txtDataFN);
        }

        /// <summary>
        /// Checks that a branch is set, that both dates are filled, and that the start date is not
        /// after the end date. It also checks that the user may query the chosen branch. Each
        /// failure throws ExceptionFP with a message for the user.
        /// </summary>
        private void validForm()
        {
            // An empty Filial has code zero, so a cleared branch box fails here before any date
            // check runs.
            if (selFilial.Codigo.isZero())
                throw new ExceptionFP("Filial é obrigatório.");

            // A blank editor reads back as Tool.getDefaultDateTime(), so comparing against that
            // value is how an empty date is detected.
            if (this.txtDataIN.getDateTimeValue().Equals(Tool.getDefaultDateTime()))
                throw new ExceptionFP("Data inicial é obrigatória.");

            if (this.txtDataFN.getDateTimeValue().Equals(Tool.getDefaultDateTime()))
                throw new ExceptionFP("Data final é obrigatória.");

            // Equal dates pass. For example, 05/03 to 05/03 is one valid day, while 06/03 to 05/03
            // throws.
            if (this.txtDataIN.getDateTimeValue() > this.txtDataFN.getDateTimeValue())
                throw new ExceptionFP("A data inicial não pode ser maior que a data final.");

            // This runs last, after the field checks, and refuses a branch the user may not query.
            Login.get.User.checkFilial(Entity.Enumerators.ConfiguracaoEnumerators.FuncionarioEnumerators.PermissaoAcessoFilial.Consultar, this.selFilial);
        }

        /// <summary>
        /// Runs the selected report. The button is disabled for the whole build, and any exception
        /// is reported in the status bar.
        /// </summary>
        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Disabling the button stops a second click from starting another build while this
                // one runs on the UI thread.
                btnImprimir.IsEnabled = false;
                bStatus.Content = "Aguarde, gerando relatório...";
                // The button and status text are repainted before the report is built on the UI
                // thread. Without this the user would see neither until the work ends.
                App.DoEvents();

                // This chain routes on the cbTipo value to one call method per report. A value
                // matching no branch opens nothing, and the status text is still cleared below.
                if (cbTipo.getIntValue().Equals(MenuReportItem.VendasPorRecebimentoAgrupado.Codigo))
                    this.callPorRecebimentoAgrupado();
                else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasTotalizadorDeVendas.Codigo))
                    this.callTotalizadorVenda();
                else if (this.cbTipo.getIntValue().Equals(MenuReportItem.Vendas.Codigo.toInt()))
                    this.callVendas();
                else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasPorProdutoComDesconto.Codigo))
                    this.callDesconto();
                else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasPorPordutoDiario.Codigo))
                    this.callProdutoDiario();
                else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasPorProdutoPorDiaDaSemana.Codigo))
                    this.callProdutoSemana();
                else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasPorProdutoCancelados.Codigo))
                    this.callCancelados();
                else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasRomaneioDeCompras.Codigo))
                    this.callRomaneio();
                else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasTicketMedio.Codigo))
                    this.callTicketMedio();
                else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasDiariasComDesconto.Codigo))
                    this.callVendasDiariasPorDesconto();
                else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasMensaisComDesconto.Codigo))
                    this.callVendasMensaisPorDesconto();
                else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasPorRecebimento.Codigo))
                    this.callPorRecebimento();
                else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasProdutosAbc.Codigo))
                    this.callProdutoAbc();
                else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasPorClassificacao.Codigo))
                    this.callPorClassificacao();
                else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasPorFormaDePagamento.Codigo))
                    this.callPorFormaPagamento();
                else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasPorDiaDaSemana.Codigo))
                    this.callVendasPorDiaSemana();
                else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasPorProdutoComAcrescimo.Codigo))
                    this.callProdutoComAcrescimo();
                else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasPorPlataforma.Codigo))
                    this.callVendasPlataforma();
                else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasPorPeriodos.Codigo))
                    this.callVendasPorPeriodo();
                else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasTopProdutos.Codigo))
                    this.callVendasTopProdutos();
                else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasSituacaoTributaria.Codigo))
                    this.callVendasSituacaoTributaria();

                // The status text is cleared only when the chosen call method returns normally. A
                // throw skips this line and the catch writes the message instead.
                bStatus.Content = string.Empty;
            }
            catch (Exception ex)
            {
                // Any failure, including validation exceptions from isValid, ends up as text in
                // the status bar and not as a dialog.
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                // This always runs, so the print button comes back even after a failure.
                btnImprimir.IsEnabled = true;
                // Repaints so the re-enabled button and the final status text show at once.
                App.DoEvents();
            }
        }

        /// <summary>
        /// Delivery-note report: branch, date range from the editor values, and the operation
        /// filter.
        /// </summary>
        private void callRomaneio()
        {
            var vPar = new RelVendasRomaneioParameter(this.selFilial, new DateRange(this.txtDataIN.getDateTimeValue(), this.txtDataFN.getDateTimeValue()))
            {
                Operacao = this.selOperacao
            };

            // isValid runs before the result window is built, so a failing check throws to
            // btnImprimir and no window opens.
            vPar.isValid();

            var ui = new VendaProdutoRelatorioUIResult(vPar);
            ui.Show();
        }

        /// <summary>
        /// Average-ticket report, filtered only by branch and date range.
        /// </summary>
        private void callTicketMedio()
        {
            var vPar = new RelVendasTicketMedioParameter(this.selFilial, new DateRange(this.txtDataIN.getDateTimeValue(), this.txtDataFN.getDateTimeValue()));

            vPar.isValid();

            var ui = new VendaProdutoRelatorioUIResult(vPar);
            ui.Show();
        }

        /// <summary>
        /// Grouped receipt report. It passes both the operation and the cash register, and the
        /// cash-register filter is shown only for the two receipt reports.
        /// </summary>
        private void callPorRecebimentoAgrupado()
        {
            // These receipt reports build the range from the displayed text, so the parsed value
            // follows whatever mask is current. The getDateTimeValue callers read the editor value
            // instead.
            var vPar = new RelVendaPorRecebimentoAgrupadoParameter(this.selFilial, new DateRange(this.txtDataIN.DisplayText.toDateTime(), this.txtDataFN.DisplayText.toDateTime()))
            {
                Operacao = this.selOperacao,
                Caixa = this.selCaixa
            };

            vPar.isValid();

            var ui = new VendaProdutoRelatorioUIResult(vPar);
            ui.Show();
        }

        /// <summary>
        /// Daily receipt report. It has the same inputs as the grouped one, but a different
        /// parameter type.
        /// </summary>
        private void callPorRecebimento()
        {
            var vPar = new RelVendasPorRecebimentoDiarioParameter(this.selFilial, new DateRange(this.txtDataIN.DisplayText.toDateTime(), this.txtDataFN.DisplayText.toDateTime()))
            {
                Operacao = this.selOperacao,
                Caixa = this.selCaixa
            };

            vPar.isValid();

            var ui = new VendaProdutoRelatorioUIResult(vPar);
            ui.Show();
        }

        /// <summary>
        /// Sales totalizer. cbOrdem is cast to the totalizer's own ORDEM_REL_VENDA, whose values
        /// come from fillFrom_TOTALIZADOR_VENDAS_ORDER_BY in fillTipoRel. The date type comes from
        /// the full list loaded for this report.
        /// </summary>
        private void callTotalizadorVenda()
        {
            RelTotalizadorVendaParameter vPar = new RelTotalizadorVendaParameter(this.selFilial, new DateRange(this.txtDataIN.DisplayText.toDateTime(), this.txtDataFN.DisplayText.toDateTime()))
            {
                Classificacao = new ClassificacaoCollection()
                {
                    Classe = this.selClasse,
                    Subclasse = this.selSubclasse,
                    Grupo = this.selGrupo,
                    Familia = this.selFamilia,
                    Marca = this.selMarca
                },
                OperadorCaixa = this.selOperadorCaixa,
                Operacao = this.selOperacao,
                Ordem = (RelTotalizadorVendaParameter.ORDEM_REL_VENDA)this.cbOrdem.getIntValue(),
                TipoData = (Util.Enumerators.TipoData)this.cbTipo_Data.getIntValue(),
                ExibirEstoque = chkExibirEstoque.IsChecked.Value,
                Fornecedor = this.selFornecedor,
                Produto = this.selProduto
            };

            vPar.isValid();

            var ui = new VendaProdutoRelatorioUIResult(vPar);
            ui.Show();
        }

        /// <summary>
        /// Plain sales-by-product report. It takes the same filters as the totalizer, plus
        /// IncluirAdicionais, and casts cbOrdem to RelVendaParameter.ORDEM_REL_VENDA over the
        /// generic ordering list.
        /// </summary>
        private void callVendas()
        {
            RelVendaProdutoParameter vPar = new RelVendaProdutoParameter(this.selFilial, new DateRange(this.txtDataIN.DisplayText.toDateTime(), this.txtDataFN.DisplayText.toDateTime()))
            {
                Classificacao = new ClassificacaoCollection()
                {
                    Classe = this.selClasse,
                    Subclasse = this.selSubclasse,
                    Grupo = this.selGrupo,
                    Familia = this.selFamilia,
                    Marca = this.selMarca
                },
                OperadorCaixa = selOperadorCaixa,
                Operacao = selOperacao,
                Ordem = (RelVendaParameter.ORDEM_REL_VENDA)this.cbOrdem.getIntValue(),
                TipoData = (Util.Enumerators.TipoData)this.cbTipo_Data.getIntValue(),
                ExibirEstoque = chkExibirEstoque.IsChecked.Value,
                Fornecedor = this.selFornecedor,
                Produto = this.selProduto,
                IncluirAdicionais = chkIncluiAdicionais.IsChecked.Value
            };

            vPar.isValid();

            var ui = new VendaProdutoRelatorioUIResult(vPar);
            ui.Show();
        }

        /// <summary>
        /// Daily discount report. A null SelectedItemValue becomes a new, empty motive. Picking the
        /// blank first item also gives an empty motive, so both ways mean "any motive".
        /// </summary>
        private void callVendasDiariasPorDesconto()
        {          
            RelVendasDiariasPorDescontoParameter vPar = new RelVendasDiariasPorDescontoParameter(this.selFilial, new DateRange(this.txtDataIN.DisplayText.toDateTime(), this.txtDataFN.DisplayText.toDateTime()))
            {
                Vendedor = selFuncionario,
                Operacao = selOperacao,
                Operador__Caixa = selOperadorCaixa,
                Motivo = (MotivoCancelamento)this.cbMotivoCancelamento.SelectedItemValue ?? new MotivoCancelamento()
            };

            vPar.isValid();

            var ui = new VendaProdutoRelatorioUIResult(vPar);
            ui.Show();
        }

        /// <summary>
        /// Monthly discount report. It uses the same seller, operation, operator and motive filters
        /// as the daily one.
        /// </summary>
        private void callVendasMensaisPorDesconto()
        {
            RelVendasMensaisPorDescontoParameter vPar = new RelVendasMensaisPorDescontoParameter(this.selFilial, new DateRange(this.txtDataIN.DisplayText.toDateTime(), this.txtDataFN.DisplayText.toDateTime()))
            {
                Vendedor = selFuncionario,
                Operacao = selOperacao,
                Operador__Caixa = selOperadorCaixa,
                Motivo = (MotivoCancelamento)this.cbMotivoCancelamento.SelectedItemValue ?? new MotivoCancelamento()
            };

            vPar.isValid();

            var ui = new VendaProdutoRelatorioUIResult(vPar);
            ui.Show();
        }

        /// <summary>
        /// Discount-per-product report. fillTipoRel loads product-discount motives for this code,
        /// so the motive cast matches that list.
        /// </summary>
        private void callDesconto()
        {
            RelVendasPorProdutoComDescontoParameter vPar = new RelVendasPorProdutoComDescontoParameter(this.selFilial, new DateRange(this.txtDataIN.DisplayText.toDateTime(), this.txtDataFN.DisplayText.toDateTime()))
            {
                Vendedor = selFuncionario,
                Operacao = selOperacao,
                Operador__Caixa = selOperadorCaixa,
                Motivo = (MotivoCancelamento)this.cbMotivoCancelamento.SelectedItemValue ?? new MotivoCancelamento()
            };

            vPar.isValid();

            var ui = new VendaProdutoRelatorioUIResult(vPar);
            ui.Show();
        }

        /// <summary>
        /// Daily product report. Its TipoData reads cbTipo_Data, which this report's layout forces
        /// to "Data" through atualizaComboBoxTipoData.
        /// </summary>
        private void callProdutoDiario()
        {
            RelVendasPorProdutoDiarioParameter vPar = new RelVendasPorProdutoDiarioParameter(this.selFilial, new DateRange(this.txtDataIN.DisplayText.toDateTime(), this.txtDataFN.DisplayText.toDateTime()))
            {
                Operacao = selOperacao,
                Ordem = (RelVendaParameter.ORDEM_REL_VENDA)this.cbOrdem.getIntValue(),
                TipoData = (Util.Enumerators.TipoData)this.cbTipo_Data.getIntValue()
            };

            vPar.isValid();

            var ui = new VendaProdutoRelatorioUIResult(vPar);
            ui.Show();
        }

        /// <summary>
        /// Per-weekday product report. cbOrdem holds only the two ranking items here, so the cast
        /// gives ranking by quantity or by value.
        /// </summary>
        private void callProdutoSemana()
        {
            RelVendasPorProdutoSemanalParameter vPar = new RelVendasPorProdutoSemanalParameter(this.selFilial, new DateRange(this.txtDataIN.DisplayText.toDateTime(), this.txtDataFN.DisplayText.toDateTime()))
            {
                Operacao = selOperacao,
                Ordem = (RelVendaParameter.ORDEM_REL_VENDA)this.cbOrdem.getIntValue()
            };

            vPar.isValid();

            var ui = new VendaProdutoRelatorioUIResult(vPar);
            ui.Show();
        }

        /// <summary>
        /// Cancelled-items report. Its dates come from the editor values and its date type from the
        /// short list loaded in its branch.
        /// </summary>
        private void callCancelados()
        {
            RelVendasProdutosCanceladosParameter vPar = new RelVendasProdutosCanceladosParameter(this.selFilial, new DateRange(this.txtDataIN.getDateTimeValue(), this.txtDataFN.getDateTimeValue()))
            {
                Vendedor = selFuncionario,
                TipoData = (Util.Enumerators.TipoData)this.cbTipo_Data.getIntValue(),
                Operacao = selOperacao,
                OperadorCaixa = selOperadorCaixa,
                Motivo = (MotivoCancelamento)this.cbMotivoCancelamento.SelectedItemValue ?? new MotivoCancelamento()
            };

            var ui = new VendaProdutoRelatorioUIResult(vPar);
            ui.Show();
        }

        /// <summary>
        /// ABC report. ClasseA and ClasseB are read from the percentage boxes as decimals, and
        /// cbOrdem holds the two ranking items bound in the ABC branch.
        /// </summary>
        private void callProdutoAbc()
        {
            RelVendaPorProdutoAbcParameter vPar = new RelVendaPorProdutoAbcParameter(this.selFilial, new DateRange(this.txtDataIN.getDateTimeValue(), this.txtDataFN.getDateTimeValue()))
            {
                Vendedor = selFuncionario,
                Operacao = selOperacao,
                Produto = selProduto,
                ClasseA = txtClasseA.getDecimalValue(),
                ClasseB = txtClasseB.getDecimalValue(),
                Ordem = (RelVendaParameter.ORDEM_REL_VENDA)this.cbOrdem.getIntValue()
            };

            var ui = new VendaProdutoRelatorioUIResult(vPar);
            ui.Show();
        }

        private void callPorClassificacao()
        {
            // Grouping comes from cbAgrupar, cast straight to the AGRUPAMENTO enum, so its item
            // values must line up with that enum.
            var ui = new VendaProdutoRelatorioUIResult(new RelVendaPorClassificacaoParameter(this.selFilial, new DateRange(this.txtDataIN.getDateTimeValue(), this.txtDataFN.getDateTimeValue()), (RelVendaPorClassificacao.AGRUPAMENTO)this.cbAgrupar.getIntValue()));
            ui.Show();
        }

        /// <summary>
        /// Payment-method report. MessageBox.Show is modal, so the parameter below is built only
        /// after the user closes the warning.
        /// </summary>
        private void callPorFormaPagamento()
        {
            // The warning is shown on every run and must be acknowledged before the report is
            // built.
            MessageBox.Show("Esse relatório possui sérias limitações:" + Environment.NewLine + Environment.NewLine +
                            "- Não considera TROCO." + Environment.NewLine +
                            "- Não considera TROCA ou DEVOLUÇÕES." + Environment.NewLine +
                            "- Não considera movimento do E-Trade ou sem forma de pagamento." + Environment.NewLine + Environment.NewLine +
                            "Não utilize esse relatório para apurar suas vendas, pagar comissões ou algo do tipo, principalmente se utiliza algumas das situações citadas acima." + Environment.NewLine +
                            "" + Environment.NewLine +
                            "" + Environment.NewLine +
                            "Esse relatório não vai ser igual os valores apresentados nos demais do sistema, não quer dizer que esteja errado, mas apenas que puxa outras informações para outro propósito.", "MUITA ATENÇÃO", MessageBoxButton.OK);

            // Only the branch and the editor date range reach this report's parameter.
            RelVendasPorFormaPagamentoParameter vPar = new RelVendasPorFormaPagamentoParameter(this.selFilial, new DateRange(this.txtDataIN.getDateTimeValue(), this.txtDataFN.getDateTimeValue()));

            vPar.isValid();

            var ui = new VendaProdutoRelatorioUIResult(vPar);
            ui.Show();
        }

        /// <summary>
        /// Weekday sales report. Its cbOrdem list has three items, so Ordem can be 1, 2 or 3, the
        /// third being the "Data" ordering.
        /// </summary>
        private void callVendasPorDiaSemana()
        {
            var ui = new VendaProdutoRelatorioUIResult(new RelVendaDiaSemanaDetalhadoParameter(this.selFilial, new DateRange(this.txtDataIN.getDateTimeValue(), this.txtDataFN.getDateTimeValue()))
            {
                Ordem = (RelVendaParameter.ORDEM_REL_VENDA)this.cbOrdem.getIntValue()
            });
            ui.Show();
        }

        /// <summary>
        /// Report for products with an increase. It takes the seller, operation, operator and
        /// motive filters, like the discount reports.
        /// </summary>
        private void callProdutoComAcrescimo()
        {
            RelVendasPorProdutoComAcrescimoParameter vPar = new RelVendasPorProdutoComAcrescimoParameter(this.selFilial, new DateRange(this.txtDataIN.DisplayText.toDateTime(), this.txtDataFN.DisplayText.toDateTime()))
            {
                Vendedor = selFuncionario,
                Operacao = selOperacao,
                Operador__Caixa = selOperadorCaixa,
                Motivo = (MotivoCancelamento)this.cbMotivoCancelamento.SelectedItemValue ?? new MotivoCancelamento()
            };

            vPar.isValid();

            var ui = new VendaProdutoRelatorioUIResult(vPar);
            ui.Show();
        }

        /// <summary>
        /// Builds a promotion report parameter from the branch and the displayed date text,
        /// validates it, and opens the result window.
        /// </summary>
        private void callPromocoesScanntech()
        {
            RelPromocaoScanntechParameter vPar = new RelPromocaoScanntechParameter(this.selFilial, new DateRange(this.txtDataIN.DisplayText.toDateTime(), this.txtDataFN.DisplayText.toDateTime()));

            vPar.isValid();

            var ui = new VendaProdutoRelatorioUIResult(vPar);
            ui.Show();
        }

        /// <summary>
        /// Platform report, filtered only by branch and date range.
        /// </summary>
        private void callVendasPlataforma()
        {
            VendaProdutoPorPlataformaRelatorioParameter vPar = new VendaProdutoPorPlataformaRelatorioParameter(this.selFilial, new DateRange(this.txtDataIN.getDateTimeValue(), this.txtDataFN.getDateTimeValue()));

            vPar.isValid();

            var ui = new VendaProdutoRelatorioUIResult(vPar);
            ui.Show();
        }

        /// <summary>
        /// Multi-period report. Its dates come from the periodos list filled through the Inserir
        /// button, not from the two date editors.
        /// </summary>
        private void callVendasPorPeriodo()
        {
            VendaPorPeriodoRelatorioParameter vPar = new VendaPorPeriodoRelatorioParameter(this.selFilial, this.periodos)
            {
                Classificacao = new ClassificacaoCollection()
                {
                    Classe = this.selClasse,
                    Subclasse = this.selSubclasse,
                    Grupo = this.selGrupo,
                    Familia = this.selFamilia,
                    Marca = this.selMarca
                }
            };

            // The ordering for this report is cast to its own enum, not ORDEM_REL_VENDA, so
            // cbOrdem must hold the list bound for this report in fillTipoRel.
            vPar.Ordem = (OrdemVendaPorPeriodoRelatorioEnumerators)this.cbOrdem.getIntValue();

            // With no period inserted, nothing opens and no message is shown.
            if (vPar.periodos.Any())
            {
                var ui = new VendaProdutoRelatorioUIResult(vPar);
                ui.Show();
            }
        }

        /// <summary>
        /// Top-products report. It combines the date range, a separate hour range, the top-N count,
        /// the chosen price table and the checked weekdays with the usual classification, operator,
        /// operation, supplier and product filters.
        /// </summary>
        private void callVendasTopProdutos()
        {
            // This must run before the parameter is built. It fills listDias, which is handed to
            // the constructor, and it throws when no weekday is checked.
            this.getCbDiaForPrint();
            VendaTopProdutosRelatorioParameter vPar = new VendaTopProdutosRelatorioParameter(this.selFilial,
                                                                                             new DateRange(this.txtDataIN.getDateTimeValue(), this.txtDataFN.getDateTimeValue()),
                                                                                             new DateRange(this.txtHoraIN.getDateTimeValue(), this.txtHoraFN.getDateTimeValue()),
                                                                                             this.txtTopNumero.getIntValue(),
                                                                                             (TabelaPreco)cbTabela.SelectedItem,
                                                                                             this.listDias)
            {
                Classificacao = new ClassificacaoCollection()
                {
                    Classe = this.selClasse,
                    Subclasse = this.selSubclasse,
                    Grupo = this.selGrupo,
                    Familia = this.selFamilia,
                    Marca = this.selMarca
                },
                OperadorCaixa = selOperadorCaixa,
                Operacao = selOperacao,
                Ordem = (RelVendaParameter.ORDEM_REL_VENDA)this.cbOrdem.getIntValue(),
                Fornecedor = selFornecedor,
                Produto = this.selProduto
            };

            vPar.isValid();

            var ui = new VendaProdutoRelatorioUIResult(vPar);
            ui.Show();
        }

        /// <summary>
        /// Tax-situation report. It passes classification, product and ordering, and cbOrdem is
        /// rebound to the generic list in this report's branch.
        /// </summary>
        private void callVendasSituacaoTributaria()
        {
            VendaSituacaoTributariaRelatorioParameter vPar = new VendaSituacaoTributariaRelatorioParameter(this.selFilial, new DateRange(this.txtDataIN.getDateTimeValue(), this.txtDataFN.getDateTimeValue()))
            {
                Classificacao = new ClassificacaoCollection()
                {
                    Classe = this.selClasse,
                    Subclasse = this.selSubclasse,
                    Grupo = this.selGrupo,
                    Familia = this.selFamilia,
                    Marca = this.selMarca
                },
                Produto = this.selProduto,
                Ordem = (RelVendaParameter.ORDEM_REL_VENDA)this.cbOrdem.getIntValue()
            };

            // This report is checked only with isValidOnlyDate, not with the full isValid used by
            // the others.
            vPar.isValidOnlyDate();

            var ui = new VendaProdutoRelatorioUIResult(vPar);
            ui.Show();
        }

        /// <summary>
        /// Closes the filter window. Result windows already opened with Show are separate windows.
        /// </summary>
        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            base.Close();
        }

        private void cbTipo_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // Each change of report rebuilds the filter layout and refreshes the favourite
            // buttons.
            this.fillTipoRel();
        }

        /// <summary>
        /// Rebuilds the filter panel for the report picked in cbTipo. Every optional section is
        /// collapsed first, and cbOrdem is reset to the generic ordering list at index 0. Each
        /// branch then shows only what its report reads. The reset must stay first: without it,
        /// sections shown for one report would stay visible after switching to another. Some
        /// branches return early, but none of them has anything after the chain, so the return only
        /// ends the method.
        /// </summary>
        private void fillTipoRel()
        {
            this.llyVendedor.Visibility = System.Windows.Visibility.Collapsed;
            this.llyData.Visibility = System.Windows.Visibility.Collapsed;
            this.lgHora.Visibility = System.Windows.Visibility.Collapsed;
            this.lliTopNumero.Visibility = System.Windows.Visibility.Collapsed;
            this.chkExibirEstoque.Visibility = System.Windows.Visibility.Collapsed;
            this.chkIncluiAdicionais.Visibility = System.Windows.Visibility.Collapsed;
            this.llgFornecedor.Visibility = System.Windows.Visibility.Collapsed;
            // The generic ordering list is rebound on every call, so the list that belonged to the
            // previous report is dropped before the branch for the new one runs.
            this.cbOrdem.ItemsSource = RelVendaProdutoParameter.getOrdemCombobox();            
            this.llcClassificacaoABC.Visibility = System.Windows.Visibility.Collapsed;
            this.llyAgrupar.Visibility = System.Windows.Visibility.Collapsed;
            this.layMotivo.Visibility = System.Windows.Visibility.Collapsed;
            this.llgPeriodo.Visibility = System.Windows.Visibility.Collapsed;
            btnInserirData.Visibility = Visibility.Collapsed;
            // The index is set while the generic ordering list is bound. Branches that swap
            // ItemsSource afterwards get whatever selection the combo applies to the new list.
            this.cbOrdem.SelectedIndex = 0;
            this.lgTabela.Visibility = Visibility.Collapsed;
            this.lgDiaSemana.Visibility = Visibility.Collapsed;

            // The two receipt reports share one layout. Only they show the cash-register filter,
            // and only their call methods pass selCaixa. The favourite is looked up under
            // whichever of the two codes is selected.
            if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasPorRecebimento.Codigo) ||
                this.cbTipo.getIntValue().Equals(MenuReportItem.VendasPorRecebimentoAgrupado.Codigo))
            {
                this.atualizaComboBoxTipoData();
                this.lgrOperacao.Visibility = System.Windows.Visibility.Visible;
                this.llyOrdem.Visibility = System.Windows.Visibility.Collapsed;
                this.llyCaixa.Visibility = System.Windows.Visibility.Visible;
                this.tabSelecao.Visibility = Visibility.Collapsed;
                this.llyVendedor.Visibility = System.Windows.Visibility.Collapsed;
                this.llyOperadorCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.llyCliente.Visibility = System.Windows.Visibility.Collapsed;

                // FuncionarioRelatorioFavoritoBLL.get looks up the user's favourite for the
                // current code. fillFavorito reads its Ide to choose between the add and remove
                // buttons.
                this.fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasPorRecebimento.Codigo)) ? MenuReportItem.VendasPorRecebimento.Codigo : MenuReportItem.VendasPorRecebimentoAgrupado.Codigo));
                return;
            }
            else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasTotalizadorDeVendas.Codigo))
            {
                // The totalizer shows the date-type selector, ordering, operator, stock and
                // supplier options, and the classification tab.
                this.lgrOperacao.Visibility = System.Windows.Visibility.Visible;
                this.llyData.Visibility = System.Windows.Visibility.Visible;
                this.llyOrdem.Visibility = System.Windows.Visibility.Visible;
                this.llyCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.tabSelecao.Visibility = Visibility.Visible;
                this.llyVendedor.Visibility = System.Windows.Visibility.Collapsed;
                this.llyOperadorCaixa.Visibility = System.Windows.Visibility.Visible;
                this.llyCliente.Visibility = System.Windows.Visibility.Collapsed;
                // The totalizer and the plain sales report use the full date-type list, so the
                // date type stays selectable here instead of being forced to "Data" by
                // atualizaComboBoxTipoData.
                this.cbTipo_Data.fillFrom_TIPO_DATA_COMPLETO();
                this.chkExibirEstoque.Visibility = Visibility.Visible;
                this.llgFornecedor.Visibility = System.Windows.Visibility.Visible;
                // ItemsSource is cleared before the fill helper populates the combo, because the
                // helper fills the combo itself and the generic list bound by the reset would
                // otherwise stay attached.
                this.cbOrdem.ItemsSource = null;
                this.cbOrdem.fillFrom_TOTALIZADOR_VENDAS_ORDER_BY();
                this.chkIncluiAdicionais.Visibility = System.Windows.Visibility.Collapsed;
                this.fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.VendasTotalizadorDeVendas.Codigo));
            }
            else if (this.cbTipo.getIntValue().Equals(MenuReportItem.Vendas.Codigo))
            {
                // The classification and product boxes are made visible explicitly here, because
                // the ABC branch collapses them and the reset at the top does not include them.
                this.lgrOperacao.Visibility = System.Windows.Visibility.Visible;
                this.llyData.Visibility = System.Windows.Visibility.Visible;
                this.llyOrdem.Visibility = System.Windows.Visibility.Visible;
                this.llyCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.tabSelecao.Visibility = Visibility.Visible;
                this.llyVendedor.Visibility = System.Windows.Visibility.Collapsed;
                this.llyOperadorCaixa.Visibility = System.Windows.Visibility.Visible;
                this.llyCliente.Visibility = System.Windows.Visibility.Collapsed;
                this.cbTipo_Data.fillFrom_TIPO_DATA_COMPLETO();
                this.chkExibirEstoque.Visibility = Visibility.Visible;
                this.chkIncluiAdicionais.Visibility = System.Windows.Visibility.Visible;
                this.llgFornecedor.Visibility = System.Windows.Visibility.Visible;                                
                this.llgClasse.Visibility = System.Windows.Visibility.Visible;
                this.llgSubclasse.Visibility = System.Windows.Visibility.Visible;
                this.llgGrupo.Visibility = System.Windows.Visibility.Visible;
                this.llgFamilia.Visibility = System.Windows.Visibility.Visible;
                this.llgMarca.Visibility = System.Windows.Visibility.Visible;
                this.llgProduto.Visibility = System.Windows.Visibility.Visible;
                // Clearing ItemsSource first and then binding a fresh generic list makes the combo
                // rebind, even though the reset above bound the same kind of list.
                this.cbOrdem.ItemsSource = null;
                this.cbOrdem.ItemsSource = RelVendaProdutoParameter.getOrdemCombobox();
                this.fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.Vendas.Codigo));
            }
            else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasMensaisComDesconto.Codigo) ||
                     this.cbTipo.getIntValue().Equals(MenuReportItem.VendasPorProdutoComDesconto.Codigo))
            {
                // The discount reports share this layout: the motive group, seller and operator
                // are shown, and ordering and classification are hidden.
                this.atualizaComboBoxTipoData();
                this.lgrOperacao.Visibility = System.Windows.Visibility.Visible;
                this.llyOrdem.Visibility = System.Windows.Visibility.Collapsed;
                this.llyCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.tabSelecao.Visibility = Visibility.Collapsed;
                this.llyVendedor.Visibility = System.Windows.Visibility.Visible;
                this.llyOperadorCaixa.Visibility = System.Windows.Visibility.Visible;
                this.llyCliente.Visibility = System.Windows.Visibility.Collapsed;
                this.layMotivo.Visibility = System.Windows.Visibility.Visible;
                // These inner tests pick which kind of motive appears in the motive combo, so the
                // list matches the report chosen in this branch.
                if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasPorProdutoComDesconto.Codigo) || this.cbTipo.getIntValue().Equals(MenuReportItem.VendasPorProdutoComAcrescimo.Codigo))
                    this.carregarListaMotivos(Entity.MotivoCancelamento.TIPO_CANCELAMENTO.DESCONTO_PRODUTO);
                else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasDiariasComDesconto.Codigo) || this.cbTipo.getIntValue().Equals(MenuReportItem.VendasMensaisComDesconto.Codigo))
                    this.carregarListaMotivos(Entity.MotivoCancelamento.TIPO_CANCELAMENTO.DESCONTO);

                this.fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasMensaisComDesconto.Codigo)) ? MenuReportItem.VendasMensaisComDesconto.Codigo : MenuReportItem.VendasPorProdutoComDesconto.Codigo));
                return;
            }
            else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasPorProdutoComAcrescimo.Codigo))
            {
                // The increase report shows the seller and the motive, hides the operator, and
                // loads product-discount motives.
                this.atualizaComboBoxTipoData();
                this.lgrOperacao.Visibility = System.Windows.Visibility.Visible;
                this.llyOrdem.Visibility = System.Windows.Visibility.Collapsed;
                this.llyCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.tabSelecao.Visibility = Visibility.Collapsed;
                this.llyVendedor.Visibility = System.Windows.Visibility.Visible;
                this.llyOperadorCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.llyCliente.Visibility = System.Windows.Visibility.Collapsed;
                this.layMotivo.Visibility = System.Windows.Visibility.Visible;
                this.carregarListaMotivos(Entity.MotivoCancelamento.TIPO_CANCELAMENTO.DESCONTO_PRODUTO);

                this.fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.VendasPorProdutoComAcrescimo.Codigo));
                return;
            }
            else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasDiariasComDesconto.Codigo))
            {
                // The daily discount report shows only operation and motive, and loads plain
                // discount motives.
                this.atualizaComboBoxTipoData();
                this.lgrOperacao.Visibility = System.Windows.Visibility.Visible;
                this.llyOrdem.Visibility = System.Windows.Visibility.Collapsed;
                this.llyCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.tabSelecao.Visibility = Visibility.Collapsed;
                this.llyVendedor.Visibility = System.Windows.Visibility.Collapsed;
                this.llyOperadorCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.llyCliente.Visibility = System.Windows.Visibility.Collapsed;
                this.layMotivo.Visibility = System.Windows.Visibility.Visible;
                this.carregarListaMotivos(Entity.MotivoCancelamento.TIPO_CANCELAMENTO.DESCONTO);
                this.fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.VendasDiariasComDesconto.Codigo));
            }
            else if (cbTipo.getIntValue().Equals(MenuReportItem.VendasPorPordutoDiario.Codigo))
            {
                // The daily product report keeps the generic ordering list from the reset and
                // shows the operation and ordering groups.
                this.atualizaComboBoxTipoData();
                this.lgrOperacao.Visibility = System.Windows.Visibility.Visible;
                this.llyOrdem.Visibility = System.Windows.Visibility.Visible;
                this.llyCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.tabSelecao.Visibility = Visibility.Collapsed;
                this.llyVendedor.Visibility = System.Windows.Visibility.Collapsed;
                this.llyOperadorCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.llyCliente.Visibility = System.Windows.Visibility.Collapsed;
                this.fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.VendasPorPordutoDiario.Codigo));
            }
            else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasPorProdutoPorDiaDaSemana.Codigo))
            {
                // The per-weekday product report hides every lookup except the operation.
                this.atualizaComboBoxTipoData();
                this.lgrOperacao.Visibility = System.Windows.Visibility.Visible;
                this.llyOrdem.Visibility = System.Windows.Visibility.Visible;
                this.llyCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.tabSelecao.Visibility = Visibility.Collapsed;
                this.llyVendedor.Visibility = System.Windows.Visibility.Collapsed;
                this.llyOperadorCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.llyCliente.Visibility = System.Windows.Visibility.Collapsed;
                // The per-weekday product report offers only the two ranking orders, so the
                // generic list set by the reset is replaced.
                this.cbOrdem.ItemsSource = this.comboBoxOrdemRelAbc;
                this.fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide,
                                                                      (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasPorPordutoDiario.Codigo)) ? MenuReportItem.VendasPorPordutoDiario.Codigo :
                                                                                                                                                                         MenuReportItem.VendasPorProdutoPorDiaDaSemana.Codigo));
                return;
            }
            else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasPorProdutoCancelados.Codigo))
            {
                // The cancelled-items report is one of the few that leaves the date-type selector
                // visible, so the user picks the date type.
                this.lgrOperacao.Visibility = System.Windows.Visibility.Visible;
                this.llyData.Visibility = System.Windows.Visibility.Visible;
                this.llyOrdem.Visibility = System.Windows.Visibility.Collapsed;
                this.llyCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.tabSelecao.Visibility = Visibility.Collapsed;
                this.llyVendedor.Visibility = System.Windows.Visibility.Visible;
                this.llyOperadorCaixa.Visibility = System.Windows.Visibility.Visible;
                this.llyCliente.Visibility = System.Windows.Visibility.Collapsed;
                this.layMotivo.Visibility = System.Windows.Visibility.Visible;
                // The cancelled-items report uses the shorter date-type list and loads only
                // cancellation motives; every other report keeps the motive list from its own
                // branch or from window start-up.
                this.cbTipo_Data.fillFrom_TIPO_DATA();
                this.carregarListaMotivos(Entity.MotivoCancelamento.TIPO_CANCELAMENTO.CANCELAMENTO);
                this.fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.VendasPorProdutoCancelados.Codigo));
                return;
            }
            else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasRomaneioDeCompras.Codigo))
            {
                // The delivery-note report shows only the operation group among the optional
                // filters.
                this.atualizaComboBoxTipoData();
                this.lgrOperacao.Visibility = System.Windows.Visibility.Visible;
                this.llyOrdem.Visibility = System.Windows.Visibility.Collapsed;
                this.llyCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.tabSelecao.Visibility = Visibility.Collapsed;
                this.llyVendedor.Visibility = System.Windows.Visibility.Collapsed;
                this.llyOperadorCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.llyCliente.Visibility = System.Windows.Visibility.Collapsed;

                this.fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.VendasRomaneioDeCompras.Codigo));
            }
            else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasTicketMedio.Codigo))
            {
                // The operation group is hidden because callTicketMedio passes no operation.
                this.atualizaComboBoxTipoData();
                this.lgrOperacao.Visibility = System.Windows.Visibility.Collapsed;
                this.llyOrdem.Visibility = System.Windows.Visibility.Collapsed;
                this.llyCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.tabSelecao.Visibility = Visibility.Collapsed;
                this.llyVendedor.Visibility = System.Windows.Visibility.Collapsed;
                this.llyOperadorCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.llyCliente.Visibility = System.Windows.Visibility.Collapsed;
                this.fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.VendasTicketMedio.Codigo));
            }
            else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasProdutosAbc.Codigo))
            {
                // The ABC layout shows the percentage boxes and the seller, and it explicitly
                // shows the branch and date shortcut groups again.
                this.llyData.Visibility = System.Windows.Visibility.Collapsed;
                this.llyCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.llyOperadorCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.llyCliente.Visibility = System.Windows.Visibility.Collapsed;
                this.llgClasse.Visibility = System.Windows.Visibility.Collapsed;
                this.llgSubclasse.Visibility = System.Windows.Visibility.Collapsed;
                this.llgGrupo.Visibility = System.Windows.Visibility.Collapsed;
                this.llgFamilia.Visibility = System.Windows.Visibility.Collapsed;
                this.llgMarca.Visibility = System.Windows.Visibility.Collapsed;
                this.llgFornecedor.Visibility = System.Windows.Visibility.Collapsed;
                this.llgProduto.Visibility = System.Windows.Visibility.Collapsed;
                this.llcClassificacaoABC.Visibility = System.Windows.Visibility.Visible;
                this.llyVendedor.Visibility = System.Windows.Visibility.Visible;
                this.llgFilial.Visibility = System.Windows.Visibility.Visible;
                this.lliAtalho.Visibility = System.Windows.Visibility.Visible;
                this.lgrOperacao.Visibility = System.Windows.Visibility.Visible;
                this.tabSelecao.Visibility = Visibility.Visible;
                this.llyOrdem.Visibility = System.Windows.Visibility.Visible;
                // Items is cleared before a new ItemsSource is bound, so no loose items remain
                // next to the bound list.
                this.cbOrdem.Items.Clear();
                this.cbOrdem.ItemsSource = this.comboBoxOrdemRelAbc;
                this.fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.VendasProdutosAbc.Codigo));
            }
            else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasPorClassificacao.Codigo))
            {
                // The classification report shows only the branch, the date shortcut and the
                // grouping combo.
                this.llyData.Visibility = System.Windows.Visibility.Collapsed;
                this.llyCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.llyOperadorCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.llyCliente.Visibility = System.Windows.Visibility.Collapsed;
                this.llgFornecedor.Visibility = System.Windows.Visibility.Collapsed;
                this.llyVendedor.Visibility = System.Windows.Visibility.Collapsed;
                this.tabSelecao.Visibility = Visibility.Collapsed;
                this.llyOrdem.Visibility = Visibility.Collapsed;
                this.lgrOperacao.Visibility = Visibility.Collapsed;
                this.llgFilial.Visibility = System.Windows.Visibility.Visible;
                this.lliAtalho.Visibility = System.Windows.Visibility.Visible;
                this.llyAgrupar.Visibility = System.Windows.Visibility.Visible;

                this.fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.VendasPorClassificacao.Codigo));
            }
            else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasPorFormaDePagamento.Codigo))
            {
                // The payment-method report hides every optional filter, which matches the
                // branch-and-dates parameter built in callPorFormaPagamento.
                this.atualizaComboBoxTipoData();
                this.lgrOperacao.Visibility = System.Windows.Visibility.Collapsed;
                this.llyOrdem.Visibility = System.Windows.Visibility.Collapsed;
                this.llyCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.tabSelecao.Visibility = Visibility.Collapsed;
                this.llyVendedor.Visibility = System.Windows.Visibility.Collapsed;
                this.llyOperadorCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.llyCliente.Visibility = System.Windows.Visibility.Collapsed;

                this.fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.VendasPorFormaDePagamento.Codigo));
            }
            else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasPorDiaDaSemana.Codigo))
            {
                // The weekday sales report swaps in the three-item list that includes the "Data"
                // ordering.
                this.atualizaComboBoxTipoData();
                this.llyOrdem.Visibility = System.Windows.Visibility.Visible;
                this.lgrOperacao.Visibility = System.Windows.Visibility.Collapsed;
                this.llyCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.tabSelecao.Visibility = Visibility.Collapsed;
                this.llyVendedor.Visibility = System.Windows.Visibility.Collapsed;
                this.llyOperadorCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.llyCliente.Visibility = System.Windows.Visibility.Collapsed;
                this.cbOrdem.Items.Clear();
                this.cbOrdem.ItemsSource = comboBoxOrdemQtdeValor;
                this.fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.VendasPorDiaDaSemana.Codigo));
            }
            else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasPorPlataforma.Codigo))
            {
                // The platform report needs no ordering or operation, so everything optional stays
                // hidden.
                this.lgrOperacao.Visibility = System.Windows.Visibility.Collapsed;
                this.llyOrdem.Visibility = System.Windows.Visibility.Collapsed;
                this.llyCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.tabSelecao.Visibility = Visibility.Collapsed;
                this.llyVendedor.Visibility = System.Windows.Visibility.Collapsed;
                this.llyOperadorCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.llyCliente.Visibility = System.Windows.Visibility.Collapsed;
                this.fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.VendasPorPlataforma.Codigo));
            }
            else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasPorPeriodos.Codigo))
            {
                // Multi-period sales shows the period grid and the Inserir button. The report runs
                // over the periods collected in the grid, not over the single date pair.
                this.cbOrdem.Items.Clear();
                this.cbOrdem.ItemsSource = null;
                this.cbOrdem.ItemsSource = VendaPorPeriodoRelatorioParameter.getOrdemComboboxOnlyQtdeAndValor();
                this.llyOrdem.Visibility = Visibility.Visible;
                this.lgrOperacao.Visibility = Visibility.Collapsed;
                this.llyCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.tabSelecao.Visibility = Visibility.Visible;
                this.llgProduto.Visibility = Visibility.Collapsed;
                this.llgFornecedor.Visibility = Visibility.Collapsed;
                this.llyVendedor.Visibility = System.Windows.Visibility.Collapsed;
                this.llyOperadorCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.llyCliente.Visibility = System.Windows.Visibility.Collapsed;
                this.llgPeriodo.Visibility = System.Windows.Visibility.Visible;
                btnInserirData.Visibility = Visibility.Visible;

                this.fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.VendasPorPeriodos.Codigo));
            }
            else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasTopProdutos.Codigo))
            {
                // The date type is forced to "Data" here, so the date editors keep date-only masks
                // for this report.
                this.atualizaComboBoxTipoData();
                this.cbOrdem.ItemsSource = null;
                // Top products uses its own date range, an hour window, a price table, weekday
                // checks and an N limit. fillHora resets the hour window each time this report is
                // picked.
                this.cbOrdem.ItemsSource = VendaTopProdutosRelatorioParameter.getOrdemComboboxOnlyQtdeAndValor();
                this.lgDiaSemana.Visibility = System.Windows.Visibility.Visible;
                this.lgHora.Visibility = System.Windows.Visibility.Visible;
                this.lgrOperacao.Visibility = System.Windows.Visibility.Collapsed;
                this.lgTabela.Visibility = System.Windows.Visibility.Visible;
                this.lliTopNumero.Visibility = System.Windows.Visibility.Visible;
                this.llyCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.llyCliente.Visibility = System.Windows.Visibility.Collapsed;
                this.llyData.Visibility = System.Windows.Visibility.Collapsed;
                this.llyOperadorCaixa.Visibility = System.Windows.Visibility.Collapsed;
                this.llyOrdem.Visibility = System.Windows.Visibility.Visible;
                this.llyVendedor.Visibility = System.Windows.Visibility.Collapsed;
                this.tabSelecao.Visibility = Visibility.Visible;

                this.fillHora();
                this.fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.VendasTopProdutos.Codigo));
            }
            else if (this.cbTipo.getIntValue().Equals(MenuReportItem.VendasSituacaoTributaria.Codigo))
            {
                // The ordering combo control itself is made visible and bound to the generic list.
                this.atualizaComboBoxTipoData();
                this.llyData.Visibility = System.Windows.Visibility.Visible;
                // For the tax-situation report, llyData is shown and then collapsed again a few
                // lines below. The later Collapsed is the state the user sees.
                this.cbOrdem.Visibility = System.Windows.Visibility.Visible;
                this.cbOrdem.ItemsSource = RelVendaProdutoParameter.getOrdemCombobox();
                this.llyOperadorCaixa.Visibility = Visibility.Collapsed;
                this.llyCaixa.Visibility = Visibility.Collapsed;
                this.lgrOperacao.Visibility = System.Windows.Visibility.Collapsed;
                this.llyData.Visibility = Visibility.Collapsed;
                this.tabSelecao.Visibility = Visibility.Visible;

                this.fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.VendasSituacaoTributaria.Codigo));
            }
        }

        private void fillCbTabela()
        {
            // Price tables for the top-products report. The selected item is cast to TabelaPreco
            // in callVendasTopProdutos.
            this.cbTabela.ItemsSource = TabelaPrecoBLL.listAll(false, false, true);
            this.cbTabela.RefreshData();
        }

        /// <summary>
        /// A blank motive is always placed first, so the user can go back to "any motive" after
        /// picking one. The default type is PRODUTOS.
        /// </summary>
        private void carregarListaMotivos(Entity.MotivoCancelamento.TIPO_CANCELAMENTO tipoMotivos = MotivoCancelamento.TIPO_CANCELAMENTO.PRODUTOS)
        {
            // For example, if listByTipo returns three motives, the combo holds four items, and
            // the blank motive sits at index 0.
            var listaMotivos = new List<MotivoCancelamento>() { new MotivoCancelamento() };
            // The enum value is passed as its underlying int.
            listaMotivos.AddRange(BLL.MotivoCancelamentoBLL.listByTipo((int)tipoMotivos));

            // Each call binds a new list, so the motives loaded for an earlier report are
            // replaced, not added to.
            this.cbMotivoCancelamento.ItemsSource = listaMotivos;
            this.cbMotivoCancelamento.RefreshData();
        }

        /// <summary>
        /// Branch search dialog, seeded with the current box text. After it closes, whatever
        /// filialSelected holds becomes the branch filter.
        /// </summary>
        private void callFilialSearch(string start_filtro)
        {
            using (Configuracoes.FilialUI_Search ui = new Configuracoes.FilialUI_Search(start_filtro))
            {
                ui.ShowDialog();
                this.selFilial = ui.filialSelected;
                this.fillFilial();
            }
        }

        /// <summary>
        /// The Down key opens the search dialog, using the typed text as the starting filter.
        /// </summary>
        private void txtFilial_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callFilialSearch(this.txtFilial.DisplayText);
        }

        private void txtFilial_LostFocus(object sender, RoutedEventArgs e)
        {
            // Clearing the status first removes a message left by an earlier report or lookup.
            this.bStatus.Content = string.Empty;

            // A typed code is resolved through FilialBLL.get. An empty box goes back to the empty
            // branch, which validForm would reject.
            if (this.txtFilial.DisplayText.isNotEmpty())
                this.selFilial = FilialBLL.get(txtFilial.getIntValue());
            else
                this.selFilial = new Filial();

            fillFilial();
        }

        private void searchFilial_Click(object sender, RoutedEventArgs e)
        {
            this.callFilialSearch(this.txtFilial.DisplayText);
        }

        /// <summary>
        /// Code zero shows an empty box instead of "0". The same pattern is used by the other fill
        /// methods.
        /// </summary>
        private void fillFilial()
        {
            // For example, branch 12 shows "12" with its name. Branch 0 is first written as "0"
            // and then blanked by the check below.
            this.txtFilial.EditValue = this.selFilial.Codigo.ToString();
            this.lblFilial__Nome.Label = this.selFilial.Nome;

            if (this.selFilial.Codigo.isZero())
                this.txtFilial.EditValue = string.Empty;
        }

        /// <summary>
        /// Used by reports without a date-type choice. It hides the selector, forces "Data" and
        /// puts back date-only masks, so a time mask left by another report does not carry over.
        /// </summary>
        private void atualizaComboBoxTipoData()
        {
            // Hiding the selector while forcing "Data" keeps the reports that do not read a date
            // type on plain dates.
            this.llyData.Visibility = System.Windows.Visibility.Collapsed;
            this.cbTipo_Data.EditValue = "Data";
            changeMaskData(true);
        }

        /// <summary>
        /// With a date-only type both masks become dd/MM/yyyy. With Data_e_Hora or Movimento the
        /// masks gain seconds and the range is widened to whole days. For example, 05/03/2024 to
        /// 05/03/2024 becomes 05/03/2024 00:00:00 to 05/03/2024 23:59:59. With setDefault the masks
        /// are reset to date-only and the edit values are left alone.
        /// </summary>
        void changeMaskData(bool setDefault = false)
        {
            // The default path only resets the masks. It neither reads cbTipo_Data nor writes the
            // editors.
            if (setDefault)
            {
                this.txtDataIN.Mask = "dd/MM/yyyy";
                this.txtDataFN.Mask = "dd/MM/yyyy";
                return;
            }

            // TipoData values other than the three handled here leave both masks as they were.
            switch ((Util.Enumerators.TipoData)cbTipo_Data.getIntValue())
            {
                case Util.Enumerators.TipoData.Data:
                    this.txtDataIN.Mask = "dd/MM/yyyy";
                    this.txtDataFN.Mask = "dd/MM/yyyy";
                    break;
                case Util.Enumerators.TipoData.Data_e_Hora:
                case Util.Enumerators.TipoData.Movimento:
                    this.txtDataIN.Mask = "dd/MM/yyyy HH:mm:ss";
                    this.txtDataFN.Mask = "dd/MM/yyyy HH:mm:ss";

                    //Popular dados de datas identicas
                    var dataIn = this.txtDataIN.getStartOfDay();
                    var dataFN = this.txtDataFN.getEndOfDay();

                    // Values whose year is 1900 are not written back, so a date field that was
                    // blank before the mask change does not get filled in.
                    if (!dataIn.Year.Equals(1900))
                        this.txtDataIN.EditValue = dataIn;

                    if (!dataFN.Year.Equals(1900))
                        this.txtDataFN.EditValue = dataFN;
                    break;
            }
        }

        /// <summary>
        /// Each date-type change re-applies the masks, and for the time-based types it also widens
        /// the range to whole days.
        /// </summary>
        private void cbTipo_Data_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            changeMaskData();
        }

        /// <summary>
        /// The default hour window covers the whole day, from the start of the default date to its
        /// end of day, so no hours are excluded until the user narrows it.
        /// </summary>
        private void fillHora()
        {
            // The top-products report reads these two editors as its hour range.
            this.txtHoraIN.DateTime = Tool.getDefaultDateTime();
            this.txtHoraFN.DateTime = Tool.getDefaultDateTime().endOfDay();
        }

        /// <summary>
        /// Cash-register search dialog. Its selectedObject replaces selCaixa after the dialog
        /// closes.
        /// </summary>
        private void callSearchCaixa(string start_filtro)
        {
            using (CaixaUI_Search ui = new CaixaUI_Search(start_filtro))
            {
                ui.ShowDialog();
                this.selCaixa = ui.selectedObject;
                this.fillCaixa();
            }
        }

        private void txtCaixa_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchCaixa(this.txtCaixa.DisplayText);
        }

        /// <summary>
        /// A typed register code is resolved through CaixaBLL.get, and an empty box clears the
        /// register filter. The status bar is cleared first, as it is for the branch box.
        /// </summary>
        private void txtCaixa_LostFocus(object sender, RoutedEventArgs e)
        {
            this.bStatus.Content = string.Empty;

            if (this.txtCaixa.DisplayText.isNotEmpty())
                this.selCaixa = CaixaBLL.get(this.txtCaixa.getIntValue());
            else
                this.selCaixa = new Caixa();

            this.fillCaixa();
        }

        private void searchCaixa_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchCaixa(this.txtCaixa.DisplayText);
        }

        /// <summary>
        /// Same display rule as fillFilial: code zero leaves the box empty.
        /// </summary>
        private void fillCaixa()
        {
            this.txtCaixa.EditValue = this.selCaixa.Codigo.ToString();
            this.lblCaixa__Nome.Label = this.selCaixa.Nome;

            if (this.selCaixa.Codigo.isZero())
                this.txtCaixa.EditValue = string.Empty;
        }

        /// <summary>
        /// Seller display. The zero test calls the IntExtension method in static form, which has
        /// the same effect as the extension call used elsewhere.
        /// </summary>
        private void fillVendedor()
        {
            txtVendedor.EditValue = this.selFuncionario.Codigo.ToString();
            this.lblVendedor__Nome.Label = this.selFuncionario.Nome;

            if (Util.Extensions.IntExtension.isZero(this.selFuncionario.Codigo))
                txtVendedor.EditValue = string.Empty;
        }

        /// <summary>
        /// The seller search uses the same FuncionarioUI_Search arguments as the cash operator
        /// search, so both list the same employees.
        /// </summary>
        private void callSearchVendedor(string start_filtro)
        {
            using (FuncionarioUI_Search ui = new FuncionarioUI_Search(start_filtro, false, FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR.MIBEVIO, false, false, false, false))
            {
                ui.ShowDialog();
                this.selFuncionario = ui.selectedObject;
                this.fillVendedor();
            }
        }

        private void txtVendedor_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchVendedor(txtVendedor.DisplayText);
        }

        /// <summary>
        /// The seller code is resolved through FuncionarioBLL.get. Unlike the branch box, this
        /// handler leaves the status bar alone.
        /// </summary>
        private void txtVendedor_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtVendedor.DisplayText.isNotEmpty())
                this.selFuncionario = BLL.FuncionarioBLL.get((int)this.txtVendedor.getIntValue());
            else
                this.selFuncionario = new Funcionario();

            this.fillVendedor();
        }

        private void searchVendedor_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchVendedor(txtVendedor.DisplayText);
        }

        /// <summary>
        /// Class search. If the dialog returns an empty Classe, the box shows "0", because this
        /// path has no zero check.
        /// </summary>
        private void callSearchClasse(string start_filtro)
        {
            using (MibeVio.Estoque.ClasseUIs.ClasseSearchUI ui = new MibeVio.Estoque.ClasseUIs.ClasseSearchUI(start_filtro))
            {
                ui.ShowDialog();
                // The dialog result is taken as-is, and the box and label are filled straight from
                // it instead of through a fill method.
                this.selClasse = ui.selectedObject;
                txtClasse.EditValue = this.selClasse.Codigo.ToString();
                this.lblClasse__Nome.Label = this.selClasse.Nome;
            }
        }

        private void txtClasse_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchClasse(txtClasse.DisplayText);
        }

        /// <summary>
        /// Only the label is refreshed here, and the typed text stays as entered. An empty box
        /// resets the class filter and clears the label.
        /// </summary>
        private void txtClasse_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtClasse.DisplayText.isNotEmpty())
            {
                this.selClasse = BLL.ClasseBLL.get((int)this.txtClasse.getIntValue());
                this.lblClasse__Nome.Label = this.selClasse.Nome;
            }
            else
            {
                this.selClasse = new Classe();
                this.lblClasse__Nome.Label = string.Empty;
            }
        }

        private void searchClasse_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchClasse(txtClasse.DisplayText);
        }

        /// <summary>
        /// Subclass search. It works like the class search, including showing "0" for an empty
        /// result.
        /// </summary>
        private void callSearchSubclasse(string start_filtro)
        {
            using (MibeVio.Estoque.SubclasseUIs.SubclasseSearchUI ui = new MibeVio.Estoque.SubclasseUIs.SubclasseSearchUI(start_filtro))
            {
                ui.ShowDialog();
                this.selSubclasse = ui.selectedObject;
                txtSubclasse.EditValue = this.selSubclasse.Codigo.ToString();
                this.lblSubclasse__Nome.Label = this.selSubclasse.Nome;
            }
        }

        private void txtSubclasse_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchSubclasse(txtSubclasse.DisplayText);
        }

        private void searchSubClasse_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchSubclasse(txtSubclasse.DisplayText);
        }

        /// <summary>
        /// Same pattern as the class box: a code resolves through SubclasseBLL.get, and an empty
        /// box resets the filter and the label.
        /// </summary>
        private void txtSubclasse_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtSubclasse.DisplayText.isNotEmpty())
            {
                this.selSubclasse = BLL.SubclasseBLL.get((int)this.txtSubclasse.getIntValue());
                this.lblSubclasse__Nome.Label = this.selSubclasse.Nome;
            }
            else
            {
                this.selSubclasse = new Subclasse();
                this.lblSubclasse__Nome.Label = string.Empty;
            }
        }

        /// <summary>
        /// Group search. The box and label are written straight from the dialog result.
        /// </summary>
        private void callSearchGrupo(string start_filtro)
        {
            using (MibeVio.Estoque.GrupoUIs.GrupoSearchUI ui = new MibeVio.Estoque.GrupoUIs.GrupoSearchUI(start_filtro))
            {
                ui.ShowDialog();
                this.selGrupo = ui.selectedObject;
                txtGrupo.EditValue = this.selGrupo.Codigo.ToString();
                this.lblGrupo__Nome.Label = this.selGrupo.Nome;
            }
        }

        private void txtGrupo_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchGrupo(txtGrupo.DisplayText);
        }

        private void searchGrupo_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchGrupo(txtGrupo.DisplayText);
        }

        /// <summary>
        /// A typed group code resolves through GrupoBLL.get. An empty box clears the group filter.
        /// </summary>
        private void txtGrupo_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtGrupo.DisplayText.isNotEmpty())
            {
                this.selGrupo = BLL.GrupoBLL.get((int)this.txtGrupo.getIntValue());
                this.lblGrupo__Nome.Label = this.selGrupo.Nome;
            }
            else
            {
                this.selGrupo = new Grupo();
                this.lblGrupo__Nome.Label = string.Empty;
            }
        }

        /// <summary>
        /// A typed family code resolves through FamiliaBLL.get. An empty box clears the family
        /// filter and its label.
        /// </summary>
        private void txtFamilia_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtFamilia.DisplayText.isNotEmpty())
            {
                this.selFamilia = BLL.FamiliaBLL.get((int)this.txtFamilia.getIntValue());
                this.lblFamilia__Nome.Label = this.selFamilia.Nome;
            }
            else
            {
                this.selFamilia = new Familia();
                this.lblFamilia__Nome.Label = string.Empty;
            }
        }

        /// <summary>
        /// Family search. The box and label are written straight from the dialog result, as for
        /// class, subclass and group.
        /// </summary>
        private void callSearchFamilia(string start_filtro)
        {
            using (MibeVio.Estoque.FamiliaUIs.FamiliaSearchUI ui = new MibeVio.Estoque.FamiliaUIs.FamiliaSearchUI(start_filtro))
            {
                ui.ShowDialog();
                this.selFamilia = ui.selectedObject;
                txtFamilia.EditValue = this.selFamilia.Codigo.ToString();
                this.lblFamilia__Nome.Label = this.selFamilia.Nome;
            }
        }

        private void txtFamilia_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchFamilia(txtFamilia.DisplayText);
        }

        private void searchFamilia_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchFamilia(txtFamilia.DisplayText);
        }

        /// <summary>
        /// Cash operator display. It follows the fill pattern with a zero check.
        /// </summary>
        private void fillOperador()
        {
            this.txtOperadorCaixa.EditValue = this.selOperadorCaixa.Codigo.ToString();
            this.lblOperadorCaixa__Nome.Label = this.selOperadorCaixa.Nome;

            if (this.selOperadorCaixa.Codigo.isZero())
                this.txtOperadorCaixa.EditValue = string.Empty;
        }

        /// <summary>
        /// The operator search uses the same dialog settings as the seller search, but writes to
        /// selOperadorCaixa.
        /// </summary>
        private void callSearchOperador(string start_filtro)
        {
            using (FuncionarioUI_Search ui = new FuncionarioUI_Search(start_filtro, false, FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR.MIBEVIO, false, false, false, false))
            {
                ui.ShowDialog();
                this.selOperadorCaixa = ui.selectedObject;
                this.fillOperador();
            }
        }

        private void txtOperadorCaixa_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchOperador(txtOperadorCaixa.DisplayText);
        }

        /// <summary>
        /// A typed operator code resolves through FuncionarioBLL.get. An empty box resets to an
        /// empty Funcionario.
        /// </summary>
        private void txtOperadorCaixa_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtOperadorCaixa.DisplayText.isNotEmpty())
                this.selOperadorCaixa = BLL.FuncionarioBLL.get((int)this.txtOperadorCaixa.getIntValue());
            else
                this.selOperadorCaixa = new Funcionario();

            this.fillOperador();
        }

        private void searchOperadorCaixa_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchOperador(txtOperadorCaixa.DisplayText);
        }

        /// <summary>
        /// Brand search. The dialog exposes its result as marcaSelected, not selectedObject.
        /// </summary>
        private void callSearchMarca(string start_filtro)
        {
            using (Estoque.MarcaUIs.MarcaUISearch ui = new Estoque.MarcaUIs.MarcaUISearch(start_filtro))
            {
                ui.ShowDialog();
                this.selMarca = ui.marcaSelected;
                this.fillMarca();
            }
        }

        private void txtMarca_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchMarca(txtMarca.DisplayText);
        }

        /// <summary>
        /// A typed brand code resolves through MarcaBLL.get, and fillMarca then normalises the box.
        /// </summary>
        private void txtMarca_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtMarca.DisplayText.isNotEmpty())
                this.selMarca = BLL.MarcaBLL.get((int)this.txtMarca.getIntValue());
            else
                this.selMarca = new Marca();

            this.fillMarca();
        }

        /// <summary>
        /// Writes an empty box for code zero in one step, instead of writing the code first and
        /// blanking it afterwards.
        /// </summary>
        private void fillMarca()
        {
            this.txtMarca.EditValue = (this.selMarca.Codigo.isZero()) ? string.Empty : this.selMarca.Codigo.ToString();
            this.lblMarca__Nome.Label = this.selMarca.Nome;
        }

        private void searchMarca_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchMarca(txtMarca.DisplayText);
        }

        /// <summary>
        /// Only ExceptionFP is caught. An unknown code clears the operation and shows the message
        /// instead of leaving a stale selection.
        /// </summary>
        private void txtOperacao_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // A lookup that throws ExceptionFP jumps to the catch, which resets the operation.
                // Other exception types are not caught here.
                if (this.txtOperacao.DisplayText.isNotEmpty())
                    this.selOperacao = BLL.OperacaoBLL.get((int)txtOperacao.getIntValue());
                else
                    this.selOperacao = new Operacao();

                this.fillOperacao();
            }
            catch (ExceptionFP ex)
            {
                this.selOperacao = new Operacao();
                this.fillOperacao();
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtOperacao_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchOperacao(this.txtOperacao.DisplayText);
        }

        private void fillOperacao()
        {
            // Same display rule as the other fill methods: code zero leaves the box empty.
            this.txtOperacao.EditValue = this.selOperacao.Codigo.ToString();
            this.lblOperacao__Nome.Label = this.selOperacao.Nome;

            if (this.selOperacao.Codigo.isZero())
                this.txtOperacao.EditValue = string.Empty;
        }

        private void searchOperacao_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchOperacao(this.txtOperacao.DisplayText);
        }

        private void callSearchOperacao(string start_filtro)
        {
            // The operation search is opened with fixed literal arguments, and its selectedObject
            // becomes the operation filter.
            using (Configuracoes.OperacaoUIs.OperacaoSearchUI ui = new Configuracoes.OperacaoUIs.OperacaoSearchUI(start_filtro, 'S'.ToString(), "", false))
            {
                ui.ShowDialog();
                this.selOperacao = ui.selectedObject;
                this.fillOperacao();
            }
        }

        private void searchCliente_Click(object sender, RoutedEventArgs e)
        {
            this.callClienteSearch(txtCliente.DisplayText);
        }

        private void txtCliente_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callClienteSearch(txtCliente.DisplayText);
        }

        private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            // Customer codes are read as long values, unlike the int codes of the other lookups.
            if (txtCliente.DisplayText.isNotEmpty())
                this.selCliente = BLL.Cli_ForBLL.get((long)this.txtCliente.getLongValue());
            else
                this.selCliente = new Cli_For();

            this.fillCliente();
        }

        private void callClienteSearch(string start_filtro)
        {
            // Customer search, limited to common customers and opened with the CONFIGURACAO search
            // settings.
            using (CRM.Cliente_SearchUI ui = new CRM.Cliente_SearchUI(start_filtro, Cli_For.TIPO.COMUM, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.CONFIGURACAO))
            {
                // The customer search is owned by this window, so it opens over this window.
                ui.Owner = this;
                ui.ShowDialog();
                this.selCliente = ui.selectedObject;
                this.fillCliente();
            }
        }

        private void fillCliente()
        {
            this.txtCliente.EditValue = this.selCliente.Codigo.ToString();
            this.lblCliente.Label = this.selCliente.Nome;

            if (this.selCliente.Codigo.isZero())
                this.txtCliente.EditValue = string.Empty;
        }

        private void fillFornecedor(bool search = false)
        {
            // Supplier display. Code zero gives an empty box, and the name goes to the label.
            this.txtFornecedor.EditValue = (this.selFornecedor.Codigo.isZero()) ? string.Empty : this.selFornecedor.Codigo.ToString();
            this.lblFornecedor__Nome.Label = this.selFornecedor.Nome;
        }

        private void callSearchFornecedor(string start_filtro)
        {
            // Supplier search, limited to suppliers and opened with the CRM search settings.
            // Unlike the customer search, it sets no Owner.
            using (CRM.Cliente_SearchUI ui = new CRM.Cliente_SearchUI(start_filtro, Cli_For.TIPO.FORNECEDOR, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.CRM))
            {
                ui.ShowDialog();
                this.selFornecedor = ui.selectedObject;
                this.fillFornecedor(true);
            }
        }

        private void searchFornecedor_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchFornecedor(txtFornecedor.DisplayText);
        }

        private void txtFornecedor_LostFocus(object sender, RoutedEventArgs e)
        {
            // Supplier codes are read as long values and resolved through Cli_ForBLL.get, the same
            // call the customer box uses.
            if (txtFornecedor.DisplayText.isNotEmpty())
                this.selFornecedor = BLL.Cli_ForBLL.get((long)this.txtFornecedor.getLongValue());
            else
                this.selFornecedor = new Cli_For();

            this.fillFornecedor();
        }

        private void txtFornecedor_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchFornecedor(txtFornecedor.DisplayText);
        }

        private void callSearchProduto(string start_filtro)
        {
            // Product search. It is opened with superBuscaProdutoParameter, which is built once
            // with four false flags.
            using (Estoque.ProdutoSearchUI ui = new Estoque.ProdutoSearchUI(start_filtro, superBuscaProdutoParameter))
            {
                ui.ShowDialog();
                this.selProduto = ui.selectedObject;
                // The text box is filled with the branch default code, and fillProduto then
                // rewrites it from the same product.
                this.txtProduto.EditValue = this.selProduto.getCodigo_PadraoFilial.ToString();
                this.fillProduto();
            }
        }

        private void txtProduto_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchProduto(txtProduto.DisplayText);
        }

        void callGradeProduto(string codigo)
        {
            // Opens the grade dialog for the current product and adopts the product it returns,
            // then refreshes the display.
            using (Estoque.ProdutoUIs.ProdutosUI_SearchGrade gradeProduto = new Estoque.ProdutoUIs.ProdutosUI_SearchGrade(selProduto))
            {
                gradeProduto.ShowDialog();
                selProduto = gradeProduto.selProduto;
                fillProduto();
            }
        }

        /// <summary>
        /// Typed text is resolved by getAllCodigoForMovimento. Empty text clears the product
        /// filter.
        /// </summary>
        private void txtProduto_LostFocus(object sender, RoutedEventArgs e)
        {
            // An empty box clears the product filter. Any other text is resolved by
            // ProdutoBLL.getAllCodigoForMovimento.
            if (this.txtProduto.DisplayText.isEmpty())
                this.selProduto = new Produto();
            else
                this.selProduto = BLL.ProdutoBLL.getAllCodigoForMovimento(this.txtProduto.DisplayText);

            this.fillProduto();
        }

        private void searchProduto_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchProduto(txtProduto.DisplayText);
        }

        private void fillProduto()
        {
            // The box shows the branch's default code, not Codigo itself, and is empty when Codigo
            // is empty.
            this.txtProduto.EditValue = this.selProduto.Codigo.isEmpty() ? string.Empty : this.selProduto.getCodigo_PadraoFilial;
            this.lblProduto__Nome.Label = this.selProduto.getNome;
        }

        /// <summary>
        /// The three percentage boxes share this handler. The labels echo the A and B values as the
        /// starting points of classes B and C.
        /// </summary>
        private void txtClasseA_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Runs on each key release, so the labels follow the boxes as the user types.
            this.lblClasseA.Content = txtClasseA.DisplayText;
            this.lblClasseB.Content = txtClasseB.DisplayText;
        }

        /// <summary>
        /// An empty Ide means the report is not a favourite. Exactly one of the two buttons is
        /// shown.
        /// </summary>
        private void fillFavorito(FuncionarioRelatorioFavorito relatorioFavorito)
        {
            // Both buttons are set on each call from the same Ide, so exactly one of them is
            // visible.
            this.btnAdcionarFavorito.Visibility = (relatorioFavorito.Ide.isEmpty()) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            this.btnRemoverFavorito.Visibility = (relatorioFavorito.Ide.isNotEmpty()) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        private void btnAdcionarFavorito_Click(object sender, RoutedEventArgs e)
        {
            this.salvaFavorito();
        }

        private void btnRemoverFavorito_Click(object sender, RoutedEventArgs e)
        {
            this.removeFavorito();
        }

        /// <summary>
        /// Saves the current report as a favourite for the logged-in user. Errors go to the status
        /// bar.
        /// </summary>
        private void salvaFavorito()
        {
            try
            {
                //VALORES NECESSARIOS PARA SALVAR O RELATORIO FAVORITO
                FuncionarioRelatorioFavorito relFavorito = new FuncionarioRelatorioFavorito();
                // The favourite is keyed by the logged-in user's Ide and the current report code
                // from cbTipo.
                relFavorito.Funcionario__Ide = Login.get.copyUser.Ide;
                relFavorito.RelatorioId = this.cbTipo.getIntValue();
                BLL.FuncionarioRelatorioFavoritoBLL.save(relFavorito);
                // The local object is passed to fillFavorito after saving, so the buttons switch
                // to "remove" only if save has filled in its Ide.
                this.fillFavorito(relFavorito);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// The favourite is looked up again before deleting, so the Ide used is the stored one and
        /// not the cached field.
        /// </summary>
        private void removeFavorito()
        {
            try
            {
                //BUSCA PRIMEIRO O IDE DO RELATORIO
                relFavorito = BLL.FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, this.cbTipo.getIntValue());

                //DELETA ELE 
                BLL.FuncionarioRelatorioFavoritoBLL.del(this.relFavorito.Ide);

                //INSTANCIA UM NOVO OBJETO PARA MANDAR FILL COM IDE VAZIO E RECARREGAR OS BOTOES DE FAVORITO
                this.fillFavorito(new FuncionarioRelatorioFavorito());
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// The period is validated against the existing list before it is added. A throw leaves the
        /// list unchanged. Focus then returns to the start date for the next entry.
        /// </summary>
        private void inserirPeriodo(DateRange periodo)
        {
            // The status is cleared before validating, so a rejected period shows only its own
            // message.
            this.bStatus.Content = string.Empty;
            // validarPeriodo throws to reject the new period, and the list stays as it was.
            VendaPorPeriodoRelatorioBLL.VendaPorPeriodoRelatorioBLL.validarPeriodo(periodo, this.periodos);
            this.periodos.Add(periodo);
            this.fillGridPeriodos();
            this.txtDataIN.focusAndSelectAll();
        }

        private void btnInserirData_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The period is taken from the date editor values. For example, 01/03 to 31/03
                // becomes one row in the grid.
                this.inserirPeriodo(new DateRange(this.txtDataIN.getDateTimeValue(), this.txtDataFN.getDateTimeValue()));
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// A row is matched back to the list by its start and end, read from the grid as text. When
        /// two periods are equal, only the first one is removed. An empty list or no focused row
        /// throws.
        /// </summary>
        private void deletarPeriodo()
        {
            // An empty list throws at once, before any check on the focused row.
            if (this.periodos.Any())
            {
                if (this.tablePeriodos.FocusedRowHandle.isLessThanZero())
                    throw new ExceptionFP("Selecione um registro.");

                this.gridPeriodos.validSelectedRow();

                // Both dates are read back from the grid as text and parsed, so a row is found
                // only if that text parses back to the stored values.
                DateTime dataInicial = this.gridPeriodos.getStringValueFromSelectedItem(this.colDataInicial.FieldName).toDateTime();
                DateTime dataFinal = this.gridPeriodos.getStringValueFromSelectedItem(this.colDataFinal.FieldName).toDateTime();

                var periodo = this.periodos.FirstOrDefault(i => i.StartDate.Equals(dataInicial) && i.EndDate.Equals(dataFinal));
                this.periodos.Remove(periodo);

                this.fillGridPeriodos();

                bStatus.Content = string.Empty;
            }
            else
                throw new ExceptionFP("Nenhum item encontrado para remover.");
        }

        private void gridPeriodos_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Only the Delete key removes a period. Any error from deletarPeriodo goes to the
                // status bar.
                if (e.Key.Equals(Key.Delete))
                    this.deletarPeriodo();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void fillGridPeriodos()
        {
            // The grid keeps the same list instance, so RefreshData is what makes adds and removes
            // show up.
            this.gridPeriodos.ItemsSource = this.periodos;
            this.gridPeriodos.RefreshData();
        }

        /// <summary>
        /// A failure loading weekdays is shown in the status bar and does not stop the window from
        /// opening.
        /// </summary>
        private void fillCbDia()
        {
            try
            {
                // Items is cleared first, so loading the weekdays again would not add duplicate
                // entries.
                cbDia.Items.Clear();
                cbDia.fillFromDiasSemanaSql();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Throws when no weekday is checked. Otherwise it replaces listDias with the checked
        /// values.
        /// </summary>
        private void getCbDiaForPrint()
        {
            // A null EditValue means no weekday is checked. The plain Exception thrown here is
            // still caught by btnImprimir's general catch.
            if (cbDia.EditValue == null)
                throw new Exception("Dia da semana não informado");

            // listDias is replaced, not added to. For example, if two weekdays are checked, it
            // holds just those two numbers.
            listDias = cbDia.getIntValues();
        }
    }
}
