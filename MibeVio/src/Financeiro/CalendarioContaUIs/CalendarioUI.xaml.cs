/*
 * Shows a scheduler calendar of financial items for one of three modes: open cash flow, settled
 * cash flow, or per-date sales figures. The items are loaded into a static cache shared with child
 * forms. The initial load and every mode button go through loaders that query the business layer
 * for a window around the displayed period and replace the cache's item list. When the visible
 * interval later moves outside the cached item range, the current mode is reloaded. The context
 * menu is emptied, and Ctrl plus the mouse wheel is swallowed.
 */
using DevExpress.Xpf.Bars;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Scheduling;
using DevExpress.Xpf.Core.Native;
using System.Windows.Forms;
using System.Windows.Input;
using Util.Extensions;
using Util;
using Util.Collections;
using Entity.Calendario;
using Entity.Enumerators;
using Entity.Reports;
using Entity;
using Entity.Parameters.Reports.Comercial;
using FinanceiroContaEnumerators = Entity.Enumerators.FinanceiroContaEnumerators;
using CalendarioEnumerators = Entity.Enumerators.CalendarioEnumerators;

namespace MibeVio.Financeiro.CalendarioContaUIs
{
    /// <summary>
    /// Interaction logic for CalendarioUI.xaml
    /// </summary>
    public partial class CalendarioUI
    {
        /// <summary>
        /// Displayed period derived from the scheduler's visible intervals; all loaders build their
        /// query window from it, so it must be set before any load runs.
        /// </summary>
        DateRange timeRange = new DateRange();
        public static IEnumerable<DateTime> currentVisibleInterval; //Usado no froms filho
        List<ContaPagarReceberCalendario> lo = new List<ContaPagarReceberCalendario>();
        /// <summary>
        /// Also holds the current mode in TelaAtual, which the reload in
        /// Calendar_VisibleIntervalsChanged reuses.
        /// </summary>
        public static ContaPagarReceberCalendarioItemCache itemCache = new ContaPagarReceberCalendarioItemCache(); //Usado no forms filho

        /// <summary>
        /// Load
        /// </summary>
        public CalendarioUI()
        {
            InitializeComponent();
        }

        private void Calendar_ActiveViewChanged(object sender, DevExpress.Xpf.Core.ValueChangedEventArgs<DevExpress.Xpf.Scheduling.ViewBase> e)
        {
            // Asks the scheduler to re-read its data for the newly active view.
            Calendar.RefreshData();
        }

        private void Calendar_VisibleIntervalsChanged(object sender, VisibleIntervalsChangedEventArgs e)
        {
            // Stored before the IsLoaded check, so child forms see the visible dates even before
            // the first load.
            currentVisibleInterval = e.VisibleDates;

            // Before the control is loaded, no reload happens here; Calendar_Loaded does the first
            // load instead.
            if ((sender as DevExpress.Xpf.Scheduling.SchedulerControl).IsLoaded)
            {
                timeRange = itemCache.getPeriodoExibidoFromIntervaloVisivel(e.VisibleIntervals);

                // Reloads only when the displayed period reaches past either end of the cached
                // range. Navigating inside the range just reuses the cached items.
                if (timeRange.StartDate < itemCache.ItemListRange.StartDate)
                    loadItems(sender, itemCache.TelaAtual);
                else if (timeRange.EndDate > itemCache.ItemListRange.EndDate)
                    loadItems(sender, itemCache.TelaAtual);
            }
        }

        private void Calendar_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // If the sender is not a SchedulerControl, c is null and the resulting exception
                // is shown in the status bar.
                var c = (sender as DevExpress.Xpf.Scheduling.SchedulerControl);
                timeRange = itemCache.getPeriodoExibidoFromIntervaloVisivel(c.VisibleIntervals);
                // The first load always uses the open cash flow, without setting TelaAtual.
                loadContasAbertas();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biFluxoCaixaQuitado_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The sender here is the bar item, not the scheduler; the load methods do not use it.
            loadItems(sender, CalendarioEnumerators.TipoTelaCalendario.Quitado.toInt());
        }

        private void biFluxoCaixaAberto_ItemClick(object sender, ItemClickEventArgs e)
        {
            loadItems(sender, CalendarioEnumerators.TipoTelaCalendario.Aberto.toInt());
        }
        
