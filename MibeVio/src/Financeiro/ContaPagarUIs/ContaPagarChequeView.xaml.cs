/*
 * Lets the user pick cheque payables to add to an existing selection. The constructor takes the
 * full cheque list and the IDs already chosen, and fillCheques shows the cheques not yet chosen
 * that pass the active filters. Confirming appends the highlighted rows to that same ID list and
 * closes with a true dialog result. Filters come from the due-date boxes and from an
 * advanced-search window, and all of them live in fields that chequesFiltrados reads on every
 * refresh. The grid's Valor total sums only the selected rows and is rebuilt on each selection
 * change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BLL;
using Entity;
using Util;
using Util.Extensions;
using Util.Collections;
using DevExpress.Xpf.Grid;
using static Util.Tool;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using System.Windows.Input;

namespace MibeVio.Financeiro.ContaPagarUIs
{
    public partial class ContaPagarChequeView : ThemedWindow
    {
        /// <summary>
        /// Due-date range typed in the form; a default date at either end means that bound is not
        /// applied.
        /// </summary>
        DateRange vencimento = new();
        List<Financeiro_Conta> allCheques = new();

        /// <summary>
        /// Holds the same list object the caller passed in, so IDs confirmed here are appended to
        /// the caller's list.
        /// </summary>
        public List<Guid> chequesSelecionados = new();
        /// <summary>
        /// Running total for the custom grid summary, reset at Start and read at Finalize.
        /// </summary>
        decimal sum = 0;

        /// <summary>
        /// ideCliente, emissao, codigoBanco and sequencia are set only by the advanced search; an
        /// empty, zero or default value turns that filter off.
        /// </summary>
        Guid ideCliente;
        public DateRange emissao;
        public int codigoBanco, sequencia;

        public ContaPagarChequeView(List<Guid> ides, List<Financeiro_Conta> allCheques)
        {
            InitializeComponent();

            chequesSelecionados = ides;
            this.allCheques = allCheques;

            emissao = new DateRange();
            codigoBanco = sequencia = 0;
            ideCliente = Guid.Empty;

            fillCheques();
        }

        private void btnFiltrar_Click(object sender, RoutedEventArgs e)
        {
            vencimento.StartDate = txtDataIN.DisplayText.toDateTime();
            vencimento.EndDate = txtDataFN.DisplayText.toDateTime();
            fillCheques();
        }

        private void fillCheques()
        {
            List<Financeiro_Conta> cheques = new();

            // Copies the references into a new list, so removing selected cheques below leaves
            // allCheques intact for later refreshes.
            cheques.AddRange(allCheques);
            // Drops cheques that are already selected, so the same cheque cannot be added twice.
            foreach (var ide in chequesSelecionados)
            { cheques.RemoveAll(i => i.Ide.Equals(ide)); }

            gridCheques.ItemsSource = chequesFiltrados(cheques);
            // Clears highlights left from the previous list, so a confirm only takes rows chosen
            // after this refresh.
            gridCheques.UnselectAll();

            txtDataIN.focusAndSelectAll();
        }

        private List<Financeiro_Conta> chequesFiltrados(List<Financeiro_Conta> cheques)
        {
            // Each filter narrows the list only when its value is set, and date bounds are
            // inclusive: with only StartDate set, a cheque due on that exact date stays and there
            // is no upper limit.
            if (vencimento.StartDate.isNotDefaultDate()) cheques = cheques.Where(i => i.Vencimento >= vencimento.StartDate).ToList();
            if (vencimento.EndDate.isNotDefaultDate()) cheques = cheques.Where(i => i.Vencimento <= vencimento.EndDate).ToList();
            if (emissao.StartDate.isNotDefaultDate()) cheques = cheques.Where(i => i.Emissao >= emissao.StartDate).ToList();
            if (emissao.EndDate.isNotDefaultDate()) cheques = cheques.Where(i => i.Emissao <= emissao.EndDate).ToList();
            if (ideCliente.isNotEmpty()) cheques = cheques.Where(i => i.Cli_For__Ide.Equals(ideCliente)).ToList();
            if (codigoBanco.isNotZero()) cheques = cheques.Where(i => i.Cheque_Banco__Codigo.Equals(codigoBanco)).ToList();
            if (sequencia.isNotZero()) cheques = cheques.Where(i => i.Sequencia.Equals(sequencia)).ToList();

            return cheques;
        }

        private void biConfirmar_ItemClick(object sender, ItemClickEventArgs e)
            => confirmarForm();

        private void biSuperBusca_ItemClick(object sender, ItemClickEventArgs e)
             => callSuperBusca();

        private void biLimparFiltro_ItemClick(object sender, ItemClickEventArgs e)
            => clearForm();

        private void clearForm()
        {
            try
            {
                bStatus.Content = string.Empty;
                // Only the due-date filter is reset; client, issue date, bank and sequence from
                // the advanced search stay in effect.
                vencimento.StartDate = getDefaultDateTime();
                vencimento.EndDate = getDefaultDateTime();

                txtDataIN.EditValue = null;
                txtDataFN.EditValue = null;

                fillCheques();
            }
            catch (Exception Ex) { bStatus.Content = Ex.getExceptionMessage(); }
        }

        private void confirmarForm()
        {
            try
            {
                // If validating the selection throws, nothing is appended and the window stays
                // open with the message in the status bar; otherwise setting DialogResult closes
                // the modal window.
                chequesSelecionados.AddRange(gridCheques.getListIdesFromSelectedItemsAndValidateRow());
                DialogResult = true;
            }
            catch (Exception Ex) { bStatus.Content = Ex.getExceptionMessage(); }
        }

        private void callSuperBusca()
        {
            try
            {
                var busca = new ContaPagarChequeViewSuperBusca(ideCliente, emissao, sequencia, codigoBanco);
                // The values are read back after the dialog closes and replace all four filters
                // with whatever the search window holds.
                busca.ShowDialog();

                ideCliente = busca.selCliente.Ide;
                emissao = busca.selEmissao;
                sequencia = busca.selSequencia;
                codigoBanco = busca.selBanco.Codigo;

                fillCheques();
            }
            catch (Exception Ex) { bStatus.Content = Ex.getExceptionMessage(); }
        }

        /// <summary>
        /// Forces the custom summary to run again, so the total follows the current selection.
        /// </summary>
        private void tableView1_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
            => gridCheques.UpdateTotalSummary();

        private void gridCheques_CustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            if (e.IsTotalSummary && e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Start) sum = 0;
            else if (e.IsTotalSummary && e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Finalize)
            {
                if (((GridSummaryItem)e.Item).FieldName.Equals("Valor"))
                {
                    // Adds the Valor cell of each selected row. For example, selected rows of 100
                    // and 50.25 give 150.25, and unselected rows are ignored.
                    tableView1.Grid.GetSelectedRowHandles().ToList().ForEach(i => { sum += tableView1.Grid.GetCellValue(i, ((GridSummaryItem)e.Item).FieldName).toDecimal(",", "."); });
                    e.TotalValue = sum;
                }
            }
        }

        /// <summary>
        /// PreviewKeyUp tunnels down from the window, so the shortcuts work whichever control has
        /// focus.
        /// </summary>
        private void ThemedWindow_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2) confirmarForm();
            else if (e.Key == Key.F3) callSuperBusca();
            else if (e.Key == Key.F5) clearForm();
            else if (e.Key == Key.Escape) Close();
        }
    }
}
