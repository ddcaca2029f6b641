/*
 * Starts the WPF application through a login gate and provides static helpers that other code
 * calls. App_Startup keeps the process alive with explicit shutdown while the login dialog runs.
 * It applies a default theme and checks for a pending update before login. Only after a successful
 * login does it switch to closing on the last window, apply the user's theme and open Principal.
 * The valCurrentUserActive overloads recheck the session on demand; on failure they show the
 * message, request shutdown and rethrow. The colour and brush getters read the logged-in user's
 * settings through Login.get and fall back to literal values, while the remaining helpers parse
 * text, drive the splash screen, build windows and walk the visual tree.
 */
using BLL;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.WindowsUI;
using Entity;
using static Entity.Keys;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.Remoting.Contexts;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Util;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Any exception thrown here, including one from the update check, escapes the handler
        /// before the login dialog is shown.
        /// </summary>
        private void App_Startup(object sender, StartupEventArgs e)
        {
            CommonBLL.handleArguments(e.Args); //Recupera Logins possíveis pelos argumentos
            // With the default mode, closing the login dialog would end the application before
            // Principal could be opened, because at that point it is the only window.
            ShutdownMode = ShutdownMode.OnExplicitShutdown;
            // Multicore JIT: the profile file is written to the application folder, and on later
            // starts the methods it lists are compiled in the background to shorten startup.
            System.Runtime.ProfileOptimization.SetProfileRoot(AppDomain.CurrentDomain.BaseDirectory);
            System.Runtime.ProfileOptimization.StartProfile("StartupMibevio.Profile");

            // A fixed theme is applied before login so the login dialog is themed; updateTheme
            // replaces it with the user's own theme after a successful login.
            ApplicationThemeHelper.ApplicationThemeName = "VS2019Light";
            ApplicationThemeHelper.UpdateApplicationThemeName();

            // New threads default to this thread's culture, so background work formats and parses
            // numbers and dates the same way as the UI thread.
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.CurrentCulture;


            // If this launches the external update executable, startup still continues to the
            // login dialog, because callAutoUpdate returns after starting the process.
            checkReadyUpdateToInstall();//Verifica se existe atualização pendente para instalar

            using (LoginUI login = new LoginUI(Keys.TIPO.NONE))
            {
                // Only an explicit true result proceeds; false or null goes to the exit branch.
                bool? result = login.ShowDialog();

                if (result == true)
                {
                    // From here on, closing the last open window ends the application.
                    ShutdownMode = ShutdownMode.OnLastWindowClose;
                    // updateTheme is async void and is not awaited, so Principal is created and
                    // shown while the theme resources may still be preloading.
                    updateTheme(); //Atualiza Tema

                    Principal principal = new Principal();
                    principal.Show();
                }
                else
                {
                    // Shutdown is still explicit at this point, so without this call the process
                    // would stay alive with no windows; Environment.Exit is skipped if shutdown is
                    // already under way.
                    if(!Environment.HasShutdownStarted)
                        Environment.Exit(0);
                }
            }
        }

        private async void updateTheme()
        {
            // Login.get.User is dereferenced without a null check, so a user must be loaded by the
            // time login succeeds; unlike the colour getters, there is no fallback.
            ApplicationThemeHelper.ApplicationThemeName = Login.get.User.getTheme();
            ApplicationThemeHelper.UpdateApplicationThemeName();

            await ThemeManager.PreloadThemeResourceAsync(Login.get.User.getTheme());
        }

        /// <summary>
        /// Checa se existem atualizações e se não for iniciar
        /// Essa lógica serve apenas para atualizações de BUILD do Mibevio
        /// </summary>
        ///
        public static void checkReadyUpdateToInstall()
        {
            try
            {
                // When update files are ready, the external executable is launched; if it is
                // missing, the exception reaches the caller, and at startup that aborts
                // App_Startup.
                if(UpdateService.BLL.UpdateServiceBLL.hasUpdaterFilesReadyToInstall())
                    callAutoUpdate();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Checa se existem atualizações e se não for iniciar
        /// Código para verificar se esta atualizado
        /// /// </summary>
        public static void checkForAutoUpdate()
        {
            // Skipped entirely in debug mode; otherwise the external executable is launched only
            // when the version check reports that the installation is not current.
            if (!Login.get.DebugMode && !UpdateService.BLL.UpdateServiceBLL.checkCurrentVersionIsUpdated())
                callAutoUpdate();
        }

        private static void callAutoUpdate()
        {
            // BaseDirectory is joined by plain concatenation, so the executable is expected
            // directly in the application folder.
            string pathProgram = AppDomain.CurrentDomain.BaseDirectory + "Patrol.exe";
            if (File.Exists(pathProgram))
            {
                // The process is started and not waited for; this application keeps running
                // alongside it.
                Process proc = new Process();
                proc.StartInfo = new ProcessStartInfo(pathProgram);
                proc.Start();
            }
            else
                throw new Exception("Não foi possível localizar o Patrol. Entre em contato com o suporte");
        }

        /// <summary>
        /// Invoke is synchronous, and the empty delegate is queued at Background priority, below
        /// Input and Render. Pending higher-priority dispatcher work, such as layout and rendering,
        /// therefore runs before this returns.
        /// </summary>
        public static void DoEvents()
        {
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background,
                                                  new Action(delegate { }));
        }

        /// <summary>
        /// Verifica se a sessão ainda esta ativa no banco de dados (ação equivalente a função criada na rotina de banco de dados CurrentActiveUser)
        /// </summary>
        /// <returns></returns>
        public static void valCurrentUserActive(Keys.TIPO_SERIAL tipoSerial = TIPO_SERIAL.REV1)
        {
            // The update check runs first, then the session check for an internal login, then the
            // age check. Example: a login 4 days old fails because it is earlier than now minus 3
            // days, while a login 2 days old passes.
            try
            {
                checkForAutoUpdate(); //Verifica se esta atualizado completamente!!
                Usuarios_AtivosBLL.valCurrentLogin(Keys.TIPO.INTERNO);
                if(Login.get.DataLogin < DateTime.Now.AddDays(-3))
                    throw new ExceptionFP("Acesso inválido! Entre novamente!!!");
            }
            catch (Exception ex)
            {
                
                // Any failure in the first block ends the application after the message is shown,
                // including a missing update executable or a failed session check.
                MessageBox.Show(ex.getExceptionMessage());
                // Shutdown does not end this method, so the error is passed on to the caller.
                if(!Environment.HasShutdownStarted)
                    Application.Current.Shutdown();
                throw;
            }

            try
            {
                // This check sits outside the first catch, so a refusal here does not shut the
                // application down; the caller only receives the ExceptionFP. With the default
                // REV1 argument a GC serial is refused, and passing any other value skips the
                // check.
                if (tipoSerial == Keys.TIPO_SERIAL.REV1 && Login.get.TipoSerial == Keys.TIPO_SERIAL.GC)
                    throw new ExceptionFP("Essa funcionalidade não está disponível para o seu módulo. Entre em contato com o setor comercial");
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Verifica se a sessão ainda esta ativa no banco de dados (ação equivalente a função criada na rotina de banco de dados CurrentActiveUser)
        /// </summary>
        /// <returns></returns>
        public static void valCurrentUserActive(Keys.TIPO tipo, Keys.TIPO_SERIAL tipoSerial = TIPO_SERIAL.REV1)
        {
            // Works like the other overload, except that the update check is not run and the
            // caller chooses the login type passed to the session check.
            try
            {
                Usuarios_AtivosBLL.valCurrentLogin(tipo);
                if (Login.get.DataLogin < DateTime.Now.AddDays(-3))
                    throw new ExceptionFP("Acesso inválido! Entre novamente!!!");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
                if (!Environment.HasShutdownStarted)
                    Application.Current.Shutdown();
                throw;
            }

            try
            {
                if (tipoSerial == Keys.TIPO_SERIAL.REV1 && Login.get.TipoSerial == Keys.TIPO_SERIAL.GC)
                    throw new ExceptionFP("Essa funcionalidade não está disponível para o seu módulo. Entre em contato com o setor comercial");
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The registration and release day counts that Gourmet's and MibeVio's starts run after the serials, for the
        /// programs started without them (PDV, SPED): each opens its window as those starts do.
        /// </summary>
        public static void checarRegistroELiberacao()
        {
            // Both dialogs are modal and are shown one after the other. Example: registro -1 opens
            // the registration window, while registro -2 does not.
            int registro = KeysBLL.countDiasParaRegistro();
            if (registro >= -1)
                new Configuracoes.RegistroUIs.RegistroUI(registro).ShowDialog();
            int liberacao = KeysBLL.countDias_Liberacao();
            // Example: liberacao 5 opens the notice only when the permission check returns true,
            // while liberacao -1 opens it whatever the permission.
            if (liberacao <= 7 && (CommonBLL.valPermissaoNegativaBoolean(Tela.Nao_Exibir_Aviso_Vencimento) || liberacao < 0))
                new Configuracoes.LiberacaoUIs.Liberacao_AvisoUI(liberacao).ShowDialog();
        }




        public static String Version
        {
            //Retornar apenas o Major.release do assembly (Patrol ou MibeVio)
            get
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(assembly.Location);
                String tmp = fvi.FileMajorPart.ToString() + "." +
                          fvi.FileMinorPart.ToString() + "." +
                          fvi.FileBuildPart.ToString();
                return tmp;
            }
        }

        public static String Version_CodeName
        {
            //Retornar apenas o Major.release do assembly (Patrol ou MibeVio)
            get
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(assembly.Location);
                String tmp = fvi.FileMajorPart.ToString() + "." +
                          fvi.FileMinorPart.ToString() + "." +
                          fvi.FileBuildPart.ToString();
                return tmp + " [" + fvi.Comments + "]";     //O UPDATER COLOCA O BUILD COMO COMENTARIOS, COMO O PATROL SEMPRE SERÁ O ULTIMO ELE SEMPRE ESTRA O BUILD ATUALIZADO!!!!
            }
        }

        public static Int32 VersionDataBase
        {
            //Retornar apenas o assembly PrivatePart  (ou MibeVio)
            get
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(assembly.Location);
                Int32 tmp = fvi.FilePrivatePart;
                return tmp;
            }
        }

        //Cores do agendamento que utiliza as variaveis de color do resource.xaml
        public static Color getAlternateRowBackgroundColor
        {
            get
            {
                // When no user is logged in, or the user's value is null, the literal fallback is
                // parsed instead. Every access parses again, and an invalid colour string makes
                // the converter throw.
                return (Color)System.Windows.Media.ColorConverter.ConvertFromString(Login.get.User?.getAlternateRowBackgroundColor ?? "#FFEFF0EF");
            }
        }

        public static Color getBorderBrushColorSearch
        {
            get
            {
                return (Color)System.Windows.Media.ColorConverter.ConvertFromString(Login.get.User?.getBorderBrushColorSearch ?? "#FFABABAB");
            }
        }

        public static Color getBackgroundColorOnly
        {
            get
            {
                return (Color)System.Windows.Media.ColorConverter.ConvertFromString(Login.get.User?.getBackgroundColor ?? "#FFeeedf2");
            }
        }

        //Cores que utiliza as variaveis de color do resource.xaml (brushes (solid color))
        public static SolidColorBrush getAlternateRowBackgroundColorBrush
        {
            get
            {
                // Brush getters behave the same way but build a new SolidColorBrush on every
                // access, so separate calls never share an instance.
                return (SolidColorBrush)(new BrushConverter().ConvertFrom(Login.get.User?.getAlternateRowBackgroundColor ?? "#FFEFF0EF"));
            }
        }
        public static SolidColorBrush getBackgroundColorHeader
        {
            get => (SolidColorBrush)(new BrushConverter().ConvertFrom(Login.get.User?.getBackgroundHeaderColor ?? "#FF007acd"));
        }

        public static Color getColorForTitle
        {
            get => (Color)System.Windows.Media.ColorConverter.ConvertFromString(Login.get.User?.getColorForTitle ?? "#FF0173C7"); 
        }

        public static SolidColorBrush getBackgroundColor
        {
            get => (SolidColorBrush)(new BrushConverter().ConvertFrom(Login.get.User?.getBackgroundColor ?? "#FFeeedf2"));
        }

        /// <summary>
        /// Mesclar as cores COR POCKET, OPCIONAL / COR DO SISTEMA, também utiliza as variaveis de color do resource.xaml (brushes (solid color)).
        /// </summary>
        public static Color getBackgroundColorThemedColorOnly
        {
            get => (Color)System.Windows.Media.ColorConverter.ConvertFromString(Login.get.User?.getBackgroundColorThemed ?? "#FFEEEDF2"); 
        }

        /// <summary>
        /// Mesclar as cores COR POCKET, OPCIONAL / COR DO SISTEMA, também utiliza as variaveis de color do resource.xaml (brushes (solid color)).
        /// </summary>
        public static SolidColorBrush getBackgroundColorThemed
        {
            get
            {
                return (SolidColorBrush)(new BrushConverter().ConvertFrom(Login.get.User?.getBackgroundColorThemed ?? "#FFEEEDF2"));
            }
        }
        public static SolidColorBrush getBackgroundColorLinha
        {
            get
            {
                return (SolidColorBrush)(new BrushConverter().ConvertFrom(Login.get.User?.getBackgroundColorLinha ?? "#00FFFFFF"));
            }
        }
        public static SolidColorBrush getBorderBrushColorLinha
        {
            get
            {
                return (SolidColorBrush)(new BrushConverter().ConvertFrom(Login.get.User?.getBorderBrushColorLinha ?? "#FFD9D9D9"));
            }
        }

        public static Color getBackgroundSplashScreen
        {
            get { return (Color)System.Windows.Media.ColorConverter.ConvertFromString(Login.get.User?.getBackgroundSplashScreenColor ?? "#FFeeedf2"); }
        }

        public static Color getBackgroundSplashScreenBorder
        {
            get { return (Color)System.Windows.Media.ColorConverter.ConvertFromString(Login.get.User?.getBackgroundSplashScreenBorderColor ?? "#FF2D2D30"); }
        }

        public static Color getForegroundSplashScreenBorder
        {
            get { return (Color)System.Windows.Media.ColorConverter.ConvertFromString(Login.get.User?.getForegroundSplashScreenBorderColor ?? "#FF2D2D30"); }
        }


        public static decimal getDecimalTextBox(String txt)
        {
            // Null or empty text gives 0; anything else goes to decimal.Parse with the current
            // culture, so the separators follow that culture and non-numeric text throws.
            return String.IsNullOrEmpty(txt) ? 0 : decimal.Parse(txt);
        }

        public static DateTime getDateTimeEdit(String data)
        {
            // data must not be null, since Replace runs before the emptiness test. Text made only
            // of '/' and '_' characters, such as "__/__/____", gives 1 January 1900. Anything
            // else, including a partly filled "12/__/____", goes to DateTime.Parse and throws if
            // it cannot be parsed.
            return (String.IsNullOrEmpty(data.Replace("/", string.Empty).Replace("_", string.Empty))) ? new DateTime(1900, 1, 1) : DateTime.Parse(data);
        }


        public static void hideSplashScreen()
        {
            // Does nothing when no splash screen is open, so callers need no check of their own.
            if (DXSplashScreen.IsActive)
                DXSplashScreen.Close();
        }

        /// <summary>
        /// A splash screen opens only when show is true and none is open yet. The text is set only
        /// while one is active, so calls with show false before any splash is open have no effect.
        /// </summary>
        public static void setSplashScreen(String text, Boolean show = false)
        {
            if (show)
            {
                if (!DXSplashScreen.IsActive)
                    DXSplashScreen.Show<SplashScreen_View>(WindowStartupLocation.CenterScreen);
            }

            if (DXSplashScreen.IsActive)
                DXSplashScreen.SetState(text);
        }

        /// <summary>
        /// The window is created but not shown; its position, style, title and size come from the
        /// IBuildable control, and owner ties it to the given window.
        /// </summary>
        public static Window criaWindow(Interfaces.IBuildable userControl, Window owner, ThemeManager theme = null)
        {
            ThemedWindow window = new ThemedWindow()
            {
                Content = userControl,
                Owner = owner,
                WindowStartupLocation = userControl.WindowStartupLocation,
                WindowStyle = userControl.WindowStyle,
                ShowIcon = userControl.ShowIcon,
                ResizeMode = userControl.ResizeMode,
                Title = userControl.Title,
                Width = userControl.WindowWidth,
                Height = userControl.WindowHeight
            };

            return window;
        }

        /// <summary>
        /// Walks the visual tree below depObj depth-first, without including depObj itself; each
        /// matching child is added before its own matching descendants. Example: if root holds a
        /// Grid containing Button A and then Button B, listVisualChildren&lt;Button&gt;(root)
        /// returns [A, B]. A null depObj gives an empty list.
        /// </summary>
        public static System.Collections.Generic.List<T> listVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            var lstDepObj = new System.Collections.Generic.List<T>();

            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject ithChild = VisualTreeHelper.GetChild(depObj, i);
                    if (ithChild != null && ithChild is T)
                        lstDepObj.Add((T)ithChild);

                    // Recursion runs for every child, matching or not, so matches nested inside
                    // non-matching elements are still found.
                    var listKids = listVisualChildren<T>(ithChild);

                    if (listKids != null && listKids.Count.isGreaterThanZero())
                    {
                        foreach (var child in listKids)
                            lstDepObj.Add(child);
                    }
                }
            }

            return lstDepObj;
        }

    }
}
