/*
 * Restarts a WPF dispatcher timer; stopping first resets the countdown to a full interval.
 */
using System.Windows.Threading;

namespace Util.Extensions
{
    public static class DispatcherTimerExtension
    {
        public static void restart(this DispatcherTimer timer)
        {
            try
            {
                timer.Stop();
                timer.Start();
            }catch (System.Exception)
            {
                throw;
            }
        }
    }
}
