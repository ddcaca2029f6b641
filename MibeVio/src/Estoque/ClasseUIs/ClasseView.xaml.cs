/*
 * Shows the Classe list inside the main window's frame, with a name search over a paged grid and
 * commands to add, edit and delete records. updateLinq stores the search text in the static
 * strNome and binds a new DevExpress InfiniteSource. That source's FetchRows handler calls the
 * static FetchRows, which pages through ClasseBLL.list by that name. New and edit open a ClasseUI
 * with this view as parent, so closing it calls updateLinq again. Errors from add, edit, delete
 * and refresh are written to the main window's bResult label instead of being thrown.
 */
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.WindowsUI;
using Entity;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util.Exceptions;
using static MibeVio.App;

namespace MibeVio.Estoque.ClasseUIs
{
    public partial class ClasseView : UserControl
    {
        Principal winPai;
        public ClasseView(Principal p)
        {
            valCurrentUserActive();
            InitializeComponent();
            this.winPai = p;
            updateLinq();
            strNome = string.Empty;
        }

        void validSelectedRow()
        {
            // A plain Exception is thrown so that each caller's catch puts the message in the
            // status label.
            if (gridControl.GetSelectedRowHandles().Length != 1) throw new Exception("Selecione um registro.");
        }

        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ClasseUI win = new ClasseUI(this);
                win.Show();
            }
            catch (Exception i)
            {
                winPai.bResult.Content = i.getExceptionMessage();
            }
        }

        void callEdit()
        {
            try
            {
                validSelectedRow();
                // The code is read from the first column's display text of the selected row;
                // getWithFoto loads the photo too, so the edit form can show it.
                string Codigo = gridControl.GetCellDisplayText(int.Parse(gridControl.GetSelectedRowHandles().GetValue(0).ToString()), gridControl.Columns[0]).ToString();
                ClasseUI win = new ClasseUI(ClasseBLL.getWithFoto(int.Parse(Codigo)), this);
                win.Show();
            }
            catch (Exception i)
            {
                winPai.bResult.Content = i.getExceptionMessage();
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
                // Bridge mode, the selection and delete permission are all checked before anything
                // is read from the grid or shown to the user.
                CommonBLL.verifBlockedByModoBridge();
                validSelectedRow();
                winPai.bResult.Content = string.Empty;
                CommonBLL.valPermissao(Tela.Classe, Tipo.Deletar);
                string Codigo = gridControl.GetCellDisplayText(
                    int.Parse(
                    gridControl.GetSelectedRowHandles().GetValue(0).ToString()),
                    gridControl.Columns[0]).ToString();
                string descricao = gridControl.GetCellDisplayText(
                    int.Parse(
                    gridControl.GetSelectedRowHandles().GetValue(0).ToString()),
                    gridControl.Columns[1]).ToString();
                // The confirmation shows the text "code - description" from the first two columns;
                // only OK deletes the record and reloads the grid.
                MessageBoxResult dialogResult = WinUIMessageBox.Show(Window.GetWindow(this), Codigo + " - " + descricao, 
                    "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel,
                    MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.None);
                if (dialogResult == MessageBoxResult.OK)
                {
                    ClasseBLL.del(int.Parse(Codigo));
                    updateLinq();
                }
            }
            catch (Exception i)
            {
                winPai.bResult.Content = i.getExceptionMessage();
            }
        }

        public void updateLinq()
        {
            try
            {
                // When this permission check throws, the grid keeps its previous source and the
                // message goes to bResult.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarClasse, Tipo.Visualizar);

                strNome = txtSearch_Nome.Text;
                var source = new DevExpress.Xpf.Data.InfiniteSource { ElementType = typeof(Classe) };

                Unloaded += (o, e) => source.Dispose();
                source.FetchRows += (o, e) =>
                {
                    var result = FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };
                gridControl.ItemsSource = source;
            }
            catch(Exception i)
            {
                winPai.bResult.Content = i.getExceptionMessage();
            }
        }

        private static string strNome;
        static DevExpress.Xpf.Data.FetchRowsResult FetchRows(DevExpress.Xpf.Data.FetchRowsEventArgs e)
        {
            // Pages hold Login.get.User.Linhas rows from e.Skip on. A full page, say 50 of 50,
            // makes the grid ask for the next page, while a shorter one ends the list.
            List<Classe> list = ClasseBLL.list(strNome, e.getOrderBy(), e.Skip, Login.get.User.Linhas);

            var rows = list.ToArray();
            return new DevExpress.Xpf.Data.FetchRowsResult(rows, list.Count == Login.get.User.Linhas, null);
        }

        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Return)
                updateLinq();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            updateLinq();
        }

        private void biHome_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Replaces this view in the main window's frame with a new Produto_View.
            winPai.documentFrame.Navigate(new Produto_View(winPai));
        }
    }
}
