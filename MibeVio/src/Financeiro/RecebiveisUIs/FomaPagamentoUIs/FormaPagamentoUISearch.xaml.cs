/*
 * A search window for choosing an active payment form, optionally limited to TEF ones; the caller
 * reads selectedObject once the window closes. The constructor stores the TEF flag in a static
 * field, fills in the starting text and loads the grid. updateGrid copies the text into static
 * searchCriteria and binds an InfiniteSource whose FetchRows returns the whole filtered list on
 * the first fetch and nothing after that. Choosing a row loads the record by Ide and closes the
 * window; closing by other means leaves the empty FormaPagamento from the constructor.
 */
using System;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Grid;
using Entity;
using BLL;
using DevExpress.Xpf.Data;
using System.Windows.Input;

namespace MibeVio.Financeiro.RecebiveisUIs.FomaPagamentoUIs
{
    public partial class FormaPagamentoUISearch : IDisposable
    {
        /// <summary>
        /// Starts as a new FormaPagamento, so a caller whose window was closed without choosing
        /// gets an empty object rather than null.
        /// </summary>
        public FormaPagamento selectedObject { get; private set; }
        /// <summary>
        /// Both fields are static so the static FetchRows can read them, and they are shared by
        /// every open instance.
        /// </summary>
        static string searchCriteria;
        static bool filtrarTef;

        public FormaPagamentoUISearch(string filtro, bool onlyTEF = false)
        {
            InitializeComponent();
            selectedObject = new FormaPagamento();
            filtrarTef = onlyTEF;

            txtBuscar.Text = filtro;

            updateGrid();
            txtBuscar.Focus();
        }

        #region METODOS
        public void Dispose()
        {
        }

        public void updateGrid()
        {
            try
            {
                searchCriteria = txtBuscar.Text;

                var infiniteSource = new InfiniteSource()
                {
                    ElementType = typeof(FormaPagamento)
                };

                // Dispose the source when the control is unloaded.
                Unloaded += (o, e) => infiniteSource.Dispose();

                infiniteSource.FetchRows += (o, e) =>
                {
                    FetchRowsResult result = FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };
                this.gridControl.ItemsSource = infiniteSource;
            }
            catch (Exception erro)
            {
                bStatus.Content = erro.getExceptionMessage();
            }
        }

        static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            // The full list comes back on the first fetch, so any later fetch with Skip above zero
            // returns no rows and stops the paging.
            if (e.Skip > 0)
                return new FetchRowsResult(new object[0], false, null);
            var items = FormaPagamentoBLL.listOnlyAtivo(searchCriteria, filtrarTef);

            return new FetchRowsResult(
                items.ToArray(),
                items.Count == (Login.get?.User ?? new Funcionario()).Linhas,
                null);
        }

        void selectedRowDataGrid()
        {
            try
            {
                // Close runs only after the lookup succeeds; on an exception the window stays
                // open, the message goes to bStatus and the previous selectedObject is kept.
                selectedObject = FormaPagamentoBLL.get(gridControl.getIdeFromSelectedItemAndValidateRow("Ide"));
                Close();
            }
            catch (Exception erro)
            {
                bStatus.Content = erro.getExceptionMessage();
            }
        }

        #endregion

        #region EVENTOS
        private void btnBuscar_Click(object sender, RoutedEventArgs e) => updateGrid();

        private void TableView_RowDoubleClick(object sender, RowDoubleClickEventArgs e) => selectedRowDataGrid();

        private void btnFechar_Click(object sender, RoutedEventArgs e) => Close();

        private void btnSelecionar_Click(object sender, RoutedEventArgs e) => selectedRowDataGrid();

        private void GridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the grid picks the row; Up on the first row (handle 0) sends focus back to
            // the search box.
            if (e.Key.Equals(Key.Return))
                selectedRowDataGrid();
            else if (e.Key.Equals(Key.Up) && tableView.FocusedRowHandle.Equals(0))
                txtBuscar.Focus();
        }

        private void txtBuscar_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the search box runs the search again; Down moves into the grid at its first
            // item.
            if (e.Key.Equals(Key.Return))
                updateGrid();
            else if (e.Key.Equals(Key.Down))
                gridControl.selectFirstItem();
        }

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Escape))
                Close();
        }
        #endregion
    }
}
