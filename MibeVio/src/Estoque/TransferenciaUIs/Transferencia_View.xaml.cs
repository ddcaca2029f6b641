/*
 * Lists stock transfers in a DevExpress grid fed by an instant-feedback LINQ source, filtered by a
 * date range and an optional sequence number. It also opens windows to create, edit or report on
 * transfers, and deletes the selected one. The fields dtmDataIN, dtmDataFN and seq are read by
 * linq_GetQueryable each time the source asks for data, so validBusca must set them before
 * updateLinq rebuilds the source. Most actions catch exceptions and show the message in the parent
 * window's result label. Deletion is allowed only for transfers created by the logged-in branch
 * that are not yet effected.
 */
using DevExpress.Data.Linq;
using DevExpress.Xpf.Grid;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Entity;


namespace MibeVio.Estoque.TransferenciaUIs
{
    public partial class Transferencia_View : UserControl
    {
        private Principal winPai;
        private DateTime dtmDataIN;
        private DateTime dtmDataFN;
        /// <summary>
        /// Sequence number passed to the list query; it is 0 until a numeric value is searched, and
        /// is reset to 0 by non-numeric text.
        /// </summary>
        private int seq;
        private string strFiltro = string.Empty;

        public Transferencia_View(Principal p)
        {
            App.valCurrentUserActive();
            InitializeComponent();
            winPai = p;

            // Both dates start at today's date with the time cleared, so the first query built by
            // updateLinq uses today for both ends of the range.
            txtSearch_DataIN.EditValue = dtmDataIN = DateTime.Now.Date;
            txtSearch_DataFN.EditValue = dtmDataFN = DateTime.Now.Date;

            txtSearch_DataIN.Focus();

            // After this, the loading panel is switched on and off by the AsyncOperationStarted
            // and AsyncOperationCompleted handlers.
            gridControl.ShowLoadingPanel = false;

            updateLinq();
        }

        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                callNew();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void callNew()
        {
            try
            {
                TransferenciaUI f = new TransferenciaUI();
                f.Show();
            }
            catch (Exception)
            {
                throw;
            }
        }



        public void updateLinq()
        {
            try
            {
                // If this check throws, the grid keeps its previous source and the message is
                // shown in the parent's result label.
                BLL.CommonBLL.valPermissaoNegativa(Entity.Tela.NaoPermiteVisualizarTransferencia, BLL.Tipo.Usuario);

                var ss = new LinqInstantFeedbackSource();
                // The key column name matches the grid column that callDelete reads the transfer's
                // Guid from.
                ss.KeyExpression = "Transferencia.Ide";  //chave Primature
                ss.GetQueryable += new EventHandler<GetQueryableEventArgs>(linq_GetQueryable);
                ss.DismissQueryable += new EventHandler<GetQueryableEventArgs>(linq_DismissQueryable);
                gridControl.ItemsSource = ss;
                gridControl.RefreshData();

            }
            catch (Exception x)
            {
                winPai.bResult.Content = x.getExceptionMessage();
            }
        }


        private void linq_GetQueryable(object sender, GetQueryableEventArgs e)
        {
            var ormDataContext = new Entity.ormDataContext();

            // The filter fields are read here, at query time, not when updateLinq runs.
            e.QueryableSource = BLL.TransferenciaBLL.list(dtmDataIN, dtmDataFN, seq);
            // The context is stored in Tag so linq_DismissQueryable can dispose of it when the
            // grid releases the query.
            e.Tag = ormDataContext;
        }


        private void linq_DismissQueryable(object sender, GetQueryableEventArgs e)
        {
            ((Entity.ormDataContext)e.Tag).Dispose();
        }


        private void validSelectedRow()
        {
            // Throws a message for the user when no row is selected; callers then read handle 0 of
            // the selection.
            if (tableView1.Grid.GetSelectedRowHandles().Length < 1)
                throw new Util.Exceptions.ExceptionFP("Selecione um registro.");
        }


        private void biEdit_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                callEdit();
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

                // Reads the display text of column 0 in the first selected row, which must show
                // the transfer's Guid; otherwise Guid.Parse throws FormatException and the message
                // goes to the result label.
                var ide = gridControl.GetCellDisplayText(
                                        int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()),
                                        tableView1.Grid.Columns[0]).ToString();

