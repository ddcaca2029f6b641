/*
 * Lists romaneios for a date range and situation in a grid that pages on demand, and launches
 * create, edit, delete and conclude actions on the selected row. updateLinq copies the filter
 * controls into static fields and gives the grid a fresh InfiniteSource, whose FetchRows handler
 * reads those fields to load each page through RomaneioBLL. Because the filters are static, every
 * page request uses the values from the latest updateLinq call by any instance of this view.
 * Errors from each action are shown as text in the parent window's bResult label instead of being
 * rethrown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Entity;
using MibeVio.Comercial.TransporteUIs.RomaneioUIs;
using System.Collections.Generic;
using Util.Extensions;

namespace MibeVio.Comercial.RomaneioUIs
{
    public partial class RomaneioView : UserControl
    {
        Principal winPai;
        /// <summary>
        /// Static so the static FetchRows can read them; they hold the last filter applied, not
        /// per-instance state.
        /// </summary>
        private static DateTime dataIn, dataFn;
        private static int situacao;

        /// <summary>
        /// Both dates start at today and both date editors show it; situacao keeps its last value
        /// until updateLinq reads the combo box.
        /// </summary>
        public RomaneioView(Principal p)
        {
            App.valCurrentUserActive();
            InitializeComponent();
            this.winPai = p;
            dataIn = dataFn = DateTime.Now.Date;
            txtSearch_DataIN.EditValue = txtSearch_DataFN.EditValue = dataIn;
        }

        /// <summary>
        /// Zero or several selected rows both throw, and the caller shows the message in bResult.
        /// </summary>
        private void validSelectedRow()
        {
            if (this.tableView1.Grid.GetSelectedRowHandles().Length != 1) throw new Exception("Selecione um registro.");
        }

        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                RomaneioUI frm = new RomaneioUI();
                frm.Show();
            }
            catch (Exception exc)
            {
                winPai.bResult.Content = Extensions.getExceptionMessage(exc);
            }
        }

        /// <summary>
        /// Loads the full romaneio by the selected row's Ide before opening the editor; shared by
        /// the Edit button and row double-click.
        /// </summary>
        private void callEdit()
        {
            try
            {
                this.validSelectedRow();
                var ide = Extensions.getStringValueFromSelectedItem(gridControl, "Ide").toGuid();

                RomaneioUI frm = new RomaneioUI(BLL.RomaneioBLL.getFull(ide));
                frm.Show();
            }
            catch (Exception exc)
            {
                winPai.bResult.Content = Extensions.getExceptionMessage(exc);
            }
        }

        private void biEdit_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            this.callEdit();
        }

        private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // The bridge-mode check runs before the selection check, so it can block the
                // delete even when no row is selected.
                BLL.CommonBLL.verifBlockedByModoBridge();
                this.validSelectedRow();
                // Clears any earlier message so only this action's outcome is left showing.
                winPai.bResult.Content = string.Empty;

                MessageBoxResult r = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this), "Romaneio número: " + Extensions.getStringValueFromSelectedItem(gridControl, "Numero"), "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel);

                if (r == MessageBoxResult.OK)
                {
                    // The Ide is read again from the selection after the dialog closes; the list
                    // is reloaded only when the delete returns without throwing.
                    BLL.RomaneioBLL.del(Extensions.getStringValueFromSelectedItem(gridControl, "Ide").toGuid());
                    this.updateLinq();
                }
            }
            catch (Exception exc)
            {
                winPai.bResult.Content = Extensions.getExceptionMessage(exc);
            }
        }

        public void updateLinq()
        {
            try
            {
                // If this permission check throws, the grid keeps its old source and the static
                // filters stay unchanged.
                BLL.CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarRomaneio, BLL.Tipo.Venda);

                dataIn = txtSearch_DataIN.DisplayText.toDateTime();
                dataFn = txtSearch_DataFN.DisplayText.toDateTime();
                situacao = cbSituacao.getIntValue();
                DevExpress.Xpf.Data.InfiniteSource source = new DevExpress.Xpf.Data.InfiniteSource();
                source.ElementType = typeof(Entity.Romaneio);
                // Each call adds one more Unloaded handler, so every source created here is
                // disposed when the view unloads.
                this.Unloaded += (o, e) => { source.Dispose(); };
                source.FetchRows += (o, e) =>
                {
                    DevExpress.Xpf.Data.FetchRowsResult r = FetchRows(e);
                    e.Result = r.Rows;
                    e.HasMoreRows = r.HasMoreRows;
                };

                gridControl.ItemsSource = source;

            }
            catch (Exception exc)
            {
                winPai.bResult.Content = Extensions.getExceptionMessage(exc);
            }
        }
        /// <summary>
        /// Page size is the user's Linhas setting. If Linhas is 50 and 50 rows come back,
        /// HasMoreRows is true and the grid asks again with Skip 50; a page of 30 ends paging. A
        /// page that is exactly full but is the last one costs one extra fetch that returns 0 rows.
        /// </summary>
        static DevExpress.Xpf.Data.FetchRowsResult FetchRows(DevExpress.Xpf.Data.FetchRowsEventArgs e)
        {
            List<Romaneio> RM = BLL.RomaneioBLL.list(dataIn, dataFn, situacao, e.getOrderBy(), e.Skip, Entity.Login.get.User.Linhas);
            object[] appo = RM.ToArray();
            return new DevExpress.Xpf.Data.FetchRowsResult(appo, RM.Count == Entity.Login.get.User.Linhas);
        }

        private void TableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            this.callEdit();
        }

        private void BiHome_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                winPai.documentFrame.Navigate(new MibeVio.Comercial.TransporteUIs.TransporteView(winPai));
            }
            catch (Exception exc)
            {
                winPai.bResult.Content = Extensions.getExceptionMessage(exc);
            }
        }

        /// <summary>
        /// Reads the Ide from the selection without calling validSelectedRow, uses get rather than
        /// getFull, then reloads the list; failures show the complete exception message.
        /// </summary>
        private void BiConcluirRomaneio_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                var ide = Extensions.getStringValueFromSelectedItem(gridControl, "Ide").toGuid();
                var romaneio = BLL.RomaneioBLL.get(ide);
                BLL.RomaneioBLL.concluirMovimento(romaneio);
                this.updateLinq();
            }
            catch (Exception exc)
            {
                winPai.bResult.Content = Extensions.getCompleteExceptionMessage(exc);
            }
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            this.updateLinq();
        }
    }
}
