/*
 * Lists MotivoCancelamento records in a grid that is loaded page by page, with a name search box
 * and buttons to create, edit and delete. updateLinq checks the view permission, stores the search
 * text in the static strNome and attaches a new InfiniteSource to the grid. That source asks
 * FetchRows for each page, using the user's configured row count as the page size. The edit
 * windows call updateLinq back when they close. Errors from every action are written to the main
 * window's result label.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using MibeVio.Configuracoes;
using Entity;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.WindowsUI;
using System;
using Util.Extensions;
using BLL;

namespace MibeVio.Estoque.MotivoCancelamentoUIs
{
    public partial class MotivoCancelamentoView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// The main window; it supplies the result label and the frame used for navigation.
        /// </summary>
        private Principal winPai;
        /// <summary>
        /// Static so that the static FetchRows can read it; every instance of this view shares the
        /// same value.
        /// </summary>
        private static string strNome;
        public MotivoCancelamentoView(Principal p)
        {
            App.valCurrentUserActive(0);
            InitializeComponent();
            winPai = p;
            updateLinq();
            // Fetches run when the grid asks for rows, not during updateLinq, and they read
            // strNome at that point, so this reset determines the filter they use.
            strNome = string.Empty;
        }
        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                MotivoCancelamentoUI win = new MotivoCancelamentoUI(this);
                win.Show();
            }
            catch (Exception src)
            {
                this.winPai.bResult.Content = src.getExceptionMessage();
            }
        }
        private void callEdit()
        {
            try
            {
                // If the grid has no selected row this throws, and the catch shows the message
                // instead of opening the window.
                this.gridControl.validSelectedRow();
                // The record is loaded by its Ide Guid, and the edit window then reloads it again
                // by code.
                MotivoCancelamentoUI win = new MotivoCancelamentoUI(MotivoCancelamentoBLL.get(this.gridControl.getGuidValueFromSelectedItem("Ide")), this);
                win.Show();
            }
            catch (Exception src)
            {
                this.winPai.bResult.Content = src.getExceptionMessage();
            }
        }
        private void callDeletar()
        {
            try
            {
                CommonBLL.verifBlockedByModoBridge();
                this.gridControl.validSelectedRow();
                this.winPai.bResult.Content = string.Empty;
                // The confirmation text shows the selected row as "code - name"; the record is
                // deleted only if the user presses OK.
                if (WinUIMessageBox.Show(Window.GetWindow(this), this.gridControl.getIntValueFromSelectedItem("Codigo") + " - " + this.gridControl.getStringValueFromSelectedItem("Nome"), "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.None).Equals(MessageBoxResult.OK))
                {
                    MotivoCancelamentoBLL.del(MotivoCancelamentoBLL.get(this.gridControl.getGuidValueFromSelectedItem("Ide")).Ide);
                    // The grid gets a new source so the deleted row disappears.
                    this.updateLinq();
                }
            }
            catch (Exception src)
            {
                this.winPai.bResult.Content = src.getExceptionMessage();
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
            this.callDeletar();
        }
        public void updateLinq()
        {
            try
            {
                // Fails for users who have the "not allowed to view" permission, and the grid then
                // keeps its old source.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarMotivoCancelamento, Tipo.Consulta);
                MotivoCancelamentoView.strNome = this.txtSearch_Nome.Text;
                InfiniteSource source = new InfiniteSource();
                source.ElementType = typeof(MotivoCancelamento);
                // Every call adds its own Unloaded handler, so each source created here is
                // disposed when the view unloads.
                Unloaded += delegate (object o, RoutedEventArgs e)
                {
                    source.Dispose();
                };
                source.FetchRows += delegate (object o, FetchRowsEventArgs e)
                {
                    FetchRowsResult result = FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };
                this.gridControl.ItemsSource = source;
            }
            catch (Exception src)
            {
                this.winPai.bResult.Content = src.getExceptionMessage();
            }
        }
        /// <summary>
        /// Returns one page of rows. Skip comes from the grid, the sort order comes from the event
        /// arguments, and the list is limited to the Geral type.
        /// </summary>
        private static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            List<MotivoCancelamento> list = MotivoCancelamentoBLL.list(MotivoCancelamentoView.strNome, e.getOrderBy(""), e.Skip, Login.get.User.Linhas, MotivoCancelamento.TIPO_CANCELAMENTO.Geral.toInt());
            object[] rows = list.ToArray();
            // A full page suggests more rows may follow. For example, with Linhas = 50, a page of
            // 50 rows asks for another fetch, and a page of 37 rows ends the list.
            return new FetchRowsResult(rows, list.Count.Equals(Login.get.User.Linhas), null);
        }
        private void txtSearch_Nome_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
            {
                this.updateLinq();
            }
        }
        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            this.updateLinq();
        }
        private void biHome_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The home button replaces this view with Filial_View in the main window's frame.
            this.winPai.documentFrame.Navigate(new Filial_View(this.winPai));
        }
    }
}
