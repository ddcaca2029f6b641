/*
 * Runs a window that creates backups through ProgramaBackupBLL to one or two destination paths,
 * restores a chosen backup file, and keeps the settings and a weekday schedule. On load it hides
 * in the tray and counts down the configured delay in minutes; only then does it wire the workers,
 * load the settings, start the schedule and enable the tabs. A button click or the per-minute
 * scheduler fills the shared fields strDestino, strDestino2 and zipFile and starts a
 * BackgroundWorker. The worker calls the BLL and leaves its result in strHistory and strErro,
 * which the progress and completion handlers show on the UI thread. Control changes are saved
 * through saveConfiguracoes, which does nothing while carregandoConfiguracoes is true.
 */
using DevExpress.Xpf.Editors;
using ProgramaBackup.BLL;
using ProgramaBackup.Entity;
using ProgramaBackup.Util;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using Timer = System.Windows.Forms.Timer;
using EnumDiaSemana = ProgramaBackup.Util.ToolProgramaBackup.DiasSemanaForBackup;

namespace ProgramaBackup
{
    /// <summary>
    /// Interaction logic for BackupUI.xaml
    /// </summary>
    public partial class BackupUI
    {
        /// <summary>
        /// Runs the backup off the UI thread. Its handlers are attached only in configWorkers,
        /// after the startup delay, and the tabs stay disabled until then.
        /// </summary>
        private readonly BackgroundWorker worker = new BackgroundWorker();
        /// <summary>
        /// Runs the restore. It shares strDestino, strHistory and strErro with the backup worker.
        /// </summary>
        private readonly BackgroundWorker workerRestore = new BackgroundWorker();

        /// <summary>
        /// Per-minute schedule timer. setTimer replaces it with a new instance each time the
        /// schedule restarts.
        /// </summary>
        private static DispatcherTimer aTimer;
        private NotifyIcon notIcon = new NotifyIcon();
        /// <summary>
        /// Set when the class is first initialized. The startup countdown in Timer_Tick is measured
        /// from this moment.
        /// </summary>
        private static DateTime start = DateTime.Now;
        /// <summary>
        /// Label text written on the worker thread before ReportProgress and read by the progress
        /// handlers on the UI thread.
        /// </summary>
        private string strHistory = string.Empty;
        /// <summary>
        /// Main destination for a backup. A restore also puts its source file here, and
        /// btnAbrirDestino opens the folder of whatever this holds.
        /// </summary>
        private string strDestino = string.Empty;
        private string strDestino2 = string.Empty;
        /// <summary>
        /// Message of the last worker failure. An empty value means the last run finished without
        /// an exception.
        /// </summary>
        private string strErro = string.Empty;
        private bool zipFile;
        /// <summary>
        /// Serializes writes of the delay value to the config file.
        /// </summary>
        private static readonly object locker = new object();
        /// <summary>
        /// One-second timer that drives the startup countdown.
        /// </summary>
        private static Timer timer;
        /// <summary>
        /// Starts as true so no change handler saves or restarts the schedule before
        /// loadConfiguracoes has filled every control.
        /// </summary>
        private bool carregandoConfiguracoes = true;

        public BackupUI()
        {
            InitializeComponent();
            // mudar o estilo de exibição da barra de progresso
            pgbProgresso.StyleSettings = new ProgressBarMarqueeStyleSettings();

            //ocultar barra de progresso
            lliProgresso.Visibility = Visibility.Hidden;
            btnAbrirDestino.Visibility = Visibility.Hidden;

            lliProgressoRestore.Visibility = Visibility.Hidden;

            // The Tag values "0" and "1" are what saveConfiguracoes stores. loadConfiguracoes
            // turns the stored value back into SelectedIndex, so the order of the items must match
            // their tags.
            cbModoAbertura.Items.Add(new ComboBoxEditItem { Content = @"Normal", Tag = "0" });
            cbModoAbertura.Items.Add(new ComboBoxEditItem { Content = @"Minimizado", Tag = "1" });
            // The tabs stay disabled until the countdown ends, so no button can start a worker
            // whose handlers are not wired yet.
            TabControl.IsEnabled = false;
        }

