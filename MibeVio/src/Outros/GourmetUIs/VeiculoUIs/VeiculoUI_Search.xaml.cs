/*
 * Search dialog for Veiculo records whose grid is bound to a LinqInstantFeedbackSource keyed on
 * Ide, rebuilt on each search. The source calls linq_GetQueryable to get VeiculoBLL.list's query
 * for the text captured in filtro. It calls linq_DismissQueryable to dispose the data context
 * carried in the event Tag. Picking one row loads the vehicle by the Guid in its Ide column, sets
 * DialogResult to true and hides the window, so the caller finds the result in SelObject.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Grid;
using Entity;
using DAL.Repositorys;
using BLL;
using Util.Exceptions;
using MibeVio.Comercial.RelatorioUIs;
using Util;

namespace MibeVio.Outros.GourmetUIs.VeiculoUIs {
    /// <summary>
    /// Interaction logic for VeiculoUI_Search.xaml
    /// </summary>
    public partial class VeiculoUI_Search : DevExpress.Xpf.Core.ThemedWindow, IDisposable {
        /// <summary>
        /// Snapshot of the text box taken when a search starts, so the queryable callback filters
        /// by that search's text.
        /// </summary>
        private string filtro;

        /// <summary>
        /// Holds a blank Veiculo until a row is picked, never null.
        /// </summary>
        public Veiculo SelObject { get; private set; }
        public VeiculoUI_Search(string filtro) {
            InitializeComponent();

            this.txtBuscar.EditValue = filtro;
            this.SelObject = new Veiculo();

            // Unlike SetorSearch, the constructor searches even when filtro is empty.
            callBuscar();

            this.txtBuscar.Focus();
        }

        private void callBuscar() {
            try {
                this.filtro = this.txtBuscar.Text;

                DevExpress.Data.Linq.LinqInstantFeedbackSource source = new DevExpress.Data.Linq.LinqInstantFeedbackSource();
                // The key must match the Ide property of the rows, and selection reads the column
                // of the same name.
                source.KeyExpression = "Ide";
                source.GetQueryable += new EventHandler<DevExpress.Data.Linq.GetQueryableEventArgs>(linq_GetQueryable);
                source.DismissQueryable += new EventHandler<DevExpress.Data.Linq.GetQueryableEventArgs>(linq_DismissQueryable);
                gridControl.ItemsSource = source;
            }
            catch (Exception ex) {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        void linq_GetQueryable(object sender, DevExpress.Data.Linq.GetQueryableEventArgs e) {
            ormDataContext db = new ormDataContext();
            e.QueryableSource = VeiculoBLL.list(this.filtro,true);
            // The context is kept in Tag so that DismissQueryable can cast it back and dispose it
            // when the source releases the query.
            e.Tag = db;
        }

        void linq_DismissQueryable(object sender, DevExpress.Data.Linq.GetQueryableEventArgs e) {
            ((ormDataContext)e.Tag).Dispose();
        }

        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e) {
            gridControl.ShowLoadingPanel = false;
        }

        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e) {
            // The loading panel is shown while the source works asynchronously and hidden again by
            // AsyncOperationCompleted.
            gridControl.ShowLoadingPanel = true;
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e) => callBuscar();

        private void selectedRowDataGrid() {
            try {
                // Zero or several selected rows raise ExceptionFP, whose message goes to the
                // status bar instead of a message box.
                if (!(tableView1.Grid.GetSelectedRowHandles().Length == 1))
                    throw new ExceptionFP("Selecione um registro");

                string id = this.gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()),
                    tableView1.Grid.Columns["Ide"]).ToString();
                
                if (id != null) {
                    this.SelObject = VeiculoBLL.get(Guid.Parse(id));
                    // DialogResult is set only after the record loads, so a failed lookup falls
                    // into the catch and skips both this and Hide.
                    this.DialogResult = true;
                }
                this.Hide();
            }
            catch (ExceptionFP ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex) {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e) {
            // Enter searches again, and Down calls selectFirstItem on the grid so the choice can
            // continue from the keyboard.
            if (e.Key.Equals(Key.Return))
                callBuscar();
            else if (e.Key.Equals(Key.Down))
                gridControl.selectFirstItem();
        }

        private void tableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e) => selectedRowDataGrid();

        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Return))
                selectedRowDataGrid();
        }
        
        private void btnFechar_Click(object sender, RoutedEventArgs e) => Close();

        private void btnSelecoinar_Click(object sender, RoutedEventArgs e) => selectedRowDataGrid();


        public void Dispose() { }

        /// <summary>
        /// Escape closes this dialog on key up, where SetorSearch only hides.
        /// </summary>
        private void ThemedWindow_KeyUp(object sender, System.Windows.Input.KeyEventArgs e) {
            if (e.Key.Equals(System.Windows.Input.Key.Escape))
                this.Close();
        }
    }
}
