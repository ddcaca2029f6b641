/*
 * Lets the user pick a Marca from a paged, searchable grid and exposes the choice through
 * marcaSelected. updateGrid stores the search text in a static field and binds a fresh
 * InfiniteSource. That source's FetchRows handler reads the field for every page the grid
 * requests. Enter, double-click or the select button reloads the chosen record through MarcaBLL
 * and closes the window. Escape or Fechar closes it without replacing the empty Marca made in the
 * constructor.
 */
using BLL;
using DevExpress.Xpf.Grid;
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
    public partial class MarcaUISearch : DevExpress.Xpf.Core.ThemedWindow, IDisposable
    {      
        /// <summary>
        /// Replaced only when a row is chosen; after any other close it still holds the empty Marca
        /// built in the constructor.
        /// </summary>
        public Marca marcaSelected { get; private set; }

        /// <summary>
        /// Static, so every open instance of this window shares one criterion, and the most recent
        /// refresh in any of them wins.
        /// </summary>
        private static string searchCriterio { get; set; }

        public void Dispose() { }

        public MarcaUISearch(string filtro)
        {
            App.valCurrentUserActive(Entity.Keys.TIPO_SERIAL.MULTEMPRESARIAL);

            InitializeComponent();

            marcaSelected = new Marca();
            txtBuscar.EditValue = filtro;

            // With a starting filter the grid loads at once; otherwise focusing the search box is
            // dispatched at ContextIdle priority, so higher-priority dispatcher work runs first.
            if (filtro.isNotEmpty())
                updateGrid();
            else
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(() => { txtBuscar.focusAndSelectAll(); }));
        }

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Escape))
                Close();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e) => updateGrid();

        private void updateGrid()
        {
            bStatus.Content = string.Empty;

            // The criterion is captured here because the static FetchRows reads this field for
            // every page, not the text box.
            searchCriterio = txtBuscar.getStringValue();

            var source = new DevExpress.Xpf.Data.InfiniteSource();

            source.ElementType = typeof(Marca);

            // Each refresh adds another Unloaded handler, so every source created by earlier
            // refreshes is disposed together when the window unloads.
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

            // The first row is selected only if rows are visible when this Loaded-priority call
            // runs; otherwise nothing is selected.
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Loaded, new Action(() =>
            {
                if (gridControl.VisibleRowCount.isGreaterThanZero())
                    gridControl.selectFirstItem();
            }));
        }

        static DevExpress.Xpf.Data.FetchRowsResult FetchRows(DevExpress.Xpf.Data.FetchRowsEventArgs e)
        {
            // Fetches one page: it skips the e.Skip rows the grid already has, returns at most the
            // user's Linhas rows, and orders them as the fetch arguments ask.
            List<Marca> itens = MarcaBLL.list(searchCriterio, e.getOrderBy(), e.Skip, Login.get.User.Linhas);

            object[] itensObj = itens.ToArray();

            // More rows are requested only after a full page. For example, with Linhas 50 a page
            // of 50 asks for more and a page of 49 ends the scrolling, while an exact multiple
            // costs one extra empty fetch.
            return new DevExpress.Xpf.Data.FetchRowsResult(itensObj, itens.Count.Equals(Login.get.User.Linhas));
        }

        private void selectedItemGrid()
        {
            try
            {
                // The record is reloaded by the selected row's id; on any failure the window stays
                // open and the message goes to the status bar.
                marcaSelected = MarcaBLL.get(gridControl.getIdeFromSelectedItemAndValidateRow());
            
                Close();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e) => Close();

        private void btnSelecionar_Click(object sender, RoutedEventArgs e) => selectedItemGrid();

        private void tableView_RowDoubleClick(object sender, RowDoubleClickEventArgs e) => selectedItemGrid();

        /// <summary>
        /// Set by an Up press on row 0, so that a second consecutive Up press there sends focus
        /// back to the search box.
        /// </summary>
        private bool firstRow = false;

        private void gridControl_KeyUp(object sender, KeyEventArgs e)
        {
            // Any other key resets firstRow, so the two Up presses on row 0 must come one after
            // the other.
            if (e.Key.Equals(Key.Return))
                selectedItemGrid();
            else if (e.Key.Equals(Key.Up) && tableView.FocusedRowHandle.isZero() && firstRow)
            {
                firstRow = false;

                txtBuscar.focusAndSelectAll();
            }
            else if (e.Key.Equals(Key.Up) && tableView.FocusedRowHandle.isZero())
                firstRow = true;
            else
                firstRow = false;
        }

        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Down is caught in PreviewKeyDown, before the editor handles it, and moves the
            // selection to the first grid row.
            if (e.Key.Equals(Key.Down))
                gridControl.selectFirstItem();
        }

        private void txtBuscar_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                updateGrid();
        }
    }
}
