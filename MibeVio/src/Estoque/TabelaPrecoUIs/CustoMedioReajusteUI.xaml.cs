/*
 * Runs the average-cost readjustment in a window that starts it on opening. The constructor checks
 * access, reads the entry configuration and launches BLL.ProdutoPrecoBLL.reajustarCustoMedio on a
 * thread-pool thread. That call writes progress text into the static status field, and each
 * progress report copies that text to lblStatus. The close button appears only when the work ends.
 * Closing earlier asks for confirmation and cancels the token.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Data;
using System.Threading.Tasks;
using System.Threading;
using Entity;

namespace MibeVio.Estoque.TabelaPrecoUIs
{
    /// <summary>
    /// Interaction logic for CustoMedioReajusteUI.xaml
    /// </summary>
    public partial class CustoMedioReajusteUI : ThemedWindow
    {
        /// <summary>
        /// Written by reajustarCustoMedio through a ref argument from the worker thread, and read
        /// by asyncProgress. Being static, it is shared by every instance of this window.
        /// </summary>
        public static string status = string.Empty;
        private static IProgress<int> progressList = new Progress<int>();
        private Task initialTask = null;
        private CancellationTokenSource cts;

        private Entity.Configs.Entrada_Config configEntrada;
        
        public CustoMedioReajusteUI()
        {
            initializeWindow();
        }

        private void initializeWindow()
        {
            BLL.CommonBLL.verifBlockedByModoBridge();
            BLL.CommonBLL.valPermissaoNegativa(Entity.Tela.NaoPermiteReajustarCustoMedio, BLL.Tipo.Consultar);

            InitializeComponent();

            configEntrada = BLL.Configs.Entrada_ConfigBLL.get();
            
            // Stays hidden until asyncComplete runs, so leaving early goes through the window's
            // close box and DXWindow_Closing.
            btnFechar.Visibility = System.Windows.Visibility.Hidden;

            callInitialTask();
        }

        public Task callInitialTask()
        {
            if (initialTask != null)
                return initialTask;

            initialTask = startInitialWork();
            return initialTask;
        }
        public async Task startInitialWork()
        {
            try
            {
                // Created here, on the UI thread, so the Progress captures that synchronization
                // context and asyncProgress runs on the UI thread although reports come from the
                // worker.
                progressList = new Progress<int>(i => asyncProgress(i));

                cts = new CancellationTokenSource();
                CancellationToken token = cts.Token;

                await Task.Run(() => asyncWork(token));
                
                asyncComplete();
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }

        void asyncProgress(int progress)
        {
            // The reported number is ignored. The label shows whatever text status holds when the
            // report is processed.
            lblStatus.Content = status;
        }
        async Task asyncWork(CancellationToken token)
        {
            BLL.ProdutoPrecoBLL.reajustarCustoMedio(token, progressList, ref status, configEntrada.IgnorarDescontoCusto, configEntrada.AdicionarDifalAntecipacaoIcmsCusto);
        }

        void asyncComplete()
        {
            lblStatus.Content = "Processo concluído!";
            btnFechar.Visibility = System.Windows.Visibility.Visible;
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void DXWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // An async method's task stays in WaitingForActivation until the method finishes,
                // so this means the readjustment is still running. A finished or faulted task lets
                // the window close without asking.
                if (initialTask.Status.Equals(TaskStatus.WaitingForActivation))
                {
                    if (MessageBox.Show("Processo de reajuste em andamento. Deseja realmente interrompe-lo?", "", MessageBoxButton.YesNo, MessageBoxImage.Question).Equals(MessageBoxResult.No))
                        e.Cancel = true;
                    else
                        cts.Cancel();
                }
            }
            catch (Exception ex)
            {
                status = "Error: " + ex.getExceptionMessage();
            }
        }
    }
}
