/*
 * Lists price tables in a DevExpress grid whose rows come from an InfiniteSource that pulls pages
 * on demand through TabelaPrecoBLL, filtered by the name typed in the search box. The filter is
 * copied into strNome only when updateGrid runs, so later fetches keep the captured text until the
 * next search, Enter press or delete. Edit and delete first require exactly one selected row.
 * Errors from the grid actions are caught and written to the parent window's bResult instead of
 * propagating.
 */
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Entity;
using DevExpress.Xpf.WindowsUI;
using Util.Extensions;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Data;
using MibeVio.Configuracoes;

namespace MibeVio.Estoque.TabelaPrecoUIs
{
    /// <summary>
    /// Interaction logic for TabelaPrecoView.xaml
    /// </summary>
    public partial class TabelaPrecoView : UserControl
    {
        Principal winPai;

        /// <summary>
        /// Name filter used by every page fetch; it changes only inside updateGrid, not while the
        /// user is still typing.
        /// </summary>
        string strNome = string.Empty;

        public TabelaPrecoView(Principal p)
        {
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();

            this.winPai = p;
            updateGrid();
        }

        public void updateGrid()
        {
            strNome = txtSearch_Nome.Text;
            
            // Each call builds a fresh source and ties its disposal to Unloaded. The grid then
            // asks it for rows through FetchRows as the user scrolls.
            var source = new InfiniteSource() { ElementType = typeof(TabelaPreco) };
            this.Unloaded += (o, e) => source.Dispose();
            source.FetchRows += (o, e) => { var result = this.FetchRows(e); e.Result = result.Rows; e.HasMoreRows = result.HasMoreRows; };
            gridControl.ItemsSource = source;
        }
        
        private FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            // The page size is the user's Linhas setting. e.Skip gives the offset already loaded
            // and getOrderBy turns the grid's sort into the order passed to the query.
            List<TabelaPreco> values = TabelaPrecoBLL.list(strNome, e.getOrderBy(), e.Skip, Login.get.User.Linhas);
            object[] array = values.ToArray();
            // More rows are reported only when a full page came back: with Linhas 50, 50 rows
            // keeps the grid asking, while 37 stops it. A last page of exactly 50 costs one extra
            // fetch that returns nothing.
            return new FetchRowsResult(array, values.Count.Equals(Login.get.User.Linhas), null);
        }

        private void validSelectedRow()
        {
            // Zero or several selected rows both fail here, and the message reaches bResult
            // through the caller's catch.
            if (tableView1.Grid.GetSelectedRowHandles().Length != 1)
                throw new Exception("Selecione um registro.");
        }

        /*
        |--------------------------------------------------------------------------
        | CRUD
        |--------------------------------------------------------------------------
        */
        private void biNew_ItemClick(Object sender, ItemClickEventArgs e)
        {
            try
            {
                TabelaPrecoUI c = new TabelaPrecoUI(this);
                c.Show();
            }
            catch (Exception exc)
            {
                winPai.bResult.Content = exc.getExceptionMessage();
            }
        }

        private void callEdit()
        {
            try
            {
                validSelectedRow();
                // The entity is reloaded by the selected row's Ide value, converted to a Guid,
                // rather than taken from the grid row.
                TabelaPrecoUI cw = new TabelaPrecoUI(TabelaPrecoBLL.get(gridControl.getStringValueFromSelectedItem("Ide").toGuid()), this);
                cw.Show();
            }
            catch (Exception exc)
            {
                winPai.bResult.Content = exc.getExceptionMessage();
            }
        }

        private void biEdit_ItemClick(Object sender, ItemClickEventArgs e)
        {
            callEdit();
        }

        private void biDelete_ItemClick(Object sender, ItemClickEventArgs e)
        {
            try
            {
                validSelectedRow();
                // The permission check runs after the selection check, so with nothing selected
                // the user sees the selection message first.
                CommonBLL.valPermissao(Tela.Tabela_Preco, Tipo.REMOVE);

                // Key and name come from the display text of the first two grid columns of the
                // first selected handle. The key must parse as a Guid below, otherwise the
                // exception lands in bResult.
                String key = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();
                String nome = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[1]).ToString();
                if (WinUIMessageBox.Show(Window.GetWindow(this), "Tabela: " + nome, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel).Equals(MessageBoxResult.OK))
                {
                    TabelaPrecoBLL.del(Guid.Parse(key));
                    this.winPai.bResult.Content = "Tabela excluída";
                    // Rebuilding the source makes the deleted row disappear and also re-reads the
                    // search box.
                    this.updateGrid();
                }
            }
            catch (Exception exc)
            {
                winPai.bResult.Content = exc.getExceptionMessage();
            }
        }

        /*
        |--------------------------------------------------------------------------
        | Pesquisa
        |--------------------------------------------------------------------------
        */
        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            this.updateGrid();
        }

        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key.Equals(Key.Return))
            {
                this.updateGrid();
            }
        }

        private void biHome_ItemClick(object sender, ItemClickEventArgs e)
        {
            winPai.documentFrame.Navigate(new Estoque.Produto_View(this.winPai));
        }

        private void biConfigPadrao_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                var c = new TabelaPrecoUIConfigCusto();
                c.Show();
            }
            catch (Exception exc)
            {
                winPai.bResult.Content = exc.getExceptionMessage();
            }
        }

        private void TableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            callEdit();
        }
    }
}
