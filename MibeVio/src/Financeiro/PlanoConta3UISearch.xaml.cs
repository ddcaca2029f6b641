/*
 * Shows a search window for PlanoConta3 records and exposes the chosen one through selObject.
 * callSearch stores the filter in the static searchCriteria and binds the grid to an
 * InfiniteSource. Its FetchRows handler pages through PlanoConta3BLL.list, sorted by the ORDER BY
 * string from customOrderBy. Picking a row by Enter, double-click or the select button loads it
 * with PlanoConta3BLL.get and hides the window, leaving selObject readable. Escape or the close
 * button closes the window without a pick.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using BLL;
using Entity;
using static Entity.Keys;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Collections.Generic;
using DevExpress.Xpf.Data;
using Util.Exceptions;
using Util.Extensions;


namespace MibeVio.Financeiro
{
    public partial class PlanoConta3UISearch : DXRibbonWindow, IDisposable
    {
        /// <summary>
        /// Static so the static FetchRows can read it, which means all instances share one value.
        /// </summary>
        private static string searchCriteria;

        /// <summary>
        /// Starts as a new PlanoConta3 and is replaced only when a picked row has a nonzero Codigo.
        /// </summary>
        public PlanoConta3 selObject { get; private set; }

        public PlanoConta3UISearch(string filtro)
        {
            App.valCurrentUserActive(TIPO_SERIAL.ORIGINAL);
            InitializeComponent();

            selObject = new PlanoConta3();
            txtBuscar.EditValue = filtro;
            gridControl.ShowLoadingPanel = false;
            txtBuscar.Focus();

            // A non-empty filter from the caller runs a search at once; otherwise the grid stays
            // unbound until the user searches.
            if (filtro.Length.isGreaterThanZero()) callSearch();
        }

        public void Dispose()
        {
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            callSearch();
        }

        private void callSearch()
        {

            // When the display text is empty, the criteria is set to an empty string instead of
            // whatever getStringValue would return.
            if (txtBuscar.DisplayText.isEmpty()) searchCriteria = string.Empty;
            else searchCriteria = txtBuscar.getStringValue();

            // Each search binds a new source and adds another Unloaded handler that disposes it.
            InfiniteSource source = new InfiniteSource { ElementType = typeof(PlanoConta3) };

            this.Unloaded += (o, e) => { source.Dispose(); };

            source.FetchRows += (o, e) =>
            {
                FetchRowsResult result = FetchRows(e);
                e.Result = result.Rows;
                e.HasMoreRows = result.HasMoreRows;
            };
            gridControl.ItemsSource = source;
        }

        static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            List<PlanoConta3> listObj = PlanoConta3BLL.list(searchCriteria, customOrderBy(e), e.Skip, Login.get.User.Linhas);
            object[] result = listObj.ToArray();

            // HasMoreRows is true only for a full page. With Linhas 20, a page of 20 rows asks for
            // more and a page of 5 ends the list.
            return new FetchRowsResult(result, listObj.Count.Equals(Login.get.User.Linhas));
        }

        /// <summary>
        /// Joins the sort columns in grid order, each mapped through
        /// PlanoConta3BLL.getCustomOrderByName. Sorting by Codigo descending alone gives
        /// "&lt;mapped Codigo&gt; DESC", and no sort columns gives an empty string.
        /// </summary>
        static string customOrderBy(FetchRowsEventArgs e)
        {
            if (e.SortOrder.Length > 0)
            {
                String orderBy = String.Empty;
                foreach (SortDefinition sort in e.SortOrder)
                {
                    string sortCritory = PlanoConta3BLL.getCustomOrderByName(sort.PropertyName);
                    String appendComma = String.IsNullOrEmpty(orderBy) ? String.Empty : ", ";
                    orderBy += sort.Direction == System.ComponentModel.ListSortDirection.Ascending ? appendComma + sortCritory + " ASC" : appendComma + sortCritory + " DESC";
                }
                return orderBy;
            }
            return string.Empty;
        }

        private void selectedRowDataGrid()
        {
            try
            {
                // Exactly one row must be selected. Zero or several rows raise ExceptionFP, whose
                // message is shown in bStatus and in a message box, and the window stays open.
                if (gridControl.GetSelectedRowHandles().Length != 1) throw new ExceptionFP("Selecione um registro");

                // A zero Codigo leaves selObject as it was.
                if (gridControl.getIntValueFromSelectedItem("Codigo").isNotZero())
                    this.selObject = PlanoConta3BLL.get(gridControl.getIntValueFromSelectedItem("Codigo"));

                // Hide, unlike Close, keeps the window instance, so selObject can still be read
                // after the dialog disappears.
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
            if (e.Key.Equals(Key.Return)) callSearch();
            else if (e.Key.Equals(Key.Down))
            {
                this.gridControl.selectFirstItem();
                // Marks Down as handled so the search editor does not also react once focus has
                // moved to the first grid row.
                e.Handled = true;
            }
        }

        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                this.selectedRowDataGrid();
            else if (e.Key.Equals(Key.Up) && tableView1.FocusedRowHandle.Equals(0))
                txtBuscar.Focus();
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnSelecoinar_Click(object sender, RoutedEventArgs e)
        {
            this.selectedRowDataGrid();
        }

        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Escape)) this.Close();
        }

        private void tableView1_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            this.selectedRowDataGrid();
        }
    }
}
