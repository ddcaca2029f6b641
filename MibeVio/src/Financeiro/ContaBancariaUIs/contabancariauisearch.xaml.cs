/*
 * Shows a search window over bank accounts and returns the one the user picks through
 * selectedObject. The search text goes into a static field, and a DevExpress InfiniteSource asks
 * ContaBancariaBLL for pages of Login.get.User.Linhas rows while the grid scrolls. Choosing a row
 * reads its Ide column, loads that account, and hides the window instead of closing it, so the
 * result stays readable.
 */
using BLL;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Entity;
using System;
using System.Windows;
using System.Windows.Input;
using Util.Exceptions;
using DevExpress.Xpf.Data;

namespace MibeVio.Financeiro.ContaBancariaUIs
{
    /// <summary>
    /// Lógica interna para ContaBancariaUISearch.xaml
    /// </summary>
    public partial class ContaBancariaUISearch : DXWindow, IDisposable
    {
        public ContaBancaria selectedObject
        {
            get;
            private set;
        }
        /// <summary>
        /// Shared by all instances; the static FetchRows reads it, so only callBuscar changes what
        /// is searched.
        /// </summary>
        private static string strNome;
        public ContaBancariaUISearch(string filtro)
        {
            // The user's theme is applied before InitializeComponent, so the controls are built
            // with that theme.
            ThemeManager.SetThemeName(this, Login.get.User.getTheme());
            InitializeComponent();
            txtBuscar.Text = filtro;
            // Stays an empty account unless a row is chosen, so callers get that on Escape or
            // Close.
            this.selectedObject = new ContaBancaria();
            if (!string.IsNullOrEmpty(filtro))
            {
                callBuscar();
                gridControl.Focus();
            }
            else
                txtBuscar.Focus();
        }
        static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            var list = ContaBancariaBLL.list(strNome, e.getOrderBy(""), e.Skip, Login.get.User.Linhas, false);
            object[] list2 = list.ToArray();
            // HasMoreRows is true only for a full page; a page of 0 to Linhas−1 rows ends
            // fetching.
            return new FetchRowsResult(list2, (list.Count == Login.get.User.Linhas));
        }
        public void Dispose()
        {
        }
        void callBuscar()
        {
            try
            {
                strNome = txtBuscar.Text;
                InfiniteSource source = new InfiniteSource { ElementType = typeof(ContaBancaria) };
                // Every search makes a new source and subscribes its disposal to Unloaded.
                Unloaded += (o, e) => source.Dispose();
                source.FetchRows += (o, e) =>
                {
                    var result = FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };

                gridControl.ItemsSource = source;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            callBuscar();
        }
        void selectedRowDataGrid()
        {
            try
            {
                // A selection count other than one raises ExceptionFP, which is shown in the
                // status bar.
                if (tableView1.Grid.GetSelectedRowHandles().Length != 1)
                    throw new ExceptionFP("Selecione um registro");
                var ide = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns["Ide"]).ToString();
                // Guid.Parse throws on text that is not a Guid, and the general catch reports that
                // in a message box.
                if (ide != null)
                    selectedObject = ContaBancariaBLL.get(Guid.Parse(ide));
                Hide();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
                return;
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

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e) =>
            selectedRowDataGrid();

        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                selectedRowDataGrid();
        }

        /// <summary>
        /// Closes the window, whereas Escape and a selection only hide it.
        /// </summary>
        private void btnFechar_Click(object sender, RoutedEventArgs e) => Close();

        private void btnSelecoinar_Click(object sender, RoutedEventArgs e) =>
            selectedRowDataGrid();

        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape only hides the window, so selectedObject keeps its current value.
            if (e.Key == Key.Escape)
                Hide();
        }
    }
}
