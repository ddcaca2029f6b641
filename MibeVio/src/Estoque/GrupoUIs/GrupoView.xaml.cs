/*
 * List page for Grupo records shown inside the Principal window. updateLinq copies the search box
 * into the static strNome and binds a DevExpress InfiniteSource that pages rows from
 * GrupoBLL.list. Toolbar items open GrupoUI to add or edit, or delete the selected row after a
 * confirmation. Errors from these actions are written to the parent's bResult label instead of
 * being thrown. GrupoUI windows receive this page and call updateLinq on it when they close.
 */
using Entity;
using Util;
using Util.Exceptions;
using System;
using System.Collections.Generic;
using System.Windows;
using BLL;
using DevExpress.Xpf.Printing;
using static Entity.Keys;

namespace MibeVio.Estoque.GrupoUIs
{
    public partial class GrupoView
    {
        private readonly Principal winPai;

        /// <summary>
        /// Static and read by the static FetchRows; it holds the search text from the last
        /// updateLinq.
        /// </summary>
        private static string strNome;

        public GrupoView(Principal p)
        {
            App.valCurrentUserActive(TIPO_SERIAL.NumeroSerieHD);
            InitializeComponent();
            winPai = p;
            strNome = string.Empty;

            // Assigning EditorLocalizer.Active replaces the text for DevExpress editors
            // process-wide, not only on this page.
            DevExpress.Xpf.Editors.EditorLocalizer.Active = new LocalizerLookUpSearch();
        }

        /// <summary>
        /// Rebinds the grid with a new source so paging restarts from the first row. It is called
        /// by search, after delete and when a GrupoUI window closes.
        /// </summary>
        public void updateLinq()
        {
            try
            {
                // The list is not rebuilt when this check throws; the message goes to bResult.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarGrupo, Tipo.Lists);

                strNome = txtSearch_Nome.Text;

                var source = new DevExpress.Xpf.Data.InfiniteSource { ElementType = typeof(Grupo) };
                // Disposing the source when the page unloads ends its background fetching.
                Unloaded += (o, e) => { source.Dispose(); };
                source.FetchRows += (o, e) =>
                {
                    var res = FetchRows(e);
                    e.Result = res.Rows;
                    e.HasMoreRows = res.HasMoreRows;
                };
                gridControl.ItemsSource = source;
            }
            catch (Exception exc)
            {
                winPai.bResult.Content = exc.getExceptionMessage();
            }
        }

        private static DevExpress.Xpf.Data.FetchRowsResult FetchRows(DevExpress.Xpf.Data.FetchRowsEventArgs e)
        {
            List<Grupo> modelList = GrupoBLL.list(strNome, e.getOrderBy(), e.Skip, Login.get.User.Linhas);
            object[] data = modelList.ToArray();
            // A full page of Linhas rows tells the grid to ask for more. With Linhas 50, a page of
            // 50 continues paging and 49 ends it.
            var res = new DevExpress.Xpf.Data.FetchRowsResult(data, modelList.Count == Login.get.User.Linhas, null);
            return res;
        }

        void validSelectedRow()
        {
            // Multi-selection or no selection is rejected, so column reads below always use the
            // single handle.
            if (!(gridControl.GetSelectedRowHandles().Length == 1))
                throw new ExceptionFP("Selecione um registro.");
        }

        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                GrupoUI win = new GrupoUI(this);
                // The window is non-modal; this page is passed in so the window can refresh the
                // grid when it closes.
                win.Show();
            }
            catch (Exception exc)
            {
                winPai.bResult.Content = exc.getExceptionMessage();
            }
        }

        void callEdit()
        {
            try
            {
                validSelectedRow();
                // The first grid column holds the group code. The record is reloaded with its
                // picture so the editor shows the stored image.
                string codigo = gridControl.GetCellDisplayText(int.Parse(gridControl.GetSelectedRowHandles().GetValue(0).ToString()), gridControl.Columns[0]).ToString();
                GrupoUI win = new GrupoUI(GrupoBLL.getWithFoto(int.Parse(codigo)), this);
                win.Show();
            }
            catch (Exception exc)
            {
                winPai.bResult.Content = exc.getExceptionMessage();
            }
        }

        private void biEdit_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callEdit();
        }

        private void gridControl_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            callEdit();
        }

        private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Checks run before the selection is read; a failing check stops the delete
                // without any prompt.
                CommonBLL.verifBlockedByModoBridge();

                validSelectedRow();

                winPai.bResult.Content = string.Empty;
                CommonBLL.valPermissao(Tela.Grupo, Tipo.Delete);
                string codigo = gridControl.GetCellDisplayText(int.Parse(gridControl.GetSelectedRowHandles().GetValue(0).ToString()), gridControl.Columns[0]).ToString();
                // The second column holds the name, shown with the code in the confirmation
                // prompt.
                string nome = gridControl.GetCellDisplayText(int.Parse(gridControl.GetSelectedRowHandles().GetValue(0).ToString()), gridControl.Columns[1]).ToString();
                MessageBoxResult result = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this), codigo + " - " + nome, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.OK)
                {
                    GrupoBLL.del(int.Parse(codigo));
                    // The grid is reloaded only after a confirmed delete; Cancel leaves it
                    // unchanged.
                    updateLinq();
                }
            }
            catch (Exception exc)
            {
                winPai.bResult.Content = exc.getExceptionMessage();
            }
        }

        private void txtSearch_Nome_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
                updateLinq();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            updateLinq();
        }

        private void biHome_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // Replaces the content of the parent's document frame with the product page.
            winPai.documentFrame.Navigate(new MibeVio.Estoque.Produto_View(winPai));
        }

        /// <summary>
        /// Replaces only the LookUpSearch text; every other editor string comes from the base
        /// table.
        /// </summary>
        public class LocalizerLookUpSearch : DevExpress.Xpf.Editors.EditorLocalizer
        {
            protected override void PopulateStringTable()
            {
                base.PopulateStringTable();
                AddString(DevExpress.Xpf.Editors.EditorStringId.LookUpSearch, "Pesquisar por nome ou código");
            }
        }
    }
}
