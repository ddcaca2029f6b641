/*
 * Runs the city import on one static BackgroundWorker shared by every import window and shows its
 * progress text. The import writes its messages into the static status string, and each progress
 * report copies that string to the label. On completion the window detaches its handlers, shows
 * the close button and prints the result; closing during a run asks before requesting
 * cancellation.
 */
using System;
using System.Windows;
using DevExpress.Xpf.Core;
using System.ComponentModel;
using BLL;
using static Entity.Extensions;

namespace MibeVio.CRM.CidadesUIs
{
    public partial class CidadesUI_Import : DXWindow, IDisposable
    {
        /// <summary>
        /// Static, so only one import runs at a time: a window opened while it is busy attaches its
        /// handlers to the running import instead of starting another.
        /// </summary>
        public static readonly BackgroundWorker worker = new BackgroundWorker();
        /// <summary>
        /// Written by the import through ref and by the error handlers, and read by
        /// OnProgressChanged.
        /// </summary>
        public static string status = string.Empty;
        public CidadesUI_Import()
        {
            CommonBLL.verifBlockedByModoBridge();
            InitializeComponent();
            // The close button stays hidden until the completion handler shows it.
            btnFechar.Visibility = Visibility.Hidden;
            // Handlers are added on each construction of the shared worker; each window removes
            // its set when the work completes.
            worker.DoWork += worker_DoWork;
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += OnProgressChanged;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
            // RunWorkerAsync throws while the worker is busy, hence the IsBusy check.
            if (!worker.IsBusy)
                worker.RunWorkerAsync();
            worker.WorkerSupportsCancellation = true;
        }

        void worker_DoWork(object sender, DoWorkEventArgs e)
        {

            try
            {
                try
                {
                    // The worker and status are passed so the import can report progress and write
                    // its own status text.
                    CidadesBLL.importCidades(worker, ref status);
                }
                catch (Util.Exceptions.ExceptionFP ExceptionFP)
                {
                    status = "Erro: " + ExceptionFP.getExceptionMessage();
                    // e.Result carries the error text to RunWorkerCompleted; a run without errors
                    // leaves it null.
                    e.Result = status;
                }
                catch (Exception ex)
                {
                    status = "Error: " + ex.getExceptionMessage();
                    e.Result = status;
                }
            }
            finally
            {
                // Placed in finally so the label gets the final status whether or not the import
                // failed; this relies on WorkerReportsProgress, set in the constructor.
                worker.ReportProgress(100);
            }
        }

        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The progress percentage is ignored and only the shared status text is shown.
            lblStatus.Content = status;
        }

        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Removing the handlers here stops the next window's += from stacking them on the
            // static worker.
            worker.DoWork -= worker_DoWork;
            worker.ProgressChanged -= OnProgressChanged;
            worker.RunWorkerCompleted -= worker_RunWorkerCompleted;
            btnFechar.Visibility = Visibility.Visible;
            // A null result, from a run without errors, shows the default completion text.
            lblStatus.Content = e.Result as string ?? "Processo concluído";
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void DXWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

            try
            {
                if (worker.IsBusy)
                {
                    // Answering No sets e.Cancel and keeps the window open.
                    MessageBoxResult msg = MessageBox.Show("Foi detectada uma importação no momento. Deseja realmente interrompe-la?", "", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                    if (msg == MessageBoxResult.Yes)
                    {
                        // CancelAsync only sets CancellationPending; the window then closes at
                        // once, and the import stops only if it checks that flag.
                        worker.CancelAsync();
                    }
                    else
                        e.Cancel = true;
                }
            }
            catch (Util.Exceptions.ExceptionFP ExceptionFP)
            {
                // Errors here reach only the status text, which appears on the next progress
                // report.
                status = "Erro: " + ExceptionFP.getExceptionMessage();
            }
            catch (Exception ex)
            {
                status = "Error: " + ex.getExceptionMessage();
            }


        }

        public void Dispose()
        {

        }


    }
}
