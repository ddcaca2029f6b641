/*
 * Lookup dialog that lists level-2 account-plan records in a paged grid filtered by search text
 * and returns the chosen one through selObject. callSearch stores the text in the static
 * searchCriteria field and sets a new InfiniteSource. Its synchronous FetchRows handler asks the
 * business layer for one page at a time. Choosing a row with Enter, a double-click or the select
 * button loads the full record and hides the window, so the caller reads selObject after
 * ShowDialog returns. Closing without a choice leaves the empty record set in the constructor.
 */
using DevExpress.Data.Linq;
using DevExpress.Xpf.Data;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Financeiro
{
    /// <summary>
    /// Interaction logic for PlanoConta2UISearch.xaml
    /// </summary>
    public partial class PlanoConta2UISearch : IDisposable
    {        
        /// <summary>
        /// Static because FetchRows is static, so all open instances share the last search text.
        /// </summary>
        private static string searchCriteria;

    public PlanoConta2UISearch(string filtro)
        {
            App.valCurrentUserActive();
            InitializeComponent();
            selObject = new Entity.PlanoConta2();
            txtBuscar.EditValue = filtro;
            gridControl.ShowLoadingPanel = false;
            txtBuscar.Focus();
            // A non-empty initial filter runs the search at once, so the dialog opens already
            // showing matches.
            if (filtro.Length.isGreaterThanZero()) callSearch();            
        }

        public void Dispose()
        {
        }        

        public Entity.PlanoConta2 selObject { get; private set; }

        private void btnBuscar_Click(object sender, RoutedEventArgs e) => callSearch();

        private void callSearch() {
            // An empty box clears the filter, so the next fetch lists every record.
            if (txtBuscar.DisplayText.isEmpty()) searchCriteria = string.Empty;
            else searchCriteria = txtBuscar.getStringValue();
            InfiniteSource source = new InfiniteSource { ElementType = typeof(Entity.PlanoConta2) };
            Unloaded += (o, e) => {
                source.Dispose();
            };
            // The row array and the more-rows flag are copied into the event args, which the
            // synchronous source reads after the handler returns.
            source.FetchRows += (o, e) => {
                FetchRowsResult result = FetchRows(e);
                e.Result = result.Rows;
                e.HasMoreRows = result.HasMoreRows;
            };
            gridControl.ItemsSource = source;
        }

        static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            List<Entity.PlanoConta2> issues = BLL.PlanoConta2BLL.list(searchCriteria, customOrderBy(e), e.Skip, Entity.Login.get.User.Linhas);
            object[] rows = issues.ToArray();
            // Same paging rule as elsewhere: only a page of exactly User.Linhas rows makes the
            // grid fetch the next page.
            return new FetchRowsResult(rows, issues.Count.Equals(Entity.Login.get.User.Linhas));
        }

        static string customOrderBy(FetchRowsEventArgs e)
        {
            if (!e.SortOrder.Length.Equals(0))
            {
                string result = string.Empty;
                foreach (SortDefinition m in e.SortOrder)
                {
                    var name = BLL.PlanoConta2BLL.getCustomOrderByName(m.PropertyName);
                    var vir = Util.Extensions.StringExtension.isEmpty(result) ? string.Empty : ", ";
                    result += (m.Direction == System.ComponentModel.ListSortDirection.Ascending
                               ? vir + name + " ASC"
                               : vir + name + " DESC");
                }
                return result;
            }
            return string.Empty;
        }

        private void selectedRowDataGrid()
        {
            try
            {
                // Exactly one row must be selected; otherwise the message appears in the status
                // bar and in a message box, and the window stays open.
                if (!tableView1.Grid.GetSelectedRowHandles().Length.Equals(1)) throw new ExceptionFP("Selecione um registro");
                // A zero Codigo leaves selObject as it was, but the window still hides.
                if (gridControl.getIntValueFromSelectedItem("Codigo").isNotZero())                
                    selObject = BLL.PlanoConta2BLL.get(gridControl.getIntValueFromSelectedItem("Codigo"));
                // Hiding instead of closing keeps the instance alive, so the caller can read
                // selObject.
                this.Hide();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Return))
                callSearch();
            else if (e.Key.Equals(Key.Down)) {
                // Down arrow in the search box moves to the first grid row; Handled keeps the key
                // from acting on the box.
                gridControl.selectFirstItem();
                e.Handled = true;
            }
        }

        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Return))
                selectedRowDataGrid();
            else if (e.Key.Equals(Key.Up) && tableView1.FocusedRowHandle.Equals(0))
                txtBuscar.Focus();
        }

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e) => selectedRowDataGrid();

        private void btnFechar_Click(object sender, RoutedEventArgs e) => Close();

        private void btnSelecoinar_Click(object sender, RoutedEventArgs e) => selectedRowDataGrid();

        private void DXRibbonWindow_KeyUp(object sender, System.Windows.Input.KeyEventArgs e) {
            // Escape closes without a choice, leaving selObject unchanged.
            if (e.Key.Equals(Key.Escape)) Close();
        }

        private void tableView1_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e) => selectedRowDataGrid();
    }
}
