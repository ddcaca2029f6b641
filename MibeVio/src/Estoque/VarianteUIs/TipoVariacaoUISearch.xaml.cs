/*
 * Lookup dialog that pages TipoVariacao records matching a search text into a grid and returns the
 * chosen one. callBuscar stores the text in criteria and binds the grid to a new DevExpress
 * InfiniteSource. Its FetchRows callback asks TipoVariacaoBLL.list for the next page, using the
 * user's Linhas setting as page size. Choosing a row by button, double-click or Enter reloads that
 * record into the public tipoVariacao field and closes with DialogResult true. Escape or Fechar
 * close with false, and callers read tipoVariacao only after a true result.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using BLL;
using Entity;
using Util.Exceptions;
using static Entity.Extensions;
using static Util.Extensions.GuidExtension;

namespace MibeVio.Estoque.VarianteUIs
{
    public partial class TipoVariacaoUISearch : ThemedWindow, IDisposable
    {
        /// <summary>
        /// Search text read by FetchRows on every page request. Only callBuscar sets it, so
        /// scrolling keeps using the last searched text.
        /// </summary>
        public string criteria;
        public List<TipoVariacao> listTipoVariacao = new List<TipoVariacao>();
        /// <summary>
        /// Dialog result. It starts as an empty entity and selecionarRegistro overwrites it.
        /// </summary>
        public TipoVariacao tipoVariacao = new TipoVariacao();

        public TipoVariacaoUISearch()
        {
            // The logged-in user's theme is applied before InitializeComponent creates the
            // controls.
            DevExpress.Xpf.Core.ThemeManager.SetThemeName(this, Entity.Login.get.User.getTheme());

            InitializeComponent();
            listTipoVariacao = new List<TipoVariacao>();

            // The first search runs on opening, using whatever txtBuscar holds at that point.
            callBuscar();
        }

        void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if(e.Key.Equals(Key.Escape))
            {
                this.DialogResult = false;
                this.Close();
            }
        }

        #region IDisposable Members
        /// <summary>
        /// Disposing does nothing. The interface lets callers wrap the dialog in a using block, as
        /// VariacaoUI.callSearchTipoVariacao does.
        /// </summary>
        public void Dispose()
        { }
        #endregion IDisposable Members

        private void selecionarRegistro()
        {
            // The Ide column of the selected grid row is used to fetch the full record. An empty
            // Ide turns into an ExceptionFP, which selectedRowDataGrid shows in the status bar.
            tipoVariacao = TipoVariacaoBLL.get(gcTipoVariacao.getIdeFromSelectedItemAndValidateRow("Ide"));

            if (tipoVariacao.Ide.isEmpty())
                throw new ExceptionFP("Selecione um registro.");
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            callBuscar();
        }

        private void callBuscar()
        {
            criteria = txtBuscar.getStringValue();
            txtBuscar.Focus();
            updateGrid();
        }

        private void updateGrid()
        {
            // Every search builds a new source instead of refreshing the old one, so paging
            // restarts from the first row with the new criteria.
            DevExpress.Xpf.Data.InfiniteSource source = new DevExpress.Xpf.Data.InfiniteSource
            {
                ElementType = typeof(TipoVariacao),
                AreSourceRowsThreadSafe = true
            };
            // One Unloaded handler is added per search, each disposing its own source when the
            // window unloads.
            Unloaded += delegate { source.Dispose(); };
            source.FetchRows += delegate (object o, DevExpress.Xpf.Data.FetchRowsEventArgs e)
            {
                DevExpress.Xpf.Data.FetchRowsResult result = FetchRows(e);
                e.Result = result.Rows;
                e.HasMoreRows = result.HasMoreRows;
            };
            gcTipoVariacao.ItemsSource = source;
        }

        private DevExpress.Xpf.Data.FetchRowsResult FetchRows(DevExpress.Xpf.Data.FetchRowsEventArgs e)
        {
            // e.Skip is the count of rows the grid already holds, so each call returns the next
            // block of up to Linhas rows for the current criteria.
            List<TipoVariacao> list = TipoVariacaoBLL.list(criteria, e.Skip, Login.get.User.Linhas);

            object[] rows = list.ToArray();

            // A full page signals that more rows may exist. With Linhas 50, a result of 50 rows
            // triggers another fetch and 37 ends the list. The comparison uses 50 when User is
            // null.
            return new DevExpress.Xpf.Data.FetchRowsResult(rows, list.Count == (Login.get.User?.Linhas ?? 50), null);
        }

        private void selectedRowDataGrid()
        {
            try
            {
                selecionarRegistro();

                this.DialogResult = true;
                this.Close();
            }
            catch (Exception Ex)
            {
                // Any error, including "Selecione um registro.", keeps the dialog open with the
                // message in the status bar.
                bStatus.Content = Ex.getExceptionMessage();
            }
        }

        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                callBuscar();
            else if (e.Key.Equals(Key.Down))
            {
                // Down arrow moves into the grid and selects its first row. Handled keeps the key
                // from also reaching the text box.
                gcTipoVariacao.Focus();
                gcTipoVariacao.View.MoveFirstRow();
                gcTipoVariacao.SelectItem(0);
                e.Handled = true;
            }
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void btnSelecinar_Click(object sender, RoutedEventArgs e)
        {
            selectedRowDataGrid();
        }

        private void tableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            selectedRowDataGrid();
        }

        private void gcProduto_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                selectedRowDataGrid();
            else if (e.Key.Equals(Key.F3))
            {
                // F3 in the grid returns to the search box with its text selected for retyping.
                txtBuscar.Focus();
                txtBuscar.SelectAll();
            }
        }
    }
}
