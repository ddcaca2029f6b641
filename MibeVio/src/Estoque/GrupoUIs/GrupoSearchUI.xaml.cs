/*
 * Lookup dialog for picking one Grupo. The typed filter is copied into a static criteria field,
 * and a DevExpress InfiniteSource pages rows from GrupoBLL.list on demand. A double-click, Enter
 * in the grid or the select button loads the chosen record into selectedObject and hides the
 * window. A non-empty filter passed to the constructor runs the search at once.
 */
using Entity;
using System;
using System.Windows;
using BLL;
using DevExpress.Xpf.Printing;
using Util;
using Util.Exceptions;
using static Entity.Keys;

namespace MibeVio.Estoque.GrupoUIs
{
    public partial class GrupoSearchUI : IDisposable
    {
        /// <summary>
        /// Starts as an empty Grupo and is replaced only when a row is chosen successfully.
        /// </summary>
        public Grupo selectedObject { get; private set; }

        /// <summary>
        /// Static, so it is shared by every instance; the static FetchRows reads it for each page
        /// it loads.
        /// </summary>
        private static string searchCriteria;
        public GrupoSearchUI(string filtro)
        {
            App.valCurrentUserActive(TIPO_SERIAL.NumeroSerieHD);
            InitializeComponent();
            selectedObject = new Grupo();
            txtBuscar.Text = filtro;
            txtBuscar.Focus();
            // filtro must not be null, since its Length is read here.
            if (filtro.Length > 0) callBuscar();
        }
        public void Dispose()
        {
            
        }
        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            callBuscar();
        }

        void callBuscar()
        {
            // An empty box searches with an empty string.
            if (txtBuscar.EditValue == null)
                searchCriteria = string.Empty;
            else
                searchCriteria = txtBuscar.EditValue.ToString();
            var source = new DevExpress.Xpf.Data.InfiniteSource { ElementType = typeof(Grupo) };
            // Disposing the source when the window unloads ends its background fetching.
            Unloaded += (o, e) => { source.Dispose(); };
            source.FetchRows += (o, e) =>
            {
                var res = FetchRows(e);
                e.Result = res.Rows;
                e.HasMoreRows = res.HasMoreRows;
            };
            // Rows are not loaded here; the grid raises FetchRows as it scrolls.
            gridControl.ItemsSource = source;
        }
        private static DevExpress.Xpf.Data.FetchRowsResult FetchRows(DevExpress.Xpf.Data.FetchRowsEventArgs e)
        {
            // Skip is the number of rows already loaded, and the page size is the user's Linhas
            // setting.
            System.Collections.Generic.List<Grupo> modelList = GrupoBLL.list(searchCriteria, e.getOrderBy(), e.Skip, Entity.Login.get.User.Linhas);
            object[] data = modelList.ToArray();
            // A full page means more rows may exist. With Linhas 50, a page of 50 asks for another
            // page, while 30 stops paging.
            var res = new DevExpress.Xpf.Data.FetchRowsResult(data, modelList.Count == Entity.Login.get.User.Linhas, null);
            return res;
        }

        void selectedRowDataGrid()
        {
            try
            {
                // Exactly one selected row is required; ExceptionFP goes to the status bar below.
                if (!(gridControl.GetSelectedRowHandles().Length == 1))
                    throw new ExceptionFP("Selecione um registro");
                // The code is read from the first grid column's display text and must parse as an
                // int.
                string codigo = gridControl.GetCellDisplayText(int.Parse(gridControl.GetSelectedRowHandles().GetValue(0).ToString()), gridControl.Columns[0]).ToString();
                if (codigo != null)
                    selectedObject = GrupoBLL.get(int.Parse(codigo));
                // The window is hidden rather than closed, so selectedObject stays readable on the
                // instance.
                Hide();
            }
            catch (ExceptionFP exc)
            {
                bStatus.Content = exc.getExceptionMessage();
            }
            catch (Exception exc)
            {
                // Any other failure, such as a parse error, is shown in a message box instead of
                // the status bar.
                MessageBox.Show(exc.getExceptionMessage());
            }
        }

        private void gridControl_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            selectedRowDataGrid();
        }

        private void gridControl_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if(e.Key == System.Windows.Input.Key.Return)
                selectedRowDataGrid();
        }

        private void txtBuscar_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
                callBuscar();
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
