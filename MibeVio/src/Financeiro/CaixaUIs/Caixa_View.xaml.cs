/*
 * Lists Caixa records in a DevExpress grid that loads them page by page, filtered by the name
 * typed in the search box. updateLinq saves that name in the static strNome and binds a new
 * InfiniteSource, whose FetchRows handler calls the static FetchRows, which asks CaixaBLL.list for
 * the next page. Toolbar actions open windows to create, edit or clone the selected record, delete
 * it after confirmation, or navigate to Caixa_Mov_View. Each handler catches its exceptions and
 * shows the message in the parent window's bResult.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Entity;
using BLL;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;
using DevExpress.Xpf.Data;

namespace MibeVio.Financeiro.CaixaUIs
{
    public partial class Caixa_View : UserControl
    {
        private Principal winPai;
        /// <summary>
        /// This is static so the static FetchRows can read it, so every instance of this view
        /// shares the last search text.
        /// </summary>
        private static string strNome;

        public Caixa_View(Principal p)
        {
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();
            winPai = p;
            strNome = string.Empty;
        }

        public void updateLinq()
        {
            try
            {
                // If this permission check throws, the grid keeps its old source and only the
                // error message is shown.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarCaixa, Tipo.VISUALIZAR);

                strNome = txtSearch_Nome.Text;

                // Each call builds a fresh source, and its disposal is tied to this control
                // unloading.
                var source = new InfiniteSource { ElementType = typeof (Entity.Caixa) };
                Unloaded += (o, e) => { source.Dispose(); };
                source.FetchRows += (o, e) =>
                {
                    FetchRowsResult result = FetchRows(e);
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

        private static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            
            // The user's Linhas setting is the page size, and e.Skip is the number of rows already
            // loaded.
            var lista = CaixaBLL.list(strNome, e.getOrderBy(), e.Skip, Login.get.User.Linhas);
            // A full page signals there may be more: with Linhas 50, returning 50 rows asks for
            // another page, while 37 ends the scrolling.
            return new FetchRowsResult(
                lista.ToArray(), lista.Count == (Login.get.User.Linhas));
        }

        /// <summary>
        /// Requires exactly one selected row; the thrown message reaches the user through each
        /// caller's catch.
        /// </summary>
        private void validSelectedRow()
        {
            if (tableView1.Grid.GetSelectedRowHandles().Length != 1)
                throw new Exception("Selecione um registro.");
        }

        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                CaixaUI win = new CaixaUI();
                win.Show();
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
                // Loads the full entity by the selected Codigo before opening the editor; the grid
                // is not reloaded here.
                CaixaUI win = new CaixaUI(CaixaBLL.get(gridControl.getIntValueFromSelectedItemAndValidateRow("Codigo")));
                win.Show();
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

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            callEdit();
        }

        private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
          
            try
            {
                CommonBLL.verifBlockedByModoBridge();
                this.validSelectedRow();
                winPai.bResult.Content = string.Empty;
                // These checks run in order, so a bridge block or missing selection is reported
                // before the delete permission.
                CommonBLL.valPermissao(Tela.Caixa, Tipo.EXCLUIR);

                // Column 0 is read as the code and later parsed as an int, and column 1 as the
                // name, both from the first selected row.
                string codigo = this.gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();
                string nome = this.gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[1]).ToString();
                MessageBoxResult result = WinUIMessageBox.Show(Window.GetWindow(this), codigo + " - " + nome, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.None);
                
                if (result == MessageBoxResult.OK)
                {
                    CaixaBLL.del(int.Parse(codigo));
                    // Reloads so the removed row disappears from the grid.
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
            // Enter in the search box reloads, just like the search button.
            if (e.Key == Key.Return)
                updateLinq();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            updateLinq();
        }

        private void biHome_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) =>
            this.winPai.documentFrame.Navigate(new Caixa_Mov_View(winPai));

        private void biClone_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                CaixaUIClonar win = new CaixaUIClonar(CaixaBLL.get(gridControl.getIntValueFromSelectedItemAndValidateRow("Codigo")));
                win.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
    }

}
