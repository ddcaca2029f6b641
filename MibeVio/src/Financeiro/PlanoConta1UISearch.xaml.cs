/*
 * Search dialog that lists active first-level accounts of one plan type in a grid that pages from
 * the BLL as the user scrolls. The constructor stores the filter text and type and starts a
 * search. Each search builds a new infinite async source whose fetches read the static criteria
 * and type, take the grid's sort order and page size, and call the BLL. Picking a single row loads
 * that entity into `selObject` and hides the window, so the caller can read the choice after
 * `ShowDialog` returns.
 */
using BLL;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Entity;
using Util;
using Util.Exceptions;
using Util.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using DevExpress.Xpf.Ribbon;
using System.Windows.Threading;
using System.Threading.Tasks;

namespace MibeVio.Financeiro
{
    public partial class PlanoConta1UISearch : DXRibbonWindow, IDisposable
    {
        public void Dispose() { }
        /// <summary>
        /// Starts as an empty entity, so a caller that closes without a choice receives a zero-code
        /// object.
        /// </summary>
        public PlanoConta1 selObject { get; private set; }
        /// <summary>
        /// Static because the static fetch method reads it; a second open search window overwrites
        /// these values.
        /// </summary>
        private static string searchCriteria;
        private static PlanoConta3.TIPO tipoPlano;

        public PlanoConta1UISearch(string filtro, PlanoConta3.TIPO tipo, Entity.Keys.TIPO tipoKey = Entity.Keys.TIPO.SELECAO)
        {
            ThemeManager.SetThemeName(this, Login.get.User.getTheme());
            InitializeComponent();
            selObject = new PlanoConta1();
            txtBuscar.EditValue = filtro;
            tipoPlano = tipo;
            txtBuscar.Focus();
            callSearch();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e) => callSearch();
        private void callSearch()
        {
            if (txtBuscar.DisplayText.isEmpty())
                searchCriteria = string.Empty;
            else
                searchCriteria = txtBuscar.getStringValue();
            // A new source per search makes the grid fetch from the first row again with the
            // current criteria.
            InfiniteAsyncSource source = new InfiniteAsyncSource();
            source.ElementType = typeof(PlanoConta1);
            // Each search adds its own Unloaded handler, so every source created is disposed when
            // the window unloads.
            this.Unloaded += delegate (object o, RoutedEventArgs e)
            {
                source.Dispose();
            };
            source.FetchRows += delegate (object o, FetchRowsAsyncEventArgs e)
            {
                e.Result = FetchRowsAsync(e);
            };
            gridControl.ItemsSource = source;
        }
        async static Task<FetchRowsResult> FetchRowsAsync(FetchRowsAsyncEventArgs e)
        {
            List<PlanoConta1> issues = await PlanoConta1BLL.listOnlyAtivo(tipoPlano, searchCriteria, customOrderBy(e), e.Skip, Login.get.User.Linhas);
            // A page counts as full when it holds exactly the user's row count, and that tells the
            // grid more rows may exist: with 50 lines per page, 50 rows keeps scrolling open and
            // 37 ends it.
            return new FetchRowsResult(issues.ToArray(), issues.Count.Equals(Login.get.User.Linhas));
        }
        private static string customOrderBy(FetchRowsAsyncEventArgs e)
        {
            if (e.SortOrder.Length > 0)
            {
                string orderBy = string.Empty;
                foreach (var sort in e.SortOrder)
                {
                    bool first = orderBy.isEmpty();
                    string sortProperty = PlanoConta1BLL.getCustomOrderByName(sort.PropertyName);
                    // Field names go through the BLL mapping and are joined with commas, e.g.
                    // sorting Nome ascending then Codigo descending gives "<Nome> ASC, <Codigo>
                    // DESC" with the mapped names.
                    orderBy += sort.Direction == System.ComponentModel.ListSortDirection.Ascending ? (first ? string.Empty : ", ") + sortProperty + " ASC" : (first ? string.Empty : ", ") + sortProperty + " DESC";
                }
                return orderBy;
            }
            return string.Empty;
        }

        private void selectedRowDataGrid()
        {
            try
            {
                // Exactly one selected row is required; zero or several raise the message below.
                if (!(gridControl.GetSelectedRowHandles().Length == 1))
                    throw new ExceptionFP("Selecione um registro");
                // A zero code leaves `selObject` unchanged.
                if (gridControl.getIntValueFromSelectedItem("Codigo").isNotZero())
                    selObject = PlanoConta1BLL.get(gridControl.getIntValueFromSelectedItem("Codigo"));
                // Hidden rather than closed, so the window and `selObject` stay available to the
                // caller.
                Hide();
            }
            catch (Exception i)
            {
                bStatus.Content = i.getExceptionMessage();
                MessageBox.Show(i.getExceptionMessage());
            }
        }

        #region Key Pressed Events
        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                callSearch();
            else if (e.Key.Equals(Key.Down))
            {
                gridControl.selectFirstItem();
                // Marked handled so the Down key only moves focus into the grid and the editor
                // does not process it.
                e.Handled = true;
            }
        }

        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                selectedRowDataGrid();
            else if (e.Key.Equals(Key.Up) && tableView1.FocusedRowHandle.Equals(0))
                txtBuscar.Focus();
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e) => Close();

        private void btnSelecoinar_Click(object sender, RoutedEventArgs e) => selectedRowDataGrid();

        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Escape))
                Close();
        }
        #endregion

        private void tableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e) => selectedRowDataGrid();
    }
}
