/*
 * Lets the user search Caixa records and pick one. A search copies the text box into the static
 * searchCriteria and binds the grid to a new InfiniteSource, which calls the static FetchRows for
 * each page. Choosing a row by double-click, Enter or the select button loads that record through
 * CaixaBLL.get into selectedObject and hides the window. Escape also hides it, while the close
 * button closes it.
 */
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Ribbon;
using System;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Util.Exceptions;
using System.Collections.Generic;
using Entity;

namespace MibeVio.Financeiro.CaixaUIs
{
    public partial class CaixaUI_Search : DXRibbonWindow, IDisposable
    {
        /// <summary>
        /// Static, so it is shared by every instance of this window; FetchRows reads whatever value
        /// the last callBuscar stored.
        /// </summary>
        private static string searchCriteria;
        public Entity.Caixa selectedObject { get; private set; }
        public CaixaUI_Search(string filtro)
        {
            InitializeComponent();
            this.txtBuscar.Text = filtro;
            // Starts as an empty Caixa, so selectedObject is not null even when no row is chosen.
            this.selectedObject = new Entity.Caixa();

            if (!string.IsNullOrEmpty(filtro))
                callBuscar();
            else
                this.txtBuscar.Focus();

            KeyUp += HandleEsc;
        }

        private void txtBuscar_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                callBuscar();
        }

        void HandleEsc(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape) { Hide(); }
        }

        public void Dispose()
        {
        }

        private void callBuscar()
        {
            if (txtBuscar.EditValue == null)
                searchCriteria = string.Empty;
            else
                searchCriteria = txtBuscar.EditValue.ToString();

            InfiniteSource source = new InfiniteSource
            {
                ElementType = typeof(Entity.Caixa)
            };
            // Each search adds one more Unloaded handler, so every source created here is disposed
            // when the window unloads.
            Unloaded += (o, e) => { source.Dispose(); };
            source.FetchRows += (o, e) =>
            {
                FetchRowsResult result = FetchRows(e);
                e.Result = result.Rows;
                e.HasMoreRows = result.HasMoreRows;
            };

            gridControl.ItemsSource = source; 
        }

        private static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            List<Entity.Caixa> retorno = null;
            // Fetches one page, starting at e.Skip, sized by the logged-in user's Linhas setting.
            retorno = BLL.CaixaBLL.list(searchCriteria, e.getOrderBy(""), e.Skip, Entity.Login.get.User.Linhas);

            object[] objRetorno = retorno.ToArray();

            // More rows are reported only when a full page came back: with Linhas 50, 50 rows
            // means the grid asks again at Skip 50, while 30 rows ends the list.
            return new FetchRowsResult(objRetorno, retorno.Count == Entity.Login.get.User.Linhas, null);
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            callBuscar();
        }
        private void selectedRowDataGrid()
        {
            try
            {
                if (this.tableView1.Grid.GetSelectedRowHandles().Length == 1)
                {
                    // Takes the display text of the first column in the selected row and parses it
                    // as the integer code passed to CaixaBLL.get.
                    string codigoSelecionado = this.gridControl.GetCellDisplayText(int.Parse(this.tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), this.tableView1.Grid.Columns[0]).ToString();
                    if (codigoSelecionado != null)
                        this.selectedObject = BLL.CaixaBLL.get(int.Parse(codigoSelecionado));

                    // Hides rather than closes, so selectedObject can still be read from this
                    // window.
                    Hide();
                }
                else
                    throw new ExceptionFP("Selecione um registro");

            }
            catch (ExceptionFP ex)
            {
                // ExceptionFP messages, such as the no-selection case, go to the status bar; any
                // other error is shown in a message box.
                this.bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }


        }
        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            selectedRowDataGrid();
        }

        private void gridControl_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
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
