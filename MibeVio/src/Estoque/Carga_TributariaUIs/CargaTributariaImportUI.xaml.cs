/*
 * Runs a file import of tax burden data on a background task, with the progress callback showing
 * the shared status text in the status bar. The user either picks a CSV or TXT file and imports it
 * manually, or starts the download import, which first clears the chosen path. callInitialTask
 * lets only one import run at a time. While the task is running, the window cannot be closed. When
 * the import finishes, every import control is disabled, so each window runs the import at most
 * once.
 */
using System;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Editors;
using BLL;
using Entity;
using Util;
using System.Windows.Controls;
using System.Diagnostics;
using System.Windows;
using DevExpress.Xpf.Bars;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Windows.Threading;
using Util.Extensions;
using System.Threading;

namespace MibeVio.Estoque.Carga_TributariaUIs
{
    public partial class CargaTributariaImportUI : ThemedWindow, IDisposable
    {

        #region variaveis
        /// <summary>
        /// Path returned by the file picker and passed to the import; clearForm sets it back to
        /// empty before a download import.
        /// </summary>
        private string caminhoArquivo = string.Empty;

        /// <summary>
        /// Static and shared: the import writes it by ref, and asyncProgress copies whatever it
        /// holds into the status bar.
        /// </summary>
        public static string status = string.Empty;

        /// <summary>
        /// Replaced on each start so that its callback belongs to the current window.
        /// </summary>
        static IProgress<int> progressList = new Progress<int>();
        #endregion variaveis

        /// <summary>
        /// Non-null from the start of an import until it completes; callInitialTask and the Closing
        /// handler test it.
        /// </summary>
        private Task initialTask;

        public CargaTributariaImportUI()
        {
            CommonBLL.verifBlockedByModoBridge();

            InitializeComponent();
        }

        #region metodo assincorono

        private async Task asyncWork(IProgress<int> progress)
        {
            Thread.CurrentThread.Priority = ThreadPriority.Lowest;

            try
            {
                // Status goes by ref so the import can update the text that each progress report
                // then shows.
                Carga_TributariaBLL.importCargaTributaria(progress, ref status, this.caminhoArquivo);
            }
            catch (Exception ex)
            {
                // Storing the exception message as the status lets the final report in finally
                // show the failure to the user.
                status = ex.getExceptionMessage();
            }
            finally
            {
                // The final report runs whether or not the import threw, so the last status always
                // reaches the screen.
                progress.Report(100);
            }
        }

        public Task callInitialTask()
        {
            // A running task is handed back rather than started again, so a second click during an
            // import does not launch another.
            if (this.initialTask == null)
            {
                this.initialTask = startInitialWork();
                return this.initialTask;
            }
            else
            {
                return this.initialTask;
            }
        }

        public async Task startInitialWork()
        {
            // Built on the UI thread before the await, so its callbacks go through the UI context;
            // the percentage is ignored and only the status text is refreshed.
            progressList = new Progress<int>((perc) =>
            {
                asyncProgress();
            });
            await Task.Run(() => this.asyncWork(progressList));
            asyncComplete();
            // Cleared only after asyncComplete, so the window becomes closable once the controls
            // are locked.
            this.initialTask = null;
        }

        private void asyncProgress()
        {
            // Background priority puts status refreshes behind input and rendering work.
            base.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)delegate
            {
                bStatus.Content = status;

            });
        }

        private void asyncComplete()
        {
            biImportarManual.IsEnabled = false;
            biImportarDownload.IsEnabled = false;
            btnLocalizar.IsEnabled = false;
            txtDestino.IsEnabled = false;
        }
        #endregion metodo assincorono


        #region Eventos

        private void DXWindow_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                if (initialTask != null)
                {
                    // Cancelling the close keeps the window open while an import is still running.
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        public void Dispose() { }
        #endregion Eventos

        #region Botões

        private void btnLocalizar_Click(object sender, RoutedEventArgs e) => this.callLocalizar();

        #endregion

        #region Rotinas

        private void clearForm()
        {
            this.caminhoArquivo = string.Empty;

            txtDestino.EditValue = string.Empty;
            bStatus.Content = string.Empty;
        }

        private void callLocalizar()
        {

            try
            {
                this.caminhoArquivo = CommonBLL.searchFileCsvOrTxt();

                txtDestino.EditValue = caminhoArquivo;
                bStatus.Content = string.Empty;

            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biImportarManual_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // If validation throws, the catch shows its message and puts focus on the path
                // box, and no import starts.
                Tool.validImportManual(txtDestino.DisplayText);
                this.bStatus.Content = string.Empty;
                this.callInitialTask();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
                this.txtDestino.Focus();
            }
        }

        private void biImportarDownload_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The file-selection group and manual import are disabled first, so the user cannot
            // pick a file for this run.
            lygLocalizarArquivo.IsEnabled = false;
            biImportarManual.IsEnabled = false;

            this.clearForm();
            this.callInitialTask();
        }

        private void biAjuda_ItemClick(object sender, ItemClickEventArgs e) => Process.Start(@"https://docs.example/publico/post.aspx?Id=69346194-5aef-4ee8-bc0b-10770e5b5ce4");
        #endregion Rotinas
    }

}
