/*
 * Shows CEST records in a DevExpress grid and lets the user search, create, edit, import or delete
 * them. updateLinq copies the search box text into strNome and binds a new
 * LinqInstantFeedbackSource. That source's GetQueryable handler filters CESTBLL.list by strNome,
 * and its DismissQueryable handler disposes the ormDataContext kept in the event tag. Searching,
 * pressing Return and confirming a delete all call updateLinq again. Each action catches its own
 * exception and shows the message in the parent window's bResult instead of rethrowing it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Grid;
using DevExpress.Data.Linq;
using Entity;
using BLL;
using DevExpress.Xpf.WindowsUI;
using Util;
using Util.Extensions;

namespace MibeVio.Estoque {
    public partial class CEST_View : UserControl {
        /// <summary>
        /// Parent window; used for its status label (bResult) and its documentFrame navigation.
        /// </summary>
        private Principal winPai;
        /// <summary>
        /// Filter text read by linq_GetQueryable; it is updated only in updateLinq.
        /// </summary>
        private String strNome;

        private LinqInstantFeedbackSource linq = new LinqInstantFeedbackSource();
        public CEST_View(Principal p) {
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();
            this.winPai = p;
            this.strNome = String.Empty;
            // The grid is filled as soon as the view is built, using an empty filter.
            updateLinq();
        }

        public void updateLinq() {
            try {
                // If this check throws, the grid keeps whatever source it already had and the
                // message goes to bResult.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarCest, Tipo.Acesso);
                // The text is copied here because the query handler reads strNome later, not the
                // text box.
                this.strNome = txtSearch_Nome.Text;
                gridControl.ShowLoadingPanel = true;
                var linq = new LinqInstantFeedbackSource();
                // The grid identifies rows by Codigo, so each row's Codigo must be unique.
                linq.KeyExpression = "Codigo";
                linq.GetQueryable += linq_GetQueryable;
                linq.DismissQueryable += linq_DismissQueryable;
                this.gridControl.ItemsSource = linq;
            }catch(Exception ex) {
                // The loading panel is cleared here because no async operation was started to
                // clear it.
                gridControl.ShowLoadingPanel = false;
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
       
        /// <summary>
        /// Runs when the grid requests data. The context is stored in e.Tag so DismissQueryable can
        /// dispose the same instance.
        /// </summary>
        void linq_GetQueryable(object sender, GetQueryableEventArgs e) {
            var dc = new ormDataContext();
            e.QueryableSource = CESTBLL.list(strNome, false);
            e.Tag = dc;
        }

        void linq_DismissQueryable(object sender, GetQueryableEventArgs e) {
            ((ormDataContext)e.Tag).Dispose();
        }

        /// <summary>
        /// Edit and delete need exactly one selected row. Zero or several selected rows raise an
        /// exception that the caller shows in bResult.
        /// </summary>
        private void validSelectedRow() {
            if (this.tableView1.Grid.GetSelectedRowHandles().Length != 1) throw new Exception("Selecione um registro.");
        }

        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                CESTUI ui = new CESTUI(this);
                ui.Show();
            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void callEdit() {
            try {
                validSelectedRow();

                // Reads the display text of the second grid column (index 1) in the first selected
                // row and uses it as the lookup key, so it relies on the column order.
                String Codigo = gridControl.GetCellDisplayText(Int32.Parse((this.tableView1.Grid.GetSelectedRowHandles().GetValue(0)).ToString()), this.tableView1.Grid.Columns[1]).ToString();
                CESTUI ui = new CESTUI(CESTBLL.get(Codigo, false), this);


                ui.Show();

            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biEdit_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            callEdit();
        }

        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e) {
            gridControl.ShowLoadingPanel = false;
        }

        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e) {
            gridControl.ShowLoadingPanel = true;
        }

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            callEdit();
        }

        private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                CommonBLL.verifBlockedByModoBridge();
                validSelectedRow();
                CommonBLL.valPermissao(Tela.CEST, Tipo.Excluir);
                // Only Ide, converted to a Guid, identifies the record to delete. Codigo and Nome
                // are used for the prompt and the log.
                String codCest = gridControl.getStringValueFromSelectedItem("Ide");
                String Codigo = gridControl.getStringValueFromSelectedItem("Codigo");
                String Nome = gridControl.getStringValueFromSelectedItem("Nome");

                MessageBoxResult messageBoxResult = WinUIMessageBox.Show(Window.GetWindow(this), Codigo + " - " + Nome , "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel);
                if (messageBoxResult == MessageBoxResult.OK) {
                    // The delete permission is checked again after the user confirms. The log
                    // entry is saved before the delete call.
                    CommonBLL.valPermissao(Tela.CEST, Tipo.Excluir);
                    LogBLL.save(Tipo.Excluir, Tela.CEST.logApagou(Codigo.ToString()), Tela.CEST);
                    CESTBLL.del(codCest.toGuid());
                    // Rebinding the grid reloads the list, so the deleted row disappears.
                    this.updateLinq();
                }
            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return) this.updateLinq();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e) {
            this.updateLinq();
        }

        private void biHome_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            // Replaces this view in the parent frame with the product view.
            winPai.documentFrame.Navigate(new Produto_View(winPai));
        }

        private void biImportar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                CestImportUI ui = new CestImportUI();
                ui.Show();

            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
    }
}
