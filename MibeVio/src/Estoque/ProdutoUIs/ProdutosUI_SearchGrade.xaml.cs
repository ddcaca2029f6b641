/*
 * Search dialog for one product's variants, loaded page by page from ProdutoGradeBLL. Double
 * click, Enter or the Selecionar button picks exactly one row. That row is reloaded by its Ide and
 * stored in selProduto.SelectedGrade, and DialogResult is set to true. Escape sets DialogResult to
 * false and hides the window.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Ribbon;
using Entity;
using Estoq = MibeVio.Estoque;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BLL;
using UtilExt = Util.Extensions;
using Util.Extensions;
using ExtensionsBasic = Entity.Extensions;
using Util.Exceptions;
using DevExpress.Data.Filtering;
using Util.Enumerators;
using DevExpress.Xpf.Data;
using BLL.Configs;

namespace MibeVio.Estoque.ProdutoUIs
{
    /// <summary>
    /// Interação lógica para ProdutosUI_SearchGrade.xaml
    /// </summary>
    public partial class ProdutosUI_SearchGrade : DXRibbonWindow, IDisposable
    {
        /// <summary>
        /// Static so the static FetchRows can read it; it is shared by all instances and holds the
        /// product of the most recently opened dialog.
        /// </summary>
        public static string codigoProduto = string.Empty;

        /// <summary>
        /// Holds the caller's Produto reference, so the caller sees SelectedGrade after the dialog
        /// returns.
        /// </summary>
        public Produto selProduto = new Produto();

        #region Dispose
        public void Dispose()
        {
        }
        #endregion

        public ProdutosUI_SearchGrade(Produto obj)
        {
            InitializeComponent();
            // Without permission to view product stock, the stock column is hidden.
            if(!CommonBLL.valPermissao(Tela.Visualizar_Estoque_Produtos_Na_Lista, Tipo.Usuario, Login.get.copyUser))
                colEstoque.Visible = false;
            selProduto = obj;
            // Must be set before callBuscar, because the first page fetch reads it.
            codigoProduto = obj.Codigo;
            gridControl.ShowLoadingPanel = false;
            callBuscar();
            this.PreviewKeyDown += new KeyEventHandler(HandleEsc);
        }
        
        private void DXRibbonWindow_ContentRendered(object sender, EventArgs e)
        {
            // Selects the first row after rendering so Enter can pick it at once.
            gridControl.selectFirstItem();
        }
        
        private void HandleEsc(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Hides instead of closing, and marks the key handled so it does not reach other
                // handlers.
                DialogResult = false;
                Hide();
                e.Handled = true;
            }
        }
        
        #region PesquisaGridView
        private void callBuscar()
        {
            var source = new InfiniteSource() { ElementType = typeof(ProdutoGrade) };
            this.Unloaded += new RoutedEventHandler((o, e) => source.Dispose());
            source.FetchRows += (o, e) => {
                var result = FetchRows(e);
                e.Result = result.Rows;
                e.HasMoreRows = result.HasMoreRows;
            };
            gridControl.ItemsSource = source;
        }

        private static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            // Pages are ordered by size code and then color code unless the grid supplies another
            // sort.
            var result = ProdutoGradeBLL.list(codigoProduto, e.getOrderBy("T.Codigo asc, C.Codigo asc"), e.Skip, Login.get.User.Linhas);
            var objects = result.ToArray();
            // A full page of Linhas rows means another fetch is tried; a shorter page ends paging.
            return new FetchRowsResult(objects, result.Count.Equals(Login.get.User.Linhas), null);
        }

        private void tableView1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            selectedRowDataGrid();
        }
        private void tableView1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                selectedRowDataGrid();
        }
        private void selectedRowDataGrid()
        {
            try
            {
                // Exactly one row must be selected; zero or several show a message in the status
                // bar.
                if (!(tableView1.Grid.GetSelectedRowHandles().Length == 1))
                    throw new ExceptionFP("Selecione um registro");
                
                // The Ide is read as a string from the selected row, parsed to a Guid, and the
                // full variant is fetched again.
                selProduto.SelectedGrade = ProdutoGradeBLL.get(gridControl.getStringValueFromSelectedItem("Ide").toGuid());
                DialogResult = true;
                this.Close();
            }
            catch (ExceptionFP ex)
            {
                // Validation errors go to the status bar and other failures to a message box;
                // either way the dialog stays open.
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        #endregion

        private void btnSelecoinar_Click(object sender, RoutedEventArgs e)
        {
            selectedRowDataGrid();
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
