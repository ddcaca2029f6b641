/*
 * Builds purchase orders in a WPF window: the user picks classification filters, an operation and
 * a supplier, then a paged product grid is loaded through MovimentoPedidoWrapperBLL and each
 * quantity typed into a branch column becomes an order line via addItemPedido. The order movements
 * collect in listMovPedidos, which the Movimentos tab lists and which also feeds every fetch
 * parameter. An existing order can be loaded by its sequence number (Enter or OK) or passed to the
 * second constructor. initializeWindow must run before anything touches controls or configTela,
 * and the grid's fetch reads the shared parameter field, so callProsseguir assigns it before
 * setting ItemsSource.
 */
using BLL;
using MibeVio.Configuracoes.ImpressaoUIs;
using MibeVio.Configuracoes.ImpressaoUIs.Layout_TicketUIs;
using MibeVio.Configuracoes.OperacaoUIs;
using MibeVio.CRM;
using MibeVio.Estoque.ClasseUIs;
using MibeVio.Estoque.EntradaUIs;
using MibeVio.Estoque.FamiliaUIs;
using MibeVio.Estoque.GrupoUIs;
using MibeVio.Estoque.MarcaUIs;
using MibeVio.Estoque.Relatorios.EstoqueUIs;
using MibeVio.Estoque.SubclasseUIs;
using Entity;
using Entity.Collections;
using Entity.Configs;
using static Entity.Keys;
using Entity.Parameters;
using Util;
using Util.Collections;
using Util.Exceptions;
using Util.Extensions;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Ribbon;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Key = System.Windows.Input.Key;

namespace MibeVio.Estoque.EntradaUIs.PedidoUIs
{
    public partial class PedidoUI : ThemedWindow
    {
        #region Local Variables

        //Filtros
        private PedidoParameter parameter;
        /// <summary>
        /// Replaced with a new instance rather than cleared by clearForm and the filter handlers,
        /// so any reference taken earlier keeps pointing at the old collection; fillPedidoInformado
        /// fills whichever instance is current.
        /// </summary>
        public virtual ObservableCollection<MovimentoPedidoWrapper> items { get; set; } = new ObservableCollection<MovimentoPedidoWrapper>();
        /// <summary>
        /// clearForm and editarPedido reset this to a new instance to mean no filter;
        /// isValidProsseguir and fillClasse treat Codigo zero as unset.
        /// </summary>
        private Classe selClasse = new Classe();
        private Subclasse selSubclasse = new Subclasse();
        private Grupo selGrupo = new Grupo();
        private Familia selFamilia = new Familia();
        private Marca selMarca = new Marca();
        /// <summary>
        /// Product supplier filter, separate from selFornecedor: it goes into PedidoParameter to
        /// narrow the product list and does not become the order's supplier.
        /// </summary>
        private Cli_For selFornecedorProduto = new Cli_For();
        /// <summary>
        /// Supplier of the order itself; ValidateCell refuses any quantity while its Codigo is
        /// zero.
        /// </summary>
        private Cli_For selFornecedor = new Cli_For();
        /// <summary>
        /// Operation of the order, looked up only among ENTRADA operations; ValidateCell also
        /// requires it before accepting quantities.
        /// </summary>
        private Operacao selOperacao = new Operacao();
        /// <summary>
        /// Loaded once in initializeWindow; it decides the grid columns and is handed to each fetch
        /// parameter built by callProsseguir.
        /// </summary>
        private Pedido_Config configTela = new Pedido_Config();
        private Movimento selMovimento = new Movimento();
        /// <summary>
        /// Order movements being built. The same list object is passed into PedidoParameter and to
        /// the BLL add methods, which append to it, and fillListMovimentos shows it.
        /// </summary>
        private List<Movimento> listMovPedidos = new List<Movimento>();
        /// <summary>
        /// Rows of the order currently loaded for editing; the show-all, show-filled and search
        /// handlers work over it, and an empty list makes the first two do nothing.
        /// </summary>
        private List<MovimentoPedidoWrapper> listItems = new List<MovimentoPedidoWrapper>();

        #endregion

        #region Constructor

        /// <summary>
        /// Opens an empty order: clearForm resets every filter and also starts an unfiltered grid
        /// load through fillProdutos.
        /// </summary>
        public PedidoUI()
        {
            this.initializeWindow();
            this.clearForm();
        }

        /// <summary>
        /// Opens an existing movement with its rows. initializeWindow runs first because cbTipo
        /// must exist, and the type is selected from the movement before addMovimento_Pedido reads
        /// cbTipo back.
        /// </summary>
        public PedidoUI(Entity.Movimento o, List<MovimentoPedidoWrapper> listItems)
        {
            this.initializeWindow();
            selMovimento = o;
            this.selOperacao = selMovimento.Operacao;
            this.selFornecedor = selMovimento.Cli_For;
            cbTipo.selectIndexFromIntValue(o.getTipoPedido());
            MovimentoPedidoWrapperBLL.addMovimento_Pedido(listMovPedidos,
                                                          selMovimento,
                                                          cbTipo.getIntValue(),
                                                          selOperacao,
                                                          selFornecedor);
            // editarPedido fills the operation and supplier boxes, the items, the grid and the
            // movement list from selMovimento and these rows.
            editarPedido(listItems);
        }

        #endregion

        #region Editar Pedido

        /// <summary>
        /// Shows a loaded order: header boxes from selMovimento, the items through
        /// fillPedidoInformado, a grid reload, then the movement list. The classification filters
        /// are cleared only at the end; the reload's parameter already holds references to the
        /// previous filter objects, so reassigning the fields afterwards does not change that
        /// fetch.
        /// </summary>
        private void editarPedido(List<MovimentoPedidoWrapper> listItems)
        {
            try
            {
                this.listItems = listItems;

                this.selOperacao = selMovimento.Operacao;
                this.fillOperacao();

                this.selFornecedor = selMovimento.Cli_For;
                this.fillFornecedor();

                // Updates the splash text; callEditarPedido shows the splash before calling in
                // here.
                DXSplashScreen.SetState("Populando dados do movimento no pedido...");
                MovimentoPedidoWrapperBLL.fillPedidoInformado(items,
                                                              selMovimento,
                                                              listItems,
                                                              configTela);
                this.fillProdutos();

                this.fillListMovimentos();

                // These new instances take effect on the next callProsseguir, not on the fetch
                // started by fillProdutos above.
                selClasse = new Classe();
                selSubclasse = new Subclasse();
                selGrupo = new Grupo();
                selFamilia = new Familia();
                selMarca = new Marca();
                selFornecedorProduto = new Cli_For();
            }
            catch (Exception ex)
            {
                // Every failure is rethrown as ExceptionFP with the full message, so btnOk_Click
                // and txtSequencia_KeyDown show it in the status bar instead of a message box.
                throw new ExceptionFP(ex.getCompleteExceptionMessage());
            }
        }

