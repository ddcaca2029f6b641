/*
 * Lets the user search Area_Impressao records and pick one. The search text is stored in
 * searchCriteria, and the grid pulls pages of results on demand through a fresh InfiniteSource.
 * Choosing a row, by button, Enter or double-click, reloads that record by its Ide key into
 * selectedObject and hides the window, so its creator can still read the choice.
 */
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using Entity;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MibeVio.Outros.GourmetUIs.Area_ImpressaoUIs
{
    /// <summary>
    /// Interaction logic for Area_Impressao_SearchUI.xaml
    /// </summary>
    public partial class Area_Impressao_SearchUI : DevExpress.Xpf.Core.DXWindow, IDisposable
    {
        private string searchCriteria;

        /// <summary>
        /// Holds an empty Area_Impressao until a row is chosen.
        /// </summary>
        public Entity.Area_Impressao selectedObject { get; private set; }
        public void Dispose()
        {
        }


        public Area_Impressao_SearchUI(string filtro)
        {
            InitializeComponent();
            selectedObject = new Entity.Area_Impressao();
            txtBuscar.Text = filtro;
            gridControl.ShowLoadingPanel = false;
            txtBuscar.Focus();

            // A non-empty starting filter runs a search right away, so matching rows show when the
            // window opens.
            if (filtro.Length > 0)
                callBuscar();
        }


        private void updateGrid()
        {
            // Each search builds a new source, and each source adds its own Unloaded handler that
            // disposes it.
            InfiniteSource source = new InfiniteSource();
            source.ElementType = typeof(Area_Impressao);
            Unloaded += (o, e) => { source.Dispose(); };
            source.FetchRows += (o, e) =>
            {
                FetchRowsResult result = FetchRows(e);
                e.Result = result.Rows;
                e.HasMoreRows = result.HasMoreRows;
            };
            gridControl.ItemsSource = source;
        }

        private FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            // Loads one page: the current criteria, the grid's sort order, e.Skip rows already
            // loaded, and the user's Linhas setting as page size.
            var list = BLL.Area_ImpressaoBLL.list(searchCriteria, e.getOrderBy(), e.Skip, Login.get.User.Linhas);
            object[] rows = list.ToArray();
            // A full page means more rows may follow. With Linhas = 50, a 50-row page asks for
            // another fetch and a 37-row page ends loading.
            return new FetchRowsResult(rows, list.Count.Equals(Login.get.User.Linhas));
        }


        private void callBuscar()
        {
            if (txtBuscar.EditValue == null)
                searchCriteria = String.Empty;
            else searchCriteria = txtBuscar.EditValue.ToString();

            updateGrid();
        }

        private void selectedRowDataGrid()
        {
            try
            {
                
                // Selection needs exactly one row. None or several gives this message in the
                // status bar.
                if (tableView1.Grid.GetSelectedRowHandles().Length != 1)
                    throw new Util.Exceptions.ExceptionFP("Selecione um registro");

                Guid key = gridControl.getValueFromRow<Guid>(tableView1, "Ide");
                selectedObject = BLL.Area_ImpressaoBLL.get(key);
               
                // Hide keeps the window object and selectedObject alive, whereas btnFechar closes
                // it.
                Hide();
            }
            catch (Util.Exceptions.ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        //Form Events
        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                callBuscar();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            callBuscar();
        }

        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                selectedRowDataGrid();

        }

        private void btnSelecoinar_Click(object sender, RoutedEventArgs e)
        {
            selectedRowDataGrid();
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void txtBuscar_KeyUp(object sender, KeyEventArgs e)
        {
            // The Down arrow moves from the search box to the grid's first item.
            if(e.Key.Equals(Key.Down))
            Entity.Extensions.selectFirstItem(gridControl);
        }

        private void TableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            this.selectedRowDataGrid();
        }
    }
}
