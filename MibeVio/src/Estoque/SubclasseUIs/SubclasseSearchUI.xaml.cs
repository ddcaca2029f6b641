/*
 * Lets the user look up a Subclasse record by text and pick one row from a grid that loads pages
 * on demand. callBuscar stores the search text in the static searchCriteria and binds a fresh
 * InfiniteSource whose FetchRows handler reads that field, so every page request uses the criteria
 * of the latest search. Choosing a row by double-click, Enter or the select button loads the full
 * record into selectedObject and hides the window instead of closing it, so the caller can read
 * the choice afterwards.
 */
using System;
using Entity;
using static Entity.Keys;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using Util.Exceptions;
using System.Collections.Generic;

namespace MibeVio.Estoque.SubclasseUIs
{
    public partial class SubclasseSearchUI : IDisposable
    {
        /// <summary>
        /// Static so the static FetchRows can read it, which also means every open instance of this
        /// window shares it.
        /// </summary>
        static string searchCriteria;

        public Subclasse selectedObject { get; private set; }

        public SubclasseSearchUI(string filtro)
        {
            App.valCurrentUserActive(TIPO_SERIAL.FREE);

            this.InitializeComponent();

            // Starts as an empty Subclasse, so a caller whose window was hidden with Esc reads
            // this empty object unless a row was picked earlier.
            selectedObject = new Subclasse();

            txtBuscar.Text = filtro;
            txtBuscar.Focus();
            // A non-empty filter runs the search at once, so the grid opens already filtered.
            if (filtro.Length > 0)
                callBuscar();

            PreviewKeyDown += HandleEsc;
        }

        private void HandleEsc(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                this.Hide();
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
            if (txtBuscar.EditValue == null)
                searchCriteria = string.Empty;
            else searchCriteria = txtBuscar.EditValue.ToString();

            var source = new DevExpress.Xpf.Data.InfiniteSource()
            {
                ElementType = typeof(Entity.Subclasse)
            };
            this.Unloaded += (o, e) => source.Dispose();
            source.FetchRows += (o, e) =>
            {
                DevExpress.Xpf.Data.FetchRowsResult result = FetchRows(e);
                e.Result = result.Rows;
                e.HasMoreRows = result.HasMoreRows;
            };
            gridControl.ItemsSource = source;
        }

        static DevExpress.Xpf.Data.FetchRowsResult FetchRows(DevExpress.Xpf.Data.FetchRowsEventArgs e)
        {
            List<Subclasse> lstResult = BLL.SubclasseBLL.list(searchCriteria, e.getOrderBy(), e.Skip, Login.get.User.Linhas);
            var rows = lstResult.ToArray();
            // More rows are requested only when a page comes back full: with Linhas at 50, a
            // 50-row page sets HasMoreRows and the grid next asks with Skip 50, while a 37-row
            // page ends the list.
            return new DevExpress.Xpf.Data.FetchRowsResult(rows, lstResult.Count == Login.get.User.Linhas);
        }

        void selectedRowDataGrid()
        {
            try
            {
                if (gridControl.GetSelectedRowHandles().Length != 1)
                    throw new ExceptionFP("Selecione um registro");

                // The code comes from the display text of column 0 in the first selected row
                // handle, parsed later as an int.
                string Codigo = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();

                if (Codigo != null)
                    selectedObject = BLL.SubclasseBLL.get(int.Parse(Codigo));

                this.Hide();
            }
            catch (ExceptionFP ex)
            {
                // Validation errors raised as ExceptionFP go to the status bar, while any other
                // failure is shown in a message box.
                bStatus.Content = ex.getExceptionMessage();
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
