/*
 * Shows a budget grid by plan account for one or two months, lets the user set budgeted values,
 * move between months, copy and paste budgets, show or hide revenue rows, and open notes and
 * detail dialogs. The reference month and the loaded config drive BudgetBLL.listBudget, which
 * setGrid runs on a worker thread. Its result is kept whole in loBudget, filtered into budget, and
 * then bound to the grid on the UI thread. While a load runs, ShowLoadingPanel is true, and most
 * handlers return early on that flag. Summary totals are computed from loBudget, so rows hidden
 * from the grid still count.
 */
namespace MibeVio.Financeiro.BudgetUIs
{
    using DevExpress.Data;
    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;
    using Entity;
    using Entity.Configs;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using BLL;
    using BLL.Configs;
    using Util.Exceptions;
    using Util.Extensions;

    public partial class BudgetUI : ThemedWindow
    {
        /// <summary>
        /// Loaded config; NumeroMeses sets the month step and whether the previous-month band
        /// shows, and VerReceita decides revenue filtering and the fixed top rows.
        /// </summary>
        private BudgetConfig budgetConfig = new BudgetConfig();
        /// <summary>
        /// Reference month shown in band 2, with band 1 showing the month before; it starts with
        /// the current time of day, while biMesAtual resets it to the date only.
        /// </summary>
        private DateTime dataBaseBudget = DateTime.Now;
        /// <summary>
        /// Set by Copy and handed to isValidCopy and copyBudget; it is reset only when the copy
        /// validation throws, so it stays true after any successful copy.
        /// </summary>
        private bool copyAtiva = false;
        /// <summary>
        /// Rows visible when Copy was pressed; Paste reads them as the source.
        /// </summary>
        private List<BudgetWrapper> budgetCopy = new List<BudgetWrapper>();
        /// <summary>
        /// Full, unfiltered result of the last load; summaries and the revenue toggle read this
        /// list rather than budget.
        /// </summary>
        private List<BudgetWrapper> loBudget = new List<BudgetWrapper>();

        public virtual ObservableCollection<BudgetWrapper> FixedTopRows { get; set; }
        /// <summary>
        /// Rows bound to the grid; loads and the revenue toggle replace the whole collection
        /// instead of editing it.
        /// </summary>
        public virtual ObservableCollection<BudgetWrapper> budget { get; set; }

        public BudgetUI()
        {
            this.InitializeComponent();
            // Access checks and the access log run before any data is loaded, so a throw here
            // stops the window before it fills.
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Tela.Budget, Tipo.Insert);
            LogBLL.save(Tipo.Insert, Tela.Budget.logAcessou(), Tela.Budget);
            this.budgetConfig = BudgetConfigBLL.get();
            // Plan rows from createBudgetPlano are bound at once, and fillGrid replaces them
            // later; fillGrid is async void, so the constructor returns before that load ends.
            this.budget = new ObservableCollection<BudgetWrapper>(BudgetBLL.createBudgetPlano(this.budgetConfig));

            this.setItemSource();
            this.fillGrid();
        }

        /// <summary>
        /// async void, so callers go on at once; the loading panel is set before the worker starts
        /// and cleared in finally even when setGrid throws, with the error shown in the status bar.
        /// </summary>
        private async void fillGrid()
        {
            try
            {
                this.gridBudget.ShowLoadingPanel = true;
                await Task.Run(() => this.setGrid());
            }
            catch (Exception e)
            {
                this.bStatus.Content = e.getCompleteExceptionMessage();
            }
            finally
            {
                this.gridBudget.ShowLoadingPanel = false;
            }
        }

        private void setGrid()
        {
            // Runs on a thread-pool thread; it reads dataBaseBudget and budgetConfig as they are
            // when the task starts.
            this.loBudget = BudgetBLL.listBudget(this.dataBaseBudget, this.budgetConfig);
            // With VerReceita off, only rows whose Show is true are kept; with it on, every loaded
            // row is bound.
            this.budget = new ObservableCollection<BudgetWrapper>(!(this.budgetConfig.VerReceita)
                ? loBudget.Where(i => i.Show)
                : loBudget);
            // Grid members are UI objects, so binding is marshalled to the dispatcher at Send
            // priority instead of being done from the worker thread.
            this.Dispatcher.Invoke(() =>
            {
                this.setItemSource();
            }, System.Windows.Threading.DispatcherPriority.Send);
        }

