/*
 * Lists banks in a grid filtered by name and starts the new, edit and delete actions for them.
 * updateLinq checks view permission, copies the name filter into strNome and binds a new
 * instant-feedback source. That source's GetQueryable handler calls BancoBLL.list with strNome.
 * BancoUI windows opened from here call updateLinq back on close. Errors from each action are
 * shown in the parent window's bResult label. The home button returns to either the receivables
 * view or the bank account view, depending on the flag given at construction.
 */
using DevExpress.Xpf.Bars;
using BLL;
using Entity;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Util.Exceptions;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Mvvm;
using DevExpress.Xpf.Docking;
using DevExpress.Data.Linq;

namespace MibeVio.Financeiro.RecebiveisUIs.BancoUIs
{
    /// <summary>
    /// Interaction logic for Banco_View.xaml
    /// </summary>
    public partial class Banco_View : UserControl
    {
        /// <summary>
        /// Parent window that holds the status label and the document frame used here.
        /// </summary>
        private Principal winPai;

        private LinqInstantFeedbackSource linq = new LinqInstantFeedbackSource();
        /// <summary>
        /// Name filter read by linq_GetQueryable. It is set only in updateLinq, so typing in the
        /// box has no effect until a search runs.
        /// </summary>
        string strNome;

        /// <summary>
        /// Chooses where the home button navigates.
        /// </summary>
        bool origRecebiveis;

        public Banco_View(Principal p, bool origemRecebiveis)
        {
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();

            winPai      = p;

            origRecebiveis = origemRecebiveis;

            strNome = string.Empty;

            this.updateLinq();
        }

        public void updateLinq()
        {
            try
            {
                // If this check or anything after it throws, the catch below hides the loading
                // panel and shows the message instead of binding the grid.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarBanco, Tipo.Query);

                strNome = txtSearch_Nome.Text;

                // The loading panel is shown here and hidden by
                // gridControl_AsyncOperationCompleted or by the catch.
                gridControl.ShowLoadingPanel = true;

                // A new source on each call makes the grid query again with the current strNome.
                LinqInstantFeedbackSource linq = new LinqInstantFeedbackSource();

                linq.KeyExpression = "Codigo";

                linq.GetQueryable += new EventHandler<DevExpress.Data.Linq.GetQueryableEventArgs>(linq_GetQueryable);
                linq.DismissQueryable += new EventHandler<DevExpress.Data.Linq.GetQueryableEventArgs>(linq_DismissQueryable);
                gridControl.ItemsSource = linq;
            }
            catch (Exception ex)
            {
                gridControl.ShowLoadingPanel = false;
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void linq_GetQueryable(object sender, DevExpress.Data.Linq.GetQueryableEventArgs e)
        {
            // The context kept in Tag is disposed by linq_DismissQueryable when the grid releases
            // the query.
            ormDataContext db = new ormDataContext();

            e.QueryableSource = BancoBLL.list(strNome);
            e.Tag = db;
        }

        private void linq_DismissQueryable(object sender, DevExpress.Data.Linq.GetQueryableEventArgs e)
        {
            ((ormDataContext)e.Tag).Dispose();
        }

        private void validSelectedRow()
        {
            // Both edit and delete require exactly one selected row.
            if (tableView1.Grid.GetSelectedRowHandles().Length != 1)
                throw new Exception("Selecione um registro.");
        }

        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Passing this lets the edit window refresh the list when it closes.
                BancoUI winBanco = new BancoUI(this);
                winBanco.Show();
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

                // The bank code is read as display text from the first column of the selected row.
                string codigo = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();

                BancoUI winBanco = new BancoUI(BancoBLL.get(int.Parse(codigo)), this);
                winBanco.Show();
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
                validSelectedRow();
                // Clears the previous message before the delete attempt.
                winPai.bResult.Content = string.Empty;

                // The remove permission check runs before any row data is read.
                CommonBLL.valPermissao(Tela.Banco, Tipo.Remove);

                string codigo = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();
                string nome = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[1]).ToString();

                // A bank still used by cheque payments for the current branch is not deleted: the
                // user sees an error and nothing changes.
                if (DAL.oldBancoDAL.bancoSendoUsado(Login.get.Filial.Codigo, int.Parse(codigo)))
                {
                    MessageBoxResult result1 = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this), codigo + " - " + nome, "Existem pagamentos com cheque utilizando este banco. \n\nNão foi possível excluir.", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // Deletion proceeds only on OK, and the grid is reloaded afterwards.
                MessageBoxResult result = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this), codigo + " - " + nome, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
                if (result == MessageBoxResult.OK)
                {
                    BancoBLL.del(int.Parse(codigo));

                    updateLinq();
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                updateLinq();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            updateLinq();
        }

        private void biHome_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The flag given to the constructor picks the view to return to.
            if (origRecebiveis)
                winPai.documentFrame.Navigate(new Recebiveis_View(winPai));
            else
                winPai.documentFrame.Navigate(new MibeVio.Financeiro.ContaBancariaUIs.ContaBancariaView(winPai));
        }
    }
}
