/*
 * Lists Area_Impressao records inside Principal's document frame and lets the user search, create,
 * edit and delete them. The grid reads pages from the BLL through an InfiniteSource, filtered by
 * the criteria that callBuscar stores. New and edit both open Area_ImpressaoUI with this view as
 * its parent, and that window calls the public updateGrid when it closes, so the list reloads
 * after each edit. Delete asks for confirmation, removes the record by its Ide key, logs it and
 * reloads the grid. Errors appear in Principal's bResult status label or in a message box.
 */
#region

using DevExpress.Data.Linq;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BLL;

#endregion

namespace MibeVio.Outros.GourmetUIs.Area_ImpressaoUIs
{
    public partial class Area_Impressao_View : UserControl
    {
        LinqInstantFeedbackSource linq = new LinqInstantFeedbackSource();
        /// <summary>
        /// Search text shared by callBuscar and FetchRows; an empty string is passed on as the
        /// criteria.
        /// </summary>
        private string criteria = string.Empty;
        Principal winPai;

        private Entity.Area_Impressao selObj = new Entity.Area_Impressao();

        public Area_Impressao_View(Principal p)
        {
            App.valCurrentUserActive();
            InitializeComponent();
            updateGrid();

            winPai = p;
            txtSearch_Nome.Focus();
            gridControl.ShowLoadingPanel = false;
        }


        #region "Configs"
        private void biHome_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Home swaps this view in the parent frame for the Gourmet view.
                winPai.documentFrame.Navigate(new Gourmet_View(winPai));
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region "DataGrid Actions"
        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                Area_ImpressaoUI win = new Area_ImpressaoUI(this);
                win.Show();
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
                validSelectedRow();

                winPai.bResult.Content = string.Empty;
                // validSelectedRow has already made sure there is exactly one selected handle, so
                // element 0 is the row to edit.
                int handle = int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString());
                
                // The hidden Ide column's display text is parsed back into the record's Guid key.
                string sCodigo = gridControl.GetCellDisplayText(handle, tableView1.Grid.Columns["Ide"]).ToString();
                Entity.Area_Impressao o = BLL.Area_ImpressaoBLL.get(Guid.Parse(sCodigo));
                Area_ImpressaoUI win = new Area_ImpressaoUI(o, this);
                win.Show();
            }
            catch (Util.Exceptions.ExceptionFP f)
            {
                winPai.bResult.Content = f.getExceptionMessage();
            }
            catch (Exception ex)
            {
                // validSelectedRow throws a plain Exception, so "Selecione um registro." reaches
                // this message box, not the status label.
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        private void biEdit_ItemClick(object sender, ItemClickEventArgs e)
        {
            callEdit();
        }

        private void validSelectedRow()
        {
            // Used by callEdit and biDelete; an empty or multiple selection throws before any
            // record is read.
            if (tableView1.Grid.GetSelectedRowHandles().Length != 1)
                throw new Exception("Selecione um registro.");
        }
        private void biDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                validSelectedRow();
                // Delete permission is checked before any record is read or any dialog is shown.
                CommonBLL.valPermissao(Entity.Tela.Area_Impressao, Tipo.Apagou);

                Guid key = gridControl.getValueFromRow<Guid>(tableView1, "Ide");
                selObj = Area_ImpressaoBLL.get(key);
                // The confirmation dialog shows the record as "Codigo - Nome". Any answer other
                // than OK leaves the data unchanged.
                MessageBoxResult result = WinUIMessageBox.Show(Window.GetWindow(this), string.Format("{0} - {1}", selObj.Codigo, selObj.Nome), "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.None);
                
                if (result.Equals(MessageBoxResult.OK))
                {
                    BLL.Area_ImpressaoBLL.del(key);
                    // The log entry takes Ide, Codigo and Nome from selObj, which was loaded
                    // before the delete.
                    BLL.LogBLL.save(Tipo.Apagou, Entity.Tela.Area_Impressao.logApagou("Ide: " + selObj.Ide.ToString() + 
                        " Codigo: " + selObj.Codigo.ToString()+
                        " Nome: " + selObj.Nome.ToString()), Entity.Tela.Area_Impressao);
                    updateGrid();
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        #endregion

        #region "Search Functions"
        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            callBuscar();
        }

        public void updateGrid()
        {
            InfiniteSource source = new InfiniteSource();
            source.ElementType = typeof(Entity.Area_Impressao);
            // Each call registers a separate Unloaded handler that disposes the source it just
            // built.
            Unloaded += (o, e) => { source.Dispose(); };
            source.FetchRows += (o, e) =>
            {
                FetchRowsResult result = FetchRows(e);
                e.Result = result.Rows;
                e.HasMoreRows = result.HasMoreRows;
            };
            gridControl.ItemsSource = source;
        }

        private FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            // Page size is the user's Linhas setting, and e.Skip is the number of rows the grid
            // already holds.
            List<Entity.Area_Impressao> list = Area_ImpressaoBLL.list(criteria, e.getOrderBy(), e.Skip, Login.get.User.Linhas);
            object[] rows = list.ToArray();
            // A page filled to Linhas means more rows may follow, and a shorter one ends paging.
            // With Linhas = 20, pages of 20, 20 and 7 give three fetches.
            return new FetchRowsResult(rows, list.Count.Equals(Login.get.User.Linhas));
        }

        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(global::System.Windows.Input.Key.Return))
                callBuscar();
        }
        private void TableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            callEdit();
        }


        private void callBuscar()
        {
            try
            {

                // An empty search box gives empty criteria. callBuscar then rebuilds the source so
                // paging starts again from the first row.
                if (txtSearch_Nome.EditValue == null)
                    criteria = String.Empty;
                else criteria = txtSearch_Nome.EditValue.ToString();

                updateGrid();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
        #endregion

    }
}
