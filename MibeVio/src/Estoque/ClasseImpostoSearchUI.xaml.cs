/*
 * Lets the user search ClasseImposto records in a paged grid and pick one, returned through
 * selectedObject once the window hides. It follows the same flow as the CFOP search. callBuscar
 * copies the search text into the static searchCriteria and binds a new InfiniteSource, which
 * pages through ClasseImpostoBLL.list ordered by Ide. Unlike that window, a search runs at
 * construction even with an empty filter, and selection looks the record up by the grid's Ide
 * value.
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
    public partial class ClasseImpostoSearchUI : DXWindow, IDisposable
    {
        public ClasseImposto selectedObject { get; private set; }
        /// <summary>
        /// Static, so every instance of this window shares it, and it is read again on each page
        /// fetch.
        /// </summary>
        static string searchCriteria;

        public ClasseImpostoSearchUI(string filtro)
        {
            InitializeComponent();
            // Starts as an empty ClasseImposto, so callers read that object rather than null when
            // nothing was chosen.
            this.selectedObject = new ClasseImposto();

            txtBuscar.Text = filtro;

            // Runs even when filtro is empty, passing an empty criteria to the list call.
            callBuscar();
            txtBuscar.Focus();
        }

        private static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            List<ClasseImposto> res = ClasseImpostoBLL.list(searchCriteria, SE.getOrderBy(e, "Ide"), e.Skip, Login.get.User.Linhas);
            // HasMoreRows is true only when the page came back full, i.e. with as many rows as the
            // user's Linhas.
            return new FetchRowsResult(res.ToArray(), (res.Count == Login.get.User.Linhas), null);
        }
        #region IDisposable Members
        public void Dispose()
        {
        }
        #endregion

        void callBuscar()
        {
            if (txtBuscar.EditValue == null)
                searchCriteria = string.Empty;
            else
                searchCriteria = txtBuscar.EditValue.ToString();

            InfiniteSource source = new InfiniteSource() { ElementType = typeof(ClasseImposto) };
            // A handler is added on every search, so each source made here is disposed when the
            // window unloads.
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

        void selectedRowDataGrid()
        {
            try
            {
                // Any selection other than exactly one row shows the message in the status bar and
                // keeps the window open.
                if (tableView1.DataControl.GetSelectedRowHandles().Length != 1)
                    throw new ExceptionFP("Selecione um registro");

                // The first column's display text is only tested here; the record itself is
                // fetched by the selected row's Ide field.
                if (gridControl.GetCellDisplayText(int.Parse(tableView1.DataControl.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString() != null)
                    selectedObject = ClasseImpostoBLL.get(gridControl.getIdeFromSelectedItemAndValidateRow("Ide"));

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
        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            selectedRowDataGrid();
        }
        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                selectedRowDataGrid();
        }
        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                callBuscar();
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
