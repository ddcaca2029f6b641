/*
 * Provides a country search dialog. It pages results from PaisBLL.list into a DevExpress
 * infinite-scroll grid and returns the row the user picks. A search stores the typed filter and
 * builds a fresh InfiniteSource. The grid then pulls pages through FetchRows, which reads that
 * filter. Picking a row with Enter, double-click or the select button loads the full record into
 * selectedObject and hides the window. The caller can then read the choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Entity;

namespace MibeVio.CRM.PaisesUIs
{
    public partial class Pais_SearchUI : DevExpress.Xpf.Core.DXWindow, IDisposable
    {
        /// <summary>
        /// Pais selecionado.
        /// </summary>
        public Entity.Pais selectedObject { get; private set; }
        
        /// <summary>
        /// Filtro para utilizar na consulta.
        /// </summary>
		private string searchCriteria;

        public void Dispose()
        {

        }

        /// <summary>
        /// Constrói um Pais_SearchUI.
        /// </summary>
        public Pais_SearchUI(string filtro)
        {
			// An empty Pais is kept if the user closes without picking, so callers get a record
			// with Guid.Empty Ide rather than null.
			InitializeComponent();

            selectedObject = new Entity.Pais();
            
            txtBuscar.Text = filtro;

            gridControl.ShowLoadingPanel = false;

            txtBuscar.Focus();
            
            // A non-empty initial filter searches right away, without waiting for Enter or the
            // search button.
            if (filtro.Length > 0) callBuscar();
        }

        /// <summary>
        /// Each search replaces the grid's source with a new one. The filter is read later, when
        /// the grid fetches rows, so searchCriteria must be set before this runs.
        /// </summary>
        private void updateGrid()
        {
            DevExpress.Xpf.Data.InfiniteSource source = new DevExpress.Xpf.Data.InfiniteSource
            {
                ElementType = typeof(Entity.Pais)
            };

            // Frees the source when the window unloads. Each search adds another such handler for
            // its own source.
            Unloaded += (o, e) => source.Dispose();
            source.FetchRows += (o, e) => {
                var res = FetchRows(e);
                e.Result = res.Rows;
                e.HasMoreRows = res.HasMoreRows;
            };

            gridControl.ItemsSource = source;
        }

        DevExpress.Xpf.Data.FetchRowsResult FetchRows(DevExpress.Xpf.Data.FetchRowsEventArgs e)
        {
            // Page size is the user's Linhas setting, and e.Skip is the offset of rows already
            // loaded.
            List<Entity.Pais> list = BLL.PaisBLL.list(searchCriteria, e.getOrderBy(""),
                e.Skip, Entity.Login.get.User.Linhas);

            object[] arr = list.ToArray();

            // A full page means more rows may exist. For example, with Linhas 50, a page of 50
            // asks for another fetch, while 37 stops paging.
            return new DevExpress.Xpf.Data.FetchRowsResult(arr, list.Count == Entity.Login.get.User.Linhas, null);
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            callBuscar();
        }

        private void callBuscar()
        {
            // A null box value is searched as an empty filter.
            if (txtBuscar.EditValue == null)
                searchCriteria = string.Empty;
            else
                searchCriteria = txtBuscar.EditValue.ToString();

            updateGrid();

        }

		 private void selectedRowDataGrid()
        {
            try
            {
                // Exactly one selected row is required. None or several raise ExceptionFP, shown
                // in the status bar, and the window stays open.
                if (!(tableView1.Grid.GetSelectedRowHandles().Length == 1))
					throw new Util.Exceptions.ExceptionFP("Selecione um registro");

                Guid ide = gridControl.getValueFromRow<Guid>(tableView1, "Ide", -1);

                // If the row has no Ide, selectedObject stays the empty Pais, yet the window still
                // hides.
                if (!ide.Equals(Guid.Empty))
					selectedObject = BLL.PaisBLL.get(ide);

                // Hide, not Close, leaves the window alive so the opener can read selectedObject.
                Hide();

            }
            catch (Util.Exceptions.ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                // Errors other than ExceptionFP go to a message box instead of the status bar.
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the grid selects the row; Enter in the search box runs the search.
            if (e.Key == Key.Return) selectedRowDataGrid();
        }

        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return) callBuscar();
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnSelecionar_Click(object sender, RoutedEventArgs e)
        {
            selectedRowDataGrid();
        }

        private void TableView1_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            selectedRowDataGrid();
        }


    }
}
