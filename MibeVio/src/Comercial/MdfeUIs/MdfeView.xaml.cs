/*
 * Lists MDFe records in a DevExpress grid through a paged infinite data source, filtered by a date
 * range and a start/end number range, and opens windows to create, edit or close MDFe records. A
 * search checks view permission, copies the filter controls into fields, then rebuilds the grid
 * source, and each page fetch reads those fields. Edits to the filter controls therefore only take
 * effect after the next search. Errors are caught and shown in the parent window's result area
 * instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Entity;
using DevExpress.Xpf.Data;
using BLL;
using Entity.Enumerators;
using MibeVio.Outros.GourmetUIs.VeiculoUIs;
using MibeVio.Configuracoes.FuncionarioUIs;

namespace MibeVio.Comercial.MdfeUIs {
    public partial class MdfeView : System.Windows.Controls.UserControl {
        private Principal winPai;

        /// <summary>
        /// Filter values captured at the last search and read by FetchRows on every page request.
        /// </summary>
        private DateTime dtmDataIN;
        private DateTime dtmDataFN;
        private int intNotaInicial;
        private int intNotaFinal;

        /// <summary>
        /// No grid source is assigned here, so the grid stays empty until the first search.
        /// </summary>
        public MdfeView(Principal p) {

			App.valCurrentUserActive(Entity.Keys.TIPO_SERIAL.KITCHEN);

            InitializeComponent();
            winPai = p;
			txtSearch_DataIN.EditValue = DateTime.Now.Date;
			txtSearch_DataFN.EditValue = DateTime.Now.Date;

            dtmDataIN = DateTime.Now.Date;
            dtmDataFN = DateTime.Now.Date;
            intNotaInicial = 0;
            intNotaFinal = 0;
        }

        private void biHome_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                winPai.documentFrame.Navigate(new Saidas_View(winPai, Movimento.TIPO_TRATAMENTO_MOVIMENTO.SAIDA));

            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                MdfeUI ui = new MdfeUI();
                ui.Show();

            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biEdit_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            callEdit();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e) {
            callBuscar();
        }

        /// <summary>
        /// The permission check runs first, so if it throws, the filter fields keep their previous
        /// values and the grid is not rebuilt.
        /// </summary>
        private void callBuscar(bool isSuperBusca = false) {
            try {
                CommonBLL.valPermissao(Tela.Busca_MDFe, Tipo.View);

                dtmDataIN = txtSearch_DataIN.getDateTimeValue();
                dtmDataFN = txtSearch_DataFN.getDateTimeValue();
                intNotaInicial = txtSearch_NotaInicial.getIntValue();
                intNotaFinal = txtSearch_NotaFinal.getIntValue();

                updateGridMDFe();

            } catch (Exception ex) {
                winPai.setResult(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Shows a blank cell instead of 0 in the two note number columns. A null value keeps its
        /// default text, and the cast expects the cell value to be an int.
        /// </summary>
        private void gridControl_MDFe_CustomColumnDisplayText(object sender, DevExpress.Xpf.Grid.CustomColumnDisplayTextEventArgs e) {
            if (e.Column.FieldName.Equals("NFe__Numero_Nota")) {

                if (e.Value != null)
                    if ((int)e.Value == 0)
                        e.DisplayText = string.Empty;

            } else if (e.Column.FieldName.Equals("NFCe__Numero_Nota")) {
                if (e.Value != null)
                    if ((int)e.Value == 0)
                        e.DisplayText = string.Empty;
            }
        }

        private void tableView_MDFe_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e) {
            callEdit();
        }

        /// <summary>
        /// The result message is cleared first so that an earlier error does not stay visible after
        /// a successful edit. The MDFe is loaded by its "Ide" Guid and opened in a non-modal
        /// window.
        /// </summary>
        private void callEdit() {
            winPai.bResult.Content = string.Empty;
            try {
                validSelectedRow();
                var idMdfe = gridControl_MDFe.getValueFromRow<Guid>(tableView_MDFe, "Ide", -1);
                MdfeUI ui = new MdfeUI(MovimentoBLL.getMDFe(idMdfe));
                ui.Show();

            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Throws when no rows or more than one row are selected, and the caller shows the message.
        /// </summary>
        private void validSelectedRow() {
            if (gridControl_MDFe.GetSelectedRowHandles().Length != 1)
                throw new Exception("Selecione um registro.");
        }

        private void biVeiculo_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                winPai.documentFrame.Navigate(new Veiculo_View(winPai, Entity.Enumerators.ViewTipo.List));

            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biMotorista_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                winPai.documentFrame.Navigate(new Funcionario_View(winPai, ViewTipo.List, true, false));

            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biEncerrarMDFe_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            callEncerrarMDFe();
        }

        /// <summary>
        /// Requires New permission on the close screen and opens the dialog modally.
        /// </summary>
        private void callEncerrarMDFe() {
            try {

                CommonBLL.valPermissao(Tela.EncerrarMDFe, Tipo.New);

                SaidaUI_EncerrarMDFe ui = new SaidaUI_EncerrarMDFe();
                ui.ShowDialog();

            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        #region FATURAMENTO - INFINITE DATA SOURCE
        /// <summary>
        /// Each search builds a fresh InfiniteSource, which makes the grid request pages from the
        /// start with the current filter fields. Every call also adds another Unloaded handler,
        /// which disposes the source created by that call.
        /// </summary>
        private void updateGridMDFe() {
            var source = new DevExpress.Xpf.Data.InfiniteSource {
                ElementType = typeof(Movimento),
            };
            this.Unloaded += (o, e) => source.Dispose();
            source.FetchRows += (o, e) => {
                var result = FetchRows(e);
                e.Result = result.Rows;
                e.HasMoreRows = result.HasMoreRows;
            };
            gridControl_MDFe.ItemsSource = source;
        }

        /// <summary>
        /// The page size is the user's Linhas setting, and a page is treated as having more rows
        /// only when it comes back full. For example, with Linhas 50, a page of 50 rows triggers
        /// another fetch, while a page of 37 ends paging. An exact multiple of 50 costs one extra
        /// empty fetch.
        /// </summary>
        private DevExpress.Xpf.Data.FetchRowsResult FetchRows(FetchRowsEventArgs e) {
            var mdfes = MovimentoBLL.listMDFe(e.Skip, Login.get.User.Linhas, dtmDataIN, dtmDataFN, intNotaInicial, intNotaFinal, customOrderBy(e));

            object[] dataArray = mdfes.ToArray();
            return new DevExpress.Xpf.Data.FetchRowsResult(dataArray, mdfes.Count == Login.get.User.Linhas);
        }
        
        /// <summary>
        /// Maps each grid sort column to a query column and joins them with commas. For example,
        /// with A ascending then B descending, the result is "a ASC, b DESC", where a and b are the
        /// mapped names. With no sort, the result is an empty string.
        /// </summary>
        private static string customOrderBy(FetchRowsEventArgs e) {
            if (e.SortOrder.Length != 0) {
                var strRetorno = string.Empty;

                foreach (var item in e.SortOrder) {
                    var coluna = MovimentoBLL.getCustomOrderByMDFe(item.PropertyName);
                    string c = string.IsNullOrEmpty(strRetorno) ? string.Empty : ", ";
                    strRetorno += item.Direction == System.ComponentModel.ListSortDirection.Ascending ? (c + coluna) + " ASC" : (c + coluna) + " DESC";
                }

                return strRetorno;
            } else
                return string.Empty;

        }

        #endregion
    }
}
