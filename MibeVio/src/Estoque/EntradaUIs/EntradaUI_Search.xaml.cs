/*
 * Window for searching stock-entry movements (type "E") and returning the one the user picks in
 * selObj. The user can narrow the search by supplier, operation, date range, sequence number and
 * identifier; supplier and operation are resolved either from the typed code when the box loses
 * focus or from a search dialog opened with the button or the Down key. callBuscar loads the
 * matching movements into items and binds them to the grid through an instant-feedback source,
 * whose async work toggles the loading panel. A double click, the Select button or Return in the
 * grid stores the row's movement in selObj and closes the window.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using MibeVio.CRM;
using MibeVio.Configuracoes.OperacaoUIs;
using Entity;
using Util.Exceptions;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using BLL;

namespace MibeVio.Estoque.EntradaUIs
{
    public partial class EntradaUI_Search : IDisposable
    {
        public EntradaUI_Search()
        {
            InitializeComponent();
            // Starts as an empty Movimento, so a caller that reads selObj after the window is
            // closed without a choice gets this blank object rather than null.
            selObj = new Movimento();
            gridControl.ShowLoadingPanel = false;
            // Movement type filter sent to MovimentoBLL.listAll; the operation search passes the
            // same "E" literal separately.
            ENTRADA = 'E'.ToString();
            txtSearch_DataIN.EditValue = DateTime.Now.Date;
            txtSearch_DataFN.EditValue = DateTime.Now.Date;
            // Both ends of the date range start at today's date, matching the two date editors set
            // just above.
            dtmDataIN = DateTime.Now.Date;
            dtmDataFN = DateTime.Now.Date;
            intSequencia = 0;
            ide = Guid.Empty;
            selFornecedor = new Cli_For();
            selOperacao = new Operacao();
            // A class handler applies to every TextEdit instance, not only this window's editors.
            // SelectAll is queued through the Dispatcher so it runs after WPF finishes handling
            // the focus change, which would otherwise clear the selection.
            EventManager.RegisterClassHandler(typeof(TextEdit), TextEdit.GotFocusEvent, new RoutedEventHandler((s, e) =>
            {
                var txt = s as TextEdit;
                if (txt != null)
                    txt.Dispatcher.BeginInvoke(new SimpleDelegate(txt.SelectAll));
            }));
        }

        private delegate void SimpleDelegate();

        public void Dispose()
        {
        }

        // properties
        public Movimento selObj { get; private set; }
        /// <summary>
        /// Rebuilt by each callBuscar; the grid queries this collection, and a selected row gives
        /// back one of its wrappers.
        /// </summary>
        public virtual System.Collections.ObjectModel.ObservableCollection<MovimentoWrapper> items { get; set; }
        public String ENTRADA;
        private DateTime dtmDataIN;
        private DateTime dtmDataFN;
        private int intSequencia;
        private Guid ide;
        private Cli_For selFornecedor;
        private Operacao selOperacao;
        private void gridControl_AsyncOperationCompleted(object sender, System.Windows.RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = false;
        }
        private void gridControl_AsyncOperationStarted(object sender, System.Windows.RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = true;
        }

        #region Fornecedor
        /// <summary>
        /// Resolves the typed supplier code: "12" parses, so the supplier with code 12 is loaded;
        /// "abc" or an empty box gives a blank Cli_For whose Codigo is 0.
        /// </summary>
        private void getFornecedor()
        {
            if (!String.IsNullOrEmpty(txtFornecedor.Text))
            {
                long lngR;
                if (Int64.TryParse(txtFornecedor.Text, out lngR))
                    selFornecedor = Cli_ForBLL.get((long)txtFornecedor.getLongValue());
                else
                    selFornecedor = new Cli_For();
            }
            else
                selFornecedor = new Cli_For();
        }
        /// <summary>
        /// search is true when a dialog has already set selFornecedor, so the lookup from the text
        /// box is skipped and does not overwrite the chosen supplier.
        /// </summary>
        private void fillFornecedor(bool search = false)
        {
            if (!search)
                getFornecedor();
            txtFornecedor.Text = selFornecedor.Codigo.ToString();
            this.lblFornecedor__Nome.Label = selFornecedor.Nome;
            // A blank supplier has Codigo 0; the box is cleared so "0" is not shown.
            if (selFornecedor.Codigo == 0)
                txtFornecedor.Text = String.Empty;
        }
        private void callSearchFornecedor(String start_filtro)
        {
            // Opened modally with the current text as the starting filter; the using block
            // disposes the dialog after its selection has been read.
            using (var sp = new Cliente_SearchUI(start_filtro, Cli_For.TIPO.FORNECEDOR, Entity.Configs.Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.ENTRADA_ESTOQUE_SEARCH))
            {
                sp.ShowDialog();
                // Whatever the dialog exposes as selectedObject replaces the current supplier.
                selFornecedor = sp.selectedObject;
                fillFornecedor(true);
            }
        }
        private void searchFornecedor_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            callSearchFornecedor(txtFornecedor.Text);
        }

        private void txtFornecedor_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            fillFornecedor(false);
        }

        private void txtFornecedor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                callSearchFornecedor(txtFornecedor.Text);
            }
        }
        #endregion Fornecedor

        #region Operacao
        private void fillOperacao()
        {
            txtOperacao.Text = selOperacao.Codigo.ToString();
            this.lblOperacao__Nome.Label = selOperacao.Nome;
            if (selOperacao.Codigo == 0)
                txtOperacao.Text = String.Empty;
        }
        private void callSearchOperacao(String start_filtro)
        {
            try
            {
                // The "E" argument matches this window's ENTRADA filter; failures from the dialog
                // or the lookup are shown in the status bar.
                using (var sp = new OperacaoSearchUI(start_filtro, 'E'.ToString(), "", false))
                {
                    sp.ShowDialog();
                    selOperacao = sp.selectedObject;
                    fillOperacao();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void searchOperacao_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            callSearchOperacao(txtOperacao.Text);
        }
        private void txtOperacao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                callSearchOperacao(txtOperacao.Text);
            }
        }
        private void txtOperacao_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                int intR;
                // A non-numeric or empty code resets the operation to a blank one with Codigo 0,
                // which fillOperacao then shows as an empty box.
                if (!String.IsNullOrEmpty(txtOperacao.Text) && int.TryParse(txtOperacao.Text, out intR))
                    selOperacao = OperacaoBLL.get(int.Parse(txtOperacao.Text));
                else
                    selOperacao = new Operacao();
                fillOperacao();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion Operacao

        #region Metodos
        private void btnBuscar_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            callBuscar();
        }

        /// <summary>
        /// Reads every filter at the moment of the search, so values typed after the last
        /// lost-focus are used only if they were already resolved into selFornecedor or
        /// selOperacao.
        /// </summary>
        private void callBuscar()
        {
            dtmDataIN = txtSearch_DataIN.getDateTimeValue();
            dtmDataFN = txtSearch_DataFN.getDateTimeValue();
            intSequencia = txtSearch_Seq.getIntValue();
            ide = txtIde.getGuidValue();
            // Blank supplier and operation objects still pass their default Ide and Codigo; the
            // branch is always the logged-in user's branch.
            items = new System.Collections.ObjectModel.ObservableCollection<MovimentoWrapper>(MovimentoBLL.listAll(
                                                                        datain: dtmDataIN,
                                                                        datafn: dtmDataFN,
                                                                        tipo: ENTRADA,
                                                                        tipoBuscaMovimento: Movimento.TIPO_BUSCA_MOVIMENTO.TODOS,
                                                                        filial: Login.get.Filial.Codigo,
                                                                        cliente: selFornecedor.Ide,
                                                                        sequecia: intSequencia,
                                                                        operacao: selOperacao.Codigo,
                                                                        ide: ide));
            // KeyExpression "Mov.Ide" makes the movement's identifier the row key. The source
            // queries the in-memory items collection, and its async work raises the events that
            // show and hide the loading panel.
            this.gridControl.ItemsSource = new DevExpress.Data.Linq.LinqInstantFeedbackSource(i =>
            {
                i.KeyExpression = "Mov.Ide";
                i.QueryableSource = items.AsQueryable<MovimentoWrapper>();
            });
        }
        /// <summary>
        /// Copies the selected movement into selObj and closes the window; selection errors raised
        /// here go to the status bar, while any other error is shown in a message box.
        /// </summary>
        private void selectedRowDataGrid()
        {
            try
            {
                // Zero selected rows, or several, are rejected before any row is read.
                if (tableView1.Grid.GetSelectedRowHandles().Length != 1) throw new ExceptionFP("Selecione um registro");
                // With an instant-feedback source the grid returns a read-only proxy for each row,
                // so the real wrapper is reached through OriginalRow below.
                DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread row = gridControl.GetRow(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString())) as DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread;
                if (row == null || !(row.OriginalRow is MovimentoWrapper)) throw new ExceptionFP("Selecione um registro");
                MovimentoWrapper mowp = row.OriginalRow as MovimentoWrapper;
                selObj = mowp.Mov;
                this.Close();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }
        #endregion
        #region Eventos
        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return in the grid picks the row, the same as a double click or the Select button.
            if (e.Key == Key.Return) selectedRowDataGrid();
        }

        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return in a search box runs the search without clicking Search.
            if (e.Key == Key.Return) callBuscar();
        }
        private void btnFechar_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        private void tableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            selectedRowDataGrid();
        }

        private void btnSelecionar_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            selectedRowDataGrid();
        }
        #endregion
    }
}
