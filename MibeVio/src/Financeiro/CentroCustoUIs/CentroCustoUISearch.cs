/*
 * Searches cost centres and lets the user pick one. The typed filter is stored in a static field
 * that the static FetchRows reads. Each search binds the grid to a new InfiniteSource, which pulls
 * pages of one user-configured size. Picking a row (double-click, Enter or the select button)
 * reloads that record by its Ide into selectedObject and hides the window, so the caller can read
 * the result afterwards.
 */
using DevExpress.Xpf.Core;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using Entity;
using BLL;
using Entity.Fields;
using Util.Extensions;
using DevExpress.Xpf.Data;
using System.Collections.Generic;

namespace MibeVio.Financeiro.CentroCustoUIs
{
    public partial class CentroCustoUISearch : ThemedWindow, IDisposable
    {
        /// <summary>
        /// Starts as an empty entity, so a caller gets a zero-code object if the window closes
        /// without a pick.
        /// </summary>
        public CentroCusto selectedObject { get; private set; }
        /// <summary>
        /// Static because the static FetchRows reads it. A new search rebinds the grid to a new
        /// source that fetches with this value.
        /// </summary>
        private static string searchCriteria;
        private bool filtraInativos;

        public CentroCustoUISearch(string filtro, bool ignoraInativos = false)
        {
            App.valCurrentUserActive();

            //-------------------------------------------------------------------

            InitializeComponent();
            selectedObject = new CentroCusto();
            txtBuscar.EditValue = filtro;
            filtraInativos = ignoraInativos;
            gridControl.ShowLoadingPanel = false;
            txtBuscar.Focus();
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
            // Blank text searches with an empty criterion, and otherwise the raw EditValue is
            // used.
            if (txtBuscar.Text.isEmpty()) searchCriteria = string.Empty;
            else searchCriteria = txtBuscar.EditValue.ToString();
            var source = new InfiniteSource() { ElementType = typeof(CentroCusto) };
            // Each call adds its own Unloaded handler, so every source created during the window's
            // life is disposed when it unloads.
            Unloaded += (object o, RoutedEventArgs e) => { source.Dispose(); };
            source.FetchRows += (object o, FetchRowsEventArgs e) =>
            {
                FetchRowsResult rowsresult = FetchRows(e);
                e.Result = rowsresult.Rows;
                e.HasMoreRows = rowsresult.HasMoreRows;
            };
            gridControl.ItemsSource = source;
        }

        private static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            List<CentroCusto> list = CentroCustoBLL.listSearch(searchCriteria, e.getOrderBy(""), e.Skip, Login.get.User.Linhas);
            object[] rows = list.ToArray();
            // A full page signals that more rows may exist. With Linhas = 50, 50 rows returned
            // asks the grid for another page at Skip 50, while 37 returned ends the scrolling.
            bool hasMoreRows = list.Count == Login.get.User.Linhas;
            return new FetchRowsResult(rows, hasMoreRows);
        }

        private void selectedRowDataGrid()
        {
            try
            {
                // Any exception from this check or from the lookup below is shown in the status
                // bar and a message box, and the window stays open.
                gridControl.validSelectedRow();

                //-------------------------------------------------------------------

                selectedObject = CentroCustoBLL.get(gridControl.getGuidValueFromSelectedItem("Ide"));
                // Hides instead of closing, so the window object and its selectedObject remain
                // available to the caller.
                this.Hide();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return)) callBuscar();
            else if (e.Key.Equals(Key.Down))
            {
                gridControl.selectFirstItem();
                // Marks the key handled so the text box does not also process Down after focus
                // moves to the grid.
                e.Handled = true;
            }
        }

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            selectedRowDataGrid();
        }

        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return)) selectedRowDataGrid();
            else if (e.Key.Equals(Key.Up))
            {
                // Up on the first row returns focus to the search box, mirroring Down from the box
                // into the grid.
                if (tableView1.FocusedRowHandle.Equals(0)) txtBuscar.Focus();
            }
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
