/*
 * Shows CFOP records in a DevExpress grid that loads rows page by page, and lets the user search,
 * create, edit or delete them. updateLinq saves the search text into the static searchCriterio
 * field and binds a new InfiniteSource. Whenever the grid needs more rows, the source's FetchRows
 * handler calls the static FetchRows method. That method asks CfopBLL.list for at most
 * Login.get.User.Linhas rows, starting at e.Skip. The constructor loads nothing, so rows appear
 * only after a search. Errors are shown in the parent window's bResult.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Grid;
using DevExpress.Data.Linq;
using Entity;
using BLL;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.WindowsUI;
using Util;

namespace MibeVio.Estoque {
    public partial class CfopView : UserControl {
        private Principal winPai;
        private LinqInstantFeedbackSource linq = new LinqInstantFeedbackSource();
        /// <summary>
        /// The field is static so that the static FetchRows can read it. It is therefore shared by
        /// every CfopView instance.
        /// </summary>
        private static String searchCriterio;
        public CfopView(Principal p) {
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();
            this.winPai = p;
            searchCriterio = String.Empty;
            // The panel starts hidden because no source is bound until the first search.
            gridControl.ShowLoadingPanel = false;
        }

        public void updateLinq() {
            try {
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarCfop, Tipo.Acesso);
                searchCriterio = txtSearch_Nome.Text;
                var source = new InfiniteSource { ElementType = typeof(Cfop) };
                // Disposes this source when the control unloads. Each call to updateLinq adds one
                // more handler of this kind.
                this.Unloaded += (o, e) => {
                    source.Dispose();
                };
                // The grid calls this for each block of rows it needs. e.Skip tells how many rows
                // it already holds.
                source.FetchRows += (o, e) => {
                    var args = FetchRows(e);
                    e.Result = args.Rows;
                    e.HasMoreRows = args.HasMoreRows;
                };
                this.gridControl.ItemsSource = source;
            }catch(Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// A page counts as "more rows follow" only when it is full. With Linhas = 50, a page of 50
        /// rows sets HasMoreRows to true and the grid asks again with Skip = 50. A page of 30 rows
        /// sets it to false and ends paging.
        /// </summary>
        private static FetchRowsResult FetchRows(FetchRowsEventArgs e) {
            var list = CfopBLL.list(searchCriterio, e.getOrderBy(""), e.Skip, Login.get.User.Linhas);
            object[] rows = list.ToArray();
            var hasMoreRows = list.Count == Login.get.User.Linhas;
            return new FetchRowsResult(rows, hasMoreRows, null);
        }
        private void validSelectedRow() {
            if (this.tableView1.Grid.GetSelectedRowHandles().Length != 1) throw new Exception("Selecione um registro.");
        }
        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                CfopUI ui = new CfopUI();
                ui.Show();
            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void callEdit() {
            try {
                validSelectedRow();
                // The first column (index 0) must display a numeric code. Int32.Parse throws on
                // any other text, and the message ends up in bResult.
                String Codigo = gridControl.GetCellDisplayText(Int32.Parse((this.tableView1.Grid.GetSelectedRowHandles().GetValue(0)).ToString()), this.tableView1.Grid.Columns[0]).ToString();
                CfopUI ui = new CfopUI(CfopBLL.get(Int32.Parse(Codigo)));
                ui.Show();
            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biEdit_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            callEdit();
        }

        private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                CommonBLL.verifBlockedByModoBridge();
                validSelectedRow();
                CommonBLL.valPermissao(Tela.CFOP, Tipo.Excluir);
                // The code comes from column 0 and the name from column 1. Both are used in the
                // prompt, and only the code is used to delete.
                String Codigo = gridControl.GetCellDisplayText(Int32.Parse((this.tableView1.Grid.GetSelectedRowHandles().GetValue(0)).ToString()), this.tableView1.Grid.Columns[0]).ToString();
                String Nome = gridControl.GetCellDisplayText(Int32.Parse((this.tableView1.Grid.GetSelectedRowHandles().GetValue(0)).ToString()), this.tableView1.Grid.Columns[1]).ToString();

                MessageBoxResult messageBoxResult = WinUIMessageBox.Show(Window.GetWindow(this), Codigo + " - " + Nome, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel);
                if (messageBoxResult == MessageBoxResult.OK) {
                    // After the delete, a new source is bound so the grid reloads from its first
                    // page.
                    CfopBLL.del(Int32.Parse(Codigo));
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
            winPai.documentFrame.Navigate(new Produto_View(winPai));
        }

        /// <summary>
        /// Double-clicking a row does the same as the edit button.
        /// </summary>
        private void TableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e) {
            callEdit();
        }
    }
}
