/*
 * Shows a search window over bank-account "carteira" records and lets the user pick one. The
 * search text is copied into a static field, and a DevExpress InfiniteSource pulls pages from
 * ContaBancariaCarteiraBLL as the grid scrolls. Picking a row by double-click, Enter or the select
 * button looks up the record by its Ide column and hides the window, so the caller can still read
 * selectedObject afterwards.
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
using DevExpress.Data.Filtering;
using System.Linq;
using Util.Extensions;

namespace MibeVio.Financeiro.ContaBancariaUIs
{
    /// <summary>
    /// Lógica interna para ContaBancariaCarteiraUI_Search.xaml
    /// </summary>
    public partial class ContaBancariaCarteiraUI_Search : DXWindow, IDisposable
    {
        /// <summary>
        /// Starts as an empty new entity, so a caller whose user pressed Escape or closed without
        /// picking gets that empty object, not null.
        /// </summary>
        public ContaBancariaCarteira selectedObject
        {
            get;
            private set;
        }
        /// <summary>
        /// Static, so every open instance of this window shares the last search text, and FetchRows
        /// reads it rather than the current text box.
        /// </summary>
        private static string strNome;
        public ContaBancariaCarteiraUI_Search(string filtro)
        {
            InitializeComponent();
            txtBuscar.Text = filtro;
            this.selectedObject = new ContaBancariaCarteira();
            // A pre-filled filter runs the search at once and puts focus on the results; otherwise
            // the user starts typing in the search box.
            if (!string.IsNullOrEmpty(filtro))
            {
                callBuscar();
                gridControl.Focus();
            }
            else
                txtBuscar.Focus();
            // Escape hides rather than closes, matching how a selection ends the window.
            this.PreviewKeyDown += new KeyEventHandler(HandleEsc);
        }
        static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            // Pages are fetched Login.get.User.Linhas rows at a time, starting at the grid's Skip
            // offset and sorted by the grid's current sort.
            var list = ContaBancariaCarteiraBLL.list(strNome, e.getOrderBy(""), e.Skip, Login.get.User.Linhas, false);
            object[] list2 = list.ToArray();
            // A full page means more may follow: with Linhas = 50, 50 rows returned keeps
            // scrolling open, while 30 rows ends it.
            return new FetchRowsResult(list2, list.Count == Login.get.User.Linhas);
        }
        public void Dispose()
        {
        }
        void HandleEsc(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                Hide();
        }
        void callBuscar()
        {
            try
            {
                // Must be set before the source is bound, because the fetch callback reads strNome
                // and not txtBuscar.
                strNome = txtBuscar.Text;

                InfiniteSource source = new InfiniteSource { ElementType = typeof(ContaBancariaCarteira) };
                // Each search builds a new source and adds one more Unloaded handler to dispose
                // it.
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
                // Exactly one selected row is required; zero or several rows put a "Selecione um
                // registro" message in the status bar.
                if (tableView1.Grid.GetSelectedRowHandles().Length != 1)
                    throw new ExceptionFP("Selecione um registro");
                // Takes the first selected row handle and reads the Ide column's display text,
                // which holds the record's Guid as a string.
                var ide = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns["Ide"]).ToString();
                if (ide != null)
                    selectedObject = ContaBancariaCarteiraBLL.get(ide.toGuid());
                // Hide keeps the instance alive, so the caller can read selectedObject.
                Hide();
            }
            catch (ExceptionFP ex)
            {
                // Validation messages go to the status bar, and the window stays open for another
                // try.
                bStatus.Content = ex.Message;
                return;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a lookup error, shows a message box and leaves the
                // window open.
                MessageBox.Show(ex.Message);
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
            Close();
        }

        private void btnSelecoinar_Click(object sender, RoutedEventArgs e)
        {
            selectedRowDataGrid();
        }

    }
}
