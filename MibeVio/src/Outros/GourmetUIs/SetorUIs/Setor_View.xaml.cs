/*
 * Lists Setor records in a paged grid, with a name search, and opens the SetorUI window to create
 * or edit a record. Pages are fetched on demand from BLL.SetorBLL.list using the current search
 * text and the user's page size. Edit and delete take the selected row's first column as the
 * record's Guid. Delete asks for confirmation, checks permission and writes a log entry. After a
 * delete or a new search, the view calls updateGrid, and the child SetorUI calls it again when it
 * closes.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.WindowsUI;
using Entity;
using static Entity.Keys;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MibeVio.Outros.GourmetUIs.SetorUIs
{
    public partial class Setor_View : UserControl
    {
        private Principal winPai;

        private DevExpress.Data.Linq.LinqInstantFeedbackSource linq = new DevExpress.Data.Linq.LinqInstantFeedbackSource();

        /// <summary>
        /// Name filter passed to each page fetch. An empty string means no filter.
        /// </summary>
        private string searchCriteria = string.Empty;

        public Setor_View(Principal p)
        {
            App.valCurrentUserActive(TIPO_SERIAL.GOURMET);

            InitializeComponent();

            winPai = p;

            txtSearch_Nome.Focus();
        }

        /// <summary>
        /// Builds a new InfiniteSource each time it is called, so the grid starts again from the
        /// first page with the current searchCriteria and sort order.
        /// </summary>
        public void updateGrid()
        {
            InfiniteSource source = new InfiniteSource() { ElementType = typeof(Entity.Setor) };
            // Each source created here is disposed when this control unloads.
            Unloaded += (o, e) => source.Dispose();
            source.FetchRows += (o, e) =>
            {
                // The grid raises FetchRows with e.Skip set to the number of rows it already has,
                // so each call asks for the next page.
                var r = FetchRows(e);
                e.Result = r.Rows;
                e.HasMoreRows = r.HasMoreRows;
            };

            gridControl.ItemsSource = source;
        }

        private FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            var r = BLL.SetorBLL.list(searchCriteria,
                                      e.getOrderBy(),
                                      e.Skip,
                                      Login.get.User.Linhas);
            // A full page means more rows may follow. With Linhas = 50, 50 rows returned asks for
            // another page, while 37 ends the scroll.
            return new FetchRowsResult(r.ToArray(),
                                       r.Count == Login.get.User.Linhas,
                                       null);
        }

        private void validSelectedRow()
        {
            // Edit and delete need exactly one selected row. The exception text appears in the
            // parent window's result label.
            if (!(tableView1.Grid.GetSelectedRowHandles().Length == 1))
                throw new Exception("Selecione um registro.");
        }

        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SetorUI childwin = new SetorUI(this);
                childwin.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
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

        private void callEdit()
        {
            try
            {
                validSelectedRow();
                // Column 0 is expected to show the record's Guid. Parse throws if it does not, and
                // the catch block shows that error.
                string cod = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();
                SetorUI childwin = new SetorUI(BLL.SetorBLL.get(Guid.Parse(cod)), this);
                childwin.Show();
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

        private void biDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                validSelectedRow();

                //Verificar se o usuário tem acesso a essa tela
                BLL.CommonBLL.valPermissao(Tela.Setor, BLL.Tipo.Apagar);

                // Columns 0, 1 and 2 are read as Ide, Codigo and Nome. Ide identifies the row to
                // delete, and the other two are used for the prompt and the log.
                string cod = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();
                string codigo = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()),
                                                               tableView1.Grid.Columns[1]).ToString();

                string nome = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()),
                                                               tableView1.Grid.Columns[2]).ToString();

                var oResult = WinUIMessageBox.Show(Window.GetWindow(this),
                                                   "Código: " + codigo + " - Nome: " + nome,
                                                   "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel);
                if (oResult == MessageBoxResult.OK)
                {
                    // The delete and the log run only after the user confirms with OK. Cancel
                    // leaves the grid unchanged.
                    BLL.SetorBLL.del(Guid.Parse(cod));

                    BLL.LogBLL.save(BLL.Tipo.Apagar, Tela.Setor.logApagou("Ide: " + cod + " Codigo: " + codigo + " Setor: " + nome), Tela.Setor);

                    updateGrid();
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void callBuscar()
        {
            // Blank search text resets the filter, so the refreshed grid lists every record.
            if (string.IsNullOrEmpty(txtSearch_Nome.Text))
                searchCriteria = string.Empty;
            else
                searchCriteria = txtSearch_Nome.Text.ToString();
            updateGrid();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            callBuscar();
        }

        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the search box runs the same search as the button.
            if (e.Key == Key.Enter)
            {
                callBuscar();
            }
        }

        private void TableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            callEdit();
        }
    }
}
