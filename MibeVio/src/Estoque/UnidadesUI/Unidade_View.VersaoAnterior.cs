/*
 * Searchable, paged grid of Unidades records, filtered by unit and by description, with buttons to
 * create, edit and delete records and to return to the product view. updateLinq stores both search
 * texts in static fields and binds the grid to a DevExpress InfiniteSource. Its FetchRows callback
 * asks UnidadeBLL.list for one page at a time. Edit and delete take the key as text from the first
 * column of the single selected row and pass it to UnidadeBLL. UnidadeUI windows receive this
 * view, so saving and closing can call updateLinq. Errors are written to the main window's bResult
 * label.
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
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.NavBar;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;

using Util.Exceptions;

namespace MibeVio.Estoque.UnidadesUI
{
    public partial class Unidade_View : UserControl
    {
        /// <summary>
        /// Main window owning bResult and documentFrame; it stays null after the parameterless
        /// constructor.
        /// </summary>
        Principal winPai;

        public Unidade_View()
        {
            InitializeComponent();
        }

        public Unidade_View(Principal p)
        {
            App.valCurrentUserActive(Login.get.TipoSerial);
            this.InitializeComponent();
            winPai = p;
            unidade = string.Empty;
            descricao = string.Empty;
            // Sets the global DevExpress editor localizer, so the tooltip changes for every
            // editor, and the most recently constructed view decides its text.
            EditorLocalizer.Active = new LocalizerLookUpSearch();
        }

        public class LocalizerLookUpSearch : EditorLocalizer
        {
            protected override void PopulateStringTable()
            {
                base.PopulateStringTable();
                this.AddString(EditorStringId.SearchButtonToolTip, "Pesquisar por Unidade ou Descrição.");
            }
        }

        /// <summary>
        /// Static so the static FetchRows can reach the filters; every instance shares the values
        /// stored by the latest updateLinq.
        /// </summary>
        static string unidade;
        static string descricao;

        /// <summary>
        /// Wraps the bridge-mode check that runs first in biDelete_ItemClick.
        /// </summary>
        void valid()
        {
            CommonBLL.verifBlockedByModoBridge();
        }

        public void updateLinq()
        {
            try
            {
                // Runs before the filters are captured; if it throws, the grid keeps its previous
                // source and the message goes to bResult.
                CommonBLL.valPermissaoNegativa(Entity.Tela.NaoPermiteVisualizarUnidade, BLL.Tipo.Pesquisar);

                unidade = txtSearch_Unidade.Text;
                descricao = txtSearch_Descricao.Text;

                // A new source per call restarts paging from the first row with the new filters.
                // One Unloaded disposal handler is added for each source.
                InfiniteSource infiniteSource = new InfiniteSource { ElementType = typeof(Entity.Unidades) };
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
            // Passes Descricao to e.getOrderBy as its argument, skips e.Skip rows, and asks for a
            // page of the user's Linhas rows.
            List<Unidades> objs = UnidadeBLL.list(unidade, descricao, e.getOrderBy("Descricao"), e.Skip, Login.get.User.Linhas);
            object[] rows = objs.ToArray();
            // HasMoreRows is true only for a full page: with Linhas 40, getting 40 rows asks for
            // more, while getting 12 stops.
            return new FetchRowsResult(rows, objs.Count == Login.get.User.Linhas, null);
        }

        #region Li_Nq: Linq
        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                new UnidadeUI(this).Show();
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
                // The first column's display text is used as the key string as is, without parsing
                // it to a number.
                string idx = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();
                new UnidadeUI(this, UnidadeBLL.get(idx)).Show();
            }
            catch (Exception gex)
            {
                winPai.bResult.Content = gex.getExceptionMessage();
            }
        }
        void validSelectedRow()
        {
            // Exactly one selected row is required; the exception text is shown by the caller's
            // catch.
            if (tableView1.Grid.GetSelectedRowHandles().Length != 1)
                throw new Exception("Selecione um registro.");
        }
        #endregion Li_Nq: Linq

        #region Event_Fire: Eventos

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
                valid();
                validSelectedRow();
                winPai.bResult.Content = string.Empty;
                // The status is cleared after the bridge and selection checks and before the
                // permission check, so a permission error replaces stale text.
                CommonBLL.valPermissao(Entity.Tela.Unidade, BLL.Tipo.Excluir);
                string Ide = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();
                string nome = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[1]).ToString();
                // The confirmation shows the key and the name; only OK deletes.
                MessageBoxResult mBox = WinUIMessageBox.Show(Window.GetWindow(this), Ide + " - " + nome, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel);

                if (mBox == MessageBoxResult.OK)
                {
                    UnidadeBLL.del(Ide);
                    // Reloads the grid with the current filters so the removed row disappears.
                    updateLinq();
                }
            }
            catch (Exception gex)
            {
                winPai.bResult.Content = gex.getExceptionMessage();
            }
        }
        private void txtSearch_Unidade_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the unit box runs the search, the same as btnBuscar.
            if (e.Key == Key.Return)
                updateLinq();
        }
        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in this search box runs the search too.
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
            // Leaves this view for a new product list in the main frame.
            winPai.documentFrame.Navigate(new Produto_View(winPai));
        }


    }
}
