/*
 * List screen for Classificacao_Mercadologica records, hosted inside the Principal window, with
 * search, create, edit, delete and a home button. updateLinq checks view permission, copies the
 * search text into criteria and binds a fresh instant-feedback source. That source's GetQueryable
 * handler lists records by the criteria. Edit and delete read the selected row's Guid from the
 * first grid column. Delete also reads the next four columns to build a readable path for the
 * confirmation and the log. Errors from these actions are written to the parent window's bResult
 * area.
 */
using DevExpress.Data.Linq;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;
using Entity;
using static Entity.Keys;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util.Exceptions;

namespace MibeVio.Estoque.Classificacao_MercadologicaUIs
{
    public partial class Classificacao_Mercadologica_View : UserControl
    {
        private Principal winPai;
        /// <summary>
        /// Chooses where biHome_ItemClick navigates back to: Produto_View when true, Gourmet_View
        /// otherwise.
        /// </summary>
        private bool telaProduto_View;

        LinqInstantFeedbackSource linq = new LinqInstantFeedbackSource();
        private string criteria = string.Empty;

        public Classificacao_Mercadologica_View(Principal p, bool telaProduto_View)
        {
            // The active-user check is made before any control is created.
            App.valCurrentUserActive(TIPO_SERIAL.NENHUM);
            InitializeComponent();

            winPai = p;
            this.telaProduto_View = telaProduto_View;
            txtSearch_Nome.Focus();
            gridControl.ShowLoadingPanel = false;
        }
        public void updateLinq()
        {
            try
            {
                // If this permission check throws, the grid keeps its previous source and the
                // error goes to the parent's status area.
                BLL.CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarClassificacaoMercadologica, BLL.Tipo.Visualizar);

                criteria = (txtSearch_Nome.Text);

                gridControl.ShowLoadingPanel = true;
                // Each refresh builds a new source so the grid re-runs the query with the current
                // criteria; the handlers below supply and release the data context.
                LinqInstantFeedbackSource linq = new LinqInstantFeedbackSource();
                linq.KeyExpression = "Ide";
                linq.GetQueryable += linq_GetQueryable;
                linq.DismissQueryable += linq_DismissQueryable;
                gridControl.ItemsSource = linq;
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
        void linq_GetQueryable(object sender, GetQueryableEventArgs e)
        {
            // The context is kept in e.Tag so linq_DismissQueryable can dispose it once the grid
            // releases the query.
            ormDataContext dc = new ormDataContext();
            e.QueryableSource = BLL.Classificacao_MercadologicaBLL.list(criteria);
            e.Tag = dc;
        }
        void linq_DismissQueryable(object sender, GetQueryableEventArgs e)
        {
            ((ormDataContext)e.Tag).Dispose();
        }
        private void validSelectedRow()
        {
            // Exactly one selected row is required; the exception is caught by the calling handler
            // and shown in the status area.
            if (tableView1.Grid.GetSelectedRowHandles().Length != 1)
                throw new Exception("Selecione um registro.");
        }
        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Opens the editor with no entity, only a reference to this view.
                Classificacao_MercadologicaUI w = new Classificacao_MercadologicaUI(this);
                w.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
        private void biHome_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (telaProduto_View)
                    winPai.documentFrame.Navigate(new Produto_View(winPai));
                else
                    winPai.documentFrame.Navigate(new MibeVio.Outros.GourmetUIs.Gourmet_View(winPai));

            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
        void callEdit()
        {
            try
            {
                validSelectedRow();
                var id = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();
                // Loads the entity by the Guid from the first column and passes it together with
                // this view to the editor window.
                Classificacao_MercadologicaUI w = new Classificacao_MercadologicaUI(BLL.Classificacao_MercadologicaBLL.get(Guid.Parse(id)), this);
                w.Show();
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
        
        private void biDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Checks run in order: blocking mode, single selection, then delete permission;
                // any failure ends in the catch before anything is removed.
                BLL.CommonBLL.verifBlockedByModoBridge();
                validSelectedRow();
                // Clears any earlier message so only this action's outcome is shown.
                winPai.bResult.Content = string.Empty;

                BLL.CommonBLL.valPermissao(Tela.Classificacao_Mercadologica, BLL.Tipo.Excluir);

                var id = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();
                // Columns 1 to 4 hold the group, class, subclass and family texts, used here only
                // for display and logging.
                var ideGrupo = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[1]).ToString();
                var ideClasse = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[2]).ToString();
                var ideSubclasse = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[3]).ToString();
                var ideFamilia = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[4]).ToString();
                // Builds a path where each level is added only when the level above it is present,
                // e.g. group "A", class "B", empty subclass and family "D" gives "A > B".
                string txt = ideGrupo;
                if (!String.IsNullOrEmpty(ideClasse))
                {
                    txt += " > " + ideClasse;
                    if (!String.IsNullOrEmpty(ideSubclasse))
                    {
                        txt += " > " + ideSubclasse;
                        if (!String.IsNullOrEmpty(ideFamilia))
                            txt += " > " + ideFamilia;
                    }
                }

                // The path is the message body and the question is the caption; only OK goes on to
                // delete.
                MessageBoxResult result = WinUIMessageBox.Show(Window.GetWindow(this), txt, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.None);
                if (result == MessageBoxResult.OK)
                {
                    BLL.Classificacao_MercadologicaBLL.del(Guid.Parse(id));
                    // The log entry records the Ide and the path, then the grid is reloaded so the
                    // removed row disappears.
                    BLL.LogBLL.save(BLL.Tipo.Excluir, Tela.Classificacao_Mercadologica.logApagou("Ide: " + id + " " + txt), Tela.Mesa);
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
            // Enter in the search box runs the same refresh as the search button.
            if (e.Key == Key.Return)
            {
                updateLinq();
            }
        }
    }
}
