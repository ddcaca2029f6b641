/*
 * Keeps the backup program to a single running instance per machine, sets the DevExpress theme
 * when startup is allowed, and provides two static helpers for the rest of the program. A named
 * mutex is held for the life of the process, so later launches find it taken and shut down. The
 * helpers let long UI-thread work pump pending rendering, and read the build number from the
 * executable's version resource.
 */
using DevExpress.Xpf.Core;
using System;
using System.Windows;

namespace ProgramaBackup
{
    public partial class App : Application
    {
        /// <summary>
        /// The name is visible across processes, so a second launch opens the same mutex; initial
        /// ownership is granted only if no process had created it yet.
        /// </summary>
        private static System.Threading.Mutex mutex = new System.Threading.Mutex(true, "BACKUP_SINGLE_STANCE");
        [STAThread]
        void App_Startup(object sender, StartupEventArgs e)
        {
            bool acquired;
            try
            {
                // Waits up to two seconds so an instance that is just closing can release the
                // mutex in time; false means another instance still holds it.
                acquired = mutex.WaitOne(TimeSpan.FromSeconds(2), true);
            }
            catch (System.Threading.AbandonedMutexException)
            {
                // The previous owner exited without releasing it; ownership passes to this instance.
                acquired = true;
            }
            if (acquired)
            {
                ApplicationThemeHelper.UpdateApplicationThemeName();
            }
            else
            {
                // Close the application if an instance is already running.
                System.Windows.MessageBox.Show("Uma instância do Backup E-Trade já está em execução no momento.");
                App.Current.Shutdown();
            }
        }


        public static void DoEvents()
        {
            try
            {
                // Invoke blocks until the empty delegate runs at Background priority, which is
                // after queued higher-priority work such as rendering and input.
                App.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background,
                   new Action(delegate { }));
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static int VersionBuildPart
        {


            get
            {
                System.Reflection.Assembly executingAssemblyInfo = System.Reflection.Assembly.GetExecutingAssembly();
                System.Diagnostics.FileVersionInfo version = System.Diagnostics.FileVersionInfo.GetVersionInfo(executingAssemblyInfo.Location);

                int _versao =  version.ProductBuildPart;

                return _versao;          
            }
        }
    }
}
