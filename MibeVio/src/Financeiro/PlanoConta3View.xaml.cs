/*
 * Lists PlanoConta3 records in a grid placed inside the main Principal window, loading rows page
 * by page through a DevExpress InfiniteSource. Each search builds a new source whose static
 * FetchRows reads the filter text stored in the static strNome. New and edit open PlanoConta3UI
 * windows that do not block this view. Delete asks for confirmation and then reloads the grid.
 * Errors are written to the parent window's bResult, and the home button goes back to the
 * receivables or payables view depending on a constructor flag.
 */
using System;
using System.Collections.Generic;
using DevExpress.Xpf.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Entity;
using DevExpress.Xpf.Grid;
using Util.Extensions;
using DevExpress.Xpf.WindowsUI;

namespace MibeVio.Financeiro {
    public partial class PlanoConta3View : UserControl {

        Principal winPai;
        /// <summary>
        /// Static because the static FetchRows reads it, so every instance shares it; updateLinq
        /// sets it and the constructor resets it.
        /// </summary>
        static string strNome;
        /// <summary>
        /// Chooses where biHome navigates: true for the receivables view, false for the
        /// accounts-payable view.
        /// </summary>
        Boolean origRecebiveis;

        public PlanoConta3View(Principal p, Boolean origemRecebiveis) {
            App.valCurrentUserActive ();
            InitializeComponent ();
            this.winPai = p;
            origRecebiveis = origemRecebiveis;
            strNome = string.Empty;
        }

        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                winPai.bResult.Content = string.Empty;
                PlanoConta3UI win = new PlanoConta3UI();
                win.Show();
            }
            catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage ();
            }
        }

        private void callEdit() {
            try {
                // Runs before Codigo is read from the selected row; any exception it throws is
                // caught below and shown in bResult.
                gridControl.validSelectedRow();
                PlanoConta3UI win = new PlanoConta3UI(BLL.PlanoConta3BLL.get(gridControl.getIntValueFromSelectedItem("Codigo")));
                win.Show();
            }
            catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biEdit_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            callEdit();
        }

        private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                gridControl.validSelectedRow();

                winPai.bResult.Content = string.Empty;
                // The confirmation text shows the selected row as "Codigo - Nome".
                MessageBoxResult mr = WinUIMessageBox.Show(Window.GetWindow(this),
                    gridControl.getStringValueFromSelectedItem("Codigo") +  " - " + gridControl.getStringValueFromSelectedItem("Nome"), 
                    "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel);
                if (mr.Equals(MessageBoxResult.OK)) {
                    BLL.PlanoConta3BLL.del(gridControl.getIntValueFromSelectedItem("Codigo"));
                    updateLinq();
                }
            }
            catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage ();
            }
        }

        public void updateLinq() {
            try {
                // The permission is checked before any source is built, so a failure leaves the
                // grid as it was and shows the message.
                BLL.CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarNiveisPlanoConta, BLL.Tipo.Impr);
                strNome = txtBuscar.Text;
                var source = new InfiniteSource() {
                    ElementType = typeof(PlanoConta3)
                };
                // Each call builds a new source and adds its own Unloaded handler to dispose it.
                this.Unloaded += (o, e) => { source.Dispose(); };
                source.FetchRows += (o, e) => {
                    var result = FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };
                gridControl.ItemsSource = source;
            }
            catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Pages are Login.get.User.Linhas rows long, and a full page means more may follow; with
        /// Linhas 50, 50 rows asks for another page and 37 ends it.
        /// </summary>
        static FetchRowsResult FetchRows(FetchRowsEventArgs e) {
            List<PlanoConta3> l = BLL.PlanoConta3BLL.list(strNome, customOrderBy(e), e.Skip, Login.get.User.Linhas);
                return new FetchRowsResult(l.ToArray(), l.Count.Equals(Login.get.User.Linhas), null);
             }
        /// <summary>
        /// Turns the grid's sort columns into an ORDER BY list using names from
        /// getCustomOrderByName, for example "x ASC, y DESC", or returns an empty string when there
        /// is no sort.
        /// </summary>
        static string customOrderBy(FetchRowsEventArgs e) {
             if (e.SortOrder.Length > 0) {
                    string orderby = string.Empty;
                    foreach (var sortProperty in e.SortOrder) {
                        var piNome = BLL.PlanoConta3BLL.getCustomOrderByName(sortProperty.PropertyName);
                        var piName = (orderby.isEmpty() ? string.Empty : ", ");
                        orderby += sortProperty.Direction == System.ComponentModel.ListSortDirection.Ascending ? piName + piNome + " ASC" : piName + piNome + " DESC";
                    }
                    return orderby;
                } else
                    return string.Empty;
            } 


        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e) {
            // Pressing Enter in the search box runs the same search as the button.
            if (e.Key.Equals(Key.Return))
                updateLinq();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e) {
            updateLinq();
        }


        private void biHome_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            if (origRecebiveis)
                winPai.documentFrame.Navigate(new RecebiveisUIs.Recebiveis_View(winPai));
            else
                winPai.documentFrame.Navigate(new ContaPagarUIs.ContaPagar_View(winPai));

        }
        private void tableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e) {
            callEdit();
        }
    }
}
