/*
 * Starts the updater's WPF application. It reads the command-line arguments for auto mode and a
 * list of processes, opens the main window with them, and saves the theme on exit. Static helpers
 * report this assembly's version and another executable's build number. Others keep the UI
 * responsive with DoEvents, or install the updater Windows service after the user agrees.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;

using System.ServiceProcess;
using System.Linq;
using System.Runtime.Remoting;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using System.Threading;
using Util.Exceptions;
using Util;
using Entity;
using System.Data.Common;

namespace UpdateAutomatic
{
   public partial class App : Application
    {

        /// <summary>
        /// Both fields are set by checkAutoUpdateArgs before the main window is built, and are
        /// passed into its constructor.
        /// </summary>
        List<string> openProcesses = new List<string>();
        bool autoUpdate = false;

        /// <summary>
        /// Any exception during startup is shown in a message box and then shuts the application
        /// down.
        /// </summary>
        protected void OnStartup(object sender, StartupEventArgs e)
        {
            try
            {
                ApplicationThemeHelper.UpdateApplicationThemeName();
                checkAutoUpdateArgs(e.Args);

                UpdateAutomaticUI frm = new UpdateAutomaticUI(autoUpdate, openProcesses);
                frm.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
                App.Current.Shutdown();
            }
            
            
        }

        void checkAutoUpdateArgs(string[] args)
        {
            if (args.Contains("-a"))
            {
                int argPos = Array.IndexOf(args, "-a");
                // Contains has already found "-a", so argPos is never -1 here and autoUpdate
                // becomes true.
                autoUpdate = !argPos.Equals(-1);

                // The argument after "-a" is a pipe-separated list. For example, "-a" "p1|p2"
                // gives [p1, p2]; when "-a" is the last argument, the list is empty.
                openProcesses = args.Length > argPos + 1 ? args[argPos + 1].Split('|').ToList() : new List<string>();
            }
        }


        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);
            ApplicationThemeHelper.SaveApplicationThemeName();
        }

        void OnAppStartup_UpdateThemeName(object sender, StartupEventArgs e)
        {
            DevExpress.Xpf.Core.ApplicationThemeHelper.UpdateApplicationThemeName();
        }

        public static void DoEvents()
        {
            try
            {
                // Invoke queues an empty delegate at Background priority and waits for it to run.
                // It returns only after work of higher priority, such as input and rendering, has
                // run, which lets the UI refresh during long tasks on the UI thread.
                Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate { }));
            }
            catch
            {
                throw;
            }
        }

        public static string Version
        {
            get
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
                string version = fileVersionInfo.FileMajorPart.ToString() + "." +
                                 fileVersionInfo.FileMinorPart.ToString();

                return version;
            }
        }
        public static int VersionMibeVio
        {
            get
            {
                string exePath = AppDomain.CurrentDomain.BaseDirectory + "MibeVio.exe";
                if (File.Exists(exePath))
                {
                    
                    FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(exePath);
                    return fileVersionInfo.FilePrivatePart;
                }
                else throw new ExceptionFP("Não foi possível localizar o executável do MibeVio, entre em contato com o suporte");
            }
        }
        public static bool installUpdaterServiceIfNotInstalled()
        {
            try
            {
                // The service is detected by its name, MibeVioUpdater; if it is present the prompt
                // is skipped and true is returned.
                var service = ServiceController.GetServices().ToList().Where(i => i.ServiceName.Equals("MibeVioUpdater")).FirstOrDefault();
                if (service == null)
                {
                    // The user must accept responsibility for database backups before the service
                    // is installed.
                    if (MessageBox.Show("Ao inicializar o atualizador automático o usuário deve estar ciente da importância de efetuar regularmente o backup do banco de dados.\nÉ de sua total responsabilidade a geração e manutenção dos arquivos de backup.\n\nDeseja continuar?", "Deseja instalar o Atualizador Automático?", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        string exePath = AppDomain.CurrentDomain.BaseDirectory + "UpdateService.exe";
                        // The installer is started with "-i" and is not waited on. After a fixed
                        // three-second pause the method returns true without checking that
                        // installation succeeded.
                        Process.Start(exePath, "-i");

                        Thread.Sleep(3000);
                        return true;
                    }
                    else return false;
                }
                else return true;
            }
            catch (Exception)
            {
                throw;
            }
        }



    }
}
