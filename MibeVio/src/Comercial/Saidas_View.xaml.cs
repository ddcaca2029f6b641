/*
 * Lists sales and service-order movements in a DevExpress grid that loads pages on demand, and
 * offers ribbon commands that open edit windows, NFe tools, reports and service-order setup.
 * Search criteria live in private fields: callBuscar and callBuscaAvancada copy them from the
 * on-screen controls or the advanced-search dialog, then updateGrid installs a new
 * InfiniteAsyncSource. Each page request from that source runs FetchRowsAsync, which reads the
 * fields and passes them to BLL.MovimentoBLL.listAllAsync. The constructor loads both configs
 * before habilitaComponentes and configureGrid, which depend on them. Most handlers catch
 * exceptions and show the message in the parent window's bResult bar item.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using Entity;
using Entity.Configs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util.Extensions;

namespace MibeVio.Comercial
{
    /// <summary>
    /// Interaction logic for Saidas_View.xaml
    /// </summary>
    public partial class Saidas_View : UserControl
    {
        /// <summary>
        /// Parent window; its bResult bar item receives error text and its documentFrame hosts the
        /// views this control navigates to.
        /// </summary>
        private Principal winPai;

        //campos pesquisa
        Util.Collections.DateRange dateRange = new Util.Collections.DateRange();
        /// <summary>
        /// Sequence, series, note range, customer and operation filters; zero or Guid.Empty are the
        /// starting values set in the constructor.
        /// </summary>
        private int intSequencia;
        private int intSerie;
        private int intNotaInicial;
        private int intNotaFinal;
        private Guid ideCliente;
        private int intOperacao;
        /// <summary>
        /// Only the advanced search changes this; until then every query is sent with __TODOS.
        /// </summary>
        private Entity.Movimento.TIPO_BUSCA_MOVIMENTO efetivacao = Entity.Movimento.TIPO_BUSCA_MOVIMENTO.__TODOS;
        private Guid ide;
        /// <summary>
        /// Starts as an empty Cidades object and is passed whole to listAllAsync; the advanced
        /// search replaces it with the dialog's selected city.
        /// </summary>
        private Entity.Cidades selCidade = new Entity.Cidades();
        /// <summary>
        /// Chooses the selected ribbon page and is also sent to the query as the view type.
        /// </summary>
        private Entity.Movimento.TIPO_TRATAMENTO_MOVIMENTO tipoVisualizacao;
        /// <summary>
        /// Backing list for cbSituacaoOS, kept so the advanced search can reselect an entry by Ide.
        /// </summary>
        private List<OS_Situacao> situacaoOS;
        /// <summary>
        /// Starts as the value -1 cast to the enum and keeps it until the advanced search reads
        /// cbSituacao.
        /// </summary>
        private Entity.Movimento.SITUACAO_MOVIMENTO situacao = (Entity.Movimento.SITUACAO_MOVIMENTO)(-1);
        private Entity.Movimento_NFe.SITUACAO_BUSCA_VENDA situacaoNota = Entity.Movimento_NFe.SITUACAO_BUSCA_VENDA.__TODOS;
        /// <summary>
        /// Column configuration for the SaidasView window; its Fields go to the query and it also
        /// drives configureGrid.
        /// </summary>
        private MovimentoConfig configFields;
        /// <summary>
        /// Screen settings read once in the constructor; the settings dialog opened by
        /// biConfigurar_ItemClick does not reload this field.
        /// </summary>
        private SaidasViewConfig configTela;
        private Util.Enumerators.TipoData tipoData;
        private Guid situacaoIde;
        private int numOS;
        private Guid tecnicoOSIde;
        private Guid usuarioAberturaOSIde;
        private int prioridade;
        private Guid tipoOSIde;
        private Guid vendedorIde;
        /// <summary>
        /// Ten free-text filters filled only from the advanced-search dialog and sent unchanged to
        /// the query.
        /// </summary>
        private string campo1;
        private string campo2;
        private string campo3;
        private string campo4;
        private string campo5;
        private string campo6;
        private string campo7;
        private string campo8;
        private string campo9;
        private string campo10;


        public Saidas_View(Principal p, Entity.Movimento.TIPO_TRATAMENTO_MOVIMENTO tv = Entity.Movimento.TIPO_TRATAMENTO_MOVIMENTO.__VENDA)
        {
            // Sales view checks the user against the logged-in serial type; any other view type
            // checks against _01_Chave_Inicial.
            if (tv.Equals(Entity.Movimento.TIPO_TRATAMENTO_MOVIMENTO.__VENDA))
                App.valCurrentUserActive(Login.get.TipoSerial);
            else 
                App.valCurrentUserActive(Entity.Keys.TIPO_SERIAL._01_Chave_Inicial);

            InitializeComponent();


            tipoVisualizacao = tv;
            winPai = p;

            // Both configs must be loaded here, before habilitaComponentes and configureGrid read
            // them.
            configFields = BLL.Configs.MovimentoConfigBLL.get(Entity.Configs.MovimentoConfig.WINDOWS_MOVIMENTO_CONFIG.SaidasView);
            configTela = BLL.Configs.SaidasViewConfigBLL.get();

            // The default search range is today to today.
            txtSearch_DataIN.EditValue = DateTime.Now.Date;
            txtSearch_DataFN.EditValue = DateTime.Now.Date;

            intSequencia = 0;
            intSerie = 0;
            intNotaInicial = 0;
            intNotaFinal = 0;
            ideCliente = Guid.Empty;
            intOperacao = 0;
            ide = Guid.Empty;
            campo1 = string.Empty;
            campo2 = string.Empty;
            campo3 = string.Empty;
            campo4 = string.Empty;
            campo5 = string.Empty;
            campo6 = string.Empty;
            campo7 = string.Empty;
            campo8 = string.Empty;
            campo9 = string.Empty;
            campo10 = string.Empty;

            // The date-type combo is filled before any search casts its int value to TipoData.
            cbTipoData.fillFrom_TIPO_DATA_COMPLETO();
            habilitaComponentes();
            fillComboSituacaoOS();

            // Columns are configured now, but the grid gets no ItemsSource until the first search
            // calls updateGrid.
            configureGrid();
        }

        /// <summary>
        /// Shows the OS search group only when the screen config asks for it, then picks the ribbon
        /// page for the current view type; any view type other than __VENDA or __OS leaves the page
        /// unchanged.
        /// </summary>
        private void habilitaComponentes()
        {
            llgOsSearchFields.Visibility = configTela.ExibirSituacaoENumeroOS ? Visibility.Visible : Visibility.Collapsed;
            if (tipoVisualizacao.Equals(Entity.Movimento.TIPO_TRATAMENTO_MOVIMENTO.__VENDA))
                ribControl.SelectedPage = ribSaidas; 
            else if (tipoVisualizacao.Equals(Entity.Movimento.TIPO_TRATAMENTO_MOVIMENTO.__OS)) 
                ribControl.SelectedPage = ribOS;
        }

        /// <summary>
        /// Opens an empty SaidaUI as a separate, non-modal window.
        /// </summary>
        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SaidaUI novaTela = new SaidaUI();
                novaTela.Show();

            }
            catch (Exception ex)
            { (winPai.bResult as BarItem).Content = ex.getExceptionMessage(); }
        }

        /// <summary>
        /// Clears the status text, loads the movement behind the selected grid row and opens it in
        /// SaidaUI.
        /// </summary>
        private void callEdit()
        {
            (winPai.bResult as BarItem).Content = string.Empty;
            try
            {
                var movEdit = BLL.MovimentoBLL.get(gridControl.getIdeFromSelectedItemAndValidateRow());
                
                // Recalculation runs before the window opens, so the edit window receives the
                // movement after any price update; the message appears only when the movement has
                // an Ide and recalcular returns true for the configured
                // Recalcular_Produtos_Movimento flag.
                if (movEdit.Ide.isNotEmpty() && BLL.MovimentoBLL.recalcularProdutosMovimento(movEdit, BLL.Configs.Saida_ConfigBLL.get().Recalcular_Produtos_Movimento))
                    MessageBox.Show("Itens foram recalculados pois ultrapassou a data de validade dos preços.");
                
                SaidaUI novaTela = new SaidaUI(movEdit);
                novaTela.Show();
            }
            catch (Exception ex)
            { (winPai.bResult as BarItem).Content = ex.getExceptionMessage(); }
        }

        /// <summary>
        /// The ribbon button and a row double-click both go through callEdit.
        /// </summary>
        private void biEdit_ItemClick(object sender, ItemClickEventArgs e) => callEdit();

        private void tableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e) => callEdit();

        private void btnBuscar_Click(object sender, RoutedEventArgs e) => callBuscar();

        /// <summary>
        /// isSuperBusca is true only when called from callBuscaAvancada, which has already set
        /// dateRange from the dialog, so the date boxes are not read again.
        /// </summary>
        private void callBuscar(bool isSuperBusca = false)
        {
            try
            {
                // The permission check comes first; if it throws, no field changes and the grid
                // keeps its current source.
                BLL.CommonBLL.valPermissao(Entity.Tela.Busca_Vendas);
                if (!isSuperBusca)
                {
                    dateRange.StartDate = txtSearch_DataIN.getDateTimeValue();
                    dateRange.EndDate = txtSearch_DataFN.getDateTimeValue();
                }
                // Only these on-screen filters are re-read here; customer, series, operation,
                // seller, city, campo1 to campo10 and the situation fields keep whatever the last
                // advanced search set.
                intSequencia = txtSearch_Seq.getIntValue();

                intNotaInicial = txtSearch_NotaInicial.getIntValue();
                intNotaFinal = txtSearch_NotaFinal.getIntValue();
                tipoData = (Util.Enumerators.TipoData)cbTipoData.getIntValue();

                // With nothing selected, the Ide of a freshly built OS_Situacao is used.
                situacaoIde = (cbSituacaoOS.SelectedItem as OS_Situacao ?? new OS_Situacao()).Ide;
                numOS = txtNumOS.getIntValue();

                // Replaces the grid source, so the grid fetches from the first page again with the
                // new criteria.
                updateGrid();
            }
            catch (Exception ex)
            {
                var msgEx = ex.getExceptionMessage();
                // An exception message containing "pequeno para Int32" is shown as the friendlier
                // "Sequência ou nota inválida"; the match is on the message text only.
                if (msgEx.Contains("pequeno para Int32"))
                    winPai.setResult("Sequência ou nota inválida");
                else
                    winPai.setResult(ex.getExceptionMessage());
            }
        }

        private void biContingencia_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Opens the contingency window with viewing enabled and its own permission
                // validation.
                ContingenciaUI novaTela = new ContingenciaUI(showVisualizar: true, validatePermissao: true);
                novaTela.Show();
            }
            catch (Exception ex)
            { (winPai.bResult as BarItem).Content = ex.getExceptionMessage(); }
        }

        private void biNFeExportar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                new SaidaUIs.NFe_ExportXMLUI().Show();
            }
            catch (Exception ex)
            { (winPai.bResult as BarItem).Content = ex.getExceptionMessage(); }
        }

        private void biNFeRelatorio_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                new SaidaUIs.NFe_ReportUI().Show();
            }
            catch (Exception ex)
            { (winPai.bResult as BarItem).Content = ex.getExceptionMessage(); }
        }

        private void biRelatorio_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                new RelatorioUIs.OrdemServicoUIs.OrdemServicoRelatorioUI().Show();
            }
            catch (Exception ex)
            { (winPai.bResult as BarItem).Content = ex.getExceptionMessage(); }
        }

        /// <summary>
        /// Checks the InutilizarNF permission with type Excluir and logs the access before opening
        /// the window with an empty Movimento.
        /// </summary>
        private void biNFeInutilizacao_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                var m = new Movimento();
                BLL.CommonBLL.valPermissao(Entity.Tela.InutilizarNF, BLL.Tipo.Excluir);
                BLL.LogBLL.save(BLL.Tipo.Visualizar, Entity.Tela.InutilizarNF.logAcessou(), Entity.Tela.InutilizarNF);
                var novaTela = new SaidaUI_InutilizacaoNFe(m, false);
                novaTela.Show();
            }
            catch (Util.Exceptions.ExceptionFP ex)
            { (winPai.bResult as BarItem).Content = ex.getExceptionMessage(); }
            catch (Exception ex)
            { MessageBox.Show(ex.getExceptionMessage()); (winPai.bResult as BarItem).Content = ex.getExceptionMessage(); }
        }

        /// <summary>
        /// Cell display text for every column is formatted by the shared BLL.CommonBLL routine.
        /// </summary>
        private void gridControl_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e) => BLL.CommonBLL.formatGridValues(sender, e);

        private void biRelVendasCliente_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                new RelatorioUIs.VendaClienteRelatorioUI().Show();
            }
            catch (Exception ex)
            { (winPai.bResult as BarItem).Content = ex.getExceptionMessage(); }
        }

        private void biRelComissoes_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                new RelatorioUIs.ComissaoRelatorioUI().Show();
            }
            catch (Exception ex)
            { (winPai.bResult as BarItem).Content = ex.getExceptionMessage(); }
        }

        private void biLucratividade_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                new RelatorioUIs.LucratividadeRelatorioUI().Show();
            }
            catch (Exception ex)
            { (winPai.bResult as BarItem).Content = ex.getExceptionMessage(); }
        }

        private void biRelGraficos_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                new RelatorioUIs.GraficoSaidaRelatorioUI().Show();
            }
            catch (Exception ex)
            { (winPai.bResult as BarItem).Content = ex.getExceptionMessage(); }
        }

        /// <summary>
        /// An empty final-note box copies the initial note when it gets focus, so searching a
        /// single note needs only one entry.
        /// </summary>
        private void txtSearch_NotaFinal_GotFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(txtSearch_NotaFinal.Text))
                txtSearch_NotaFinal.EditValue = txtSearch_NotaInicial.EditValue;
        }

        private void biOS_Tipo_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Navigating the parent frame replaces this view, and with it the search state
                // held in these fields.
                winPai.documentFrame.Navigate(new OrdemServicoUIs.OS_Tipo_View(winPai));
            }
            catch (Exception ex)
            { (winPai.bResult as BarItem).Content = ex.getExceptionMessage(); }
        }

        private void biOS_Situacao_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                winPai.documentFrame.Navigate(new OrdemServicoUIs.OS_Situacao_View(winPai));
            }
            catch (Exception ex)
            { (winPai.bResult as BarItem).Content = ex.getExceptionMessage(); }
        }

        /// <summary>
        /// Enter in the sequence box runs the same search as the button.
        /// </summary>
        private void txtSearch_Seq_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                callBuscar();
        }

        /// <summary>
        /// Switches to the sales view and its ribbon page without reloading the grid; rows already
        /// loaded stay, and any later page fetch reads the new view type.
        /// </summary>
        private void biViewSaidas_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                tipoVisualizacao = Entity.Movimento.TIPO_TRATAMENTO_MOVIMENTO.__VENDA;
                habilitaComponentes();
            }
            catch (Exception ex)
            { (winPai.bResult as BarItem).Content = ex.getExceptionMessage(); }
        }

        /// <summary>
        /// Same as the sales switch, for service orders.
        /// </summary>
        private void biViewOS_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                tipoVisualizacao = Entity.Movimento.TIPO_TRATAMENTO_MOVIMENTO.__OS;
                habilitaComponentes();
            }
            catch (Exception ex)
            { (winPai.bResult as BarItem).Content = ex.getExceptionMessage(); }
        }

        /// <summary>
        /// Enter anywhere in the search layout also runs callBuscar.
        /// </summary>
        private void LayoutControl_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                callBuscar();
        }

        private void biBuscaAvancadaSaidas_ItemClick(object sender, ItemClickEventArgs e) => callBuscaAvancada();

        /// <summary>
        /// Builds one page of rows for the grid. Every field is read before the await, so the query
        /// gets the criteria as they stood when this page was requested.
        /// </summary>
        private async System.Threading.Tasks.Task<FetchRowsResult> FetchRowsAsync(FetchRowsAsyncEventArgs e)
        {
            var orderBy = customOrderBy(e);
            var skip = e.Skip;
            // Page size comes from the logged-in user's Linhas setting; Skip is the number of rows
            // the grid already holds.
            var take = Login.get.User.Linhas;
            var fields = configFields.Fields;
            var dR = dateRange;
            var tView = tipoVisualizacao;
            var totalizador = efetivacao;
            var idFilial = Login.get.Filial.Codigo;
            var clIde = ideCliente;
            var clSeq = intSequencia;
            var intOp = intOperacao;
            var clSer = intSerie;
            var iR = new Util.Collections.IntRange { StartInt = intNotaInicial, EndInt = intNotaFinal };
            var idNota = ide;
            var typeData = tipoData;

            var idSituacaoOS = situacaoIde;
            var numOS = this.numOS;
            var prioridade = this.prioridade;
            var tipoIdeOS = tipoOSIde;
            var usuAberIdeOS = usuarioAberturaOSIde;
            var tecIdeOS = tecnicoOSIde;
            var idVend = vendedorIde;
            var campo1 = this.campo1;
            var campo2 = this.campo2;
            var campo3 = this.campo3;
            var campo4 = this.campo4;
            var campo5 = this.campo5;
            var campo6 = this.campo6;
            var campo7 = this.campo7;
            var campo8 = this.campo8;
            var campo9 = this.campo9;
            var campo10 = this.campo10;

            var situacaoMovimento = situacao;
            var situacaoNota = this.situacaoNota;

            var l = await BLL.MovimentoBLL.listAllAsync(orderBy, skip, take,
                fields, dR, tView, totalizador, idFilial, clIde, clSeq, intOp,
                clSer, iR, idNota, typeData,
                idSituacaoOS, numOS, prioridade, tipoIdeOS, usuAberIdeOS, tecIdeOS, idVend, selCidade,
                campo1, campo2, campo3, campo4, campo5, campo6, campo7, campo8, campo9, campo10,
                situacaoMovimento, situacaoNota);

            object[] result = l.ToArray();
            // The grid asks for another page only when this one came back full: with Linhas 50, 50
            // rows means another request with Skip 50, while 37 rows ends the list.
            return new FetchRowsResult(result, l.Count.Equals(Login.get.User.Linhas));
        }

        /// <summary>
        /// Turns the grid's sort columns into an ORDER BY text; with no sort columns it returns an
        /// empty string.
        /// </summary>
        private static string customOrderBy(FetchRowsAsyncEventArgs e)
        {
            if (e.SortOrder.Length.Equals(0))
                return string.Empty;
            else
            {
                string result = string.Empty;
                foreach (var item in e.SortOrder)
                {
                    // Grid property names are mapped to query column names by MovimentoBLL before
                    // being joined.
                    var propertyName = BLL.MovimentoBLL.getCustomOrderBySaidasView(item.PropertyName);
                    // A comma is added only after the first term, so sorting by two columns, first
                    // ascending and then descending, gives "a ASC, b DESC" with the mapped names.
                    string comma = string.IsNullOrEmpty(result) ? string.Empty : ", ";
                    if (item.Direction.Equals(System.ComponentModel.ListSortDirection.Ascending))
                        result += comma + propertyName + " ASC";
                    else
                        result += comma + propertyName + " DESC";
                }

                return result;
            }
        }

        /// <summary>
        /// Each search builds a new InfiniteAsyncSource for Movimento rows that replaces the
        /// previous one as ItemsSource.
        /// </summary>
        private void updateGrid()
        {
            var source = new InfiniteAsyncSource
            {
                ElementType = typeof(Movimento)
            };
            // Each call adds its own Unloaded handler, so every source created here is disposed
            // when the control unloads.
            Unloaded += (o, e) => source.Dispose();
            source.FetchRows += (o, e) =>
            {
                // The fetch task is handed to the source, and the source awaits it to get rows and
                // the more-rows flag.
                e.Result = FetchRowsAsync(e);
            };
            gridControl.ItemsSource = source;
        }

        private void biMDFe_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                winPai.documentFrame.Navigate(new MdfeUIs.MdfeView(winPai));
            }
            catch (Exception ex)
            { (winPai.bResult as BarItem).Content = ex.getExceptionMessage(); }
        }

        private void biRelMovimentos_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                new RelatorioUIs.SaidaMovimentoRelatorioUI().Show();
            }
            catch (Exception ex)
            { (winPai.bResult as BarItem).Content = ex.getExceptionMessage(); }
        }

        private void biOS_Config_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                new OrdemServicoUIs.DadosOSConfigUI().Show();
            }
            catch (Exception ex)
            { (winPai.bResult as BarItem).Content = ex.getExceptionMessage(); }
        }

        private void biConfigurar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Opens the view settings modally, owned by the parent window.
                new SaidaViewConfigUIs.SaidasViewConfigUI() { Owner = winPai }.ShowDialog();
            }
            catch (Exception ex)
            { (winPai.bResult as BarItem).Content = ex.getExceptionMessage(); }
        }

        private void biBuscaAvancadaOS_ItemClick(object sender, ItemClickEventArgs e) => callBuscaAvancada();

        private void biRelVendas_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                new RelatorioUIs.VendaProdutoRelatorioUI().Show();
            }
            catch (Exception ex)
            { (winPai.bResult as BarItem).Content = ex.getExceptionMessage(); }
        }

        /// <summary>
        /// Copies the on-screen filters into the fields, lets the advanced-search dialog edit all
        /// criteria, then writes the results back to the fields and visible controls and searches.
        /// </summary>
        private void callBuscaAvancada()
        {
            try
            {
                dateRange.StartDate = txtSearch_DataIN.getDateTimeValue();
                // The end date is pushed to the last second of its day, so a midnight date becomes
                // 23:59:59 of that same day for the dialog.
                dateRange.EndDate = txtSearch_DataFN.getDateTimeValue().AddDays(1).AddSeconds(-1);
                intSequencia = txtSearch_Seq.getIntValue();

                intNotaInicial = txtSearch_NotaInicial.getIntValue();
                intNotaFinal = txtSearch_NotaFinal.getIntValue();
                tipoData = (Util.Enumerators.TipoData)cbTipoData.getIntValue();

                //OS
                situacaoIde = (cbSituacaoOS.SelectedItem as OS_Situacao ?? new OS_Situacao()).Ide;
                numOS = txtNumOS.getIntValue();

                // The dialog is built from every current criterion and disposed by the using block
                // once it closes.
                using (SaidaUIs.Saida_SuperBuscaUI superBusca = new SaidaUIs.Saida_SuperBuscaUI(dateRange, ideCliente, intSequencia, intSerie, intNotaInicial, intNotaFinal, intOperacao,
                    efetivacao, ide, tipoData,
                    situacaoIde, numOS, campo1, tecnicoOSIde, usuarioAberturaOSIde, tipoOSIde, prioridade, vendedorIde, selCidade, campo2, campo3, campo4, campo5, campo6, campo7, campo8, campo9, campo10,
                    situacao, situacaoNota))
                {
                    var result = superBusca.ShowDialog();
                    // Only a true dialog result applies the values; cancelling or closing leaves
                    // every field as it was.
                    if (result.HasValue && result.Value)
                    {
                        ideCliente = superBusca.selCliente.Ide;
                        intSerie = superBusca.txtSerie.getIntValue();
                        intNotaInicial = superBusca.txtNotaInicial.getIntValue();
                        intNotaFinal = superBusca.txtNotaFinal.getIntValue();
                        // Zero is shown as an empty box rather than 0; the same applies to the
                        // final note and the sequence.
                        if (intNotaInicial.isGreaterThanZero())
                            txtSearch_NotaInicial.EditValue = intNotaInicial;
                        else
                            txtSearch_NotaInicial.EditValue = string.Empty;
                        if (intNotaFinal.isGreaterThanZero())
                            txtSearch_NotaFinal.EditValue = intNotaFinal;
                        else
                            txtSearch_NotaFinal.EditValue = string.Empty;

                        intSequencia = superBusca.txtSequencia.getIntValue();
                        if (intSequencia.isGreaterThanZero())
                            txtSearch_Seq.EditValue = intSequencia;
                        else
                            txtSearch_Seq.EditValue = string.Empty;

                        // The dialog's dates replace the range and are copied back to the date
                        // boxes; callBuscar(true) will not read those boxes again.
                        dateRange.StartDate = superBusca.txtSearch_DataIN.getDateTimeValue();
                        txtSearch_DataIN.EditValue = dateRange.StartDate;
                        dateRange.EndDate = superBusca.txtSearch_DataFN.getDateTimeValue();
                        txtSearch_DataFN.EditValue = dateRange.EndDate;

                        intOperacao = superBusca.selOperacao.Codigo;
                        // A missing efetivação selection falls back to a new ItemCombobox, whose
                        // Value is converted to the enum.
                        efetivacao = (Entity.Movimento.TIPO_BUSCA_MOVIMENTO)(superBusca.cbEfetivacao.SelectedItem as Util.CustomClasses.ItemCombobox ?? new Util.CustomClasses.ItemCombobox()).Value.toInt();
                        ide = superBusca.txtIde.getGuidValue();

                        //OS
                        situacaoIde = (superBusca.cbSituacaoOS.SelectedItem as OS_Situacao ?? new OS_Situacao()).Ide;
                        // Reselects the matching local combo entry; FirstOrDefault gives null when
                        // the Ide is not in situacaoOS.
                        cbSituacaoOS.SelectedItem = situacaoOS.Where(i => i.Ide.Equals(situacaoIde)).FirstOrDefault();
                        numOS = superBusca.txtNumOS.getIntValue();
                        txtNumOS.EditValue = numOS > 0 ? numOS.ToString() : string.Empty;
                        campo1 = superBusca.txtCampo1.DisplayText;
                        tecnicoOSIde = superBusca.selTecnico.Ide;
                        usuarioAberturaOSIde = superBusca.selUsuarioAbertura.Ide;
                        tipoOSIde = (superBusca.cbxTipoOS.SelectedItem as OS_Tipo ?? new OS_Tipo()).Ide;
                        prioridade = superBusca.cbxPrioridade.getIntValue();

                        //vendedor
                        vendedorIde = superBusca.selVendedor.Ide;

                        //cidade de entrega
                        selCidade = superBusca.selCidade;

                        //campos ficais
                        campo1 = superBusca.txtCampo1.DisplayText;
                        campo2 = superBusca.txtCampo2.DisplayText;
                        campo3 = superBusca.txtCampo3.DisplayText;
                        campo4 = superBusca.txtCampo4.DisplayText;
                        campo5 = superBusca.txtCampo5.DisplayText;
                        campo6 = superBusca.txtCampo6.DisplayText;
                        campo7 = superBusca.txtCampo7.DisplayText;
                        campo8 = superBusca.txtCampo8.DisplayText;
                        campo9 = superBusca.txtCampo9.DisplayText;
                        campo10 = superBusca.txtCampo10.DisplayText;

                        //situacao
                        situacao = (Entity.Movimento.SITUACAO_MOVIMENTO)superBusca.cbSituacao.getIntValue();
                        situacaoNota = (Entity.Movimento_NFe.SITUACAO_BUSCA_VENDA)(superBusca.cbSituacaoNota.getIntValue());

                        //TIPO_DATA
                        tipoData = (Util.Enumerators.TipoData)superBusca.cbTipoData.getIntValue();
                        // The local date-type combo is synced first because callBuscar reads
                        // tipoData from it again.
                        cbTipoData.selectIndexFromIntValue(tipoData.toInt());
                        // Runs the search without re-reading the dates, so the dialog's date range
                        // is what the query uses.
                        callBuscar(true);

                        habilitaComponentes();
                    }
                }
            }
            catch (Exception ex)
            {
                (winPai.bResult as BarItem).Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Rebuilds the OS situation list with an empty OS_Situacao first, so that entry stands for
        /// no situation filter.
        /// </summary>
        private void fillComboSituacaoOS()
        {
            situacaoOS = new List<OS_Situacao>();
            situacaoOS.Add(new OS_Situacao());
            situacaoOS.AddRange(BLL.OS_SituacaoBLL.list(string.Empty).ToList());

            cbSituacaoOS.ItemsSource = situacaoOS;
        }

        private static string idEquipamento = string.Empty;

        

        /// <summary>
        /// Date boxes are 90 wide for BASE_SEM_HORA and 140 for any other type, and their masks are
        /// switched to match the chosen type.
        /// </summary>
        private void CbTipoData_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            txtSearch_DataIN.Width = txtSearch_DataFN.Width = (sender as DevExpress.Xpf.Editors.ComboBoxEdit).getIntValue().Equals((Util.Enumerators.TipoData.BASE_SEM_HORA).toInt()) ? 90 : 140;
            (sender as DevExpress.Xpf.Editors.ComboBoxEdit).changeMaskDate(txtSearch_DataIN, txtSearch_DataFN);
        }

        /// <summary>
        /// Applies configFields to the grid's columns; a failure is shown in the status bar and
        /// leaves the control usable.
        /// </summary>
        private void configureGrid()
        {
            try
            {
                BLL.GridConfig.GridSaidasConfigBLL.configureGrid(configFields, gridControl);
            }
            catch (Exception ex)
            { (winPai.bResult as BarItem).Content = ex.getExceptionMessage(); }
        }

        /// <summary>
        /// F6 anywhere in the control prints delivery labels for the selected rows.
        /// </summary>
        private void UserControl_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F6))
                callPrintEtiqueta();
        }

        /// <summary>
        /// Loads the selected movements for label printing behind a splash screen, which is hidden
        /// before the modal label window opens.
        /// </summary>
        private void callPrintEtiqueta()
        {
            try
            {
                var listIde = gridControl.getListIdesFromSelectedItemsAndValidateRow();
                App.setSplashScreen("Carregando movimentos para impressão de etiquetas: ");
                var list = BLL.MovimentoBLL.listMovimentosToEtiquetaEntrega(listIde);
                App.hideSplashScreen();
                SaidaUIs.SaidaUIEtiquetaEntrega ui = new SaidaUIs.SaidaUIEtiquetaEntrega(list, winPai);
                ui.ShowDialog();
            }
            catch (Exception ex)
            { App.hideSplashScreen(); (winPai.bResult as BarItem).Content = ex.getExceptionMessage(); }
        }

        /// <summary>
        /// The ribbon label button uses the same path as F6.
        /// </summary>
        private void btnEtiqueta_Click(object sender, ItemClickEventArgs e) => callPrintEtiqueta();
    }
}
