/*
 * Lists tax-burden records in a DevExpress grid fed by a LinqInstantFeedbackSource keyed on Ordem
 * and filtered by the name typed in the search box. The source calls linq_GetQueryable for its
 * data, which reads the strNome field. updateLinq therefore copies the search text into that field
 * first and then assigns a new source to the grid to force a reload. Edit and delete identify the
 * selected row through its display text in the grid's second column, and delete also reads its Ide
 * value. New, edit and import open separate windows. Errors are reported in the parent Principal
 * window's status label.
 */
using DevExpress.Data.Linq;
using DevExpress.Xpf.WindowsUI;
using BLL;
using Entity;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util.Extensions;
using MibeVio;

namespace MibeVio.Estoque.Carga_TributariaUIs
{
    public partial class CargaTributaria_View : UserControl
    {
        /// <summary>
        /// Parent shell window, used for status messages and for navigating back to the product
        /// list.
        /// </summary>
        private Principal winPai;

        /// <summary>
        /// Name filter read by linq_GetQueryable; it is empty at start, so the first load passes an
        /// empty filter.
        /// </summary>
        private String strNome;

        private LinqInstantFeedbackSource linq = new LinqInstantFeedbackSource();

        public CargaTributaria_View(Principal p)
        {
            App.valCurrentUserActive(Login.get.TipoSerial);

            InitializeComponent();
            this.winPai = p;

            this.strNome = string.Empty;

            // KeyExpression names the key property the instant feedback source uses to tell rows
            // apart.
            linq.KeyExpression = "Ordem";
            linq.GetQueryable += linq_GetQueryable;
            linq.DismissQueryable += linq_DismissQueryable;
            gridControl.ItemsSource = linq;
        }

        public void updateLinq()
        {
            try
            {
                strNome = txtSearch_Nome.Text;

                // The loading panel is shown at once, and gridControl_AsyncOperationCompleted
                // hides it when the new query finishes.
                this.gridControl.ShowLoadingPanel = true;
                // A new source object is assigned to ItemsSource so the grid queries again with
                // the updated strNome.
                LinqInstantFeedbackSource linq = new LinqInstantFeedbackSource();
                linq.KeyExpression = "Ordem";
                linq.GetQueryable += linq_GetQueryable;
                linq.DismissQueryable += linq_DismissQueryable;
                gridControl.ItemsSource = linq;
            }
            catch (Exception e)
            {
                winPai.bResult.Content = e.getExceptionMessage();
            }
        }

        private void linq_GetQueryable(object sender, GetQueryableEventArgs e)
        {
            // The context is stored in Tag so linq_DismissQueryable can dispose it when the grid
            // releases the query.
            ormDataContext dc = new ormDataContext();
            e.QueryableSource = BLL.Carga_TributariaBLL.list(strNome);
            e.Tag = dc;
        }

        void linq_DismissQueryable(object sender, GetQueryableEventArgs e)
        {
            ((ormDataContext)e.Tag).Dispose();
        }

        private void validSelectedRow()
        {
            // Exactly one selected row is required; zero or several rows throw, and each caller
            // shows the message in the status bar.
            if (tableView1.Grid.GetSelectedRowHandles().Length != 1)
            { throw new Exception("Selecione um registro."); }
        }

        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                CargaTributariaUI s = new CargaTributariaUI(this);
                s.Show();
            }
            catch (Exception ex)
            {
                this.winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void callEdit()
        {
            try
            {
                validSelectedRow();

                // The display text in column index 1 of the first selected row is used as the NCM
                // key to load the record for editing.
                string ncm = gridControl.GetCellDisplayText(Int32.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), this.tableView1.Grid.Columns[1]).ToString();
                Entity.Carga_Tributaria loaded = BLL.Carga_TributariaBLL.get(ncm);
                CargaTributariaUI s = new CargaTributariaUI(loaded, this);
                s.Show();
            }
            catch (Exception ex)
            {
                this.winPai.bResult.Content = ex.getExceptionMessage();
            }
        }


        private void biEdit_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callEdit();
        }

        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e)
        {
            this.gridControl.ShowLoadingPanel = false;
        }

        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e)
        {
            this.gridControl.ShowLoadingPanel = true;
        }

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            callEdit();
        }

        private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // This check runs before the row check and the confirmation, so a deletion can be
                // refused without the user being prompted.
                BLL.CommonBLL.verifBlockedByModoBridge();

                validSelectedRow();
                // Ide identifies the record to delete and to log, while the NCM text is used only
                // in the confirmation prompt.
                Guid id = this.gridControl.getValueFromRow<Guid>(this.tableView1, "Ide");

                string ncm = gridControl.GetCellDisplayText(Int32.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), this.tableView1.Grid.Columns[1]).ToString();
                MessageBoxResult result = WinUIMessageBox.Show(Window.GetWindow(this), "NCM: " + ncm, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.None);
                if (result == MessageBoxResult.OK)
                {
                    // Permission is checked only after the user confirms, and the log entry is
                    // written before the delete call.
                    BLL.CommonBLL.valPermissao(Tela.Carga_Tributaria, Tipo.Remover);
                    BLL.LogBLL.save(Tipo.Remover, Tela.Carga_Tributaria.logApagou(id.ToString()), Tela.Carga_Tributaria);
                    BLL.Carga_TributariaBLL.del(id);
                    // Reloads the grid so the removed row no longer appears.
                    updateLinq();
                }
            }
            catch (Exception ex)
            {
                this.winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the search box runs the same search as the search button.
            if (e.Key == Key.Return)
            {
                updateLinq();
            }
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            updateLinq();
        }

        private void biHome_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // Home replaces this view in the parent frame with the product list.
            this.winPai.documentFrame.Navigate(new Produto_View(winPai));
        }

        private void biImportar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Dispose runs when the using block ends, which is right after Show returns.
                using(CargaTributariaImportUI view = new CargaTributariaImportUI())
                {
                    view.Show();
                }
            }
            catch (Exception ex)
            {
                this.winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
    }
}
