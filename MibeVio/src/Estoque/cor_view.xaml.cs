namespace MibeVio.Estoque
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.Data;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.WindowsUI;
    using BLL;
    using Entity;
    using Util.Exceptions;

    public partial class Cor_View : UserControl
    {
        Principal winPai;
        static string strNome;

        public Cor_View()
        {
            this.InitializeComponent();
        }

        public Cor_View(Principal p)
        {
            App.valCurrentUserActive();

            this.InitializeComponent();

            //Passando nossa instância de janela mãe
            this.winPai = p;

            strNome = string.Empty;

            // Propriedade para indicar o texto do mundinho no placeholder do campo de busca
            EditorLocalizer.Active = new LocalizerLookUpSearch();
        }

        public class LocalizerLookUpSearch : EditorLocalizer
        {
            protected override void PopulateStringTable()
            {
                base.PopulateStringTable();

                this.AddString(EditorStringId.LookUpEditFindButtonContent, "Pesquisar por nome ou código");
            }
        }

        public void updateLinq()
        {
            try
            {
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarCor, Tipo.USO_BLOQUEADO);
                strNome = txtSearch_Nome.Text;

                var source = new InfiniteSource { ElementType = typeof(Cor) };
                this.Unloaded += delegate { source.Dispose(); };
                source.FetchRows += (o, e) =>
                {
                    var fetch = FetchRows(e);
                    e.Result = fetch.Rows;
                    e.HasMoreRows = fetch.HasMoreRows;
                };
                this.gridControl.ItemsSource = source;
            }
            catch (Exception ex)
            {
                this.winPai.bResult.Content = ex.getExceptionMessage();
            }
        }


        private static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            var ListCor = CorBLL.list(strNome, e.getOrderBy(""), e.Skip, Login.get.User.Linhas);
            var rows = ListCor.ToArray();
            return new FetchRowsResult(rows, ListCor.Count == Login.get.User.Linhas);
        }

        private void validSelectedRow()
        {
            if (this.tableView1.Grid.GetSelectedRowHandles().Length != 1)
                throw new ExceptionFP("Selecione um registro.");
        }

        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                CorUI CorUI = new CorUI(this);
                CorUI.Show();
            }
            catch (Exception ex)
            {
                this.winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void callEdit()
        {
            try
            {
                this.validSelectedRow();

                string _strIde = this.gridControl.GetCellDisplayText(
                 Int32.Parse(this.tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()),
                   this.tableView1.Grid.Columns[0]).ToString();

                Cor cor = CorBLL.get(Int32.Parse(_strIde));
                CorUI CorUI = new CorUI(cor, this);
                CorUI.Show();
            }
            catch (Exception ex)
            {
                this.winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
        private void biEdit_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.callEdit();
        }

        /* #################################
           #### DOUBLE CLICK ON GRIDVIEW ####
           #################################*/

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.callEdit();
        }

        private void biDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {

                CommonBLL.verifBlockedByModoBridge();
                this.validSelectedRow();
                this.winPai.bResult.Content = string.Empty;

                CommonBLL.valPermissao(Tela.Cor, Tipo.GRAVAR_EXCLUIR);

                string _strIde = this.gridControl.GetCellDisplayText(
                  Int32.Parse(this.tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()),
                    this.tableView1.Grid.Columns[0]).ToString();

                string _strNome = this.gridControl.GetCellDisplayText(
                  Int32.Parse(this.tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()),
                    this.tableView1.Grid.Columns[1]).ToString();


                MessageBoxResult result = WinUIMessageBox.Show(Window.GetWindow(this), _strIde + " - " + _strNome, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel);

                if (result == MessageBoxResult.OK)
                {
                    CorBLL.del(Int32.Parse(_strIde));
                    this.updateLinq();
                }

            }
            catch (Exception ex)
            {
                this.winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                this.updateLinq();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            this.updateLinq();
        }

        private void biHome_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.winPai.documentFrame.Navigate(new Produto_View(this.winPai));
        }
    }
}
