/*
 * Lists card administrators in a DevExpress grid that loads page by page through an
 * InfiniteSource, with search by name, create, edit, delete and a jump back to the receivables
 * screen. updateLinq checks view permission, copies the search text into a static field and binds
 * a new source. That source's FetchRows handler calls the static FetchRows, which pages through
 * AdministradoraCartaoBLL.list using the grid's skip and ordering and the user's row count. Edit
 * and delete read the id from the first grid column of the single selected row. Most actions show
 * errors in the parent window's bResult label instead of letting them escape.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using BLL;
using Entity;
using DAL;

using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Bars;

namespace MibeVio.Financeiro.RecebiveisUIs.AdministradoraCartaoUIs
{
    public partial class AdministradoraCartao_View : UserControl
    {
        Principal winPai;

        /// <summary>
        /// Static so the static FetchRows can read it, which also makes it shared by every instance
        /// of this view: the last search made in any of them applies to later fetches.
        /// </summary>
        static string strNome;

        public AdministradoraCartao_View(Principal p)
        {
            App.valCurrentUserActive(Entity.Login.get.TipoSerial);
            InitializeComponent();

            winPai = p;
            strNome = string.Empty;
        }

        public void updateLinq()
        {
            try
            {
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarAdministradoraCartao);

                // Taken once here, so fetches use the text as it was when the search ran, not
                // anything typed afterwards.
                strNome = txtSearch_Nome.Text;

                var infiniteSource = new InfiniteSource()
                {
                    ElementType = typeof(AdministradoraCartao)
                };

                // Dispose the source when the control is unloaded.
                Unloaded += (o, e) => infiniteSource.Dispose();

                infiniteSource.FetchRows += (o, e) =>
                {
                    FetchRowsResult result = FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };
                // Assigning a fresh source drops the rows loaded so far, so the grid starts again
                // from the first page with the new filter.
                this.gridControl.ItemsSource = infiniteSource;
            }
            catch (Exception erro)
            {
                winPai.bResult.Content = erro.getExceptionMessage();
            }
        }

        static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            // e.Skip is the number of rows the grid already holds and Linhas is passed as the page
            // size; with Linhas 50, the third fetch asks for rows after skipping 100.
            var items = AdministradoraCartaoBLL.list(strNome, e.getOrderBy(), e.Skip, Login.get.User.Linhas);

            // More rows are requested only when the page came back full: with Linhas 50, 50 rows
            // ask for another page and 37 end the paging, while an exact multiple costs one extra
            // fetch that returns nothing.
            return new FetchRowsResult(
                items.ToArray(),
                items.Count == Login.get.User.Linhas,
                null);
        }

        void validSelectedRow()
        {
            // Zero and several selected rows both throw, and the callers' catch blocks show the
            // message in bResult.
            if (gridControl.GetSelectedRowHandles().Length != 1) throw new Exception("Selecione um registro.");
        }

        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                new AdministradoraCartaoUI().Show();
            }
            catch (Exception erro)
            {
                winPai.bResult.Content = erro.getExceptionMessage();
            }
        }

        void callEdit()
        {
            try
            {
                validSelectedRow();

                // The id is the display text of the first column, parsed as an integer, so that
                // column must show the plain code; any formatting makes Int32.Parse throw and only
                // the error message appears.
                string cod = gridControl.GetCellDisplayText(Int32.Parse(gridControl.GetSelectedRowHandles().GetValue(0).ToString()), gridControl.Columns[0]);
                new AdministradoraCartaoUI(AdministradoraCartaoBLL.get(Int32.Parse(cod))).Show();
            }
            catch (Exception erro)
            {
                winPai.bResult.Content = erro.getExceptionMessage();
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
                validSelectedRow();

                // Clears any earlier message first, so an old error does not stay on screen after
                // this delete goes through.
                winPai.bResult.Content = string.Empty;

                // Runs after the selection check, so a missing selection is reported before a
                // missing delete permission.
                CommonBLL.valPermissao(Tela.AdministradoraCartao, Tipo.Excluir);

                string cod = gridControl.GetCellDisplayText(Int32.Parse(gridControl.GetSelectedRowHandles().GetValue(0).ToString()), gridControl.Columns[0]);
                string nome = gridControl.GetCellDisplayText(Int32.Parse(gridControl.GetSelectedRowHandles().GetValue(0).ToString()), gridControl.Columns[1]);

                // The dialog shows "code - name" as its text; only OK goes on to delete.
                MessageBoxResult resp = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this), cod + " - " + nome, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.None);

                if (resp == MessageBoxResult.OK)
                {
                    AdministradoraCartaoBLL.del(Int32.Parse(cod));
                    // Reloads with whatever is now in the search box, because updateLinq reads
                    // txtSearch_Nome again.
                    updateLinq();
                }
            }
            catch (Exception erro)
            {
                winPai.bResult.Content = erro.getExceptionMessage();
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

        /// <summary>
        /// Not wrapped in try/catch, so a failure here is not sent to bResult.
        /// </summary>
        private void biHome_ItemClick(object sender, ItemClickEventArgs e) => winPai.documentFrame.Navigate(new Recebiveis_View(winPai));
    }
}
