/*
 * Lists custom reports in a DevExpress grid inside the main window's document frame, loading rows
 * page by page and filtering them by the name typed in the search box. The grid's sort columns set
 * the order of each fetch. Toolbar items open a maximized editor window for a new or selected
 * report, delete the selected report after confirmation, or go back to the print screen. Errors
 * from these actions are shown in the parent window's result label. The criteria field links
 * searching to fetching: updateGrid copies the search text into it, and every later fetch reads
 * it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using MibeVio.Configuracoes.ImpressaoUIs;

using Entity;
using static Entity.Keys;

using BLL;
using System.Threading.Tasks;

using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Util.Extensions;

namespace MibeVio.Configuracoes.CustomReportUIs
{
    public partial class CustomReportView : UserControl
    {
        Principal winPai;
        string criteria;

        public CustomReportView(Principal p)
        {
            App.valCurrentUserActive(TIPO_SERIAL.CORE);
            CommonBLL.verifBlockedByModoBridge();

            this.InitializeComponent();

            this.winPai = p;
            // The grid gets no rows until updateGrid first sets its items source.
            this.criteria = string.Empty;
        }

        private void biHome_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                this.winPai.documentFrame.Navigate(new Impressao_View(this.winPai));
            }
            catch (Exception ex)
            {
                this.winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                CustomReportUI op = new CustomReportUI(this) { WindowState = WindowState.Maximized };
                op.Show();
            }
            catch (Exception ex)
            {
                this.winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biEdit_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            this.callEdit();
        }

        private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Clears any earlier message so a stale error does not stay on screen after a
                // successful delete.
                this.winPai.bResult.Content = string.Empty;

                Guid ide = this.gridControl.getIdeFromSelectedItemAndValidateRow("Ide");
                string nome = this.gridControl.getStringValueFromSelectedItem("Nome");

                MessageBoxResult result = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this), nome, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel);
                if (result.Equals(MessageBoxResult.OK))
                {
                    CustomReportBLL.delTransaction(ide);
                    // Rebuilds the grid source so the removed row disappears.
                    this.updateGrid();
                }
            }
            catch (Exception ex)
            {
                this.winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            this.updateGrid();
        }

        private void TableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            this.callEdit();
        }


        async Task<FetchRowsResult> FetchRowsAsync(FetchRowsAsyncEventArgs e)
        {
            // Fetches one page: e.Skip is the offset and the user's Linhas setting is the page
            // size.
            List<CustomReport> issues = await CustomReportBLL.listAsync(this.criteria, customOrderBy(e), e.Skip, Login.get.User.Linhas);
            object[] rows = issues.ToArray();
            // A full page tells the grid there may be more rows. With Linhas 50, a page of 50 asks
            // for another page, while a page of 37 stops paging.
            return new FetchRowsResult(rows, issues.Count.Equals(Login.get.User.Linhas));
        }

        /// <summary>
        /// Builds sort text from the grid's sort columns. For example, Nome ascending then Ide
        /// descending gives "Nome ASC, Ide DESC", and no sort columns gives an empty string.
        /// </summary>
        static string customOrderBy(FetchRowsAsyncEventArgs e)
        {
            if (e.SortOrder.Length.isGreaterThanZero())
            {
                string orderByRes = string.Empty;

                foreach (var order in e.SortOrder)
                {
                    string propertyName = order.PropertyName;
                    string comma = string.IsNullOrEmpty(orderByRes) ? string.Empty : ", ";

                    orderByRes += order.Direction.Equals(ListSortDirection.Ascending) ? comma + propertyName + " ASC" : comma + propertyName + " DESC";
                }

                return orderByRes;
            }
            else
                return string.Empty;
        }

        internal void updateGrid()
        {
            // Takes a snapshot of the search text, so typing has no effect on fetches until this
            // method runs again.
            this.criteria = this.txtSearch_Nome.Text;
            
            // Each call makes a new source, which restarts paging from the first row. It also adds
            // one more Unloaded handler to dispose that source.
            var source = new InfiniteAsyncSource { ElementType = typeof(CustomReport) };
            Unloaded += (o, e) => source.Dispose();
            source.FetchRows += (o, e) => { e.Result = FetchRowsAsync(e); };
            this.gridControl.ItemsSource = source;
        }

        private void txtSearch_Nome_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter runs the same search as the search button.
            if (e.Key.Equals(System.Windows.Input.Key.Return))
                this.updateGrid();
        }

        void callEdit()
        {
            try
            {
                Guid ide = this.gridControl.getIdeFromSelectedItemAndValidateRow("Ide");
                CustomReportUI op = new CustomReportUI(CustomReportBLL.get(ide), this);
                op.Show();
            }
            catch (Exception ex)
            {
                this.winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        
    }
}