        /// <summary>
        /// Loads the order whose sequence is typed in txtSequencia for the logged branch, adds it
        /// to listMovPedidos, asks the BLL for its rows and hands them to editarPedido.
        /// </summary>
        private void callEditarPedido()
        {
            try
            {
                DXSplashScreen.Show<SplashScreen_View>();
                DXSplashScreen.SetState("Carregando pedido para edição...");
                // A missing or unparsable sequence surfaces as whatever MovimentoBLL.get throws,
                // which the catch below passes up after closing the splash.
                selMovimento = MovimentoBLL.get(Login.get.Filial.Codigo, this.txtSequencia.getIntValue());
                selOperacao = selMovimento.Operacao;
                selFornecedor = selMovimento.Cli_For;

                DXSplashScreen.SetState("Adicionando movimento no pedido...");
                MovimentoPedidoWrapperBLL.addMovimento_Pedido(listMovPedidos,
                                                              selMovimento,
                                                              cbTipo.getIntValue(),
                                                              selOperacao,
                                                              selFornecedor);

                // This local parameter hides the field of the same name; the field the paged grid
                // reads is rebuilt later by editarPedido through fillProdutos.
                PedidoParameter parameter = new PedidoParameter(
                    new DateRange(this.txtDataIN.getDateTimeValue(), this.txtDataFN.getDateTimeValue()),
                    BLL.Configs.Pedido_ConfigBLL.get(),
                    listMovPedidos,
                    selFornecedorProduto)
                {
                    // Passes the rows already loaded, so listForPedidoByMovimento can take them
                    // into account when building the new list.
                    MovimentoPedidoWrapper = listItems
                };

                List<MovimentoPedidoWrapper> itensPedidoInformado = MovimentoPedidoWrapperBLL.listForPedidoByMovimento(parameter);
                editarPedido(itensPedidoInformado);
            }
            catch (Exception)
            {
                // The splash is closed before rethrowing so the caller's message is not hidden
                // behind it; the finally repeats the IsActive check, so a second close cannot
                // occur.
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                throw;
            }
            finally
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
            }
        }

        #endregion

        #region Pedido

        /// <summary>
        /// Checks the user and the permission, refuses Bridge mode, sets default dates and builds
        /// the grid columns, in that order.
        /// </summary>
        private void initializeWindow()
        {
            App.valCurrentUserActive(TIPO_SERIAL.VENDA);
            InitializeComponent();
            CommonBLL.valPermissaoNegativa(Tela.NaoPermitePedidoCompra, Tipo.FORM);

            //Se o modo Bridge estiver ativo não deixa entrar na tela de pedido.
            if (Login.get.ModoBridge)
                throw new ExceptionFP("Não é possível acessar o pedido com o Modo Bridge ativo.");

            // Default range runs from one month back to today; opened on 31 March, AddMonths
            // clamps the start to the last day of February.
            this.txtDataIN.EditValue = DateTime.Now.AddMonths(-1).Date;
            this.txtDataFN.EditValue = DateTime.Now.Date;

            this.configTela = BLL.Configs.Pedido_ConfigBLL.get();
            // configureGrid reads configTela, so the config must be loaded on the line above
            // first.
            this.configureGrid();
        }

        /// <summary>
        /// Adds one grid column per configured field; with no configured fields it falls back to a
        /// code column and a name column.
        /// </summary>
        private void configureGrid()
        {
            if (configTela.Fields.Count > 0)
            {
                foreach (LayoutImpressaoField layoutField in configTela.Fields)
                {
                    // Fields named "Precos.<key>" are price columns and all others are product
                    // columns; the choice picks which field list getField_Name resolves the name
                    // against.
                    Pedido_Config.TIPO_FIELD tipoField = layoutField.Nome.StartsWith("Precos.")
                                                            ? Pedido_Config.TIPO_FIELD.Precos
                                                            : Pedido_Config.TIPO_FIELD.Produto;

                    GridColumn column = new GridColumn();
                    column.Header = LayoutImpressaoFieldBLL.getHeader_Text(layoutField);
                    column.FieldName = layoutField.getField_Name(configTela.getFieldsPedido(tipoField));
                    // The raw config name is kept in Tag because the display, editor and
                    // validation handlers parse it: the prefix picks the kind of column, and the
                    // text after the first dot is a price table key or a branch code.
                    column.Tag = layoutField.Nome;
                    // Tamanho is converted through its string form into the column width.
                    column.Width = double.Parse(layoutField.Tamanho.ToString());
                    // Alinhamento 0 puts the header on the left; any other value puts it on the
                    // right.
                    column.HorizontalHeaderContentAlignment = layoutField.Alinhamento.Equals(0) ? System.Windows.HorizontalAlignment.Left : System.Windows.HorizontalAlignment.Right;
                    column.AllowEditing = layoutField.getAllow_Edit();
                    column.AllowAutoFilter = layoutField.getAllow_AutoFilter();
                    column.AllowSorting = layoutField.getAllowSort();
                    column.SortFieldName = ProdutoBLL.getCustomOrderByNameOnlyField(layoutField.getField_Name(configTela.getFieldsPedido(tipoField)));
                    
                    // Names starting with "Sparkline" get an area sparkline editor that marks the
                    // highest and lowest points.
                    if (layoutField.Nome.StartsWith("Sparkline"))
                    {
                        column.EditSettings = new SparklineEditSettings
                        {
                            StyleSettings = new AreaSparklineStyleSettings
                            {
                                HighlightMaxPoint = true,
                                HighlightMinPoint = true
                            }
                        };
                    }                  

                    gcProduto.Columns.Add(column);

                    // Set after the column is added and through ActualEditSettings, so it also
                    // covers the sparkline settings assigned above; here the value is compared
                    // with ALINHAMENTO.ESQUERDA rather than the literal 0.
                    column.ActualEditSettings.HorizontalContentAlignment = layoutField.Alinhamento.Equals(LayoutImpressaoField.ALINHAMENTO.ESQUERDA.toInt())
                                                                                ? EditSettingsHorizontalAlignment.Left
                                                                                : EditSettingsHorizontalAlignment.Right;
                }
            }
            else
            {
                GridColumn column = new GridColumn();
                column.Header = "Código";
                column.FieldName = "Produto.Codigo";
                column.Tag = "Produto.Codigo";
                column.Width = double.Parse("90");
                column.AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                column.AllowAutoFilter = true;
                column.AllowSorting = DevExpress.Utils.DefaultBoolean.True;
                // Sorts by Codigo_Ordenacao while showing Codigo.
                column.SortFieldName = "Produto.Codigo_Ordenacao";
                gcProduto.Columns.Add(column);

                column = new GridColumn();
                column.Header = "Nome";
                column.FieldName = "Produto.Nome";
                column.Tag = "Produto.Nome";
                column.Width = double.Parse("290");
                column.AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                gcProduto.Columns.Add(column);
            }
        }

