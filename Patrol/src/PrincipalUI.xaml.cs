/*
 * Runs the Patrol update window. On load it shows MibeVio.exe's date and version and the size of
 * any pending update, stops running MibeVio processes and keeps their paths in openProcesses. It
 * then starts one of two static background workers: the download worker when the Download folder
 * is missing or empty, otherwise the copy worker. After either path, the database version is
 * checked. If it is out of date, UpdateAutomatic is launched with the saved paths; otherwise those
 * paths are relaunched. Both paths end with Environment.Exit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using UpdateService;
using UpdateService.BLL;
using UpdateService.DAL;

namespace Patrol
{
    /// <summary>
    /// Interaction logic for PrincipalUI.xaml
    /// </summary>
    public partial class PrincipalUI : Window, IDisposable
    {
        /// <summary>
        /// Replaced in createEventLog by a log whose Source is the assembly name. Entries written
        /// before that use this default instance.
        /// </summary>
        private EventLog eventLog = new EventLog();
        /// <summary>
        /// Empty until Window_Loaded fills it from killOpenProcesses. Both worker paths later
        /// relaunch or pass on whatever it holds.
        /// </summary>
        private List<string> openProcesses = new List<string>();
        /// <summary>
        /// Left null by fillForm when there is no pending update.
        /// </summary>
        private Util.FileInfoAdapter fileInfo;

        /// <summary>
        /// Worker responsável pelo carregamento do objeto InformacaoArquivoEntity - Download dos arquivos
        /// </summary>
        public static readonly BackgroundWorker workerDownload = new BackgroundWorker();

        /// <summary>
        /// Worker responsável pela cópia dos arquivos
        /// </summary>
        public static readonly BackgroundWorker workerCopyFiles = new BackgroundWorker();

        public PrincipalUI()
        {
            initializeWindow();
        }

        /// <summary>
        /// The form is built before the event log, and both workers are set up last. Because the
        /// workers are static, every new window attaches another set of handlers to them.
        /// </summary>
        private void initializeWindow()
        {
            try
            {
                this.InitializeComponent();
                createEventLog();
                configWorkerDownload();
                configWorkerCopyFiles();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Utilitaries.getExceptionCustomMessage(ex));
                eventLog.WriteEntry($"Alerta do Patrol: {Utilitaries.getExceptionCustomMessage(ex)}", EventLogEntryType.Warning, UpdateServiceBLL.EventID);
            }

        }
        /// <summary>
        /// Throws when MibeVio.exe is missing. When no update is needed, size, new version and
        /// release notes link are left unset.
        /// </summary>
        private void fillForm()
        {
            /// RN0130 - Verificar existência do arquivo MibeVio.exe
            txtData.Content = PatrolBLL.getMibeVioFileCreatedDate().ToString("dd/MM/yyyy");
            string actualVersion = PatrolBLL.getMibeVioFileVersion();
            txtVersaoAtual.Content = actualVersion;

            // Runs the web service query on the UI thread while the window loads.
            fileInfo = PatrolBLL.getFileInformations(eventLog);

            // With no update pending, the size, new version and link fields are left at their
            // designer values.
            if (fileInfo == null)
                return;

            txtTamanhoArquivo.Content = fileInfo.Size;

            // RN0177 - Site de release notes da versão
            linkReleaseNotes.NavigateUri = PatrolBLL.getReleaseNotes(fileInfo.Version, actualVersion);

            txtVersaoUpdate.Content = fileInfo.Version;
        }

        private void createEventLog()
        {
            // WriteEntry uses this Source for every entry the window logs.
            eventLog = new EventLog {
                MachineName = Environment.MachineName,
                Source = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name
            };
        }

        /// <summary>
        /// Runs on the copy worker's thread. That worker has no completion handler, so this method
        /// does the version check and ends the process itself.
        /// </summary>
        private void copyFilesAndRestartProcesses()
        {
            eventLog.WriteEntry("Iniciando verificação de atualização de arquivos.", EventLogEntryType.Information, UpdateServiceBLL.EventID);

            /// Copiar os arquivos já baixados
            /// RN0123 - Exibição de atualizações
            UpdateServiceBLL.copyAlreadyExtractedFiles(eventLog);

            eventLog.WriteEntry("Finalizada verificação de atualização de arquivos.", EventLogEntryType.Information, UpdateServiceBLL.EventID);

            // Verificar versão
            checkVersionAndRestartOpenProcesses();

            Environment.Exit(0);
        }

        private void checkVersionAndRestartOpenProcesses()
        {
            /// Verificar versão atual
            eventLog.WriteEntry("Verificando necessidade da abertura do UpdateAutomatic.", EventLogEntryType.Information, UpdateServiceBLL.EventID);
            checkVersion();
        }

        /// <summary>
        /// RN0177 - Site de release notes da versão
        /// </summary>
        private void checkVersion()
        {
            // A false result means the database needs updating. In that case the saved MibeVio
            // processes are not relaunched here; their paths are handed to UpdateAutomatic
            // instead.
            if (!UpdateServiceBLL.checkCurrentVersionIsUpdated())
            {
                eventLog.WriteEntry($"Verificado que o banco necessita ser atualizado.", EventLogEntryType.Information, UpdateServiceBLL.EventID);

                // If an UpdateAutomatic instance is already running, nothing more is done.
                if (!checkUpdateAutomaticIsOpen())
                {
                    // BaseDirectory ends with a directory separator, so plain concatenation gives
                    // a full path.
                    String updateAutomatic = AppDomain.CurrentDomain.BaseDirectory + "UpdateAutomatic.exe";
                    if (File.Exists(updateAutomatic))
                    {
                        // Adicionar parâmetro que indica que o UpdateAutomatic foi aberto pelo Patrol
                        string parameter = $"-a {getOpenProcessesNames()}";

                        eventLog.WriteEntry($"Abrindo UpdateAutomatic para atualização do banco de dados.", EventLogEntryType.Information, UpdateServiceBLL.EventID);
                        eventLog.WriteEntry($"Parâmetro de abertura do UpdateAutomatic: {parameter}", EventLogEntryType.Information, UpdateServiceBLL.EventID);

                        Process process = new Process();
                        process.StartInfo = new ProcessStartInfo(updateAutomatic, parameter);
                        process.Start();
                    }
                    else
                    {
                        // On the copy path this is caught by workerCopyFiles_DoWork, which
                        // relaunches the saved processes. On the download path the completion
                        // handler rethrows it.
                        throw new Exception("Não foi possível localizar o Atualizador Automático. Entre em contato com o suporte");
                    }
                }
            }
            else
            {
                eventLog.WriteEntry($"Iniciando verificação da necessidade de reinialização de aplicativos MibeVio em execução.", EventLogEntryType.Information, UpdateServiceBLL.EventID);

                // RN0130 - Verificar necessidade de fechamento de processos MibeVio
                PatrolBLL.restartOpenProcesses(openProcesses, eventLog);

                eventLog.WriteEntry($"Finalizada verificação da necessidade de reinialização de aplicativos MibeVio em execução.", EventLogEntryType.Information, UpdateServiceBLL.EventID);
            }
        }

        private string getOpenProcessesNames() => string.Join("|", openProcesses);

        private bool checkUpdateAutomaticIsOpen()
        {
            // The name is given without ".exe" and matches every process of that name on the local
            // machine.
            Process[] proc = Process.GetProcessesByName("UpdateAutomatic");
            return proc.Any();
        }

        #region Background Workers
        /// <summary>
        /// Only the download worker gets a completion handler, so only its path finishes in
        /// worker_RunWorkerCompleted.
        /// </summary>
        private void configWorkerDownload()
        {
            try
            {
                workerDownload.DoWork += new DoWorkEventHandler(workerDonwload_DoWork);
                workerDownload.WorkerReportsProgress = true;
                workerDownload.WorkerSupportsCancellation = true;
                workerDownload.RunWorkerCompleted += worker_RunWorkerCompleted;
            }
            catch (Exception ex)
            {
                eventLog.WriteEntry($"Alerta do Patrol: {Utilitaries.getExceptionCustomMessage(ex)}", EventLogEntryType.Warning, UpdateServiceBLL.EventID);
                MessageBox.Show(Utilitaries.getExceptionCustomMessage(ex));
            }
        }

        private void configWorkerCopyFiles()
        {
            try
            {
                workerCopyFiles.DoWork += new DoWorkEventHandler(workerCopyFiles_DoWork);
                workerCopyFiles.WorkerReportsProgress = true;
                workerCopyFiles.WorkerSupportsCancellation = true;
            }
            catch (Exception ex)
            {
                eventLog.WriteEntry($"Alerta do Patrol: {Utilitaries.getExceptionCustomMessage(ex)}", EventLogEntryType.Warning, UpdateServiceBLL.EventID);
                MessageBox.Show(Utilitaries.getExceptionCustomMessage(ex));
            }
        }

        /// <summary>
        /// Worker Donwload de arquivo
        /// </summary>
        private void workerDonwload_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // ReportProgress needs WorkerReportsProgress to be true, which
                // configWorkerDownload sets.
                workerDownload.ReportProgress(10);

                // The download runs on its own thread so that this worker thread stays free to
                // poll for cancellation. Exceptions thrown inside that thread are not caught by
                // the catch block below.
                Thread thread = new Thread(delegate ()  
                {
                    // Checar se há necessidade do download de atualizações
                    // Caso não deixe baixar, prosseguir com abertura do UpdateAutomatic.exe
                    eventLog.WriteEntry($"Verificado se há necessisadade do download de atualizações", EventLogEntryType.Information, UpdateServiceBLL.EventID);
                    UpdateServiceBLL.checkDownloadAndExtractUpdateFiles(eventLog);
                });

                thread.Start();
                // This busy-wait checks CancellationPending until the download thread ends.
                while (thread.IsAlive)
                {
                    if (workerDownload.CancellationPending)
                    {
                        thread.Abort();
                        e.Cancel = true;
                        // The process exits here, so the completion handler never sees the
                        // cancellation.
                        Environment.Exit(0);
                    }
                    Thread.SpinWait(1);
                }

                workerDownload.ReportProgress(100);
            }
            catch (Exception ex)
            {
                // After this catch, DoWork returns normally, so worker_RunWorkerCompleted still
                // runs the version check and exits.
                eventLog.WriteEntry($"Alerta do Patrol: {Utilitaries.getExceptionCustomMessage(ex)}", EventLogEntryType.Warning, UpdateServiceBLL.EventID);
                MessageBox.Show(Utilitaries.getExceptionCustomMessage(ex));
                workerDownload.ReportProgress(100);
            }
        }

        private void workerCopyFiles_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Any failure in copying, the version check or the relaunch lands in the catch
                // block below.
                copyFilesAndRestartProcesses();
            }
            catch (Exception ex)
            {
                eventLog.WriteEntry($"Alerta do Patrol: {Utilitaries.getExceptionCustomMessage(ex)}", EventLogEntryType.Warning, UpdateServiceBLL.EventID);
                MessageBox.Show(Utilitaries.getExceptionCustomMessage(ex));
                workerCopyFiles.ReportProgress(100);
                // If the failure came from restartOpenProcesses itself, the whole list is tried
                // again from the start.
                PatrolBLL.restartOpenProcesses(openProcesses, eventLog);
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, here the UI thread, so the
        /// controls can be updated directly. It runs after downloads that finished normally or that
        /// failed inside the catch block.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Encerrar mensagem "Iniciando verificação de atualizações..."
                txtProgresso.Content = "Finalizado processo de atualização";
                btnCancelarAtualizacao.Visibility = Visibility.Collapsed;

                // Verificar versão
                checkVersionAndRestartOpenProcesses();

                Environment.Exit(0);
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// The click only acts while left Shift is held. After a Yes, a running download is
        /// cancelled, which ends the process from inside the worker; otherwise the application
        /// exits at once.
        /// </summary>
        private void BtnCancelarAtualizacao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                /// PBI0125
                if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftShift))
                {
                    MessageBoxResult result = MessageBox.Show("Há uma atualização sendo executada no momento. Deseja realmente interrompe-la?", "", MessageBoxButton.YesNo, MessageBoxImage.Warning);

                    if (result == MessageBoxResult.Yes)
                    {
                        if (PrincipalUI.workerDownload.IsBusy)
                            PrincipalUI.workerDownload.CancelAsync();
                        else
                            Environment.Exit(0);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                eventLog.WriteEntry($"Patrol inicializado.", EventLogEntryType.Information, UpdateServiceBLL.EventID);

                // If this throws, for example when MibeVio.exe is missing or the service cannot be
                // reached, the catch block below runs and no processes are stopped and no worker
                // starts.
                fillForm();

                /// RN0130 - Verificar necessidade de fechamento de processos MibeVio
                eventLog.WriteEntry($"Iniciando verificação de aplicativos MibeVio em execução.", EventLogEntryType.Information, UpdateServiceBLL.EventID);

                // Must run before either worker starts, because both later relaunch or pass on
                // these paths.
                openProcesses = UpdateServiceBLL.killOpenProcesses(eventLog);

                eventLog.WriteEntry($"Finalizada verificação de aplicativos MibeVio em execução.", EventLogEntryType.Information, UpdateServiceBLL.EventID);

                // Verificar se diretório existe ou se há algum arquivo dentro do diretório Download
                eventLog.WriteEntry($"Verificando se há arquivos de atualização já baixados", EventLogEntryType.Information, UpdateServiceBLL.EventID);
                // For example, a Download folder that exists but is empty takes the download path,
                // and any file or subfolder inside it takes the copy path.
                if (!Directory.Exists(UpdateServiceBLL.DownloadPath) || (Directory.Exists(UpdateServiceBLL.DownloadPath) && !Directory.EnumerateFileSystemEntries(UpdateServiceBLL.DownloadPath).Any()))
                {
                    // Buscar informações na Web sobre o atualizador
                    txtProgresso.Content = "Verificando atualizações. Por favor, aguarde...";
                    workerDownload.RunWorkerAsync();
                }
                else
                {
                    // Caso já tenha o arquivo de atualização salvo o SO, apenas fazer cópia do arquivo
                    txtProgresso.Content = "Efetuando a cópia dos arquivos previamente baixados.";
                    workerCopyFiles.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                eventLog.WriteEntry($"Alerta do Patrol: {Utilitaries.getExceptionCustomMessage(ex)}", EventLogEntryType.Warning, UpdateServiceBLL.EventID);

                txtProgresso.Content = string.Empty;
                MessageBox.Show(Utilitaries.getExceptionCustomMessage(ex));
            }
        }

        /// <summary>
        /// RN0177 - Site de release notes da versão: a plain window does not navigate, so the
        /// address opens in the default browser.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        #endregion

        public void Dispose()
        {
        }
    }
}
