/*
 * Lets the user search cancellation reasons of one cancellation type in a paged grid and pick one,
 * returning it through selectObeject with DialogResult set to true. The search text and the type
 * live in static fields because the static FetchRows, which the grid's infinite source calls for
 * each page, reads them at fetch time. In the search box, Enter reruns the search and Down moves
 * into the grid. In the grid, Enter selects and Up on the first row goes back to the search box.
 */
using BLL;
using ConstantManager;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using Entity;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using Util;
using Util.Extensions;

namespace MibeVio.Configuracoes.SaidasUIs
{
    public partial class CancelarMovimentoSearch : ThemedWindow, IDisposable
    {
        /// <summary>
        /// Shared by every instance of the window: updateGrid writes it and FetchRows reads it.
        /// </summary>
        public static string strNome;
        public MotivoCancelamento selectObeject = new MotivoCancelamento();
        public static MotivoCancelamento.TIPO_CANCELAMENTO tipoMotivoDesconto = MotivoCancelamento.TIPO_CANCELAMENTO.MDM_PEDIDO;

        public void Dispose() { }

        public CancelarMovimentoSearch(MotivoCancelamento.TIPO_CANCELAMENTO tipoDesconto = MotivoCancelamento.TIPO_CANCELAMENTO.MDM_VENDA)
        {
            this.InitializeComponent();
            ApplicationThemeHelper.ApplicationThemeName = Login.get.User.getTheme();
            ApplicationThemeHelper.UpdateApplicationThemeName();
            this.callBuscar();
            // Assigned after callBuscar has run. FetchRows reads this static each time a page is
            // requested.
            CancelarMovimentoSearch.tipoMotivoDesconto = tipoDesconto;
        }

        public void updateGrid()
        {
            try
            {
                // Overwrites the value callBuscar just set, taking Text rather than DisplayText.
                CancelarMovimentoSearch.strNome = this.txtBuscar.Text;
                InfiniteSource source = new InfiniteSource();
                source.ElementType = typeof(MotivoCancelamento);
                // Each search builds a new source, and each of these sources is disposed when the
                // window unloads.
                this.Unloaded += (o, e) => source.Dispose();

                source.FetchRows += (o, e) =>
                {
                    FetchRowsResult fetchRows = CancelarMovimentoSearch.FetchRows(e);
                    e.Result = fetchRows.Rows;
                    e.HasMoreRows = fetchRows.HasMoreRows;
                };

                this.gridControl.ItemsSource = source;
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            List<MotivoCancelamento> cancelamentos = MotivoCancelamentoBLL.list(CancelarMovimentoSearch.strNome, e.getOrderBy(""), e.Skip, Login.get.User.Linhas, CancelarMovimentoSearch.tipoMotivoDesconto.toInt());
            object[] elementos = cancelamentos.ToArray();
            // A full page means more rows may follow. With Linhas = 50, a page of 50 rows leads to
            // another fetch at Skip 50, while a page of 37 rows ends the list.
            return new FetchRowsResult(elementos, cancelamentos.Count == Login.get.User.Linhas, null);
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            this.callBuscar();
        }

        private void callBuscar()
        {
            CancelarMovimentoSearch.strNome = this.txtBuscar.DisplayText.isNotEmpty() ? this.txtBuscar.DisplayText : string.Empty;
            this.updateGrid();
            this.txtBuscar.Focus();
        }

        private void selectedRowDataGrid()
        {
            try
            {
                this.gridControl.validSelectedRow();
                // An empty Ide leaves selectObeject as it was, which starts as a new empty
                // MotivoCancelamento, yet DialogResult is still set to true.
                if (this.gridControl.getValueFromRow<Guid>(this.tableView1, "Ide", -1).isNotEmpty())
                    this.selectObeject = MotivoCancelamentoBLL.get(this.gridControl.getValueFromRow<Guid>(this.tableView1, "Ide", -1));
                this.DialogResult = true;
                this.Hide();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtBuscar_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
            {
                e.Handled = true;
                this.callBuscar();
            }
            else
            {
                if (!e.Key.Equals(Key.Down))
                    return;
                this.gridControl.selectFirstItem();
                e.Handled = true;
            }
        }

        private void TableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            this.selectedRowDataGrid();
        }

        private void btnSelecoinar_Click(object sender, RoutedEventArgs e)
        {
            this.selectedRowDataGrid();
        }

        private void GridControl_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
            {
                e.Handled = true;
                this.selectedRowDataGrid();
            }
            else
            {
                // Up only leaves the grid when the focused row handle is zero, which is the first
                // row.
                if (!e.Key.Equals(Key.Up) || !this.tableView1.FocusedRowHandle.isZero())
                    return;
                this.txtBuscar.Focus();
            }
        }

        public enum TIPO_BUSCA_VENDEDOR
        {
            PDV = 1,
            MIBEVIO = 2,
        }
    }
}
