/*
 * Lets the user pick financial entries (Financeiro_Conta) to link to one bank account movement. On
 * open it sets the date range and the receive/pay direction from the movement, resets the shared
 * filter fields, and runs callBuscar, which loads the grid from Financeiro_ContaBLL. The advanced
 * search dialog replaces those filters and searches again, and the current selection drives the
 * custom totals in the grid footer. Confirming hands the selected rows to
 * ContaBancariaMovBLL.associarContas and closes the window, and failures are shown in bStatus
 * instead of being thrown.
 */
using BLL;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Util.Extensions;

namespace MibeVio.Financeiro
{
    /// <summary>
    /// Interaction logic for FinanceiroContaSearchUI.xaml
    /// </summary>
    public partial class FinanceiroContaSearchUI : ThemedWindow
    {
        /// <summary>
        /// Replaced with the selected rows on each confirm attempt, just before association, so it
        /// holds them even if associarContas then throws.
        /// </summary>
        public List<Financeiro_Conta> loSelecionados = new List<Financeiro_Conta>();
        public ContaBancariaMov contaBancariaMov = new ContaBancariaMov();

        /// <summary>
        /// These filters are static, so every instance of the window shares them; initializeWindow
        /// resets them whenever a window opens, and the advanced search overwrites them.
        /// </summary>
        private static string numBoleto;
        private static Guid ideCliente;
        private static int intFilial;
        private static int intPlano;

        public FinanceiroContaSearchUI(ContaBancariaMov contaBancariaMov)
        {
            this.contaBancariaMov = contaBancariaMov;
            initializeWindow();
        }

        private void initializeWindow()
        {
            var currentUser = Login.get.TipoSerial;

            App.valCurrentUserActive(currentUser);

            this.InitializeComponent();

            // The default range runs from seven days before today through today, both at midnight
            // because of .Date.
            this.txtSearch_DataIN.EditValue = DateTime.Now.Date.AddDays(-7);
            this.txtSearch_DataFN.EditValue = DateTime.Now.Date;

            // A zero or positive Valor preselects RECEBER and a negative one preselects PAGAR, so
            // a Valor of -150 opens the search on entries to pay.
            if (contaBancariaMov.Valor.isGreaterThanEqualToZero())
                cbTipoPagarReceber.selectIndexFromStringValue(Financeiro_Conta.PAGAR_RECEBER.RECEBER.toStringDescription());
            else
                cbTipoPagarReceber.selectIndexFromStringValue(Financeiro_Conta.PAGAR_RECEBER.PAGAR.toStringDescription());

            cbTipoReceber.selectIndexFromStringValue(Financeiro_Conta.TIPO.NORMAL.toStringDescription());

            // Before the first search the filters hold an empty client, the logged-in filial and
            // plan 0.
            ideCliente = Guid.Empty;
            numBoleto = string.Empty;
            intFilial = Login.get.Filial.Codigo;
            intPlano = 0;

            callBuscar();
        }



        private void TableView1_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            // Makes the grid run GridControl_CustomSummary again so the footer totals follow the
            // new selection.
            gridControl.UpdateTotalSummary();
        }

