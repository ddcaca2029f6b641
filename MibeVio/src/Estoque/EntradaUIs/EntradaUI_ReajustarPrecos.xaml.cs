/*
 * Lets the user review and apply price readjustments for the products of a stock-entry movement,
 * working on a clone of the movement passed to the constructor. The constructor picks one of two
 * grid layouts depending on whether only one sales price table exists, then fills cost data
 * through Produto_RemarcaPrecoBLL. Toolbar handlers run on that working copy: apply or schedule
 * the readjustment, switch cost mode, filter, edit a price composition, load compositions, update
 * costs or schedule labels. Most of them then rebind the active grid to
 * obj.ProdutosOnlyEntradaSaida. The cost mode in tipoCusto is shared by the filters, the
 * composition actions and cost updates. Master-row expansion state is tracked only for the
 * multi-table layout.
 */
using BLL;
using BLL.Configs;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Ribbon;
using DevExpress.XtraReports.UI;
using Entity;
using Entity.Configs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Util;
using Util.Exceptions;
using Util.Extensions;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Core;

namespace MibeVio.Estoque.EntradaUIs
{
    public partial class EntradaUI_ReajustarPrecos : ThemedWindow
    {
        /// <summary>
        /// Active grid and view used by every handler. The constructor replaces these initial
        /// instances with either the column grid or the master-detail grid from the XAML, so
        /// handlers do not need to know which layout is shown.
        /// </summary>
        GridControl gridProdutos = new GridControl();
        TableView tableViewProdutos = new TableView();
        /// <summary>
        /// Working copy created with Clone in the constructor; biAtualizarCustos replaces it with
        /// the movement returned by ProdutoComposicaoBLL.ajustaPrecoCustoByComposicoes.
        /// </summary>
        private Movimento obj;
        private Entrada_Config configEntrada;
        /// <summary>
        /// Rows selected the last time labels were scheduled; overwritten on each call to
        /// callAgendarEtiquetaSelecionado.
        /// </summary>
        private List<Movimento_Produto> filtroMovProdutos = new List<Movimento_Produto>();
        /// <summary>
        /// Result of TabelaPrecoBLL.valTabelaPrecoVendaUnico. It chooses the grid layout, the
        /// column headers set in callChangeModoCusto and where biComposicaoPreco reads the selected
        /// price from.
        /// </summary>
        private bool tabelaUnica;
        /// <summary>
        /// Expansion flag and last applied filter, both read and written only by callExpandirTodos
        /// when tabelaUnica is false.
        /// </summary>
        private bool itensExpandidos;
        private FILTRO tipoFiltro;
        /// <summary>
        /// Cost mode used for filling costs, filtering by difference, loading compositions and
        /// updating costs; starts as PADRAO.
        /// </summary>
        private Entity.ProdutoPreco.TIPO_CUSTO tipoCusto = Entity.ProdutoPreco.TIPO_CUSTO.PADRAO;

        public EntradaUI_ReajustarPrecos(Movimento selObj, Entrada_Config configTelaEntrada)
        {
            // The user check runs before the window is built, and the permission check runs after
            // InitializeComponent and before the access log is written.
            App.valCurrentUserActive();
            InitializeComponent();
            CommonBLL.valPermissao(Tela.Reajustar_Preco_Entrada, Tipo.SELECIONAR);
            LogBLL.save(Tipo.INFO, Tela.Reajustar_Preco_Entrada.logAcessou(), Tela.Reajustar_Preco_Entrada);
            obj = (Movimento)selObj.Clone();
            configEntrada = configTelaEntrada;

            // Must be known before callChangeModoCusto runs, because that method sets headers and
            // difference columns per layout.
            tabelaUnica = TabelaPrecoBLL.valTabelaPrecoVendaUnico();
            // Sets tipoCusto, fills the movement's cost data and configures the mode buttons and
            // column headers before the grid layout below is chosen.
            callChangeModoCusto(Entity.ProdutoPreco.TIPO_CUSTO.PADRAO);

            if (tabelaUnica) {
                gridProdutos = this.gridControlColunas;
                tableViewProdutos = this.tableViewColunas;
                this.gridControl.Visibility = Visibility.Collapsed;
                this.gridControlColunas.Visibility = Visibility.Visible;
            }
            else
            {
                gridProdutos = this.gridControl;
                tableViewProdutos = this.tableView;
                this.gridControlColunas.Visibility = Visibility.Collapsed;
                this.gridControl.Visibility = Visibility.Visible;
                tipoFiltro = FILTRO.TODOS;
                this.itensExpandidos = false;
            }                
            
            // Binds the product lines of the working copy. Cost data is then filled again with the
            // current tipoCusto and the two configuration flags for discounts and DIFAL/ICMS
            // anticipation.
            gridProdutos.DataContext = obj.ProdutosOnlyEntradaSaida;
            gridProdutos.RefreshData();
            Produto_RemarcaPrecoBLL.fillMovForReajustePreco(obj, tipoCusto, configEntrada.IgnorarDescontoCusto, configEntrada.AdicionarDifalAntecipacaoIcmsCusto);

            // A class handler applies to every TextEdit, not only those in this window. On focus
            // the text is fully selected, deferred through the dispatcher so SelectAll runs after
            // the focus event has been handled.
            EventManager.RegisterClassHandler(typeof(TextEdit), GotFocusEvent, new RoutedEventHandler((s, e) =>
            {
                TextEdit txtItem = s as TextEdit;
                txtItem.Dispatcher.BeginInvoke(new SimpleDelegate(txtItem.SelectAll));
            }));
        }

