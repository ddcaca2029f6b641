/*
 * Lists delivery areas and lets the user add, edit or delete them, identifying each area by its
 * value. The screen can be opened from the Gourmet or the transport module, and tipoView decides
 * where Home navigates. updateLinq first checks the view permission, then binds an InfiniteSource
 * whose FetchRows pages through AreaEntregaBLL using the grid's offset and the user's row limit.
 * Edit and delete need exactly one selected row and parse the displayed text of its "Valor" cell
 * into a decimal. Delete removes the areas and writes a log entry in one transaction, then reloads
 * the grid. Exceptions are shown in the parent window's bResult.
 */
using DevExpress.Xpf.Bars;
using System;
using Entity;
using BLL;
using Util.Exceptions;
using System.Windows;
using DevExpress.Xpf.Editors;
using DAL.Repositorys;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Data;
using System.Collections.Generic;
using MibeVio.Comercial.TransporteUIs;
using DevExpress.Data.Linq;
using Util.Extensions;
using System.Windows.Controls;
using static Entity.Keys;
using Entity.Enumerators;

namespace MibeVio.Outros.GourmetUIs.AreaEntregaUIs {
    public partial class AreaEntrega_View : UserControl {
        private Principal winPai;
        /// <summary>
        /// Chooses the Home destination: Gourmet goes to Gourmet_View and MibeVio goes to
        /// TransporteView.
        /// </summary>
        private ViewTipo tipoView;
        private LinqInstantFeedbackSource linq = new LinqInstantFeedbackSource();

        public AreaEntrega_View(Principal p, ViewTipo tipoview) {
            App.valCurrentUserActive(TIPO_SERIAL.GOURMET);
            InitializeComponent();
            winPai = p;
            tipoView = tipoview;
            // The grid loads when the view is constructed; if the permission check fails, its
            // message goes to bResult and no source is bound.
            updateLinq();
        }

        public void updateLinq() {
            try {
                // Runs first, so a denied permission throws before a source is created and the
                // grid keeps whatever ItemsSource it had.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarAreaEntrega, Tipo.VISUALIZAR);
                InfiniteSource source = new InfiniteSource { ElementType = typeof(AreaEntrega) };
                // Each reload adds another Unloaded handler, so every source created here is
                // disposed when the control unloads.
                Unloaded += (o, e) => source.Dispose();
                source.FetchRows += (o, e) => {
                    var r = FetchRows(e);
                    e.Result = r.Rows;
                    e.HasMoreRows = r.HasMoreRows;
                };
                gridControl.ItemsSource = source;
            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Each fetch starts at e.Skip and asks for up to the user's row limit, so each page asks
        /// for the next set of rows.
        /// </summary>
        private static FetchRowsResult FetchRows(FetchRowsEventArgs e) {
            List<AreaEntrega> linha = AreaEntregaBLL.listAllAreasValor(e.Skip, Login.get.User.Linhas);
            // A full page means more rows may follow; with Linhas = 100, 100 rows keeps paging and
            // 40 rows ends it.
            return new FetchRowsResult(linha.ToArray(), linha.Count == Login.get.User.Linhas);
        }

        private void validSelectedRow() {
            // Zero or several selected rows throw "Selecione um registro", which the callers catch
            // and show in bResult.
            if (tableView1.Grid.GetSelectedRowHandles().Length != 1)
                throw new ExceptionFP("Selecione um registro");
        }

        private void biNew_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                // Opens the area window without a value, unlike edit, which passes the selected
                // row's value.
                AreaEntregaUI wui = new AreaEntregaUI();
                wui.Show();
            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biHome_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                // Any tipoView other than Gourmet or MibeVio throws, and its message appears in
                // bResult.
                if (tipoView.Equals(ViewTipo.Gourmet))
                    winPai.documentFrame.Navigate(new Gourmet_View(winPai));
                else if (tipoView.Equals(ViewTipo.MibeVio))
                    winPai.documentFrame.Navigate(new TransporteView(winPai));
                else
                    throw new ExceptionFP("Não encontramos um destino!");
            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void callEdit() {
            try {
                validSelectedRow();
                // Takes the single selected row handle checked above and reads the displayed text
                // of its "Valor" column.
                string getValor = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns["Valor"]).ToString();
                decimal valor;
                // The TryParse result is not checked: text that doesn't parse leaves valor at 0,
                // and the window opens with 0.
                decimal.TryParse(getValor, out valor);
                AreaEntregaUI wui = new AreaEntregaUI(valor);
                wui.Show();
            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biEdit_ItemClick(object sender, ItemClickEventArgs e) {
            callEdit();
        }

        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e) {
            // Hides the loading panel shown by AsyncOperationStarted and reports "Nenhum registro
            // localizado" when no rows are visible, otherwise clears the message.
            gridControl.ShowLoadingPanel = false;
            if (gridControl.VisibleRowCount == 0)
                winPai.setResult("Nenhum registro localizado");
            else
                winPai.setResult(string.Empty);
        }

        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e) {
            gridControl.ShowLoadingPanel = true;
        }

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            callEdit();
        }

        private void biDelete_ItemClick(object sender, ItemClickEventArgs e) {
            UnitOfWork unit = null;
            try {
                validSelectedRow();
                // Permission is checked before the dialog and checked again after OK, right before
                // deleting.
                CommonBLL.valPermissao(Tela.AreaEntrega, Tipo.DELETAR);
                string getValor = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns["Valor"]).ToString();
                // Clears any earlier message before the confirmation dialog is shown.
                winPai.bResult.Content = string.Empty;
                if (DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this), "Valor: R$ " + getValor, "Tem certeza que deseja remover esta área de entrega?", MessageBoxButton.OKCancel).Equals(MessageBoxResult.OK)) {
                    CommonBLL.valPermissao(Tela.AreaEntrega, Tipo.DELETAR);
                    decimal valor;
                    decimal.TryParse(getValor, out valor);
                    // The unit of work is created only after the user confirms.
                    unit = new UnitOfWork();
                    // Deleting the areas and writing the log entry share this transaction and are
                    // committed together by CommitAndSave.
                    unit.BeginTransaction();
                    // Removes the areas matching the parsed value; an unparsable display text
                    // would give 0 here.
                    AreaEntregaBLL.delAreasByValor(valor);
                    LogBLL.saveUnitOfWork(Tipo.DELETAR, Tela.AreaEntrega.logApagou($"Deletada área de entrega de valor R${valor}"), Tela.Adicional_Produto, unit);
                    unit.CommitAndSave();
                    // Reloads the grid only after the commit succeeds.
                    updateLinq();
                }
            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e) {
            updateLinq();
        }

        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e) {
            // Enter reloads the list like the search button; the fetch takes no search text, only
            // the offset and row limit.
            if (e.Key == Key.Return) {
                updateLinq();
            }
        }
    }
}
