/*
 * Lists cities in a paged grid inside the main window's document frame, with actions to search,
 * add, edit, delete, import and go home. A search stores the filter text in a static field and
 * gives the grid a new InfiniteSource whose pages come from CidadesBLL.list. Add and edit open
 * CidadesUI with this view as its parent, and delete asks for confirmation, removes, logs and
 * reloads. Errors from these actions go to the main window's status bar, bResult.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.WindowsUI;
using BLL;
using Entity;
using Util.Extensions;
using static Entity.Extensions;

namespace MibeVio.CRM.CidadesUIs
{

    public partial class Cidades_View : UserControl
    {
        private Principal winPai;
        /// <summary>
        /// Static so that the static FetchRows can read it; it holds the text of the last search
        /// and is shared by every instance of the view.
        /// </summary>
        private static string criteria = string.Empty;

        public Cidades_View(Principal p)
        {
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();
            winPai = p;
            txtSearch_Nome.Focus();            
        }

        public void updateLinq()
        {
            try
            {
                // Runs at the start of every search, so a user who may not view cities gets the
                // error in bResult and the grid keeps its previous source.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarCidade, Tipo.Sistema);
                Cidades_View.criteria = txtSearch_Nome.Text;
                // A new source is built for each search, and each adds its own Unloaded handler,
                // so every source built during the view's life is disposed when the view unloads.
                InfiniteSource source = new InfiniteSource() { ElementType = typeof(Cidades) };
                this.Unloaded += (o, e) => source.Dispose();
                source.FetchRows += (o, e) => {
                    var result = FetchRows(e);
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

        private static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            // Uses the same paging as the search dialog: it skips e.Skip rows, takes up to Linhas
            // rows and keeps the grid's sort order.
            System.Collections.Generic.List<Cidades> list = CidadesBLL.list(Cidades_View.criteria, e.getOrderBy(), e.Skip, Login.get.User.Linhas);
            object[] rows = list.ToArray();

            // With Linhas 100, a page of 100 rows asks for another page and a page of 40 ends
            // scrolling.
            return new FetchRowsResult(rows, list.Count == Login.get.User.Linhas, null);
        }

        private void validSelectedRow()
        {
            // Throws a plain Exception, so each caller's catch shows the message in bResult.
            if (tableView1.Grid.GetSelectedRowHandles().Length != 1) throw new Exception("Selecione um registro.");
        }

        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                CidadesUI w = new CidadesUI(this);
                w.Show();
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
                // The Ide column holds a Guid, which is used to load the full record again rather
                // than using the grid row.
                Guid ide = gridControl.getValueFromRow<Guid>(tableView1, "Ide");
                CidadesUI w = new CidadesUI(CidadesBLL.get(ide), this);
                w.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
        private void biEdit_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.callEdit();
        }
        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.callEdit();
        }

        private void biDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The checks run in order (bridge mode, one selected row, delete permission), and
                // the first failure stops before anything is read.
                CommonBLL.verifBlockedByModoBridge();
                this.validSelectedRow();
                CommonBLL.valPermissao(Tela.Cidades, Tipo.Exclusão);
                Guid ide = gridControl.getValueFromRow<Guid>(tableView1, "Ide");
                
                // Name and UF come from the selected row and are used only in the confirmation
                // text and the log entry.
                string Cidade = gridControl.getStringValueFromSelectedItem("Cidade");
                string UF = gridControl.getStringValueFromSelectedItem("UF");

                MessageBoxResult result = WinUIMessageBox.Show(Window.GetWindow(this), "Cidade: " + Cidade + " - UF: " + UF, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.OK)
                {
                    // The record is removed before the log entry is written, so a failure in del
                    // skips both the log and the reload.
                    CidadesBLL.del(ide);
                    LogBLL.save(Tipo.Exclusão, Tela.Cidades.logApagou("Cidade: " + Cidade + " - UF: " + UF), Tela.Cidades);
                    // The reload rebuilds the source from the current search box text, which may
                    // differ from the text of the last search.
                    this.updateLinq();
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            this.updateLinq();
        }

        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return) updateLinq();
        }


        private void biHome_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Navigating the frame replaces this view with a new Cliente_View.
                winPai.documentFrame.Navigate(new Cliente_View(winPai));
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biImportar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The using block calls the import window's empty Dispose right after Show
                // returns; Show does not wait, so the window stays open and the import keeps
                // running.
                using (CidadesUI_Import form = new CidadesUI_Import())
                {
                    form.Show();
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }


    }
}
