/*
 * Imports NCM data in the background, either from a CSV or TXT file the user picks or through the
 * download button, which clears the path. callInitialTask starts at most one import at a time.
 * startInitialWork runs NcmBLL.importNcm on a pool thread, and a Progress<int> created on the UI
 * thread copies the shared status text into the status bar. When the import ends, the import
 * controls are disabled. The window refuses to close while an import is running.
 */
using BLL;
using Entity;
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Util;
using Util.Extensions;
using DevExpress.Xpf.Bars;
using System.Threading.Tasks;
using System.ComponentModel;

namespace MibeVio.Estoque.NcmUIs
{
    public partial class NcmImportUI : DevExpress.Xpf.Core.ThemedWindow, IDisposable
    {
        /// <summary>
        /// Non-null while an import is in progress; callInitialTask and DXWindow_Closing both rely
        /// on this.
        /// </summary>
        private Task initialTask = null;
        /// <summary>
        /// Static text that importNcm updates through ref, and that progress reports display; every
        /// instance of the window shares it.
        /// </summary>
        public static string status = string.Empty;
        private static IProgress<int> progressList = new Progress<int>();
        private string caminhoArquivo = string.Empty;

        public NcmImportUI()
        {
            CommonBLL.verifBlockedByModoBridge();
            InitializeComponent();
        }
        private async Task asyncWork(IProgress<int> progress)
        {
            try
            {
                // This lowers the priority of the pool thread that Task.Run supplied, not the
                // priority of the UI thread.
                System.Threading.Thread.CurrentThread.Priority = ThreadPriority.Lowest;
                NcmBLL.importNcm(progress, ref status, this.caminhoArquivo);
            }
            catch (Exception e)
            {
                // A failure becomes the status text instead of propagating, so the awaiting code
                // still reaches asyncComplete.
                status = e.getExceptionMessage();
            }
            finally
            {
                // The final report makes sure the last status, whether success or error, is shown
                // even if the import reported nothing.
                progress.Report(100);
            }
        }
        public Task callInitialTask()
        {
            // A second click during an import gets the running task back instead of starting
            // another import.
            if (initialTask != null) return initialTask;

            initialTask = startInitialWork();
            return initialTask;
        }
        public async Task startInitialWork()
        {
            // The Progress is created on the UI thread from a click, so its callback runs there;
            // the reported percentage itself is ignored.
            progressList = new Progress<int>(
                (int perc) =>
                {
                    this.asyncProgress();
                });

            await Task.Run(
                () => asyncWork(progressList));

            asyncComplete();

            // Clearing the task lets the window close again.
            initialTask = null;
        }
        private void asyncProgress()
        {
            // Background priority lets the status update wait behind more urgent UI work, and the
            // text is read when the update runs.
            this.Dispatcher.BeginInvoke(
                DispatcherPriority.Background,
                new Action(
                    () =>
                    {
                        this.bStatus.Content = status;
                    }));
        }
        private void asyncComplete()
        {
            // Once an import has finished, the import controls stay disabled for the life of the
            // window.
            this.biImportarManual.IsEnabled = false;
            this.biImportarDownload.IsEnabled = false;
            this.btnLocalizar.IsEnabled = false;
            this.txtDestino.IsEnabled = false;
        }
        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.clearForm();
            this.Close();
        }
        private void DXWindow_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // Closing is cancelled while an import runs, so the background work is not cut off
                // by closing the window.
                if (initialTask != null)
                    e.Cancel = true;
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }
        public void Dispose()
        {

        }


        private void btnLocalizar_Click(object sender, RoutedEventArgs e)
        {
            callLocalizar();
        }
        private void clearForm()
        {
            this.caminhoArquivo = string.Empty;
            this.txtDestino.EditValue = string.Empty;
            this.bStatus.Content = string.Empty;
        }
        private void callLocalizar()
        {
            try
            {
                caminhoArquivo = CommonBLL.searchFileCsvOrTxt();
                this.txtDestino.EditValue = caminhoArquivo;
                this.bStatus.Content = string.Empty;
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void biImportarManual_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The typed path is validated before starting, and a failure puts the focus back
                // on the path field.
                Tool.validImportManual(this.txtDestino.DisplayText);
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
            // File selection is disabled and the path is cleared, so importNcm receives an empty
            // path.
            this.lygLocalizarArquivo.IsEnabled = false;
            this.biImportarManual.IsEnabled = false;
            this.clearForm();
            this.callInitialTask();
        }
        private void biAjuda_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opens the help page with the system's default handler for the address.
            Process.Start("https://help.example/publico/post.aspx?Id=69346194-5aef-4ee8-bc0b-10770e5b5ce4");
        }
    }
}
