/*
 * A product search window. The search text and the fields checked in cbFields drive a paged query
 * through ProdutoBLL.list, and an infinite source feeds the grid one block of rows at a time as
 * the user scrolls. Keys and buttons start a new search, or open the super search, the grid
 * configuration or a details window. Choosing a row loads the product by its Codigo into
 * selectedObject, sets DialogResult and hides the window, so the caller reads the result
 * afterwards. Every fetched product is kept in issuesHistory, which column display-text formatting
 * reads under the same lock.
 */
using BLL;
using BLL.GridConfig;
using MibeVio;
using MibeVio.Estoque;
using ProdutoUIs = MibeVio.Estoque.ProdutoUIs;
using Entity;
using Entity.Configs;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util.Enumerators;
using Util.Extensions;
using Entity.Parameter;

namespace PDV {
    public partial class Procura_ProdutosUI : DXWindow {
        /// <summary>
        /// Starts as an empty Produto and is replaced only when exactly one grid row is selected
        /// and resolved.
        /// </summary>
        public Entity.Produto selectedObject { get; private set; }

        /// <summary>
        /// FetchRows reads this on every block, so edits to the text box take effect only after
        /// callBuscar or superBuscaOpenWindow reassigns it.
        /// </summary>
        private string searchCriteria;

        /// <summary>
        /// May be null; callDetalhesProduto then treats the password fallback as refused.
        /// </summary>
        private Venda_RapidaUI vendaUI;

        /// <summary>
        /// Chooses the stored grid configuration, and in PDV mode whether details are offered by
        /// default.
        /// </summary>
        private Produto_Search_Config.WINDOWS_PROD_SEARCH windowsType = Produto_Search_Config.WINDOWS_PROD_SEARCH.PADRAO;

        /// <summary>
        /// Holds every product returned by any fetch so display text can be computed from it;
        /// FetchRows and gcProduto_CustomColumnDisplayText both lock on it.
        /// </summary>
        private HashSet<Entity.Produto> issuesHistory = new HashSet<Entity.Produto>();

        /// <summary>
        /// The search fields checked in cbFields, passed to every query; refreshed when the popup
        /// closes and before a super search.
        /// </summary>
        List<FieldsForSearch> listFields = new List<FieldsForSearch>();
        private Entity.Configs.Produto_Search_Config configTela;

        private bool estoqueComposicao = false;

        /// <summary>
        /// Loaded for the logged-in branch with the PADRAO window type whatever tela is passed;
        /// supplies the saved field selection and the flag that turns off search-as-you-type.
        /// </summary>
        public Entity.Configs.BuscaProdutosConfig buscaProdutosConfig = BLL.Configs.BuscaProdutoConfigBLL.get(Entity.Login.get.Filial.Codigo, Produto_Search_Config.WINDOWS_PROD_SEARCH.PADRAO);

        /// <summary>
        /// Replaced by the constructor argument; the same instance goes to the super search dialog,
        /// so its changes reach later queries.
        /// </summary>
        private SuperBuscaProdutoParameter superBuscaProdutoParameter = new SuperBuscaProdutoParameter(false, false, false, false);
        #region CONSTRUCTORS

