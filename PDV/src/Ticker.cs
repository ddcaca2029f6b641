/*
 * Raises a change notification for Now every second on the UI dispatcher, so bound displays
 * refresh; Now returns the current time on each read.
 */
using System;

namespace PDV
{
    public class Ticker : DevExpress.Mvvm.BindableBase
    {
        public Ticker()
        {
            var timer = new System.Windows.Threading.DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 1);
            timer.Tick += Timer_Tick;
            timer.Start();
        }

        void Timer_Tick(object sender, EventArgs e)
        {
            RaisePropertyChanged("Now");
        }

        public DateTime Now { get { return DateTime.Now; } }
    }

}
