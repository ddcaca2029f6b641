/*
 * Lists Subclasse records in a grid fed page by page and opens SubclasseUI windows to create or
 * edit them. updateLinq checks permission, copies the name filter into the static strNome and
 * binds a new InfiniteSource whose FetchRows reads strNome for each page. Edit and delete take the
 * record code from the first grid column of the single selected row. Editor windows call
 * updateLinq when they close, and delete calls it after removing a row, so the grid shows changes.
 * Errors go to the parent window's status bar.
 */
using DevExpress.Xpf.Grid;
using Entity;
using static Entity.Keys;
using System;
using System.Collections.Generic;
using System.Windows;


namespace MibeVio.Estoque.SubclasseUIs
{
    public partial class SubclasseView
    {
        Principal winPai;
 
 
        /// <summary>
        /// Static because FetchRows is static. It holds the filter captured at the last updateLinq
        /// call, not the live text box.
        /// </summary>
        static string strNome;

        public SubclasseView(Principal p)
        {
            App.valCurrentUserActive(TIPO_SERIAL.FREE);

            this.InitializeComponent();
            this.winPai = p;

            // Resetting here means a new view starts with no name filter, even if an earlier view
            // left one.
            strNome = string.Empty;
        }

        public void updateLinq()
        {
            try
            {
                // Runs before anything else, so a failed check leaves the grid as it was and only
                // reports the message.
                BLL.CommonBLL.valPermissaoNegativa(Entity.Tela.NaoPermiteVisualizarSubClasse, BLL.Tipo.CONSULTAR);
                winPai.bResult.Content = string.Empty;
                strNome = txtSearch_Nome.Text;
                var source = new DevExpress.Xpf.Data.InfiniteSource()
                {
                    ElementType = typeof(Subclasse)
                };
                this.Unloaded += (o, e) => source.Dispose();
                source.FetchRows += (o, e) =>
                {
                    DevExpress.Xpf.Data.FetchRowsResult result = FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };
                gridControl.ItemsSource = source;
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        static DevExpress.Xpf.Data.FetchRowsResult FetchRows(DevExpress.Xpf.Data.FetchRowsEventArgs e)
        {
            List<Subclasse> lstResult = BLL.SubclasseBLL.list(strNome, e.getOrderBy(), e.Skip, Login.get.User.Linhas);
            var rows = lstResult.ToArray();
            // Same paging rule as the search window: a full page of Linhas rows sets HasMoreRows,
            // and a shorter page ends the list.
            return new DevExpress.Xpf.Data.FetchRowsResult(rows, lstResult.Count == Login.get.User.Linhas);
        }

        void validSelectedRow()
        {
            // Both zero and several selected rows raise this message, which the callers show in
            // the status bar.
            if (gridControl.GetSelectedRowHandles().Length != 1)
                throw new Exception("Selecione um registro.");
        }

        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                SubclasseUI subclasse = new SubclasseUI(this);
                subclasse.Show();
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
                // get key
                string Codigo = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();

                // get objects
                Subclasse subclasse = BLL.SubclasseBLL.getWithFoto(int.Parse(Codigo));

                // open window to edit
                SubclasseUI subclasseU = new SubclasseUI(subclasse, this);
                // The editor receives this view as its parent, so closing the editor refreshes
                // this grid.
                subclasseU.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biEdit_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callEdit();
        }

        private void gridControl_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            callEdit();
        }

        private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // The checks run in order: bridge mode, then a single selection, then delete
                // permission. Any failure stops before the confirmation dialog appears.
                BLL.CommonBLL.verifBlockedByModoBridge();
                validSelectedRow();
                BLL.CommonBLL.valPermissao(Tela.Subclasse, BLL.Tipo.DELETE);
                // get key
                string Codigo = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();
                string Nome = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[1]).ToString();


                // The dialog shows "code - name" taken from columns 0 and 1. Only OK deletes by
                // the parsed code and then reloads the grid.
                MessageBoxResult result = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this), Codigo + " - " + Nome, "Tem certeza que deseja remover o item?", System.Windows.MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.OK)
                {
                    BLL.SubclasseBLL.del(int.Parse(Codigo));
                    updateLinq();
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void txtSearch_Nome_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
                updateLinq();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            updateLinq();
        }

        private void biHome_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // Home replaces this page in the parent's frame with the product view.
            winPai.documentFrame.Navigate(new Produto_View(winPai));
        }

    }
}
