/*
 * Imports CEST data either from a chosen CSV/TXT file or through the download option, on a
 * thread-pool thread. callInitialTask keeps one running task, so repeated clicks reuse it, and the
 * window refuses to close while that task is set. The import writes its progress text into the
 * static status field. Each progress report posts a dispatcher call that copies status into the
 * status bar. When the task finishes, the import controls are disabled, so one window runs one
 * import.
 */
using BLL;
using Entity;
using System;
using System.ComponentModel;
using System.Diagnostics;

using System.Windows;
using System.Windows.Threading;
using Util;
using DevExpress.Xpf.Core;

namespace MibeVio.Estoque {

    public partial class CestImportUI : ThemedWindow {
        private System.Threading.Tasks.Task initialTask = null;
        /// <summary>
        /// Static because it is passed by ref into importCest and read back on the UI thread by
        /// asyncProgress.
        /// </summary>
        public static string status = string.Empty;
        private static IProgress<int> progressList = new Progress<int>();
        
        public CestImportUI() {
            CommonBLL.verifBlockedByModoBridge();
            InitializeComponent();
            CommonBLL.valPermissao(Tela.CEST, Tipo.Criar);
        }

        private async System.Threading.Tasks.Task asyncWork(IProgress<int> progress) {
            try {
                System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.Lowest;
                CESTBLL.importCest(progress, ref status, caminhoArquivo);
            } catch (Exception e) {
                status = e.getExceptionMessage();
            } finally {
                // Runs on success or failure, so the status bar gets a final refresh, including
                // any error message caught above.
                progress.Report(100);
            }
        }
        
        public System.Threading.Tasks.Task callInitialTask() {
            if (initialTask != null)
                return initialTask;
            initialTask = startInitialWork();
            return initialTask;
        }

        public async System.Threading.Tasks.Task startInitialWork() {
            // Created on the UI thread, so Progress captures that thread's context; the reported
            // percentage is ignored and only the status text is shown.
            progressList = new Progress<int>((perc) => {
                asyncProgress();
            });
            await System.Threading.Tasks.Task.Run(() => asyncWork(progressList));
            asyncComplete();
            // Clearing the task lets the window close again; asyncComplete has already disabled
            // the import controls by this point.
            initialTask = null;
        }
        private void asyncProgress() => Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => {
            bStatus.Content = CestImportUI.status;
        }));
        
        private void asyncComplete() {
            biImportarManual.IsEnabled = false;
            biImportarDownload.IsEnabled = false;
            btnLocalizar.IsEnabled = false;
            txtDestino.IsEnabled= false;
        }

        /// <summary>
        /// Cancelling while initialTask is set keeps the window open until the import ends.
        /// </summary>
        private void WinCest_Closing(object sender, CancelEventArgs e) {
            try {
                if (this.initialTask != null) {
                    e.Cancel = true;
                }
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnLocalizar_Click(object sender, RoutedEventArgs e) => callLocalizar();

        private void clearForm() {
            caminhoArquivo = string.Empty;
            this.txtDestino.EditValue = string.Empty;
            this.bStatus.Content = string.Empty;
        }

        string caminhoArquivo = string.Empty;
        private void callLocalizar() {
            try {
                caminhoArquivo = CommonBLL.searchFileCsvOrTxt();
                this.txtDestino.EditValue = caminhoArquivo;
                bStatus.Content = string.Empty;
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biImportarManual_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                // The displayed path is checked first; a failure shows its message and returns
                // focus to the path field without starting the import.
                Tool.validImportManual(txtDestino.DisplayText);
                bStatus.Content = string.Empty;
                callInitialTask();
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
                txtDestino.Focus();
            }
        }

        /// <summary>
        /// Locks the file controls and clears caminhoArquivo, so this import starts with an empty
        /// path.
        /// </summary>
        private void biImportarDownload_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            lygLocalizarArquivo.IsEnabled = false;
            biImportarManual.IsEnabled = false;
            clearForm();
            callInitialTask();
        }

        private void biAjuda_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => Process.Start("https://www.help.example/publico/post.aspx?Id=69346194-5aef-4ee8-bc0b-10770e5b5ce4");
    }
}