        /// <summary>
        /// Starts the countdown that Timer_Tick checks once per second.
        /// </summary>
        private void Delay()
        {
            timer = new Timer();
            timer.Tick += Timer_Tick;
            timer.Interval = 1000;
            timer.Start();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Example: Delay is 2 minutes, start is 10:00:00 and now is 10:01:30. That gives 30
            // seconds left, so the label shows "Aguardando... 30". With a delay of 0, the first
            // tick already ends the wait.
            var totalSecondsLeft = start.AddMinutes(BackupConfigFileBLL.Instance.Delay).Subtract(DateTime.Now).TotalSeconds;
            bStatus.Content = $@"Aguardando... {Math.Round(totalSecondsLeft,0)}";
            if (totalSecondsLeft <= 0)
            {
                timer.Stop();
                bStatus.Content = string.Empty;
                // This runs only once because the timer is stopped first. Running it again would
                // attach every worker handler a second time.
                configWorkers();
                loadConfiguracoes();
                TabControl.IsEnabled = true;
                // The window stays in the tray when the saved startup mode is "1", the
                // "Minimizado" item.
                if (!BackupConfigBLL.getEstadoInicializacao().Equals("1"))
                    showThisWindow();
            }
        }

        /// <summary>
        /// Attaches the DoWork, progress and completion handlers to both workers and enables
        /// progress reporting. Any exception goes to the status bar.
        /// </summary>
        private void configWorkers()
        {
            try
            {
                #region configBackup

                worker.DoWork += worker_DoWork;
                worker.WorkerReportsProgress = true;
                worker.ProgressChanged += OnProgressChanged;
                worker.RunWorkerCompleted += worker_RunWorkerCompleted;

                #endregion

                #region configRestore

                workerRestore.DoWork += worker_DoWorkRestore;
                workerRestore.WorkerReportsProgress = true;
                workerRestore.ProgressChanged += OnProgressChangedRestore;
                workerRestore.RunWorkerCompleted += worker_RunWorkerCompletedRestore;

                #endregion
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.Message;
            }
        }

        #region "Events UI"

        /// <summary>
        /// Saves the current controls when the window closes. Nothing is saved if loading never
        /// finished.
        /// </summary>
        private void DXWindow_Closing(object sender, CancelEventArgs e)
        {
            saveConfiguracoes();
        }

        #endregion

        #region "Events BackgroundWorker"

        /// <summary>
        /// Runs on a background thread. strHistory is set before ReportProgress(1) so the progress
        /// handler shows it. Exceptions are caught and kept in strErro, and ReportProgress(100) is
        /// sent on both paths.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                strErro = string.Empty;


                strHistory = "Realizando backup aguarde...";

                worker.ReportProgress(1);

                // Uses the fields copied in gerarBackup. After the swap there, strDestino is not
                // empty whenever validation passed.
                ProgramaBackupBLL.gerarBakcup(strDestino, strDestino2, zipFile);

