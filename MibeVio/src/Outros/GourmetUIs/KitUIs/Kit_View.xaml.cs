/*
 * Page that lists kits (products joined with their additionals) in a DevExpress grid that loads
 * rows on demand, and offers ribbon commands to create, edit or delete a kit or return to the
 * Gourmet page. updateGrid snapshots the search text into strFiltro and binds a new InfiniteSource
 * whose FetchRows callback asks ProdutoBLL for each page with the grid's current sort and skip
 * offset. Any exception from these actions is shown in the parent window's bResult area instead of
 * propagating.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.WindowsUI;
using Entity;
using Util.Extensions;

namespace MibeVio.Outros.GourmetUIs.KitUIs
{
    public partial class Kit_View
    {
        /// <summary>
        /// Parent window that supplies the bResult status area and the documentFrame used for
        /// navigation.
        /// </summary>
        private Principal winPai;
        
        /// <summary>
        /// Filter captured when updateGrid runs, so text typed afterwards does not change later
        /// page fetches until the grid is refreshed again.
        /// </summary>
        private string strFiltro = string.Empty;

        public Kit_View(Principal p)
        {
            InitializeComponent();
            App.valCurrentUserActive();
            winPai = p;
            txtSearch_Nome.Focus();
            gridControl.ShowLoadingPanel = false;
        }

        #region Ribbon

        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                var win = new KitUI(this);
                win.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
        
        private void biEdit_ItemClick(object sender, ItemClickEventArgs e)
        {
            callEdit();
        }
        
        private void callEdit()
        {
            try
            {
                // The selected row's Codigo is passed through the validating getter and used to
                // load the product for the edit window.
                var win = new KitUI(BLL.ProdutoBLL.get(gridControl.getStringValueFromSelectedItemAndValidateRow(nameof(Produto.Codigo))), this);
                win.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void TableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            callEdit();
        }        
        
        private void biHome_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                winPai.documentFrame.Navigate(new Gourmet_View(winPai));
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
                BLL.CommonBLL.verifBlockedByModoBridge();

                string strCod = gridControl.getStringValueFromSelectedItemAndValidateRow(nameof(Produto.Codigo));
                string strNome = gridControl.getStringValueFromSelectedItem(nameof(Produto.Nome));

                // The confirmation shows "code - name" as its message, and deletion runs only when
                // the user answers OK.
                var result = WinUIMessageBox.Show(Window.GetWindow(this), strCod + " - " + strNome, "Tem certeza que deseja remover o kit selecionado?", MessageBoxButton.OKCancel);
                if (result.Equals(MessageBoxResult.OK))
                {
                    // Removes the kit's additionals for this product, then rebuilds the grid
                    // source so the deleted row disappears.
                    BLL.AdicionalBLL.delByProdutoTransaction(strCod, Adicional.MODELO_ADICIONAL.ADICIONAL);
                    updateGrid();
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        #endregion

        #region Filter

        private void TxtSearch_Nome_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the search box runs the same refresh as the search button.
            if (e.Key.Equals(Key.Return)) updateGrid();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            updateGrid();
        }

        #endregion

        #region TableView

        public void updateGrid()
        {
            try
            {
                strFiltro = txtSearch_Nome.Text;
                
                InfiniteSource source = new InfiniteSource() { ElementType = typeof(Produto) };
                // Each call adds another Unloaded handler, so every source created during the
                // view's life is disposed when it unloads.
                this.Unloaded += (o, e) => { source.Dispose(); };
                source.FetchRows +=
                    (o, e) =>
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
            var lista = BLL.ProdutoBLL.listJoinAdicional(strFiltro, false, false, customOrderBy(e), e.Skip);

            object[] data = lista.ToArray();
            // A page counts as full when its size equals the user's Linhas setting; e.g. with
            // Linhas 50, 50 rows means more may follow, while 37 rows ends the scrolling.
            return new FetchRowsResult(data, lista.Count.Equals(Login.get.User.Linhas), null);
        }

        private static string customOrderBy(DevExpress.Xpf.Data.FetchRowsEventArgs e)
        {
            // With no sort columns an empty string is returned, leaving ordering to ProdutoBLL.
            if (e.SortOrder.Length.isGreaterThanZero())
            {
                var str = string.Empty;
                foreach (var item in e.SortOrder)
                {
                    // Grid property names are mapped through ProdutoBLL to the names used for
                    // ordering; e.g. sorting by Nome ascending then Codigo descending yields
                    // "mappedNome ASC, mappedCodigo DESC", with a comma only before the second and
                    // later entries.
                    var strCustomPropName = BLL.ProdutoBLL.getCustomOrderByName(item.PropertyName);
                    var strComma = str.isEmpty() ? string.Empty : ", ";
                    str += item.Direction.Equals(ListSortDirection.Ascending) ? strComma + strCustomPropName + " ASC" : strComma + strCustomPropName + " DESC";
                }
                return str;
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion
    }
}
