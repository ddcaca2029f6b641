/*
 * Gourmet screen that lists products with their add-ons in a grid loaded page by page. A search
 * box, or Enter in it, rebuilds the grid's data source. The source calls FetchRows for each page,
 * which reads the saved filter and turns the grid's sort into an order-by string. New and edit
 * open the add-on editor with this view as owner. Delete removes every add-on of the selected
 * product after confirmation. Errors are shown in the main window's result area.
 */
using MibeVio.Outros.GourmetUIs;
using MibeVio.Outros.GourmetUIs.AdicionalUIs;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.WindowsUI;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Data;
using Util.Extensions;
using Entity;
using BLL;
using static Entity.Keys;

namespace MibeVio.Outros.GourmetUIs.AdicionalUIs {

    public partial class Adicional_Produto_View : UserControl {
        private Principal winPai;

        /// <summary>
        /// Holds the search text captured by the last updateGrid, so later page fetches use that
        /// text even if the box has changed since.
        /// </summary>
        private string strFiltro = string.Empty;

        public Adicional_Produto_View(Principal p) {
            App.valCurrentUserActive();

            InitializeComponent();

            winPai = p;

            txtSearch_Nome.Focus();

            gridControl.ShowLoadingPanel = false;
        }

        private void biNew_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                Adicional_ProdutoUI adicional_ProdutoUI = new Adicional_ProdutoUI(this);

                adicional_ProdutoUI.Show();
            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biEdit_ItemClick(object sender, ItemClickEventArgs e) {
            callEdit();
        }

        private void callEdit() {
            try {
                string strCodigo = gridControl.getStringValueFromSelectedItemAndValidateRow("Codigo");

                // Any failure while reading the selected code or loading the product goes to the
                // catch, so no editor opens and the message appears in the main window.
                Adicional_ProdutoUI adicional_ProdutoUI = new Adicional_ProdutoUI(ProdutoBLL.get(strCodigo), this);

                adicional_ProdutoUI.Show();
            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void TableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e) {
            callEdit();
        }

        private void biHome_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                winPai.documentFrame.Navigate(new Gourmet_View(winPai));
            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biDelete_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                // Runs first, so if it throws, no confirmation is shown and nothing is removed.
                CommonBLL.verifBlockedByModoBridge();

                string strCodigoItemMenu = gridControl.getStringValueFromSelectedItemAndValidateRow("Codigo");
                string strNomeItemMenu = gridControl.getStringValueFromSelectedItem("Nome");

                var msgResult = WinUIMessageBox.Show(Window.GetWindow(this),
                     strCodigoItemMenu + " - " + strNomeItemMenu
                    , "Tem certeza que deseja remover todos os adicionais do item?"
                    , MessageBoxButton.OKCancel);

                // Only OK removes anything. The grid is then rebuilt so the product's row reflects
                // the removal.
                if (msgResult.Equals(MessageBoxResult.OK)) {
                    AdicionalBLL.delByProdutoTransaction(strCodigoItemMenu, Adicional.MODELO_ADICIONAL.ADICIONAL);

                    updateGrid();
                }
            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void TxtSearch_Nome_KeyUp(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Return))
                updateGrid();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e) => updateGrid();

        public void updateGrid() {
            try {
                strFiltro = txtSearch_Nome.Text;

                // Each search builds a new on-demand source, and assigning it below replaces
                // whatever source the grid held.
                InfiniteSource source = new InfiniteSource {
                    ElementType = typeof(Produto)
                };

                // One handler is added per source built, and each disposes its own source when the
                // control unloads.
                Unloaded += (o, e) => source.Dispose();
                source.FetchRows += (o, e) => {
                    var result = FetchRows(e);

                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };

                gridControl.ItemsSource = source;
            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private FetchRowsResult FetchRows(FetchRowsEventArgs e) {

            // Fetches one page starting at e.Skip, filtered by the captured text and ordered by
            // the grid's current sort.
            var list = ProdutoBLL.listJoinAdicional(strFiltro, false, true, customOrderBy(e), e.Skip);

            var result = list.ToArray();
            // More rows are requested only when the page came back full. For example, with Linhas
            // at 50, 50 rows means another fetch, while 37 ends paging.
            return new FetchRowsResult(result, list.Count.Equals(Entity.Login.get.User.Linhas), null);
        }

        /// <summary>
        /// Builds an order-by list from the grid's sort columns, mapping each property through
        /// getCustomOrderByName. Sorting A ascending then B descending gives "mappedA ASC, mappedB
        /// DESC". With no sort columns, the result is an empty string.
        /// </summary>
        private static string customOrderBy(FetchRowsEventArgs e) {
            if (e.SortOrder.Length.isGreaterThanZero()) {

                string strReturn = string.Empty;

                foreach (var item in e.SortOrder) {
                    string strCustomOrderByType = ProdutoBLL.getCustomOrderByName(item.PropertyName);
                    // The comma separator is added only after the first column.
                    string prefixo = strReturn.isEmpty() ? string.Empty : ", ";

                    strReturn += item.Direction == System.ComponentModel.ListSortDirection.Ascending ? prefixo + strCustomOrderByType + " ASC" : prefixo + strCustomOrderByType + " DESC";
                }

                return strReturn;
            } else {
                return string.Empty;
            }
        }
    }
}
