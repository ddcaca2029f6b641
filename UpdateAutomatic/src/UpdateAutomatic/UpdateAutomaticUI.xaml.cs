/*
 * Drives the database upgrade screen. It applies pending numbered schema steps, rebuilds indexes,
 * starts or stops the MibeVioUpdater service, and launches programs when it closes. In automatic
 * mode a one-second timer counts down and then starts the run; in manual mode the user clicks the
 * update button. callExecutar resets the log and locks the controls, startWork runs asyncWork on a
 * pool thread, and asyncComplete then runs on the UI thread. Any code appends to the static
 * logHistory and calls updateLog, which rebuilds strHistory and reports through progress so that
 * asyncProgress shows it.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using DevExpress.Xpf.Ribbon;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Windows.Input;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Threading;
using Util.Exceptions;
using Util.Extensions;
using Entity;
using BLL;

namespace UpdateAutomatic
{
    /// <summary>
    /// Interação lógica para UpdateAutomaticUI.xaml
    /// </summary>
    public partial class UpdateAutomaticUI : DXRibbonWindow
    {
        #region - VARIÁVEIS

        /// <summary>
        /// Holds the last error text. For ExceptionFP failures asyncWork also appends it to the
        /// log.
        /// </summary>
        public static string strStatus = string.Empty;
        /// <summary>
        /// When non-empty, asyncProgress puts it in the status bar instead of refreshing the
        /// history box. It is public and static, so code outside this window can set it.
        /// </summary>
        public static string strStatusRodape = string.Empty;
        /// <summary>
        /// The step being applied. The loop in asyncWork owns it and leaves it at one past the last
        /// step.
        /// </summary>
        public static int stepVersion = 0;
        /// <summary>
        /// Log lines in order. They are cleared at the start of each run and rendered into
        /// strHistory by updateLog.
        /// </summary>
        public static List<string> logHistory = new List<string>();
        public static string strHistory = string.Empty;
        /// <summary>
        /// The initial instance has no handler, so reports made before the first run display
        /// nothing. startWork replaces it with one bound to this window.
        /// </summary>
        static IProgress<int> progress = new Progress<int>();

        bool gerarBackup;
        bool falhaAtualizacao;

        DispatcherTimer timer;
        /// <summary>
        /// Seconds left before an automatic start; Timer_Tick counts it down.
        /// </summary>
        int interval = 5;
        bool autoUpdate;
        /// <summary>
        /// Program paths that are started again on close in automatic mode.
        /// </summary>
        List<string> openProcesses = new List<string>();
        #endregion

        #region

        /// <summary>
        /// Setup errors are shown in a message box and the constructor still completes.
        /// </summary>
        public UpdateAutomaticUI(bool autoUpdate, List<string> openProcesses)
        {
            try
            {
                InitializeComponent();
                this.autoUpdate = autoUpdate;
                this.openProcesses = openProcesses;
                this.Resources = ((ResourceDictionary)this.Resources["subWindowResources"]);
                configTela();
                checkForAutoUpdate();
            }
            catch (ExceptionFP ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        #endregion

        #region - MÉTODOS

        /// <summary>
        /// The progress bar and copy button stay hidden until a run, and the version box shows the
        /// version the database reports. The truncate-log button appears only when
        /// enableTruncateLogButton returns true.
        /// </summary>
        private void configTela()
        {
            try
            {
                pgbProgresso.StyleSettings = new DevExpress.Xpf.Editors.ProgressBarMarqueeStyleSettings();
                pgbProgresso.Visibility = Visibility.Hidden;
                btnCopy.Visibility = Visibility.Hidden;
                bStatus.Content = string.Empty;

                bVersion.Content = "Versão: " + App.Version;
                txtVersao.EditValue = Version_UABLL.getLastVersionDB;

                if (AtualizaBancoBLL.enableTruncateLogButton())
                    btnFixLog.Visibility = Visibility.Visible;
                else
                    btnFixLog.Visibility = Visibility.Hidden;

                configMibevioUpdaterButtons();
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void hideServiceButtons()
        {

            btnStartService.Visibility = btnStopService.Visibility = Visibility.Hidden;
        }

        private void habilitaBotoesUpdateService(bool habilitar)
        {
            // Only visible buttons are touched. A hidden button keeps its enabled state until
            // configMibevioUpdaterButtons changes which one is visible.
            if (this.btnStartService.Visibility.Equals(Visibility.Visible))
                this.btnStartService.IsEnabled = habilitar;

            if (this.btnStopService.Visibility.Equals(Visibility.Visible))
                this.btnStopService.IsEnabled = habilitar;
        }

        /// <summary>
        /// Exactly one service button ends up visible. Stop shows when the service is installed and
        /// running; Start shows when it is missing or in any other state.
        /// </summary>
        private void configMibevioUpdaterButtons()
        {
            try
            {
                hideServiceButtons();
                ServiceController registeredService = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == "MibeVioUpdater");
                if (registeredService != null && registeredService.Status == ServiceControllerStatus.Running)
                    btnStopService.Visibility = Visibility.Visible;
                else
                    btnStartService.Visibility = Visibility.Visible;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Clearing the log gives updateLog's Contains check an empty history to start from.
        /// Disabling the update button and backup box stops a second run from starting.
        /// </summary>
        private void callExecutar()
        {
            strHistory = string.Empty;
            logHistory.Clear();
            lblHistorico.Text = string.Empty;
            bStatus.Content = String.Empty;
            btnAtualizar.IsEnabled = chkEfetuarBackup.IsEnabled = false;
            habilitaBotoesUpdateService(false);
            // An indeterminate checkbox (null) counts as no backup.
            gerarBackup = chkEfetuarBackup.IsChecked != null && (Boolean)chkEfetuarBackup.IsChecked;
            falhaAtualizacao = false;

            lblHistorico.Text = string.Empty;
            btnFixLog.Visibility = Visibility.Hidden;
            btnCopy.Visibility = Visibility.Hidden;
            btnFechar.Visibility = Visibility.Hidden;
            pgbProgresso.Visibility = Visibility.Visible;

            // Not awaited, so control returns to the caller at once; asyncComplete runs later,
            // when the work ends.
            startWork();
        }

        public async Task startWork()
        {
            // Created on the UI thread, so Progress<int> posts each report back to that thread and
            // asyncProgress can touch controls.
            progress = new Progress<int>(perc =>
            {
                this.asyncProgress(perc);
            });

            // asyncWork has no awaits of its own, so all of it runs on the pool thread. The
            // continuation returns to the UI context before asyncComplete runs.
            await Task.Run(() => this.asyncWork(progress));
            this.asyncComplete();
        }

        /// <summary>
        /// Every failure is caught here; it only sets falhaAtualizacao and adds a log line. The
        /// task therefore always completes normally.
        /// </summary>
        private async Task asyncWork(IProgress<int> progress)
        {
            try
            {
                logHistory.Add(" >  Verificando se existe alterações no banco de dados..."); updateLog(); progress.Report(10);
                if (gerarBackup)
                {
                    logHistory.Add(" >  Criando backup do banco de dados... "); updateLog(); progress.Report(10);
                    DateTime dataAtual = DateTime.Now; dataAtual = dataAtual.Date;
                    // The name uses only the date, so runs on the same day target the same file
                    // name.
                    string data = dataAtual.ToString("yyyy-MM-dd");
                    string fileName = "Backup_" + data + ".zip";
                    string caminho = AppDomain.CurrentDomain.BaseDirectory + fileName;
                    ProgramaBackup.BLL.ProgramaBackupBLL.gerarBakcup(caminho, "", true);
                }

                // Read once; the loop runs every step above it in ascending order. Example: a
                // database at 478 runs steps 479, 480 and 481 and skips 1 to 478.
                Int32 versionDB = Version_UABLL.getLastVersionDB;
                stepVersion = 1;
                while (stepVersion <= "481".toInt())
                {
                    if (versionDB < stepVersion)
                    {
                        logHistory.Add(" >  Atualizando banco para versão " + stepVersion); updateLog(); progress.Report(10);
                        // Finds public upVersionN on Update by name. Passing a Type as the target
                        // works only if that method is static, because MethodInfo.Invoke ignores
                        // the target for static methods. If the method is missing, GetMethod
                        // returns null, Invoke throws, and the run stops at that step.
                        Type update = new Update().GetType();
                        var upVersion = update.GetMethod($"upVersion{stepVersion}");
                        upVersion.Invoke(update, null);
                        logHistory.Add("          > Concluída atualização versão " + stepVersion); updateLog(); progress.Report(10);
                        // Saved after each step, so a failure at step N leaves the stored version
                        // at N-1 and the next run resumes at N.
                        Version_UABLL.upLastVersion(stepVersion);
                    }

                    stepVersion++;
                }

                logHistory.Add(" >  Reconstruindo o índice das tabelas"); updateLog(); progress.Report(10);
                // Reached only when every step succeeded, so the auto-update flag is cleared only
                // after a complete run.
                AtualizaBancoBLL.reconstructTablesIndexes();
                BLL.Configuracao_UABLL.setAutoUpdate(false);
                logHistory.Add("          >  Concluída a reconstrução dos índices das tabelas" + Environment.NewLine); updateLog(); progress.Report(10);
            }
            catch (ExceptionFP ex)
            {
                falhaAtualizacao = true;
                strStatus = "Erro: " + ex.getExceptionMessage();
                logHistory.Add(Environment.NewLine + strStatus); updateLog();
            }
            catch (Exception ex)
            {
                falhaAtualizacao = true;
                // Matches SQL Server's English message text for the MibeVio database. Any other
                // wording falls to the generic branch.
                if (ex.getExceptionMessage().Contains("The transaction log for database 'MibeVio' is full due to 'ACTIVE_TRANSACTION'"))
                {
                    logHistory.Add(Environment.NewLine + "Erro: O log da base de dados MibeVio se encontra no limite de capacidade. Entre em contato com o suporte."); updateLog();
                }
                else
                {
                    logHistory.Add(Environment.NewLine + "Erro: " + ex.getExceptionMessage()); updateLog();
                }
            }
            finally
            {
                // Triggers one last asyncProgress refresh; the value itself is ignored there.
                progress.Report(100);
            }
        }

        /// <summary>
        /// The reported number is unused. Each report either shows strStatusRodape or, when it is
        /// empty, clears the status, copies strHistory into the history box and scrolls to its end.
        /// </summary>
        private void asyncProgress(Int32 progress)
        {
            if (!string.IsNullOrEmpty(strStatusRodape))
            {
                bStatus.Content = strStatusRodape;
            }

            else
            {
                bStatus.Content = strStatusRodape;

                lblHistorico.Dispatcher.Invoke(new Action(() => lblHistorico.Text = strHistory), null);
                scrollViewer1.Dispatcher.Invoke(new Action(() => scrollViewer1.ScrollToEnd()), null);
            }
        }

        /// <summary>
        /// Restores the controls locked by callExecutar. It reloads the version from the database,
        /// so after a failed run the box shows the last step that succeeded.
        /// </summary>
        private void asyncComplete()
        {
            try
            {
                if (AtualizaBancoBLL.enableTruncateLogButton())
                {
                    btnFixLog.Visibility = Visibility.Visible;
                    btnFixLog.IsEnabled = true;
                }
                else
                    btnFixLog.Visibility = Visibility.Hidden;

                pgbProgresso.Visibility = Visibility.Hidden;
                btnCopy.Visibility = Visibility.Visible;
                btnFechar.Visibility = Visibility.Visible;
                btnAtualizar.IsEnabled = chkEfetuarBackup.IsEnabled = true;
                habilitaBotoesUpdateService(true);
                txtVersao.Text = Version_UABLL.getLastVersionDB.ToString();


                // The success line is added only when asyncWork caught nothing.
                if (!falhaAtualizacao)
                    logHistory.Add("***  Processo concluído com sucesso  ***");
                updateLog();
                bStatus.Content = strStatusRodape;

            }
            catch (Exception ex)
            {
                strStatus = "Erro: " + ex.getExceptionMessage();
            }

            finally
            {
                // Calling updateLog again adds no line twice, because lines already in strHistory
                // are skipped.
                updateLog();
            }
        }

        /// <summary>
        /// Appends each logHistory line not already found in strHistory. The test is a substring
        /// match, so an exact repeat, or a line contained in earlier text, is dropped. It touches
        /// no control directly; the display changes only through progress.Report.
        /// </summary>
        public static void updateLog()
        {
            logHistory.ForEach(i =>
            {
                if (!strHistory.Contains(i))
                    strHistory = strHistory + i + Environment.NewLine;
            });

            progress.Report(10);
        }

        public void updateRodape()
        {
            this.bStatus.Content = strStatusRodape;
        }

        private void callFixLog()
        {
            string str = "O processo para truncar o log pode travar e/ou danificar o banco de dados, causando perdas irrecuperáveis. É importante que o usuário, antes de prosseguir, faça um backup do banco de dados.";
            MessageBoxResult msg = MessageBox.Show(str + Environment.NewLine + Environment.NewLine + "Deseja realmente truncar o log?",
                "Aviso", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);

            // Truncation runs only after the user confirms. The button then stays disabled until
            // asyncComplete enables it again, if enableTruncateLogButton allows.
            if (msg == MessageBoxResult.Yes)
            {
                AtualizaBancoBLL.fixLog();
                bStatus.Content = "O processo de truncagem do log foi concluído";
                btnFixLog.IsEnabled = false;
            }
        }

        /// <summary>
        /// ServiceController.Status is cached until Refresh() is called. After the running branch
        /// the second check still sees Running, so one call either stops and uninstalls the service
        /// or starts it, never both.
        /// </summary>
        public void startStopMibevioUpdaterService(string ServiceName)
        {
            try
            {
                String[] args = { "-w" };
                ServiceController sc = new ServiceController(ServiceName);

                if (sc.Status == ServiceControllerStatus.Running)
                {
                    bStatus.Content = "Desinstalando serviço de atualização do E-Trade...";
                    // Startup is switched to Manual before UpdateService.exe -u is launched. The
                    // three-second Sleep blocks the UI thread, and nothing waits for that process
                    // to exit.
                    Util.ServiceHelper.ChangeStartMode(sc, ServiceStartMode.Manual);
                    string pathUpdateService = Convert.ToString(AppDomain.CurrentDomain.BaseDirectory) + "\\" + "UpdateService.exe";
                    Process.Start(pathUpdateService, "-u");
                    Thread.Sleep(3000);
                    bStatus.Content = "Serviço de atualização do E-Trade desinstalado.";
                }

                if (sc.Status == ServiceControllerStatus.Stopped)
                {
                    bStatus.Content = "Iniciando serviço de atualização do E-Trade...";
                    // Started with the -w argument, then set to start automatically.
                    sc.Start(args);
                    Util.ServiceHelper.ChangeStartMode(sc, ServiceStartMode.Automatic);
                    bStatus.Content = "Serviço de atualização do E-Trade iniciado.";
                }

                configMibevioUpdaterButtons();
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region - EVENTOS

        /// <summary>
        /// Closing is never cancelled. With pending updates nothing is launched; in manual mode
        /// MibeVio.exe is started; in automatic mode the processes passed to the constructor are
        /// started again.
        /// </summary>
        private void DXWindow_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                if (Version_UABLL.checkVersionDbUpdate(App.VersionMibeVio))
                    MessageBox.Show("Ainda existe atualizações de Banco de Dados pendentes. \nExecute todas as atualizações para manter o sistema em funcionamento. \nO sistema será encerrado.");
                else if (!autoUpdate)
                {
                    string path = AppDomain.CurrentDomain.BaseDirectory + "MibeVio.exe";

                    // A missing MibeVio.exe raises ExceptionFP, which is caught below and shown;
                    // the window still closes.
                    if (File.Exists(path))
                    {
                        Process p = new Process();
                        p.StartInfo = new ProcessStartInfo(path);
                        p.Start();
                    }
                    else
                        throw new ExceptionFP("Não foi possível localizar o MibeVio, entre em contato com o suporte");
                }
                else if (openProcesses.Any())
                    restartOpenProcesses();
            }
            catch (ExceptionFP ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnAtualizar_Click(object sender, RoutedEventArgs e)
        {
            callExecutar();
        }

        private void btnFixLog_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callFixLog();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnCopy_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetText(this.lblHistorico.Text);
            this.bStatus.Content = "Resultado copiado";
        }

        private void txtVersao_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Editing the version is unlocked only when Left Shift is held during the
            // double-click.
            if (Keyboard.IsKeyDown(Key.LeftShift))
            {
                txtVersao.IsEnabled = true;
            }
        }

        private void txtVersao_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Return)
                {
                    if (string.IsNullOrEmpty(txtVersao.DisplayText))
                    {
                        MessageBox.Show("Sem valor na versão");
                    }
                    else
                    {
                        // Stores the typed number as the current version, so the next run starts
                        // at the step after it. Non-numeric text makes int.Parse throw, and the
                        // error is shown in a message box.
                        Version_UABLL.upLastVersion(int.Parse(txtVersao.DisplayText));
                        txtVersao.IsEnabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getCompleteExceptionMessage());
            }
        }

        private void btnStartService_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                // Left Shift must be held; a plain click does nothing.
                if (Keyboard.IsKeyDown(Key.LeftShift))
                {
                    // The service is toggled only when installUpdaterServiceIfNotInstalled reports
                    // success.
                    bool result = App.installUpdaterServiceIfNotInstalled();

                    if (result)
                    {
                        startStopMibevioUpdaterService("MibeVioUpdater");
                        // Sets visibility explicitly, overriding what configMibevioUpdaterButtons
                        // chose inside the call above.
                        hideServiceButtons();
                        btnStopService.Visibility = Visibility.Visible;
                    }
                }
            }
            catch (ExceptionFP ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void btnStopService_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                if (Keyboard.IsKeyDown(Key.LeftShift))
                {
                    startStopMibevioUpdaterService("MibeVioUpdater");
                    hideServiceButtons();
                    btnStartService.Visibility = Visibility.Visible;
                }
            }
            catch (ExceptionFP ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void checkForAutoUpdate()
        {
            try
            {
                layButtons.Visibility = Visibility.Hidden;
                layMesagemAutoUpdate.Visibility = Visibility.Hidden;


                if (autoUpdate)
                {
                    layMesagemAutoUpdate.Visibility = Visibility.Visible;
                    // Automatic runs always make a backup first.
                    chkEfetuarBackup.IsChecked = true;
                    this.timer = new DispatcherTimer();
                    this.timer.Interval = TimeSpan.FromSeconds(1);
                    this.timer.Tick += new EventHandler(Timer_Tick);
                    this.timer.Start();
                    btnCancelarAtualizacao.Focus();
                }
                else
                {
                    layButtons.Visibility = Visibility.Visible;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The label shows the value before it is decremented. With interval 5 it reads 5, 4, 3, 2,
        /// 1, 0 over six ticks, and the run starts on the sixth tick, when interval reaches -1.
        /// </summary>
        void Timer_Tick(object sender, EventArgs e)
        {
            try
            {
                this.lblMsgAutoUpdate.Content = $"Atualizador automático iniciando em {this.interval} segundos...";
                this.interval--;
                if (this.interval < 0)
                {
                    this.stopTimer();
                    this.callExecutar();
                }
            }
            catch (Exception)
            {
                throw;
            }

        }

        void stopTimer()
        {
            try
            {
                layMesagemAutoUpdate.Visibility = Visibility.Hidden;
                layButtons.Visibility = Visibility.Visible;
                this.timer.Stop();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Stops the countdown and shows the buttons, leaving the run to the user; nothing starts
        /// the timer again.
        /// </summary>
        private void BtnCancelarAtualizacao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.stopTimer();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// One Process object is reused, with a new StartInfo set before each Start, and paths are
        /// launched in list order.
        /// </summary>
        void restartOpenProcesses()
        {
            var p = new Process();
            foreach (string path in openProcesses)
            {
                p.StartInfo = new ProcessStartInfo(path);
                p.Start();
            }
        }

        #endregion



    }
}
