/*
 * Waits on a background task for a weight from the scale, starting once the window content is
 * rendered, and sets DialogResult to true when a positive reading arrives. Enter or the manual
 * button set pesagemManual and close, while Escape or cancel only close. Both go through
 * closeForm, which cancels the shared token and clears the scale's continaLeitura flag. peso and
 * pesagemManual stay public so they can be read after the window closes.
 */
using BLL;
using BLL.Toledo;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.LayoutControl;
using Entity;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Util.Extensions;

namespace PDV {
    /// <summary>
    /// Interaction logic for PesagemProdutoUI.xaml
    /// </summary>
    public partial class PesagemProdutoUI : ThemedWindow {

        public decimal peso;
        public bool pesagemManual = false;
        BalancaBLL balancaBLL;
        Venda_RapidaUI vendaRapidaUI;
        Task initialTask;
        System.Threading.CancellationTokenSource tokenSource;
        System.Threading.CancellationToken cancellationToken;

        private bool skipKeyUp = false;
        
        public PesagemProdutoUI(Venda_RapidaUI vendaRapidaUI) {
            InitializeComponent();
            Owner = vendaRapidaUI.principal;
            this.vendaRapidaUI = vendaRapidaUI;

            tokenSource = new System.Threading.CancellationTokenSource();
            cancellationToken = tokenSource.Token;

            balancaBLL = new BalancaBLL(System.IO.Ports.StopBits.None,
                System.IO.Ports.Handshake.None, 1500, 1500, true, true);
            skipKeyUp = true;//skip on mane key up because pdd win opened (enter) event
        }

        // Events
        private void btnLancarManual_Click(object sender, RoutedEventArgs e) { lancarManual(); }
        private void btnCancelar_Click(object sender, RoutedEventArgs e) { closeForm(); }
        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e) {
            if(skipKeyUp) {
                skipKeyUp = false;
            }else if (e.Key.Equals(Key.Escape)) closeForm();
            else if (e.Key.Equals(Key.Return)) lancarManual();
        }
        private void ThemedWindow_ContentRendered(object sender, EventArgs e) {
            callInitialTask();
        }

        /// <summary>
        /// click btn with pesagem readonly
        /// </summary>
        private void lancarManual() {
            pesagemManual = true;
            closeForm();
        }

        private async Task asyncWork() {
            System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.Lowest;
            peso = balancaBLL.Read();
        }

        public Task callInitialTask() {
            // If Enter is no longer held, its KeyUp already went to the previous window, so the
            // flag is cleared to keep the next real key from being ignored.
            if (!Keyboard.IsKeyDown(Key.Return)) skipKeyUp = false;//backup skip in case of error
            // A read already in progress is returned instead of starting a second one on the same
            // scale.
            if(initialTask != null) return initialTask;
            initialTask = startInitialWork();
            return initialTask;
        }

        /// <summary>
        /// Wait read balance
        /// </summary>
        public async Task startInitialWork() {
            try {
                // The token only stops the delegate from starting if it was cancelled first; the
                // continuation resumes on the UI thread, where asyncComplete and bStatus can touch
                // the window.
                await Task.Run(() => asyncWork(), cancellationToken);
                // Will continue here on not cancellationToken state.
                asyncComplete();
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
            // Cleared on success and failure alike, so a later callInitialTask starts a fresh
            // read.
            initialTask = null;
        }

        private void asyncComplete() {
            // A zero or negative reading leaves the window open for manual entry or cancel.
            if (peso.isGreaterThanZero()) DialogResult = true;
            tokenSource.Cancel();
        }

        private void closeForm() {
            tokenSource.Cancel();
            balancaBLL.continuaLeitura = false;
            Close();
        }
    }
}
