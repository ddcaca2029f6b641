/*
 * Lists Servidor_Email records in a paged grid and opens, deletes or refreshes them. updateLinq
 * copies the search text into the static strNome and binds a new InfiniteSource. That source's
 * FetchRows handler asks Servidor_EmailBLL for one page at a time, filtered by the name and sized
 * by the user's Linhas setting. Editing and deleting read the record code from the first grid
 * column of the single selected row. Errors from any action are written to the status label of the
 * parent Principal window.
 */
using System;
using System.Linq;
using DevExpress.Xpf.Grid;
using System.Windows.Controls;
using BLL;
using System.Windows.Input;
using System.Windows;
using Entity;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using Util.Extensions;

namespace MibeVio.Configuracoes
{
    public partial class Servidor_Email_View : UserControl
    {
        private Principal winPai;
        /// <summary>
        /// Static so that the static FetchRows can read the filter. It holds the search text
        /// captured by the last updateLinq call.
        /// </summary>
        private static string strNome;

        public Servidor_Email_View(Principal p)
        {
            App.valCurrentUserActive(Login.get.TipoSerial);

            InitializeComponent();
            this.winPai        = p;
            this.updateLinq();
            // Reset after the first load. The next updateLinq call reads txtSearch_Nome again.
            strNome            = string.Empty;
        }

        private void validSelectedRow()
        {
            // Exactly one selected row is required. With none or several selected, this throws,
            // and the caller's catch shows the message in the parent's status label.
            if (!(tableView1.Grid.GetSelectedRowHandles().Length == 1))
                throw new Exception("Selecione um registro.");
        }

        private void biHome_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            this.winPai.documentFrame.Navigate(new ImpressaoUIs.Impressao_View(this.winPai));
        }

        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                Servidor_EmailUI ui = new Servidor_EmailUI();
                ui.Show();
            }
            catch (Exception ex)
            {
                this.winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void callEdit()
        {
            try
            {
                this.validSelectedRow();

                // The first grid column holds the code. It is read as display text and parsed back
                // to an int to load the record.
                var selected = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();

                Servidor_EmailUI ui = new Servidor_EmailUI(BLL.Servidor_EmailBLL.get(int.Parse(selected)));
                ui.Show();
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

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.callEdit();
        }

        private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                CommonBLL.verifBlockedByModoBridge();

                this.validSelectedRow();

                // Clears any earlier message, so a refusal from the permission check that follows
                // is the one shown.
                this.winPai.bResult.Content = string.Empty;

                CommonBLL.valPermissao(Tela.Servidor_Email, BLL.Tipo.Excluir);

                var selected = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();
                var nome     = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[1]).ToString();

                // Shows the code and name from columns 0 and 1 for confirmation. Only OK deletes
                // the record and reloads the grid.
                MessageBoxResult answer = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this), selected + " - " + nome, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.None);

                if (answer == MessageBoxResult.OK)
                {

                    BLL.Servidor_EmailBLL.del(int.Parse(selected));

                    // atualiza a tela
                    this.updateLinq();
                }
            }
            catch (Exception ex)
            {

                this.winPai.bResult.Content = ex.getExceptionMessage();

            }
        }

        public void updateLinq()
        {
            try
            {
                // valida a permissao de negação de visualização de uma determinada tela.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarServidorEmail, Tipo.Visualizar);

                strNome             = txtSearch_Nome.Text;

                // A new source is built on every search, so paging restarts from the first row
                // with the current filter.
                var source = new DevExpress.Xpf.Data.InfiniteSource { ElementType = typeof(Entity.Servidor_Email) };

                // Each call adds another Unloaded handler, so every source created here is
                // disposed when the view unloads.
                Unloaded += (o, e) => { source.Dispose(); };

                source.FetchRows += (o, e) => {
                    var result = FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };

                (gridControl as DevExpress.Xpf.Grid.DataControlBase).ItemsSource = source;
            }
            catch (Exception ex)
            {
                
                this.winPai.bResult.Content = ex.getExceptionMessage();
                

            }
        }

        private static DevExpress.Xpf.Data.FetchRowsResult FetchRows(DevExpress.Xpf.Data.FetchRowsEventArgs e)
        {
            // Each fetch returns one page: it skips the rows already loaded and takes Linhas rows.
            // HasMoreRows is true only when a full page came back. For example, with Linhas 50, a
            // page of 50 rows asks for another fetch at Skip 50, while a page of 32 ends paging.
            var list = BLL.Servidor_EmailBLL.list(strNome, e.getOrderBy(""), e.Skip, Login.get.User.Linhas);
            object[] rows = list.ToArray();
            return new DevExpress.Xpf.Data.FetchRowsResult(rows, list.Count.Equals(Login.get.User.Linhas), null);
        }

        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the search box reruns the query.
            if (e.Key == Key.Return) this.updateLinq();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            this.updateLinq();
        }
    }
}
