/*
 * Lets the user search active card administrators in a DevExpress grid that loads rows page by
 * page through an InfiniteSource. callBuscar stores the search text in a static field, which the
 * static FetchRows reads on every page request, together with the grid's ordering, its skip count
 * and the user's page size. Choosing exactly one row loads the full record into selectedObject and
 * hides the window so the caller can read it. Enter searches or selects, Down moves from the
 * search box into the grid, Up on the first row moves back, and Escape closes.
 */
using Entity;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using Util.Exceptions;
using Util.Extensions;
using static Entity.Extensions;

namespace MibeVio.Financeiro.RecebiveisUIs.AdministradoraCartaoUIs
{
    public partial class AdministradoraCartaoUI_Search : IDisposable
    {
        /// <summary>
        /// The constructor sets this to an empty record, so callers read a non-null object when
        /// nothing was chosen.
        /// </summary>
        public AdministradoraCartao selectedObject { get; private set; }
        public AdministradoraCartaoUI_Search(string filtro)
        {
            ThemeManager.SetThemeName(this, Login.get.User.getTheme());
            InitializeComponent();
            txtBuscar.Text = filtro;
            selectedObject = new AdministradoraCartao();
            gridControl.ShowLoadingPanel = false;
            // The first search runs at once, using the filter passed in by the caller.
            callBuscar();
            if (filtro.isEmpty())
                txtBuscar.focusAndSelectAll();
        }
        public void Dispose() { }

        /// <summary>
        /// FetchRows is static, so the current criterion reaches it through this static field; each
        /// callBuscar changes the filter that later page requests use.
        /// </summary>
        private static string searchCriteria;
        private void callBuscar()
        {
            searchCriteria = txtBuscar.EditValue?.ToString() ?? string.Empty;
            var source = new DevExpress.Xpf.Data.InfiniteSource()
            {
                ElementType = typeof(AdministradoraCartao)
            };
            // Every search builds a new source and adds its own Unloaded handler to dispose it.
            Unloaded += (o, e) => source.Dispose();
            source.FetchRows += (o, e) =>
            {
                var result = FetchRows(e);
                e.Result = result.Rows;
                e.HasMoreRows = result.HasMoreRows;
            };
            gridControl.ItemsSource = source;
        }

        private static DevExpress.Xpf.Data.FetchRowsResult FetchRows(DevExpress.Xpf.Data.FetchRowsEventArgs e)
        {
            var rows = BLL.AdministradoraCartaoBLL.listOnlyAtivos(searchCriteria,e.getOrderBy(),e.Skip, Login.get.User.Linhas);
            // A full page signals that more rows may follow: with Linhas 50, 50 rows returned lead
            // to another fetch, while 37 end the list.
            return new DevExpress.Xpf.Data.FetchRowsResult(rows.ToArray(), rows.Count == Login.get.User.Linhas);
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e) => callBuscar();

        private void selectedRowDataGrid()
        {
            try
            {
                if (gridControl.GetSelectedRowHandles().Length != 1)
                    throw new ExceptionFP("Selecione um registro");
                // The first grid column's display text of the single selected row is parsed as the
                // integer code.
                String ide = gridControl.GetCellDisplayText(int.Parse(gridControl.GetSelectedRowHandles().GetValue(0).ToString()), gridControl.Columns[0]).ToString();
                if (ide != null)
                    selectedObject = BLL.AdministradoraCartaoBLL.get(int.Parse(ide));
                // Hide rather than Close, which keeps the window so the caller can read
                // selectedObject.
                Hide();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void gridControl_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e) => selectedRowDataGrid();
        private void btnFechar_Click(object sender, RoutedEventArgs e) => Close();
        private void btnSelecoinar_Click(object sender, RoutedEventArgs e) => selectedRowDataGrid();

        private void DXWindow_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Escape))
                Close();
        }
        private void txtBuscar_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                callBuscar();
            else
              if (e.Key.Equals(Key.Down))
            {
                gridControl.Focus();
                gridControl.View.MoveFirstRow();
                gridControl.SelectItem(0);
                e.Handled = true;
            }
        }
        #region FiltroGrid
        private void gridControl_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Return))
                    selectedRowDataGrid();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Up))
                    if (tableView1.FocusedRowHandle.isZero())
                        txtBuscar.Focus();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }
        #endregion
    }
}
