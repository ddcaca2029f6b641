/*
 * Lists production records of the disaggregation type in a DevExpress grid that loads page by page
 * through an InfiniteSource, and lets the user open an editor for a new or selected record, delete
 * a record after confirmation, or return to another view. Each search copies the box text into
 * strFiltro and gives the grid a fresh source. Each page request then reads that filter, the
 * grid's sort and its skip count to call ProducaoBLL.list. Errors from every action are shown in
 * the parent window's bResult label rather than thrown.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BLL;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;
using Entity;
using Util.Extensions;
using static Entity.Extensions;

namespace MibeVio.Estoque.IndustriaUIs
{
    public partial class DesagregacaoView : UserControl
    {
        /// <summary>
        /// Snapshot of the search text taken by updateGrid; FetchRows reads it for every page, so
        /// later pages keep the filter of the last search even if the box has been edited since.
        /// </summary>
        private string strFiltro = string.Empty;

        /// <summary>
        /// Parent window that supplies the navigation frame and the result label used by every
        /// handler; set once in the constructor.
        /// </summary>
        private Principal winPai;

        #region [ CONSTRUTOR ]

        public DesagregacaoView(Principal p)
        {
            App.valCurrentUserActive();

            InitializeComponent();

            winPai = p;

            txtSearch_Nome.Focus();

            // The loading panel starts hidden and is then switched by the async started and
            // completed handlers.
            gridControl.ShowLoadingPanel = false;
        }

        #endregion

        #region [ CONTROLLER ]

        private void biHome_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            winPai.documentFrame.Navigate(new Composicao_View(winPai));
        }

        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                new DesagregacaoUI(this).Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = Entity.Extensions.getExceptionMessage(ex);
            }
        }

        private void biEdit_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callEdit();
        }


        private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // Clears the previous message so only this attempt's outcome is shown.
            winPai.bResult.Content = string.Empty;
            try
            {
                // The selection and permission checks run before any value is read, so a failure
                // in either reaches the catch without showing the confirmation box.
                validSelectedRow();

                CommonBLL.valPermissao(Entity.Tela.Desagregacao, BLL.Tipo.Excluir);

                var ide = Entity.Extensions.getGuidValueFromSelectedItem(gridControl, "Ide");
                var ordem = Entity.Extensions.getStringValueFromSelectedItem(gridControl, "Ordem");
                var nome = Entity.Extensions.getStringValueFromSelectedItem(gridControl, "Produto__Nome");
                // The caption joins order and name when an order exists, e.g. "A7 - Produto X";
                // otherwise it shows the name alone.
                if (WinUIMessageBox.Show(Window.GetWindow(this),
                    ordem.isNotEmpty() ? ordem + " - " + nome : nome
                    , "Tem certeza que deseja remover o item?",
                    MessageBoxButton.OKCancel).Equals(MessageBoxResult.OK))
                {
                    ProducaoBLL.del(ide);
                    // Rebuilds the source so the removed row is no longer listed.
                    updateGrid();
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = Entity.Extensions.getExceptionMessage(ex);
            }
        }

        private void validSelectedRow()
        {
            // Exactly one selected row is required; zero or several throw, and the caller's catch
            // shows the message.
            if (tableView1.Grid.GetSelectedRowHandles().Length != 1)
                throw new Exception("Selecione um registro.");
        }

        private void callEdit()
        {
            try
            {
                validSelectedRow();

                var ide = Entity.Extensions.getGuidValueFromSelectedItem(gridControl, "Ide");

                var producao = ProducaoBLL.get(ide);
                new DesagregacaoUI(producao, this).Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = Entity.Extensions.getExceptionMessage(ex);
            }
        }

        public void updateGrid()
        {
            try
            {
                // If this check throws, the catch shows the message and the grid keeps its current
                // source.
                CommonBLL.valPermissaoNegativa(Entity.Tela.NaoPermiteVisualizarDesagregacao, BLL.Tipo.Visualizar);

                strFiltro = txtSearch_Nome.Text;

                var source = new InfiniteSource { ElementType = typeof(Producao) };
                // Each call adds another Unloaded handler, so every source created by earlier
                // searches is disposed when the control unloads.
                Unloaded += (o, e) => { source.Dispose(); };
                source.FetchRows += (o, e) =>
                {
                    var result = FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };
                gridControl.ItemsSource = source;
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = Entity.Extensions.getExceptionMessage(ex);
            }
        }

        private FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            var tableVM = ProducaoBLL.list(strFiltro, Producao.TIPO.Desagregacao,
                customOrderBy(e), e.Skip);

            object[] rows = tableVM.ToArray();

            // More rows are assumed only when a page is full. With Linhas = 50, 50 returned rows
            // ask for another page, while 37 end the list.
            var myresult = new FetchRowsResult(rows, tableVM.Count.Equals(Login.get.User.Linhas), null);

            return myresult;
        }

        private static string customOrderBy(FetchRowsEventArgs e)
        {
            // With no sort columns an empty string is passed, and the list keeps its own default
            // order.
            if (e.SortOrder.Length == 0) return string.Empty;

            var customOrderBy = string.Empty;
            foreach (var desc in e.SortOrder)
            {
                var customOrder = ProducaoBLL.getCustomOrderByName(desc.PropertyName);
                var separador = customOrderBy.isEmpty() ? string.Empty : ", ";
                // Two sort columns, the first ascending and the second descending, give "c1 ASC,
                // c2 DESC", where c1 and c2 come from getCustomOrderByName.
                customOrderBy += desc.Direction == ListSortDirection.Ascending ? separador + customOrder + " ASC" : separador + customOrder + " DESC";
            }
            return customOrderBy;
        }
        #endregion

        #region [ GRID ]
        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = false;
            // Runs after each load, so a search with no matches shows a message instead of an
            // empty grid with no explanation.
            if (gridControl.VisibleRowCount.isZero())
                winPai.setResult("Nenhum registro localizado");
            else
                winPai.setResult(string.Empty);
        }

        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = true;
        }

        private void TableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            callEdit();
        }
        #endregion

        #region [ CONTROLS ]

        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter in the search box runs the same search as the button.
            if (e.Key.Equals(Key.Return))
                updateGrid();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            updateGrid();
        }
        #endregion
    }
}
