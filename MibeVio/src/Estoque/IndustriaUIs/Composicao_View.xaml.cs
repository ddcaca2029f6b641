/*
 * Lists product compositions in a DevExpress grid whose InfiniteSource loads rows page by page as
 * the user scrolls. Each search builds a new source. Its FetchRows handler calls
 * ProdutoComposicaoBLL.list with three things: the filter text captured when the search ran, the
 * grid's sort turned into an ORDER BY string, and the skip offset. Toolbar items open the
 * composition or disaggregation editor, move the host frame to the production or disaggregation
 * order views, or delete the selected row after confirmation. Exceptions are caught in each
 * handler and shown in the host window's result label.
 */
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;
using Entity;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util.Extensions;
using static BLL.ProdutoComposicaoBLL;

namespace MibeVio.Estoque.IndustriaUIs
{
    public partial class Composicao_View : UserControl
    {
        private Principal winPai;
        /// <summary>
        /// Holds the text read when updateGrid last ran, so pages fetched later by scrolling keep
        /// using that filter even if the textbox has changed since.
        /// </summary>
        private string strFiltro = string.Empty;

        public Composicao_View(Principal p)
        {
            App.valCurrentUserActive(Keys.TIPO_SERIAL.NAOVALIDA);
            InitializeComponent();
            winPai = p;
            txtSearch_Nome.Focus();
            // Starts hidden; the AsyncOperationStarted and AsyncOperationCompleted handlers switch
            // it on and off around each fetch.
            gridControl.ShowLoadingPanel = false;
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            updateGrid();
        }

        public void updateGrid()
        {
            try
            {
                // If this check throws, the catch below shows the message and the grid keeps
                // whatever source it already had.
                CommonBLL
                    .valPermissaoNegativa(Tela.NaoPermiteVisualizarComposicao, Tipo.ProdutoComposicao);

                strFiltro = txtSearch_Nome.Text;

                InfiniteSource source = new InfiniteSource
                {
                    ElementType = typeof(ProdutoComposicao),
                };

                // Every call adds one more Unloaded handler, one for each source created by a
                // search.
                Unloaded += (o, e) =>
                {
                    source.Dispose();
                };

                // Called by the grid for each page it needs; e.Skip is the number of rows already
                // loaded.
                source.FetchRows += (o, e) =>
                {
                    FetchRowsResult res = FetchRows(e);
                    e.Result = res.Rows;
                    e.HasMoreRows = res.HasMoreRows;
                };
                gridControl.ItemsSource = source;
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            List<ProdutoComposicao> list =
                ProdutoComposicaoBLL.list(strFiltro, customOrderBy(e), e.Skip);

            var rows = list.ToArray();
            // Reports more rows only when the page holds exactly Login.get.User.Linhas rows. For
            // example, with Linhas at 50, a page of 50 makes the grid ask again at Skip 50, while
            // a page of 37 ends paging.
            return new FetchRowsResult(rows, list.Count.Equals(Login.get.User.Linhas), null);
        }

        /// <summary>
        /// Joins the grid's sort columns into one clause, mapping each property through
        /// getCustomOrderByName. For example, Nome ascending then code descending gives
        /// "&lt;nome&gt; ASC, &lt;code&gt; DESC". With no sort it returns an empty string.
        /// </summary>
        private static string customOrderBy(FetchRowsEventArgs e)
        {
            if (e.SortOrder.Length != 0)
            {
                string customOrderBy = string.Empty;
                foreach (SortDefinition sd in e.SortOrder)
                {
                    string orderBy = getCustomOrderByName(sd.PropertyName);
                    // The separator goes only before the second and later entries, so the clause
                    // never starts with a comma.
                    string isEmpty = customOrderBy.isEmpty() ? string.Empty : ", ";
                    customOrderBy +=
                        sd.Direction.Equals(System.ComponentModel.ListSortDirection.Ascending)
                            ? isEmpty + orderBy + " ASC"
                            : isEmpty + orderBy + " DESC";
                }
                return customOrderBy;
            }
            else
            {
                return string.Empty;
            }
        }

        private void gridControl_AsyncOperationCompleted(object sender, System.Windows.RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = false;

            // Runs after each async fetch, so the empty-result message follows the latest search.
            if (gridControl.VisibleRowCount.isZero())
                winPai.setResult("Nenhum item encontrado.");
            else
                winPai.setResult(string.Empty);
        }

        private void validSelectedRow()
        {
            // Requires exactly one selected row; none or several throw, and the caller's catch
            // shows the message.
            if (!(tableView1.Grid.GetSelectedRowHandles().Length == 1))
                throw new Exception("Selecione um registro.");
        }

        private void gridControl_AsyncOperationStarted(object sender, System.Windows.RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = true;
        }

        private void BiNewComposicao_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ComposicaoUI ui = new ComposicaoUI(this, ProdutoComposicao.TIPO.Composicao);
                ui.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
            finally
            {
                // Runs even when creating or showing the editor throws, so the list is refreshed
                // in both cases.
                updateGrid();
            }
        }

        private void BiEditComposicao_ItemClick(object sender, ItemClickEventArgs e)
        {
            callEdit();
        }

        private void biOrdemProducao_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                winPai.documentFrame.Navigate(new Ordem_Producao_View(winPai));
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void BiNewDesagregacao_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ComposicaoUI ui = new ComposicaoUI(this, ProdutoComposicao.TIPO.Desagregacao);
                ui.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
            finally
            {
                updateGrid();
            }
        }

        private void BiOrdemDesagregacao_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                winPai.documentFrame.Navigate(new DesagregacaoView(winPai));
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Checked before the selection, so a blocked mode stops the delete before any row
                // is read.
                CommonBLL.verifBlockedByModoBridge();
                validSelectedRow();

                // Code and name only build the confirmation text; the Ide identifies the row
                // passed to del.
                Guid ide = gridControl.getGuidValueFromSelectedItem("Ide");
                string cod = gridControl.getStringValueFromSelectedItem("Produto__CodigoPadraoFilial");
                string nom = gridControl.getStringValueFromSelectedItem("Produto__Nome");

                if (
                    WinUIMessageBox.Show(Window.GetWindow(this), cod + " - " + nom, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel,
                                         MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.None)
                              .Equals(MessageBoxResult.OK))
                {
                    // del and get come from the static import of ProdutoComposicaoBLL.
                    del(ide, cod);
                    updateGrid();
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void callEdit()
        {
            try
            {
                validSelectedRow();

                Guid ide = gridControl.getGuidValueFromSelectedItem("Ide");

                // The editor receives the record loaded again by Ide through get, not the grid's
                // row object.
                ComposicaoUI ui = new ComposicaoUI(get(ide), this);
                ui.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
            finally
            {
                updateGrid();
            }
        }

        private void TableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            callEdit();
        }

        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the search box starts the same search as the button.
            if (e.Key.Equals(Key.Return))
                updateGrid();
        }
    }
}
