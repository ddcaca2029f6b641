/*
 * Lists report layouts of type Carne in a grid that loads pages on demand, filtered by a name
 * typed by the user. updateGrid checks a screen permission, stores the search text in strNome and
 * binds a new InfiniteAsyncSource. The source's FetchRows handler calls FetchRowsAsync, which
 * sends that name, the grid's sort order turned into text by customOrderBy, the skip offset and
 * the user's page size to the business layer. Toolbar and grid events open the editor for a new or
 * selected row, delete a confirmed row and reload, or go back to Impressao_View. Handlers with a
 * try block show errors in the parent's bResult.
 */
using DevExpress.Xpf.Data;
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Entity;
using Util.Extensions;

namespace MibeVio.Configuracoes.ImpressaoUIs.Etiqueta_ReportUIs.Carne
{
    public partial class LayoutReportCarneView
    {
        private readonly Principal
            winPai;
        private string
            strNome;

        /// <summary>
        /// Starting strNome as empty means a fetch before any search sends an empty name filter.
        /// </summary>
        public LayoutReportCarneView(Principal principal)
        {
            InitializeComponent();
            App.valCurrentUserActive();
            winPai = principal;
            strNome = string.Empty;
            gridControl.ShowLoadingPanel = false;
        }

        /// <summary>
        /// Called by the source once per page. More rows are requested only when the page came back
        /// full: with Linhas = 50, a 50-row page asks for more and a 37-row page ends the list.
        /// </summary>
        private async Task<FetchRowsResult> FetchRowsAsync(FetchRowsAsyncEventArgs e)
        {
            // strNome is read when the fetch runs, so it holds the text stored by the latest
            // updateGrid.
            var issues = await BLL.EtiquetaReportBLL.list(strNome, Entity.EtiquetaReport.TIPO.Carne, customOrderBy(e), e.Skip, Entity.Login.get.User.Linhas);
            var resolvers = issues.ToArray();

            return new FetchRowsResult(resolvers, issues.Count.Equals(Entity.Login.get.User.Linhas));
        }

        /// <summary>
        /// Joins the grid's sort columns into an ordering list, e.g. Nome ascending then Ide
        /// descending gives "Nome ASC, Ide DESC". With no sort columns it returns an empty string.
        /// </summary>
        private static string customOrderBy(FetchRowsAsyncEventArgs e)
        {
            if (e.SortOrder.Length.isGreaterThanZero())
            {
                var str = string.Empty;

                foreach (var sortDefinition in e.SortOrder)
                {
                    var propertyName = sortDefinition.PropertyName;
                    // The comma goes in only before the second and later columns.
                    var strvirgula = str.isEmpty() ? string.Empty : ", ";
                    str += sortDefinition.Direction.Equals(ListSortDirection.Ascending) ? strvirgula + propertyName + " ASC" : strvirgula + propertyName + " DESC";
                }
                return str;
            }
            return string.Empty;
        }

        ///<summary>Não apenas busca os registros do banco mas executa regras de negócio da tela.</summary>
        public void updateGrid()
        {
            try
            {
                // This check runs before the source is replaced, so if it throws, the grid keeps
                // its old source and the message goes to bResult.
                BLL.CommonBLL.valPermissaoNegativa(Entity.Tela.NaoPermiteVisualizarLayoutCarne, BLL.Tipo.DADOS);

                // The text is stored here, not read during paging, so typing has no effect until
                // the next search.
                strNome = txtSearch_Nome.Text;

                var source = new InfiniteAsyncSource { ElementType = typeof(Entity.EtiquetaReport) };

                // Each call adds one more Unloaded handler for its own source, so every source
                // created on this view is disposed when it unloads.
                Unloaded += delegate { source.Dispose(); };

                source.FetchRows += (o, e) => { e.Result = FetchRowsAsync(e); };

                // Setting a new source makes the grid fetch again from the first page.
                gridControl.ItemsSource = source;
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biEdit_ItemClick(object _, DevExpress.Xpf.Bars.ItemClickEventArgs _1) => callEdit();

        private void btnBuscar_Click(object _, RoutedEventArgs _1) => updateGrid();

        /// <summary>
        /// Replaces this page in the parent's documentFrame with a new Impressao_View.
        /// </summary>
        private void biHome_ItemClick(object _, DevExpress.Xpf.Bars.ItemClickEventArgs _1) => winPai.documentFrame.Navigate(new Impressao_View(winPai));

        private void biNew_ItemClick(object _, DevExpress.Xpf.Bars.ItemClickEventArgs _1)
        {
            try
            {
                var BarCodeUI = new LayoutReportCarneUI();
                BarCodeUI.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biDelete_ItemClick(object _, DevExpress.Xpf.Bars.ItemClickEventArgs _1)
        {
            try
            {
                winPai.bResult.Content = string.Empty;//bResult é a mensagem
                // The confirmation shows the selected row's Nome. Only OK deletes by the row's Ide
                // and then reloads the grid.
                if (gridControl.getStringValueFromSelectedItemAndValidateRow(Util.Tool.GETNAME((Entity.EtiquetaReport i) => i.Nome)).MessageConfirmationDialog(Window.GetWindow(this)).Equals(MessageBoxResult.OK))
                {//se clicou em OK
                    BLL.EtiquetaReportBLL.delTransaction(gridControl.getIdeFromSelectedItemAndValidateRow());
                    updateGrid();
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the search box runs the same search as btnBuscar.
            if (e.Key.Equals(Key.Return)) updateGrid();
        }

        private void callEdit()
        {
            try
            {
                // Loads the selected row's record through the business layer and opens it in the
                // editor, shown without blocking this view.
                var CnabConfUI = new LayoutReportCarneUI(BLL.EtiquetaReportBLL.get(gridControl.getIdeFromSelectedItemAndValidateRow()));
                CnabConfUI.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void TableView1_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e) => callEdit();
    }
}
