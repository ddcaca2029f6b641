/*
 * Lets the user search Classe records by a text filter in a paged grid and pick one, exposing the
 * choice through selectedObject. A search copies the filter into the static searchCriteria and
 * binds a new DevExpress InfiniteSource. That source's FetchRows handler calls the static
 * FetchRows, which pages through ClasseBLL.list using that criterion. Choosing a row by
 * double-click, Enter or the select button loads the full record and hides the window.
 */
using BLL;
using DevExpress.Xpf.Core;
using Entity;
using System;
using System.Windows;
using System.Windows.Input;
using Util.Exceptions;
using static MibeVio.App;

namespace MibeVio.Estoque.ClasseUIs
{
    public partial class ClasseSearchUI : IDisposable
    {
        public Classe selectedObject { private set; get; }
        private static String searchCriteria;
        public void Dispose()
        {
        }

        public ClasseSearchUI(string filtro)
        {
            valCurrentUserActive();
            InitializeComponent();
            // selectedObject starts as an empty Classe, so it is not null even when the window is
            // closed without a choice.
            selectedObject = new Classe();
            txtBuscar.Text = filtro;
            gridControl.ShowLoadingPanel = false;
            txtBuscar.Focus();
            // A non-empty initial filter runs the search at once; an empty one leaves the grid
            // unbound until the user searches.
            if (filtro.Length > 0)
                callBuscar();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            callBuscar();
        }

        void callBuscar()
        {
            if (txtBuscar.EditValue == null)
                searchCriteria = string.Empty;
            else
                searchCriteria = txtBuscar.EditValue.ToString();

            var source = new DevExpress.Xpf.Data.InfiniteSource { ElementType = typeof(Classe) };

            Unloaded += (o, e) => source.Dispose();
            source.FetchRows += (o, e) =>
            {
                var result = FetchRows(e);
                e.Result = result.Rows;
                e.HasMoreRows = result.HasMoreRows;
            };
            // Each search replaces the grid's source, so paging starts again from the first row
            // with the new criterion.
            gridControl.ItemsSource = source;
        }

        static DevExpress.Xpf.Data.FetchRowsResult FetchRows(DevExpress.Xpf.Data.FetchRowsEventArgs e)
        {
            // Pages are Login.get.User.Linhas rows long, starting at e.Skip. A full page signals
            // more rows: with Linhas 50, a fetch returning 50 rows asks for another page at Skip
            // 50, and one returning 12 ends the list.
            var rows = ClasseBLL.list(searchCriteria, e.getOrderBy(), e.Skip, Login.get.User.Linhas);
            var rowsResult = rows.ToArray();
            return new DevExpress.Xpf.Data.FetchRowsResult(rowsResult, rows.Count == Login.get.User.Linhas, null);
        }

        void selectedRowDataGrid()
        {
            try
            {
                if (gridControl.GetSelectedRowHandles().Length != 1)
                    throw new ExceptionFP("Selecione um registro");
                // The code is taken from the first column's display text of the single selected
                // row and parsed back to int.
                string Codigo = gridControl.GetCellDisplayText(int.Parse(
                        gridControl.GetSelectedRowHandles().GetValue(0).ToString()),
                        gridControl.Columns[0]).ToString();
                if (Codigo != null)
                    selectedObject = ClasseBLL.get(int.Parse(Codigo));
                // Hide rather than Close keeps the window instance, and selectedObject with it,
                // available after the choice.
                this.Hide();
            }
            catch (ExceptionFP i)
            {
                bStatus.Content = i.getExceptionMessage();
            }
            catch (Exception i)
            {
                MessageBox.Show(i.getExceptionMessage());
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
