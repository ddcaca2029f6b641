/*
 * Searchable, paged grid of Tamanho records, with buttons to create, edit and delete records and
 * to return to the product view. updateLinq binds the grid to a DevExpress InfiniteSource. Its
 * FetchRows callback asks TamanhoBLL.list for one page at a time, filtered by the name typed in
 * the search box. Edit and delete read the code from the first column of the single selected row.
 * New and edit open TamanhoUI with this view as parent, so the window calls updateLinq when it
 * closes. Errors from these actions are shown in the main window's bResult label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using BLL;
using Entity;
using Util.Exceptions;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.NavBar;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;

namespace MibeVio.Estoque
{
    public partial class Tamanho_View : UserControl
    {
        /// <summary>
        /// Main window whose bResult label receives error text; it is left null by the
        /// parameterless constructor.
        /// </summary>
        Principal winPai;

        public Tamanho_View()
        {
            InitializeComponent();
        }

        public Tamanho_View(Principal p)
        {
            App.valCurrentUserActive(Entity.Keys.TIPO_SERIAL.NORMAL);
            this.InitializeComponent();
            winPai = p;
            strNome = string.Empty;
            // EditorLocalizer.Active is global, so the custom tooltip applies to every DevExpress
            // editor in the application, not only to this view.
            EditorLocalizer.Active = new LocalizerLookUpSearch();
        }

        /// <summary>
        /// Replaces only the search button tooltip; all other strings come from the base table.
        /// </summary>
        public class LocalizerLookUpSearch : EditorLocalizer
        {
            protected override void PopulateStringTable()
            {
                base.PopulateStringTable();
                this.AddString(EditorStringId.SearchButtonToolTip, "Pesquisar por Nome ou Código.");
            }
        }

        /// <summary>
        /// Static so the static FetchRows can read the filter. It is shared by every instance of
        /// the view and holds the text captured at the latest updateLinq call.
        /// </summary>
        static string strNome;


        #region Li_Nq: Linq

        public void updateLinq()
        {
            try
            {
                // Runs before the grid is rebound; if it throws, the previous source stays bound
                // and the message goes to bResult.
                CommonBLL.valPermissaoNegativa(Entity.Tela.NaoPermiteVisualizarTamanho, BLL.Tipo.Pesquisar);

                strNome = txtSearch_Nome.Text;

                // Each call builds a fresh source, which makes the grid page again from the first
                // row with the new filter. One Unloaded handler is added per call to dispose that
                // source.
                InfiniteSource infiniteSource = new InfiniteSource { ElementType = typeof(Entity.Tamanho) };
                this.Unloaded += (o, e) => infiniteSource.Dispose();
                infiniteSource.FetchRows += (o, e) =>
                {
                    var result = FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };

                gridControl.ItemsSource = infiniteSource;
            }
            catch (Exception gex)
            {
                winPai.bResult.Content = gex.getExceptionMessage();
            }
        }

        static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            // Requests Login.get.User.Linhas rows after skipping e.Skip rows. The sort comes from
            // e.getOrderBy, called with an empty argument.
            List<Tamanho> objs = TamanhoBLL.list(strNome, e.getOrderBy(""), e.Skip, Login.get.User.Linhas);
            object[] rows = objs.ToArray();
            // A full page signals that more may follow: with Linhas 50, getting 50 rows asks for
            // another page, while getting 30 ends the scrolling.
            return new FetchRowsResult(rows, objs.Count == Login.get.User.Linhas, null);
        }

        void validSelectedRow()
        {
            // Zero or several selected rows throw; the callers show the message in bResult.
            if (tableView1.Grid.GetSelectedRowHandles().Length != 1)
                throw new Exception("Selecione um registro.");
        }

        #endregion Li_Nq: Linq

        #region Event_Fire: Eventos

        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                TamanhoUI win = new TamanhoUI(this);
                win.Show();
            }
            catch (Exception gex)
            {
                winPai.bResult.Content = gex.getExceptionMessage();
            }
        }

        void callEdit()
        {
            try
            {
                validSelectedRow();
                // Takes the handle of the only selected row, then parses the display text of its
                // first column as the Tamanho code.
                string codigo = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();
                TamanhoUI win = new TamanhoUI(TamanhoBLL.get(int.Parse(codigo)), this);
                win.Show();
            }
            catch (Exception gex)
            {
                winPai.bResult.Content = gex.getExceptionMessage();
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
                // The checks run in order: bridge mode, selection, then permission. The status is
                // cleared before the permission check so only a fresh error shows.
                CommonBLL.verifBlockedByModoBridge();
                validSelectedRow();
                winPai.bResult.Content = string.Empty;
                CommonBLL.valPermissao(Entity.Tela.Tamanho, BLL.Tipo.Excluir);
                string codigo = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();
                string nome = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[1]).ToString();
                // Shows the code and name so the user can confirm the right row; Cancel leaves
                // everything unchanged.
                MessageBoxResult mBox = WinUIMessageBox.Show(Window.GetWindow(this), codigo + " - " + nome, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel);
                if (mBox == MessageBoxResult.OK)
                {
                    TamanhoBLL.del(Int32.Parse(codigo));
                    // Rebinds the grid with the current filter so the deleted row disappears.
                    updateLinq();
                }
            }
            catch (Exception gex)
            {
                winPai.bResult.Content = gex.getExceptionMessage();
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

        #endregion Event_Fire: Eventos

        private void biHome_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Replaces this view in the main frame with a new product list.
            winPai.documentFrame.Navigate(new Produto_View(winPai));
        }
    }
}