                var transferencia = BLL.TransferenciaBLL.get(Guid.Parse(ide));
                TransferenciaUI f = new TransferenciaUI(transferencia);
                f.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }


        private void validDelete(Guid ide)
        {
            var t = BLL.TransferenciaBLL.get(ide);

            // Only the branch that created the transfer, meaning Filial_Origem equals the
            // logged-in user's branch code, may delete it, and never after it has been effected.
            if (t.Filial_Origem != Entity.Login.get.copyFilial.Codigo)
                throw new Util.Exceptions.ExceptionFP("Não é possível excluir transferências criadas por outra Filial.");

            if (t.Efetivado)
                throw new Util.Exceptions.ExceptionFP("Não é possível excluir transferências já efetivadas.");
        }


        private void callDelete()
        {
            try
            {
                validSelectedRow();
                // Selection is checked before delete permission, so with no row selected the user
                // sees the selection message first.
                BLL.CommonBLL.valPermissao(Entity.Tela.Transferencia, BLL.Tipo.Delete);

                // Unlike callEdit, this looks columns up by field name. The sequence, origin and
                // destination texts are used only for the confirmation text and the log entry.
                var ide = gridControl.GetCellDisplayText(
                                        int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()),
                                        tableView1.Grid.Columns["Transferencia.Ide"]).ToString();

                var sequencia = gridControl.GetCellDisplayText(
                                        int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()),
                                        tableView1.Grid.Columns["Transferencia.Sequencia"]).ToString();

                var origem = gridControl.GetCellDisplayText(
                                        int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()),
                                        tableView1.Grid.Columns["Origem.getFormatNome"]).ToString();

                var destino = gridControl.GetCellDisplayText(
                                        int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()),
                                        tableView1.Grid.Columns["Destino.getFormatNome"]).ToString();

                // The branch and effected checks use the record returned by TransferenciaBLL.get,
                // not the grid text.
                validDelete(Guid.Parse(ide));

                var res = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this), sequencia + ": " + origem + " - " + destino, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel);

                if (res == MessageBoxResult.OK)
                {
                    BLL.TransferenciaBLL.del(Guid.Parse(ide));
                    updateLinq();

                    BLL.LogBLL.save(BLL.Tipo.Delete, Entity.Tela.Transferencia.logApagou(sequencia), Entity.Tela.Transferencia);
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = false;
            // After each load, an empty result shows "Nenhum registro localizado" and a non-empty
            // one clears the message.
            if (gridControl.VisibleRowCount == 0)
                winPai.setResult("Nenhum registro localizado");
            else
                winPai.setResult(string.Empty);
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
            callDelete();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // validBusca updates the filter fields first; if it throws, updateLinq is skipped
                // and the previous grid data stays.
                validBusca();
                updateLinq();
            }
            catch (Exception x)
            {
                winPai.bResult.Content = x.getExceptionMessage();
            }
        }


        private void gridControl_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
                callDelete();
        }

        private void biRelatorios_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                Relatorios.TranferenciaUIs.RelTransferenciaUI f = new Relatorios.TranferenciaUIs.RelTransferenciaUI();
                f.Show();
            }
            catch (Exception x)
            {
                winPai.bResult.Content = x.getExceptionMessage();
            }
        }
        private void validBusca()
        {
            // The error is raised only when both date texts are empty.
            if (string.IsNullOrEmpty(txtSearch_DataIN.DisplayText) &&
                string.IsNullOrEmpty(txtSearch_DataFN.DisplayText))
                throw new Util.Exceptions.ExceptionFP("Informe ambas as datas de filtro.");

            dtmDataIN = App.getDateTimeEdit(txtSearch_DataIN.DisplayText);
            dtmDataFN = App.getDateTimeEdit(txtSearch_DataFN.DisplayText);

            // Equal dates pass, for example both set to today; only a start date after the end
            // date is rejected.
            if (dtmDataIN > dtmDataFN)
                throw new Util.Exceptions.ExceptionFP("A data final não pode ser menor que a inicial.");

            // TryParse already stores the number in seq, so "12" gives 12; non-numeric text such
            // as "abc" sets seq to 0 and clears the box.
            if (int.TryParse(txtSearch_Seq.DisplayText, out seq))
                seq = int.Parse(txtSearch_Seq.DisplayText);
            else
                txtSearch_Seq.Text = string.Empty;
        }
    }
}