        public Procura_ProdutosUI(string filtro, Produto_Search_Config.WINDOWS_PROD_SEARCH tela, SuperBuscaProdutoParameter superBuscaProdutoParameter, Venda_RapidaUI winPai = null) {
            InitializeComponent();
            selectedObject = new Entity.Produto();
            vendaUI = winPai;
            windowsType = tela;
            configTela = BLL.Configs.Produto_Search_ConfigBLL.get(windowsType);
            this.superBuscaProdutoParameter = superBuscaProdutoParameter;

            // Items must exist and be selected before fillFieldsForSearch reads them; otherwise
            // EditValue is null and listFields stays empty for the first search.
            fillCbFields();
            fillFieldsForSearch();

            // Modo_AberturaPDV 0 or 2 maximizes and 1 opens normal; any other value keeps the XAML
            // state.
            switch (BLL.Configs.Venda_Rapida_PDV_ConfigBLL.get().Modo_AberturaPDV) {
                case 0:
                case 2:
                    this.WindowState = WindowState.Maximized;
                    break;
                case 1:
                    this.WindowState = WindowState.Normal;
                    break;
            }

            // An empty filter reuses the session's last search, so reopening after a search for
            // "arroz" reruns it.
            if (string.IsNullOrEmpty(filtro)) {
                filtro = Login.get.Last_Search_Prod;
            }

            txtBuscar.Text = filtro;
            gridControl.ShowLoadingPanel = false;

            txtBuscar.Focus();
            // The columns are configured before the first search so incoming rows have columns to
            // bind to.
            configureGrid();
            if (filtro.Length.isGreaterThanZero())
                callBuscar();

            // In PDV mode the details button stays hidden unless enabled; the F6 shortcut checks
            // that visibility too.
            if (tela.Equals(Produto_Search_Config.WINDOWS_PROD_SEARCH.PDV)) {
                if (!Login.get.PDV.HabilitarDetalhesProdutosInicial)
                    btnDetalhes.Visibility = Visibility.Collapsed;
            }

            // Esc hides rather than closes, so the same instance keeps its grid and selection if
            // shown again.
            PreviewKeyDown += HandleEsc;
        }

        #endregion CONSTRUCTORS

        #region METHODS

