/*
 * Lists merchandise classifications that have add-ons, with toolbar actions to create, edit and
 * delete add-ons and to go back to the Gourmet view. updateGrid binds a new InfiniteSource to the
 * grid, and that source pages data through FetchRows. FetchRows uses the search text captured in
 * strFiltro, the grid's current sort and the row offset. Edit and delete read the selected row's
 * "Ide" from the grid, and a confirmed delete rebuilds the source. Exceptions in the handlers are
 * caught and their message is shown in the parent window's bResult.
 */
using DevExpress.Xpf.Bars;
using System;
using Entity;
using BLL;
using Util.Exceptions;
using System.Windows;
using DevExpress.Xpf.Editors;
using DAL.Repositorys;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Data;
using System.Collections.Generic;
using MibeVio.Comercial.TransporteUIs;
using DevExpress.Data.Linq;
using System.ComponentModel;
using Util.Extensions;
using System.Windows.Controls;
using static Entity.Keys;
using Entity.Enumerators;

namespace MibeVio.Outros.GourmetUIs.AdicionalUIs {
    public partial class Adicional_C_Mercadologica_View : UserControl {
        /// <summary>
        /// Parent window, used for navigation and for showing error messages in bResult.
        /// </summary>
        private Principal winPai;
        /// <summary>
        /// Search text copied when updateGrid runs; every page fetch reads this copy rather than
        /// the text box, so text typed later only applies after the next search.
        /// </summary>
        private string strFiltro = string.Empty;

        public Adicional_C_Mercadologica_View(Principal p) {
            // Runs before InitializeComponent, so the user check happens before any control is
            // built.
            App.valCurrentUserActive(TIPO_SERIAL.GOURMET);
            InitializeComponent();
            winPai = p;
            txtSearch_Nome.Focus();
            gridControl.ShowLoadingPanel = false;
        }

        private void biNew_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                // Passes this view to the add-on window, which gets no classification to edit.
                Adicional_ProdutoUI wui = new Adicional_ProdutoUI(this);
                wui.Show();
            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biEdit_ItemClick(object sender, ItemClickEventArgs e) {
            callEdit();
        }

        private void callEdit() {
            try {
                // Reads the "Ide" of the selected row; if the row fails validation, the exception
                // goes to the catch and appears in bResult.
                Guid ide = gridControl.getIdeFromSelectedItemAndValidateRow("Ide");
                // Loads the classification by its Ide and opens the add-on window on it, together
                // with this view.
                Adicional_ProdutoUI wui = new Adicional_ProdutoUI(Classificacao_MercadologicaBLL.get(ide), this);
                wui.Show();
            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e) {
            gridControl.ShowLoadingPanel = true;
        }

        #region Controles gridControl e filtro

        private void TableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e) => callEdit();

        #endregion

        private void biHome_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                winPai.documentFrame.Navigate(new Gourmet_View(winPai));
            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biDelete_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                // Checked before the selection is read, so a blocked state stops the delete before
                // any dialog appears.
                CommonBLL.verifBlockedByModoBridge();
                Guid ide = gridControl.getIdeFromSelectedItemAndValidateRow("Ide");
                // The row's "getNome" value becomes the text of the confirmation dialog.
                string getNome = gridControl.getStringValueFromSelectedItem("getNome");
                if (DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this), getNome, "Tem certeza que deseja remover todos os adicionais do item?", MessageBoxButton.OKCancel).Equals(MessageBoxResult.OK)) {
                    // Runs only after OK; the dialog asks about removing all of the item's
                    // add-ons.
                    AdicionalBLL.delByClassificacaoMercadologicaTransaction(ide);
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
                // Each call creates a new source and adds another Unloaded handler, so every
                // source created here is disposed when the control unloads.
                InfiniteSource source = new InfiniteSource { ElementType = typeof(Classificacao_Mercadologica) };
                Unloaded += (o, e) => source.Dispose();
                source.FetchRows += (o, e) => {
                    var r = FetchRows(e);
                    e.Result = r.Rows;
                    // HasMoreRows tells the grid whether to ask for another page after this one.
                    e.HasMoreRows = r.HasMoreRows;
                };
                gridControl.ItemsSource = source;
            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private FetchRowsResult FetchRows(FetchRowsEventArgs e) {
            List<Classificacao_Mercadologica> linha = Classificacao_MercadologicaBLL.listJoinAdicional(strFiltro, customOrderBy(e), e.Skip);
            // A page counts as full when its size equals the user's row limit; with Linhas = 50,
            // 50 rows sets HasMoreRows true and 30 ends paging. If the last page holds exactly 50,
            // one more fetch returns 0 rows and stops.
            return new FetchRowsResult(linha.ToArray(), linha.Count.Equals(Login.get.User.Linhas));
        }

        /// <summary>
        /// Builds the ORDER BY text from the grid's sort list, using the same name from
        /// getCustomOrderByName for every entry and changing only the direction; two sorts,
        /// ascending then descending, give "c ASC, c DESC". No sort gives an empty string.
        /// </summary>
        private static string customOrderBy(FetchRowsEventArgs e) {
            if (e.SortOrder.Length.isGreaterThanZero()) {
                string o = string.Empty;
                foreach (SortDefinition item in e.SortOrder) {
                    string c = Classificacao_MercadologicaBLL.getCustomOrderByName();
                    // The first entry gets no separator and each later one is prefixed with ", ".
                    string spaceOrComma = o.isEmpty() ? string.Empty : ", ";
                    o += item.Direction.Equals(ListSortDirection.Ascending) ? spaceOrComma + c + " ASC" : spaceOrComma + c + " DESC";
                }
                return o;
            } else
                return string.Empty;
        }
    }
}
