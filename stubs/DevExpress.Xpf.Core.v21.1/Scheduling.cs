// Stand-in for DevExpress WPF v21.1 scheduler (DevExpress is not served by any registry): the scheduler keeps its
// views and active view, raising ActiveViewChanged; nothing of its own is drawn.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;

namespace DevExpress.Xpf.Core
{
    public class ValueChangedEventArgs<T> : RoutedEventArgs
    {
        public ValueChangedEventArgs(T newValue) { NewValue = newValue; }
        public T NewValue { get; }
    }
}

namespace DevExpress.Xpf.Scheduling.VisualData
{
    /// <summary>What a scheduler cell shows: its time interval and resource (the DataContext of cell templates).</summary>
    public class CellViewModel
    {
        public DateTimeRange Interval { get; }
        public object Resource { get; }
    }
}

namespace DevExpress.Xpf.Scheduling
{
    public class ViewBase : FrameworkContentElement
    {
    }

    public class MonthView : ViewBase
    {
    }

    public class PopupMenuShowingEventArgs : RoutedEventArgs
    {
        public object Menu { get; }
    }

    public class VisibleIntervalsChangedEventArgs : RoutedEventArgs
    {
        public VisibleIntervalsChangedEventArgs(IList<DateTimeRange> visibleIntervals) { VisibleIntervals = visibleIntervals; }
        public IList<DateTimeRange> VisibleIntervals { get; }

        /// <summary>Every day that the visible intervals cover.</summary>
        public IEnumerable<DateTime> VisibleDates
        {
            get
            {
                foreach (DateTimeRange r in VisibleIntervals)
                    for (DateTime d = r.Start.Date; d < r.End; d = d.AddDays(1)) yield return d;
            }
        }
    }

    [ContentProperty(nameof(Views))]
    public class SchedulerControl : Control
    {
        public ObservableCollection<ViewBase> Views { get; } = new ObservableCollection<ViewBase>();

        ViewBase activeView;

        public ViewBase ActiveView
        {
            get => activeView ?? (Views.Count > 0 ? Views[0] : null);
            set
            {
                ViewBase old = ActiveView;
                activeView = value;
                if (!Equals(old, value)) ActiveViewChanged?.Invoke(this, new ValueChangedEventArgs<ViewBase>(value));
            }
        }

        public event EventHandler<ValueChangedEventArgs<ViewBase>> ActiveViewChanged;

        List<DateTimeRange> visibleIntervals = new List<DateTimeRange>();

        /// <summary>The date ranges on show; setting them raises VisibleIntervalsChanged.</summary>
        public IList<DateTimeRange> VisibleIntervals
        {
            get => visibleIntervals;
            set
            {
                visibleIntervals = new List<DateTimeRange>(value);
                VisibleIntervalsChanged?.Invoke(this, new VisibleIntervalsChangedEventArgs(visibleIntervals));
            }
        }

        /// <summary>Re-reads the appointments; the stand-in keeps none.</summary>
        public void RefreshData() { }

        /// <summary>The scheduler that an element belongs to: the element itself or the nearest one above it.</summary>
        public static SchedulerControl GetScheduler(DependencyObject d)
        {
            for (; d != null; d = LogicalTreeHelper.GetParent(d) ?? (d is System.Windows.Media.Visual ? System.Windows.Media.VisualTreeHelper.GetParent(d) : null))
                if (d is SchedulerControl s) return s;
            return null;
        }
        public event EventHandler<PopupMenuShowingEventArgs> PopupMenuShowing;
        public event EventHandler<VisibleIntervalsChangedEventArgs> VisibleIntervalsChanged;
    }

    public class DateNavigationPanel : Control
    {
        public static readonly DependencyProperty SchedulerProperty = Dp.Reg<DateNavigationPanel, SchedulerControl>(nameof(Scheduler));
        public SchedulerControl Scheduler { get => (SchedulerControl)GetValue(SchedulerProperty); set => SetValue(SchedulerProperty, value); }
    }
}
