using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using DevExpress.Xpf.Core;
using Entity;
using Util.Exceptions;
using Util.Extensions;

namespace Gourmet
{
    /// <summary>
    /// Start of Gourmet.exe (the restaurant program): it opens Principal, which shows the login, and holds the
    /// helpers that the screens call as App.*.
    /// </summary>
    public partial class App : Application
    {
        private void App_Startup(object sender, StartupEventArgs e)
        {
            // A login handed on by MibeVio ("-l loja|funcionario") is taken before any window opens.
            BLL.CommonBLL.handleArguments(e.Args);
            ApplicationThemeHelper.ApplicationThemeName = Theme.HybridApp.Name;
            ApplicationThemeHelper.UpdateApplicationThemeName();
            MibeVio.App.checkReadyUpdateToInstall();

            ShutdownMode = ShutdownMode.OnLastWindowClose;
            new Principal().Show();
        }

        public static string Version
        {
            get
            {
                FileVersionInfo info = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                return info.FileMajorPart + "." + info.FileMinorPart + "." + info.FileBuildPart;
            }
        }

        /// <summary>Version plus the file's Comments field, e.g. "2.5.10 [comments]".</summary>
        public static string Version_CodeName
            => Version + " [" + FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).Comments + "]";

        /// <summary>Database version of the MibeVio.exe beside this program; throws ExceptionFP when it is missing.</summary>
        public static int VersionMibeVio
        {
            get
            {
                string file = AppDomain.CurrentDomain.BaseDirectory + "MibeVio.exe";
                if (!System.IO.File.Exists(file))
                    throw new ExceptionFP("Não foi possível localizar o executável do MibeVio, entre em contato com o suporte");
                return FileVersionInfo.GetVersionInfo(file).FilePrivatePart;
            }
        }

        /// <summary>Lets queued layout and rendering run, so a label change paints during long work.</summary>
        public static void DoEvents() => Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));

        /// <summary>Any failure of the update check or of the login check is shown and ends the program.</summary>
        public static void valCurrentUserActive()
        {
            try
            {
                MibeVio.App.checkForAutoUpdate();
                BLL.Usuarios_AtivosBLL.valCurrentLogin(Keys.TIPO.GOURMET);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
                if (!Environment.HasShutdownStarted)
                    Current.Shutdown();
            }
        }

        /// <summary>Empty or null text gives 0; other text is parsed with the current culture.</summary>
        public static decimal getDecimalTextBox(string txt) => string.IsNullOrEmpty(txt) ? decimal.Zero : decimal.Parse(txt);

        public static List<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
            => Venda_RapidaUI_SelectedItem.FindVisualChildren<T>(depObj);

        /// <summary>
        /// Same order as the screens' own changeTheme: the default styles first, then the theme's file, whose
        /// keys override them.
        /// </summary>
        public static void changeTheme(ResourceDictionary resources, Entity.Enumerators.Theme theme)
        {
            const string styles = "pack://application:,,,/Gourmet;component/Resources/styles/";
            resources.MergedDictionaries.Clear();
            resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri(styles + "PDV_Default.xaml", UriKind.RelativeOrAbsolute) });
            resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri(styles + Common.getThemeFileName(theme), UriKind.RelativeOrAbsolute) });
        }

        /// <summary>Shows the splash screen (when show is set and none is open) with the given state.</summary>
        public static void setSplashScreen(string state, bool show)
        {
            if (show && !DXSplashScreen.IsActive)
                DXSplashScreen.Show<MibeVio.SplashScreen_View>();
            DXSplashScreen.SetState(state);
        }

        public static void hideSplashScreen()
        {
            if (DXSplashScreen.IsActive)
                DXSplashScreen.Close();
        }

        /// <summary>
        /// Gives every SimpleButton under root the system button size of the Gourmet config, once: returns true
        /// when the buttons are resized (or were already), false while the size is not set.
        /// </summary>
        public static bool resizeSimpleButtons(DependencyObject root, bool buttonResized)
        {
            int size = Login.get.Gourmet.TamanhoBotoesSistema;
            if (buttonResized || size == 0)
                return buttonResized;
            foreach (SimpleButton button in FindVisualChildren<SimpleButton>(root))
                button.Height = size;
            return true;
        }
    }
}
