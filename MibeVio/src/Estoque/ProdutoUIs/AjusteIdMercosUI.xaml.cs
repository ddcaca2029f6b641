/*
 * Runs a long identifier adjustment in the background while keeping the window responsive, showing
 * progress text and allowing the run to be stopped. The constructor checks access, then starts the
 * work once. The business call runs on a pool thread and writes its messages into the shared
 * static status string. A progress callback copies that string to the label on the UI thread.
 * Closing the window while the work is pending asks for confirmation and then signals the
 * cancellation token.
 */
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Entity;
using BLL;
using System.Data.SqlClient;
using BLL.Mercos;

namespace MibeVio.Estoque.ProdutoUIs
{
    /// <summary>
    /// Interação lógica para AjusteIdMercosUI.xaml
    /// </summary>
    public partial class AjusteIdMercosUI : DevExpress.Xpf.Core.ThemedWindow
    {
        /// <summary>
        /// Static, so it is shared by every instance of this window. It is passed by ref into the
        /// business call, which is how its messages reach asyncProgess.
        /// </summary>
        public static string status = string.Empty;        
        private Task initialTask;
        private CancellationTokenSource cts;

        public AjusteIdMercosUI()
        {
            initializeWindow();
        }

        private void initializeWindow()
        {
            CommonBLL.valPermissao(Tela.AjusteIdMercos, Tipo.Permitido);
            CommonBLL.verifBlockedByModoBridge();
            InitializeComponent();
            // The constructor does not await this task. Exceptions are caught inside
            // startInitialWork and shown in the status bar.
            callInitialTask();
        }

        public Task callInitialTask()
        {
            // Returns the same task on repeated calls, so the work starts at most once per window.
            if (this.initialTask != null)
                return this.initialTask;

            this.initialTask = this.startInitialWork();
            return this.initialTask;
        }

        public async Task startInitialWork()
        {
            try
            {
                // The Progress is created here, before the first await, so it captures the UI
                // synchronization context and its callback may safely touch the labels.
                progressList = new Progress<int>((i) => { this.asyncProgess(i); });
                this.cts = new CancellationTokenSource();
                var token = this.cts.Token;
                await Task.Run(() => this.asyncWork(token));
                this.asyncComplete();
            }
            catch (Exception e)
            {
                bStatus.Content = e.getCompleteExceptionMessage();
            }
        }

        private void asyncProgess(Int32 progress)
        {
            // The reported integer is ignored; the label shows whatever text the business call
            // last placed in status.
            lblStatus.Content = (string)status;            
        }

        private async Task asyncWork(CancellationToken token)
        {
            AjusteIdMercosBLL.adjustmentIdMercos(token, progressList, ref status);
        }

        private static IProgress<Int32> progressList = new Progress<Int32>();

        private void asyncComplete()
        {
            lblStatus.Content = (string)"Processo concluído!";
        }

        private void DXWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // An async method's task reports WaitingForActivation until it finishes, so this
                // detects a run still in progress.
                if (this.initialTask.Status.Equals(TaskStatus.WaitingForActivation))
                {
                    if (MessageBox.Show("Processo de reajuste em andamento. Deseja realmente interrompe-lo?", "", MessageBoxButton.YesNo, MessageBoxImage.Question).Equals(MessageBoxResult.No))
                        e.Cancel = true;
                    else
                        this.cts.Cancel();
                }
            }
            catch (Exception ex)
            {
                // The error goes to the shared status text rather than a message box, and the
                // window still closes.
                status = "Error: " + ex.getExceptionMessage();
            }
        }
    }
}
