/*
 * Modal picker for a work schedule. The text in the box is the filter for a DevExpress
 * InfiniteSource, which pages JornadaTrabalho rows into the grid. Choosing a row loads the full
 * record into selJornadaTrabalho, sets DialogResult to true and hides the window. callBuscar
 * stores the filter in a static field, and the static FetchRows reads that field each time the
 * grid asks for another page. Errors from searching or selecting are shown in bStatus rather than
 * thrown.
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
using Util.Extensions;

namespace MibeVio.Configuracoes.FuncionarioUIs.JornadaTrabalhoUIs
{
    /// <summary>
    /// Lógica interna para JornadaTrabalhoUISearch.xam
    /// </summary>
    public partial class JornadaTrabalhoUISearch : ThemedWindow, IDisposable
    {

        /// <summary>
        /// Static so that the static FetchRows can read it; callBuscar overwrites it with the box
        /// text before binding a new source.
        /// </summary>
        private static string filtro;
        /// <summary>
        /// Starts as an empty instance and is replaced only after a row loads, so a caller reading
        /// it after a failed or cancelled pick gets that empty instance.
        /// </summary>
        public JornadaTrabalho selJornadaTrabalho { get; private set; }
        public JornadaTrabalhoUISearch(string filtroParam)
        {
            App.valCurrentUserActive();
            InitializeComponent();
            selJornadaTrabalho = new JornadaTrabalho();
            txtBuscar.EditValue = filtroParam;
            callBuscar();
            txtBuscar.Focus();
            if (filtroParam.Length.isGreaterThanZero())  callBuscar();
        }

        private void callBuscar(){
            try
            {
                filtro = txtBuscar.getStringValue();
                InfiniteSource source = new InfiniteSource(){
                    ElementType = typeof(JornadaTrabalho)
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
        /// Requests one page of Login.get.User.Linhas rows starting at e.Skip. A full page means
        /// more may follow: with 50 per page, a 50-row result keeps paging and a 30-row result ends
        /// it.
        /// </summary>
        static FetchRowsResult FetchRows(FetchRowsEventArgs e){
            var data = JornadaTrabalhoBLL.list(filtro, e.getOrderBy(), e.Skip, Login.get.User.Linhas);
            object[] rows = data.ToArray();
            return new FetchRowsResult(rows, data.Count.Equals(Login.get.User.Linhas), null);
        }
        private void btnBuscar_Click(object sender, RoutedEventArgs e) => callBuscar();

        void selectedRowDataGrid()
        {
            try
            {
                selJornadaTrabalho = JornadaTrabalhoBLL.get(gridControl.getIdeFromSelectedItemAndValidateRow("Ide"));
                // Reached only after get succeeds, so a load error leaves the window open with the
                // message in bStatus.
                DialogResult = true;
                Hide();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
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
                // Marked handled so the grid does not act on Return again after the selection.
                e.Handled = true;
                selectedRowDataGrid();
            }
        }
        private void btnFechar_Click(object sender, RoutedEventArgs e) => this.Close();
        private void btnSelecoinar_Click(object sender, RoutedEventArgs e) => selectedRowDataGrid();
        public void Dispose() { }

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
                if (e.Key.Equals(Key.Escape))
                this.Close();
        }
    }
}