        /// <summary>
        /// The footer totals cover only the selected rows, not every loaded row. The Vencimento
        /// item shows how many rows are selected, and Valor and ValorLiquido add the selected cells
        /// converted with toDecimal. Each Calculate pass rebuilds its whole total from
        /// GetSelectedRowHandles, so selecting two rows worth 100 and 40 shows 140 under Valor.
        /// </summary>
        private void GridControl_CustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            decimal sum = 0;
            decimal sumLiquido = 0;
            if (e.IsTotalSummary)
            {
                if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Start)
                {
                    sumLiquido = sum = 0M;
                }
                else
                if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Calculate)
                {
                    if (((e.Item) as DevExpress.Xpf.Grid.GridSummaryItem).FieldName.Equals("Vencimento"))
                        e.TotalValue = ((GridViewBase)tableView1).Grid.GetSelectedRowHandles().Length;
                    else if (((e.Item) as DevExpress.Xpf.Grid.GridSummaryItem).FieldName.Equals("Valor"))
                    {
                        ((GridViewBase)tableView1).Grid.GetSelectedRowHandles().ToList().ForEach(x =>
                        {
                            sum += ((GridViewBase)tableView1).Grid.GetCellValue(x, ((e.Item) as DevExpress.Xpf.Grid.GridSummaryItem).FieldName).toDecimal();
                        });

                        e.TotalValue = sum;
                    }
                    else if (((e.Item) as DevExpress.Xpf.Grid.GridSummaryItem).FieldName.Equals("ValorLiquido"))
                    {
                        ((GridViewBase)tableView1).Grid.GetSelectedRowHandles().ToList().ForEach(x =>
                        {
                            sumLiquido += ((GridViewBase)tableView1).Grid.GetCellValue(x, ((e.Item) as DevExpress.Xpf.Grid.GridSummaryItem).FieldName).toDecimal();
                        });

                        e.TotalValue = sumLiquido;
                    }

                }
            }
        }

        public void callBuscar()
        {
            try
            {
                bStatus.Content = string.Empty;

                CommonBLL.verifBlockedByModoBridge();

                // The type filter is sent only when RECEBER is selected and is an empty string for
                // PAGAR, which matches the type group hidden in
                // CbTipoPagarReceber_SelectedIndexChanged.
                var tipo = this.cbTipoPagarReceber.getStringValue().Equals(Financeiro_Conta.PAGAR_RECEBER.RECEBER.toStringDescription())
                    ? this.cbTipoReceber.getStringValue()
                    : string.Empty;

                // The combo's char value is cast straight to PAGAR_RECEBER, and the situation
                // becomes a one-item list; the default DateTime and zero arguments are passed as
                // they stand.
                gridControl.ItemsSource = Financeiro_ContaBLL.listAllFinanceiro(intFilial,
                                        new Util.Collections.DateRange(this.txtSearch_DataIN.getDateTimeValue()
                                            , this.txtSearch_DataFN.getDateTimeValue()),
                                        (Financeiro_Conta.PAGAR_RECEBER)this.cbTipoPagarReceber.getCharValue(),
                                        new List<string> { this.cbSituacao.getStringValue() },
                                        ideCliente, tipo, new DateTime(), new DateTime(), 0, 0, 0, intPlano);
            }
            catch (Exception ex)
            {
                // ItemsSource is assigned only after the query returns, so a failed search keeps
                // the previous rows in the grid.
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #region Events

        private void biBuscaAvancada_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // The dialog opens with the current client, filial and plan filters, and the using
                // block disposes it once it closes.
                using (FinanceiroContaSuperBuscaUI financeiroContaSuperBuscaUI = new FinanceiroContaSuperBuscaUI(ideCliente, intFilial, intPlano))
                {
                    if (financeiroContaSuperBuscaUI.ShowDialog() != true)
                        return;
                    // These values are read only when the dialog is confirmed. Whatever
                    // selCliente, selFilial and selPlano_Conta hold at that moment replaces the
                    // current filters.
                    ideCliente = financeiroContaSuperBuscaUI.selCliente.Ide;
                    intFilial = financeiroContaSuperBuscaUI.selFilial.Codigo;
                    intPlano = financeiroContaSuperBuscaUI.selPlano_Conta.Codigo;
                    callBuscar();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biBuscar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callBuscar();
        }

        private void biOrigem_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callOrigem();
        }

        private void biConfirmar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callConfirmar();
        }

        #endregion

        #region Methods

        private void callConfirmar()
        {
            try
            {
                gridControl.validSelectedRows();

                loSelecionados = tableView1.GetSelectedRows().Select(i => (Financeiro_Conta)i.Row).ToList();

                ContaBancariaMovBLL.associarContas(contaBancariaMov, loSelecionados);

                // The window closes only when validation and association succeed; otherwise the
                // full exception message stays in bStatus and the selection can be changed.
                this.Close();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        #endregion

        private void CbTipoPagarReceber_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            llyTipoReceber.Visibility = cbTipoPagarReceber.getStringValue().Equals(Financeiro_Conta.PAGAR_RECEBER.RECEBER.toStringDescription()) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void callOrigem()
        {
            try
            {
                bStatus.Content = string.Empty;

                CommonBLL.verifBlockedByModoBridge();

                gridControl.validSelectedRow();

                // The row passed on is gridControl.SelectedItem, shown modally in CADASTRO mode,
                // so this method returns only after that window closes.
                Financeiro_ContaUI_Link financeiro_ContaUI_Link
                    = new Financeiro_ContaUI_Link((Financeiro_Conta)gridControl.SelectedItem
                        , Keys.TIPO.CADASTRO);
                financeiro_ContaUI_Link.ShowDialog();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }
    }
}
