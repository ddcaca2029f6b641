/*
 * The WPF application class: it applies the saved theme at startup, exposes the product build
 * number, and offers DoEvents so long synchronous work on the UI thread can let pending rendering
 * happen first.
 */
using DevExpress.Xpf.Core;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;

namespace UtilitarioBD
{
    public partial class App : Application
    {
        private void App_Startup(object sender, StartupEventArgs e)
        {
            ApplicationThemeHelper.UpdateApplicationThemeName();
        }

        public static int VersionBuildPart
        {
            get
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                System.Diagnostics.FileVersionInfo fileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(assembly.Location);
                return fileVersionInfo.ProductBuildPart;
            }
        }

        private void OnAppStartup_UpdateThemeName(object sender, StartupEventArgs e)
        {
            ApplicationThemeHelper.UpdateApplicationThemeName();
        }

        public static void DoEvents()
        {
            try
            {
                // A synchronous Invoke of an empty delegate at Background priority returns only
                // after the dispatcher has handled higher-priority queued work such as layout and
                // rendering.
                Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
