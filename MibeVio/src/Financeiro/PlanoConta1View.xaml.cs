/*
 * Lists account-plan entries in a grid that pulls rows page by page from the business layer,
 * filtered by the search box and ordered by the grid's sort columns. updateLinq builds a new
 * InfiniteAsyncSource on each search. Its FetchRows handler calls the static FetchRowsAsync, which
 * reads the filter from the static strNome field, so updateLinq stores the text before assigning
 * the source. New, edit and delete open a separate edit window or call the business layer, and any
 * exception message goes to the parent window's bResult element.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.WindowsUI;
using Entity;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util.Exceptions;
using apps = MibeVio.App;
using cb = BLL.CommonBLL;
using ex = Entity.Extensions;
using se = Util.Extensions.StringExtension;

namespace MibeVio.Financeiro
{
    /// <summary>
    /// Interaction logic for PlanoConta1View.xaml
    /// </summary>
    public partial class PlanoConta1View : UserControl
    {
        /// <summary>
        /// Static because FetchRowsAsync is static, so every instance of this control shares it and
        /// the last search run sets the filter for all of them.
        /// </summary>
        private static string strNome;
        Principal winPai;
        private bool origRecebiveis;

        public PlanoConta1View(Principal p, bool origemRecebiveis)
        {
            apps.valCurrentUserActive();
            InitializeComponent();
            winPai = p;
            origRecebiveis = origemRecebiveis;
            strNome = string.Empty;
        }

        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                winPai.bResult.Content = string.Empty;
                Financeiro.PlanoConta1UI n = new Financeiro.PlanoConta1UI();
                n.Show();
            }
            catch (Exception exception)
            {
                winPai.bResult.Content = exception.getExceptionMessage();
            }
        }

        private void callEdit()
        {
            try
            {
                gridControl.validSelectedRow();
                // The selected row's Codigo is used to load the full record for the edit window; a
                // failure in the row check or the load is shown in bResult instead of propagating.
                Financeiro.PlanoConta1UI n = new Financeiro.PlanoConta1UI(BLL.PlanoConta1BLL.getFullJoin(gridControl.getIntValueFromSelectedItem("Codigo")));
                n.Show();
            }
            catch (Exception exception)
            {
                winPai.bResult.Content = exception.getExceptionMessage();
            }
        }

        private void biEdit_ItemClick(object sender, ItemClickEventArgs e) => callEdit();

        private void biDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                gridControl.validSelectedRow();
                winPai.bResult.Content = string.Empty;
                // The prompt shows "Codigo - Nome" of the selected row, and only OK deletes.
                if (WinUIMessageBox.Show(Window.GetWindow(this), gridControl.getStringValueFromSelectedItem("Codigo") + " - " + gridControl.getStringValueFromSelectedItem("Nome"), "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel).Equals(MessageBoxResult.OK))
                {
                    BLL.PlanoConta1BLL.del(gridControl.getIntValueFromSelectedItem("Codigo"));
                    // Rebuilding the source makes the grid fetch again, so the removed row
                    // disappears.
                    updateLinq();
                }
            }
            catch (Exception exception)
            {
                winPai.bResult.Content = exception.getExceptionMessage();
            }
        }

        public void updateLinq()
        {
            try
            {
                // The permission check runs first; if it throws, the grid keeps its previous
                // source and only the message is shown.
                cb.valPermissaoNegativa(Tela.NaoPermiteVisualizarNiveisPlanoConta, BLL.Tipo.Visualizar);
                strNome = txtBuscar.Text;
                InfiniteAsyncSource source = new InfiniteAsyncSource { ElementType = typeof(Entity.PlanoConta1) };
                // Each call subscribes its own handler, which disposes the source created in that
                // call when the control unloads.
                Unloaded += (o, e) => {
                    source.Dispose();
                };
                source.FetchRows += (o, e) => {
                    e.Result = FetchRowsAsync(e);
                    return;
                };
                gridControl.ItemsSource = source;
            }
            catch (Exception exception)
            {
                winPai.bResult.Content = exception.getExceptionMessage();
            }
        }

        static async Task<FetchRowsResult> FetchRowsAsync(FetchRowsAsyncEventArgs e)
        {
            // Fetches only the SINTETICO type, one page of User.Linhas rows starting at the grid's
            // e.Skip offset.
            var issues = await BLL.PlanoConta1BLL.listAll(Entity.PlanoConta3.TIPO.SINTETICO, strNome, customOrderBy(e), e.Skip, Entity.Login.get.User.Linhas);
            object[] rows = issues.ToArray();
            // More rows are reported only when a full page came back: with Linhas 50, a page of 50
            // makes the grid ask again with Skip 50, while a page of 30 ends paging.
            return new FetchRowsResult(rows, issues.Count.Equals(Entity.Login.get.User.Linhas));
        }

        /// <summary>
        /// Turns the grid's sort columns into a comma-separated clause, e.g. first column ascending
        /// and second descending gives "A ASC, B DESC", where each name is mapped by
        /// getCustomOrderByName; no sort columns gives an empty string.
        /// </summary>
        static string customOrderBy(FetchRowsAsyncEventArgs e)
        {
            if (!e.SortOrder.Length.Equals(0))
            {
                string result = string.Empty;
                foreach (SortDefinition m in e.SortOrder)
                {
                    var name = BLL.PlanoConta1BLL.getCustomOrderByName(m.PropertyName);
                    // The separator is added only once result already holds a column.
                    var vir = se.isEmpty(result) ? string.Empty : ", ";
                    result += (m.Direction == System.ComponentModel.ListSortDirection.Ascending
                               ? vir + name + " ASC"
                               : vir + name + " DESC");
                }
                return result;
            }
            return string.Empty;
        }

        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Return)) updateLinq();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e) => updateLinq();

        private void biHome_ItemClick(object sender, ItemClickEventArgs e) {
            // The constructor flag decides whether Home returns to the receivables view or the
            // payables view.
            if (origRecebiveis) winPai.documentFrame.Navigate(new RecebiveisUIs.Recebiveis_View(winPai));
            else winPai.documentFrame.Navigate(new ContaPagarUIs.ContaPagar_View(winPai));
        }

        private void tableView1_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e) => callEdit();

        private void gridControl_StartSorting(object sender, RoutedEventArgs e)
        {
           
        }
    }
}
