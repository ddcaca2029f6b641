/*
 * Sets up application-wide behavior. On startup it applies the DevExpress VS2019Light theme and
 * preloads its resources. It also exposes the running assembly's file version and a helper that
 * lets the dispatcher run pending background work.
 */
using System;
using System.Windows;

namespace ImportarArquivoTexto
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Calls updateTheme without awaiting it, so startup goes on while the theme resources
        /// preload.
        /// </summary>
        private void App_Startup(object sender, StartupEventArgs e)
        {
            updateTheme();
        }

        private async void updateTheme()
        {
            // The theme name must be set before UpdateApplicationThemeName applies it; the preload
            // then loads that theme's resources asynchronously.
            DevExpress.Xpf.Core.ApplicationThemeHelper.ApplicationThemeName = DevExpress.Xpf.Core.Theme.VS2019Light.Name;
            DevExpress.Xpf.Core.ApplicationThemeHelper.UpdateApplicationThemeName();
            await DevExpress.Xpf.Core.ThemeManager.PreloadThemeResourceAsync(DevExpress.Xpf.Core.Theme.VS2019Light.Name);
        }

        public static string Version
        {
            get
            {
                var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                var fileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(assembly.Location);
                // Builds major.minor.build from the file version, e.g. 2.5.13; the revision part
                // is left out.
                var versao = fileVersionInfo.FileMajorPart.ToString() + "." + fileVersionInfo.FileMinorPart.ToString() + "." + fileVersionInfo.FileBuildPart.ToString();
                return versao;
            }
        }

        public static void DoEvents()
        {
            try
            {
                // Invoking an empty delegate synchronously at Background priority returns only
                // after queued work of higher priority has run.
                System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate { }));
            }
            catch
            {
                throw;
            }
        }
    }
}
