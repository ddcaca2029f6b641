/*
 * Presents a lookup dialog that loads city records into a grid page by page and hands the chosen
 * record back through selObj. Each search stores its text in a static field that the static page
 * fetcher reads, so every page request uses the latest search. Choosing a row loads the full
 * record by its Ide and closes the window, while Escape only hides it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using System.Windows.Input;
using System.Windows.Threading;
using BLL;
using Entity;
using static Entity.Extensions;
using Util.Extensions;
namespace MibeVio.CRM.CidadesUIs
{
    public partial class CidadesSearch : DXWindow, IDisposable
    {
        /// <summary>
        /// Static so that the static FetchRows can read it; it is shared by every open search
        /// window, and the latest search from any of them applies to later page fetches.
        /// </summary>
        private static string searchCriteria;
        /// <summary>
        /// Starts as an empty Cidades, so a caller reading it after the dialog ends without a
        /// selection gets that empty object rather than null.
        /// </summary>
        public Cidades selObj { get; private set; }
        public CidadesSearch(string filtro)
        {
            InitializeComponent();
            this.selObj = new Cidades();
            txtBuscar.Text = filtro;
            txtBuscar.Focus();
            // filtro must not be null because its Length is read; a non-empty initial filter runs
            // the search at once.
            if (filtro.Length > 0) callBuscar();
            this.PreviewKeyDown += HandleEsc;
        }
        private void HandleEsc(object sender, KeyEventArgs e)
       {
          // Hide keeps the window object alive, unlike the Close used by the other exits.
          if (e.Key == Key.Escape) this.Hide();
       }

        public void Dispose()
        {

        }


        private void callBuscar()
        {
            // A null EditValue becomes an empty criteria string, which is passed to
            // CidadesBLL.list unchanged.
            if (txtBuscar.EditValue == null)
                CidadesSearch.searchCriteria = String.Empty;
            else
                CidadesSearch.searchCriteria = txtBuscar.EditValue.ToString();

            // Each search builds a new InfiniteSource that requests rows page by page as the grid
            // scrolls, and each one adds its own handler to dispose it when the window unloads.
            InfiniteSource source = new InfiniteSource() { ElementType = typeof(Cidades) };
            this.Unloaded += (o, e) => source.Dispose();
            source.FetchRows += (o, e) => {
                var result = FetchRows(e);
                e.Result = result.Rows;
                e.HasMoreRows = result.HasMoreRows;
            };
            
            gridControl.ItemsSource = source;
            selectFirstRow();
        }

        
        private static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            // Requests one page: it skips e.Skip rows, takes up to Login.get.User.Linhas rows and
            // uses the grid's current sort order.
            System.Collections.Generic.List<Cidades> list = CidadesBLL.list(CidadesSearch.searchCriteria, e.getOrderBy(), e.Skip, Login.get.User.Linhas);
            object[] rows = list.ToArray();

            // A full page means more rows may exist. With Linhas 50, a page of 50 rows asks for
            // another page and a page of 30 ends the list; if the total is an exact multiple of
            // 50, the next request returns zero rows and ends it.
            return new FetchRowsResult(rows, list.Count == Login.get.User.Linhas, null);
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            callBuscar();
        }

        private void selectedRowDataGrid()
        {
            try
            {
                // Zero or several selected rows raise ExceptionFP, whose message goes to the
                // status bar instead of a message box.
                if (tableView1.Grid.GetSelectedRowHandles().Length != 1)
                {
                    throw new Util.Exceptions.ExceptionFP("Selecione um registro");
                }
                else
                {
                    string ide = gridControl.getStringValueFromSelectedItem("Ide");
                    // The grid row supplies only the Ide text, and the full record is loaded again
                    // through CidadesBLL.get; a null Ide leaves selObj unchanged but the window
                    // still closes.
                    if (ide != null) this.selObj = CidadesBLL.get(ide.toGuid());
                    Close();
                }
            }
            catch (Util.Exceptions.ExceptionFP ExceptionFP)
            {
                bStatus.Content = ExceptionFP.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }            
        }

        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return) callBuscar();
        }

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            selectedRowDataGrid();
        }

        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return) selectedRowDataGrid();
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }


        private void btnSelecoinar_Click(object sender, RoutedEventArgs e)
        {
            selectedRowDataGrid();
        }

        private void selectFirstRow()
        {
            // Focus returns to the search box at Background priority, after the grid has taken the
            // new source.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(delegate ()
            {
                txtBuscar.Focus();
            }));

            // SystemIdle is the lowest dispatcher priority, so this runs after the focus call and
            // other queued work; the first row is selected only when the grid shows any rows.
            Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new Action(delegate ()
            {
                if (gridControl.VisibleRowCount.isNotZero())
                    gridControl.selectFirstItem();
            }));
        }
    }
}
