/*
 * Lists CentroCusto records in a grid that loads rows page by page, filtered by the text in the
 * name search box, and opens edit windows for the selected row or deletes it. updateLinq builds a
 * new InfiniteSource whose FetchRows handler calls the static FetchRows. That method reads the
 * static strNome filter and the user's row count for each page. The search button, the Return key
 * in the search box and a confirmed delete all rebuild the source. Errors are written to the
 * Principal's bResult.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Entity;
using BLL;
using MibeVio.Financeiro.CentroCustoUIs;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.WindowsUI;
using DevExpress.Xpf.Data;

namespace MibeVio.Financeiro.CentroCustoUIs {
    public partial class CentroCustoView: System.Windows.Controls.UserControl {
        private Principal winPai;
        /// <summary>
        /// Static, so every instance of this view shares one filter. The static FetchRows reads it
        /// each time the grid asks for rows, not when the source is built.
        /// </summary>
        private static String strNome;
        public CentroCustoView(Principal p) {
            App.valCurrentUserActive();
            this.InitializeComponent();

            winPai = p;
            this.updateLinq();
            // Runs after updateLinq has copied the search box text. Any fetch that reads strNome
            // after this point filters by an empty string until the next search.
            strNome = string.Empty;
        }

        private void biNew_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                winPai.bResult.Content = (string.Empty);
                CentroCustoUI winCentroCusto = new CentroCustoUI();
                winCentroCusto.Show();
            } catch (Exception ex) {
                winPai.bResult.Content = (ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Shared by the edit button and the grid double-click. It requires a selected row, loads
        /// the entity by the row's Ide column and opens it with Show in CentroCustoUI.
        /// </summary>
        private void callEdit() {
            try {
                gridControl.validSelectedRow();
                CentroCustoUI winCentroCusto = new CentroCustoUI(CentroCustoBLL.get(gridControl.getGuidValueFromSelectedItem("Ide")));
                winCentroCusto.Show();
            } catch (Exception ex) {
                winPai.bResult.Content = (ex.getExceptionMessage());
            }
        }

        private void biEdit_ItemClick(object sender, ItemClickEventArgs e) {
            this.callEdit();
        }

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            this.callEdit();
        }

        private void biDelete_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                gridControl.validSelectedRow();
                winPai.bResult.Content = string.Empty;
                MessageBoxResult result = WinUIMessageBox.Show(Window.GetWindow(this), gridControl.getStringValueFromSelectedItem("Codigo") + " - " + gridControl.getStringValueFromSelectedItem("Nome"), "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.None);

                if (result.Equals(MessageBoxResult.OK)) {
                    // The entity is loaded by the row's Ide before it is deleted. updateLinq then
                    // rebuilds the source, so the removed row is no longer fetched.
                    CentroCustoBLL.del(CentroCustoBLL.get(gridControl.getGuidValueFromSelectedItem("Ide")).Ide);
                    updateLinq();
                }
            } catch (Exception ex) {
                winPai.bResult.Content = (ex.getExceptionMessage());
            }
        }

        public void updateLinq() {
            try {
                // If this check throws, the catch shows its message and the grid keeps its
                // previous source.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarCentroCusto);
                strNome = txtSearch_Nome.Text;

                InfiniteSource source = new InfiniteSource { ElementType = typeof(CentroCusto) };

                // Each call adds another Unloaded handler, so every source built by repeated
                // searches is disposed when the control unloads.
                Unloaded += (o, e) => source.Dispose();

                source.FetchRows += (o, e) => {
                    FetchRowsResult items = FetchRows(e);
                    e.Result = items.Rows;
                    e.HasMoreRows = items.HasMoreRows;
                };

                gridControl.ItemsSource = source;
            } catch (Exception ex) {
                winPai.bResult.Content = (ex.getExceptionMessage());
            }
        }

        static FetchRowsResult FetchRows(FetchRowsEventArgs e) {
            // e.Skip is the row offset, and Login.get.User.Linhas is the page size passed to the
            // list query.
            List<CentroCusto> rows = CentroCustoBLL.list(strNome, e.getOrderBy(""), e.Skip, Login.get.User.Linhas);
            object[] dataRows = rows.ToArray();

            // A full page means more rows may exist. With Linhas 50, a page of 50 rows asks for
            // another page, while a page of 30 ends the loading. If the last page holds exactly 50
            // rows, one more fetch returns an empty page.
            return new FetchRowsResult(dataRows, rows.Count == Login.get.User.Linhas, null);
        }

        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Return)) this.updateLinq();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e) {
            this.updateLinq();
        }

        private void biHome_ItemClick(object sender, ItemClickEventArgs e) {
            winPai.documentFrame.Navigate(new MibeVio.Financeiro.ContaPagarUIs.ContaPagar_View(winPai));
        }

    }
}
