/*
 * Lists OS_Tipo records in a DevExpress grid hosted by Principal, and opens OS_TipoUI to create or
 * edit them. updateLinq stores the search text in strCriteria and binds a new
 * LinqInstantFeedbackSource. The source's GetQueryable handler asks OS_TipoBLL.list for rows, and
 * its DismissQueryable handler disposes the context left in Tag. Editing and deleting read the Ide
 * of the selected row, and deleting asks for confirmation, then reloads. validCadastro gates new,
 * edit and delete, and errors caught by the handlers appear in the host's bResult.
 */
using BLL;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;
using Entity;
using System;
using System.Windows;
using System.Windows.Controls;
using Util.Exceptions;

namespace MibeVio.Comercial.OrdemServicoUIs {

    public partial class OS_Tipo_View : UserControl {

        /// <summary>
        /// Host window that supplies documentFrame, bResult and setResult to this view.
        /// </summary>
        private Principal winPai;

        public OS_Tipo_View(Principal p) {
            // Fails before any control is created when the active-user check throws.
            App.valCurrentUserActive();
            InitializeComponent();
            winPai = p;
        }

        private void biHome_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                // Home swaps the host frame to a Saidas_View in MODULOS mode.
                winPai.documentFrame.Navigate(new Saidas_View(winPai, Movimento.TIPO_TRATAMENTO_MOVIMENTO.MODULOS));
            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                validCadastro();
                OS_TipoUI win = new OS_TipoUI(this);
                win.Show();
            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biEdit_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                callEdit();
            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void callEdit() {
            try {
                validCadastro();
                gridControl.validSelectedRow();
                // The key column is parsed from text. A null or non-GUID value throws, and
                // biEdit_ItemClick or tableView1_RowDoubleClick reports it.
                Guid ide = Guid.Parse(gridControl.getStringValueFromSelectedItem("Ide"));
                // OS_TipoUI receives this view, and when it closes it calls updateLinq here to
                // refresh the grid.
                OS_TipoUI win = new OS_TipoUI(OS_TipoBLL.get(ide), this);
                win.Show();
            } catch (Exception) {
                throw;
            }
        }

        private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                callDelete();
            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Captured from txtSearch_Nome by updateLinq. The query handler reads this field rather
        /// than the text box.
        /// </summary>
        string strCriteria;

        private void btnBuscar_Click(object sender, RoutedEventArgs e) {
            updateLinq();
        }

        private void txtSearch_Nome_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            // Enter is the only key that triggers a search.
            if (e.Key == System.Windows.Input.Key.Return) updateLinq();
        }

        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e) {
            gridControl.ShowLoadingPanel = false;
            // After each load, zero visible rows shows "Nenhum registro localizado". Otherwise the
            // status text is cleared.
            if (gridControl.VisibleRowCount == 0) winPai.setResult("Nenhum registro localizado");
            else winPai.setResult(string.Empty);
        }

        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e) {
            gridControl.ShowLoadingPanel = true;
        }

        private void tableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e) {
            try {
                callEdit();
            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        public void updateLinq() {
            try {
                // If the view permission check throws, the error is shown in bResult and the grid
                // keeps its old source.
                CommonBLL.valPermissaoNegativa(Entity.Tela.NaoPermiteVisualizarTipoOs);
                strCriteria = txtSearch_Nome.Text;
                gridControl.ShowLoadingPanel = true;
                // A fresh source per call makes the grid requery with the current strCriteria.
                DevExpress.Data.Linq.LinqInstantFeedbackSource linq = new DevExpress.Data.Linq.LinqInstantFeedbackSource();
                // Ide identifies rows, matching the column used for edit and delete.
                linq.KeyExpression = "Ide";
                linq.GetQueryable += linq_GetQueryable;
                linq.DismissQueryable += linq_DismissQueryable;
                gridControl.ItemsSource = linq;
            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        void linq_GetQueryable(object sender, DevExpress.Data.Linq.GetQueryableEventArgs e) {
            var orm = new Entity.ormDataContext();
            // OS_TipoBLL.list supplies the filtered rows. The context created above is kept in Tag
            // for linq_DismissQueryable.
            e.QueryableSource = OS_TipoBLL.list(strCriteria);
            e.Tag = orm;
        }

        void linq_DismissQueryable(object sender, DevExpress.Data.Linq.GetQueryableEventArgs e) {
            var orm = ((Entity.ormDataContext)e.Tag);
            // Disposes the context stored in Tag when the grid releases the query.
            orm.Dispose();
        }

        private void validSelectedRow() {
            gridControl.validSelectedRow();
        }

        private void callDelete() {
            try {
                validCadastro();
                validSelectedRow();
                string ide = gridControl.getStringValueFromSelectedItem("Ide");
                string nome = gridControl.getStringValueFromSelectedItem("Nome");
                // Shows the row's Nome with a confirmation caption. Only OK proceeds to deletion.
                MessageBoxResult result = WinUIMessageBox.Show(Window.GetWindow(this), nome, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.OK) {
                    OS_TipoBLL.del(Guid.Parse(ide));
                    // Reloads the grid so the deleted row no longer appears.
                    updateLinq();
                }
            } catch (Exception) {
                throw;
            }
        }

        private void validCadastro() {
            // In bridge mode, new, edit and delete are refused with an ExceptionFP, which callers
            // show in bResult.
            if (Login.get.ModoBridge) throw new ExceptionFP("Operação bloqueada no modo bridge.");
        }

    }
}
