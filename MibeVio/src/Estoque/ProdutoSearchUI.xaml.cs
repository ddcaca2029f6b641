/*
 * Runs a product search dialog: text typed in txtBuscar, limited to the fields ticked in cbFields,
 * is sent page by page to BLL.ProdutoBLL.list through a DevExpress InfiniteSource bound to
 * gcProduto. The constructor loads the screen's grid settings and the branch's search settings,
 * which must exist before the field combo and grid are built. Callers read the outcome after the
 * dialog returns: either selectedObject (after Hide) or produtosSelecionados with retornouLista
 * set (after Close). Errors from any action are caught and shown in bStatus.
 */
using DevExpress.Xpf.Bars;
using Entity;
using System;
using Entity.Configs;
using Util.Exceptions;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Util;
using Util.Extensions;
using System.Collections.ObjectModel;
using MibeVio.Estoque.ProdutoUIs;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Data;
using Key = System.Windows.Input.Key;
using DevExpress.Xpf.Grid;
using ConstantManager;
using Entity.Parameter;
using Enumerators = Util.Enumerators;

namespace MibeVio.Estoque
{
    public partial class ProdutoSearchUI : ThemedWindow, IDisposable
    {
        /// <summary>
        /// Set to an empty Produto in the constructor; replaced by the loaded product when a row is
        /// chosen.
        /// </summary>
        public Produto selectedObject { get; private set; }
        /// <summary>
        /// Filled only by the include-all and include-selected actions, which also set
        /// retornouLista.
        /// </summary>
        public List<Produto> produtosSelecionados = new List<Produto>();
        public bool retornouLista { get; private set; }
        public virtual System.Collections.ObjectModel.ObservableCollection<ProdutoWrapper> items { get; set; }

        /// <summary>
        /// Fields the text is matched against; left unchanged when cbFields has no selection.
        /// </summary>
        private List<Enumerators.FieldsForSearch> listFields = new List<Enumerators.FieldsForSearch>();
        /// <summary>
        /// Grows with every product fetched for the grid and is never cleared; the fetch handler
        /// and the display-text handler both lock it.
        /// </summary>
        private HashSet<Produto> issuesHistory = new HashSet<Produto>();

        public SuperBuscaProdutoParameter superBuscaProdutoParameter = new SuperBuscaProdutoParameter(false, false, false, false);

        private Produto_Search_Config.WINDOWS_PROD_SEARCH  windowsType;
        public BuscaProdutosConfig buscaProdutosConfig = new BuscaProdutosConfig();

        /// <summary>
        /// A null superBuscaProdutoParameter keeps the default, an empty filtro falls back to the
        /// last search, and retornaListaProdutos shows the include ribbon group.
        /// </summary>
        public ProdutoSearchUI(string filtro, SuperBuscaProdutoParameter superBuscaProdutoParameter, Produto_Search_Config.WINDOWS_PROD_SEARCH tela = default(Produto_Search_Config.WINDOWS_PROD_SEARCH), bool retornaListaProdutos = false)
        {
            ThemeManager.SetThemeName(this, Login.get.User.getTheme());

            InitializeComponent();

            windowsType = tela;

            configTela = BLL.Configs.Produto_Search_ConfigBLL.get(windowsType);
            // Branch code 1 is used when no branch is logged in.
            buscaProdutosConfig = BLL.Configs.BuscaProdutoConfigBLL.get(Login.get.Filial?.Codigo ?? 1, windowsType);

            fillCbFields();

            if (superBuscaProdutoParameter != null) this.superBuscaProdutoParameter = superBuscaProdutoParameter;

            retornouLista = false;

            selectedObject = new Produto();

            // Reusing Login.get.Last_Search_Prod reruns the previous search when the window opens
            // with no filter.
            if (filtro.isEmpty())
                filtro = Login.get.Last_Search_Prod;

            txtBuscar.Text = filtro;

            txtBuscar.Focus();

            configureGrid();

            rpgIncluir.IsVisible = retornaListaProdutos;

            if (filtro.isNotEmpty())
                callBuscar();
        }

