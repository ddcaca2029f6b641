/*
 * Modal picker for a work schedule type. The filter text is kept in a static field, and a
 * DevExpress InfiniteSource pages TipoJornadaTrabalhoBLL.list results into the grid. Picking a row
 * loads it into selTipoJornadaTrabalho, sets DialogResult to true and hides the window. Failures
 * are shown in bStatus.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BLL;
using Entity;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;

namespace MibeVio.Configuracoes.FuncionarioUIs.JornadaTrabalhoUIs
{
    /// <summary>
    /// Lógica interna para TipoJornadaTrabalhoUISearch.xam
    /// </summary>
    public partial class TipoJornadaTrabalhoUISearch : ThemedWindow, IDisposable
    {

        /// <summary>
        /// Static so that the static FetchRows can read it. The constructor parameter of the same
        /// name hides it, so only callBuscar sets it, from the text box.
        /// </summary>
        private static string filtro;
        public TipoJornadaTrabalho selTipoJornadaTrabalho { get; private set; }
        /// <summary>
        /// Runs the search once whatever the incoming filter is, including an empty one.
        /// </summary>
        public TipoJornadaTrabalhoUISearch(string filtro)
        {
            App.valCurrentUserActive();
            InitializeComponent();
            selTipoJornadaTrabalho = new TipoJornadaTrabalho();
            txtBuscar.EditValue = filtro;
            callBuscar();
            txtBuscar.Focus();
        }

        private void callBuscar(){
            try
            {
                filtro = txtBuscar.getStringValue();
                InfiniteSource source = new InfiniteSource(){
                    ElementType = typeof(TipoJornadaTrabalho)
                };
                Unloaded += (o, e) => {
                    source.Dispose();
                };
                source.FetchRows += (o, e) => {
                    var result = FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };
                gridControl.ItemsSource = source;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }
        /// <summary>
        /// Page size is Login.get.User.Linhas; returning exactly that many rows, e.g. 50 of 50,
        /// marks more as available, and any shorter page ends the scroll.
        /// </summary>
        static FetchRowsResult FetchRows(FetchRowsEventArgs e){
            var data = TipoJornadaTrabalhoBLL.list(filtro, e.getOrderBy(), e.Skip, Login.get.User.Linhas);
            object[] rows = data.ToArray();
            return new FetchRowsResult(rows, data.Count.Equals(Login.get.User.Linhas), null);
        }
        private void btnBuscar_Click(object sender, RoutedEventArgs e) => callBuscar();

        void selectedRowDataGrid()
        {
            try
            {
                selTipoJornadaTrabalho = TipoJornadaTrabalhoBLL.get(gridControl.getIdeFromSelectedItemAndValidateRow("Ide"));
                DialogResult = true;
                Hide();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Return reruns the search with the current text; Down calls selectFirstItem on the grid.
        /// </summary>
        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                callBuscar();
            else if (e.Key.Equals(Key.Down))
                gridControl.selectFirstItem();
        }
        private void tableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e) => selectedRowDataGrid();
        private void gridControl_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
            {
                // Marks Return handled so the grid does not process it further after the
                // selection.
                e.Handled = true;
                selectedRowDataGrid();
            }
        }
        private void btnFechar_Click(object sender, RoutedEventArgs e) => this.Close();
        private void btnSelecoinar_Click(object sender, RoutedEventArgs e) => selectedRowDataGrid();
        public void Dispose() { }

        /// <summary>
        /// Escape on key release closes the window without setting DialogResult, leaving
        /// selTipoJornadaTrabalho at its empty default.
        /// </summary>
        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
                if (e.Key.Equals(Key.Escape))
                this.Close();
        }
    }
}
