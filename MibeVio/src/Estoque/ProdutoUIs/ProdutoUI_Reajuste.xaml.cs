/*
 * Runs a price-adjustment window. Products are gathered into listProdutoLancados, the list bound
 * to gridProdutos, new prices are computed on them, and the list is then sent to the BLL to be
 * repriced at once or scheduled. Products enter one at a time from the code box, in bulk from the
 * search dialog, or from the classification and date filters. Each one goes through
 * ProdutoBLL.addListProdutoReajuste with the current ReajustePrecoConfig. That config holds six
 * price-table slots: it is loaded when the window opens and saved from the table settings area,
 * and it decides which grid column bands appear, which tables the origin and destination combos
 * offer, and whether products can be added. Because clearForm replaces the list object, each
 * change to it ends by re-assigning the grid's DataContext and refreshing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL;
using BLL.Configs;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data;
using Entity;
using Entity.Enumerators;
using Util;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Enumerators;
using DevExpress.Xpf.Core;
using Entity.Configs;
using System.Data.SqlClient;
using static Entity.Keys;
using DevExpress.Xpf.Editors.Settings;
using Util.Extensions;

namespace MibeVio.Estoque.ProdutoUIs
{
    /// <summary>
    /// Interaction logic for ProdutoUI_Reajuste.xaml
    /// </summary>
    public partial class ProdutoUI_Reajuste : DevExpress.Xpf.Ribbon.DXRibbonWindow, IDisposable
    {
        /// <summary>
        /// Says where btnAplicar takes the base price from. MESMATABELA uses the destination table
        /// itself as the base; OUTRATABELA uses the table picked in cbTabelaOrigem. The integer
        /// values are what cbTipoTabela stores and compares.
        /// </summary>
        private enum TIPOTABELA
        {
            MESMATABELA = 1,
            OUTRATABELA = 2
        }

        #region Atributos

        Produto_View formPai;
        /// <summary>
        /// Holds the six table slots (Tabela1 to Tabela6 as Guids). It is loaded in
        /// initializeWindow, changed and saved only by callSaveConfig, and read by validTabelas,
        /// addGridColumns, fillOrigemDestino and every addListProdutoReajuste call.
        /// </summary>
        ReajustePrecoConfig config;
        /// <summary>
        /// The selection fields start as default-constructed entities rather than null, so the fill
        /// methods can read Codigo at once. For the filter entities, a Codigo of 0 is what the fill
        /// methods treat as nothing selected.
        /// </summary>
        private Classe selClasse = new Classe();
        private Subclasse selSubclasse = new Subclasse();
        private Grupo selGrupo = new Grupo();
        private Familia selFamilia = new Familia();
        private Marca selMarca = new Marca();
        private Classificacao_Mercadologica selClassificacao_Mercadologica = new Classificacao_Mercadologica();
        private Produto selProduto = new Produto();
        public TabelaPreco obj = new TabelaPreco();
        /// <summary>
        /// The rows shown in the grid and the list that reajustar, callAgendarImpressao and
        /// btnAplicar work on. clearForm swaps in a new instance, so the grid must be rebound after
        /// that.
        /// </summary>
        private List<Produto> listProdutoLancados = new List<Produto>();
        /// <summary>
        /// All price tables, cost tables included, plus one default-constructed entry appended at
        /// startup. It is the source for every table combo and for the column headers.
        /// </summary>
        private List<TabelaPreco> listPrecos = new List<TabelaPreco>();
        /// <summary>
        /// The row most recently handled by tableProdutos_ValidateCell.
        /// </summary>
        public Produto itemGrid = new Produto();
        /// <summary>
        /// Passed as is to ProdutoSearchUI on every product search.
        /// </summary>
        private Entity.Parameter.SuperBuscaProdutoParameter superBuscaProdutoParameter = new Entity.Parameter.SuperBuscaProdutoParameter(false, false, false, false);
        #endregion

        #region INICIALIZAÇÃO

        public void Dispose()
        {

        }

        /// <summary>
        /// Construtor da Janela
        /// </summary>
        public ProdutoUI_Reajuste(Produto_View pai)
        {
            // The parent view is kept in formPai; all setup is done in initializeWindow.
            this.formPai = pai;
            this.initializeWindow();
        }

        private void initializeWindow()
        {
            // Controls must exist before the permission checks and combo setup below touch them.
            this.InitializeComponent();
            #region [ CONTROLE DE PERMISSÕES ]

            // The access log entry is written only after the user, bridge-mode and permission
            // checks have all returned normally, because any exception from them skips the rest of
            // the setup.
            App.valCurrentUserActive(default(TIPO_SERIAL));
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Tela.ReajustePrecoProduto, Tipo.Incluir);
            LogBLL.save(Tipo.Incluir, Tela.ReajustePrecoProduto.logAcessou(), Tela.ReajustePrecoProduto);

            #endregion

            //Carregando configurações
            this.config = ReajustePrecoConfigBLL.get();

            //Inicializando Combos Box
            cbFiltroItens.fillFrom_TIPO_DATA_REAJUSTE();
            // The window opens in same-table mode, which hides the origin table row through
            // cbTipoTabela_SelectedIndexChanged.
            cbTipoTabela.selectIndexFromIntValue((int)ProdutoUI_Reajuste.TIPOTABELA.MESMATABELA);

            //Inicializando CheckEdits
            chkExibirCustoPadrao.Visibility = CommonBLL.valPermissaoBool(Tela.ReajusteVisualizarCusto, Tipo.Consultar) ? Visibility.Visible : Visibility.Collapsed;
            // The appended default entry is kept by the slot combos below when its Custo is false.
            // fillOrigemDestino and btnAdicionarItens drop it through their isNotEmpty check on
            // Ide.
            this.listPrecos = TabelaPrecoBLL.listWithCusto();
            this.listPrecos.Add(new TabelaPreco());

            // Must run after config and listPrecos are loaded, because both lists are built from
            // them.
            this.fillOrigemDestino();

            #region MÍNIMO 1
            // Each slot combo gets its own list of non-cost tables. The selection is the entry
            // whose Ide matches the configured slot; when no entry matches, FirstOrDefault gives
            // null and nothing is selected.
            cbTabela1.ItemsSource = listPrecos.Where(i => i.Custo.Equals(false)).ToList();
            cbTabela1.RefreshData();
            cbTabela1.SelectedItem = listPrecos.Where(i => i.Ide.Equals(this.config.Tabela1)).FirstOrDefault();
            cbTabela2.ItemsSource = listPrecos.Where(i => i.Custo.Equals(false)).ToList();
            cbTabela2.RefreshData();
            cbTabela2.SelectedItem = listPrecos.Where(i => i.Ide.Equals(this.config.Tabela2)).FirstOrDefault();
            cbTabela3.ItemsSource = listPrecos.Where(i => i.Custo.Equals(false)).ToList();
            cbTabela3.RefreshData();
            cbTabela3.SelectedItem = listPrecos.Where(i => i.Ide.Equals(this.config.Tabela3)).FirstOrDefault();
            cbTabela4.ItemsSource = listPrecos.Where(i => i.Custo.Equals(false)).ToList();
            cbTabela4.RefreshData();
            cbTabela4.SelectedItem = listPrecos.Where(i => i.Ide.Equals(this.config.Tabela4)).FirstOrDefault();
            cbTabela5.ItemsSource = listPrecos.Where(i => i.Custo.Equals(false)).ToList();
            cbTabela5.RefreshData();
            cbTabela5.SelectedItem = listPrecos.Where(i => i.Ide.Equals(this.config.Tabela5)).FirstOrDefault();
            cbTabela6.ItemsSource = listPrecos.Where(i => i.Custo.Equals(false)).ToList();
            cbTabela6.RefreshData();
            cbTabela6.SelectedItem = listPrecos.Where(i => i.Ide.Equals(this.config.Tabela6)).FirstOrDefault();
            #endregion

            // The mean-cost checkbox is offered only when the logged-in context has a default
            // mean-cost table, because addGridColumns takes that column's header from that table.
            chkExibirCustoMedioPadrao.Visibility = Login.get.TabelaPrecoCustoMedioPadrao__Ide.isNotEmpty() ? Visibility.Visible : Visibility.Collapsed;

            //Inicializando Combos Box
            BLL.ProdutoPrecoBLL.fillComboBoxFormaArredondamento(this.cbTipoArredondamento);
            this.cbValorArredondamento.fillFrom_VALOR_ARREDONDAMENTO();

            // Columns are built from the checkboxes and config loaded above. clearForm then resets
            // all inputs, and fillCbFiltroItens sets whether the date box is enabled for the
            // filter value now selected.
            this.addGridColumns();
            clearForm();
            fillCbFiltroItens();
        }

        /// <summary>
        /// Builds both lists again from listPrecos and the saved slots. Origin may be the default
        /// cost table, the mean-cost table or any table in listTabelasReajustar; destination may
        /// only be a table in listTabelasReajustar. For example, origin can be the cost table while
        /// destination is a sale table, never the other way round. btnSalvarTabelas calls this
        /// again after saving.
        /// </summary>
        private void fillOrigemDestino()
        {
            cbTabelaOrigem.ItemsSource = this.listPrecos.Where(i => i.Ide.isNotEmpty() && (i.Ide.Equals(Login.get.TabelaPrecoCustoPadrao__Ide) || i.Ide.Equals(Login.get.TabelaPrecoCustoMedioPadrao__Ide) || this.config.listTabelasReajustar().Contains(i.Ide))).ToList();
            cbTabelaOrigem.RefreshData();
            cbTabelaDestino.ItemsSource = this.listPrecos.Where(i => i.Ide.isNotEmpty() && this.config.listTabelasReajustar().Contains(i.Ide)).ToList();
            cbTabelaDestino.RefreshData();
        }

        /// <summary>
        /// Shortcut keys: F2 reprices now, F3 schedules, F5 clears the form. These go through the
        /// same paths as the buttons.
        /// </summary>
        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F2))            
                this.reajustar(false);            
            else if (e.Key.Equals(Key.F3))            
                this.reajustar(true);            
            else if (e.Key.Equals(Key.F5))            
                this.clearForm();
        }

        #region Botões e Processamentos

        private void btnReajustar_Click(object sender, RoutedEventArgs e)
        {
            this.reajustar(false);
        }

        private void btnAgendarReajuste_Click(object sender, RoutedEventArgs e)
        {
            this.reajustar(true);
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            this.clearForm();
        }

        /// <summary>
        /// Runs the adjustment now or schedules it, for every product in the grid. The splash
        /// screen is closed here on success and on failure. The "now" path passes the cost-checkbox state to
        /// the BLL, so whether cost columns are shown changes what gets updated.
        /// </summary>
        private void reajustar(bool agendar)
        {
            try
            {
                // Cleared first, so the message shown after this call always belongs to this run.
                bStatus.Content = string.Empty;
                DXSplashScreen.Show<SplashScreen_View>(startupLocation: WindowStartupLocation.CenterScreen);
                if (agendar)
                {
                    // The whole grid list is handed over, whether or not btnAplicar filled
                    // PrecoNovoCalc on its rows.
                    Produto_RemarcaPrecoBLL.createReajustePrecosScheduleTransaction(listProdutoLancados);
                    bStatus.Content = "Preços agendados";
                }
                else
                {
                    Produto_RemarcaPrecoBLL.reajustarPrecosNow(listProdutoLancados, chkExibirCustoPadrao.IsChecked.Value);
                    bStatus.Content = "Preços remarcados";
                }
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
            }
            catch (Exception ex)
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Resets the window to its opening state. The product list is replaced before
        /// clearProdutoFields and clearSelecao run, because both set llcTabelasPreco.IsEnabled from
        /// the list count; with zero rows the table settings become editable again.
        /// </summary>
        private void clearForm()
        {
            this.bStatus.Content = string.Empty;
            this.listProdutoLancados = new List<Produto>();
            this.gridProdutos.DataContext = this.listProdutoLancados;
            this.gridProdutos.RefreshData();

            clearProdutoFields();
            clearOpcoesProdutosFields();
            clearSelecao();
            this.tabProdutos.SelectedIndex = 0;
        }

        private void btnEtiquetas_Click(object sender, RoutedEventArgs e)
        {
            this.callAgendarImpressao();
        }
        /// <summary>
        /// Schedules one label job for every listed product, passing the fixed arguments 1 and
        /// Guid.Empty along with the current user. Any error goes to the status bar.
        /// </summary>
        private void callAgendarImpressao()
        {
            this.bStatus.Content = string.Empty;
            try
            {

                EtiquetaBLL.criarEtiquetas(this.listProdutoLancados, 1, Login.get.User, Guid.Empty);

                this.bStatus.Content = "As impressões de etiqueta foram agendadas com sucesso!";
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        #endregion

        #endregion

        #region MÉTODOS AUXILIARES

        /// <summary>
        /// Hides the cost, mean-cost and six slot column bands. addGridColumns then turns back on
        /// only the ones that apply.
        /// </summary>
        private void removeGridColumns()
        {
            ctbCusto.Visible = ctbCustoMedio.Visible = ctbTabela1.Visible = ctbTabela2.Visible = ctbTabela3.Visible = ctbTabela4.Visible = ctbTabela5.Visible = ctbTabela6.Visible = false;
        }

        /// <summary>
        /// Rebuilds the column bands from the two checkboxes and the saved slots. A cost band takes
        /// its header from the matching default table in listPrecos. A slot band is shown only when
        /// its Guid is set and found in listPrecos, and its margin columns follow whether either
        /// cost column is shown. For example, with Tabela3 empty and only the cost box checked,
        /// band 3 stays hidden and the other configured bands show their margins.
        /// </summary>
        private void addGridColumns()
        {
            bool exbirCusto = this.chkExibirCustoPadrao.IsChecked.Value;
            bool exbirCustoMedio = this.chkExibirCustoMedioPadrao.IsChecked.Value;
            bool exbirCustos = exbirCusto || exbirCustoMedio;
            this.removeGridColumns();
            if (exbirCusto)
            {
                ctbCusto.Visible = true;
                ctbCusto.Header = this.listPrecos.Where(i => i.Ide.Equals(Login.get.TabelaPrecoCustoPadrao__Ide)).FirstOrDefault().Nome;
            }
            if (exbirCustoMedio)
            {
                ctbCustoMedio.Visible = true;
                ctbCustoMedio.Header = this.listPrecos.Where(i => i.Ide.Equals(Login.get.TabelaPrecoCustoMedioPadrao__Ide)).FirstOrDefault().Nome;
            }
            if (this.config.Tabela1.isNotEmpty() && this.listPrecos.Any(i => i.Ide.Equals(this.config.Tabela1)))
            {
                this.ctbTabela1.Visible = true;
                this.ctbTabela1.Header = this.listPrecos.Where(i => i.Ide.Equals(this.config.Tabela1)).FirstOrDefault().Nome;
                this.colMargemTabela1.Visible = this.colMargemNovaTabela1.Visible = exbirCustos;
            }
            if (this.config.Tabela2.isNotEmpty() && this.listPrecos.Any(i => i.Ide.Equals(this.config.Tabela2)))
            {
                this.ctbTabela2.Visible = true;
                this.ctbTabela2.Header = this.listPrecos.Where(i => i.Ide.Equals(this.config.Tabela2)).FirstOrDefault().Nome;
                this.colMargemTabela2.Visible = this.colMargemNovaTabela2.Visible = exbirCustos;
            }
            if (this.config.Tabela3.isNotEmpty() && this.listPrecos.Any(i => i.Ide.Equals(this.config.Tabela3)))
            {
                this.ctbTabela3.Visible = true;
                this.ctbTabela3.Header = this.listPrecos.Where(i => i.Ide.Equals(this.config.Tabela3)).FirstOrDefault().Nome;
                this.colMargemTabela3.Visible = this.colMargemNovaTabela3.Visible = exbirCustos;
            }
            if (this.config.Tabela4.isNotEmpty() && this.listPrecos.Any(i => i.Ide.Equals(this.config.Tabela4)))
            {
                this.ctbTabela4.Visible = true;
                this.ctbTabela4.Header = this.listPrecos.Where(i => i.Ide.Equals(this.config.Tabela4)).FirstOrDefault().Nome;
                this.colMargemTabela4.Visible = this.colMargemNovaTabela4.Visible = exbirCustos;
            }
            if (this.config.Tabela5.isNotEmpty() && this.listPrecos.Any(i => i.Ide.Equals(this.config.Tabela5)))
            {
                this.ctbTabela5.Visible = true;
                this.ctbTabela5.Header = this.listPrecos.Where(i => i.Ide.Equals(this.config.Tabela5)).FirstOrDefault().Nome;
                this.colMargemTabela5.Visible = this.colMargemNovaTabela5.Visible = exbirCustos;
            }
            if (this.config.Tabela6.isNotEmpty() && this.listPrecos.Any(i => i.Ide.Equals(this.config.Tabela6)))
            {
                this.ctbTabela6.Visible = true;
                this.ctbTabela6.Header = this.listPrecos.Where(i => i.Ide.Equals(this.config.Tabela6)).FirstOrDefault().Nome;
                this.colMargemTabela6.Visible = this.colMargemNovaTabela6.Visible = exbirCustos;
            }
        }

        /// <summary>
        /// Delete removes the selected row. The finally block rebinds and refreshes even when
        /// removal throws, so the grid always matches the list.
        /// </summary>
        private void gridProdutos_KeyDown(object sender, KeyEventArgs e)
        {
            this.bStatus.Content = string.Empty;
            try
            {
                if (e.Key == Key.Delete)
                    this.removeProduto();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                this.gridProdutos.DataContext = this.listProdutoLancados;
                gridProdutos.RefreshData();
            }
        }

        /// <summary>
        /// Every option combo goes back to its first entry and the example boxes are emptied. Only
        /// the standard-cost checkbox is unchecked here; the mean-cost checkbox keeps its state.
        /// </summary>
        private void clearOpcoesProdutosFields()
        {
            cbTipoTabela.SelectedIndex = 0;
            cbTabelaOrigem.SelectedIndex = 0;
            cbTabelaDestino.SelectedIndex = 0;
            cbVariacaoPreco.SelectedIndex = 0;
            cbTipoArredondamento.SelectedIndex = 0;
            cbValorArredondamento.SelectedIndex = 0;
            cbTipoAlteracaoPreco.SelectedIndex = 0;
            txtValorReajuste.EditValue = string.Empty;
            txtExPreco.EditValue = string.Empty;
            txtExCalculado.EditValue = string.Empty;
            chkExibirCustoPadrao.IsChecked = false;
        }

        /// <summary>
        /// Clears the product being typed and returns focus to the code box. The table settings are
        /// enabled only while the list is empty, because rows already in the grid were built with
        /// the current config.
        /// </summary>
        private void clearProdutoFields()
        {
            this.selProduto = new Produto();
            fillProduto();
            this.txtProduto.Focus();
            this.llcTabelasPreco.IsEnabled = this.listProdutoLancados.Count.Equals(0);
        }

        /// <summary>
        /// Table slots are checked before the product, so with no slot configured the user sees the
        /// table message even if no product is selected.
        /// </summary>
        private void isValidAddProduto()
        {
            this.validTabelas();
            if (string.IsNullOrEmpty(this.selProduto.Codigo))            
                throw new ExceptionFP("Selecione um produto");
        }

        /// <summary>
        /// Throws only when all six slots are Guid.Empty; one configured slot is enough to pass.
        /// </summary>
        private void validTabelas()
        {
            //Validações
            if (this.config.Tabela1.Equals(Guid.Empty)
                && this.config.Tabela2.Equals(Guid.Empty)
                && this.config.Tabela3.Equals(Guid.Empty)
                && this.config.Tabela4.Equals(Guid.Empty)
                && this.config.Tabela5.Equals(Guid.Empty)
                && this.config.Tabela6.Equals(Guid.Empty))                
                throw new ExceptionFP("Selecione uma tabela de preço");
        }
        #endregion

        #region Eventos GOTFOCUS

        /// <summary>
        /// If the typed code did not resolve to a product, focus goes back to the code box with its
        /// text selected so it can be corrected.
        /// </summary>
        private void btnOK_GotFocus(object sender, RoutedEventArgs e)
        {
            if (this.selProduto.Codigo.isEmpty() && this.txtProduto.Text.isNotEmpty()) this.txtProduto.focusAndSelectAll();
        }
        #endregion

        #region CLICK (Add | Busca)

        private void btnAdicionarProduto_Click(object sender, RoutedEventArgs e)
        {
            this.callAdicionarProduto();
        }

        /// <summary>
        /// Validates, adds selProduto through the BLL with the current config, and clears the
        /// input. On failure selProduto and the typed text stay as they are. In both cases the grid
        /// is rebound and the code text is selected for the next entry.
        /// </summary>
        private void callAdicionarProduto()
        {
            this.bStatus.Content = string.Empty;
            try
            {
                this.isValidAddProduto();
                ProdutoBLL.addListProdutoReajuste(this.listProdutoLancados, this.selProduto, this.config);
                this.clearProdutoFields();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                this.gridProdutos.DataContext = this.listProdutoLancados;
                this.gridProdutos.RefreshData();
                this.txtProduto.focusAndSelectAll();
            }
        }

        /// <summary>
        /// Looks the typed code up when the box loses focus. The fields are refilled only when a
        /// product with a code comes back; otherwise the typed text stays and selProduto holds the
        /// empty result. Errors show the raw exception message.
        /// </summary>
        private void txtProduto_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!String.IsNullOrEmpty(this.txtProduto.Text))
                {
                    this.selProduto = ProdutoBLL.get(this.txtProduto.Text);
                    if (this.selProduto.Codigo.isNotEmpty())
                        fillProduto();
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.Message;
            }
        }

        private void fillProduto()
        {
            this.txtProduto.Text = this.selProduto.Codigo.Equals(0) ? string.Empty : this.selProduto.Codigo;
            this.lblProduto_Nome.Label = this.selProduto.Codigo.Equals(0) ? string.Empty : this.selProduto.Nome;
        }

        /// <summary>
        /// Tables are validated before the dialog opens. A null dialog result ends the method. With
        /// a true result, a multi-selection is added straight away through callAdicionarTodos,
        /// while a single product is only placed in the input fields and waits for the add button
        /// or Enter.
        /// </summary>
        private void callSearchProduto(string start_filtro, Entity.Enumerators.TipoBuscaProduto tipoBusca)
        {
            this.bStatus.Content = string.Empty;
            try
            {
                this.validTabelas();
                ProdutoSearchUI prodSearch = new ProdutoSearchUI(start_filtro, this.superBuscaProdutoParameter);
                var dialog = prodSearch.ShowDialog();
                if (dialog == null)
                    return;
                if (dialog.Value && prodSearch != null)
                {
                    if (prodSearch.retornouLista)
                    {
                        this.callAdicionarTodos(prodSearch.produtosSelecionados);
                    }
                    else
                    {
                        this.selProduto = prodSearch.selectedObject;
                        fillProduto();
                    }
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Reloads the chosen products by code with their prices for every table in listPrecos,
        /// then adds them one by one, with a splash message such as "Adicionando produto 2/3: ABC".
        /// Each product is validated before it is added, so the first failure stops the loop but
        /// leaves the earlier products in the list. The finally block hides the splash and rebinds
        /// the grid in every case.
        /// </summary>
        private void callAdicionarTodos(List<Produto> produtos)
        {
            this.bStatus.Content = string.Empty;
            try
            {
                App.setSplashScreen("Aguarde, carregando lista de produtos...");
                produtos = ProdutoBLL.listProdutoToReajustePreco(produtos.Select(i => i.Codigo).ToList(), this.listPrecos);
                int contador = 0;
                foreach (Produto item in produtos)
                {
                    contador++;
                    App.setSplashScreen(string.Format("Adicionando produto {0}/{1}: {2}", contador, produtos.Count(), item.Codigo), false);
                    this.selProduto = item;
                    this.isValidAddProduto();
                    ProdutoBLL.addListProdutoReajuste(this.listProdutoLancados, this.selProduto, this.config);
                }
                this.clearProdutoFields();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                App.hideSplashScreen();
                this.gridProdutos.DataContext = this.listProdutoLancados;
                this.gridProdutos.RefreshData();
                this.txtProduto.Focus();
            }
        }

        private void searchProduto_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchProduto(this.txtProduto.Text, TipoBuscaProduto.Principal);
        }
        #endregion

        #region KeyDown

        /// <summary>
        /// The Down arrow opens the product search, using the current text as the starting filter.
        /// </summary>
        private void txtProduto_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Down == e.Key)
                this.callSearchProduto(this.txtProduto.Text, TipoBuscaProduto.Principal);
        }

        /// <summary>
        /// Enter resolves the code with getAllCodigoForMovimento and adds the product in one step,
        /// without waiting for the LostFocus lookup.
        /// </summary>
        private void txtProduto_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
            {
                if (this.txtProduto.Text.isNotEmpty())
                {
                    this.selProduto = ProdutoBLL.getAllCodigoForMovimento(this.txtProduto.Text);
                    this.callAdicionarProduto();
                }
            }
        }
        #endregion

        /// <summary>
        /// Remove da lista o produto selecionado no grid
        /// </summary>
        private void removeProduto()
        {
            // Exactly one row must be selected. Its handle is read from the first element of the
            // selection array, and the row object is removed from the list by reference. The
            // caller rebinds the grid afterwards.
            if (this.tableProdutos.Grid.GetSelectedRowHandles().Length != 1)
                throw new ExceptionFP("Selecione um registro antes de deletar");
            int indice = int.Parse(this.tableProdutos.Grid.GetSelectedRowHandles().GetValue(0).ToString());
            object linha = this.tableProdutos.Grid.GetRow(indice);
            Produto produto_row = linha as Produto;
            if (produto_row == null)
                throw new ExceptionFP("Não foi possível localizar o produto");
            this.listProdutoLancados.Remove(produto_row);
        }

        /// <summary>
        /// Computes PrecoNovoCalc for every listed product from the options on screen. In
        /// same-table mode the base record is the destination record itself, so for example a 10%
        /// raise is applied to the product's current destination price. When a product has no
        /// record for the origin table, a new ProdutoPreco is used as the base. When it has none
        /// for the destination, the result is stored on a new object that is not in its Precos.
        /// With no destination selected, reading Ide from the null cast throws, and the general
        /// catch shows that in a message box.
        /// </summary>
        private void btnAplicar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.bStatus.Content = string.Empty;

                Guid ideTabelaDestino = ((TabelaPreco)this.cbTabelaDestino.SelectedItem).Ide;
                // Same-table mode reads the destination combo twice, so the origin combo's
                // selection is ignored even if it has one.
                Guid ideTabelaOrigem = this.cbTipoTabela.getIntValue().Equals(ProdutoUI_Reajuste.TIPOTABELA.MESMATABELA.toInt()) ? ((TabelaPreco)this.cbTabelaDestino.SelectedItem).Ide : ((TabelaPreco)this.cbTabelaOrigem.SelectedItem).Ide;
                foreach (Produto itemProduto in this.listProdutoLancados)
                {
                    ProdutoPreco produtoPrecoBase = itemProduto.Precos.FirstOrDefault(i => i.TabelaPreco__Ide.Equals(ideTabelaOrigem)) ?? new ProdutoPreco();
                    ProdutoPreco produtoPrecoDestino = itemProduto.Precos.FirstOrDefault(i => i.TabelaPreco__Ide.Equals(ideTabelaDestino)) ?? new ProdutoPreco();

                    produtoPrecoDestino.PrecoNovoCalc = ProdutoPrecoBLL.calculaReajusteArredondamentoProdutoPreco
                        (
                            itemProduto,
                            produtoPrecoBase,
                            txtValorReajuste.getDecimalValue(),
                            (ProdutoPreco.TIPOVARIACAOPRECO)cbVariacaoPreco.getIntValue(),
                            (ProdutoPreco.TIPOVALOR)cbTipoAlteracaoPreco.getIntValue(),
                            (TipoArredondamento)cbTipoArredondamento.getIntValue(),
                            (ProdutoPreco.VALOR_ARREDONDAMENTO)cbValorArredondamento.getIntValue()
                        );
                }
                // Only refreshes the grid; nothing is saved until reajustar runs.
                gridProdutos.RefreshData();
            }
            catch (ExceptionFP fpx)
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                this.bStatus.Content = fpx.getExceptionMessage();
            }
            catch (Exception ex)
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// The origin table row is shown only when the base comes from another table.
        /// </summary>
        private void cbTipoTabela_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            if (this.cbTipoTabela.getIntValue().Equals((int)ProdutoUI_Reajuste.TIPOTABELA.MESMATABELA)) this.llyTabelaOrigem.Visibility = Visibility.Collapsed;
            else this.llyTabelaOrigem.Visibility = Visibility.Visible;
        }

        private void txtExPreco_EditValueChanging(object sender, DevExpress.Xpf.Editors.EditValueChangingEventArgs e)
        {
        }

        /// <summary>
        /// Works as a sample calculator. It runs the same BLL calculation as btnAplicar on a
        /// throwaway product and price that carry the typed value, so the user can check the
        /// options first.
        /// </summary>
        private void txtExPreco_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            decimal precoBase;
            // Parsed with the current culture, matching how the value is typed. An empty value or
            // anything that cannot be parsed becomes 0.
            precoBase = decimal.TryParse(Convert.ToString(e.NewValue), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture, out precoBase) ? precoBase : 0;
            // Only a change to the sample price triggers this; changing the options afterwards
            // leaves the old result in txtExCalculado until the price is edited again.
            this.txtExCalculado.EditValue = ProdutoPrecoBLL.calculaReajusteArredondamentoProdutoPreco
                (
                    new Produto(),
                    new ProdutoPreco { Preco = precoBase },
                    this.txtValorReajuste.getDecimalValue(),
                    (ProdutoPreco.TIPOVARIACAOPRECO)this.cbVariacaoPreco.getIntValue(),
                    (ProdutoPreco.TIPOVALOR)this.cbTipoAlteracaoPreco.getIntValue(),
                    (TipoArredondamento)cbTipoArredondamento.getIntValue(),
                    (ProdutoPreco.VALOR_ARREDONDAMENTO)cbValorArredondamento.getIntValue()
                );
        }

        /// <summary>
        /// Both cost checkboxes rebuild the column bands, because margin visibility depends on
        /// either of them being checked.
        /// </summary>
        private void chkExibirCustoPadrao_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            try
            {
                this.addGridColumns();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void ChkExibirCustoMedioPadrao_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            try
            {
                this.addGridColumns();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// The rounding amount combo is enabled unless the chosen rounding type's value is "0".
        /// </summary>
        private void cbTipoArredondamento_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            if (((ItemCombobox)this.cbTipoArredondamento.SelectedItem ?? new ItemCombobox()).Value.Equals("0"))
                this.cbValorArredondamento.IsEnabled = false;
            else
                this.cbValorArredondamento.IsEnabled = true;
        }

        /// <summary>
        /// For CustomizadoValor the alteration-type row is Hidden rather than Collapsed, so the
        /// layout keeps its space.
        /// </summary>
        private void cbVariacaoPreco_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            if (((ProdutoPreco.TIPOVARIACAOPRECO)this.cbVariacaoPreco.getIntValue()).Equals(ProdutoPreco.TIPOVARIACAOPRECO.CustomizadoValor))
                this.llyTipolteracao.Visibility = Visibility.Hidden;
            else
                this.llyTipolteracao.Visibility = Visibility.Visible;
        }

        #region Filtra Produtos

        #region Botões de Busca
        /// <summary>
        /// The dialog result is not checked: selClasse takes Search.selectedObject however the
        /// dialog was closed, and the fields are then refilled from it. The same holds for the
        /// subclass, group, family, brand and merchandising searches below.
        /// </summary>
        private void callSearchClasse(string start_filtro)
        {
            using (Estoque.ClasseUIs.ClasseSearchUI Search = new Estoque.ClasseUIs.ClasseSearchUI(start_filtro))
            {
                var dialog = Search.ShowDialog();
                this.selClasse = Search.selectedObject;
                fillClasse();
            }
        }

        private void txtClasse_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                callSearchClasse(this.txtClasse.Text);
            }
        }

        /// <summary>
        /// Text that parses as an integer is looked up; empty or non-numeric text resets to an
        /// empty Classe. fillClasse then rewrites the box, so for example "12a" is cleared.
        /// </summary>
        private void txtClasse_LostFocus(object sender, RoutedEventArgs e)
        {
            int code;
            if (!string.IsNullOrEmpty(this.txtClasse.Text))
            {
                if (int.TryParse(this.txtClasse.Text, out code))
                    this.selClasse = ClasseBLL.get(code);
                else
                    this.selClasse = new Classe();
            }
            else
                this.selClasse = new Classe();
            fillClasse();
        }

        /// <summary>
        /// A Codigo of 0 shows empty fields; otherwise the box shows the code and the label shows
        /// the name.
        /// </summary>
        private void fillClasse()
        {
            this.txtClasse.Text = this.selClasse.Codigo == 0 ? string.Empty : this.selClasse.Codigo.ToString();
            this.lblClasse__Nome.Label = this.selClasse.Codigo == 0 ? string.Empty : this.selClasse.Nome;
        }

        private void searchClasse_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchClasse(this.txtClasse.Text);
        }
        #endregion

        /// <summary>
        /// Same flow as callSearchClasse, for subclasses.
        /// </summary>
        private void callSearchSubclasse(string start_filtro)
        {
            using (Estoque.SubclasseUIs.SubclasseSearchUI Search = new Estoque.SubclasseUIs.SubclasseSearchUI(start_filtro))
            {
                var dialog = Search.ShowDialog();
                this.selSubclasse = Search.selectedObject;
                fillSubclasse();
            }
        }

        private void txtSubclasse_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                callSearchSubclasse(this.txtSubclasse.Text);
            }
        }

        /// <summary>
        /// Unlike the class button, this opens the search with an empty filter rather than the
        /// typed text.
        /// </summary>
        private void searchSubClasse_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchSubclasse(string.Empty);
        }

        /// <summary>
        /// Same parsing rule as txtClasse_LostFocus: an integer is looked up, anything else gives
        /// an empty Subclasse.
        /// </summary>
        private void txtSubclasse_LostFocus(object sender, RoutedEventArgs e)
        {
            int code;
            if (!string.IsNullOrEmpty(this.txtSubclasse.Text))
            {
                if (int.TryParse(this.txtSubclasse.Text, out code))
                    this.selSubclasse = SubclasseBLL.get(code);
                else
                    this.selSubclasse = new Subclasse();
            }
            else
                this.selSubclasse = new Subclasse();
            fillSubclasse();
        }

        private void fillSubclasse()
        {
            this.txtSubclasse.Text = this.selSubclasse.Codigo == 0 ? string.Empty : this.selSubclasse.Codigo.ToString();
            this.lblSubclasse__Nome.Label = this.selSubclasse.Codigo == 0 ? string.Empty : this.selSubclasse.Nome;
        }

        /// <summary>
        /// Same flow as callSearchClasse, for groups; the button below opens it with an empty
        /// filter.
        /// </summary>
        private void callSearchGrupo(string start_filtro)
        {
            using (Estoque.GrupoUIs.GrupoSearchUI Search = new Estoque.GrupoUIs.GrupoSearchUI(start_filtro))
            {
                var dialog = Search.ShowDialog();
                this.selGrupo = Search.selectedObject;
                fillGrupo();
            }
        }

        private void txtGrupo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                callSearchGrupo(this.txtGrupo.Text);
            }
        }

        private void searchGrupo_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchGrupo(string.Empty);
        }

        /// <summary>
        /// An integer is looked up through GrupoBLL; empty or non-numeric text resets to an empty
        /// Grupo.
        /// </summary>
        private void txtGrupo_LostFocus(object sender, RoutedEventArgs e)
        {
            int code;
            if (!string.IsNullOrEmpty(this.txtGrupo.Text))
            {
                if (int.TryParse(this.txtGrupo.Text, out code))
                    this.selGrupo = GrupoBLL.get(code);
                else
                    this.selGrupo = new Grupo();
            }
            else
                this.selGrupo = new Grupo();
            fillGrupo();
        }

        private void fillGrupo()
        {
            this.txtGrupo.Text = this.selGrupo.Codigo == 0 ? string.Empty : this.selGrupo.Codigo.ToString();
            this.lblGrupo__Nome.Label = this.selGrupo.Codigo == 0 ? string.Empty : this.selGrupo.Nome;
        }

        /// <summary>
        /// An integer is looked up through FamiliaBLL; empty or non-numeric text resets to an empty
        /// Familia.
        /// </summary>
        private void txtFamilia_LostFocus(object sender, RoutedEventArgs e)
        {
            int code;
            if (!string.IsNullOrEmpty(this.txtFamilia.Text))
            {
                if (int.TryParse(this.txtFamilia.Text, out code))
                    this.selFamilia = FamiliaBLL.get(code);
                else
                    this.selFamilia = new Familia();
            }
            else
                this.selFamilia = new Familia();
            fillFamilia();
        }

        private void fillFamilia()
        {
            this.txtFamilia.Text = this.selFamilia.Codigo == 0 ? string.Empty : this.selFamilia.Codigo.ToString();
            this.lblFamilia__Nome.Label = this.selFamilia.Codigo == 0 ? string.Empty : this.selFamilia.Nome;
        }

        /// <summary>
        /// Same flow as callSearchClasse, for families.
        /// </summary>
        private void callSearchFamilia(string start_filtro)
        {
            using (Estoque.FamiliaUIs.FamiliaSearchUI Search = new Estoque.FamiliaUIs.FamiliaSearchUI(start_filtro))
            {
                var dialog = Search.ShowDialog();
                this.selFamilia = Search.selectedObject;
                fillFamilia();
            }
        }

        private void txtFamilia_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                callSearchFamilia(this.txtFamilia.Text);
            }
        }

        private void searchFamilia_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchFamilia(string.Empty);
        }

        /// <summary>
        /// Reads the result from marcaSelected instead of selectedObject; otherwise it works like
        /// the other search helpers.
        /// </summary>
        private void callSearchMarca(string start_filtro)
        {
            using (Estoque.MarcaUIs.MarcaUISearch search = new Estoque.MarcaUIs.MarcaUISearch(start_filtro))
            {
                var dialog = search.ShowDialog();
                this.selMarca = search.marcaSelected;
                fillMarca();
            }
        }

        private void txtMarca_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                this.callSearchMarca(this.txtMarca.Text);
        }

        /// <summary>
        /// An integer is looked up through MarcaBLL; empty or non-numeric text resets to an empty
        /// Marca.
        /// </summary>
        private void txtMarca_LostFocus(object sender, RoutedEventArgs e)
        {
            int code;
            if (!string.IsNullOrEmpty(this.txtMarca.Text))
            {
                if (int.TryParse(this.txtMarca.Text, out code))
                    this.selMarca = MarcaBLL.get(code);
                else
                    this.selMarca = new Marca();
            }
            else
                this.selMarca = new Marca();
            fillMarca();
        }

        private void fillMarca()
        {
            this.txtMarca.Text = this.selMarca.Codigo == 0 ? string.Empty : this.selMarca.Codigo.ToString();
            this.lblMarca__Nome.Label = this.selMarca.Codigo == 0 ? string.Empty : this.selMarca.Nome;
        }

        private void searchMarca_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchMarca(this.txtMarca.Text);
        }

        private void searchtxtClassificacao_Mecadologica_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchClassificao_Mercadologica(string.Empty);
        }

        /// <summary>
        /// This filter has no code box; the dialog is its only input and only the name label is
        /// filled.
        /// </summary>
        private void callSearchClassificao_Mercadologica(string start_filtro)
        {
            using (Estoque.Classificacao_MercadologicaUIs.Classificacao_Mercadologica_SearchUI Search = new Estoque.Classificacao_MercadologicaUIs.Classificacao_Mercadologica_SearchUI(start_filtro))
            {
                var dialog = Search.ShowDialog();
                this.selClassificacao_Mercadologica = Search.selectedObject;
                fillClassificacao_Mercadologica();
            }
        }

        private void fillClassificacao_Mercadologica()
        {
            this.lbltxtClassificacao_Mecadologica_Nome.Label = this.selClassificacao_Mercadologica.getNome;
        }

        #endregion

        #region Details

        /// <summary>
        /// Lists the products that match the selected filters and the date condition, loading
        /// prices for the slot tables and cost tables. Codes already in the grid are skipped. The
        /// status count is of products found, so if 5 are found and 2 are already listed, it still
        /// reports "Foram adicionados 5 itens". Afterwards the filters are cleared, which also
        /// locks the table settings once the list has rows, and focus returns to the product tab.
        /// </summary>
        private void btnAdicionarItens_Click(object sender, RoutedEventArgs e)
        {
            this.bStatus.Content = string.Empty;
            try
            {
                this.validTabelas();

                Produto.TIPO_DATA_REAJUSTE filtroData = (Produto.TIPO_DATA_REAJUSTE)cbFiltroItens.getIntValue();
                List<Produto> listProduto = ProdutoBLL.listProdutoByClassificacao(this.selClasse, this.selSubclasse, this.selGrupo, this.selFamilia, this.selMarca, this.selClassificacao_Mercadologica, this.listPrecos.Where(i => i.Ide.isNotEmpty() && this.config.listTabelasReajustarWithCusto().Contains(i.Ide)).ToList(), txtSearch_Data.toDateTime(), filtroData);
                foreach (Produto item in listProduto)
                    if (!this.listProdutoLancados.Any(i => i.Codigo.Equals(item.Codigo)))
                        ProdutoBLL.addListProdutoReajuste(this.listProdutoLancados, item, this.config);
                this.gridProdutos.DataContext = this.listProdutoLancados;
                this.gridProdutos.RefreshData();

                if (listProduto.Count.Equals(0))
                    this.bStatus.Content = "Nenhum item adicionado";
                else if (listProduto.Count.Equals(1))
                    this.bStatus.Content = string.Format("Foi adicionado {0} item", listProduto.Count);
                else
                    this.bStatus.Content = string.Format("Foram adicionados {0} itens", listProduto.Count);

                this.clearSelecao();
                this.tabProdutos.SelectedIndex = 0;
                this.txtProduto.Focus();
            }
            catch (ExceptionFP fpx)
            {
                this.bStatus.Content = fpx.getExceptionMessage();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Resets every filter and the product input to empty entities and refills their fields.
        /// The filter combo index is set from the NAO_FILTRA value, so that enum value must match
        /// its position in the combo.
        /// </summary>
        private void clearSelecao()
        {
            this.selClasse = new Classe();
            this.selSubclasse = new Subclasse();
            this.selGrupo = new Grupo();
            this.selFamilia = new Familia();
            this.selMarca = new Marca();
            this.selProduto = new Produto();
            this.selClassificacao_Mercadologica = new Classificacao_Mercadologica();
            this.fillClasse();
            this.fillSubclasse();
            this.fillGrupo();
            this.fillFamilia();
            this.fillMarca();
            this.fillProduto();
            this.fillClassificacao_Mercadologica();
            this.txtSearch_Data.EditValue = string.Empty;
            this.cbFiltroItens.SelectedIndex = Produto.TIPO_DATA_REAJUSTE.NAO_FILTRA.toInt();
            this.llcTabelasPreco.IsEnabled = this.listProdutoLancados.Count.Equals(0);
        }

        private void cbFiltroItens_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            this.fillCbFiltroItens();
        }

        /// <summary>
        /// The date box is disabled when the filter combo's value is "0". A null selection is
        /// replaced by a new ItemCombobox before Value is read.
        /// </summary>
        private void fillCbFiltroItens()
        {
            if (((ItemCombobox)this.cbFiltroItens.SelectedItem ?? new ItemCombobox()).Value.Equals("0"))
                this.txtSearch_Data.IsEnabled = false;
            else
                this.txtSearch_Data.IsEnabled = true;
        }
        #endregion

        #region Configuração das tabelas

        /// <summary>
        /// After saving, the column bands and the origin and destination lists are rebuilt from the
        /// new slots. The status always reads "Tabelas salvas", because callSaveConfig handles its
        /// own errors with a message box.
        /// </summary>
        private void btnSalvarTabelas_Click(object sender, RoutedEventArgs e)
        {
            callSaveConfig();
            this.addGridColumns();
            this.fillOrigemDestino();
            this.bStatus.Content = "Tabelas salvas";
        }
        /// <summary>
        /// A slot with no selection is stored as Guid.Empty. The in-memory config is changed before
        /// save is called, so if saving fails the window still uses the new slots.
        /// </summary>
        private void callSaveConfig()
        {
            try
            {
                this.config.Tabela1 = ((TabelaPreco)this.cbTabela1.SelectedItem)?.Ide ?? Guid.Empty;
                this.config.Tabela2 = ((TabelaPreco)this.cbTabela2.SelectedItem)?.Ide ?? Guid.Empty;
                this.config.Tabela3 = ((TabelaPreco)this.cbTabela3.SelectedItem)?.Ide ?? Guid.Empty;
                this.config.Tabela4 = ((TabelaPreco)this.cbTabela4.SelectedItem)?.Ide ?? Guid.Empty;
                this.config.Tabela5 = ((TabelaPreco)this.cbTabela5.SelectedItem)?.Ide ?? Guid.Empty;
                this.config.Tabela6 = ((TabelaPreco)this.cbTabela6.SelectedItem)?.Ide ?? Guid.Empty;
                ReajustePrecoConfigBLL.save(this.config);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        #endregion

        /// <summary>
        /// Only edits to the new-cost column act here: the value is read as a decimal (0 when it is
        /// not one) and each of the six slot prices of the row is recalculated from it. On any
        /// error the row edit is cancelled, the message goes to the status bar and the grid is
        /// refreshed.
        /// </summary>
        private void tableProdutos_ValidateCell(object sender, DevExpress.Xpf.Grid.GridCellValidationEventArgs e)
        {
            var tv = sender as DevExpress.Xpf.Grid.TableView;
            try
            {
                this.bStatus.Content = string.Empty;

                object linha = tv.Grid.GetRow(e.RowHandle);
                if (linha == null) return;
                this.itemGrid = linha as Produto;
                if (e.Column.Name.Equals(this.colCustoNovoTabela.Name))
                {
                    decimal custoNovo = (e.Value as decimal? ?? 0);
                    itemGrid.Produto_Preco1.calculeNovoPrecoAPartirCustoNovo(custoNovo);
                    itemGrid.Produto_Preco2.calculeNovoPrecoAPartirCustoNovo(custoNovo);
                    itemGrid.Produto_Preco3.calculeNovoPrecoAPartirCustoNovo(custoNovo);
                    itemGrid.Produto_Preco4.calculeNovoPrecoAPartirCustoNovo(custoNovo);
                    itemGrid.Produto_Preco5.calculeNovoPrecoAPartirCustoNovo(custoNovo);
                    itemGrid.Produto_Preco6.calculeNovoPrecoAPartirCustoNovo(custoNovo);
                }
            }
            catch (Exception ex)
            {
                tv.CancelRowEdit();
                this.bStatus.Content = ex.getExceptionMessage();
                tv.Grid.RefreshData();
            }
        }
    }
}
