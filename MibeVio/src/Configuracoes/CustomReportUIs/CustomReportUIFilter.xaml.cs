/*
 * Collects values for a custom report's filters, in one of two modes set by configTela: confirm
 * mode takes a caller's filter list and closes with DialogResult = true once the filters pass
 * validation, while combo mode lists the stored reports, derives the filters from the chosen
 * report's SQL and opens a preview or print window. In both modes createComponents turns
 * selFilters into one editor per filter inside layFilters. Simple editors write straight into each
 * filter's Value through bindings. Lookup components are tagged with the filter's Nome and must be
 * copied back by fillCustomComponentsValues before any validation, query or print. Every failure
 * is caught and shown in the status bar instead of closing the window.
 */
using System;
using System.Data;
using System.Linq;
using Entity;
using BLL;
using System.Windows;
using System.Collections.Generic;
using DevExpress.Xpf.Editors;
using System.Windows.Controls;
using Util.Exceptions;
using Util.Extensions;
using MibeVio.Configuracoes.Components;


namespace MibeVio.Configuracoes.CustomReportUIs
{
    /// <summary>
    /// Interação lógica para CustomReportUIFilter.xam
    /// </summary>
    public partial class CustomReportUIFilter : DevExpress.Xpf.Core.ThemedWindow
    {
        /// <summary>
        /// Filters being edited; the editors bind to these objects' Value. In confirm mode this is
        /// the caller's own list reference, so values typed here land in the caller's filter
        /// objects. In combo mode each report change replaces it.
        /// </summary>
        List<FilterCustomReport> selFilters;

        /// <summary>
        /// Reports offered in the combo. A blank CustomReport is added ahead of those from
        /// CustomReportBLL.listAll, but the combo shows them sorted by Nome, so its position on
        /// screen depends on that sort.
        /// </summary>
        List<CustomReport> listReports { get; set; }
        /// <summary>
        /// Report chosen in the combo; callVisualizar and callImprimir read its ComandoSql and
        /// Report from here, and only CbRelatorio_SelectedIndexChanged assigns it.
        /// </summary>
        CustomReport selObject { get; set; }

        #region Constructors
        /// <summary>
        /// Método construtor da janela de preenchimento de filtros
        /// </summary>
        /// <param name="filter">Filtros presentes no relatório selecionado na grid</param>
        public CustomReportUIFilter(List<FilterCustomReport> filter)
        {
            // Must run before configTela, which sets properties on controls declared in the XAML.
            InitializeComponent();

            // Only the reference is stored; editors built later on ContentRendered write into
            // these same filter objects.
            selFilters = filter;

            // Confirm mode: no report combo, print and preview hidden, only the confirm button
            // (and F2) active.
            configTela(false);
        }

        /// <summary>
        /// Método construtor da janela da checagem de filtros e combo de seleção de relatórios
        /// </summary>
        public CustomReportUIFilter() => initializeWindow();

        /// <summary>
        /// Método construtor da janela de filtros por menu
        /// </summary>
        /// <param name="ide">Identificador do relatório a ser selecionado</param>
        public CustomReportUIFilter(Guid ide)
        {
            // Loads the report list first, because the Find below searches listReports.
            initializeWindow();
            // Find returns the same instance that sits in the combo's sorted source, so the
            // selection matches by reference; when no report has this ide, Find returns null and
            // the combo is left without a selection.
            cbRelatorio.SelectedItem = listReports.Find((i) => i.Ide.Equals(ide));
        }
        #endregion

        #region General methods
        /// <summary>
        /// Método que chama as funções necessárias para inicialização da windows com combo de relatórios
        /// </summary>
        void initializeWindow()
        {
            // Controls exist only after this call, so it comes before configTela.
            InitializeComponent();

            configTela(true);

            // Starts empty, so the ContentRendered pass builds no editors until a report is
            // chosen.
            selFilters = new List<FilterCustomReport>();

            // The blank report is part of the list itself, so it is selectable like any real
            // report.
            listReports = new List<CustomReport>() { new CustomReport() };
            listReports.AddRange(CustomReportBLL.listAll());

            // The ordering is applied only to the view given to the combo; listReports keeps its
            // insertion order.
            cbRelatorio.ItemsSource = listReports.OrderBy(i => i.Nome);
        }

        /// <summary>
        /// Método para adicionar uma mensagem ao status bar da windows
        /// </summary>
        /// <param name="status">Mensagem a ser adicionada ao status bar</param>
        public void setStatus(string status = "") => bStatus.Content = status;

