/*
 * Presents a searchable grid of CEST records and lets the user pick one. The pick is left in
 * selectedObject, which the caller reads after the window hides. Each search stores the typed text
 * in searchCriteria and gives the grid a fresh instant-feedback source. The grid then asks
 * linq_GetQueryable for the query and calls linq_DismissQueryable to release it. Double-click,
 * Enter on the grid and the select button all go through selectedRowDataGrid.
 */
using BLL;
using DevExpress.Data.Linq;
using Entity;
using System;
using System.Windows.Input;
using Util.Exceptions;
using System.Windows;
using Util.Extensions;

namespace MibeVio.Estoque {
    public partial class CESTUI_Search : DevExpress.Xpf.Core.DXWindow, IDisposable {
        /// <summary>
        /// Starts as an empty CEST, so a caller that gets the window back without a pick sees a
        /// blank object rather than null.
        /// </summary>
        public CEST selectedObject { get; private set; }
        string searchCriteria;
        bool filtraInativos;
        /// <summary>
        /// A non-empty filtro runs the search at once; an empty one waits for Enter or the search
        /// button.
        /// </summary>
        public CESTUI_Search(string filtro, bool ignoraInativos = false) {
            InitializeComponent();
            selectedObject = new CEST();
            this.txtBuscar.Text = filtro;
            filtraInativos = ignoraInativos;
            this.gridControl.ShowLoadingPanel = false;
            this.txtBuscar.Focus();
            if (filtro.Length > 0) callBuscar();
            this.PreviewKeyDown += new KeyEventHandler(HandleEsc);
        }

        /// <summary>
        /// Escape hides rather than closes, so the instance and its selectedObject stay reachable
        /// by the opener.
        /// </summary>
        private void HandleEsc(object sender, KeyEventArgs e) {
            if (e.Key == Key.Escape)
                Hide();
        }
        public void Dispose() {
        }
        private void linq_GetQueryable(object sender, GetQueryableEventArgs e) {
            ormDataContext db = new ormDataContext();
            // searchCriteria is read only when the grid requests data, so it holds the text
            // captured by the last callBuscar.
            e.QueryableSource = BLL.CESTBLL.list(searchCriteria, filtraInativos);
            // The context kept in Tag is the one linq_DismissQueryable disposes when the grid
            // releases the source.
            e.Tag = db;
        }
        private void linq_DismissQueryable(object sender, GetQueryableEventArgs e) {
            ((ormDataContext)e.Tag).Dispose();
        }
        private void gridControl_AsyncOperationCompleted(object sender, System.Windows.RoutedEventArgs e) {
            this.gridControl.ShowLoadingPanel = false;
        }

        private void gridControl_AsyncOperationStarted(object sender, System.Windows.RoutedEventArgs e) {
            this.gridControl.ShowLoadingPanel = true;
        }
        /// <summary>
        /// A null EditValue becomes an empty string, so the query always gets a non-null criterion;
        /// rows are keyed by Codigo.
        /// </summary>
        private void callBuscar() {
            if (txtBuscar.EditValue == null) searchCriteria = string.Empty; else searchCriteria = txtBuscar.EditValue.ToString();
            gridControl.ShowLoadingPanel = true;
            var instant = new LinqInstantFeedbackSource();
            instant.KeyExpression = "Codigo";
            instant.GetQueryable += new EventHandler<GetQueryableEventArgs>(linq_GetQueryable);
            instant.DismissQueryable += new EventHandler<GetQueryableEventArgs>(linq_DismissQueryable);
            gridControl.ItemsSource = instant;
        }
        private void btnBuscar_Click(object sender, RoutedEventArgs e) {
            callBuscar();
        }
        /// <summary>
        /// ExceptionFP messages, such as having zero or several rows selected, go to the status
        /// bar; any other failure opens a message box, and the window stays open in both cases.
        /// </summary>
        private void selectedRowDataGrid() {
            try {

                if (this.gridControl.GetSelectedRowHandles().Length != 1) throw new ExceptionFP("Selecione um registro");
                // Reads the first column's display text on the single selected row and parses it
                // as a Guid; text that is not a Guid raises a general exception.
                string id = this.gridControl.GetCellDisplayText(int.Parse(this.gridControl.GetSelectedRowHandles().GetValue(0).ToString()), this.tableView1.Grid.Columns[0]);
                if (id != null) this.selectedObject = CESTBLL.get(Guid.Parse(id), false);
                Hide();
            }
            catch (ExceptionFP ex) {
                this.bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return) callBuscar();
        }
        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            selectedRowDataGrid();
        }

        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return) selectedRowDataGrid();
        }
        private void btnFechar_Click(object sender, RoutedEventArgs e) {
            Close();
        }
        private void btnSelecoinar_Click(object sender, RoutedEventArgs e) {
            selectedRowDataGrid();
        }
    }
}
