/*
 * Lets the user search CFOP records in a paged grid and pick one. The choice is handed back
 * through selectedObject, and the window is hidden rather than closed so the caller can still read
 * it. callBuscar copies the txtBuscar text into the static searchCriteria and binds a new
 * InfiniteSource, whose FetchRows handler pulls pages from CfopBLL.list. Double-click, Enter on
 * the grid and the select button all go through selectedRowDataGrid, which loads the full record
 * by the code shown in the first column.
 */
using System;
using System.Windows;
using System.Windows.Input;
using SE = Entity.Extensions;
using BLL;
using Entity;
using Util;
using Util.Exceptions;
using DevExpress.Xpf.Data;
using System.Collections.Generic;
using DevExpress.Xpf.Core;

namespace MibeVio.Estoque
{
    /// <summary>
    /// Interaction logic for CfopSearchUI.xaml
    /// </summary>
    public partial class CfopSearchUI : DXWindow, IDisposable
    {
        /// <summary>
        /// Starts as an empty Cfop, so a caller that reads it after the window is dismissed without
        /// a choice gets that empty object, not null.
        /// </summary>
        public Cfop selectedObject { get; private set; }
        /// <summary>
        /// Static, so every open instance of this window shares it, and FetchRows reads it on each
        /// page request; a newer search in one instance changes what later pages of the others
        /// fetch.
        /// </summary>
        static string searchCriteria;

        public CfopSearchUI(string filtro)
        {
            InitializeComponent();

            this.selectedObject = new Cfop();
            txtBuscar.Text = filtro;
            gridControl.ShowLoadingPanel = false;
            txtBuscar.Focus();

            // With an empty filter no search runs, and the grid stays empty until the user
            // searches.
            if (filtro.Length > 0)
                callBuscar();

            this.PreviewKeyDown += new KeyEventHandler(HandleEsc);
        }
        private void HandleEsc(object sender, KeyEventArgs e)
        {
            // Escape hides the window rather than closing it, the same as a successful selection.
            if (e.Key == Key.Escape)
                this.Hide();
        }

        #region IDisposable Members
        public void Dispose()
        {
        }
        #endregion

        private static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            // Fetches one page: it skips e.Skip rows already loaded, takes at most the user's
            // Linhas rows, and orders by the grid's sort or else by Codigo.
            List<Cfop> res = CfopBLL.list(searchCriteria, SE.getOrderBy(e, "Codigo"), e.Skip, Login.get.User.Linhas);
            // A full page counts as "more rows may follow": with Linhas at 50, a 50-row page lets
            // scrolling fetch again, while 49 rows ends the list.
            return new FetchRowsResult(res.ToArray(), (res.Count == Login.get.User.Linhas), null);
        }

        private void callBuscar()
        {
            if (txtBuscar.EditValue == null)
                searchCriteria = string.Empty;
            else
                searchCriteria = txtBuscar.EditValue.ToString();

            InfiniteSource source = new InfiniteSource() { ElementType = typeof(Cfop) };
            // Each search adds another Unloaded handler, so every source created here is disposed
            // when the window unloads.
            this.Unloaded += delegate { source.Dispose(); };
            source.FetchRows += (o, e) =>
            {
                var result = FetchRows(e);
                e.Result = result.Rows;
                e.HasMoreRows = result.HasMoreRows;
            };
            gridControl.ItemsSource = source;
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            callBuscar();
        }

        private void selectedRowDataGrid()
        {
            try
            {
                if (tableView1.DataControl.GetSelectedRowHandles().Length != 1)
                    throw new ExceptionFP("Selecione um registro");

                // Parses the first column's display text in the selected row as the CFOP code;
                // non-numeric text makes int.Parse throw, and the generic catch shows that in a
                // message box.
                if (gridControl.GetCellDisplayText(int.Parse(tableView1.DataControl.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString() != null)
                    selectedObject = CfopBLL.get(int.Parse(gridControl.GetCellDisplayText(int.Parse(tableView1.DataControl.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString()));

                this.Hide();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                callBuscar();
        }
        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            selectedRowDataGrid();
        }
        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                selectedRowDataGrid();
        }
        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void btnSelecoinar_Click(object sender, RoutedEventArgs e)
        {
            selectedRowDataGrid();
        }

    }
}
