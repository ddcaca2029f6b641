/*
 * Lists Familia records in a paged grid filtered by name. From it the user can open FamiliaUI to
 * create or edit a record, or delete the selected record after confirming. updateLinq copies the
 * search text into the static strNome and binds a new InfiniteSource, whose fetches page through
 * FamiliaBLL.list with the user's Linhas rows per page. Errors from these actions are shown in the
 * parent Principal window's bResult label. Editors opened here receive this view as their parent,
 * so closing them calls updateLinq again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Printing;
using Entity;
using BLL;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.WindowsUI;
using Util.Exceptions;

namespace MibeVio.Estoque.FamiliaUIs
{
    public partial class FamiliaView : UserControl
    {
        /// <summary>
        /// Static so that the static FetchRows can read it; it is shared by all FamiliaView
        /// instances.
        /// </summary>
        private static string strNome;

        private Principal winPai;

        public FamiliaView(Principal p)
        {
            App.valCurrentUserActive();
            InitializeComponent();
            winPai = p;
            strNome = string.Empty;
        }

        public void updateLinq()
        {
            try
            {
                // If this check throws, the grid keeps its previous source and the message goes to
                // bResult.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarFamilia, Tipo.Executar);
                strNome = txtSearch_Nome.Text;
                var sou = new InfiniteSource { ElementType = typeof(Familia) };
                // Each refresh adds another Unloaded handler, so every source created here is
                // disposed when the view unloads.
                this.Unloaded += (o, e) => sou.Dispose();
                sou.FetchRows += (o, e) =>
                {
                    var res = FetchRows(e);
                    e.Result = res.Rows;
                    e.HasMoreRows = res.HasMoreRows;
                };

                gridControl.ItemsSource = sou;
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            var list = FamiliaBLL.list(strNome, e.getOrderBy(), e.Skip, Login.get.User.Linhas);
            // Same paging rule as the search window: a page of exactly Linhas rows asks for more,
            // and a shorter page ends paging.
            return new FetchRowsResult(list.ToArray(), list.Count == Login.get.User.Linhas, null);
        }

        private void validSelectedRow()
        {
            if (tableView1.Grid.GetSelectedRowHandles().Length != 1)
                throw new Exception("Selecione um registro.");
        }

        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                FamiliaUI formFamilia = new FamiliaUI(this);
                formFamilia.Show();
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
                // The code comes from the display text of column 0, and the record is fetched
                // again so the editor gets current data.
                string rowSelection = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();
                Familia objFamilia = FamiliaBLL.get(int.Parse(rowSelection));

                FamiliaUI formFamilia = new FamiliaUI(objFamilia, this);
                formFamilia.Show();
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

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            callEdit();
        }

        private void biDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The checks run in order: bridge block, single selection, then delete permission.
                // The status is cleared before the permission check, so a denial replaces any
                // older message.
                CommonBLL.verifBlockedByModoBridge();
                validSelectedRow();
                winPai.bResult.Content = string.Empty;
                CommonBLL.valPermissao(Tela.Familia, Tipo.Deletar);
                string id = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();
                // Column 1 is read only to show the name in the confirmation box.
                string nome = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[1]).ToString();

                MessageBoxResult result = WinUIMessageBox.Show(Window.GetWindow(this), id + " - " + nome, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.OK)
                {
                    FamiliaBLL.del(int.Parse(id));
                    // Rebinding after the delete reloads the grid from the first page, using the
                    // current search text.
                    updateLinq();
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                updateLinq();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            updateLinq();
        }

        private void biHome_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Home replaces this view in the parent's frame with a new Produto_View.
            winPai.documentFrame.Navigate(new Produto_View(winPai));
        }
    }
}
