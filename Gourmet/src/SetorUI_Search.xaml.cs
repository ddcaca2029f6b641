/*
 * Search dialog for picking a Setor record. The constructor copies the given filter into the
 * search box and runs a search at once. Each search stores the box text in searchCriteria and
 * binds the grid to a new paging source, which calls SetorBLL.list one page at a time. Selecting a
 * row by button, Enter or double-click loads that Setor by id, stores it in selectedObject for the
 * caller, and hides the window. Escape also hides the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using BLL;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Data;
using Entity;
using Util.Exceptions;

namespace Gourmet {
    /// <summary>
    /// Interaction logic for SetorUI_Search.xaml
    /// </summary>
    public partial class SetorUI_Search : DXWindow {
        public SetorUI_Search(String filtro) {
            InitializeComponent();
            this.txtBuscar.Text = filtro;
            // Starts as an empty Setor, so a caller that reads selectedObject after the user
            // presses Escape gets an empty object rather than null.
            this.selectedObject = new Setor();
			this.callBuscar();

			this.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(HandleEsc);
		}

		public Setor selectedObject { get; private set; }
		private string searchCriteria;

		public void updateGrid() {
			InfiniteSource source = new InfiniteSource { ElementType = typeof(Setor) };
			// Releases the paging source when the window unloads.
			this.Unloaded += (o, e) => source.Dispose();
			source.FetchRows += (o, e) => {
				FetchRowsResult result = this.FetchRows(e);
				e.Result = result.Rows;
				e.HasMoreRows = result.HasMoreRows;
			};
			this.gridControl.ItemsSource = source;
		}
		private FetchRowsResult FetchRows(FetchRowsEventArgs e) {
			// e.Skip is the offset of the next page, and the page size is the logged-in user's
			// Linhas.
			List<Setor> rows = SetorBLL.list(this.searchCriteria, e.getOrderBy(""), e.Skip, Login.get.User.Linhas);
			var result = rows.ToArray();
			// More rows are assumed only when a full page came back: with Linhas = 50, a 50-row
			// result asks for another page, while 30 rows ends paging.
			return new FetchRowsResult(result, rows.Count == Login.get.User.Linhas, null);
		}
		private void HandleEsc(object sender, KeyEventArgs e) {
			if (e.Key == Key.Escape)
				Hide();
		}
		private void btnBuscar_Click(object sender, RoutedEventArgs e) {
			this.callBuscar();
		}
		private void selectedRowDataGrid() {
			try {
                // Exactly one selected row is required, whether none or several are selected.
                if (this.tableView1.Grid.GetSelectedRowHandles().Length != 1)
                    throw new ExceptionFP("Selecione um registro");
				// The first grid column is read as the record id, and a non-numeric value fails
				// Int32.Parse and falls to the general catch.
				string aux = this.gridControl.GetCellDisplayText(Int32.Parse(this.tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), this.tableView1.Grid.Columns[0]).ToString();
				if (aux != null) {
					selectedObject = SetorBLL.get(Int32.Parse(aux));
				}
				this.Hide();
			} catch (ExceptionFP exc) {
				// Validation messages go to the status bar, and other errors open a message box.
				bStatus.Content = exc.getExceptionMessage();
			} catch (Exception exc) {
				MessageBox.Show(exc.getExceptionMessage());
			}
		}
        private void callBuscar() {
            // An empty box becomes an empty string, never null.
            this.searchCriteria = this.txtBuscar.EditValue == null ? String.Empty : this.txtBuscar.EditValue.ToString();
            this.updateGrid();
        }
        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return)
                this.callBuscar();
        }
        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return) {
                this.selectedRowDataGrid();
            }
        }
		private void btnFechar_Click(object sender, RoutedEventArgs e) {
			this.Close();
		}

		private void btnSelecoinar_Click(object sender, RoutedEventArgs e) {
			this.selectedRowDataGrid();
		}

		private void TableView1_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e) {
			this.selectedRowDataGrid();
		}
	}
}