        /// <summary>
        /// Método utilizado para exibição dos componentes corretamente dependendo da configuração da window
        /// </summary>
        /// <param name="exibeCombo">Indica se a window deverá exibir o combo de relatórios</param>
        void configTela(bool exibeCombo)
        {
            // Both modes share one window; each flag value swaps the texts and which group of
            // controls is visible.
            txtTitulo.Text = exibeCombo ? "Relatórios personalizados" : "Preenchimento de filtros";
            txtSubTitulo.Text = exibeCombo ? "Impressão de relatórios personalizados" : "Preencha os filtros necessários";
            layCombo.Visibility = exibeCombo ? Visibility.Visible : Visibility.Collapsed;
            // ThemedWindow_KeyUp reads this visibility to decide whether F2 confirms, so F2 works
            // only in confirm mode.
            btnConfirmar.Visibility = exibeCombo ? Visibility.Collapsed : Visibility.Visible;
            // Print and preview need a selected report, so they appear only together with the
            // combo.
            btnImprimir.Visibility = btnVisualizar.Visibility = exibeCombo ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion

        #region Components methods

        /// <summary>
        /// Rebuilds every editor from selFilters, clearing old ones first so a new report's filters
        /// never mix with the previous ones. The first branch whose test matches a filter's Tipo
        /// picks its editor; a filter that matches none gets no editor. Lookup editors get Tag =
        /// fcr.Nome, which is how fillCustomComponentsValues finds them again.
        /// </summary>
        void createComponents()
        {
            layFilters.Children.Clear();
            foreach (FilterCustomReport fcr in selFilters)
            {
                // INTEGER and FLOAT share one numeric editor and differ only in mask.
                if (fcr.Tipo.Equals(FilterCustomReport.TipoParametro.INTEGER) || fcr.Tipo.Equals(FilterCustomReport.TipoParametro.FLOAT))
                {
                    TextEdit txtEdit = new TextEdit { MaskType = MaskType.Numeric, SelectAllOnGotFocus = true, DataContext = fcr };
                    // Example: a FLOAT value of 1234.5 is shown with two decimals under "n2",
                    // while INTEGER uses "n0" and shows no decimals.
                    txtEdit.Mask = fcr.Tipo.Equals(FilterCustomReport.TipoParametro.INTEGER) ? "n0" : "n2";
                    txtEdit.Width = 90;
                    txtEdit.HorizontalAlignment = HorizontalAlignment.Left;
                    txtEdit.HorizontalContentAlignment = HorizontalAlignment.Right;
                    txtEdit.AllowNullInput = true;
                    txtEdit.MaskUseAsDisplayFormat = true;
                    // The binding path is relative to DataContext = fcr, so edits go straight into
                    // fcr.Value and need no copy-back step.
                    txtEdit.SetBinding(TextEdit.EditValueProperty, new System.Windows.Data.Binding("Value"));

                    var fieldFilter = new DevExpress.Xpf.LayoutControl.LayoutItem { AddColonToLabel = true, Label = fcr.Label, Content = txtEdit };
                    layFilters.Children.Add(fieldFilter);
                }
                else if (fcr.Tipo.Equals(FilterCustomReport.TipoParametro.DATE) || fcr.Tipo.Equals(FilterCustomReport.TipoParametro.DATETIME))
                {
                    DateEdit dateEdit = new DateEdit { SelectAllOnGotFocus = true, DataContext = fcr };
                    // DATETIME adds hours and minutes to the mask, so its editor is wider (140
                    // against 90 for DATE).
                    dateEdit.Mask = fcr.Tipo.Equals(FilterCustomReport.TipoParametro.DATETIME) ? "dd/MM/yyyy HH:mm" : "dd/MM/yyyy";
                    dateEdit.Width = fcr.Tipo.Equals(FilterCustomReport.TipoParametro.DATETIME) ? 140 : 90;
                    dateEdit.HorizontalAlignment = HorizontalAlignment.Left;
                    dateEdit.MaskUseAsDisplayFormat = true;
                    // Same direct binding to fcr.Value as the numeric editor.
                    dateEdit.SetBinding(TextEdit.EditValueProperty, new System.Windows.Data.Binding("Value"));

                    var fieldFilter = new DevExpress.Xpf.LayoutControl.LayoutItem { AddColonToLabel = true, Label = fcr.Label, Content = dateEdit };
                    layFilters.Children.Add(fieldFilter);
                }
                else if (fcr.Tipo.Equals(FilterCustomReport.TipoParametro.BOOL))
                {
                    // An optional boolean filter gets a third, indeterminate state so it can be
                    // left unset; a required one offers only checked or unchecked.
                    CheckEdit checkEdit = new CheckEdit { DataContext = fcr, HorizontalAlignment = HorizontalAlignment.Left, IsThreeState = !fcr.Obrigatorio };
                    checkEdit.SetBinding(CheckEdit.EditValueProperty, new System.Windows.Data.Binding("Value"));

                    var fieldFilter = new DevExpress.Xpf.LayoutControl.LayoutItem { AddColonToLabel = true, Label = fcr.Label, Content = checkEdit };
                    layFilters.Children.Add(fieldFilter);
                }
                else if (fcr.Tipo.Equals(FilterCustomReport.TipoParametro.STRING))
                {
                    // Free text with no mask, bound directly like the other simple editors.
                    TextEdit txtEdit = new TextEdit { SelectAllOnGotFocus = true, DataContext = fcr };
                    txtEdit.SetBinding(TextEdit.EditValueProperty, new System.Windows.Data.Binding("Value"));
                    var fieldFilter = new DevExpress.Xpf.LayoutControl.LayoutItem { AddColonToLabel = true, Label = fcr.Label, Content = txtEdit};
                    layFilters.Children.Add(fieldFilter);
                }
                else if (fcr.Tipo.Equals(FilterCustomReport.TipoParametro.TABELA_PRECO) 
                    || fcr.Tipo.Equals(FilterCustomReport.TipoParametro.TABELA_PRECO_VENDA) 
                    || fcr.Tipo.Equals(FilterCustomReport.TipoParametro.TABELA_PRECO_COMPRA))
                {
                    TabelaPrecoComponent tabelaPrecoComponent = new TabelaPrecoComponent();

                    // Maps the parameter type to the price-table kind: sale, purchase, or both for
                    // plain TABELA_PRECO.
                    if (fcr.Tipo.Equals(FilterCustomReport.TipoParametro.TABELA_PRECO_VENDA))
                        tabelaPrecoComponent.tipoTabela = Entity.TabelaPreco.TipoTabela.VENDA;
                    else if (fcr.Tipo.Equals(FilterCustomReport.TipoParametro.TABELA_PRECO_COMPRA))
                        tabelaPrecoComponent.tipoTabela = Entity.TabelaPreco.TipoTabela.COMPRA;
                    else tabelaPrecoComponent.tipoTabela = Entity.TabelaPreco.TipoTabela.AMBOS;

                    tabelaPrecoComponent.DataContext = fcr;
                    // NaN is WPF's automatic width, so this combo sizes to its layout slot instead
                    // of a fixed width.
                    tabelaPrecoComponent.comboBoxEditWidth = Double.NaN;

                    // The stored Value is converted to a Guid and looked up, so a previously
                    // filled filter reopens showing its table; this component is not bound, so its
                    // choice is read back later through the Tag.
                    tabelaPrecoComponent.TabelaPreco = TabelaPrecoBLL.get(fcr.Value.toGuid());
                    var fieldFilter = new DevExpress.Xpf.LayoutControl.LayoutItem { AddColonToLabel = true, Label = fcr.Label, Content = tabelaPrecoComponent, Tag = fcr.Nome };
                    layFilters.Children.Add(fieldFilter);
                }
                else if (fcr.Tipo.Equals(FilterCustomReport.TipoParametro.OPERACAO_SAIDA) || fcr.Tipo.Equals(FilterCustomReport.TipoParametro.OPERACAO_ENTRADA))
                {
                    OperacaoComponent operacaoComponent = new OperacaoComponent();
                    // OPERACAO_SAIDA selects exit operations (S); the only other type reaching
                    // this branch, OPERACAO_ENTRADA, selects entries (E).
                    operacaoComponent.tipoEntradaSaida = fcr.Tipo.Equals(FilterCustomReport.TipoParametro.OPERACAO_SAIDA) ? Entity.Operacao.ENTRADA_SAIDA.S : Entity.Operacao.ENTRADA_SAIDA.E;
                    operacaoComponent.buttonEditWidth = 90;

                    // Operations are looked up by an int code, unlike price tables (Guid) and
                    // people (long).
                    operacaoComponent.Operacao = OperacaoBLL.get(fcr.Value.toInt());
                    var fieldFilter = new DevExpress.Xpf.LayoutControl.LayoutItem { AddColonToLabel = true, Label = fcr.Label, Content = operacaoComponent, Tag = fcr.Nome };
                    layFilters.Children.Add(fieldFilter);
                }
                else if (fcr.isPessoaComponent())
                {
                    PessoaComponent pessoaComponent = new PessoaComponent();
                    // The filter decides which kind of person the component searches.
                    pessoaComponent.tipoPessoa = fcr.getTipoPessoa();
                    pessoaComponent.buttonEditWidth = 90;

                    // People are looked up by a long converted from Value.
                    pessoaComponent.Pessoa = Cli_ForBLL.get(fcr.Value.toLong());
                    var fieldFilter = new DevExpress.Xpf.LayoutControl.LayoutItem { AddColonToLabel = true, Label = fcr.Label, Content = pessoaComponent, Tag = fcr.Nome };
                    layFilters.Children.Add(fieldFilter);
                }
                else if (fcr.isFilialComponent())
                {
                    FilialComponent filialComponent = new FilialComponent();
                    // Filial, Caixa, Classe, Subclasse, Grupo, Familia and Marca all follow one
                    // pattern: load the entity by int code from Value, show it, and tag the item
                    // with Nome.
                    filialComponent.Filial = FilialBLL.get(fcr.Value.toInt());
                    var fieldFilter = new DevExpress.Xpf.LayoutControl.LayoutItem { AddColonToLabel = true, Label = fcr.Label, Content = filialComponent, Tag = fcr.Nome };
                    layFilters.Children.Add(fieldFilter);
                }
                else if (fcr.isCaixaComponent())
                {
                    CaixaComponent caixaComponent = new CaixaComponent();
                    caixaComponent.Caixa = CaixaBLL.get(fcr.Value.toInt());
                    var fieldFilter = new DevExpress.Xpf.LayoutControl.LayoutItem { AddColonToLabel = true, Label = fcr.Label, Content = caixaComponent, Tag = fcr.Nome };
                    layFilters.Children.Add(fieldFilter);
                }
                else if (fcr.isClasseComponent())
                {
                    ClasseComponent classeComponent = new ClasseComponent();
                    classeComponent.Classe = ClasseBLL.get(fcr.Value.toInt());
                    var fieldFilter = new DevExpress.Xpf.LayoutControl.LayoutItem { AddColonToLabel = true, Label = fcr.Label, Content = classeComponent, Tag = fcr.Nome };
                    layFilters.Children.Add(fieldFilter);
                }
                else if (fcr.isSubclasseComponent())
                {
                    SubclasseComponent subclasseComponent = new SubclasseComponent();
                    subclasseComponent.Subclasse = SubclasseBLL.get(fcr.Value.toInt());
                    var fieldFilter = new DevExpress.Xpf.LayoutControl.LayoutItem { AddColonToLabel = true, Label = fcr.Label, Content = subclasseComponent, Tag = fcr.Nome };
                    layFilters.Children.Add(fieldFilter);
                }
                else if (fcr.isGrupoComponent())
                {
                    GrupoComponent grupoComponent = new GrupoComponent();
                    grupoComponent.Grupo = GrupoBLL.get(fcr.Value.toInt());
                    var fieldFilter = new DevExpress.Xpf.LayoutControl.LayoutItem { AddColonToLabel = true, Label = fcr.Label, Content = grupoComponent, Tag = fcr.Nome };
                    layFilters.Children.Add(fieldFilter);
                }
                else if (fcr.isFamiliaComponent())
                {
                    FamiliaComponent familiaComponent = new FamiliaComponent();
                    familiaComponent.Familia = FamiliaBLL.get(fcr.Value.toInt());
                    var fieldFilter = new DevExpress.Xpf.LayoutControl.LayoutItem { AddColonToLabel = true, Label = fcr.Label, Content = familiaComponent, Tag = fcr.Nome };
                    layFilters.Children.Add(fieldFilter);
                }
                else if (fcr.isMarcaComponent())
                {
                    MarcaComponent marcaComponent = new MarcaComponent();
                    marcaComponent.Marca = MarcaBLL.get(fcr.Value.toInt());
                    var fieldFilter = new DevExpress.Xpf.LayoutControl.LayoutItem { AddColonToLabel = true, Label = fcr.Label, Content = marcaComponent, Tag = fcr.Nome };
                    layFilters.Children.Add(fieldFilter);
                }
            }
        }

        /// <summary>
        /// Método que fecha a janela após checagem de campos obrigatórios. A checagem de campos é realizada em BLL, onde a exception é capturada e exibida
        /// ao usuário.
        /// </summary>
        void closeForm()
        {
            // Lookup choices must be copied into the filters before validation, or their new
            // values would not be checked.
            try
            {
                fillCustomComponentsValues();
                // Validation reports failure by throwing; the catch shows the message and the
                // window stays open.
                CustomReportBLL.isValidFilter(selFilters);
                // Reached only when validation passed; setting DialogResult ends the dialog and
                // signals success to the caller.
                DialogResult = true;
            }
            catch (Exception ex) { setStatus(ex.getExceptionMessage()); }
        }

        /// <summary>
        /// Método que realiza a chamada para método que captura dados e ajusta os sucessores, e logo em seguida realiza a chamada para a nova janela com o relatório visual.
        /// Try/Catch utilizado para capturar exceções e apresentar ao usuário.
        /// </summary>
        void callVisualizar()
        {
            // Rejects the blank report before any query runs.
            try
            {
                validSelectedReport();
                // Brings lookup choices into selFilters so the query sees them.
                fillCustomComponentsValues();
                // Runs the report's SQL with the filter values and hands the rows to a maximized
                // preview window.
                CustomReportUIVisualizar crv = new CustomReportUIVisualizar(selObject, CustomReportBLL.listCustom(selObject.ComandoSql, selFilters)) { WindowState = WindowState.Maximized };
                // Opened non-modally, so this window stays usable for another run with other
                // filters.
                crv.Show();
            }
            catch (Exception ex) { setStatus(ex.getExceptionMessage()); }
        }

        /// <summary>
        /// Método que realiza a chamada para método que captura dados e ajusta os sucessores, e logo em seguida imprime o relatório corrente na grid. Try/Catch utilizado para
        /// capturar exceções e apresentar ao usuário.
        /// </summary>
        void callImprimir()
        {
            try
            {
                // Same order as callVisualizar: check the selection, then sync lookup values, then
                // query.
                validSelectedReport();
                fillCustomComponentsValues();
                DevExpress.XtraReports.UI.XtraReport xr = new DevExpress.XtraReports.UI.XtraReport();
                // The report layout is stored as bytes on the CustomReport and loaded into a fresh
                // XtraReport.
                xr.fromByteArray(selObject.Report);
                // The query result becomes the report's data source; CustomReportUIResult then
                // builds the document and shows its preview.
                xr.DataSource = CustomReportBLL.listCustom(selObject.ComandoSql, selFilters);
                CustomReportUIResult crr = new CustomReportUIResult(xr);
                crr.Show();
            }
            catch (Exception ex) { setStatus(ex.getExceptionMessage()); }
        }

        /// <summary>
        /// Copies the choice in each tagged lookup component back into its filter's Value. Filters
        /// with bound simple editors have no Tag, find no item and are skipped. An empty Ide or a
        /// zero Codigo becomes null, meaning no value. Example: a Filial with Codigo 12 gives "12",
        /// with Codigo 0 gives null.
        /// </summary>
        void fillCustomComponentsValues()
        {
            foreach (FilterCustomReport filter in selFilters)
            {
                // Matches on Tag equal to the filter's Nome; with duplicate names, FirstOrDefault
                // returns the first item, so those filters all take its value.
                DevExpress.Xpf.LayoutControl.LayoutItem layoutItem = layFilters.GetChildren(true).Where(i => i.Tag != null && i.Tag.Equals(filter.Nome)).FirstOrDefault() as DevExpress.Xpf.LayoutControl.LayoutItem;
                if(layoutItem != null)
                {
                    if (filter.Tipo.Equals(FilterCustomReport.TipoParametro.TABELA_PRECO) || filter.Tipo.Equals(FilterCustomReport.TipoParametro.TABELA_PRECO_VENDA) || filter.Tipo.Equals(FilterCustomReport.TipoParametro.TABELA_PRECO_COMPRA))
                    {
                        TabelaPrecoComponent tabelaPrecoComponent = layoutItem.Content as TabelaPrecoComponent;
                        // Price tables and people store their Ide as an object, not as text as the
                        // code-based lookups below do.
                        filter.Value = tabelaPrecoComponent.TabelaPreco.Ide.isEmpty() ? null : (object)tabelaPrecoComponent.TabelaPreco.Ide;
                    }
                    else if (filter.isPessoaComponent())
                    {
                        PessoaComponent pessoaComponent = layoutItem.Content as PessoaComponent;
                        filter.Value = pessoaComponent.Pessoa.Ide.isEmpty() ? null : (object)pessoaComponent.Pessoa.Ide;
                    }
                    else if (filter.isFilialComponent())
                    {
                        FilialComponent filialComponent = layoutItem.Content as FilialComponent;
                        filter.Value = filialComponent.Filial.Codigo.isZero() ? null : filialComponent.Filial.Codigo.ToString();
                    }
                    else if (filter.isCaixaComponent())
                    {
                        CaixaComponent caixaComponent = layoutItem.Content as CaixaComponent;
                        filter.Value = caixaComponent.Caixa.Codigo.isZero() ? null : caixaComponent.Caixa.Codigo.ToString();
                    }
                    else if (filter.isClasseComponent())
                    {
                        ClasseComponent classeComponent = layoutItem.Content as ClasseComponent;
                        filter.Value = classeComponent.Classe.Codigo.isZero() ? null : classeComponent.Classe.Codigo.ToString();
                    }
                    else if (filter.isSubclasseComponent())
                    {
                        SubclasseComponent subclasseComponent = layoutItem.Content as SubclasseComponent;
                        filter.Value = subclasseComponent.Subclasse.Codigo.isZero() ? null : subclasseComponent.Subclasse.Codigo.ToString();
                    }
                    else if (filter.isGrupoComponent())
                    {
                        GrupoComponent grupoComponent = layoutItem.Content as GrupoComponent;
                        filter.Value = grupoComponent.Grupo.Codigo.isZero() ? null : grupoComponent.Grupo.Codigo.ToString();
                    }
                    else if (filter.isFamiliaComponent())
                    {
                        FamiliaComponent familiaComponent = layoutItem.Content as FamiliaComponent;
                        filter.Value = familiaComponent.Familia.Codigo.isZero() ? null : familiaComponent.Familia.Codigo.ToString();
                    }
                    else if (filter.isMarcaComponent())
                    {
                        MarcaComponent marcaComponent = layoutItem.Content as MarcaComponent;
                        filter.Value = marcaComponent.Marca.Codigo.isZero() ? null : marcaComponent.Marca.Codigo.ToString();
                    }
                    else
                    {
                        OperacaoComponent operacaoComponent = layoutItem.Content as OperacaoComponent;
                        filter.Value = operacaoComponent.Operacao.Codigo.isZero() ? null : operacaoComponent.Operacao.Codigo.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Throws so that callers stop in their own catch, which prints the message in the status
        /// bar.
        /// </summary>
        void validSelectedReport()
        {
            if (((CustomReport)cbRelatorio.SelectedItem).Ide.isEmpty())
                throw new ExceptionFP("Selecione um relatório.");
        }
        #endregion

        #region Events
        void BtnConfirmar_Click(object sender, RoutedEventArgs e) => closeForm();

        /// <summary>
        /// Editors are built once the window content has rendered; in confirm mode this is the only
        /// place they are built.
        /// </summary>
        void ThemedWindow_ContentRendered(object sender, EventArgs e) => createComponents();

        /// <summary>
        /// F2 is a confirm shortcut and is ignored in combo mode, where the confirm button is
        /// hidden.
        /// </summary>
        void ThemedWindow_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            switch (e.Key)
            {
                case System.Windows.Input.Key.F2:
                    if (btnConfirmar.Visibility.Equals(Visibility.Visible))
                        closeForm();
                    break;
            }
        }

        void BtnImprimir_Click(object sender, RoutedEventArgs e) => callImprimir();

        /// <summary>
        /// Switching report throws away the current filters: listFilterByQuery builds a new list
        /// from the report's SQL and the editors are rebuilt from it.
        /// </summary>
        void CbRelatorio_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try { 
                selObject = (CustomReport)cbRelatorio.SelectedItem;
                // Any failure here, including while reading the query, is shown in the status bar;
                // selObject has already changed by then.
                selFilters = CustomReportBLL.listFilterByQuery(selObject.ComandoSql);
                createComponents(); 
            }
            catch (Exception ex) { setStatus(ex.getExceptionMessage());}
        }

        /// <summary>
        /// Preview runs the same checks and query as printing, but shows the raw rows instead of
        /// the stored layout.
        /// </summary>
        void BtnVisualizar_Click(object sender, RoutedEventArgs e) => callVisualizar();

        #endregion
    }
}
