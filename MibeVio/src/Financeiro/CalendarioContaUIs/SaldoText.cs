/*
 * A TextBlock in a scheduler cell that shows the day's balance, taken from the shared
 * CalendarioUI.itemCache: the ValorReceberAprazo items minus the ValorPagarAprazo items on the
 * cell's start date. On load it finds the scheduler and bar manager, hooks interval changes and
 * bar clicks through weak events, and computes the balance for the current visible interval.
 * Unlike ContasList, it does not filter on IsVisible, so every cell counts all items of its date.
 * It does clear IsVisible on items outside the view, and that flag is shared with the lists.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Scheduling;
using DevExpress.Xpf.Scheduling.VisualData;
using Entity;
using Entity.Calendario;
using Util.Extensions;
using System.ComponentModel;
using Entity.Enumerators;
using System.Windows.Controls;
using System.Linq;
using FinanceiroContaEnumerators = Entity.Enumerators.FinanceiroContaEnumerators;

namespace MibeVio.Financeiro.CalendarioContaUIs
{
    public class SaldoText : TextBlock
    {
        private SchedulerControl Calendar;
        private Window CalendarioConta;
        private BarManager Ribbon;
        private CellViewModel context;
        private List<ContaPagarReceberCalendario> contasSource = new List<ContaPagarReceberCalendario>();

        public SaldoText()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) { return; }

            Loaded += SaldoText_Loaded;
        }

        public void recalculeText() 
        {
            context = this.DataContext as CellViewModel;

            if (context != null && context.Resource != null)
            {
                decimal saldoDecimal = decimal.Zero;

                // All items of the date are taken whatever their IsVisible flag.
                contasSource = CalendarioUI.itemCache.ItemList.Where(i => i.Data.Equals(context.Interval.Start)).ToList();

                // Tipo is compared with each enum value's description string. An item whose Tipo
                // matches neither kind adds to neither sum.
                decimal valorPReceber = contasSource.Where(i => i.Tipo.Equals(FinanceiroContaEnumerators.TipoItemCalendario.ValorPagarAprazo.toStringDescription()) && i.Data.Equals(context.Interval.Start))
                    .Sum(i => i.Valor.toDecimal());

                decimal valorAReceber = contasSource.Where(i => i.Tipo.Equals(FinanceiroContaEnumerators.TipoItemCalendario.ValorReceberAprazo.toStringDescription()) && i.Data.Equals(context.Interval.Start))
                    .Sum(i => i.Valor.toDecimal());

                // A balance is computed when either sum is non-zero. With receivables 500 and
                // payables 0 the balance is 500, shown in blue.
                if (valorPReceber.isNotZero() || valorAReceber.isNotZero())
                {
                    saldoDecimal = valorAReceber - valorPReceber;
                }

                // A zero balance shows empty text but still gets the blue brush, because zero
                // passes isGreaterThanEqualToZero. With receivables 200 and payables 350 the
                // balance is -150, shown in red.
                Text = saldoDecimal.isNotZero() ? saldoDecimal.toCurrencyString() : string.Empty;

                if (saldoDecimal.isGreaterThanEqualToZero())
                {
                    this.Foreground = Brushes.Blue;
                }
                else
                {
                    this.Foreground = Brushes.Red;
                }
            }
        }

        private void updateCell(IEnumerable<DateTime> visibleDatesRange) 
        {
            context = this.DataContext as CellViewModel;

            // Returning here also keeps context non-null for the Exists check below.
            if (context == null) { return; }

            List<DateTime> visibleDates = new List<DateTime>(visibleDatesRange);

            // Every item outside the view is unflagged, including items no list had taken.
            foreach (ContaPagarReceberCalendario ip in CalendarioUI.itemCache.ItemList.Where(i => !visibleDates.Contains(i.Data)))
            {
                ip.IsVisible = false;
            }

            if (visibleDates.Exists(i => i == context.Interval.Start))
            {
                recalculeText();
            }
            else 
            {
                // A cell outside the visible dates shows nothing.
                Text = string.Empty;
            }
        }

        private void SaldoText_Loaded(object sender, RoutedEventArgs e)
        {
            Calendar = DevExpress.Xpf.Scheduling.SchedulerControl.GetScheduler(this);
            CalendarioConta = Window.GetWindow(this);
            Ribbon = BarManager.GetBarManager(CalendarioConta.FindName("barManager") as BarManager);

            if (Calendar != null)
            {
                WeakEventManager<SchedulerControl, VisibleIntervalsChangedEventArgs>.AddHandler(Calendar, "VisibleIntervalsChanged", Calendar_VisibleIntervalsChanged);
                // ItemClick fires for any bar item, so every bar click recomputes the balance.
                WeakEventManager<BarManager, DevExpress.Xpf.Bars.ItemClickEventArgs>.AddHandler(Ribbon, "ItemClick", Button_ItemClick);

                updateCell(CalendarioUI.currentVisibleInterval);
            }
        }        

        private void Button_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) /* Botão Atualizar */
        {
            updateCell(CalendarioUI.currentVisibleInterval);
        }

        private void Calendar_VisibleIntervalsChanged(object sender, VisibleIntervalsChangedEventArgs e)
        {
            updateCell(e.VisibleDates);
        }
    }
}