        /// <summary>
        /// Prosseguir button: validates the filters, loads the grid and switches to the product
        /// tab; any error ends up in the status bar.
        /// </summary>
        private void biProsseguir_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                this.isValidProsseguir();
                this.callProsseguir(true);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Needs at least one of the six filters non-zero and the type to be DISTR or NENHUM; for
        /// example, only brand 5 with type NENHUM passes, and no filter at all fails on the first
        /// check.
        /// </summary>
        private void isValidProsseguir()
        {
            if (selClasse.Codigo.isZero() &&
                selSubclasse.Codigo.isZero() &&
                selGrupo.Codigo.isZero() &&
                selFamilia.Codigo.isZero() &&
                selMarca.Codigo.isZero() &&
                selFornecedorProduto.Codigo.isZero())
                throw new ExceptionFP("Ao menos um filtro é obrigatório, selecione na aba de Dados");
            else if (!cbTipo.getIntValue().Equals(Movimento.TIPO_PEDIDO.DISTR.toInt()) &&
                     !cbTipo.getIntValue().Equals(Movimento.TIPO_PEDIDO.NENHUM.toInt()))
                throw new ExceptionFP("Tipo de pedido é obrigatório");
        }

        /// <summary>
        /// Rebuilds the paged data source from the current filters, dates, config, movements and
        /// the name typed in txtSearchNome. It runs on every reload (fillProdutos), not only from
        /// Prosseguir.
        /// </summary>
        private void callProsseguir(bool setTabDefault = false)
        {
            try
            {
                bStatus.Content = string.Empty;
                // Stored in this window's field so FetchRowsAsync can read it. It
                // has to be assigned before ItemsSource is set, because the fetch can start right
                // after that.
                parameter = new PedidoParameter(new DateRange(this.txtDataIN.getDateTimeValue(), this.txtDataFN.getDateTimeValue()),
                                                configTela,
                                                listMovPedidos,
                                                selFornecedorProduto)
                {
                    ClassificacaoCollection = new ClassificacaoCollection
                    {
                        Classe = selClasse,
                        Subclasse = selSubclasse,
                        Grupo = selGrupo,
                        Familia = selFamilia,
                        Marca = selMarca
                    }
                };

                parameter.FiltroNome = txtSearchNome.getStringValue(); //preenche o parametro com o filtro digitado na tela

                // A new source is created on each call and replaces the previous one as
                // ItemsSource.
                InfiniteAsyncSource source = new InfiniteAsyncSource() { ElementType = typeof(MovimentoPedidoWrapper) };
                // Each call adds another Unloaded handler; the lambda holds its own source, so
                // every source built during the window's life is disposed when the window unloads.
                this.Unloaded += (o, e) => { source.Dispose(); };
                // The grid raises FetchRows per page; the handler returns the task from
                // FetchRowsAsync without waiting, and the grid awaits it.
                source.FetchRows += (o, e) =>
                {
                    Task<FetchRowsResult> result = FetchRowsAsync(e);
                    e.Result = result;
                };
                gcProduto.ItemsSource = source;

                // Only Prosseguir and F3 ask to switch tabControl to index 1; reloads from
                // editing, filtering or clearing stay on the current tab.
                if (setTabDefault)
                    tabControl.SelectedIndex = 1;
            }
            catch (ExceptionFP ex)
            {
                // ExceptionFP goes to the status bar and anything else to a message box; both
                // close the splash first.
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                bStatus.Content = ex.getExceptionMessage();
            }
            catch(Exception ex)
            {
                if(DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                MessageBox.Show(ex.getExceptionMessage());
            }
            finally
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
            }
        }

        /// <summary>
        /// Runs on the grid's fetch thread and reads this window's parameter, as set by its last
        /// call to callProsseguir. Each page asks for
        /// Login.get.User.Linhas rows starting at e.Skip.
        /// </summary>
        private async Task<FetchRowsResult> FetchRowsAsync(FetchRowsAsyncEventArgs e)
        {
            // Reads the field parameter as it stands when the page is fetched, so a later
            // callProsseguir changes what further pages of an older source would read.
            List<MovimentoPedidoWrapper> issues = await MovimentoPedidoWrapperBLL.listForPedido(parameter, string.Empty, e.Skip, Login.get.User.Linhas);
            object[] array = issues.ToArray();
            // More rows are requested only when a full page came back: with Linhas 50, a page of
            // 50 asks for the next one at Skip 50, while 37 ends the load. An exact multiple costs
            // one extra empty fetch.
            return new FetchRowsResult(array, issues.Count.Equals(Login.get.User.Linhas), null);
        }

        /// <summary>
        /// Reloading the product grid means rebuilding the paged source with the current filters,
        /// without changing tabs.
        /// </summary>
        private void fillProdutos()
        {
            this.callProsseguir();
        }

        #endregion

        #region Toolbar

        #region New

        /// <summary>
        /// Resets every filter, the supplier, the operation, the description, the item lists and
        /// the movement list, redisplays each one and unlocks the header fields.
        /// </summary>
        private void clearForm()
        {
            selClasse = new Classe();
            fillClasse();

            selSubclasse = new Subclasse();
            fillSubclasse();

            selGrupo = new Grupo();
            fillGrupo();

            selFamilia = new Familia();
            fillFamilia();

            selMarca = new Marca();
            fillMarca();

            selFornecedor = new Cli_For();
            fillFornecedor();

            selFornecedorProduto = new Cli_For();
            fillFornecedorProduto();

            selOperacao = new Operacao();
            fillOperacao();

            txtDescricao.EditValue = string.Empty;
            listItems = new List<MovimentoPedidoWrapper>();
            items = new ObservableCollection<MovimentoPedidoWrapper>();
            // Runs before listMovPedidos is replaced below, so the parameter built by this reload
            // still holds the previous movement list object.
            fillProdutos();

            selMovimento = new Movimento();
            listMovPedidos = new List<Movimento>();
            fillListMovimentos();

            // true re-enables the type, supplier and operation boxes that quantity entry locked.
            this.unlockForm(true);
        }

