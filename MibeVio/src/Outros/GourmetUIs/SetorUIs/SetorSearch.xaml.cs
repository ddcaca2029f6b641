/*
 * Lets the user search Setor records by text and pick one, handing it back through selObj. Enter
 * in the text box or the search button copies the text into searchCriteria and binds the grid to a
 * new InfiniteSource. That source's FetchRows callback asks SetorBLL.list for one page at a time.
 * Enter, double-click or the select button loads the chosen record by the Guid shown in the first
 * grid column and closes the window. Escape only hides it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Data;
using Entity;
using System.Collections.Generic;
using DAL.Repositorys;
using BLL;
using Util.Exceptions;
using MibeVio.Comercial.RelatorioUIs;
using Util;
using DevExpress.Xpf.Printing;
using MibeVio;

namespace MibeVio.Outros.GourmetUIs.SetorUIs {
    /// <summary>
    /// Interaction logic for SetorSearch.xaml
    /// </summary>
    public partial class SetorSearch : DevExpress.Xpf.Core.DXWindow, IDisposable {
        /// <summary>
        /// Read by FetchRows on every page request, so it has to be set before updateGrid binds a
        /// new source.
        /// </summary>
        private string searchCriteria;

        /// <summary>
        /// Starts as an empty Setor, so a caller reading it after the window closes without a pick
        /// gets a blank object rather than null.
        /// </summary>
        public Setor selObj { get; private set; }
        public SetorSearch(string filtro) {
            InitializeComponent();

            this.selObj = new Setor();
            
            txtBuscar.Text = filtro;
            txtBuscar.Focus();

            // filtro must not be null because its Length is read. A non-empty filter searches at
            // once; an empty one leaves the grid unbound until the user searches.
            if (filtro.Length > 0)
                callBuscar();

            this.PreviewKeyDown += new KeyEventHandler(HandleEsc);
        }

        private void HandleEsc(object sender, KeyEventArgs e) {
            if (e.Key == Key.Escape)
                this.Hide();
        }

        public void Dispose() { }

        public void updateGrid() {
            // A new source is built on each search and disposed when the window unloads.
            InfiniteSource source = new InfiniteSource { ElementType = typeof(Setor) };
            this.Unloaded += (o, e2) => {
                source.Dispose();
            };
            source.FetchRows += (o, e3) => {
                FetchRowsResult result = FetchRows(e3);
                e3.Result = result.Rows;
                e3.HasMoreRows = result.HasMoreRows;
            };
            this.gridControl.ItemsSource = source;
        }

        DevExpress.Xpf.Data.FetchRowsResult FetchRows(DevExpress.Xpf.Data.FetchRowsEventArgs e) {
           // The page size is the user's Linhas value, and e.Skip is the offset the grid has
           // already loaded.
           List<Setor> rows = SetorBLL.list(this.searchCriteria, e.getOrderBy(), e.Skip, Login.get.User.Linhas);
            // More rows are reported only when a full page came back. With Linhas 50, a 50-row
            // result makes the grid fetch again from Skip 50, while 30 rows ends the list.
            return new DevExpress.Xpf.Data.FetchRowsResult(rows.ToArray(), rows.Count == Login.get.User.Linhas, null);
        }

        private void callBuscar() {
            if (string.IsNullOrEmpty(txtBuscar.Text))
                this.searchCriteria = string.Empty;
            else
                this.searchCriteria = txtBuscar.Text.ToString();
            
            updateGrid();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e) {
            callBuscar();
        }

        private void selectedRowDataGrid() {
            try {
                if (!(tableView1.Grid.GetSelectedRowHandles().Length == 1))
                    throw new ExceptionFP("Selecione um registro");

                // Takes the handle of the single selected row and reads the display text of its
                // first column, which Guid.Parse below expects to be a Guid.
                string id = this.gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()),
                tableView1.Grid.Columns[0]).ToString();

                if (id != null)
                    this.selObj = SetorBLL.get(Guid.Parse(id));
                
            
                this.Close();
            }
            catch (ExceptionFP ex) {
                // ExceptionFP messages, such as the one for a missing selection, go to the status
                // bar. Any other error, including an unparsable id, is shown in a message box.
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex) {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return)
                callBuscar();
        }

        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return)
                selectedRowDataGrid();
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }

        private void btnSelecoinar_Click(object sender, RoutedEventArgs e) {
            selectedRowDataGrid();
        }

        private void TableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e) {
            selectedRowDataGrid();
        }
        
    }
}
