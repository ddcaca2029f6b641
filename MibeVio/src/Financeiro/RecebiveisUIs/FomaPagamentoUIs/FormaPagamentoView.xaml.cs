/*
 * Lists payment forms in a grid filtered by the name search box, and lets the user create, edit or
 * delete them. Errors from each action are shown in the parent window's status item. updateLinq is
 * the one reload path: the constructor, the search button, Enter in the search box and a completed
 * delete all call it. Two value converters turn a stored type code and a pay/receive flag into
 * display text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using BLL;
using Entity;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Util;
using System.Globalization;
using DevExpress.Mvvm;

namespace MibeVio.Financeiro.RecebiveisUIs.FomaPagamentoUIs
{
    public partial class FormaPagamentoView : UserControl
    {
        string strFiltro = string.Empty;
        readonly Principal winPai;

        public FormaPagamentoView(Principal winPai)
        {
            // The user check runs before the controls are built, so a failure there stops the view
            // from being created.
            App.valCurrentUserActive(Login.get.TipoSerial);
            this.winPai = winPai; InitializeComponent();

            updateLinq();
        }

        private void biHome_ItemClick(object sender, ItemClickEventArgs e)
            => winPai!.documentFrame.Navigate(new Recebiveis_View(winPai));

        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Show opens the editor without blocking, so the grid is not reloaded here; the user
            // must search again to see a new record.
            try { new FormaPagamentoUI().Show(); }
            catch (Exception Ex) { ((BarItem)winPai!.bResult).Content = Ex.getExceptionMessage(); }
        }

        private void biEdit_ItemClick(object sender, ItemClickEventArgs e) => callEdit();

        private void biDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The checks run in order: bridge block, single selection, then delete permission.
                // The first failure stops the delete and puts its message in the status item.
                CommonBLL.verifBlockedByModoBridge();
                validSelectedRow();
                CommonBLL.valPermissao(Tela.Forma_Pagamento, Tipo.APAGAR);
                // The ID and name are read from the display text of the first and second grid
                // columns, so reordering those columns breaks the delete.
                var ideSelecionado = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()!), gridControl.Columns[0]).ToString();
                var nome = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()!), gridControl.Columns[1]).ToString();

                var response = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this), nome + " - " + FormaPagamentoBLL.get(Guid.Parse(ideSelecionado!))!.getNomeTipo(), "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel);
                if (response == MessageBoxResult.OK)
                {
                    // Deleting, logging and reloading happen only after the user answers OK.
                    FormaPagamentoBLL.del(Guid.Parse(ideSelecionado!));
                    LogBLL.save(Tipo.APAGAR, Tela.Forma_Pagamento.logApagou(nome), Tela.Forma_Pagamento);
                    updateLinq();
                }
            }
            catch (Exception Ex) { ((BarItem)winPai!.bResult).Content = Ex.getExceptionMessage(); }
        }

        public void updateLinq()
        {
            try
            {
                // Listing is refused when the user holds the negative permission, and the grid
                // then keeps its previous contents.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarFormaPagamento, Tipo.LISTAR);

                strFiltro = txtSearch_Nome.Text;

                gridControl.ShowLoadingPanel = false;
                gridControl.ItemsSource = FormaPagamentoBLL.listAll(strFiltro);
            }
            catch (Exception Ex) { ((BarItem)winPai!.bResult).Content = Ex.getExceptionMessage(); }
        }

        private void validSelectedRow()
        {
            // Both zero and several selected rows fail, since delete acts on exactly one record.
            if (tableView1.Grid.GetSelectedRowHandles().Length != 1)
                throw new Exception("Selecione um registro.");
        }

        private void callEdit()
        {
            // The editor is opened without blocking, like the new-record path, so edits show in
            // the grid only after the next reload.
            try { new FormaPagamentoUI(FormaPagamentoBLL.get(gridControl.getIdeFromSelectedItemAndValidateRow("Ide"))!).Show(); }
            catch (Exception Ex) { ((BarItem)winPai!.bResult).Content = Ex.getExceptionMessage(); }
        }

        /// <summary>
        /// Runs when the grid finishes an asynchronous load. It hides the loading panel and shows a
        /// no-records message only when no rows are visible.
        /// </summary>
        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = false;
            if (gridControl.VisibleRowCount == 0)
                winPai!.setResult("Nenhum registro localizado");
            else winPai!.setResult(string.Empty);
        }

        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e)
            => gridControl.ShowLoadingPanel = true;

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
            => callEdit();

        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e)
        { if (e.Key == Key.Return) updateLinq(); }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
            => updateLinq();
    }

    /// <summary>
    /// Turns an integer payment type code into its label for display.
    /// </summary>
    public class ConverterValor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null passes through unchanged; any other value must be a boxed int, or the cast
            // throws.
            if (value == null) return value;

            // Codes outside 1 to 7 fall through to Sem Tipo.
            if ((int)value == 2) return "Cartão";
            else if ((int)value == 3) return "Cheque";
            else if ((int)value == 5) return "Crédito Cliente";
            else if ((int)value == 1) return "Dinheiro";
            else if ((int)value == 4) return "Parcelado";
            else if ((int)value == 6) return "Outros";
            else if ((int)value == 7) return "Conta Bancária";
            else return "Sem Tipo";
        }

        /// <summary>
        /// Always returns an empty string, so the converter only supports one-way display bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        { return ""; }
    }

    public class ConverterUtilizar : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return value;

            // Only the exact string E maps to Receber; every other non-null value, including
            // lowercase e or an empty string, shows Pagar.
            if (value.ToString() == "E") return "Receber";
            else return "Pagar";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        { return ""; }
    }
}