        private void biNovo_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.clearForm();
        }

        #endregion

        #region Produto

        private void biProduto_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.callProdutoWindow();
        }

        /// <summary>
        /// Needs a selected product row, loads the full product with its prices marked as not
        /// changed and opens it in a non-modal ProdutoUI.
        /// </summary>
        private void callProdutoWindow()
        {
            try
            {
                gcProduto.validRegistroSelecionado();
                App.setSplashScreen("Carregando dados do produto...");
                MovimentoPedidoWrapper obj = (MovimentoPedidoWrapper)gcProduto.SelectedItem;
                Entity.Produto ProdutoSelecionado = ProdutoBLL.getFullProdutoAndMarcarPrecosComoNaoAlterados(obj.Produto.Ide);
                ProdutoUI produtoUI = new ProdutoUI(ProdutoSelecionado);
                produtoUI.Show();
            }
            catch (ExceptionFP ex)
            {
                // The splash is hidden on each path; the finally also covers the success case.
                App.hideSplashScreen();
                bStatus.Content = ex.Message;
            }
            catch (Exception ex)
            {
                App.hideSplashScreen();
                MessageBox.Show(ex.Message);
            }
            finally
            {
                App.hideSplashScreen();
            }
        }

        #endregion

        #region Conifugração

        private void biConfigurar_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.callOpenConfiguracao();
        }

        #endregion

        #region Fechar

        private void biFechar_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Close();
        }

        #endregion

        #region Relatorio - Pedido

        private void biRelatorioPedido_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.callVisualizaReport(false);
        }

        /// <summary>
        /// Same report as the order report, with distribution grouping; its own catches cancel any
        /// pending product row edit.
        /// </summary>
        private void biRelatorioDistribuicao_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                this.callVisualizaReport(true);
            }
            catch (ExceptionFP ex)
            {
                tableViewProdutos.CancelRowEdit();
                bStatus.Content = ex.Message;
            }
            catch (Exception ex)
            {
                tableViewProdutos.CancelRowEdit();
                MessageBox.Show(ex.Message);
            }
        }

        #endregion

        #endregion

        #region Edit Forms

        #region Configuração

        /// <summary>
        /// Opens the column configuration modally, owned by this window. configTela and the columns
        /// are built only in initializeWindow, and nothing here rebuilds them after the dialog
        /// closes.
        /// </summary>
        private void callOpenConfiguracao()
        {
            try
            {
                PedidoUI_Config PedidoUi_Cfg = new PedidoUI_Config();
                PedidoUi_Cfg.Owner = this;
                PedidoUi_Cfg.ShowDialog();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.Message;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #endregion

        #region Classe

        /// <summary>
        /// Takes selectedObject whatever ShowDialog returned, so what a cancel leaves in selClasse
        /// depends on the search window; fillClasse then redisplays it.
        /// </summary>
        private void callSearchClasse(string start_filtro)
        {
            using (ClasseSearchUI searchUI = new ClasseSearchUI(start_filtro))
            {
                bool? result = searchUI.ShowDialog();
                selClasse = searchUI.selectedObject;
                this.fillClasse();
            }
        }

        /// <summary>
        /// Down arrow opens the search, seeded with the typed text.
        /// </summary>
        private void txtClasse_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                this.callSearchClasse(txtClasse.Text);
        }

        /// <summary>
        /// Numeric text is looked up by code and anything else, including empty text or "abc",
        /// clears the selection. The box is then rewritten from the entity, so typing 007 is looked
        /// up as 7.
        /// </summary>
        private void txtClasse_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtClasse.Text) && int.TryParse(txtClasse.Text, out int result))
                selClasse = ClasseBLL.get(int.Parse(txtClasse.Text));
            else
                selClasse = new Classe();

            this.fillClasse();
        }

        /// <summary>
        /// Classe, Marca and Fornecedor search buttons pass the typed text; the Subclasse, Grupo
        /// and Familia buttons open with an empty filter.
        /// </summary>
        private void searchClasse_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchClasse(txtClasse.Text);
        }

        /// <summary>
        /// Codigo zero shows an empty box; the label shows the entity's name.
        /// </summary>
        private void fillClasse()
        {
            this.txtClasse.Text = selClasse.Codigo == 0 ? string.Empty : selClasse.Codigo.ToString();
            lblClasse__Nome.Label = selClasse.Nome;
        }

        #endregion

        #region SubClasse
        
        private void callSearchSubclasse(string start_filtro)
        {
            using (SubclasseSearchUI searchUI = new SubclasseSearchUI(start_filtro))
            {
                bool? result = searchUI.ShowDialog();
                selSubclasse = searchUI.selectedObject;
                this.fillSubclasse();
            }
        }

        private void txtSubclasse_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                this.callSearchSubclasse(txtSubclasse.Text);
        }

        private void searchSubClasse_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchSubclasse(string.Empty);
        }

        /// <summary>
        /// Same lookup rule as Classe: numeric text is looked up, anything else clears the
        /// selection.
        /// </summary>
        private void txtSubclasse_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtSubclasse.Text) && int.TryParse(txtSubclasse.Text, out int result))
                selSubclasse = SubclasseBLL.get(int.Parse(txtSubclasse.Text));
            else
                selSubclasse = new Subclasse();

            this.fillSubclasse();
        }

        private void fillSubclasse()
        {
            this.txtSubclasse.Text = selSubclasse.Codigo == 0 ? string.Empty : selSubclasse.Codigo.ToString();
            lblSubclasse__Nome.Label = selSubclasse.Nome;
        }

        #endregion

        #region Grupo

        private void callSearchGrupo(string start_filtro)
        {
            using (GrupoSearchUI searchUI = new GrupoSearchUI(start_filtro))
            {
                bool? result = searchUI.ShowDialog();
                selGrupo = searchUI.selectedObject;
                this.fillGrupo();
            }
        }

        private void txtGrupo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                this.callSearchGrupo(txtGrupo.Text);
        }

        private void searchGrupo_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchGrupo(string.Empty);
        }

        /// <summary>
        /// Same lookup rule as Classe: numeric text is looked up, anything else clears the
        /// selection.
        /// </summary>
        private void txtGrupo_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtGrupo.Text) && int.TryParse(txtGrupo.Text, out int result))
                selGrupo = GrupoBLL.get(int.Parse(txtGrupo.Text));
            else
                selGrupo = new Grupo();

            this.fillGrupo();
        }

        private void fillGrupo()
        {
            this.txtGrupo.Text = selGrupo.Codigo == 0 ? string.Empty : selGrupo.Codigo.ToString();
            lblGrupo__Nome.Label = selGrupo.Nome;
        }

        #endregion

        #region Familia

        /// <summary>
        /// Same lookup rule as Classe, for the family filter.
        /// </summary>
        private void txtFamilia_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtFamilia.Text) && int.TryParse(txtFamilia.Text, out int result))
                selFamilia = FamiliaBLL.get(int.Parse(txtFamilia.Text));
            else
                selFamilia = new Familia();

            this.fillFamilia();
        }

        private void fillFamilia()
        {
            this.txtFamilia.Text = selFamilia.Codigo == 0 ? string.Empty : selFamilia.Codigo.ToString();
            lblFamilia__Nome.Label = selFamilia.Nome;
        }

        private void callSearchFamilia(string start_filtro)
        {
            using (MibeVio.Estoque.FamiliaUIs.FamiliaSearchUI searchUI = new MibeVio.Estoque.FamiliaUIs.FamiliaSearchUI(start_filtro))
            {
                bool? result = searchUI.ShowDialog();
                selFamilia = searchUI.selectedObject;
                this.fillFamilia();
            }
        }

        private void txtFamilia_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                this.callSearchFamilia(txtFamilia.Text);
        }

        private void searchFamilia_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchFamilia(string.Empty);
        }

        #endregion

        #region Marca

        private void callSearchMarca(string start_filtro)
        {
            using (MarcaUISearch searchUI = new MarcaUISearch(start_filtro))
            {
                bool? result = searchUI.ShowDialog();
                // The brand search exposes its choice as marcaSelected rather than selectedObject.
                selMarca = searchUI.marcaSelected;
                this.fillMarca();
            }
        }

        private void txtMarca_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                this.callSearchMarca(txtMarca.Text);
        }

        private void txtMarca_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtMarca.Text) && int.TryParse(txtMarca.Text, out int result))
                selMarca = MarcaBLL.get(int.Parse(txtMarca.Text));
            else
                selMarca = new Marca();

            this.fillMarca();
        }

        private void fillMarca()
        {
            this.txtMarca.Text = selMarca.Codigo == 0 ? string.Empty : selMarca.Codigo.ToString();
            lblMarca__Nome.Label = selMarca.Nome;
        }

        private void searchMarca_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchMarca(txtMarca.Text);
        }

        #endregion

        #region Fornecedor
        
        private void fillFornecedor(bool search = false)
        {
            this.txtFornecedor.Text = selFornecedor.Codigo == 0 ? string.Empty : selFornecedor.Codigo.ToString();
            lblFornecedor__Nome.Label = selFornecedor.Nome;
        }

        /// <summary>
        /// The search lists only Cli_For records of type FORNECEDOR.
        /// </summary>
        private void callSearchFornecedor(string start_filtro)
        {
            using (Cliente_SearchUI searchUI = new Cliente_SearchUI(start_filtro, Cli_For.TIPO.FORNECEDOR))
            {
                bool? result = searchUI.ShowDialog();
                selFornecedor = searchUI.selectedObject; 

                this.fillFornecedor(true);
            }
        }

        /// <summary>
        /// Opens the client form modally with true and takes the object it exposes as the order's
        /// supplier.
        /// </summary>
        private void newFornecedor_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (ClienteUI cliUI = new ClienteUI(true))
                {
                    bool? result = cliUI.ShowDialog();
                    selFornecedor = cliUI.selectedObject;
                    this.fillFornecedor();
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.Message;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void searchFornecedor_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchFornecedor(txtFornecedor.Text);
        }

        private void txtFornecedor_LostFocus(object sender, RoutedEventArgs e)
        {
            // Supplier codes are parsed as long, unlike the int codes of the classification boxes.
            if (!string.IsNullOrEmpty(txtFornecedor.Text) && long.TryParse(txtFornecedor.Text, out long result))
                selFornecedor = Cli_ForBLL.get(txtFornecedor.getLongValue());
            else
                selFornecedor = new Cli_For();

            this.fillFornecedor();
        }

        private void txtFornecedor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                this.callSearchFornecedor(txtFornecedor.Text);
        }

        #endregion

        #region FornecedorProduto
        
        private void fillFornecedorProduto(bool search = false)
        {
            this.txtFornecedorProduto.Text = selFornecedorProduto.Codigo.emptyIfZero();
            lblFornecedorProduto__Nome.Label = selFornecedorProduto.Nome;
        }

        private void callSearchFornecedorProduto(string start_filtro)
        {
            using (Cliente_SearchUI searchUI = new Cliente_SearchUI(start_filtro, Cli_For.TIPO.FORNECEDOR))
            {
                bool? result = searchUI.ShowDialog();
                selFornecedorProduto = searchUI.selectedObject; 
                this.fillFornecedorProduto(true);
            }
        }

        private void searchFornecedorProduto_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchFornecedorProduto(this.txtFornecedorProduto.getStringValue());
        }

        /// <summary>
        /// Unlike the other boxes, no TryParse guard: whatever getLongValue yields for empty or
        /// non-numeric text is passed straight to Cli_ForBLL.get.
        /// </summary>
        private void txtFornecedorProduto_LostFocus(object sender, RoutedEventArgs e)
        {
            selFornecedorProduto = Cli_ForBLL.get(this.txtFornecedorProduto.getLongValue());
            this.fillFornecedorProduto();
        }

        private void txtFornecedorProduto_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchFornecedorProduto(this.txtFornecedorProduto.getStringValue());
        }

        #endregion

        #region Operacao

        private void fillOperacao()
        {
            this.txtOperacao.Text = selOperacao.Codigo == 0 ? string.Empty : selOperacao.Codigo.ToString();
            lblOperacao__Nome.Label = selOperacao.Nome;
        }

        /// <summary>
        /// The search opens with the typed text and the filter string "E"; any error goes to the
        /// status bar.
        /// </summary>
        private void callSearchOperacao(string start_filtro)
        {
            try
            {
                using (OperacaoSearchUI searchUI = new OperacaoSearchUI(start_filtro, 'E'.ToString()))
                {
                    bool? result = searchUI.ShowDialog();
                    selOperacao = searchUI.selectedObject;
                    this.fillOperacao();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void searchOperacao_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchOperacao(txtOperacao.Text);
        }

        private void txtOperacao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                this.callSearchOperacao(txtOperacao.Text);
            }
        }

        /// <summary>
        /// Numeric text is looked up only among ENTRADA operations; anything else clears the
        /// operation.
        /// </summary>
        private void txtOperacao_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtOperacao.Text) && int.TryParse(txtOperacao.Text, out int result))
                    selOperacao = OperacaoBLL.get(int.Parse(txtOperacao.Text), Operacao.ENTRADA_SAIDA.ENTRADA);
                else
                    selOperacao = new Operacao();

                this.fillOperacao();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #endregion

        #endregion

        #region Grid

        #region Events

        /// <summary>
        /// Formats cells by the column Tag prefix. Price columns show the product's active price
        /// for the table key after the dot, or the Preco of a blank ProdutoPreco when none matches.
        /// Stock, purchase and sale columns read the branch code after the dot. Rows that are not
        /// MovimentoPedidoWrapper keep their default text.
        /// </summary>
        private void gcProduto_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            try
            {
                // Checked without the dot, so any Tag starting with "Precos" lands in this branch.
                if (((string)e.Column.Tag).StartsWith("Precos"))
                {
                    if (!(e.Row is MovimentoPedidoWrapper row))
                        return;

                    string ide = ((string)e.Column.Tag).Substring(((string)e.Column.Tag).IndexOf('.') + 1);
                    e.DisplayText = (row.Produto.PrecosOnlyAtivo.FirstOrDefault(i => i.TabelaPreco__Ide.Equals(ide.toGuid())) ?? new ProdutoPreco()).Preco.ToString(row.Produto.getMaskValor);
                }
                else if (((string)e.Column.Tag).StartsWith("Estoque."))
                {
                    if (!(e.Row is MovimentoPedidoWrapper row))
                        return;

                    string filial = ((string)e.Column.Tag).Substring(((string)e.Column.Tag).IndexOf('.') + 1);
                    // "Estoque.3" gives branch 3; a branch with no stock row falls back to a blank
                    // wrapper's Qtde.
                    e.DisplayText = (row.Estoques.FirstOrDefault(i => i.Filial__Codigo.Equals(int.Parse(filial))) ?? new MovimentoPedidoEstoqueAtualWrapper()).Qtde.ToString(row.Produto.getMaskQtde);
                }
                else if (((string)e.Column.Tag).StartsWith("Pedido.") ||
                         ((string)e.Column.Tag).Equals("Estoque_Total") ||
                         ((string)e.Column.Tag).Equals("Pedido_Total") ||
                         ((string)e.Column.Tag).Equals("Compra_Total") ||
                         ((string)e.Column.Tag).Equals("Venda_Total") ||
                         ((string)e.Column.Tag).Equals("Media_Mensal") ||
                         ((string)e.Column.Tag).Equals("Demanda_Mensal") ||
                         ((string)e.Column.Tag).Equals("Sugestao_Compra"))
                {
                    if (!(e.Row is MovimentoPedidoWrapper row))
                        return;

                    // The cell value is reparsed from its text and formatted with the product's
                    // quantity mask; a null value throws on ToString and reaches the generic
                    // message box.
                    e.DisplayText = decimal.Parse(e.Value.ToString()).ToString(row.Produto.getMaskQtde);
                }
                else if (((string)e.Column.Tag).StartsWith("Compra."))
                {
                    if (!(e.Row is MovimentoPedidoWrapper row))
                        return;

                    string filial = ((string)e.Column.Tag).Substring(((string)e.Column.Tag).IndexOf('.') + 1);
                    // Sums quantities of purchase movements in that branch; for example 3 and 4.5
                    // show 7.5. With no match the nullable Sum gives 0.
                    e.DisplayText = row.Movimentos_Compra.Where(i => i.Filial__Codigo.Equals(int.Parse(filial))).Sum(i => (decimal?)i.Qtde).GetValueOrDefault().ToString(row.Produto.getMaskQtde);
                }
                else if (((string)e.Column.Tag).StartsWith("Venda."))
                {
                    if (!(e.Row is MovimentoPedidoWrapper row))
                        return;

                    string filial = ((string)e.Column.Tag).Substring(((string)e.Column.Tag).IndexOf('.') + 1);
                    e.DisplayText = row.Movimentos_Venda.Where(i => i.Filial__Codigo.Equals(int.Parse(filial))).Sum(i => (decimal?)i.Qtde).GetValueOrDefault().ToString(row.Produto.getMaskQtde);
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.Message;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #endregion Events

        #region Ticket
        /// <summary>
        /// Only picks a movement and writes its sequence into the box; Enter or OK then loads it
        /// through callEditarPedido.
        /// </summary>
        private void searchSequencia_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;
                EntradaUI_Search entradaSearch = new EntradaUI_Search();
                bool? result = entradaSearch.ShowDialog();
                selMovimento = entradaSearch.selObj;
                txtSequencia.EditValue = selMovimento.Sequencia;

            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Adds an entry movement, found by sequence, to the current order: it is appended to
        /// listMovPedidos and its rows are merged into items, then the grids refresh and the header
        /// fields lock.
        /// </summary>
        private void callAddSequencia()
        {
            try
            {
                DXSplashScreen.Show<SplashScreen_View>();
                DXSplashScreen.SetState("Carregando dados do movimento...");
                bStatus.Content = string.Empty;
                selMovimento = MovimentoBLL.getEntrada(Login.get.Filial.Codigo, this.txtSequencia.getIntValue());

                DXSplashScreen.SetState("Adicionando movimento no pedido...");
                MovimentoPedidoWrapperBLL.addMovimento_Pedido(listMovPedidos,
                                                              selMovimento,
                                                              cbTipo.getIntValue(),
                                                              selOperacao,
                                                              selFornecedor);
                DXSplashScreen.SetState("Populando dados do movimento no pedido...");
                MovimentoPedidoWrapperBLL.fillPedidoInformado(items,
                                                              selMovimento,
                                                              listItems,
                                                              configTela);

                gcProduto.RefreshData();
                this.fillListMovimentos();
                this.unlockForm(false);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
            }
        }

        /// <summary>
        /// The description, forecast date and date label come from the first order movement. A
        /// default forecast date shows as an empty editor through DBNull, and the sequence box is
        /// cleared for the next entry.
        /// </summary>
        private void fillListMovimentos()
        {
            if (listMovPedidos.Any())
            {
                txtDescricao.Text = listMovPedidos.First().Observacao;

                if (listMovPedidos.First().Pedido_Previsao.isDefaultDate())
                    txtPrevisao.EditValue = DBNull.Value;
                else
                    txtPrevisao.EditValue = listMovPedidos.First().Pedido_Previsao;

                lblData.Label = listMovPedidos.First().Data.ToShortDateString();

                txtSequencia.EditValue = null;
            }

            // The same List is reassigned and refreshed on each call, because adds made in place
            // to a List raise no change notice.
            this.gcMovimentos.ItemsSource = listMovPedidos;
            this.gcMovimentos.RefreshData();
        }

        /// <summary>
        /// false locks the type, supplier and operation once the order has movements, and clearForm
        /// passes true to unlock them.
        /// </summary>
        private void unlockForm(bool lockform)
        {
            cbTipo.IsEnabled = lockform;
            txtFornecedor.IsEnabled = lockform;
            txtOperacao.IsEnabled = lockform;
        }

        private void biTicket_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.callPrint();
        }

        /// <summary>
        /// Prints a ticket for the one movement selected in the Movimentos tab. Grouped printing
        /// follows the DISTR type, and the printer and ticket layout are asked for only when the
        /// operation requests them. Cancelling either prompt throws ExceptionFP, shown in the
        /// status bar, and no ticket is printed.
        /// </summary>
        private void callPrint()
        {
            try
            {
                if (tableViewMovimentos.Grid.GetSelectedRowHandles().Length == 1)
                {
                    string ide_mov = Extensions.getStringValueFromSelectedItem(this.gcMovimentos, "Ide");
                    DXSplashScreen.Show<SplashScreen_View>();
                    DXSplashScreen.SetState("Carregando dados do movimento...");
                    Movimento obj = MovimentoBLL.get(Guid.Parse(ide_mov));
                    // The flag is set only on this loaded copy, just before printing.
                    obj.Operacao.Imprime_Agrupado = cbTipo.getIntValue().Equals(Movimento.TIPO_PEDIDO.DISTR.toInt());

                    //é necessário fechar o splashscreen antes de abrir o printwindow, para que este não bugue ao exibir o mesmo. 
                    if (DXSplashScreen.IsActive)
                        DXSplashScreen.Close();

                    // Stays empty when the operation does not ask for a printer.
                    string printerName = string.Empty;
                    if (obj.Operacao.Solicitar_Impressora)
                    {
                        using (ImpressoraUI_Search uiLaudoPrinter = new ImpressoraUI_Search())
                        {
                            uiLaudoPrinter.Owner = this;
                            if (uiLaudoPrinter.ShowDialog().Value)
                                printerName = uiLaudoPrinter.selObj;
                            else
                                throw new ExceptionFP("Selecione uma impressora!");
                        }
                    }

                    if (obj.Operacao.Solicitar_Ticket)
                    {
                        using (LayoutImpressaoUISearch search = new LayoutImpressaoUISearch(LayoutImpressao.TIPO_IMPRESSAO_TICKET.EXIBIR_DADOS_GERAIS))
                        {
                            search.Owner = this;
                            if (search.ShowDialog().Value)
                                obj.Operacao.Layout_Ticket = search.selObj;
                            else
                                throw new ExceptionFP("Selecione uma impressora!");
                        }
                    }

                    TicketBLL.printTermica_Ticket(obj, printerName, LayoutImpressao.TIPO_IMPRESSAO_TICKET.EXIBIR_DADOS_GERAIS, false, false, false);
                }
                else
                {
                    throw new ExceptionFP("Selecione um movimento na aba de Movimentos");
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.Message;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
            }
        }

        #endregion

        #region Editors

        /// <summary>
        /// Validates and commits an edited cell. Price columns save the new price through
        /// ProdutoPrecoBLL. Quantity columns add an order line for the branch in the Tag, after
        /// checking the value, the cost cap, the operation and the supplier. Any exception cancels
        /// the row edit and shows its message in the status bar.
        /// </summary>
        private async void tableViewProdutos_ValidateCell(object sender, GridCellValidationEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;
                // Computed for every column; for quantity columns it is the branch code that
                // int.Parse reads further down.
                string filial = ((string)e.Column.Tag).Substring(((string)e.Column.Tag).IndexOf('.') + 1);

                if (((string)e.Column.Tag).StartsWith("Precos."))
                {
                    TextEdit editor = (sender as TableView).ActiveEditor as TextEdit;
                    decimal novoPreco = editor.getDecimalValueEditValue();
                    // A zero or negative price returns quietly, leaving the stored price
                    // unchanged.
                    if (novoPreco <= 0)
                        return;

                    object row = e.Row;
                    Guid ide = Guid.Parse(((string)e.Column.Tag).Substring(((string)e.Column.Tag).IndexOf('.') + 1));
                    MovimentoPedidoWrapper item = row as MovimentoPedidoWrapper;

                    ProdutoPrecoBLL.atualizaPreco(ide, item.Produto, novoPreco);

                    //Atualiza valor do Editor
                    if (editor.EditValue != null)
                        editor.EditValue = novoPreco;

                    // Besides the price table, Preco_1 on the row takes the new value whatever
                    // table was edited.
                    item.Preco_1 = novoPreco;

                    tableViewProdutos.CloseEditor();
                    tableViewProdutos.UpdateRow();
                }
                else
                {
                    // The value must parse as a decimal and be zero or more; for example "-1" or
                    // "abc" is rejected as an invalid quantity.
                    if (e.Value == null || !decimal.TryParse(e.Value.ToString(), out decimal result)
                                        || decimal.Parse(e.Value.ToString()) < 0)
                        throw new ExceptionFP("Qtde inválido");

                    object row = e.Row;
                    if (!(row is MovimentoPedidoWrapper item))
                        return;

                    TextEdit editor = (sender as TableView).ActiveEditor as TextEdit;
                    decimal qtde = editor.getDecimalValueEditValue();
                    string total = (item.Produto.Custo1 * qtde).ToString();
                    // Rejects quantities whose cost total exceeds 99,999,999: Custo1 1,000 with
                    // quantity 100,000 gives 100,000,000 and fails.
                    if (decimal.TryParse(total, out decimal resul) && decimal.Parse(total) > new decimal(99999999))
                        throw new ExceptionFP("Qtde inválido");

                    if (selOperacao.Codigo.Equals(0))
                        throw new ExceptionFP("Operação é obrigatório");

                    if (selFornecedor.Codigo == 0)
                        throw new ExceptionFP("Fornecedor para o pedido é obrigatório");

                    // Creates or updates the order line for this product and branch, using the
                    // header fields typed so far, and appends to listMovPedidos as needed.
                    MovimentoPedidoWrapperBLL.addItemPedido(listMovPedidos, item,
                                                                int.Parse(filial),
                                                                qtde,
                                                                selOperacao,
                                                                selFornecedor,
                                                                txtDescricao.DisplayText,
                                                                txtPrevisao.getDateTimeValue(),
                                                                cbTipo.getIntValue());
                    this.fillListMovimentos();
                    // Once a line exists, the type, supplier and operation boxes are locked.
                    this.unlockForm(false);

                    //Atualiza valor do Editor
                    if (editor.EditValue != null)
                        editor.EditValue = qtde;

                    tableViewProdutos.CloseEditor();
                    tableViewProdutos.UpdateRow();
                }


            }
            catch (Exception ex)
            {
                tableViewProdutos.CancelRowEdit();
                bStatus.Content = ex.Message;
            }
        }
        /// <summary>
        /// Enter loads the order typed in the box, the same as the OK button.
        /// </summary>
        private void txtSequencia_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                try
                {
                    this.callEditarPedido();
                }
                catch (ExceptionFP ex)
                {
                    tableViewProdutos.CancelRowEdit();
                    bStatus.Content = ex.Message;
                }
                catch (Exception ex)
                {
                    tableViewProdutos.CancelRowEdit();
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// When an editor opens, reformats its text with the product's mask: quantity columns
        /// reparse the cell value, and price columns look the price up in all of the product's
        /// prices, not only the active ones used for display.
        /// </summary>
        private void tableViewProdutos_ShownEditor(object sender, EditorEventArgs e)
        {
            if (!(e.Row is MovimentoPedidoWrapper row))
                return;

            TextEdit editor = (sender as TableView).ActiveEditor as TextEdit;
            if (editor.EditValue != null)
            {
                if (!((string)e.Column.Tag).StartsWith("Precos."))
                {
                    editor.Text = decimal.Parse(e.Value.ToString()).ToString(row.Produto.getMaskQtde);
                    editor.Mask = row.Produto.getMaskQtde;
                    editor.MaskType = MaskType.Numeric;
                }
                else
                {
                    string ide = ((string)e.Column.Tag).Substring(((string)e.Column.Tag).IndexOf('.') + 1);
                    editor.Text = (row.Produto.Precos.FirstOrDefault(i => i.TabelaPreco__Ide.Equals(Guid.Parse(ide))) ?? new ProdutoPreco()).Preco.ToString(row.Produto.getMaskValor);
                    editor.Mask = row.Produto.getMaskValor;
                    editor.MaskType = MaskType.Numeric;
                }
            }
        }

        #endregion

        #region Filtros

        /// <summary>
        /// When an order is loaded, rebuilds items from all its rows and reloads the grid; with no
        /// rows it does nothing.
        /// </summary>
        private void biExibirTodos_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                if (listItems.Count > 0)
                {
                    items = new ObservableCollection<MovimentoPedidoWrapper>(listItems);
                    this.fillProdutos();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void biExibirPreenchidos_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                if (listItems.Count > 0)
                {
                    // Keeps only rows with an order total above zero; for example rows with totals
                    // 0 and 3 leave only the second.
                    items = new ObservableCollection<MovimentoPedidoWrapper>(listItems.Where(i => i.Pedido_Total > 0));
                    this.fillProdutos();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        #endregion

        #region Histórico

        /// <summary>
        /// Opens the selected product's history for the current date range in a non-modal
        /// ProdutoUI; with no row selected nothing opens.
        /// </summary>
        private void biExibirHistorico_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;
                MovimentoPedidoWrapper MovimentoPedidoWrapper_Selecionado = (MovimentoPedidoWrapper)gcProduto.SelectedItem;
                if (MovimentoPedidoWrapper_Selecionado != null)
                {
                    Entity.Produto ProdutoSelecionado = ProdutoBLL.get(MovimentoPedidoWrapper_Selecionado.Produto.Ide);
                    ProdutoUI produtoUI = new ProdutoUI(ProdutoSelecionado, new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()));
                    produtoUI.Show();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        #endregion

        #region Relatório

        /// <summary>
        /// Opens the order report for the one selected movement. The Ide is read from the display
        /// text of its Ide column; text that is not a Guid throws and reaches the message box. An
        /// empty Ide, or an operation whose type is not PEDIDO, stops with a status message.
        /// </summary>
        private void callVisualizaReport(bool distribuicao)
        {
            try
            {
                if (tableViewMovimentos.Grid.GetSelectedRowHandles().Length == 1)
                {
                    String ide = gcMovimentos.GetCellDisplayText(Int32.Parse(tableViewMovimentos.Grid.GetSelectedRowHandles().GetValue(0).ToString()),
                                                                               tableViewMovimentos.Grid.Columns["Ide"]).ToString();
                    DXSplashScreen.Show<SplashScreen_View>();
                    DXSplashScreen.SetState("Carregando dados do movimento...");
                    Movimento mov = MovimentoBLL.get(new Guid(ide));
                    // Closed here so that the report window or an error is not hidden behind the
                    // splash.
                    if (DXSplashScreen.IsActive)
                        DXSplashScreen.Close();

                    if (mov.Ide.Equals(Guid.Empty))
                        throw new ExceptionFP("Não há pedido selecionado");
                    if (!mov.Operacao.Tipo.Equals(Operacao.TIPO.PEDIDO.toStringDescription()))
                        throw new ExceptionFP("O movimento selecionado não é um pedido de compra");

                    EstoqueRelUIResult estoqueRelUIResult = new EstoqueRelUIResult(mov, distribuicao);
                    estoqueRelUIResult.Show();
                }
                else
                {
                    throw new ExceptionFP("Selecione um movimento na aba de Movimentos");
                }
            }
            catch (ExceptionFP ex)
            {
                tableViewProdutos.CancelRowEdit();
                bStatus.Content = ex.Message;
            }
            catch (Exception ex)
            {
                tableViewProdutos.CancelRowEdit();
                MessageBox.Show(ex.Message);
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Loads the order typed in the sequence box; ExceptionFP messages go to the status bar.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.callEditarPedido();
            }
            catch (ExceptionFP ex)
            {
                tableViewProdutos.CancelRowEdit();
                bStatus.Content = ex.Message;
            }
            catch (Exception ex)
            {
                tableViewProdutos.CancelRowEdit();
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Narrows items by code or name within listItems, then reloads the paged grid, whose
        /// parameter also carries the same text as FiltroNome.
        /// </summary>
        private void searchGridProduto()
        {
            try
            {
                bStatus.Content = string.Empty;
                items = new ObservableCollection<MovimentoPedidoWrapper>(MovimentoPedidoWrapperBLL.searchByCodigoNome(listItems, this.txtSearchNome.DisplayText));
                this.fillProdutos();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }
        
        private void BtnBuscar_Click(object sender, RoutedEventArgs e)
        {
            this.searchGridProduto();
        }

        /// <summary>
        /// Runs on every key release, so each keystroke rebuilds the source and fetches again.
        /// </summary>
        private void TxtSearchNome_KeyUp(object sender, KeyEventArgs e)
        {
            this.searchGridProduto();
        }

        #region Key Press

        /// <summary>
        /// Window shortcuts: F3 calls callProsseguir directly and skips the isValidProsseguir check
        /// that the Prosseguir button runs; F5 clears the form and F12 closes the window.
        /// </summary>
        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.G && Keyboard.Modifiers == ModifierKeys.Control)
                this.callOpenConfiguracao();            
            else if (e.Key == Key.F3)
                this.callProsseguir(setTabDefault: true);
            else if (e.Key == Key.F4)
                this.callPrint();
            else if (e.Key == Key.F5)
                this.clearForm();
            else if (e.Key == Key.F9)
                this.callProdutoWindow();
            else if (e.Key == Key.F12)
                this.Close();
        }

        #endregion Key Press
    }
}