        private void biCompetencia_ItemClick(object sender, ItemClickEventArgs e)
        {
            loadItems(sender, CalendarioEnumerators.TipoTelaCalendario.Competencia.toInt());
        }

        void loadItems(object sender, int telaAtual)
        {
            try
            {
                // The mode is stored before loading, so it stays changed even if the query throws.
                itemCache.TelaAtual = telaAtual;
                DevExpress.Xpf.Scheduling.SchedulerControl c = (sender as DevExpress.Xpf.Scheduling.SchedulerControl);

                // Any value other than the three modes loads nothing and leaves the list and
                // caption as they were.
                if (itemCache.TelaAtual.Equals(CalendarioEnumerators.TipoTelaCalendario.Aberto.toInt()))
                    loadContasAbertas();
                else if (itemCache.TelaAtual.Equals(CalendarioEnumerators.TipoTelaCalendario.Quitado.toInt()))
                    loadContasQuitadas();
                else if (itemCache.TelaAtual.Equals(CalendarioEnumerators.TipoTelaCalendario.Competencia.toInt()))
                    loadCompetencia();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        void loadContasQuitadas()
        {
            // The query window runs from five months before to seven months after the period
            // start, twelve months in total. The false argument selects settled entries.
            itemCache.ItemList = BLL.CalendarioContaBLL.listFluxoCaixa(new Util.Collections.DateRange(timeRange.StartDate.AddMonths(-5), timeRange.StartDate.AddMonths(7)), false);
            txtTipoCalendario.Text = "Fluxo de caixa quitado";
        }

        void loadContasAbertas()
        {
            // Same twelve-month window as the settled view; true selects open entries.
            itemCache.ItemList = BLL.CalendarioContaBLL.listFluxoCaixa(new Util.Collections.DateRange(timeRange.StartDate.AddMonths(-5), timeRange.StartDate.AddMonths(7)), true);
            txtTipoCalendario.Text = "Fluxo de caixa em aberto por vencimento";
        }

        void loadCompetencia()
        {
            // This window ends seven months after the period end rather than the start, so it
            // spans more than twelve months.
            var dados = BLL.Reports.RelTicketMedioBLL.listTicketMedio(new RelVendasTicketMedioParameter(Login.get.Filial, new DateRange(timeRange.StartDate.AddMonths(-5), timeRange.EndDate.AddMonths(7))));

            // Each date gets one item per series, summed over that date's rows. For example, rows
            // with MediaFinal 10 and 20 on the same day give one item of 30.
            itemCache.ItemList = dados
                .GroupBy(r => r.Data)
                .Select(grp => new ContaPagarReceberCalendario()
                {
                    Data = grp.Key,
                    Valor = grp.Sum(i => i.MediaFinal),
                    Tipo = FinanceiroContaEnumerators.TipoItemCalendario.VmedioVendas.toStringDescription()
                })
                .ToList();

            // Appends to the list assigned just above. The list ends up holding all average-value
            // items first, then the count items, then the total items.
            itemCache.ItemList.AddRange(
                dados
                .GroupBy(r => r.Data)
                .Select(grp => new ContaPagarReceberCalendario()
                {
                    Data = grp.Key,
                    Valor = grp.Sum(i => i.QtdFinal),
                    Tipo = FinanceiroContaEnumerators.TipoItemCalendario.TmedioNumVendas.toStringDescription()
                })
                .ToList());

            itemCache.ItemList.AddRange(
                dados
                .GroupBy(r => r.Data)
                .Select(grp => new ContaPagarReceberCalendario()
                {
                    Data = grp.Key,
                    Valor = grp.Sum(i => i.ValorFinal),
                    Tipo = FinanceiroContaEnumerators.TipoItemCalendario.VtotalLucro.toStringDescription()
                })
                .ToList());


            txtTipoCalendario.Text = "Competência";
        }




        private void Calendar_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Access the PopupMenu.
            PopupMenu menu = (PopupMenu)e.Menu;

            // Removing every item leaves the scheduler with no context menu entries.
            menu.Items.Clear();
        }

        private void Calendar_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // With Ctrl held, the wheel event is marked handled in the preview phase, so the
            // scheduler never receives it. Otherwise the control's own OnMouseWheel is invoked.
            if((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) == System.Windows.Forms.Keys.Control)
                e.Handled = true;
            else
                base.OnMouseWheel(e);

        }
    }
}