                worker.ReportProgress(100);
            }
            catch (Exception ex)
            {
                strErro = ex.Message;
                worker.ReportProgress(100);
            }
        }

        /// <summary>
        /// Same pattern as worker_DoWork. Here strDestino holds the backup file chosen in
        /// txtOrigem.
        /// </summary>
        private void worker_DoWorkRestore(object sender, DoWorkEventArgs e)
        {
            try
            {
                strErro = string.Empty;

                strHistory = "Restaurando backup aguarde...";

                workerRestore.ReportProgress(1);

                ProgramaBackupBLL.restaurarBackup(strDestino);

                workerRestore.ReportProgress(100);
            }
            catch (Exception ex)
            {
                strErro = ex.Message;
                workerRestore.ReportProgress(100);
            }
        }

        /// <summary>
        /// Runs on the UI thread because the worker was created there. The percentage is ignored
        /// and only strHistory is shown.
        /// </summary>
        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                lliProgresso.Label = strHistory;

                //força aparecer o strHistory
                App.DoEvents();
            }
            catch
            {
                throw;
            }
        }

        private void OnProgressChangedRestore(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                lliProgressoRestore.Label = strHistory;

                //força aparecer o strHistory
                App.DoEvents();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Re-enables the button and hides the progress bar. The open-destination button is shown
        /// even when strErro holds a failure.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnGerarBackup.IsEnabled = true;
            lliProgresso.Visibility = Visibility.Hidden;
            btnAbrirDestino.Visibility = Visibility.Visible;

            if (string.IsNullOrEmpty(strErro))
                bStatus.Content = @"Processo finalizado";
            else
                bStatus.Content = strErro;
        }

        /// <summary>
        /// Same as the backup completion, but without showing the open-destination button.
        /// </summary>
        private void worker_RunWorkerCompletedRestore(object sender, RunWorkerCompletedEventArgs e)
        {
            btnRestaurarBackup.IsEnabled = true;
            lliProgressoRestore.Visibility = Visibility.Hidden;

            if (string.IsNullOrEmpty(strErro))
                bStatus.Content = @"Processo finalizado";
            else
                bStatus.Content = strErro;
        }

        #endregion "Events BackgroundWorker"

        #region "Funções"

        /// <summary>
        /// Passes when at least one of the two destination boxes has text, as judged by
        /// isEmptyForBackup.
        /// </summary>
        private void validForm()
        {
            if (txtDestino.DisplayText.isEmptyForBackup() && txtDestino2.DisplayText.isEmptyForBackup())
                throw new Exception("Escolha um caminho de destino");
        }

        /// <summary>
        /// Requires a chosen source file before a restore starts.
        /// </summary>
        private void validFormRestore()
        {
            if (txtOrigem.DisplayText.isEmptyForBackup())
                throw new Exception("Selecione o arquivo de backup para restaurar");
        }

        #endregion "Funções"

        #region "btns"

        /// <summary>
        /// zipFile treats an unset checkbox as false. Validation errors from gerarBackup land in
        /// the status bar.
        /// </summary>
        private void btnGerarBackup_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                zipFile = chkCompactarArquivo.IsChecked.HasValue && chkCompactarArquivo.IsChecked.Value;
                gerarBackup(txtDestino.Text, txtDestino2.Text);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.Message;
            }
        }

        /// <summary>
        /// Shared by the button and the scheduler. validForm throws before any UI state changes, so
        /// a failed check leaves the buttons as they were.
        /// </summary>
        private void gerarBackup(string path, string pathAlternativo)
        {
            validForm();

            // Switches the tray icon text to the busy titles for this run.
            SetUpTrayIcon(true);

            //mostra a barra de progresso
            lliProgresso.Visibility = Visibility.Visible;
            btnAbrirDestino.Visibility = Visibility.Hidden;
            btnGerarBackup.IsEnabled = false;

            // The worker reads these fields, so they must be set before RunWorkerAsync.
            strDestino = path;
            strDestino2 = pathAlternativo;
            zipFile = chkCompactarArquivo.IsChecked.Value;

            //verifica se o caminho principal está vazio, caso esteja, ele passa o caminho alternativo para o principal e o alternativo fica vazio
            if (strDestino.isEmptyForBackup())
            {
                // Example: the main path is empty and the alternative is "X\b.bak". Then
                // strDestino becomes "X\b.bak" and strDestino2 becomes empty.
                strDestino = strDestino2;
                strDestino2 = string.Empty;
            }

            //dá tempo da tela atualizar
            App.DoEvents();

            //continua a thread principal responsável pela tela
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Validates the source, shows the restore progress and starts workerRestore. Errors go to
        /// the status bar.
        /// </summary>
        private void btnRestaurarBackup_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                validFormRestore();
                //mostra a barra de progresso
                lliProgressoRestore.Visibility = Visibility.Visible;

                btnRestaurarBackup.IsEnabled = false;

                // Reuses strDestino for the restore source, so the folder button afterwards points
                // at this file's folder.
                strDestino = txtOrigem.Text;

                //dá tempo da tela atualizar
                App.DoEvents();

                //continua a thread principal responsável pela tela
                workerRestore.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.Message;
            }
        }

        private void btnAbrirDestino_Click(object sender, RoutedEventArgs e)
        {
            // Opens the folder of strDestino through the shell. After a backup with an empty main
            // path, this is the alternative path.
            Process.Start(System.IO.Path.GetDirectoryName(strDestino));
        }

        #region "Localizar Arquivos"

        /// <summary>
        ///     Evento responsável por localizar o arquivo de restauração
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLocalizarOrigem_Click(object sender, RoutedEventArgs e)
        {
            // Picks a single existing file, starting in the application folder.
            var dlg = new OpenFileDialog
            {
                InitialDirectory = Convert.ToString(AppDomain.CurrentDomain.BaseDirectory),

                Multiselect = false,
                DefaultExt = ".bak",
                Filter = "Backup SQL (*.bak)|*.bak|All files(*.*)|*.*",
                CheckFileExists = true,
                CheckPathExists = true
            };

            var result = dlg.ShowDialog();
            if (result.Equals(System.Windows.Forms.DialogResult.OK))
            {
                txtOrigem.Text = dlg.FileName;
            }
        }

        /// <summary>
        /// If the dialog is cancelled, the current text comes back unchanged, but the settings are
        /// still saved.
        /// </summary>
        private void btnLocalizar_Click(object sender, RoutedEventArgs e)
        {
            txtDestino.EditValue = showSaveDialog(chkDiaSemanaLocal1.IsChecked.Value, txtDestino.DisplayText);
            saveConfiguracoes();
        }

        private void btnLocalizar2_Click(object sender, RoutedEventArgs e)
        {
            txtDestino2.Text = showSaveDialog(chkDiaSemanaLocal2.IsChecked.Value, txtDestino2.DisplayText);
            saveConfiguracoes();
        }

        /// <summary>
        /// Asks the BLL for the extension, filter and suggested name, all based on the compression
        /// checkbox. Substring(1) drops the first character of the name the BLL returns. The chosen
        /// path is returned, or the incoming path on cancel.
        /// </summary>
        private string showSaveDialog(bool nameDiaSemana, string path)
        {
            var dlg = new SaveFileDialog
            {
                InitialDirectory = Convert.ToString(AppDomain.CurrentDomain.BaseDirectory),
                DefaultExt = ProgramaBackupBLL.getFileExtension(chkCompactarArquivo.IsChecked.Value),
                Filter = ProgramaBackupBLL.getFilterWindow(chkCompactarArquivo.IsChecked.Value),
                FileName = ProgramaBackupBLL.getFileName(chkCompactarArquivo.IsChecked.Value, nameDiaSemana).Substring(1),
                CheckPathExists = true
            };

            var result = dlg.ShowDialog();
            if (result.Equals(System.Windows.Forms.DialogResult.OK))
                path = dlg.FileName;
            return path;
        }
        #endregion

        /// <summary>
        /// Saves only after loading has finished and while the combo holds both of its items.
        /// </summary>
        private void cbModoAbertura_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            if (!carregandoConfiguracoes && cbModoAbertura.Items.Count.Equals(2))
            {
                saveConfiguracoes();
            }
        }

        /// <summary>
        /// Saves before restarting the schedule, because startAgendamento reads the weekdays back
        /// from BackupConfigBLL rather than from the checkboxes.
        /// </summary>
        private void chkSemana_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (!carregandoConfiguracoes)
            {
                saveConfiguracoes();
                startAgendamento();
            }
        }

        /// <summary>
        /// Acts only when the hour differs from the stored one. The order is the same as for the
        /// weekday checkboxes: save, then reschedule.
        /// </summary>
        private void txtHora_LostFocus(object sender, RoutedEventArgs e)
        {
            if (Extension.getDateTimeValueForBackup(txtHora).TimeOfDay != BackupConfigBLL.getHoraBackup().TimeOfDay)
            {
                saveConfiguracoes();
                startAgendamento();
            }
        }
        /// <summary>
        /// Only saves the flag; the schedule is not restarted.
        /// </summary>
        private void chkDiaSemanaLocal1_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (!carregandoConfiguracoes)
            {
                saveConfiguracoes();
            }
        }
        private void chkDiaSemanaLocal2_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (!carregandoConfiguracoes)
            {
                saveConfiguracoes();
            }
        }

        #endregion "btns"

        #region "VISUAL"

        #region "Save/Load"
        /// <summary>
        /// Builds a BackupConfig from the controls and stores it, then writes the delay.
        /// </summary>
        private void saveConfiguracoes()
        {
            try
            {
                if (carregandoConfiguracoes)
                    return;
                var configs = new BackupConfig
                {
                    CaminhoBackup = txtDestino.DisplayText.isEmptyForBackup() ? txtDestino.Text : System.IO.Path.GetDirectoryName(txtDestino.Text),
                    CaminhoBackupAlternativo = txtDestino2.DisplayText.isEmptyForBackup() ? txtDestino2.Text : System.IO.Path.GetDirectoryName(txtDestino2.Text),
                    EstadoInicializacao = cbModoAbertura.SelectedItem is ComboBoxEditItem item ? item.Tag.ToString() : string.Empty,
                    HoraBackup = Extension.getDateTimeValueForBackup(txtHora),
                    DiasSemana = ToolProgramaBackup.getFlagDiaSemanaForBackup(false,chkSegunda.IsChecked.Value, chkTerca.IsChecked.Value, chkQuarta.IsChecked.Value, chkQuinta.IsChecked.Value, chkSexta.IsChecked.Value, chkSabado.IsChecked.Value, chkDomingo.IsChecked.Value),
                    DiaSemanaLocal1 = chkDiaSemanaLocal1.IsChecked.Value,
                    DiaSemanaLocal2 = chkDiaSemanaLocal2.IsChecked.Value,
                    CompactarArquivo = chkCompactarArquivo.IsChecked.HasValue && chkCompactarArquivo.IsChecked.Value
                };
                BackupConfigBLL.saveConfiguracoes(configs);
                saveDelayToFile();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.Message;
            }
        }

        /// <summary>
        /// Converts txtDelay with toIntForBackup, sets it on the shared instance and writes the
        /// config file, all inside the lock.
        /// </summary>
        private void saveDelayToFile()
        {
            try
            {
                lock (locker)
                {
                    BackupConfigFileBLL.Instance.Delay = Extension.toIntForBackup(txtDelay.Text);
                    BackupConfigFileBLL.writeBackupConfigFile();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.Message;
            }
        }

        /// <summary>
        /// Sets the flag first so the change events raised by these assignments do not save or
        /// reschedule. The flag is cleared on both the success and the failure path.
        /// </summary>
        private void loadConfiguracoes()
        {
            try
            { 
                carregandoConfiguracoes = true;
                txtDestino.EditValue = BackupConfigBLL.loadCaminhoBackupPrincipal();
                txtDestino2.EditValue = BackupConfigBLL.loadCaminhoBackupAlternativo();
                // The stored "0" or "1" becomes index 0 (Normal) or 1 (Minimizado).
                cbModoAbertura.SelectedIndex = BackupConfigBLL.getEstadoInicializacao().toIntForBackup();
                txtHora.EditValue = BackupConfigBLL.getHoraBackup();

                // Each checkbox tests its own bit. A value holding the Segunda and Sexta bits
                // checks only those two boxes.
                var dias = BackupConfigBLL.getDiasSemana();
                chkSegunda.IsChecked = (dias & (int)EnumDiaSemana.Segunda) > 0;
                chkTerca.IsChecked = (dias & (int)EnumDiaSemana.Terca) > 0;
                chkQuarta.IsChecked = (dias & (int)EnumDiaSemana.Quarta) > 0;
                chkQuinta.IsChecked = (dias & (int)EnumDiaSemana.Quinta) > 0;
                chkSexta.IsChecked = (dias & (int)EnumDiaSemana.Sexta) > 0;
                chkSabado.IsChecked = (dias & (int)EnumDiaSemana.Sabado) > 0;
                chkDomingo.IsChecked = (dias & (int)EnumDiaSemana.Domingo) > 0;
                chkDiaSemanaLocal1.IsChecked = BackupConfigBLL.getDiaSemanaLocal1();
                chkDiaSemanaLocal2.IsChecked = BackupConfigBLL.getDiaSemanaLocal2();
                chkCompactarArquivo.IsChecked = BackupConfigBLL.getCompactarArquivo();
                txtDelay.Text = BackupConfigFileBLL.Instance.Delay.ToString();
                startAgendamento();
                
                carregandoConfiguracoes = false;
            }
            catch (Exception ex)
            {
                carregandoConfiguracoes = false;
                bStatus.Content = ex.Message;
            }
        }
        #endregion
        #region "Agendamento"

        /// <summary>
        /// Reads the saved weekdays and stops any running timer. A new timer starts only when at
        /// least one weekday is set, so with no days set nothing is scheduled.
        /// </summary>
        private void startAgendamento()
        {
            
            var dias = BackupConfigBLL.getDiasSemana();
            stopTimer();
            if (dias > 0)
                setTimer();
        }

        /// <summary>
        /// Creates a timer that ticks once a minute on the UI thread.
        /// </summary>
        private void setTimer()
        {
            aTimer = new DispatcherTimer();
            aTimer.Tick += aTimer_Tick;
            aTimer.Interval = new TimeSpan(0, 1, 0);
            aTimer.Start();
        }

        private void stopTimer()
        {
            if (aTimer != null)
                aTimer.Stop();
        }

        /// <summary>
        /// Each minute asks BackupConfigBLL whether it is time for a backup. If so, it runs
        /// gerarBackup with the saved paths. Validation errors, and the exception RunWorkerAsync
        /// throws while the worker is still busy, land in the status bar.
        /// </summary>
        private void aTimer_Tick(object source, EventArgs e)
        {
            try
            {
                if (BackupConfigBLL.isTimeBackup())
                {
                    var path = BackupConfigBLL.loadCaminhoBackupPrincipal();
                    var pathAlternativo = BackupConfigBLL.loadCaminhoBackupAlternativo();

                    gerarBackup(path, pathAlternativo);
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.Message;
            }
        }

        #endregion
        #endregion "Visual"
        
        #region "Interface"

        /// <summary>
        /// Sets up the tray icon, hides the window and starts the startup countdown.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                SetUpTrayIcon();

                minimizeToTray();
                
                Delay();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessageForBackup();
            }
        }
        

        /// <summary>
        ///     Método responsável por enviar a janela para o tray
        /// </summary>
        private void minimizeToTray()
        {
            WindowState = WindowState.Minimized;
            notIcon.Visible = true;
            ShowInTaskbar = false; //hide from taskbar
            Hide(); //hide window
            // The save inside this call is skipped during startup, because carregandoConfiguracoes
            // is still true.
            notIcon.ShowBalloonTip(2);
            saveConfiguracoes();
        }

        /// <summary>
        ///     Método responsável por resgatar a janela do tray
        /// </summary>
        public void showThisWindow()
        {
            // Acts only on a minimized window, so clicks while it is already open do nothing.
            if (WindowState.Minimized.Equals(WindowState))
            {
                Show();
                notIcon.Visible = false;
                ShowInTaskbar = true;
                WindowState = WindowState.Normal;
            }
        }

        /// <summary>
        /// Runs when the tray icon is clicked.
        /// </summary>
        private void PrincipalUI_Resize(object sender, EventArgs e)
        {
            showThisWindow();
        }

        /// <summary>
        /// Any minimize sends the window to the tray instead of the taskbar.
        /// </summary>
        private void DXWindow_StateChanged(object sender, EventArgs e)
        {
            if (WindowState.Equals(WindowState.Minimized)) minimizeToTray();
        }

        #endregion "Interface"

        /// <summary>
        /// Switching compression rewrites the extension of both destination paths through the BLL.
        /// During loading the rewrite still happens, but the save is skipped.
        /// </summary>
        private void ChkCompactarArquivo_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            txtDestino.EditValue = ProgramaBackupBLL.changeExtensionFile(txtDestino.DisplayText, chkCompactarArquivo.IsChecked.Value);
            txtDestino2.EditValue = ProgramaBackupBLL.changeExtensionFile(txtDestino2.DisplayText, chkCompactarArquivo.IsChecked.Value);
            saveConfiguracoes();
        }

        /// <summary>
        /// Saving also writes the new delay to the config file through saveDelayToFile.
        /// </summary>
        private void txtDelay_LostFocus(object sender, RoutedEventArgs e)
        {
            saveConfiguracoes();
        }

        /// <summary>
        /// Brings the window back into the taskbar and hides the tray icon.
        /// </summary>
        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            WindowState = WindowState.Normal;
            ShowInTaskbar = true;
            notIcon.Visible = false;
        }

        /// <summary>
        /// Chooses the busy or idle titles and shows the balloon for 3000 ms.
        /// </summary>
        public void updateNotifyIcon(bool backupAtivo = false)
        {
            if (backupAtivo)
            {
                notIcon.BalloonTipTitle = "Mibevio - Backup(Processando)";
                notIcon.BalloonTipText = "Executando em segundo plano";
                notIcon.Text = "Mibevio - Backup(Processando)";
            }
            else
            {
                notIcon.BalloonTipTitle = "Mibevio - Backup";
                notIcon.BalloonTipText = "Executando em segundo plano";
                notIcon.Text = "Mibevio - Backup";
            }

            notIcon.ShowBalloonTip(3000);
        }

        /// <summary>
        /// Loads the icon from the application's embedded resource and refreshes its texts. It runs
        /// at load and again at every backup start.
        /// </summary>
        private void SetUpTrayIcon(bool backupAtivo = false)
        {
            var iconSource = System.Windows.Application.GetResourceStream(new Uri(@"pack://application:,,,/ProgramaBackup;component/backup.ico"));
            notIcon.Icon = new System.Drawing.Icon(iconSource.Stream);

            updateNotifyIcon(backupAtivo);
            // Each call attaches one more Click handler to the icon.
            notIcon.Click += PrincipalUI_Resize;
        }
    }
}
