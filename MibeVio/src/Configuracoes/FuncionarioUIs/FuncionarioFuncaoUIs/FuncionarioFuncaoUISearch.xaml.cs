/*
 * Lets the user search employee roles in a paged grid and pick one, which is returned through
 * FuncionarioFuncaoSelecionado. Each search stores the box text in a static filter and binds a
 * fresh InfiniteSource. Its FetchRows handler pulls pages from FuncionarioFuncaoBLL using that
 * filter, the grid's sort order and the user's page size. Enter, a double click or the Select
 * button loads the full record for the chosen row, sets DialogResult and hides the window; Escape
 * or Close leaves without a pick.
 */
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Entity;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Util.Extensions;

namespace MibeVio.Configuracoes.FuncionarioUIs.FuncionarioFuncaoUIs
{
    public partial class FuncionarioFuncaoUISearch : ThemedWindow, IDisposable
    {
        public FuncionarioFuncao FuncionarioFuncaoSelecionado { get; private set; }
        /// <summary>
        /// Static because the static FetchRows reads it; it is shared by every open search window
        /// and holds the text of the latest search.
        /// </summary>
        private static string filtro;

        public FuncionarioFuncaoUISearch(string filtro)
        {
            App.valCurrentUserActive();

            this.InitializeComponent();

            // Starts as an empty entity rather than null, and that is what the caller reads if no
            // row is picked.
            FuncionarioFuncaoSelecionado = new FuncionarioFuncao();
            txtBuscar.EditValue = filtro;
            callBuscar();
        }

        private void callBuscar()
        {
            try
            {
                filtro = txtBuscar.Text;

                // A new source per search makes the grid request its rows again with the new
                // filter instead of keeping pages already loaded.
                InfiniteSource infiniteSource = new InfiniteSource { ElementType = typeof(FuncionarioFuncao) };
                // Each search adds one more Unloaded handler, so every source created here is
                // disposed when the window unloads.
                this.Unloaded += (o, e) => infiniteSource.Dispose();
                infiniteSource.FetchRows += (o, e) =>
                {
                    var result = FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };
                gridControl.ItemsSource = infiniteSource;

                // Queued at ContextIdle so the grid and editors have finished loading. An empty
                // filter puts the cursor back in the box; otherwise the first result is selected
                // if any rows arrived.
                if (txtBuscar.getStringValue().isEmpty())
                {
                    Dispatcher.Invoke(DispatcherPriority.ContextIdle, new Action(delegate
                    {
                        txtBuscar.focusAndSelectAll();
                    }));

                }
                else
                {
                    Dispatcher.Invoke(DispatcherPriority.ContextIdle, new Action(delegate
                    {
                        if (gridControl.VisibleRowCount.isGreaterThanZero())
                            gridControl.selectFirstItem();
                    }));
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            // e.Skip is the number of rows already loaded, and the page size comes from the
            // logged-in user's Linhas setting.
            var list = FuncionarioFuncaoBLL.list(filtro, e.getOrderBy(), e.Skip, Login.get.User.Linhas);
            var rows = list.Cast<object>().ToArray();
            // A full page signals more rows. With Linhas 50, a page of 50 triggers another fetch
            // and a page of 37 ends scrolling; an exact final page of 50 costs one extra fetch
            // that comes back empty.
            return new FetchRowsResult(rows, list.Count.Equals(Login.get.User.Linhas), null);
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            callBuscar();
        }

        private void selectedRowDataGrid()
        {
            try
            {
                // Reloads the record by the row's key so the caller gets the full entity rather
                // than the grid row; Hide keeps the window object alive so the caller can still
                // read the property.
                FuncionarioFuncaoSelecionado = FuncionarioFuncaoBLL.get(gridControl.getIdeFromSelectedItemAndValidateRow());
                DialogResult = true;
                Hide();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtBuscar_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                callBuscar();
            else if (e.Key.Equals(Key.Down))
                gridControl.selectFirstItem();
        }

        private void tableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            selectedRowDataGrid();
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnSelecionar_Click(object sender, RoutedEventArgs e)
        {
            selectedRowDataGrid();
        }

        public void Dispose() { }

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Escape))
                this.Close();
        }

        private void gridControl_KeyUp(object sender, KeyEventArgs e)
        {
            // Up on the first row (handle 0) sends focus back to the search box, the reverse of
            // Down in txtBuscar_KeyUp.
            if (e.Key.Equals(Key.Up) && tableView1.FocusedRowHandle.isZero())
                txtBuscar.Focus();
            else if (e.Key.Equals(Key.Return))
                selectedRowDataGrid();
        }
    }
}