        private async void setItemSource()
        {
            this.gridBudget.ItemsSource = this.budget;
            // When revenue is visible, revenue rows are pinned at the top as a list taken from
            // budget; otherwise nothing is pinned.
            this.tableView1.FixedTopRows = (this.budgetConfig.VerReceita) ? this.budget.Where(i => i.IsReceita()).ToList() : null;
            this.gridBudget.RefreshData();
            ((GridControlBand)this.gridBudget.Bands[1]).Header = this.dataBaseBudget.AddMonths(-1).ToString("MMMM yyyy", new CultureInfo("pt-BR")).ToUpper();
            ((GridControlBand)this.gridBudget.Bands[2]).Header = this.dataBaseBudget.ToString("MMMM yyyy", new CultureInfo("pt-BR")).ToUpper();
            this.showColumns();
        }

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 goes back, F3 goes forward, F11 opens the settings and F12 closes the window.
            if (e.Key.Equals(Key.F2))
                this.voltarMes();
            else if (e.Key.Equals(Key.F3))
                this.avancarMes();
            else if (e.Key.Equals(Key.F12))
                this.closeForm();
            else if (e.Key.Equals(Key.F11))
                this.configurarTela();
        }

        private void biFechar_ItemClick(object sender, ItemClickEventArgs e) => this.closeForm();
        private void closeForm() => this.Close();

        /// <summary>
        /// An edit to either budgeted column is saved at once to that month's Budget record; other
        /// columns pass without action.
        /// </summary>
        private void tableView1_ValidateCell(object sender, DevExpress.Xpf.Grid.GridCellValidationEventArgs e)
        {
            try
            {
                this.bStatus.Content = string.Empty;
                if (e.Column.FieldName.Equals("AnteriorBudgeted"))
                {
                    TextEdit editor = ((TableView)sender).ActiveEditor as TextEdit;
                    decimal budgeted = editor.getDecimalValueEditValue();
                    // A negative entry resets the editor to 0 and throws, and the catch cancels
                    // the row edit and shows the message, so nothing is saved.
                    if (budgeted.isLessThanZero())
                    {
                        editor.EditValue = 0m;
                        throw new ExceptionFP("Este valor não pode ser negativo");
                    }

                    Object linha = e.Row;
                    // The row is cast with as and used without a null check, which relies on
                    // edited rows being BudgetWrapper objects.
                    BudgetWrapper wrap = linha as BudgetWrapper;
                    wrap.BudgetAnterior.ValorBase = budgeted;
                    BudgetBLL.save(wrap.BudgetAnterior);
                }
                else if (e.Column.FieldName.Equals("AtualBudgeted"))
                {
                    TextEdit editor = ((TableView)sender).ActiveEditor as TextEdit;
                    decimal budgeted = editor.getDecimalValueEditValue();
                    if (budgeted.isLessThanZero())
                    {
                        editor.EditValue = 0m;
                        throw new ExceptionFP("Este valor não pode ser negativo");
                    }

                    Object linha = e.Row;
                    BudgetWrapper wrap = linha as BudgetWrapper;
                    wrap.BudgetAtual.ValorBase = budgeted;
                    BudgetBLL.save(wrap.BudgetAtual);
                }
            }
            catch (Exception ex)
            {
                this.tableView1.CancelRowEdit();
                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Band 1, the previous month, is visible only when NumeroMeses is exactly 2; any other
        /// value hides it.
        /// </summary>
        private void showColumns() => ((GridControlBand)this.gridBudget.Bands[1]).Visible = this.budgetConfig.NumeroMeses.Equals(2);

        private void configurarTela()
        {
            try
            {
                // Ignored during a load; after the modal dialog closes, the config is read again
                // from storage whatever the user did, and the grid is reloaded.
                if (this.gridBudget.ShowLoadingPanel) return;
                this.bStatus.Content = string.Empty;
                BudgetConfigUI ui = new BudgetConfigUI();
                ui.ShowDialog();
                this.budgetConfig = BudgetConfigBLL.get();
                this.fillGrid();
            }
            catch (Exception e)
            {
                this.bStatus.Content = e.getCompleteExceptionMessage();
            }
        }

        private void biConfigurar_ItemClick(object sender, ItemClickEventArgs e) => this.configurarTela();

        private void avancarMes()
        {
            if (this.gridBudget.ShowLoadingPanel) return;
            this.bStatus.Content = string.Empty;
            // Steps by NumeroMeses: with two months shown and March as the reference, the next
            // reference is May, so the April–May pair follows February–March with no overlap.
            this.dataBaseBudget = this.dataBaseBudget.AddMonths(this.budgetConfig.NumeroMeses);
            this.fillGrid();
        }

        private void voltarMes()
        {
            if (this.gridBudget.ShowLoadingPanel) return;
            this.bStatus.Content = string.Empty;
            // Mirror of avancarMes: with two months shown, March moves back to January.
            this.dataBaseBudget = this.dataBaseBudget.AddMonths(this.budgetConfig.NumeroMeses * -1);
            this.fillGrid();
        }

        private void biAvancar_ItemClick(object sender, ItemClickEventArgs e) => this.avancarMes();
        private void biVoltar_ItemClick(object sender, ItemClickEventArgs e) => this.voltarMes();

        private void biCopiar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (this.gridBudget.ShowLoadingPanel) return;
                this.bStatus.Content = string.Empty;
                // The flag is set before validation, so isValidCopy sees it as true; if validation
                // throws, the catch clears it again.
                this.copyAtiva = true;
                BudgetBLL.isValidCopy(this.budgetConfig, this.copyAtiva);
                // ToList copies the row references, so the snapshot shares wrapper objects with
                // the grid rather than holding copies of them.
                this.budgetCopy = this.budget.ToList();
            }
            catch (Exception ex)
            {
                this.copyAtiva = false;
                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void biExibirUmMes_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.gridBudget.ShowLoadingPanel) return;
            this.bStatus.Content = string.Empty;
            // The setting is saved, and the previous-month band is only hidden, with no reload.
            this.budgetConfig.NumeroMeses = 1;
            BudgetConfigBLL.saveNumeroMesesExibir(this.budgetConfig);

            this.showColumns();
        }

        private void biExibirDoiMes_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.gridBudget.ShowLoadingPanel) return;
            this.bStatus.Content = string.Empty;
            // Unlike the one-month switch, this reloads the grid through fillGrid after saving the
            // setting.
            this.budgetConfig.NumeroMeses = 2;
            BudgetConfigBLL.saveNumeroMesesExibir(this.budgetConfig);

            this.fillGrid();
        }

        private void biRecolherTodos_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.gridBudget.ShowLoadingPanel) return;
            // Both collapse and expand are blocked while the loading panel is up.
            this.gridBudget.CollapseAllGroups();
        }

        private void biExpandirTodos_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.gridBudget.ShowLoadingPanel) return;
            this.gridBudget.ExpandAllGroups();
        }

        private void biMesAtual_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.gridBudget.ShowLoadingPanel) return;
            this.bStatus.Content = string.Empty;
            this.dataBaseBudget = DateTime.Now.Date;
            this.fillGrid();
        }

        private void btnShowObsAnterior_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.bStatus.Content = string.Empty;
                // The row is found from the clicked button's place in the visual tree; a row that
                // is not a BudgetWrapper becomes an empty wrapper, and the code-zero check then
                // stops on rows with no plan account code.
                int linha = this.tableView1.GetRowHandleByTreeElement(sender as DependencyObject);
                object budg = this.tableView1.Grid.GetRow(linha);
                BudgetWrapper wrap = (budg as BudgetWrapper == null ? new BudgetWrapper() : budg as BudgetWrapper);
                if (wrap.PlanoConta.Codigo.isZero()) return;
                // The wrapper's plan account is copied onto the month's Budget before it goes to
                // the notes dialog.
                wrap.BudgetAnterior.PlanoConta = wrap.PlanoConta;
                BudgetObsUI ui = new BudgetObsUI(wrap.BudgetAnterior) { Owner = this };
                ui.ShowDialog();

                // ItemsSource and FixedTopRows are cleared before rebinding, so the grid reads the
                // rows again and shows any changes made in the dialog.
                this.Dispatcher.Invoke(() =>
                {
                    this.gridBudget.ItemsSource = null;
                    this.tableView1.FixedTopRows = null;
                    this.setItemSource();
                }, System.Windows.Threading.DispatcherPriority.Send);
            }
            catch (ExceptionFP ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Same flow as the previous-month notes button, but for the current month's Budget record.
        /// </summary>
        private void btnShowObsAtual_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.bStatus.Content = string.Empty;
                int linha = this.tableView1.GetRowHandleByTreeElement(sender as DependencyObject);
                object budg = this.tableView1.Grid.GetRow(linha);
                BudgetWrapper wrap = (budg as BudgetWrapper == null ? new BudgetWrapper() : budg as BudgetWrapper);
                if (wrap.PlanoConta.Codigo.isZero()) return;
                wrap.BudgetAtual.PlanoConta = wrap.PlanoConta;
                BudgetObsUI ui = new BudgetObsUI(wrap.BudgetAtual) { Owner = this };
                ui.ShowDialog();
                
                this.Dispatcher.Invoke(() =>
                {
                    this.gridBudget.ItemsSource = null;
                    this.tableView1.FixedTopRows = null;
                    this.setItemSource();
                }, System.Windows.Threading.DispatcherPriority.Send);
            }
            catch (ExceptionFP ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }
        
        /// <summary>
        /// Opens the detail dialog for the plan account and the previous month; nothing is edited
        /// here, so the grid is not rebound afterwards.
        /// </summary>
        private void btnShowDetalheAnterior_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.bStatus.Content = string.Empty;
                int linha = this.tableView1.GetRowHandleByTreeElement(sender as DependencyObject);
                object budg = this.tableView1.Grid.GetRow(linha);
                BudgetWrapper wrap = (budg as BudgetWrapper == null ? new BudgetWrapper() : budg as BudgetWrapper);
                if (wrap.PlanoConta.Codigo.isZero()) return;
                wrap.BudgetAnterior.PlanoConta = wrap.PlanoConta;
                BudgetDetalhePlanoContaUI ui = new BudgetDetalhePlanoContaUI(wrap.BudgetAnterior.PlanoConta, wrap.MesAnterior) { Owner = this };
                ui.ShowDialog();
            }
            catch (ExceptionFP ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Current-month counterpart of the previous-month detail button, passing MesAtual.
        /// </summary>
        private void btnShowDetalheAtual_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.bStatus.Content = string.Empty;
                int linha = this.tableView1.GetRowHandleByTreeElement(sender as DependencyObject);
                object budg = this.tableView1.Grid.GetRow(linha);
                BudgetWrapper wrap = (budg as BudgetWrapper == null ? new BudgetWrapper() : budg as BudgetWrapper);
                if (wrap.PlanoConta.Codigo.isZero()) return;
                wrap.BudgetAtual.PlanoConta = wrap.PlanoConta;
                BudgetDetalhePlanoContaUI ui = new BudgetDetalhePlanoContaUI(wrap.BudgetAtual.PlanoConta, wrap.MesAtual) { Owner = this };
                ui.ShowDialog();
            }
            catch (ExceptionFP ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biColar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (this.gridBudget.ShowLoadingPanel) return;

                this.bStatus.Content = string.Empty;
                // The rows now visible are the paste target, and the snapshot from Copy is the
                // source; copyBudget gets copyAtiva with them, and the grid reloads after it
                // returns.
                List<BudgetWrapper> budgetToPaste = this.budget.ToList();
                BudgetBLL.copyBudget(this.budgetConfig, this.copyAtiva, this.budgetCopy, budgetToPaste);
                this.fillGrid();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }
        
        private void gridBudget_CustomSummary(object sender, CustomSummaryEventArgs e)
        {
            GridSummaryItem item = e.Item as GridSummaryItem;
            // Only these six fields are computed here, and other summary items are left to the
            // grid.
            List<string> itens = new List<string>() { "AnteriorBudgeted", "AnteriorCalculado", "AnteriorDif", "AtualBudgeted", "AtualCalculado", "AtualDif" };
            if (!itens.Contains(item.FieldName)) return;
            // The value is set only at the Calculate stage of a total summary; the item's Tag
            // chooses the figure.
            if (e.IsTotalSummary && e.SummaryProcess == CustomSummaryProcess.Calculate)
            {

                if (item.Tag.Equals("calcAnteriorBudgetedTotalDespesa")) e.TotalValue = this.loBudget.Where(i => i.IsDespesa()).Sum(i => i.AnteriorBudgeted);
                else if (item.Tag.Equals("calcAnteriorBudgetedTotalReceita")) e.TotalValue = this.loBudget.Where(i => i.IsReceita()).Sum(i => i.AnteriorBudgeted);
                else if (item.Tag.Equals("calcAnteriorBudgetedLiquido")) e.TotalValue = this.loBudget.Where(i => i.IsReceita()).Sum(i => i.AnteriorBudgeted) - this.loBudget.Where(i => i.IsDespesa()).Sum(i => i.AnteriorBudgeted);

                else if (item.Tag.Equals("calcAnteriorDifTotalDespesa")) e.TotalValue = this.loBudget.Where(i => i.IsDespesa()).Sum(i => i.AnteriorDif);
                else if (item.Tag.Equals("calcAnteriorDifTotalReceita")) e.TotalValue = this.loBudget.Where(i => i.IsReceita()).Sum(i => i.AnteriorDif);

                else if (item.Tag.Equals("calcAnteriorCalculadoTotalDespesa")) e.TotalValue = this.loBudget.Where(i => i.IsDespesa()).Sum(i => i.AnteriorCalculado);
                else if (item.Tag.Equals("calcAnteriorCalculadoTotalReceita")) e.TotalValue = this.loBudget.Where(i => i.IsReceita()).Sum(i => i.AnteriorCalculado);
                else if (item.Tag.Equals("calcAnteriorCalculadoLiquido")) e.TotalValue = this.loBudget.Where(i => i.IsReceita()).Sum(i => i.AnteriorCalculado) - this.loBudget.Where(i => i.IsDespesa()).Sum(i => i.AnteriorCalculado);


                else if (item.Tag.Equals("calcAtualBudgetedTotalDespesa")) e.TotalValue = this.loBudget.Where(i => i.IsDespesa()).Sum(i => i.AtualBudgeted);
                else if (item.Tag.Equals("calcAtualBudgetedTotalReceita")) e.TotalValue = this.loBudget.Where(i => i.IsReceita()).Sum(i => i.AtualBudgeted);
                else if (item.Tag.Equals("calcAtualBudgetedLiquido")) e.TotalValue = this.loBudget.Where(i => i.IsReceita()).Sum(i => i.AtualBudgeted) - this.loBudget.Where(i => i.IsDespesa()).Sum(i => i.AtualBudgeted);

                else if (item.Tag.Equals("calcAtualDifTotalDespesa")) e.TotalValue = this.loBudget.Where(i => i.IsDespesa()).Sum(i => i.AtualDif);
                else if (item.Tag.Equals("calcAtualDifTotalReceita")) e.TotalValue = this.loBudget.Where(i => i.IsReceita()).Sum(i => i.AtualDif);

                else if (item.Tag.Equals("calcAtualCalculadoTotalDespesa")) e.TotalValue = this.loBudget.Where(i => i.IsDespesa()).Sum(i => i.AtualCalculado);
                else if (item.Tag.Equals("calcAtualCalculadoTotalReceita")) e.TotalValue = this.loBudget.Where(i => i.IsReceita()).Sum(i => i.AtualCalculado);
                else if (item.Tag.Equals("calcAtualCalculadoLiquido")) e.TotalValue = this.loBudget.Where(i => i.IsReceita()).Sum(i => i.AtualCalculado) - this.loBudget.Where(i => i.IsDespesa()).Sum(i => i.AtualCalculado);
            }
        }

        private void biVerOcultarReceita_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (this.gridBudget.ShowLoadingPanel) return;

                this.bStatus.Content = string.Empty;
                // The flag is flipped and saved before the list is rebuilt, so
                // showOrHideColunaReceita and the filter see the new value.
                this.budgetConfig.VerReceita = !this.budgetConfig.VerReceita;
                BudgetConfigBLL.saveVerReceita(this.budgetConfig);
                BudgetBLL.showOrHideColunaReceita(this.budget, this.budgetConfig);
                // Rebuilt from loBudget in memory, with no reload; turning revenue back on
                // restores every loaded row.
                this.budget = new ObservableCollection<BudgetWrapper>(!(this.budgetConfig.VerReceita) ? loBudget.Where(i => i.Show) : loBudget);
                this.setItemSource();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }
    }
}
