/*
 * Lists, in a grid that loads rows page by page, the accounts for one account plan and base month,
 * and opens an account's entry window on double-click. The constructor stores the plan and month
 * in static fields and sets the title. fillGrid then attaches an on-demand source. Whenever the
 * grid needs rows, that source calls the static FetchRows, which reads those fields to query each
 * page.
 */
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Data;
using Entity;
using MibeVio.Financeiro.ContaPagarUIs;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MibeVio.Financeiro.BudgetUIs
{
    /// <summary>
    /// Lógica interna para BudgetDetalhePlanoContaUI.xaml
    /// </summary>
    public partial class BudgetDetalhePlanoContaUI : ThemedWindow
    {

        #region properties

        /// <summary>
        /// These are static so the static FetchRows can read them. All instances share them, and
        /// each constructor call overwrites them, so every open window fetches with the plan and
        /// month of the most recently created one.
        /// </summary>
        private static PlanoConta1 planoConta = new PlanoConta1();
        private static DateTime mesBase = Util.Tool.getDefaultDateTime();

        #endregion properties

        #region construtores

        public BudgetDetalhePlanoContaUI(PlanoConta1 planoconta, DateTime mesbase)
        {
            InitializeComponent();
            planoConta = planoconta;
            mesBase = mesbase;
            lblTitle.Text = "Detalhes: " + planoConta.Nome + " - " + mesbase.ToString("MM/yyyy");
            fillGrid();
            // Selects the first row after the items source has been attached. Send is the highest
            // dispatcher priority.
            this.Dispatcher.Invoke(() =>
            {
                gridContas.selectFirstItem();
            }, System.Windows.Threading.DispatcherPriority.Send);
        }

        #endregion construtores

        #region metodos

        private void fillGrid()
        {
            try
            {
                var source = new InfiniteSource()
                {
                    ElementType = typeof(Financeiro_Conta)
                };
                // Releases the source when the window is unloaded.
                this.Unloaded += (o, _) => source.Dispose();
                source.FetchRows += delegate (object o, FetchRowsEventArgs e)
                {
                    var fetchRowsResult = FetchRows(e);
                    e.Result = fetchRowsResult.Rows;
                    e.HasMoreRows = fetchRowsResult.HasMoreRows;
                };
                gridContas.ItemsSource = source;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Fetches one page: it skips e.Skip rows and takes up to the user's Linhas rows in the
        /// grid's current sort order. A full page means more may follow. With Linhas 50, a page of
        /// 50 asks for another page and a page of 30 ends it. When the total is an exact multiple
        /// of Linhas, the last request returns no rows.
        /// </summary>
        private static DevExpress.Xpf.Data.FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            var list = BudgetBLL.listContaByPlanoAndMes(planoConta, mesBase, e.getOrderBy(), e.Skip, Login.get.User.Linhas);
            var rows = list.ToArray();
            bool hasMoreRows = list.Count.Equals(Login.get.User.Linhas);
            return new DevExpress.Xpf.Data.FetchRowsResult(rows, hasMoreRows);
        }

        #endregion metodos

        #region commands

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion commands

        #region eventos

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Escape)) Close();
        }

        private void gridContas_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Reads the Ide column of the selected row, loads that account and opens its entry
                // window modally with this window as owner. Failures go to the status bar.
                var ui = new ContaPagar_LancUI(Financeiro_ContaBLL.get(gridContas.getIdeFromSelectedItemAndValidateRow("Ide")), false) { Owner = this }; ;
                ui.ShowDialog();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #endregion eventos
    }
}
