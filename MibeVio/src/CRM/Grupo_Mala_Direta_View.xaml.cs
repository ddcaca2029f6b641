/*
 * A WPF user control that lists direct-mail groups in a DevExpress grid, loading rows page by page
 * from the business layer and filtered by a stored name. The search box or button updates that
 * filter and rebuilds the grid source. Toolbar items open a form to create or edit the selected
 * group, delete it after confirmation if no client uses it, or send the parent frame to the client
 * view. Errors in the new, edit, delete and search actions are caught and shown in the parent
 * window's result label.
 */
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using Entity;
using System;
using System.Windows;
using BLL;
using DevExpress.Xpf.Bars;
using System.Windows.Input;
using DevExpress.Xpf.WindowsUI;
using DevExpress.Data.Linq;
using System.Linq;

namespace MibeVio.CRM
{
    public partial class Grupo_Mala_Direta_View : System.Windows.Controls.UserControl
    {
        private Principal winPai;
        /// <summary>
        /// Name filter read by FetchRows on every page request; it changes only when callBuscar
        /// runs, so typing alone does not refilter the grid.
        /// </summary>
        private string strNome;
        private LinqInstantFeedbackSource linq = new LinqInstantFeedbackSource();

        public Grupo_Mala_Direta_View(Principal p)
        {
            // Runs before InitializeComponent, so an exception here ends construction before any
            // control exists.
            App.valCurrentUserActive(Entity.Keys.TIPO_SERIAL.CRM);
            InitializeComponent();
            this.winPai = p;
            this.strNome = string.Empty;

            gridControl.ShowLoadingPanel = false; //para quando iniciar nao aparecer o loading 
            updateGrid();
        }

        /// <summary>
        /// Zero or several selected rows both fail; callers catch the exception and show its
        /// message.
        /// </summary>
        private void validSelectedRow()
        {
            if (!(gridControl.View.Grid.GetSelectedRowHandles().Length == 1))
                throw new Exception("Selecione um registro.");
        }

        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                Grupo_Mala_DiretaUI win = new Grupo_Mala_DiretaUI(this);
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
                validSelectedRow();
                // Takes the single selected row handle and parses column 0's display text as the
                // id, so that column must show a plain integer or int.Parse throws.
                string strId = gridControl.GetCellDisplayText(int.Parse(gridControl.View.Grid.GetSelectedRowHandles().GetValue(0).ToString()), gridControl.View.Grid.Columns[0]).ToString();
                Grupo_Mala_DiretaUI win = new Grupo_Mala_DiretaUI(Grupo_Mala_DiretaBLL.get(int.Parse(strId)), this);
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

        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = false;
        }

        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = true;
        }

        private void biDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                validSelectedRow();
                // Clears any earlier message before the permission and selection checks, which
                // report failures through the same label.
                winPai.bResult.Content = string.Empty;
                CommonBLL.valPermissao(Tela.Grupo_Mala_Direta, Tipo.DELETE);

                string strId = gridControl.GetCellDisplayText(int.Parse(gridControl.View.Grid.GetSelectedRowHandles().GetValue(0).ToString()), gridControl.View.Grid.Columns[0]).ToString();
                string strNome = gridControl.GetCellDisplayText(int.Parse(gridControl.View.Grid.GetSelectedRowHandles().GetValue(0).ToString()), gridControl.View.Grid.Columns[1]).ToString();
                // Only a false result offers the confirmation; a true result reports the group as
                // in use and deletes nothing.
                if (!Cli_For_Grupo_Mala_DiretaBLL.isValidClienteComGrupoMalaDireta(int.Parse(strId)))
                {
                    MessageBoxResult result = WinUIMessageBox.Show(Window.GetWindow(this), strId + " - " + strNome, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.None, MessageBoxOptions.None);
                    if (result == MessageBoxResult.OK)
                    {
                        Grupo_Mala_DiretaBLL.del(int.Parse(strId));
                        // Rebuilds the source so the deleted row disappears from the grid.
                        updateGrid();
                    }
                }
                else
                {
                    WinUIMessageBox.Show(Window.GetWindow(this), strId + " - " + strNome, "Existem clientes cadastrados com esse grupo! \n\nNão foi possível excluir.", MessageBoxButton.OK, MessageBoxImage.Stop, MessageBoxResult.None, MessageBoxOptions.None);
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
        public void callBuscar()
        {
            try
            {
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarGrupoMalaDireta, Tipo.VISUALIZE);
                // A null EditValue gives an empty filter instead of reading Text.
                if (txtSearch_Nome.EditValue == null)
                    strNome = string.Empty;
                else
                    strNome = txtSearch_Nome.Text;
                updateGrid();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void updateGrid()
        {
            var source = new InfiniteSource() { ElementType = typeof(Grupo_Mala_Direta) };
            // Each call adds another Unloaded handler, so every source created by a search is
            // disposed only when the control unloads.
            Unloaded += (o, e) => source.Dispose();
            // The grid raises FetchRows as the user scrolls, with e.Skip as the offset of the next
            // page.
            source.FetchRows += (o, e) =>
            {
                var result = FetchRows(e);
                e.Result = result.Rows;
                e.HasMoreRows = result.HasMoreRows;
            };
            gridControl.ItemsSource = source;
        }

        FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            var result = Grupo_Mala_DiretaBLL.list(strNome, e.getOrderBy(""), e.Skip, Login.get.User.Linhas);
            object[] rows = result.ToArray();
            // A full page means more may exist: with Linhas = 50, 50 rows set HasMoreRows and the
            // next fetch uses Skip 50, while 37 rows end the list; an exactly full last page costs
            // one extra empty fetch.
            return new FetchRowsResult(rows, result.Count.Equals(Login.get.User.Linhas), null);
        }

        private void txtSearch_Nome_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter in the search box runs the same search as the button.
            if (e.Key == Key.Return)
                callBuscar();
        }
        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            callBuscar();
        }

        private void biHome_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.winPai.documentFrame.Navigate(new Cliente_View(this.winPai));
        }

        /// <summary>
        /// Double-clicking a row opens it for editing, like the edit button.
        /// </summary>
        private void MalaDiretaRowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            callEdit();
        }
    }
}
