/*
 * Lets the user search banks by a text filter and pick one, leaving the chosen bank in
 * selectedObject. A search copies the filter into searchCriteria and binds a new instant-feedback
 * source. Its GetQueryable handler queries BancoBLL.list with that criteria, and a data context
 * kept in the event's Tag is disposed when the grid dismisses the query. Picking a row by
 * double-click, Enter or the select button loads the bank by the code in the first column. The
 * window is then hidden, so the caller can still read selectedObject.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using BLL;
using Entity;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util.Exceptions;
using DevExpress.Data.Linq;

namespace MibeVio.Financeiro.RecebiveisUIs.BancoUIs
{
    /// <summary>
    /// Interaction logic for BancoUI_Search.xaml
    /// </summary>
    public partial class BancoUI_Search : DXWindow, IDisposable
    {
        /// <summary>
        /// Starts as a new Banco; pressing Esc or closing leaves it that way unless a row was
        /// picked.
        /// </summary>
        public Banco selectedObject
        {
            get;
            private set;
        }

        string searchCriteria;

        public BancoUI_Search(string filtro)
        {
            // The theme is applied before InitializeComponent so the controls are built with it.
            DevExpress.Xpf.Core.ThemeManager.SetThemeName(this, Login.get.User.getTheme());

            InitializeComponent();
            txtBuscar.Text = filtro;

            selectedObject = new Banco();

            // A non-empty filter searches at once and focuses the grid; otherwise focus goes to
            // the search box.
            if (!string.IsNullOrEmpty(filtro))
            {
                callBuscar();
                gridControl.Focus();
            }
            else
                txtBuscar.Focus();

            this.PreviewKeyDown += new KeyEventHandler(HandleEsc);
        }

        private void linq_GetQueryable(object sender, DevExpress.Data.Linq.GetQueryableEventArgs e)
        {
            ormDataContext db = new ormDataContext();

            e.QueryableSource = BancoBLL.list(searchCriteria);
            e.Tag = db;
        }

        private void linq_DismissQueryable(object sender, DevExpress.Data.Linq.GetQueryableEventArgs e)
        {
            ((ormDataContext)e.Tag).Dispose();
        }

        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = false;
        }

        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = true;
        }

        private void HandleEsc(object sender, KeyEventArgs e)
        {
            // Esc hides the window rather than closing it.
            if (e.Key == Key.Escape)
                base.Hide();
        }

        public void Dispose() { }

        private void callBuscar()
        {
            // A null EditValue is treated as an empty criteria.
            if (txtBuscar.EditValue == null)
                searchCriteria = string.Empty;
            else
                searchCriteria = txtBuscar.EditValue.ToString();

            // A fresh source for each search makes the grid request the query again with the new
            // criteria.
            LinqInstantFeedbackSource linq = new LinqInstantFeedbackSource();

            // Rows are keyed by the Codigo property.
            linq.KeyExpression = "Codigo";
            linq.GetQueryable += new EventHandler<DevExpress.Data.Linq.GetQueryableEventArgs>(linq_GetQueryable);
            linq.DismissQueryable += new EventHandler<DevExpress.Data.Linq.GetQueryableEventArgs>(linq_DismissQueryable);
            gridControl.ItemsSource = linq;
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            callBuscar();
        }

        private void selectedRowDataGrid()
        {
            try
            {
                DevExpress.Xpf.Grid.TableView tableview = (TableView)tableView1;
                GridControl gridControl = (GridControl)tableview.Grid;

                // Exactly one selected row is required; any other count puts the message in the
                // status bar.
                if (gridControl.GetSelectedRowHandles().Length != 1)
                    throw new ExceptionFP("Selecione um registro");

                // Reads the display text of column 0 in the selected row and parses it as the bank
                // code.
                string codigo = gridControl.GetCellDisplayText(int.Parse(gridControl.GetSelectedRowHandles().GetValue(0).ToString()), gridControl.Columns[0]).ToString();

                if (codigo != null)
                    selectedObject = BancoBLL.get(int.Parse(codigo));

                // Hiding instead of closing keeps the window and selectedObject readable by the
                // caller.
                base.Hide();
            }
            catch (ExceptionFP exfp)
            {
                bStatus.Content = exfp.getExceptionMessage();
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
