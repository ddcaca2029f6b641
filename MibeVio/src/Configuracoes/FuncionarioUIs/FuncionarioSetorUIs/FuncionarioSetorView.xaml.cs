/*
 * Lists employee sectors (FuncionarioSetor) inside the main window's document frame in a paged,
 * searchable grid, with bar buttons to go home, create, edit and delete. updateGrid checks the
 * viewing permission, stores the search text in a static criterion and binds a new InfiniteSource.
 * The source's FetchRows handler asks FuncionarioSetorBLL for pages of the user's configured size.
 * Create and edit open FuncionarioSetorUI as a separate modeless window, while delete asks for
 * confirmation, removes the record and rebuilds the grid. Handler errors are caught and sent to
 * the main window through setResult.
 */
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;
using Entity;
using Entity.Enumerators;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MibeVio.Configuracoes.FuncionarioUIs.FuncionarioSetorUIs
{
    public partial class FuncionarioSetorView : UserControl
    {
        private Funcionario_View windowsFuncionario_View { get; set; }
        private Principal windowsPrincipal { get; set; }

        /// <summary>
        /// Static so the static FetchRows can read it; it holds the text of the last search and is
        /// reset to empty on each construction.
        /// </summary>
        private static string searchCriterio { get; set; }

        /// <summary>
        /// Replaces one DevExpress editor string so the search panel's empty prompt becomes a
        /// Portuguese search-by-name-or-code hint.
        /// </summary>
        public class LocalizerLookUpSearch : EditorLocalizer
        {
            protected override void PopulateStringTable()
            {
                base.PopulateStringTable();
                AddString(EditorStringId.ShortcutsDialogSearchPanelNullText, "Pesquisar por nome ou código");
            }
        }

        public FuncionarioSetorView(Funcionario_View funcionario_View
                                  , Principal principal)
        {
            App.valCurrentUserActive();

            InitializeComponent();
            windowsPrincipal = principal;
            windowsFuncionario_View = funcionario_View;

            searchCriterio = string.Empty;

            // EditorLocalizer.Active is a global setting, so the replaced prompt applies to
            // DevExpress editors across the whole application from here on, not only to this view.
            EditorLocalizer.Active = new LocalizerLookUpSearch();
            updateGrid();
        }

        public void updateGrid()
        {
            try
            {
                // The check runs before rebinding; if it throws, the grid keeps its previous
                // source and only the message reaches the main window.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarFuncionarioSetor);

                searchCriterio = txtSearchCriterio.Text;

                // Paging works as in the search dialog: a fresh source for each search, disposed
                // on Unloaded, with more rows requested only while pages come back full.
                InfiniteSource infiniteSource = new InfiniteSource { ElementType = typeof(FuncionarioSetor) };
                this.Unloaded += (o, e) => infiniteSource.Dispose();
                infiniteSource.FetchRows += (o, e) =>
                {
                    var result = FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };
                gridControl.ItemsSource = infiniteSource;
            }
            catch (Exception ex)
            {
                windowsPrincipal.setResult(ex.getExceptionMessage());
            }
        }

        static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            var list = FuncionarioSetorBLL.list(searchCriterio, e.getOrderBy(), e.Skip, Login.get.User.Linhas);
            var rows = list.Cast<object>().ToArray();
            // HasMoreRows is true only when the page size equals Linhas; for example, 50 of 50
            // asks for more, while 12 of 50 stops.
            return new FetchRowsResult(rows, list.Count.Equals(Login.get.User.Linhas), null);
        }

        private void biHome_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Navigates the frame away to a new employee view in Cadastro mode, so this control is
            // replaced rather than closed.
            windowsPrincipal.documentFrame.Navigate(new Funcionario_View(windowsPrincipal, ViewTipo.Cadastro));
        }

        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Opened with Show, so nothing here refreshes the grid after the new record is
                // saved; the user has to search again to see it.
                FuncionarioSetorUI funcionarioSetorUI = new FuncionarioSetorUI();
                funcionarioSetorUI.Show();
            }
            catch (Exception ex)
            {
                windowsPrincipal.setResult(ex.getExceptionMessage());
            }
        }

        private void editItem()
        {
            try
            {
                Guid ide = gridControl.getIdeFromSelectedItemAndValidateRow();
                // Fetches the full record by the selected row's key before opening the editor,
                // since the grid rows come from a paged list.
                FuncionarioSetorUI funcionarioSetorNovoUI = new FuncionarioSetorUI(FuncionarioSetorBLL.get(ide));
                funcionarioSetorNovoUI.Show();
            }
            catch (Exception ex)
            {
                windowsPrincipal.setResult(ex.getExceptionMessage());
            }
        }
        private void biEdit_ItemClick(object sender, ItemClickEventArgs e)
        {
            editItem();
        }

        private void biDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The bridge-mode and delete-permission checks come first, then the old status is
                // cleared so only this action's outcome is shown.
                CommonBLL.verifBlockedByModoBridge();
                CommonBLL.valPermissao(Tela.FuncionarioSetor, Tipo.Excluir);

                windowsPrincipal.setResult(string.Empty);

                // The prompt shows the selected row's Codigo and Nome. Cancel leaves everything
                // unchanged, and the row's key is only validated after OK.
                if (WinUIMessageBox.Show(Window.GetWindow(this), gridControl.getStringValueFromSelectedItem("Codigo") + " - " + gridControl.getStringValueFromSelectedItem("Nome"), "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.None).Equals(MessageBoxResult.OK))
                {
                    Guid ide = gridControl.getIdeFromSelectedItemAndValidateRow();
                    FuncionarioSetorBLL.del(ide);

                    // Rebinding reloads from the first page, so the removed row disappears from
                    // the grid.
                    updateGrid();
                }
            }
            catch (Exception ex)
            {
                windowsPrincipal.setResult(ex.getExceptionMessage());
            }
        }

        private void txtSearchCriterio_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                updateGrid();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            updateGrid();
        }

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            editItem();
        }
    }
}
