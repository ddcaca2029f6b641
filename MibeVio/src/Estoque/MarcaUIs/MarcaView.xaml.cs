/*
 * Shows the Marca list inside the main window's document frame as a searchable, paged grid. The
 * toolbar creates, edits and deletes records, and a home item goes back to the product view.
 * updateGrid runs a negative permission check, stores the search text in a static field and binds
 * a new InfiniteSource whose static FetchRows reads that field page by page. Edit windows are
 * opened without waiting for them, so this control refreshes the grid only after a search or a
 * delete. Errors are sent to the main window through windowsPrincipal.setResult.
 */
using BLL;
using DevExpress.Utils.Localization;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;
using Entity;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util;
using Util.Extensions;

namespace MibeVio.Estoque.MarcaUIs
{
    public partial class MarcaView : UserControl
    {
        /// <summary>
        /// Set only by the constructor that takes a Principal; it receives error messages and owns
        /// the navigation frame.
        /// </summary>
        private Principal windowsPrincipal { get; set; }

        /// <summary>
        /// Static, so it is shared by every MarcaView instance; FetchRows can read it only because
        /// it is static.
        /// </summary>
        private static string searchCriterio { get; set; }

        public MarcaView()
        {
            InitializeComponent();
    
            searchCriterio = string.Empty;
        }

        public MarcaView(Principal principal)
        {
            App.valCurrentUserActive(Entity.Keys.TIPO_SERIAL.MULTEMPRESARIAL);

            InitializeComponent();

            windowsPrincipal = principal;

            searchCriterio = string.Empty;

            // EditorLocalizer.Active is global, so the string added below applies to every editor
            // in the application, not just this view.
            EditorLocalizer.Active = new LocalizerLookUpSearch();
        }

        public void updateGrid()
        {
            try
            {
                // If this check throws, the grid is not rebound and the message goes to the main
                // window.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarMarca, Tipo.GET);

                // The criterion is captured before binding, because each later page fetch reads
                // the static field rather than the text box.
                searchCriterio = txtSearchCriterio.Text;

                var source = new DevExpress.Xpf.Data.InfiniteSource();

                source.ElementType = typeof(Marca);

                // Every refresh adds another Unloaded handler, so all sources created by earlier
                // searches or deletes are disposed when the control unloads.
                this.Unloaded += (o, e) =>
                {
                    source.Dispose();
                };

                source.FetchRows += (o, e) =>
                {
                    DevExpress.Xpf.Data.FetchRowsResult res = FetchRows(e);

                    e.Result = res.Rows;
                    e.HasMoreRows = res.HasMoreRows;
                };

                gridControl.ItemsSource = source;
            }
            catch (Exception ex)
            {
                windowsPrincipal.setResult(ex.getExceptionMessage());
            }
        }

        static DevExpress.Xpf.Data.FetchRowsResult FetchRows(DevExpress.Xpf.Data.FetchRowsEventArgs e)
        {
            List<Marca> itens = MarcaBLL.list(searchCriterio, e.getOrderBy(), e.Skip, Login.get.User.Linhas);

            object[] itensObj = itens.ToArray();

            // A full page of Linhas rows tells the grid to ask for more; a shorter page stops the
            // paging.
            return new DevExpress.Xpf.Data.FetchRowsResult(itensObj, itens.Count.Equals(Login.get.User.Linhas));
        }

        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Opens a blank editor without waiting for it; if its constructor's start-up
                // checks throw, the message is reported here.
                MarcaUI marcaUI = new MarcaUI();
                marcaUI.Show();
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
                // The record is loaded by the selected row's id before the editor is built, so
                // MarcaUI fills the form and locks the code.
                MarcaUI marcaUI = new MarcaUI(MarcaBLL.get(gridControl.getIdeFromSelectedItemAndValidateRow()));

                marcaUI.Show();
            }
            catch (Exception ex)
            {
                windowsPrincipal.setResult(ex.getExceptionMessage());
            }
        }

        private void biEdit_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => editItem();

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e) => editItem();

        private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {                
                // The bridge-mode block and the delete permission are checked first, so a refusal
                // never reaches the confirmation dialog.
                CommonBLL.verifBlockedByModoBridge();

                CommonBLL.valPermissao(Tela.Marca, Tipo.DELETE);

                // Clears any earlier message so that only this attempt's outcome is shown.
                windowsPrincipal.setResult(string.Empty);

                gridControl.validRegistroSelecionado();

                // The dialog shows "code - name" for the selected row, and only OK leads to the
                // delete.
                if (WinUIMessageBox.Show(Window.GetWindow(this),
                                         gridControl.getStringValueFromSelectedItem("Codigo") + " - " + gridControl.getStringValueFromSelectedItem("Nome"),
                                         "Tem certeza que deseja remover o item?",
                                         MessageBoxButton.OKCancel).Equals(MessageBoxResult.OK))
                {
                    MarcaBLL.del(gridControl.getIdeFromSelectedItemAndValidateRow());

                    // Rebinding builds a new source, so paging restarts from the first page and
                    // the deleted row is no longer fetched.
                    updateGrid();
                }
            }
            catch (Exception ex)
            {
                windowsPrincipal.setResult(ex.getExceptionMessage());
            }
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e) => updateGrid();

        /// <summary>
        /// Replaces this view in the main window's frame with a new Produto_View.
        /// </summary>
        private void biHome_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => windowsPrincipal.documentFrame.Navigate(new Produto_View(windowsPrincipal));

        private void txtSearchCriterio_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                updateGrid();
        }

        public class LocalizerLookUpSearch : EditorLocalizer
        {
            protected override void PopulateStringTable()
            {
                base.PopulateStringTable();

                // base.PopulateStringTable runs first, so this entry is added after the default
                // strings.
                AddString((EditorStringId)500, "Pesquisar por nome ou código");
            }
        }
    }
}
