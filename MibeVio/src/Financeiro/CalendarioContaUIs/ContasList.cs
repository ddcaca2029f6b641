/*
 * A ListBox placed in a scheduler cell that lists the calendar items falling on that cell's start
 * date. Items come from the shared CalendarioUI.itemCache, and each item's IsVisible flag is state
 * shared between cells: a list takes only items not yet flagged, flags them, and updateCell clears
 * the flag once an item's date leaves the view. When loaded, the list finds its scheduler, window
 * and bar manager, hooks interval changes, bar clicks, focus loss and double clicks through weak
 * events, and fills itself for the current visible interval.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Scheduling;
using DevExpress.Xpf.Scheduling.VisualData;
using Entity;
using Entity.Calendario;
using Entity.Enumerators;
using Util.Extensions;
using System.ComponentModel;
using System.Linq;

namespace MibeVio.Financeiro.CalendarioContaUIs
{
    public class ContasList : ListBox
    {
        public ContasList()
        {
            if ( DesignerProperties.GetIsInDesignMode(this)) { return; }

            Loaded += ContasList_Loaded;
        }                

        private CellViewModel context;
        /// <summary>
        /// These start as new empty objects and are replaced in ContasList_Loaded with the
        /// scheduler, window, bar manager and status item found in the visual tree.
        /// </summary>
        private SchedulerControl Calendar = new SchedulerControl();
        private Window CalendarioConta = new Window();
        private BarManager Ribbon = new BarManager();
        private BarStaticItem bStatus = new BarStaticItem();
        private List<ContaPagarReceberCalendario> contasSource = new List<ContaPagarReceberCalendario>();

        public void recalculeText()
        {
            context = this.DataContext as CellViewModel;

            if (context != null && context.Resource != null)
            {
                // Only items on this date that no list has flagged yet are taken. Flagging them
                // below stops another recalculation from taking them again until updateCell
                // releases them.
                contasSource = CalendarioUI.itemCache.ItemList.Where(i => i.Data.Equals(context.Interval.Start) && !i.IsVisible).ToList();

                // On an empty match ItemsSource is kept only while it still holds this day's items.
                if (contasSource.Count.isGreaterThanZero())
                {
                    this.ItemsSource = contasSource;

                    foreach (ContaPagarReceberCalendario ip in contasSource)
                    {
                        ip.IsVisible = true;
                    }
                }
                else if (this.ItemsSource is IEnumerable<ContaPagarReceberCalendario> atual && atual.Any(i => !i.Data.Equals(context.Interval.Start)))
                {
                    this.ItemsSource = null;
                }
            }            
        }

        private void Calendar_VisibleIntervalsChanged(object sender, VisibleIntervalsChangedEventArgs e)
        {
            updateCell(e.VisibleDates);
        }

        public void updateCell(IEnumerable<DateTime> visibleDatesRange)
        {
            context = this.DataContext as CellViewModel;

            List<DateTime> visibleDates = new List<DateTime>(visibleDatesRange);

            // Releasing items whose date left the visible range lets them be taken again when
            // their date scrolls back into view.
            foreach (ContaPagarReceberCalendario ip in CalendarioUI.itemCache.ItemList.Where(i => !visibleDates.Contains(i.Data) && i.IsVisible))
            {
                ip.IsVisible = false;
            }
            
            // Only a cell whose start date is among the visible dates refills. Any other cell is
            // emptied.
            if (visibleDates.Exists(i => i == context.Interval.Start))
            {
                recalculeText();
            }
            else
            {
                this.ItemsSource = null;
            }
        }

        private void ContasList_Loaded(object sender, RoutedEventArgs e)
        {
            Calendar = SchedulerControl.GetScheduler(this);
            CalendarioConta = Window.GetWindow(this);
            // The window's element named barManager is passed to GetBarManager, and the first item
            // of its Items becomes the status item that shows errors from double clicks.
            Ribbon = BarManager.GetBarManager(CalendarioConta.FindName("barManager") as BarManager);
            bStatus = (BarStaticItem)Ribbon.Items.First();

            if (Calendar != null)
            {
                // Weak handlers keep the scheduler and bar manager from holding this list alive
                // after its cell is discarded.
                WeakEventManager<SchedulerControl, VisibleIntervalsChangedEventArgs>.AddHandler(Calendar, "VisibleIntervalsChanged", Calendar_VisibleIntervalsChanged);
                // The bar manager's ItemClick fires for any bar item, so every bar click refreshes
                // the list.
                WeakEventManager<BarManager, DevExpress.Xpf.Bars.ItemClickEventArgs>.AddHandler(Ribbon, "ItemClick", Button_ItemClick);
                WeakEventManager<ListBox, RoutedEventArgs>.AddHandler(this, "LostFocus", ListBox_LostFocus);
                WeakEventManager<ListBox, MouseButtonEventArgs>.AddHandler(this, "MouseDoubleClick", ContasList_MouseDoubleClick);

                updateCell(CalendarioUI.currentVisibleInterval);
            }
        }

        private void Button_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) /* Botão Atualizar */
        {
            this.ItemsSource = null;
            updateCell(CalendarioUI.currentVisibleInterval);
        }

        private void ListBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Clearing the selection on focus loss means a double click only opens an item
            // selected since the list last had focus.
            this.SelectedItem = null;
        }

        private void ContasList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (this.SelectedItem != null)
                {
                    ContaPagarReceberCalendario eCalendario = this.SelectedItem as ContaPagarReceberCalendario;

                    CalendarioUIDetalhe calendarioUIDetalhe = new CalendarioUIDetalhe(eCalendario);
                    // ShowDialog blocks until the detail window closes. Exceptions from creating
                    // or showing it go to the status item.
                    calendarioUIDetalhe.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
    }
}
