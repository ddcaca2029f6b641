/*
 * Lists ICMS UF records in a DevExpress grid and opens the windows to create, edit, delete and
 * import them. updateLinq stores the search text in criteria and binds a new
 * LinqInstantFeedbackSource. Its GetQueryable handler queries ICMS_UFsBLL.list(criteria), and its
 * DismissQueryable handler disposes the data context kept in Tag. Edit and delete read the
 * selected row's Ide from the first grid column, and delete also reads the third column for its
 * confirmation text. Errors are shown in the parent window's bResult label.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Entity;

namespace MibeVio.Estoque.ImpostoUIs
{
    public partial class ICMS_UFs_View : System.Windows.Controls.UserControl
    {
        private DevExpress.Data.Linq.LinqInstantFeedbackSource linq = new DevExpress.Data.Linq.LinqInstantFeedbackSource();
        /// <summary>
        /// Copied from the search box in updateLinq, so the query uses the text at search time, not
        /// text typed later.
        /// </summary>
        private string criteria = string.Empty;
        private Principal winPai;
        
        #region Construtores
        public ICMS_UFs_View(Principal p)
        {
            App.valCurrentUserActive(Entity.Login.get.TipoSerial);

            InitializeComponent();
            winPai = p;
            txtSearch_Nome.Focus();
            // The loading panel stays off until a search binds a source.
            gridControl.ShowLoadingPanel = false;
        }
        #endregion

        #region Carregamento
        public void updateLinq()
        {
            try
            {                
                // If this check throws, the grid keeps its previous source and the message goes to
                // bResult.
                BLL.CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarIcmsUfs, BLL.Tipo.Importar);

                this.criteria = txtSearch_Nome.Text; 

                gridControl.ShowLoadingPanel = true;

                DevExpress.Data.Linq.LinqInstantFeedbackSource linq = new DevExpress.Data.Linq.LinqInstantFeedbackSource();
                // "Ide" identifies rows for the instant-feedback source and matches the Guid that
                // edit and delete parse.
                linq.KeyExpression = "Ide";
                linq.GetQueryable += new EventHandler<DevExpress.Data.Linq.GetQueryableEventArgs>(linq_GetQueryable);
                linq.DismissQueryable += new EventHandler<DevExpress.Data.Linq.GetQueryableEventArgs>(linq_DismissQueryable);

                gridControl.ItemsSource = linq;
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void linq_GetQueryable(object sender, DevExpress.Data.Linq.GetQueryableEventArgs e)
        {
            ormDataContext dc = new Entity.ormDataContext();
            e.QueryableSource = BLL.ICMS_UFsBLL.list(this.criteria);
            // The context is kept in Tag so that linq_DismissQueryable can dispose it when the
            // grid releases the query.
            e.Tag = dc;
        }

        private void linq_DismissQueryable(object sender, DevExpress.Data.Linq.GetQueryableEventArgs e)
        {
            ((ormDataContext)e.Tag).Dispose();
        }

        private void validSelectedRow()
        {
            // Zero rows or more than one row throw "Selecione um registro."
            if (tableView1.Grid.GetSelectedRowHandles().Count() != 1)
                throw new System.Exception("Selecione um registro.");
        }
        #endregion

        #region UI
        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                ICMS_UFsUI ui = new ICMS_UFsUI(this);
                ui.Show();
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
                // Takes the first selected row handle, reads the display text of column 0 and then
                // parses it as the record's Guid. Guid.Parse throws if that column does not hold
                // the Ide.
                String oId = gridControl.GetCellDisplayText((int.Parse(((DevExpress.Xpf.Grid.GridViewBase)tableView1).Grid.GetSelectedRowHandles().GetValue(0).ToString())), tableView1.Grid.Columns[0]).ToString();
                ICMS_UFsUI ui = new ICMS_UFsUI(BLL.ICMS_UFsBLL.get(Guid.Parse(oId)), this);
                ui.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biEdit_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callEdit();
        }

        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = false;
        }

        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = true;
        }

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            callEdit();
        }

        private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // The bridge mode, the selection and the delete permission are checked before any
                // cell is read or the prompt is shown.
                BLL.CommonBLL.verifBlockedByModoBridge();
                validSelectedRow();
                BLL.CommonBLL.valPermissao(Tela.ICMS_UFs, BLL.Tipo.Apagar);
                String oId = gridControl.GetCellDisplayText((int.Parse(((DevExpress.Xpf.Grid.GridViewBase)tableView1).Grid.GetSelectedRowHandles().GetValue(0).ToString())), tableView1.Grid.Columns[0]).ToString();
                String oNome = gridControl.GetCellDisplayText((int.Parse(((DevExpress.Xpf.Grid.GridViewBase)tableView1).Grid.GetSelectedRowHandles().GetValue(0).ToString())), tableView1.Grid.Columns[2]).ToString();
                // Only OK deletes; Cancel or closing the prompt leaves the record in place.
                MessageBoxResult result = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this), "ICMS: "+oNome, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.None);
                if (result == MessageBoxResult.OK)
                {
                    BLL.ICMS_UFsBLL.del(Guid.Parse(oId));
                    BLL.LogBLL.save(BLL.Tipo.Apagar, Tela.ICMS_UFs.logApagou("ICMS destino " + oNome), Tela.ICMS_UFs);
                    // Rebinding a new source refreshes the grid, so the deleted row disappears.
                    updateLinq();
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            updateLinq();
        }

        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                updateLinq();
            }
        }

        private void biHome_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                winPai.documentFrame.Navigate(new ClasseImpostoView(winPai));
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biImportar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                ICMS_UFs_Import winImportar = new ICMS_UFs_Import();
                // The import window's constructor starts the import and runs its permission
                // checks, so an exception from them is shown in bResult.
                winImportar.ShowDialog();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
        #endregion
    }
}
