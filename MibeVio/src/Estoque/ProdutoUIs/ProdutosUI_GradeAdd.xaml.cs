/*
 * Dialog for picking sizes and colors from two grids. Each grid pages its rows from TamanhoBLL or
 * CorBLL through an InfiniteSource. Confirmar reads each selected row's code from the first column
 * and loads the full entity. It then fills the two public lists, which the caller reads after
 * ShowDialog returns. Voltar closes without touching the lists.
 */
using DevExpress.Xpf.Ribbon;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BLL;
using DevExpress.Xpf.Printing;
using ExtensionsBasic = Entity.Extensions;
using UtilExt = Util.Extensions;
using Util.Extensions;
using DevExpress.Xpf.Grid;
using Util.CustomClasses;
using Newtonsoft.Json;
using DevExpress.XtraReports.UI;
using Util.Exceptions;
using Util;
using Util.Enumerators;
using DevExpress.Data;
using DevExpress.Mvvm.UI;
using BLL.Configs;
using DevExpress.Data.Filtering;
using MibeVio;
using Estoq = MibeVio.Estoque;
using DevExpress.Xpf.Data;

namespace MibeVio.Estoque.ProdutoUIs
{
    /// <summary>
    /// Interação lógica para ProdutosUI_GradeAdd.xaml
    /// </summary>
    public partial class ProdutosUI_GradeAdd : DXRibbonWindow
    {
        /// <summary>
        /// Filled only by Confirmar; they stay empty when the window is closed any other way.
        /// </summary>
        public List<Tamanho> listTamSelected = new List<Tamanho>();
        public List<Cor> listCorSelected = new List<Cor>();
        public ProdutosUI_GradeAdd()
        {
            InitializeComponent();
            updateLinqTamanho();
            updateLinqCor();
            // Set after both item sources are assigned so bindings in the XAML can reach the
            // public lists.
            DataContext = this;
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in tableView1.Grid.GetSelectedRowHandles())
            {
                // The size code is parsed from the display text of column 0, so the first column
                // of the size grid must hold the Codigo; tableView1 is that grid's view.
                int tCode = gridControlTamanho.GetCellDisplayText(item, tableView1.Grid.Columns[0]).toInt();
                // One TamanhoBLL lookup per selected row, so each picked size arrives as a full
                // entity.
                Tamanho t = TamanhoBLL.get(tCode);
                this.listTamSelected.Add(t);
            }

            foreach (int item in tableView1Cor.Grid.GetSelectedRowHandles())
            {
                // Same pattern for colors, using tableView1Cor and the first column of the color
                // grid.
                int cCode = gridControlCor.GetCellDisplayText(item, tableView1Cor.Grid.Columns[0]).toInt();
                Cor c = CorBLL.get(cCode);
                this.listCorSelected.Add(c);
            }
            this.Close();
        }

        private void btnVoltar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #region PesquisaCor
        public void updateLinqCor()
        {
            try
            {
                var source = new InfiniteSource() { ElementType = typeof(Cor) };
                // The paging source is disposed when the window unloads.
                this.Unloaded += new RoutedEventHandler((o, e) => source.Dispose());
                // The grid raises FetchRows for each page it needs while scrolling.
                source.FetchRows += (o, e) => {
                    var result = FetchRowsCor(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };
                gridControlCor.ItemsSource = source;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private static FetchRowsResult FetchRowsCor(FetchRowsEventArgs e) {
            // Fetches one page of Linhas rows starting at e.Skip, ordered by "Codigo asc" unless
            // the grid supplies its own sort.
            var result = CorBLL.list(string.Empty,e.getOrderBy("Codigo asc"), e.Skip, Login.get.User.Linhas);
            var objects = result.ToArray();
            // More rows are assumed only when a full page came back: with Linhas 50, a 50-row page
            // asks again and a 37-row page stops. An exact multiple costs one extra empty fetch.
            return new FetchRowsResult(objects, result.Count.Equals(Login.get.User.Linhas), null);
        }
        #endregion

        #region PesquisaTamanho
        public void updateLinqTamanho()
        {
            try
            {
                var source = new InfiniteSource() { ElementType = typeof(Tamanho) };
                this.Unloaded += new RoutedEventHandler((o, e) => source.Dispose());
                source.FetchRows += (o, e) => {
                    var result = FetchRowsTamanho(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };
                gridControlTamanho.ItemsSource = source;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private static FetchRowsResult FetchRowsTamanho(FetchRowsEventArgs e) {
            // Same paging rule as colors, over TamanhoBLL.
            var result = TamanhoBLL.list(string.Empty,e.getOrderBy("Codigo asc"), e.Skip, Login.get.User.Linhas);
            var objects = result.ToArray();
            return new FetchRowsResult(objects, result.Count.Equals(Login.get.User.Linhas), null);
        }
        #endregion
    }
}