        private void HandleEsc(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Escape)) {
                this.Hide();
                e.Handled = true;
            }
        }

        #region GRID

        /// <summary>
        /// Turn off the LoadingPanel
        /// </summary>
        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e) {
            gridControl.ShowLoadingPanel = false;
        }

        /// <summary>
        /// Turn on the LoadingPanel
        /// </summary>
        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e) {
            gridControl.ShowLoadingPanel = true;
        }

        /// <summary>
        /// Make Produto Grid Configuration
        /// </summary>
        private void configureGrid() {
            try {
                // estoqueComposicao is passed by ref so the configuration can set it.
                GridProdutoConfigBLL.configureGrid(configTela, ref estoqueComposicao, gridControl);
            } catch (Util.Exceptions.ExceptionFP exFP) {
                // ExceptionFP messages go to the status bar; any other exception is shown in a
                // message box. Other handlers here follow the same split.
                bStatus.Content = exFP.getExceptionMessage();
            } catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        #endregion GRID


        /// <summary>
        /// Call search list - Action Buscar button
        /// </summary>
        public void callBuscar() {
            // An empty box gives an empty criteria string; otherwise EditValue is used as the
            // search text.
            searchCriteria = string.IsNullOrEmpty(txtBuscar.Text.ToString()) ? string.Empty : txtBuscar.EditValue.ToString();
            // Saved on the login so the next window opens with this search.
            Login.get.Last_Search_Prod = searchCriteria;
            gridControl.ShowLoadingPanel = true;
            updateGrid();
            gridControl.ShowLoadingPanel = false;
        }


        private void updateGrid() {
            // A new source on each search restarts paging at the first block; it is disposed when
            // the window unloads.
            var source = new DevExpress.Xpf.Data.InfiniteSource {
                ElementType = typeof(Entity.Produto)
            };
            Unloaded += (o, e) => source.Dispose();
            source.FetchRows += (o, e) =>
            {
                // Runs once per block the grid asks for, with e.Skip being the number of rows
                // already loaded.
                var result = FetchRows(e);
                e.Result = result.Rows;
                e.HasMoreRows = result.HasMoreRows;
            };
            gridControl.ItemsSource = source;
        }

        private DevExpress.Xpf.Data.FetchRowsResult FetchRows(DevExpress.Xpf.Data.FetchRowsEventArgs e) {

            // The user's Linhas setting is the page size and the grid's current sort gives the
            // order.
            var list = BLL.ProdutoBLL.list(
                                    searchCriteria,
                                    GridProdutoConfigBLL.customOrderBy(e),
                                    e.Skip,
                                    Entity.Login.get.User.Linhas,
                                    configTela.Fields,
                                    listFields,
                                    superBuscaProdutoParameter);

            lock (issuesHistory)
                list.ForEach(i => issuesHistory.Add(i));

            object[] rows = list.ToArray();
            // A full page signals more rows: with Linhas 50, a block of 50 asks for another, while
            // 37 ends paging. An exact multiple costs one extra fetch that returns nothing.
            return new DevExpress.Xpf.Data.FetchRowsResult(rows, hasMoreRows: list.Count == Entity.Login.get.User.Linhas);
        }

        /// <summary>
        /// With close false the product is loaded but the window stays open.
        /// </summary>
        private void selectedRowDataGrid(bool close = true) {
            try {
                selecionaRegistro();

                if (close) {
                    DialogResult = true;
                    this.Hide();
                }

            } catch (Util.Exceptions.ExceptionFP exFP) {
                bStatus.Content = exFP.getExceptionMessage();
            } catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void selecionaRegistro() {
            try {
                // Exactly one selected row is required; zero or several rows raise the message.
                if (!(gridControl.View.Grid.GetSelectedRowHandles().Length == 1))
                    throw new Util.Exceptions.ExceptionFP("Selecione ao menos um registro.");

                string cod = gridControl.getValueFromRow<string>(tableView1, "Codigo", rowIndex: -1);

                // The product is reloaded through ProdutoBLL by its code rather than taken from
                // the grid row object.
                selectedObject = BLL.ProdutoBLL.get(cod);
            } catch (Exception) {
                throw;
            }
        }

        #region FORM_KEY_DOWN

        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e) {
            // Enter searches and reselects the text so the next query can be typed over it.
            if (e.Key == System.Windows.Input.Key.Return) {
                callBuscar();
                txtBuscar.selectAllAndFocus();
            } else if (e.Key == System.Windows.Input.Key.Down) {
                gridControl.Focus();
                this.gridControl.View.MoveFirstRow();
                gridControl.SelectItem(0);
                e.Handled = true;
            } else if (e.Key == System.Windows.Input.Key.F3) {
                txtBuscar.Focus();
                txtBuscar.SelectAll();
            } else if (e.SystemKey == System.Windows.Input.Key.G && System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Alt) {
                callOpenConfiguracao();
            } else if (e.Key == System.Windows.Input.Key.F9) {
                superBuscaOpenWindow();
            }
        }

        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e) {
            // Enter in the grid confirms the current row and hides the window.
            if (e.Key.Equals(Key.Return)) {
                selectedRowDataGrid();
            } else if (e.Key.Equals(Key.F3)) {
                txtBuscar.Focus();
                txtBuscar.SelectAll();
            } else if (e.SystemKey == Key.G && Keyboard.Modifiers == ModifierKeys.Alt) {
                callOpenConfiguracao();
            } else if (e.Key == Key.F9) {
                superBuscaOpenWindow();
            }
        }

        private void superBuscaOpenWindow() {
            // The field selection and search text are refreshed first so the grid rebuilt after
            // the dialog uses current values.
            fillFieldsForSearch();

            searchCriteria = txtBuscar.getStringValue().isNotEmpty() ? txtBuscar.EditValue.ToString() : string.Empty;

            try {
                using (ProdutoUIs.ProdutoSearchUISuperBusca win = new ProdutoUIs.ProdutoSearchUISuperBusca(superBuscaProdutoParameter)) {
                    win.ShowDialog();
                    // updateGrid, not callBuscar, so the saved last search is left unchanged.
                    updateGrid();
                }
            } catch (Exception ex) {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        #endregion FORM_KEY_DOWN

        #endregion METHODS

        private void btnFechar_Click(object sender, RoutedEventArgs e) => this.Close();

        private void btnSelecoinar_Click(object sender, RoutedEventArgs e) => selectedRowDataGrid();

        /// <summary>
        /// Window-level shortcuts; F6 opens details only while the details button is visible.
        /// </summary>
        private void DXWindow_KeyDown(object sender, KeyEventArgs e) {
            try {
                if (e.Key.Equals(Key.F3))
                    txtBuscar.selectAllAndFocus();
                else if (e.SystemKey.Equals(Key.G) && Keyboard.Modifiers.Equals(ModifierKeys.Alt))
                    callOpenConfiguracao();
                else if (e.Key.Equals(Key.F9))
                    superBuscaOpenWindow();
                else if (e.Key == Key.F6 && btnDetalhes.Visibility.Equals(Visibility.Visible))
                    callDetalhesProduto();
            } catch (Util.Exceptions.ExceptionFP exFP) {
                bStatus.Content = exFP.getExceptionMessage();
            } catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void callOpenConfiguracao() {
            try {
                ProdutoUIs.ProdutoSearchUIConfig win = new ProdutoUIs.ProdutoSearchUIConfig(windowsType) { Owner = this };
                win.ShowDialog();
            } catch (Util.Exceptions.ExceptionFP exFp) {
                bStatus.Content = exFp.getExceptionMessage();
            } catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void callDetalhesProduto() {
            try {
                // In PDV mode with details enabled, details open directly. Otherwise the user
                // needs the permission, or a password release through the sale window; without a
                // sale window this counts as refused.
                if (windowsType.Equals(Produto_Search_Config.WINDOWS_PROD_SEARCH.PDV) && Login.get.PDV.HabilitarDetalhesProdutosInicial)
                    detalhesProdutos();
                else if (CommonBLL.valPermissaoBool(Tela.Consulta_Detalhes_Produtos, Tipo.Adicionar) || (vendaUI?.callLiberarPassword(Tela.Consulta_Detalhes_Produtos, Tipo.Adicionar) ?? false))
                    detalhesProdutos();
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void detalhesProdutos() {
            try {
                // Uses the same single-row check, so details fail with the same message when no
                // single row is selected; the window is modeless.
                selecionaRegistro();

                var win = new ProdutoUIs.ProdutoSearchUIDetalhes(selectedObject);
                win.Show();
            } catch (Exception) {
                throw;
            }
        }

        private void gcProduto_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e) {
            try {
                // Locked so formatting never reads issuesHistory while a fetch is adding to it.
                lock (issuesHistory)
                    GridProdutoConfigBLL.customColumnDisplayText(e, gridControl, issuesHistory);
            } catch (Util.Exceptions.ExceptionFP exFP) {
                bStatus.Content = exFP.getExceptionMessage();
            } catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void tableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e) => selectedRowDataGrid();

        private void btnDetalhes_Click(object sender, RoutedEventArgs e) {
            try {
                callDetalhesProduto();
            } catch (Util.Exceptions.ExceptionFP exFP) {
                bStatus.Content = exFP.getExceptionMessage();
            } catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void fillFieldsForSearch() {
            try {
                // A null EditValue means no field is checked; the message goes to the status bar
                // and listFields keeps its previous value.
                if (cbFields.EditValue is null)
                    throw new Util.Exceptions.ExceptionFP("Informe o campo");

                listFields = cbFields.getIntValues()
                                .Cast<FieldsForSearch>()
                                .ToList();
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void fillCbFields() {
            try {
                ListItemCollection lic = cbFields.Items;
                // One combo item per FieldsForSearch value, showing its description, with its
                // integer as a string for the value.
                var data = Enum.GetValues(typeof(FieldsForSearch))
                    .OfType<FieldsForSearch>()
                    .ToList()
                    .Select(i => new Util.CustomClasses.ItemCombobox {
                        Text = i.toStringDescription(),
                        Value = i.toInt().ToString()
                    })
                    .ToArray();

                lic.AddRange(data);

                // Everything is checked by default; a non-empty saved selection replaces that.
                cbFields.SelectAllItems();

                if (buscaProdutosConfig.FieldsForSearch.Any()) {
                    cbFields.SelectedItems.Clear();
                    cbFields.selectIndexFromStringValues(buscaProdutosConfig.FieldsForSearch.ConvertAll(i => i.ToString()));
                }
            } catch (Exception ex) {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void cbFields_PopupClosed(object sender, ClosePopupEventArgs e) => fillFieldsForSearch();

        private void btnSuperBusca_Click(object sender, RoutedEventArgs e) => superBuscaOpenWindow();

        private void txtBuscar_KeyUp(object sender, KeyEventArgs e) {
            // Search-as-you-type unless the config disables it; Tab, Shift and Caps Lock are
            // ignored so moving focus or changing case does not rerun the query.
            if (!e.Key.Equals(Key.Tab) && !e.Key.Equals(Key.LeftShift) && !e.Key.Equals(Key.RightShift) && !e.Key.Equals(Key.Capital) && !buscaProdutosConfig.NaoBuscarRallenormente)
                callBuscar();
        }
    }
}
