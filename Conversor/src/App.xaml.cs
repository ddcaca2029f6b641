/*
 * Starts the WPF app by showing a login dialog first and opening the main window only after a
 * successful login. It also offers helpers to read the product version and to let the dispatcher
 * work through queued items.
 */
using DevExpress.Xpf.Core;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;

namespace Conversor
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    /// 
    public partial class App : Application
    {

        void App_Startup(object sender, StartupEventArgs e)
        {
            // The login dialog is the only window at this point, so without explicit shutdown,
            // closing it would end the app before the main window opens.
            ShutdownMode = ShutdownMode.OnExplicitShutdown;
            ApplicationThemeHelper.UpdateApplicationThemeName();

            using (var loginUI = new LoginUI())
            {
                if (loginUI.ShowDialog() == true)
                {
                    // After login, return to normal behaviour so closing the main window ends the
                    // app.
                    ShutdownMode = ShutdownMode.OnLastWindowClose;
                    var mainForm = new ConversorUI();
                    mainForm.Show();
                }
                else
                {
                    // Needed because the explicit mode set above keeps the app alive after the
                    // dialog closes.
                    Application.Current.Shutdown();
                }
            }
        }

        public static string Version
        {
            get
            {
                // Informações sobre a versão do programa
                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                // The version comes from the file version resource of the running assembly's file
                // on disk.
                FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(assembly.Location);
                string version = fileVersion.ProductVersion;
                return version;
            }
        }

        void OnAppStartup_UpdateThemeName(object sender, StartupEventArgs e)
        {
            DevExpress.Xpf.Core.ApplicationThemeHelper.UpdateApplicationThemeName();
        }

        public static void DoEvents()
        {
            // The synchronous Invoke at Background priority returns only after queued work of
            // higher priority has run.
            try
            {
                // Lets pending messages be processed on the UI thread.
                Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate
                {
                }));
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
