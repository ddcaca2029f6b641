/*
 * Lists PlanoConta2 records in a paged, server-sorted grid, opens PlanoConta2UI windows to create
 * or edit them, and deletes them after a confirmation. updateLinq binds the grid to an
 * InfiniteSource whose FetchRows handler asks PlanoConta2BLL.list for one page at a time. Each
 * request uses the search text held in the static strNome and an ORDER BY string that
 * customOrderBy builds from the grid's sort columns. Errors from the create, edit, delete and
 * search actions are written to the parent's bResult instead of propagating.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;
using BLL;
using MibeVio.Financeiro.ContaPagarUIs;
using MibeVio.Financeiro.RecebiveisUIs;
using Entity;
using static Entity.Keys;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Util.Exceptions;
using Util.Extensions;


namespace MibeVio.Financeiro
{
    public partial class PlanoConta2View : UserControl
    {
        private Principal winPai;
        /// <summary>
        /// Static so the static FetchRows can read it, which means every PlanoConta2View instance
        /// shares one value; updateLinq sets it from txtBuscar.
        /// </summary>
        private static string strNome;
        /// <summary>
        /// Set by the constructor's caller; biHome uses it to choose which view to navigate back
        /// to.
        /// </summary>
        private bool origRecebiveis;


        public PlanoConta2View(Principal p, bool origemRecebiveis)
        {
            App.valCurrentUserActive(TIPO_SERIAL.ORIGINAL);
            InitializeComponent();

            winPai = p;
            origRecebiveis = origemRecebiveis;

            strNome = string.Empty;
        }

        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                winPai.bResult.Content = string.Empty;

                PlanoConta2UI wc = new PlanoConta2UI();
                wc.Show();

            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void callEdit()
        {
            try
            {
                gridControl.validSelectedRow();

                // The record is loaded again through PlanoConta2BLL.get using the Codigo of the
                // selected row, rather than taken from the grid's row object.
                PlanoConta2UI wc = new PlanoConta2UI(PlanoConta2BLL.get(this.gridControl.getIntValueFromSelectedItem("Codigo")));
                wc.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biEdit_ItemClick(object sender, ItemClickEventArgs e)
        {
            callEdit();
        }

        private void biDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                gridControl.validSelectedRow();
                winPai.bResult.Content = string.Empty;

                // The confirmation shows the row as "Codigo - Nome". Only OK deletes, and the grid
                // is then rebuilt so the removed row disappears.
                MessageBoxResult mbr = WinUIMessageBox.Show(Window.GetWindow(this), this.gridControl.getStringValueFromSelectedItem("Codigo") + " - " + this.gridControl.getStringValueFromSelectedItem("Nome"),
                    "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel);
                if (mbr.Equals(MessageBoxResult.OK))
                {
                    PlanoConta2BLL.del(this.gridControl.getIntValueFromSelectedItem("Codigo"));
                    updateLinq();
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        public void updateLinq()
        {
            try
            {
                // Runs before the source is replaced, so if this check throws, the grid keeps its
                // current source and the message goes to bResult.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarNiveisPlanoConta, Tipo.Empresa);
                strNome = this.txtBuscar.Text;//buscar

                // Each call builds a new source that loads rows lazily as the grid scrolls, and
                // registers its own Unloaded handler to dispose that source.
                InfiniteSource source = new InfiniteSource { ElementType = typeof(PlanoConta2) };

                this.Unloaded += (o, e) => { source.Dispose(); };

                source.FetchRows += (o, e) =>
                {
                    FetchRowsResult result = FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };
                gridControl.ItemsSource = source;
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            // The page size is the user's Linhas, and e.Skip is the number of rows the grid has
            // already loaded.
            List<PlanoConta2> listObj = PlanoConta2BLL.list(strNome, customOrderBy(e), e.Skip, Login.get.User.Linhas);
            object[] result = listObj.ToArray();

            // A full page signals that more rows may follow. With Linhas 50, a page of 50 triggers
            // another fetch and a page of 37 ends the list; if exactly 50 rows remained, the next
            // fetch returns zero rows and stops.
            return new FetchRowsResult(result, listObj.Count.Equals(Login.get.User.Linhas));
        }

        /// <summary>
        /// Joins the grid's sort columns in order, each mapped through getCustomOrderByName.
        /// Sorting Nome ascending and then Codigo descending gives "&lt;mapped Nome&gt; ASC,
        /// &lt;mapped Codigo&gt; DESC", and a grid with no sort columns gives an empty string.
        /// </summary>
        static string customOrderBy(FetchRowsEventArgs e)
        {
            if (e.SortOrder.Length > 0)
            {
                String orderBy = String.Empty;
                foreach (SortDefinition sort in e.SortOrder)
                {
                    string sortCritory = PlanoConta2BLL.getCustomOrderByName(sort.PropertyName);
                    String appendComma = String.IsNullOrEmpty(orderBy) ? String.Empty : ", ";
                    orderBy += sort.Direction == System.ComponentModel.ListSortDirection.Ascending ? appendComma + sortCritory + " ASC" : appendComma + sortCritory + " DESC";
                }
                return orderBy;
            }
            return string.Empty;
        }

        private void txtBuscar_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Pressing Return in the search box runs the same search as the button.
            if (e.Key.Equals(System.Windows.Input.Key.Return)) updateLinq();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            updateLinq();
        }

        private void biHome_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Navigates to a new instance of the view that matches origRecebiveis, instead of
            // going back through the frame's history.
            if (origRecebiveis)
                winPai.documentFrame.Navigate(new Recebiveis_View(winPai));
            else
                winPai.documentFrame.Navigate(new ContaPagar_View(winPai));
        }

        private void tableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            callEdit();
        }
    }
}