        /// <summary>
        /// Applies the readjustment to the movement, passing null where the selected-rows variant
        /// passes a list of product codes. ExceptionFP messages go to the status bar, and any other
        /// exception is shown in a message box.
        /// </summary>
        private void biReajustarAgora_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                this.bStatus.Content = string.Empty;
                App.setSplashScreen("Reajustando preços...");
                Produto_RemarcaPrecoBLL.reajustarPrecosNow(obj, null);
                gridProdutos.DataContext = obj.ProdutosOnlyEntradaSaida;
                gridProdutos.RefreshData();
                this.bStatus.Content = "Preços remarcados";
            }
            catch (ExceptionFP ex)
            {
                App.hideSplashScreen();
                this.bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                App.hideSplashScreen();
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Same flow as biReajustarAgora_ItemClick, but creates a scheduled readjustment instead of
        /// applying prices now.
        /// </summary>
        private void biReajustarAgendar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                this.bStatus.Content = string.Empty;
                App.setSplashScreen("Agendando reajuste de preços...");
                Produto_RemarcaPrecoBLL.createReajustePrecosScheduleTransaction(obj, null);
                gridProdutos.DataContext = obj.ProdutosOnlyEntradaSaida;
                gridProdutos.RefreshData();
                this.bStatus.Content = "Preços agendados com sucesso";
            }
            catch (ExceptionFP ex)
            {
                App.hideSplashScreen();
                this.bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                App.hideSplashScreen();
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void BiModoCustoMedio_ItemClick(object sender, ItemClickEventArgs e) => callChangeModoCusto(Entity.ProdutoPreco.TIPO_CUSTO.MEDIO);
        private void BiModoCustoPadrao_ItemClick(object sender, ItemClickEventArgs e) => callChangeModoCusto(Entity.ProdutoPreco.TIPO_CUSTO.PADRAO);
        /// <summary>
        /// Switches the cost basis. It first hides both mode buttons and all four difference
        /// columns, then shows only the button that switches to the other mode. In the multi-table
        /// grid it also shows only the difference columns of the chosen mode. In PADRAO the headers
        /// read "Custo Atual"/"Custo novo"; in MEDIO the same two columns are relabelled "Custo
        /// novo"/"Custo médio".
        /// </summary>
        private void callChangeModoCusto(Entity.ProdutoPreco.TIPO_CUSTO tipoCusto)
        {
            try
            {
                this.tipoCusto = tipoCusto;
                // Recomputes the movement's cost data for the new mode before headers change, so
                // the rebinding at the end shows values matching the new labels.
                Produto_RemarcaPrecoBLL.fillMovForReajustePreco(obj, tipoCusto, configEntrada.IgnorarDescontoCusto, configEntrada.AdicionarDifalAntecipacaoIcmsCusto);

                this.biModoCustoPadrao.IsVisible = this.biModoCustoMedio.IsVisible = false;
                this.colDif_Perc.Visible = colDif_Valor.Visible = colDif_PercMedio.Visible = colDif_ValorMedio.Visible = false;

                if (tipoCusto.Equals(Entity.ProdutoPreco.TIPO_CUSTO.PADRAO))
                {
                    this.biModoCustoMedio.IsVisible = true;

                    if (tabelaUnica)
                    {
                        this.colUltimaCompraColunas.Header = "Custo Atual";
                        this.colPrecoUnitColunas.Header = "Custo novo";
                    }
                    else
                    {
                        this.colDif_Perc.Visible = colDif_Valor.Visible = true;
                        this.colUltima_Compra.Header = "Custo Atual";
                        this.colPreco_Unit.Header = "Custo novo";
                    }
                }
                else
                {
                    this.biModoCustoPadrao.IsVisible = true;

                    if (tabelaUnica)
                    {
                        this.colUltimaCompraColunas.Header = "Custo novo";
                        this.colPrecoUnitColunas.Header = "Custo médio";
                    }
                    else
                    {
                        this.colDif_PercMedio.Visible = colDif_ValorMedio.Visible = true;
                        this.colUltima_Compra.Header = "Custo novo";
                        this.colPreco_Unit.Header = "Custo médio";
                    }
                }

                refreshGridAfterChangeModoCusto();
            }
            catch (Exception ex)
            {
                App.hideSplashScreen();
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Rebinds the full product list so values recomputed by fillMovForReajustePreco are shown.
        /// </summary>
        private void refreshGridAfterChangeModoCusto()
        {
            gridProdutos.DataContext = obj.ProdutosOnlyEntradaSaida;
            gridProdutos.RefreshData();
        }

        /// <summary>
        /// Shows only lines whose difference went up, comparing DifValorMedio in MEDIO mode and
        /// Dif_Valor otherwise. The grid receives a LINQ query, not a list, so it is evaluated when
        /// the grid reads it.
        /// </summary>
        private void biFiltroSubiram_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                gridProdutos.DataContext = tipoCusto.Equals(Entity.ProdutoPreco.TIPO_CUSTO.MEDIO) ?
                                            this.obj.ProdutosOnlyEntradaSaida.Where(i => i.DifValorMedio.isGreaterThanZero()) :
                                            this.obj.ProdutosOnlyEntradaSaida.Where(i => i.Dif_Valor.isGreaterThanZero());

                gridProdutos.RefreshData();
                // Passes AUMENTARAM so a second click on this same filter toggles expansion of the
                // detail rows.
                callExpandirTodos(FILTRO.AUMENTARAM);
            }
            catch (ExceptionFP ex)
            {
                App.hideSplashScreen();
                this.bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                App.hideSplashScreen();
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Mirror of biFiltroSubiram_ItemClick, keeping only lines whose difference is below zero.
        /// </summary>
        private void biFiltroBaixaram_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                gridProdutos.DataContext = tipoCusto.Equals(Entity.ProdutoPreco.TIPO_CUSTO.MEDIO) ?
                                            this.obj.ProdutosOnlyEntradaSaida.Where(i => i.DifValorMedio.isLessThanZero()) :
                                            this.obj.ProdutosOnlyEntradaSaida.Where(i => i.Dif_Valor.isLessThanZero());

                gridProdutos.RefreshData();
                callExpandirTodos(FILTRO.DIMINUIRAM);
            }
            catch (ExceptionFP ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biFiltroTodos_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                gridProdutos.DataContext = this.obj.ProdutosOnlyEntradaSaida;
                gridProdutos.RefreshData();
                callExpandirTodos(FILTRO.TODOS);
            }
            catch (ExceptionFP ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biFechar_ItemClick(object sender, ItemClickEventArgs e) => this.Close();

        /// <summary>
        /// Opens the price composition dialog for exactly one selected product. With a single price
        /// table the price is the line's ProdutoPrecoUnico; otherwise it is the row selected in the
        /// detail grid gridControlPV. A missing price raises "Selecione uma tabela de preço".
        /// </summary>
        private void biComposicaoPreco_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                validSelectedRowComposicao();
                ProdutoPreco oldProduto_Preco = tabelaUnica ?
                                                 ((Movimento_Produto)gridProdutos.SelectedItem).ProdutoPrecoUnico :
                                                 (ProdutoPreco)gridControlPV.SelectedItem;
                if (oldProduto_Preco == null) throw new ExceptionFP("Selecione uma tabela de preço");

                // The dialog edits a clone, so cancelling leaves the grid's price objects
                // unchanged.
                ProdutoPreco newProduto_Preco = (ProdutoPreco)oldProduto_Preco.Clone();

                // Loads the product's stored prices and sets the entry of the default cost table
                // to the current cost. The ?? fallback assigns to a throwaway object when that
                // table is absent, so no null check is needed.
                List<ProdutoPreco> listaProdutoPrecoCore = ProdutoPrecoBLL.list(oldProduto_Preco.Produto__Codigo);
                (listaProdutoPrecoCore.Find(i => i.TabelaPreco.Ide.Equals(Tabela_Preco_ConfigBLL.get().Tabela_Padrao_Custo)) ?? new ProdutoPreco()).Preco = newProduto_Preco.PrecoCustoAtual;
                // The dialog starts from the proposed new price rather than the stored one.
                newProduto_Preco.Preco = oldProduto_Preco.PrecoNovo;

                using (MibeVio.Estoque.ProdutoUIs.ProdutosUI_ComposicaoPreco composicaoPreco = new MibeVio.Estoque.ProdutoUIs.ProdutosUI_ComposicaoPreco(newProduto_Preco, listaProdutoPrecoCore))
                    if (composicaoPreco.ShowDialog().Value)
                    {
                        // A product can appear on several lines, so margin and new price are
                        // copied into every price with the same Ide on every line with the same
                        // product code.
                        foreach (Movimento_Produto item in this.obj.ProdutosOnlyEntradaSaida.Where(i => i.Produto.Codigo.Equals(composicaoPreco.newProduto_Preco.Produto__Codigo)))
                            item.Produto__Precos.Where(i => i.Ide.Equals(composicaoPreco.newProduto_Preco.Ide)).ToList().ForEach(i =>
                            {
                                i.Margem = composicaoPreco.newProduto_Preco.Margem;
                                i.PrecoNovo = composicaoPreco.newProduto_Preco.Preco;
                            });

                        gridProdutos.DataContext = obj.ProdutosOnlyEntradaSaida;
                        gridProdutos.RefreshData();
                    }
            }
            catch (ExceptionFP ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Requires at least one selected row before a readjustment of selected products.
        /// </summary>
        private void validSelectedRowReajustar()
        {
            if (tableViewProdutos.Grid.GetSelectedRowHandles().Length.isZero()) throw new Exception("Selecione um produto");
        }

        /// <summary>
        /// Composition works on a single price, so it requires exactly one selected row.
        /// </summary>
        private void validSelectedRowComposicao()
        {
            if (tableViewProdutos.Grid.GetSelectedRowHandles().Length.isZero()) throw new Exception("Selecione um produto");
            if (tableViewProdutos.Grid.GetSelectedRowHandles().Length > 1) throw new Exception("Selecione somente um produto");
        }

        private void biReajustarSelecionadosAgora_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                this.bStatus.Content = string.Empty;
                App.setSplashScreen("Reajustando os preços selecionados");

                validSelectedRowReajustar();
                List<string> listaProdutosSelected = new List<string>();
                // Collects Produto.Codigo from each selected row handle; a product on two selected
                // lines contributes its code twice.
                foreach (int rowHandle in tableViewProdutos.Grid.GetSelectedRowHandles()) listaProdutosSelected.Add(gridProdutos.getValueFromRow<string>(tableViewProdutos, "Produto.Codigo", rowHandle));

                Produto_RemarcaPrecoBLL.reajustarPrecosNow(obj, listaProdutosSelected);
                gridProdutos.DataContext = obj.ProdutosOnlyEntradaSaida;
                gridProdutos.RefreshData();
                this.bStatus.Content = "Preços remarcados";
            }
            catch (ExceptionFP ex)
            {
                App.hideSplashScreen();
                this.bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                App.hideSplashScreen();
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Builds the same list of selected product codes as biReajustarSelecionadosAgora_ItemClick
        /// and hands it to the scheduling routine instead.
        /// </summary>
        private void biReajustarSelecionadosAgendar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                this.bStatus.Content = string.Empty;
                App.setSplashScreen("Agendando reajuste dos preços selecionados...");

                List<string> listaProdutosSelected = new List<string>();
                foreach (int rowHandle in tableViewProdutos.Grid.GetSelectedRowHandles()) listaProdutosSelected.Add(gridProdutos.getValueFromRow<string>(tableViewProdutos, "Produto.Codigo", rowHandle));

                Produto_RemarcaPrecoBLL.createReajustePrecosScheduleTransaction(obj, listaProdutosSelected);
                gridProdutos.DataContext = obj.ProdutosOnlyEntradaSaida;
                gridProdutos.RefreshData();
                this.bStatus.Content = "Preços agendados com sucesso";
            }
            catch (ExceptionFP ex)
            {
                App.hideSplashScreen();
                this.bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                App.hideSplashScreen();
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Loads composition data into the movement using the entry configuration and the current
        /// cost mode, then rebinds the grid. Unlike the readjust handlers, this one hides the
        /// splash screen on success as well.
        /// </summary>
        private void biCarregarComposicoes_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                this.bStatus.Content = string.Empty;
                App.setSplashScreen("Carregando composições...");

                ProdutoComposicaoBLL.loadComposicoesForReajuste(obj, this.configEntrada, this.tipoCusto);

                gridProdutos.DataContext = obj.ProdutosOnlyEntradaSaida;
                gridProdutos.RefreshData();

                App.hideSplashScreen();
                this.bStatus.Content = "Composições carregadas com sucesso";
            }
            catch (ExceptionFP ex)
            {
                App.hideSplashScreen();
                this.bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                App.hideSplashScreen();
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biAtualizarCustos_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                this.bStatus.Content = string.Empty;
                App.setSplashScreen("Atualizando preço das composições...");

                // The returned movement replaces the working copy, so every later action operates
                // on it.
                obj = ProdutoComposicaoBLL.ajustaPrecoCustoByComposicoes(obj, tipoCusto);

                gridProdutos.DataContext = obj.ProdutosOnlyEntradaSaida;
                gridProdutos.RefreshData();

                App.hideSplashScreen();
                this.bStatus.Content = "Preços das composições atualizados com sucesso";
            }
            catch (ExceptionFP ex)
            {
                App.hideSplashScreen();
                this.bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                App.hideSplashScreen();
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biGerarEtiquetas_ItemClick(object sender, ItemClickEventArgs e) => callAgendarEtiquetaSelecionado();

        /// <summary>
        /// Schedules label printing for the selected lines, using the movement's Ide and the flag
        /// DesabilitarGeracaoEtiquetaRelacionado. Any exception, including a failed selection
        /// check, only updates the status bar.
        /// </summary>
        private void callAgendarEtiquetaSelecionado()
        {
            this.bStatus.Content = string.Empty;
            try
            {
                gridProdutos.validSelectedRows();

                filtroMovProdutos = gridProdutos.getListSelectedItems<Movimento_Produto>();
                EtiquetaBLL.createAgendamentoImpressaoSelected(obj.Ide, filtroMovProdutos, configEntrada.DesabilitarGeracaoEtiquetaRelacionado);

                gridProdutos.DataContext = obj.ProdutosOnlyEntradaSaida;
                gridProdutos.RefreshData();

                this.bStatus.Content = "As impressões de etiqueta foram agendadas com sucesso!";
            }
            catch (Exception x)
            {
                this.bStatus.Content = x.getExceptionMessage();
            }
        }

        private void callExpandirTodos(FILTRO filtroNovo)
        {
            try
            {
                if (!tabelaUnica)
                {
                    if (tipoFiltro.Equals(filtroNovo))
                    {
                        for (int i = 0; i < gridProdutos.VisibleRowCount; i++)
                        {
                            if (itensExpandidos) gridProdutos.CollapseMasterRow(i);
                            else gridProdutos.ExpandMasterRow(i);
                        }
                        itensExpandidos = !itensExpandidos;
                    }
                    else
                    {
                        for (int i = 0; i < gridProdutos.VisibleRowCount; i++)
                        {
                            if (itensExpandidos) gridProdutos.ExpandMasterRow(i);
                            else gridProdutos.CollapseMasterRow(i);
                        }
                    }

                    tipoFiltro = filtroNovo;
                }
            }
            catch (Exception x)
            {
                App.hideSplashScreen();
                this.bStatus.Content = x.getExceptionMessage();
            }
        }

        /// <summary>
        /// Filter identities compared in callExpandirTodos to tell a repeated click from a filter
        /// change.
        /// </summary>
        private enum FILTRO
        {
            TODOS = 1,
            AUMENTARAM = 2,
            DIMINUIRAM = 3
        }
        /// <summary>
        /// Parameterless delegate used to pass TextEdit.SelectAll to Dispatcher.BeginInvoke.
        /// </summary>
        private delegate void SimpleDelegate();
    }
}
