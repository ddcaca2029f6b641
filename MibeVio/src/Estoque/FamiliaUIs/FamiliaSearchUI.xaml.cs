/*
 * Lets the user search Familia records in a paged grid and pick one; the caller reads the pick
 * from selectedObject after the window hides. The search text is copied into the static
 * searchCriteria, and each InfiniteSource fetch reads it, asking FamiliaBLL.list for a page of
 * Login.get.User.Linhas rows starting at the grid's Skip offset. Picking a row reads the first
 * column of the single selected row as the code and reloads that record through FamiliaBLL.get.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using BLL;
using Entity;
using Util.Exceptions;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Bars;

namespace MibeVio.Estoque.FamiliaUIs
{
    public partial class FamiliaSearchUI : DevExpress.Xpf.Core.DXWindow, IDisposable
    {
        /// <summary>
        /// Static, so all instances of this window share it; the static FetchRows reads it on every
        /// page request.
        /// </summary>
        private static string searchCriteria;
        public Familia selectedObject { get; private set; }

        public FamiliaSearchUI(string filtro)
        {
            App.valCurrentUserActive();
            InitializeComponent();
            // Starts as an empty Familia, so callers get a non-null object even when nothing is
            // picked.
            this.selectedObject = new Familia();
            txtBuscar.Text = filtro;
            this.txtBuscar.Focus();
            // A non-empty filter searches at once; a null filtro would make Length throw here.
            if (filtro.Length > 0)
                callBuscar();
        }

        public void Dispose()
        {
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            callBuscar();
        }

        private void callBuscar()
        {
            if (txtBuscar.EditValue == null)
                searchCriteria = string.Empty;
            else
                searchCriteria = txtBuscar.EditValue.ToString();
            var sou = new InfiniteSource { ElementType = typeof(Familia) };
            // Every search adds another Unloaded handler, so each source created here is disposed
            // when the window unloads.
            this.Unloaded += (o, e) => sou.Dispose();
            sou.FetchRows += (o, e) =>
            {
                var res = FetchRows(e);
                e.Result = res.Rows;
                e.HasMoreRows = res.HasMoreRows;
            };

            gridControl.ItemsSource = sou;
        }
        private static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            var list = FamiliaBLL.list(searchCriteria, e.getOrderBy(), e.Skip, Login.get.User.Linhas);
            // A full page means more rows may follow: with Linhas 50 and 50 rows returned, the
            // grid asks again with Skip 50, while 30 rows ends paging.
            return new FetchRowsResult(list.ToArray(), list.Count == Login.get.User.Linhas, null);
        }

        private void selectedRowDataGrid()
        {
            try
            {
                if (tableView1.Grid.GetSelectedRowHandles().Length != 1)
                    throw new Util.Exceptions.ExceptionFP("Selecione um registro");

                // The display text of column 0 is parsed as the integer code.
                var id = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();
                
                if(id != null)
                    this.selectedObject = FamiliaBLL.get(int.Parse(id));
                // Hide rather than Close keeps the instance alive so the caller can still read
                // selectedObject.
                this.Hide();
            }
            catch (ExceptionFP ex)
            {
                // ExceptionFP messages, such as the selection message above, go to the status bar,
                // and other exceptions go to a message box.
                this.bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                callBuscar();
        }

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            selectedRowDataGrid();
        }

        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                selectedRowDataGrid();
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnSelecoinar_Click(object sender, RoutedEventArgs e)
        {
            selectedRowDataGrid();
        }
    }
}
