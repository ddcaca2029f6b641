/*
 * Starts the PDV and holds shared helpers for its windows. App_Startup reads the command-line
 * arguments, starts the JIT startup profile, applies the DevExpress theme and checks for a
 * downloaded MibeVio update. It may then switch WPF to software rendering and, unless several
 * instances are allowed, waits on a named mutex so that a second PDV shows a tray notice and
 * exits. Last, it shows the Principal window. The static members give version numbers read from
 * file versions, a dispatcher pump that repaints during long work, a login check that shuts the
 * application down on failure, and parsers that turn empty text into zero or a 1900-01-01 date.
 */
using BLL;
using BLL.Configs;
using MibeVio;
using Util;
using Util.Exceptions;
using System;
using System.Drawing;
using System.Runtime;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Resources;
using System.Windows.Threading;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using Entity;
using DevExpress.Xpf.Core;
using Point = System.Windows.Point;
using System.Diagnostics;
using System.Reflection;
using DevExpress.Xpf.Grid;
using System.Windows.Controls;
using System.Threading;
using DevExpress.Xpf.Editors;
using Util.Extensions;

namespace PDV {
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application {

        /// <summary>
        /// Created already owned, under a fixed name shared by every PDV process. When another
        /// process made it first, this process gets no ownership and must wait for it in
        /// App_Startup.
        /// </summary>
        public static Mutex mutex = new Mutex(true, "PDV_SINGLE_STANCE");

        [STAThread]
        private void App_Startup(object sender, StartupEventArgs e) {

            BLL.CommonBLL.handleArguments(e.Args, "");

            // carrega o perfil de otimização (tempo de inicialização e abertura de janela)
            ProfileOptimization.SetProfileRoot(AppDomain.CurrentDomain.BaseDirectory);
            // Multicore JIT: the methods compiled in this run are recorded to StartupPdv.Profile
            // in the application folder, and on later starts they are compiled ahead of time.
            ProfileOptimization.StartProfile("StartupPdv.Profile");

            NotifyIcon notifyIcon = new NotifyIcon();

            // aplica o tema
            updateTheme();

            // verifica se existe atualização pendente para o sistema MibeVio (Já baixada)
            MibeVio.App.checkReadyUpdateToInstall();

            // When set, WPF draws without the graphics card for the whole process; it is set
            // before any window is shown.
            if (Venda_Rapida_PDV_ConfigBLL.getForcarRenderizacaoPadrao()) {
                RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;
            }

            if (!Venda_Rapida_PDV_ConfigBLL.getMultiplas_Intancias())
            {
                bool acquired;
                try {
                    // Waits up to two seconds for another PDV to release the mutex. If this
                    // process created it, the wait succeeds at once, because the owning thread can
                    // enter a mutex again.
                    acquired = mutex.WaitOne(TimeSpan.FromSeconds(2), true);
                } catch (AbandonedMutexException) {
                    // The previous owner exited without releasing it; ownership passes to this instance.
                    acquired = true;
                }
                if (!acquired)
                {

                    StreamResourceInfo iconStream = Application.GetResourceStream(new Uri("pack://application:,,,/PDV;component/pdv.ico"));

                    notifyIcon.Icon = new Icon(iconStream.Stream);
                    notifyIcon.Visible = true;
                    notifyIcon.ShowBalloonTip(3000, "Atenção", "Uma instância do PDV já está em execução no momento.", ToolTipIcon.Info);
                    // The balloon lasts three seconds and the thread sleeps for the same time, so
                    // the notice is seen before the process ends.
                    System.Threading.Thread.Sleep(3000);


                    notifyIcon.Dispose();
                    // Ends the process with exit code 0; nothing after this runs.
                    Environment.Exit(0);
                }
            }

            // OnLastWindowClose keeps the application alive until its last window closes.
            // Principal's Dispose is empty, so leaving the using block does not close the window.
            using (Principal principal = new Principal()) {
                this.ShutdownMode = ShutdownMode.OnLastWindowClose;
                principal.Show();
            }
        }

        private async void updateTheme()
        {
            DevExpress.Xpf.Core.ApplicationThemeHelper.ApplicationThemeName = DevExpress.Xpf.Core.Theme.HybridApp.Name;
            DevExpress.Xpf.Core.ApplicationThemeHelper.UpdateApplicationThemeName();
            DevExpress.Xpf.Core.ThemeManager.PreloadThemeResource(DevExpress.Xpf.Core.Theme.HybridApp.Name, exactMatch: false);
        }

        public static void DoEvents() {
            // Invoking an empty delegate at Background priority blocks until the dispatcher has
            // run all queued work of higher priority, such as layout and rendering. A label
            // changed just before is therefore painted while the caller keeps the UI thread busy.
            Current.Dispatcher.Invoke(
                DispatcherPriority.Background,
                 new Action(delegate { })
             );
        }

        public static void valCurrentUserActive() {
            try {
                // Runs the automatic-update check before the login check; an exception from either
                // one is shown and ends the application.
                MibeVio.App.checkForAutoUpdate();
                BLL.Usuarios_AtivosBLL.valCurrentLogin(Entity.Keys.TIPO.PDV);
            }
            catch (Exception ex) {

                MessageBox.Show(ex.getExceptionMessage());

                // Skips Shutdown when the process is already closing.
                if (!Environment.HasShutdownStarted) {
                    Current.Shutdown();
                }

            }

        }

        public static string Version {
            get {
                Assembly assembly = Assembly.GetExecutingAssembly();
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
                string version = fileVersionInfo.FileMajorPart.ToString() + "." + fileVersionInfo.FileMinorPart.ToString() + "." + fileVersionInfo.FileBuildPart.ToString();
                return version;
            }
        }

        public static string Version_CodeName {
            get {
                Assembly assembly = Assembly.GetExecutingAssembly();
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
                string version = fileVersionInfo.FileMajorPart.ToString() + "." + fileVersionInfo.FileMinorPart.ToString() + "." + fileVersionInfo.FileBuildPart.ToString();
                // Same text followed by the file version's Comments field in brackets: with
                // Comments "name" it gives "3.2.15 [name]".
                return version + " [" + fileVersionInfo.Comments + "]";
            }
        }

        public static int VersionDataBase {
            get {
                Assembly assembly = Assembly.GetExecutingAssembly();
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
                // The fourth (private) part of the file version is returned as the database
                // version, e.g. 120 for 3.2.15.120.
                int version = fileVersionInfo.FilePrivatePart;
                return version;
            }
        }

        public static string getTagComboBox(System.Windows.Controls.ComboBox cb) {
            // SelectedItem must be a ComboBoxItem or null, because any other item type makes the
            // cast throw. Nothing selected, or an item with no Tag, gives an empty string.
            System.Windows.Controls.ComboBoxItem itemLook = (System.Windows.Controls.ComboBoxItem)cb.SelectedItem;
            string result = String.Empty;
            if (itemLook != null)
                result = itemLook.Tag != null ? itemLook.Tag.ToString() : String.Empty;

            return result;
        }

        public static decimal getDecimalTextBox(string txt) {
            // Null or empty text gives 0. Other text is parsed with the current culture and throws
            // FormatException when it is not a number.
            return string.IsNullOrEmpty(txt) ? decimal.Zero : decimal.Parse(txt.ToString());
        }

        /// <summary>
        /// Recebe a string como objeto ja que venho de contextos diferentes por vez
        /// </summary>
        /// <param name="txt"></param>
        /// <returns></returns>
        public static int getIntTextBox(object txt) {
            // Null, or a value whose text is empty, gives 0. Otherwise int.Parse throws on text
            // that is not an integer or is out of range.
            if (txt != null) {
                return string.IsNullOrEmpty(txt.ToString()) ? 0 : int.Parse(txt.ToString());
            }

            return 0;

        }


        public static short getShortTextBox(string txt) {
            // Empty gives 0; values outside -32768..32767 make Int16.Parse throw
            // OverflowException.
            return string.IsNullOrEmpty(txt) ? (short)0 : Int16.Parse(txt.ToString());
        }

        public static DateTime getDateTimeEdit(string data) {
            // Strips the mask's "/" and "_" characters, so an untouched mask such as "__/__/____"
            // counts as empty and yields 1900-01-01, the same sentinel Principal uses for "not
            // set". data must not be null.
            return string.IsNullOrEmpty(data.Replace("/", String.Empty).Replace("_", String.Empty)) ? new DateTime(1900, 1, 1) : DateTime.Parse(data);
        }

        public static int VersionMibeVio {
            get {
                // Reads MibeVio.exe from the application folder and throws ExceptionFP when it is
                // not there.
                string fileDirectory = System.AppDomain.CurrentDomain.BaseDirectory + "MibeVio.exe";
                if (System.IO.File.Exists(fileDirectory)) {
                    FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(fileDirectory);
                    // The fourth part of MibeVio.exe's file version, e.g. 45 for 1.0.0.45.
                    int version = fileVersionInfo.FilePrivatePart;
                    return version;
                }
                else throw new ExceptionFP("Não foi possível localizar o executável do MibeVio, entre em contato com o suporte");
            }
        }
    }
}
