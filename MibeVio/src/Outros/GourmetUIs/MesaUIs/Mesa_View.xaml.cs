/*
 * Shows Mesa records in a DevExpress grid whose InfiniteSource fetches rows page by page through
 * MesaBLL.list, using the stored search text, the grid's sort order turned into column names, and
 * the user's Linhas value as page size. Toolbar actions open MesaUI to create, batch-create or
 * edit a record, delete the selected row after a permission check and confirmation, or navigate
 * back to Gourmet_View. searchCriteria is shared state: the search handlers set it and every later
 * fetch reads it. updateGrid builds a fresh source after each search or delete, and the handlers
 * shown put caught errors in the parent window's bResult.
 */
using BLL;
using DevExpress.Data.Linq;
using DevExpress.Mvvm;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;
using Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MibeVio.Outros.GourmetUIs.MesaUIs
{
    public partial class Mesa_View : UserControl
    {
        LinqInstantFeedbackSource linq = new LinqInstantFeedbackSource();
        private string searchCriteria = string.Empty;

        /// <summary>
        /// Parent window, used both for frame navigation and as the place where error messages are
        /// shown.
        /// </summary>
        private Principal winPai;

        public Mesa_View(Principal p)
        {
            // Called before InitializeComponent, so if it throws, the control is never built.
            App.valCurrentUserActive();

            InitializeComponent();
            this.winPai = p;
            txtSearch_Nome.Focus();
            this.updateGrid();
        }

        public void updateGrid()
        {
            InfiniteSource source = new InfiniteSource();
            source.ElementType = typeof(Mesa);

            // Each call adds its own Unloaded handler, so every source created here is disposed
            // when the control unloads.
            this.Unloaded += (o, e) => source.Dispose();
            source.FetchRows += (o, e) =>
            {
                FetchRowsResult r = this.FetchRows(e);
                e.Result = r.Rows;
                e.HasMoreRows = r.HasMoreRows;
            };

            gridControl.ItemsSource = source;
        }

        DevExpress.Xpf.Data.FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            List<Mesa> lista = MesaBLL.list(searchCriteria, Mesa_View.customOrderBy(e), e.Skip, Login.get.User.Linhas);
            // A page is treated as the last one when it comes back short. With Linhas = 50, a full
            // page of 50 asks for more at Skip 50, while 30 rows ends the fetching.
            return new FetchRowsResult(lista.ToArray(), lista.Count == Login.get.User.Linhas);
        }

        private void validSelectedRow()
        {
            // Zero or several selected rows both throw, and the caller's catch shows the message.
            if (gridControl.GetSelectedRowHandles().Length != 1) throw new Exception("Selecione um registro.");
        }

        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                MesaUI w = new MesaUI(this);
                w.Show();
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
                this.validSelectedRow();

                // Reloads the record by its Ide column value rather than using the grid row, and
                // passes this view to the window.
                MesaUI w = new MesaUI(MesaBLL.get(gridControl.getGuidValueFromSelectedItem("Ide")), this);
                w.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biEdit_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.callEdit();
        }

        private void biDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                validSelectedRow();

                CommonBLL.valPermissao(Tela.Mesa, Tipo.Delete);

                // Reads the display text of columns 0, 1 and 3 of the first selected row, so this
                // depends on the grid's column order.
                string ide = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();
                string nome = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[1]).ToString();
                string nomeSetor = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[3]).ToString();

                MessageBoxResult confirmPerguntar = WinUIMessageBox.Show(Window.GetWindow(this), "Número " + nome + " - Setor: " + nomeSetor, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel);

                if (confirmPerguntar == MessageBoxResult.OK)
                {
                    // Guid.Parse throws if column 0 text is not a Guid, and the catch below shows
                    // it.
                    MesaBLL.del(Guid.Parse(ide));
                    // Logged only after del returns, so a failed delete writes no log entry.
                    LogBLL.save(Tipo.Delete, Tela.Mesa.logApagou("Número: " + nome), Tela.Mesa);

                    this.updateGrid();
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void callBuscar()
        {
            try
            {
                // Must be set before updateGrid, because the new source's fetches read this field.
                this.searchCriteria = txtSearch_Nome.Text;
                this.updateGrid();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            this.callBuscar();
        }

        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter starts a search; other keys pass through untouched.
            if (e.Key == Key.Enter)
            {
                this.callBuscar();
            }
        }

        private void TableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            this.callEdit();
        }

        /// <summary>
        /// Turns the grid's sort list into a comma-separated ordering string through
        /// MesaBLL.getCustomOrderByName. For example, Nome ascending then Setor descending gives
        /// "mappedNome ASC, mappedSetor DESC". An unsorted grid gives an empty string.
        /// </summary>
        static string customOrderBy(FetchRowsEventArgs e)
        {
            string orderBy = string.Empty;
            if (e.SortOrder.Length > 0)
            { //Se o grid está ordenado
                foreach (DevExpress.Xpf.Data.SortDefinition item in e.SortOrder)
                { //Obtém a ordenação de todas as colunas do grid, mesmo as selecionadas com SHIFT
                    string colName = MesaBLL.getCustomOrderByName(item.PropertyName);
                    string virg = string.IsNullOrEmpty(orderBy) ? string.Empty : ", ";
                    orderBy += item.Direction == ListSortDirection.Ascending ? virg + colName + " ASC" : virg + colName + " DESC";
                }
            }
            return orderBy;
        }

        private void BiCadastrarLote_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Same editor as biNew, but opened in PorQuantidade mode for batch registration.
                MesaUI w = new MesaUI(this, Mesa.TIPO_CADASTRO.PorQuantidade);
                w.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
    }
}