        private void configureGrid()
        {
            try
            {
                // estoqueComposicao is passed by ref, so this call may set it.
                BLL.GridConfig.GridProdutoConfigBLL.configureGrid(configTela, ref estoqueComposicao, gcProduto);
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }

        // ___________________________________________ OPERACOES ________________________________________________
        #region Operacoes
        private void selecionarProduto()
        {
            // Reads the "Ide" column of the selected row and loads the full product from it.
            var value = gcProduto.getIdeFromSelectedItemAndValidateRow("Ide");
            selectedObject = BLL.ProdutoBLL.get(value);

            // A Codigo of 0 is taken to mean the lookup found nothing; callers catch the exception
            // and show it in the status bar.
            if (selectedObject.Codigo.Equals(0))
            {
                throw new ExceptionFP("Produto não encontrado");
            }
        }

        private void callBuscar()
        {
            try
            {
                // If no field is selected this only writes a status message, and the search still
                // runs with the previous field list.
                getFieldsForSearch();

                // Stored in a static field, so every instance of this window shares the same
                // criteria.
                searchCriteria = txtBuscar.getStringValue();

                Login.get.Last_Search_Prod = searchCriteria;

                updateGrid();
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }

        private void updateGrid()
        {
            // A new source replaces the grid's old one on every search, so the grid restarts from
            // the first page.
            var source = new InfiniteSource() { ElementType = typeof(Produto), AreSourceRowsThreadSafe = true };

            Unloaded += (o, e) => source.Dispose();

            source.FetchRows += (o, e) =>
            {
                // Each time the grid scrolls past its loaded rows, FetchRows loads the next page.
                FetchRowsResult e_Result = FetchRows(e);
                e.Result = e_Result.Rows;
                e.HasMoreRows = e_Result.HasMoreRows;
            };

            gcProduto.ItemsSource = source;
        }

        private static string searchCriteria;

        private FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            // Page size is the user's Linhas setting, or 50 without a user; e.Skip is the number
            // of rows already loaded.
            List<Produto> searchProdutosResult = BLL.ProdutoBLL.list(
              searchCriteria, BLL.GridConfig.GridProdutoConfigBLL.customOrderBy(e),
              e.Skip, Login.get.User?.Linhas ?? 50,
              configTela.Fields, listFields, superBuscaProdutoParameter);

            lock (issuesHistory)
                searchProdutosResult.ForEach(i => issuesHistory.Add(i));


            object[] data = searchProdutosResult.ToArray();
            // More rows are reported only when the page came back full: with 50 rows per page, 50
            // results ask for another page at Skip 50, while 37 results end the scroll.
            return new FetchRowsResult(data, searchProdutosResult.Count == (Login.get.User?.Linhas ?? 50), null);
        }


        /// <summary>
        /// Open SuperBusca Windows.
        /// </summary>
        private void superBuscaOpenWindow()
        {
            getFieldsForSearch();

            // Unlike callBuscar, this does not update Last_Search_Prod.
            searchCriteria = txtBuscar.getStringValue().isNotEmpty() ? txtBuscar.EditValue.ToString() : string.Empty;

            try
            {
                // The dialog receives the same superBuscaProdutoParameter object that FetchRows
                // later passes to the search, and the grid is reloaded once the modal dialog
                // closes.
                using (var produtoSearchUISuperBusca = new ProdutoSearchUISuperBusca(superBuscaProdutoParameter))
                {
                    produtoSearchUISuperBusca.ShowDialog();

                    updateGrid();
                }
            }
            catch (Exception e)
            {
                bStatus.Content = e.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Selection a row from data grid and close windows.
        /// </summary>
        private void selectedRowDataGrid()
        {
            try
            {
                selecionarProduto();
                // Setting DialogResult before hiding lets the caller of ShowDialog read true and
                // then selectedObject.
                DialogResult = true;
                Hide();
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }

        private void txtBuscar_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
                callBuscar();
            else if (e.Key == System.Windows.Input.Key.Down)
            {
                // Down arrow moves from the search box to the first grid row; marking it handled
                // keeps the text editor from also acting on the key.
                gcProduto.Focus();

                gcProduto.View.MoveFirstRow();

                gcProduto.SelectItem(0);

                e.Handled = true;
            }
        }

        private void incluirTodos()
        {
            try
            {
                // Instead of reading loaded pages, this reruns the current criteria and fields
                // with skip 0, row count 0 and no ordering, so rows not yet scrolled into the grid
                // are included.
                produtosSelecionados = BLL.ProdutoBLL.list(
                searchCriteria, string.Empty,
                0, 0,
                configTela.Fields, listFields, superBuscaProdutoParameter);

                retornouLista = true;
                DialogResult = true;
                Close();
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }

        private void incluirSelecionados()
        {
            try
            {
                // Selected rows are read through the view's grid handles, so only rows already
                // loaded in the grid can be included.
                if (tableView1.Grid.GetSelectedRowHandles().Length.Equals(0))
                    throw new ExceptionFP("Selecione um registro");

                produtosSelecionados = new List<Produto>();
                foreach (int rowHandle in tableView1.Grid.GetSelectedRowHandles())
                    produtosSelecionados.Add((Produto)gcProduto.GetRow(rowHandle));

                retornouLista = true;
                DialogResult = true;
                Close();
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }

        private void callOpenConfiguracao()
        {
            try
            {
                var produtoSearchUIConfig = new ProdutoSearchUIConfig(windowsType) { Owner = this };
                produtoSearchUIConfig.ShowDialog();
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }

        #endregion Operacoes


        #region Grid
        private void gcProduto_CustomColumnDisplayText(object sender, DevExpress.Xpf.Grid.CustomColumnDisplayTextEventArgs e)
        {
            try
            {
                // The lock is needed because FetchRows may add to issuesHistory while the grid
                // formats cells.
                lock (issuesHistory)
                    BLL.GridConfig.GridProdutoConfigBLL.customColumnDisplayText(e, gcProduto, issuesHistory);
            }
            catch (Exception exe)
            {
                bStatus.Content = exe.getExceptionMessage();
            }

            
        }

        private void tableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e) => selectedRowDataGrid();
        private void callDetalhesProduto()
        {
            try
            {
                selecionarProduto();
                var produtoSearchUIEstoque = new ProdutoSearchUIDetalhes(selectedObject, true);
                produtoSearchUIEstoque.Show();
            }
            catch (Exception e)
            {
                bStatus.Content = e.getCompleteExceptionMessage();
            }
        }

        private void gcProduto_KeyUp(object sender, KeyEventArgs e)
        {
            // Return on the grid confirms the selection and F3 returns to the search box with its
            // text selected.
            if (e.Key == Key.Return)
                selectedRowDataGrid();

            else if (e.Key == Key.F3)
            {
                txtBuscar.Focus();
                txtBuscar.SelectAll();
            }
        }

        #endregion

        #region Buttons

        /// <summary>
        /// Reloads with the stored criteria and field list; it does not reread the search box or
        /// the combo.
        /// </summary>
        private void CbFields_KeyUp(object sender, KeyEventArgs e) { if (e.Key.Equals(Key.Return)) updateGrid(); }

        private void cbFields_PopupClosed(object sender, DevExpress.Xpf.Editors.ClosePopupEventArgs e) => getFieldsForSearch();

        private void getFieldsForSearch()
        {
            try
            {
                if (cbFields.EditValue == null)
                    throw new ExceptionFP("Informe o campo");

                // Combo values hold each enum's integer as text, so they map straight back to
                // FieldsForSearch.
                listFields = cbFields.getIntValues().Cast<Enumerators.FieldsForSearch>().ToList();
            }
            catch (Exception ee)
            {
                bStatus.Content = ee.getExceptionMessage();
            }
            
        }

        private void fillCbFields()
        {
            try
            {
                var items = cbFields.Items;
                // One combo item per FieldsForSearch value, showing its description and storing
                // its integer as text.
                items.AddRange(Enum.GetValues(typeof(Enumerators.FieldsForSearch)).OfType<Enumerators.FieldsForSearch>().ToList().Select(i => new Util.CustomClasses.ItemCombobox()
                {
                    Text = i.toStringDescription(),
                    Value = i.toInt().ToString()
                }).ToArray());

                // All fields start selected; a saved field list in buscaProdutosConfig replaces
                // that selection.
                cbFields.SelectAllItems();

                if (buscaProdutosConfig.FieldsForSearch.Any())
                {
                    cbFields.SelectedItems.Clear();
                    cbFields.selectIndexFromStringValues(buscaProdutosConfig.FieldsForSearch.ConvertAll<string>(i => i.ToString()));
                }
            }
            catch (Exception e)
            {
                bStatus.Content = e.getCompleteExceptionMessage();
            }
        }

        #endregion

        #region Botão_BARMANAGER

        private void biSelecionar_ItemClick(object sender, ItemClickEventArgs e) => selectedRowDataGrid();

        private void biDetalhe_ItemClick(object sender, ItemClickEventArgs e) => callDetalhesProduto();

        private void biSuperBusca_ItemClick(object sender, ItemClickEventArgs e) => superBuscaOpenWindow();

        private void biConfigurar_ItemClick(object sender, ItemClickEventArgs e) => callOpenConfiguracao();

        private void biIncluirTodos_ItemClick(object sender, ItemClickEventArgs e) => incluirTodos();

        private void biIncluirSelecao_ItemClick(object sender, ItemClickEventArgs e) => incluirSelecionados();

        #endregion

        #region Eventos_Janela

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Escape))
            {
                // Escape reports false to the caller and hides instead of closing the window.
                DialogResult = false;
                Hide();
            }
        }

        private void ThemedWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // With Alt held WPF reports the letter in SystemKey rather than Key, so Alt+G is
            // checked there.
            if (e.SystemKey.Equals(Key.G) && System.Windows.Input.Keyboard.Modifiers.Equals(ModifierKeys.Alt))
                callOpenConfiguracao();

            else if (e.Key.Equals(Key.F3))
                txtBuscar.selectAllAndFocus();

            else if (e.Key.Equals(Key.F6))
                callDetalhesProduto();

            else if (e.Key.Equals(Key.F9))
                superBuscaOpenWindow();
        }

        #endregion

        #region Dispose
        public void Dispose()
        { }
        #endregion

        private void biBuscar_ItemClick(object sender, ItemClickEventArgs e) => callBuscar();

        private void txtBuscar_KeyUp(object sender, KeyEventArgs e)
        {
            // Searches as the user types, skipping Tab, Shift and Caps Lock, unless
            // NaoBuscarRallenormente is set in the branch's search settings.
            if (!e.Key.Equals(Key.Tab) && !e.Key.Equals(Key.LeftShift) && !e.Key.Equals(Key.RightShift) && !e.Key.Equals(Key.Capital) && !buscaProdutosConfig.NaoBuscarRallenormente)
                callBuscar();
        }

        #region Configuração_Tela
        /// <summary>
        /// Loaded in the constructor and used both to build the grid columns and to pass the result
        /// fields to each search.
        /// </summary>
        private Produto_Search_Config configTela = null;
        private bool estoqueComposicao = false;
        #endregion
    }
}
