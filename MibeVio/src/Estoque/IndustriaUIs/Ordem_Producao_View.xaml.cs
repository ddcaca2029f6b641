/*
 * Lists production orders in a grid that loads rows on demand, page by page, using the search text
 * captured when the last search ran. The constructor keeps the main window, which is used for
 * navigation and for showing errors and status in its result area. Searching (Enter or the button)
 * rebuilds the data source, and each page request calls FetchRows with that filter and the grid's
 * sort order. New, edit (button or double-click) and delete act on the selected order. Most
 * failures are caught and their message is shown in the main window instead of being thrown.
 */
using BLL;
using DAL;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;
using Entity;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util.Extensions;

namespace MibeVio.Estoque.IndustriaUIs
{
    public partial class Ordem_Producao_View : UserControl
    {
        /// <summary>
        /// Snapshot of the search box taken in updateGrid; pages fetched later use this value, so
        /// text typed without searching again does not change the rows loaded.
        /// </summary>
        private string strFiltro = string.Empty;
        private Principal winPai;

        public Ordem_Producao_View(Principal p)
        {
            App.valCurrentUserActive();

            InitializeComponent();

            this.winPai = p;

            this.txtSearch_Nome.Focus();

            this.gridControl.ShowLoadingPanel = false;
        }

        private void biHome_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            this.winPai.documentFrame.Navigate(new Composicao_View(this.winPai));
        }

        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                Ordem_ProducaoUI win = new Ordem_ProducaoUI(this);
                win.Show();
            }
            catch (System.Exception ex)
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
            // The previous message is cleared first, so any message left after this runs comes
            // from this delete.
            this.winPai.bResult.Content = string.Empty;

            try
            {
                this.validSelectedRow();

                CommonBLL.valPermissao(Tela.OrdemProducao, Tipo.EXCLUIR);

                System.Guid ide = this.gridControl.getGuidValueFromSelectedItem("Ide");
                string produto = this.gridControl.getStringValueFromSelectedItem("Produto__Nome");
                string ordem = this.gridControl.getStringValueFromSelectedItem("Ordem");

                // The prompt names the order as "ordem - produto", or just the product when the
                // order number is empty; the row is removed only on OK.
                if (WinUIMessageBox.Show(Window.GetWindow(this), ordem.isNotEmpty() ? ordem + " - " + produto : produto, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel).Equals(MessageBoxResult.OK))
                {
                    ProducaoBLL.del(ide);

                    this.updateGrid();
                }
            }
            catch (System.Exception ex)
            {
                this.winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Throws unless exactly one row is selected, so zero or multiple selections both stop edit
        /// and delete before any data access.
        /// </summary>
        private void validSelectedRow()
        {
            int[] rows = this.gridControl.GetSelectedRowHandles();

            if (!rows.Length.Equals(1))
                throw new System.Exception("Selecione um registro.");
        }

        private void callEdit()
        {
            try
            {
                this.validSelectedRow();

                System.Guid ide = this.gridControl.getGuidValueFromSelectedItem("Ide");

                // The record is loaded again by its Ide rather than taken from the grid row, so
                // the editor gets the full entity.
                Producao producao = ProducaoBLL.get(ide);

                Ordem_ProducaoUI win = new Ordem_ProducaoUI(producao, this);
                win.Show();
            }
            catch (System.Exception ex)
            {
                this.winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Each call replaces the grid's source with a new one, which restarts paging from the
        /// first row. If the permission check throws, the old source stays bound and only the
        /// message is shown.
        /// </summary>
        public void updateGrid()
        {
            try
            {
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarProducao, Tipo.INCLUIR);

                this.strFiltro = this.txtSearch_Nome.Text;

                InfiniteSource source = new InfiniteSource() { ElementType = typeof(Producao) };

                // Each source built here subscribes its own disposal to Unloaded, so it is
                // released when the view leaves the screen.
                this.Unloaded += (object o, RoutedEventArgs e) => { source.Dispose(); };

                source.FetchRows += (object o, FetchRowsEventArgs e) =>
                {
                    FetchRowsResult result = this.FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };

                this.gridControl.ItemsSource = source;
            }
            catch (System.Exception ex)
            {
                this.winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// e.Skip is the number of rows already loaded. More rows are assumed to exist only when a
        /// full page came back, with the page size taken from the user's Linhas; for example, with
        /// Linhas 50, a page of 50 asks for another fetch, while 37 ends the list.
        /// </summary>
        private FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            List<Producao> list = ProducaoBLL.list(strFiltro, Producao.TIPO.ORDEM_PRODUCAO, customOrderBy(e), e.Skip);

            return new FetchRowsResult(list.ToArray(), list.Count.Equals(Login.get.User.Linhas));
        }

        /// <summary>
        /// Joins the grid's sort columns into one clause, mapping each property name through
        /// ProducaoBLL; sorting Nome ascending, then Data descending, gives "Nome ASC, Data DESC".
        /// With no sort columns it returns an empty string.
        /// </summary>
        private static string customOrderBy(FetchRowsEventArgs e)
        {
            if (!e.SortOrder.Length.Equals(0))
            {
                string orderBy = string.Empty;
                foreach (var sortDefinition in e.SortOrder)
                {
                    string name = ProducaoBLL.getCustomOrderByName(sortDefinition.PropertyName);
                    string virgula = orderBy.isEmpty() ? string.Empty : ", ";

                    orderBy +=
                        sortDefinition.Direction.Equals(System.ComponentModel.ListSortDirection.Ascending)
                        ? virgula + name + " ASC"
                        : virgula + name + " DESC";
                }

                return orderBy;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// After a page finishes loading, the spinner is hidden and the main window shows "Nenhum
        /// registro localizado" when no rows are visible, or clears the message otherwise.
        /// </summary>
        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e)
        {
            this.gridControl.ShowLoadingPanel = false;

            if (this.gridControl.VisibleRowCount.isZero())
                this.winPai.setResult("Nenhum registro localizado");
            else
                this.winPai.setResult(string.Empty);
        }

        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e)
        {
            this.gridControl.ShowLoadingPanel = true;
        }

        private void TableView1_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            this.callEdit();
        }

        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                this.updateGrid();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            this.updateGrid();
        }
    }
}
