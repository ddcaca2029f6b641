/*
 * Runs the update check as a Windows service. OnStart arms a repeating System.Timers.Timer and,
 * when CommonMessageConstant.ARG_START_CHECK_UPDATE is among the start arguments, also starts one
 * check on a pool thread. Both paths call checkUpdates, whose lock stops a tick and the startup
 * check from running the download at the same time.
 */
using System;
using System.Linq;
using System.ServiceProcess;
using System.Timers;
using ConstantManager.Messages;
using UpdateService.BLL;

namespace UpdateService
{
    /// <summary>
    /// The MibeVioUpdater service: every UpdateServiceBLL.timerHours hours it downloads and
    /// installs the updates the web service names; started with "-w" it checks at once as well.
    /// </summary>
    public class MibeVioUpdaterService : ServiceBase
    {
        private Timer timer;
        private readonly object locker = new object();

        public MibeVioUpdaterService()
        {
            ServiceName = Util.Tool.MibevioUpdaterNameService;
        }

        protected override void OnStart(string[] args)
        {
            timer = new Timer(TimeSpan.FromHours(UpdateServiceBLL.timerHours).TotalMilliseconds);
            timer.Elapsed += (sender, e) => checkUpdates();
            timer.Start();

            if (args.Contains(CommonMessageConstant.ARG_START_CHECK_UPDATE))
                System.Threading.Tasks.Task.Run(() => checkUpdates());
        }

        protected override void OnStop()
        {
            timer?.Stop();
        }

        private void checkUpdates()
        {
            lock (locker)
            {
                try
                {
                    UpdateServiceBLL.checkDownloadAndExtractUpdateFiles(EventLog);
                }
                catch (Exception ex)
                {
                    // Any failure is written to the service's event log and swallowed, so the
                    // timer keeps firing and the next tick tries again.
                    EventLog.WriteEntry(Utilitaries.getExceptionCustomMessage(ex), System.Diagnostics.EventLogEntryType.Error, UpdateServiceBLL.EventID);
                }
            }
        }
    }
}
