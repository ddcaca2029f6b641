/*
 * Window for finding a Classificacao_Mercadologica by text and returning it through
 * selectedObject. A search copies the text box value into searchCriteria and gives the grid a
 * fresh instant-feedback source. The grid then pulls its rows through linq_GetQueryable using that
 * criteria. Picking a row by double click, Enter or the select button loads the full entity by the
 * Guid in the first column and closes the window.
 */
using DevExpress.Data.Linq;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;
using Entity;
using System;
using System.Windows;
using System.Windows.Input;
using Util.Exceptions;

namespace MibeVio.Estoque.Classificacao_MercadologicaUIs
{
    public partial class Classificacao_Mercadologica_SearchUI : DXWindow, IDisposable
    {
        /// <summary>
        /// Read by linq_GetQueryable when the grid asks for data, so callBuscar sets it before
        /// attaching the source.
        /// </summary>
        private string searchCriteria;
        public Classificacao_Mercadologica selectedObject { get; private set; }
        public Classificacao_Mercadologica_SearchUI(string filtro)
        {
            InitializeComponent();

            // Starts as an empty entity, so a caller that reads selectedObject after the window
            // closes without a choice gets this blank object rather than null.
            selectedObject = new Classificacao_Mercadologica();
            txtBuscar.Text = filtro;

            gridControl.ShowLoadingPanel = false;
            txtBuscar.Focus();
            // A non-empty initial filter runs the search at once; otherwise the grid stays unbound
            // until the user searches.
            if (filtro.Length > 0)
                callBuscar();
        }
        public void Dispose() { }
        void linq_GetQueryable(object sender, GetQueryableEventArgs e)
        {
            // The new data context goes into e.Tag so linq_DismissQueryable can dispose it when
            // the source is done with the query.
            ormDataContext dc = new ormDataContext();
            e.QueryableSource = BLL.Classificacao_MercadologicaBLL.list(searchCriteria);
            e.Tag = dc;
        }
        void linq_DismissQueryable(object sender, GetQueryableEventArgs e)
        {
            ((ormDataContext)e.Tag).Dispose();
        }
        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = false;
        }
        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = true;
        }
        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            callBuscar();
        }
        private void callBuscar()
        {
            // A null editor value becomes an empty criteria string instead of failing on ToString.
            if (txtBuscar.EditValue == null)
                searchCriteria = String.Empty;
            else
                searchCriteria = txtBuscar.EditValue.ToString();
            gridControl.ShowLoadingPanel = true; //buscando
            // A new source per search makes the grid re-query with the current searchCriteria;
            // "Ide" is the key for row identity.
            LinqInstantFeedbackSource linq = new LinqInstantFeedbackSource();
            linq.KeyExpression = "Ide";
            linq.GetQueryable += linq_GetQueryable;
            linq.DismissQueryable += linq_DismissQueryable;
            gridControl.ItemsSource = linq;
        }
        private void selectedRowDataGrid()
        {
            try
            {
                // Zero or several selected rows stop here with a status-bar message, and the
                // window stays open.
                if (tableView1.Grid.GetSelectedRowHandles().Length != 1)
                    throw new ExceptionFP("Selecione um registro");

                // The first column's display text is taken as the record's Guid; Guid.Parse throws
                // on any other text, which lands in the general catch and shows a message box.
                var id = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();
                if (id != null)
                {
                    selectedObject = BLL.Classificacao_MercadologicaBLL.get(Guid.Parse(id));
                }
                // The window closes only after the lookup succeeded.
                this.Close();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        private void tableView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            selectedRowDataGrid();
        }
        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                selectedRowDataGrid();
        }
        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                callBuscar();
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnSelecoinar_Click(object sender, RoutedEventArgs e)
        {
            selectedRowDataGrid();
        }
    }
}
