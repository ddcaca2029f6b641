/*
 * Shows the vehicle list inside the Principal window and offers new, edit, delete and home actions
 * on it. updateLinq checks a view permission, captures the search text in strCriteria and binds
 * the grid to a new LinqInstantFeedbackSource. That source's callbacks run VeiculoBLL.list and
 * dispose the context afterwards. Edit and delete act on the single selected row, found by the
 * Guid in its Ide column, and delete reloads the list after confirmation. The viewTipo given at
 * construction decides where the home button navigates, and errors are reported in the parent's
 * bResult label.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MibeVio;
using Entity;
using DevExpress.Xpf.Grid;
using DAL.Repositorys;
using Util.Exceptions;
using BLL;
using System.Drawing.Imaging;
using MibeVio.Outros.GourmetUIs.SetorUIs;

namespace MibeVio.Outros.GourmetUIs.VeiculoUIs {
    /// <summary>
    /// Interaction logic for Veiculo_View.xaml
    /// </summary>
    public partial class Veiculo_View : UserControl {
        /// <summary>
        /// Parent window, used for frame navigation and for every status message this control
        /// shows.
        /// </summary>
        Principal winPai;

        /// <summary>
        /// Search text captured by updateLinq and read later by linq_GetQueryable.
        /// </summary>
        string strCriteria;

        /// <summary>
        /// Screen this list was opened from, checked by biHome_ItemClick to pick the way back.
        /// </summary>
        Entity.Enumerators.ViewTipo viewTipo;
        
        public Veiculo_View(Principal p,Entity.Enumerators.ViewTipo telaOrigem) {
            // Runs before InitializeComponent, so if it throws, no part of the control is built.
            App.valCurrentUserActive();

            InitializeComponent();

            winPai = p;
            
            this.strCriteria = string.Empty;

            // The grid is not bound here, and the list stays empty until the user searches.
            this.gridControl.ShowLoadingPanel = false;

            this.viewTipo = telaOrigem;
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e) {
            updateLinq();
        }

        private void tableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e) {
            callEdit();
        }
      
        private void biHome_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                // For example, ViewTipo.Mdfe goes to MdfeView. Any value other than the three
                // handled throws ExceptionFP, which the catch writes to bResult.
                if (viewTipo.Equals(Entity.Enumerators.ViewTipo.Gourmet))
                    winPai.documentFrame.Navigate(new MibeVio.Outros.GourmetUIs.Gourmet_View(winPai));
                else if (viewTipo.Equals(Entity.Enumerators.ViewTipo.Mdfe))
                    winPai.documentFrame.Navigate(new MibeVio.Comercial.MdfeUIs.MdfeView(winPai));
                else if (viewTipo.Equals(Entity.Enumerators.ViewTipo.Transporte))
                    winPai.documentFrame.Navigate(new MibeVio.Comercial.TransporteUIs.TransporteView(winPai));
                else
                    throw new ExceptionFP("Não encontramos um destino!");
            }
            catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                // The editor receives this view but no record, which opens it for a new vehicle.
                VeiculoUI ui = new VeiculoUI(this);
                ui.Show();
            }
            catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biEdit_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                callEdit();
            }
            catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                callDelete();
            }
            catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Errors are rethrown after the catch, so biDelete_ItemClick is what shows them in
        /// bResult.
        /// </summary>
        void callDelete() {
            UnitOfWork unit = null;

            try {
                validSelectedRow();

                // All three reads use the same selected row handle. Codigo and Placa only build
                // the confirmation text.
                string id = (this.gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()),
                        tableView1.Grid.Columns["Ide"]).ToString());

                string codigo = (this.gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()),
                        tableView1.Grid.Columns["Codigo"]).ToString());

                string nome = (this.gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()),
                        tableView1.Grid.Columns["Placa"]).ToString());


                // Only OK deletes; Cancel leaves the record and the grid untouched.
                if (System.Windows.MessageBoxResult.OK == DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Window.GetWindow(this),
                    codigo + " - " + nome,
                    "Tem certeza que deseja remover o item?",
                    System.Windows.MessageBoxButton.OKCancel)) {

                    VeiculoBLL.del(Guid.Parse(id));

                    // Rebinds the grid so the removed vehicle disappears; this also repeats the
                    // permission check.
                    this.updateLinq();
                }
            }
            catch (Exception) {
                if (unit != null)
                    unit.Rollback();

                throw;
            }
        }

        void callEdit() {
            try {
                validSelectedRow();

                string id = (this.gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()),
                        tableView1.Grid.Columns["Ide"]).ToString());

                // The record is loaded again by its Guid rather than taken from the grid row, so
                // the editor gets the stored data.
                VeiculoUI ui = new VeiculoUI(VeiculoBLL.get(Guid.Parse(id)), this);
                ui.Show();
            }
            catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        
        /// <summary>
        /// Exactly one selected row is required. Callers either catch the exception or let it reach
        /// a handler that shows it in bResult.
        /// </summary>
        void validSelectedRow() {
            if (!(tableView1.Grid.GetSelectedRowHandles().Length == 1))
                throw new Exception("Selecione um registro.");
        }
        
        public void updateLinq() {
            try {                           
                // If this check throws, the grid keeps its old source and the message goes to
                // bResult.
                CommonBLL.valPermissaoNegativa(Entity.Tela.NaoPermiteVisualizarVeiculo, BLL.Tipo.B);

                strCriteria = this.txtSearch_Nome.Text;

                // Shown before binding. AsyncOperationCompleted hides it once the first query
                // finishes.
                this.gridControl.ShowLoadingPanel = true;

                DevExpress.Data.Linq.LinqInstantFeedbackSource source = new DevExpress.Data.Linq.LinqInstantFeedbackSource();
                source.KeyExpression = "Ide";
                source.GetQueryable += new EventHandler<DevExpress.Data.Linq.GetQueryableEventArgs>(linq_GetQueryable);
                source.DismissQueryable += new EventHandler<DevExpress.Data.Linq.GetQueryableEventArgs>(linq_DismissQueryable);
                gridControl.ItemsSource = source;
            }
            catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }

        }

        /// <summary>
        /// Filters by strCriteria, captured when updateLinq ran, not by the current text box
        /// content.
        /// </summary>
        void linq_GetQueryable(object sender, DevExpress.Data.Linq.GetQueryableEventArgs e) {
            ormDataContext db = new ormDataContext();
            e.QueryableSource = VeiculoBLL.list(strCriteria,true);
            e.Tag = db;
        }

        void linq_DismissQueryable(object sender, DevExpress.Data.Linq.GetQueryableEventArgs e) {
            ((ormDataContext)e.Tag).Dispose();
        }

        void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e) {
            gridControl.ShowLoadingPanel = false;

            // An empty result shows a message on the parent, and a non-empty one clears any
            // earlier message.
            if (this.gridControl.VisibleRowCount == 0) {
                winPai.setResult("Nenhum registro localizado");
            }
            else {
                winPai.setResult(String.Empty);
            }
        }

        void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e) {
            gridControl.ShowLoadingPanel = true;
        }

        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e) {
            // Enter in the search box runs the same search as the search button.
            if (e.Key == Key.Return)
                updateLinq();
        }
    }
}
