/*
 * Shows a paged, server-sorted grid of EtiquetaReport records of type TIPO.ENTREGA, filtered by
 * name, and opens EtiquetaReportEntregaUI for new or selected entries. The search button or Enter
 * calls updateGrid, which checks permission, copies the search text into strNome and gives the
 * grid a new InfiniteAsyncSource. The grid then pulls pages through FetchRowsAsync, with its sort
 * state turned into text by customOrderBy. Errors from the actions are shown in the parent
 * window's bResult.
 */
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;
using Entity;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util;
using Util.Extensions;
using static Entity.EtiquetaReport;

namespace MibeVio.Configuracoes.ImpressaoUIs.Etiqueta_ReportUIs.Entrega {

    public partial class EtiquetaReportEntregaView : UserControl {        

        public EtiquetaReportEntregaView(Principal p) {
            this.InitializeComponent();

            // Runs after InitializeComponent and before winPai, the window every handler reports
            // through, is stored.
            App.valCurrentUserActive();

            this.winPai = p;
            this.strNome = string.Empty;
            this.gridControl.ShowLoadingPanel = false;

        }

        /// <summary>
        /// Requests one page of Login.get.User.Linhas rows starting at e.Skip. A full page tells
        /// the grid more may exist: with Linhas = 50, a page of 50 rows makes it fetch again at
        /// Skip 50, while a page of 30 rows ends scrolling.
        /// </summary>
        private async Task<FetchRowsResult> FetchRowsAsync(FetchRowsAsyncEventArgs e) {

            var issues = await EtiquetaReportBLL.list(this.strNome, TIPO.ENTREGA, customOrderBy(e), e.Skip, Login.get.User.Linhas);

            object[] rows = issues.ToArray();
            return new FetchRowsResult(rows, issues.Count.Equals(Login.get.User.Linhas));
        }

        /// <summary>
        /// Joins the sort columns in the grid's order. For example, Nome ascending then Ide
        /// descending gives "Nome ASC, Ide DESC". With no sort it returns an empty string.
        /// </summary>
        private static string customOrderBy(FetchRowsAsyncEventArgs e) {
            if (e.SortOrder.Length.isGreaterThanZero()) {
                string rv = string.Empty;
                foreach (SortDefinition lista in e.SortOrder) {
                    var x = lista.PropertyName;
                    string d = rv.isEmpty() ? string.Empty : ", ";
                    rv += lista.Direction.Equals(ListSortDirection.Ascending) ? d + x + " ASC" : d + x + " DESC";
                }
                return rv;
            } else return string.Empty;
        }
        
        public void updateGrid() {
            try {

                // Runs first, so if it throws, the grid keeps its old source and the message goes
                // to bResult.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarEtiqueta);

                // Copies the text once, so later scrolling and sorting use the text from the last
                // search, not text typed afterwards.
                this.strNome = this.txtSearch_Nome.Text;

                InfiniteAsyncSource source = new InfiniteAsyncSource() { ElementType = typeof(EtiquetaReport) };
                // Each call adds a handler that disposes only this call's source when the view
                // unloads.
                this.Unloaded += (o, e) => source.Dispose();
                source.FetchRows += (o, e) => {
                    e.Result = this.FetchRowsAsync(e);
                };

                this.gridControl.ItemsSource = source;

            } catch (Exception ex) {
                this.winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        //BOTÕES (Novo/Editar/Excluir/Home)
        private void biEdit_ItemClick(object sender, ItemClickEventArgs e) => callEdit();
        private void btnBuscar_Click(object sender, RoutedEventArgs e) => this.updateGrid();

        private void biHome_ItemClick(object sender, ItemClickEventArgs e) => winPai.documentFrame.Navigate(new Impressao_View(winPai));

        private void biNew_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                EtiquetaReportEntregaUI frm = new EtiquetaReportEntregaUI(this);
                frm.Show();
            }
            catch (Exception ex) {
                this.winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biDelete_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                this.winPai.bResult.Content = string.Empty;

                // Shows the selected row's Nome together with the question. Failures from the row
                // helpers land in the catch below.
                if (WinUIMessageBox.Show(Window.GetWindow(this), 
                                         this.gridControl.getStringValueFromSelectedItemAndValidateRow(Tool.GETNAME((string i) => new EtiquetaReport().Nome)), 
                                         "Tem certeza que deseja remover o item?",
                                         MessageBoxButton.OKCancel).Equals(MessageBoxResult.OK)) {

                    EtiquetaReportBLL.delTransaction(this.gridControl.getIdeFromSelectedItemAndValidateRow("Ide"));

                    // Rebuilds the source so the grid no longer lists the removed row.
                    this.updateGrid();
                }
            }
            catch (Exception ex) {
                this.winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Return)) this.updateGrid();
        }

        private void callEdit() {
            try {
                // Reloads the record by Ide through EtiquetaReportBLL.get instead of using the
                // grid row object.
                EtiquetaReportEntregaUI frm = new EtiquetaReportEntregaUI(EtiquetaReportBLL.get(this.gridControl.getIdeFromSelectedItemAndValidateRow("Ide")), this);
                frm.Show();
            } catch (Exception ex) {
                this.winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void TableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e) => callEdit();

        /* ATRIBUTOS E REFERENCIAS */
        private Principal winPai;
        private string strNome;
    }

}
