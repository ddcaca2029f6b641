/*
 * List screen for Ncm records, hosted in the Principal window. updateGrid binds the grid to an
 * InfiniteSource that pulls pages through NcmBLL.list, filtered by the search box text. New and
 * edit open NcmUI windows with this view as parent, so closing one of them reloads the grid.
 * Delete asks for confirmation, writes a log entry, removes the record by Ide and reloads. Errors
 * from these actions are written to the parent window's bResult label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Bars;
using MibeVio.Properties;
using BLL;
using System.IO.Ports;
using WpfKb.Controls;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Data;
using static MibeVio.Estoque.Produto_View;
using Entity;
using DAL;

namespace MibeVio.Estoque.NcmUIs
{
    /// <summary>
    /// Interaction logic for Ncm_View.xaml
    /// </summary>
    public partial class Ncm_View : UserControl
    {
        private Principal winPai;
        /// <summary>
        /// Static because the static FetchRows reads it. It holds the search text captured by the
        /// last updateGrid, so typing in the box has no effect until the next search. It is shared
        /// by all instances and reset by the constructor.
        /// </summary>
        private static string strNome = "";

        public Ncm_View(Principal p)
        {
            App.valCurrentUserActive(Login.get.TipoSerial);
            this.InitializeComponent();
            winPai = p;
            strNome = string.Empty;
        }

        private DevExpress.Data.Linq.LinqInstantFeedbackSource linq = new DevExpress.Data.Linq.LinqInstantFeedbackSource();
        
        public void updateGrid()
        {
            try
            {

                // The permission check runs before a new source is built; if it throws, the grid
                // keeps its previous ItemsSource.
                BLL.CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarNcm, BLL.Tipo.SELECIONOU);

                strNome = txtSearch_Nome.Text;

                InfiniteSource source = new InfiniteSource() { ElementType = typeof(Entity.Ncm) };
                // Each call subscribes one more handler, so every source created here is disposed
                // when the view unloads.
                this.Unloaded += (o, e) => source.Dispose();
                source.FetchRows += (o, e) =>
                {

                    FetchRowsResult res = FetchRows(e);
                    e.Result = res.Rows;
                    e.HasMoreRows = res.HasMoreRows;
                };
                gridControl.ItemsSource = source;
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Returns one page: the rows after e.Skip, at most User.Linhas of them. With Linhas = 50,
        /// a full page of 50 reports more rows, while 37 rows ends the scrolling. If the total
        /// divides evenly, one extra fetch returns zero rows.
        /// </summary>
        static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            List<Ncm> gps = NcmBLL.list(strNome,
                e.getOrderBy(""),
                e.Skip,
                Login.get.User.Linhas);
            object[] objs = gps.ToArray();
            return new FetchRowsResult(objs, gps.Count == Login.get.User.Linhas, null);
        }

        void validSelectedRow()
        {
            // Exactly one selected row is required; zero or several throw, and the caller shows
            // the message in bResult.
            if (!(gridControl.GetSelectedRowHandles().Length == 1)) throw new Exception("Selecione um registro.");
        }

        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {

                NcmUI frm = new NcmUI(this);
                frm.Show();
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

                // Only the Ide is taken from the grid; the record itself is reloaded through
                // NcmBLL.get before editing.
                Guid ide = gridControl.getValueFromRow<Guid>(tableView1, "Ide");
                NcmUI frm = new NcmUI(BLL.NcmBLL.get(ide), this);
                frm.Show();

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

        /// <summary>
        /// Together with the Started handler, this shows the loading panel only while an
        /// asynchronous grid operation is running.
        /// </summary>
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
                BLL.CommonBLL.verifBlockedByModoBridge();

                validSelectedRow();

                BLL.CommonBLL.valPermissao(Tela.Ncm, BLL.Tipo.APAGOU);

                // Cells are read by column position: column 0 must display the Ide as text that
                // Guid.Parse accepts, and columns 1 and 2 give the code and description shown in
                // the confirmation.
                string cod = gridControl.GetCellDisplayText((int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString())), tableView1.Grid.Columns[0]).ToString();
                string codigo = gridControl.GetCellDisplayText((int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString())), tableView1.Grid.Columns[1]).ToString();
                string descricao = gridControl.GetCellDisplayText((int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString())), tableView1.Grid.Columns[2]).ToString();
                MessageBoxResult msg = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this), (codigo + " - " + descricao), ("Tem certeza que deseja remover o item?"), MessageBoxButton.OKCancel);

                if (msg == MessageBoxResult.OK)
                {
                    // Permission is checked again after the dialog, right before the log entry and
                    // the delete.
                    BLL.CommonBLL.valPermissao(Tela.Ncm, BLL.Tipo.APAGOU);

                    BLL.LogBLL.save(Tipo.APAGOU, Tela.Ncm.logApagou(codigo.ToString()), Tela.Ncm);
                    BLL.NcmBLL.del(Guid.Parse(cod));

                    updateGrid();
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }


        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.Return)) { updateGrid(); }
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            updateGrid();
        }

        private void biHome_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Home replaces this screen in the main frame with a new Produto_View.
            winPai.documentFrame.Navigate(new Produto_View(winPai));
        }

        private void biImportar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                using (NcmImportUI w = new NcmImportUI())
                    w.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
    }
}
