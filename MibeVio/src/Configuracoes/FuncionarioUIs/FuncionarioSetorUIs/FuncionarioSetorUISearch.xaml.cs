/*
 * Lets the user search employee sectors by text and pick one, which is returned through
 * funcionarioSetorSelecionado with DialogResult true. updateGrid stores the search text in the
 * static searchCriterio and binds a new DevExpress InfiniteSource. The source's FetchRows handler
 * calls the static FetchRows, which asks FuncionarioSetorBLL for one page using that text, the
 * grid's sort order and the user's page size. Enter, double-click or the select button reload the
 * chosen row by its Ide.
 */
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Entity;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util;
using Util.Extensions;

namespace MibeVio.Configuracoes.FuncionarioUIs.FuncionarioSetorUIs
{
    /// <summary>
    /// Interaction logic for FuncionarioSetorUISearch.xaml
    /// </summary>
    public partial class FuncionarioSetorUISearch : ThemedWindow, IDisposable
    {
        public FuncionarioSetor funcionarioSetorSelecionado { get; private set; }
        /// <summary>
        /// Static so the static FetchRows can read it; it holds the text from the latest updateGrid
        /// and is shared by every open instance of this window.
        /// </summary>
        private static string searchCriterio { get; set; }

        public FuncionarioSetorUISearch(string filtro)
        {
            App.valCurrentUserActive();
            InitializeComponent();
            // Starts with an empty record, so a caller reading the property after a cancelled
            // dialog gets an object rather than null.
            funcionarioSetorSelecionado = new FuncionarioSetor();
            txtBuscar.EditValue = filtro;
            updateGrid();
        }

        private void updateGrid()
        {
            this.bStatus.Content = string.Empty;
            searchCriterio = txtBuscar.getStringValue();

            InfiniteSource infiniteDataSource = new InfiniteSource
            {
                ElementType = typeof(Entity.FuncionarioSetor)
            };

            // Each call adds another Unloaded handler, so every source created for this window is
            // disposed when it unloads.
            this.Unloaded += (o, e) => { infiniteDataSource.Dispose(); };
            infiniteDataSource.FetchRows += (o, e) =>
            {
                FetchRowsResult result = FetchRows(e);
                e.Result = result.Rows;
                e.HasMoreRows = result.HasMoreRows;
            };
            gridControl.ItemsSource = infiniteDataSource;

            // Invoke at ContextIdle waits until the dispatcher has done higher-priority work such
            // as layout, so the focus or row selection lands on loaded controls.
            if (txtBuscar.getStringValue().isEmpty())
            {
                this.Dispatcher.Invoke((Action)(() => { this.txtBuscar.focusAndSelectAll(); }), System.Windows.Threading.DispatcherPriority.ContextIdle);
            }
            else
            {
                this.Dispatcher.Invoke((Action)(() => { if (this.gridControl.VisibleRowCount.isGreaterThanZero()) this.gridControl.selectFirstItem(); }), System.Windows.Threading.DispatcherPriority.ContextIdle);
            }
        }

        private static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            List<FuncionarioSetor> FuncionarioSetors = FuncionarioSetorBLL.list(searchCriterio, e.getOrderBy(), e.Skip, Login.get.User.Linhas);
            // A full page means more rows may follow: with Linhas at 50, a fetch of 50 rows asks
            // for another page, while a fetch of 30 ends the list.
            return new FetchRowsResult(FuncionarioSetors.ToArray(), FuncionarioSetors.Count.Equals(Login.get.User.Linhas));
        }

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Escape)) this.Close();
        }

        private void txtBuscar_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return)) updateGrid();
            else if (e.Key.Equals(Key.Down)) this.gridControl.selectFirstItem();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e) => updateGrid();

        private void gridControl_KeyUp(object sender, KeyEventArgs e)
        {
            // Up on the first row (handle 0) moves focus back to the search box; Enter is marked
            // handled so the grid does not process it further.
            if (e.Key.Equals(Key.Up) && tableView1.FocusedRowHandle.isZero()) this.txtBuscar.Focus();
            else if (e.Key.Equals(Key.Return))
            {
                e.Handled = true;
                selectedRowDataGrid();
            }
        }

        private void selectedRowDataGrid()
        {
            try
            {
                // The grid row only supplies the Ide and the full record is reloaded; an invalid
                // selection or failed lookup surfaces as an exception shown in the status bar.
                funcionarioSetorSelecionado = FuncionarioSetorBLL.get(this.gridControl.getIdeFromSelectedItemAndValidateRow("Ide"));
                this.DialogResult = true;
                this.Hide();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void tableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e) => selectedRowDataGrid();

        private void btnSelecionar_Click(object sender, RoutedEventArgs e) => selectedRowDataGrid();

        private void btnFechar_Click(object sender, RoutedEventArgs e) => this.Close();

        #region Dispose
        public void Dispose() { }
        #endregion
    }
}
