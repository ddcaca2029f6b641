/*
 * Lets the user write a correction letter for an NF-e, send it, and print either the letter just
 * sent or one sent earlier. The constructor loads the earlier letters into the grid. Clicking send
 * validates the form and then starts the send on a background task. While that task runs, the
 * progress callback copies the shared history text into the label, and when it ends the send
 * button is re-enabled and the grid and buttons are refreshed. The history string and the sent
 * sequence number are shared between the UI thread and the worker, and callInitialTask lets only
 * one send run at a time.
 */
using Entity;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using Util;
using BLL;
using DAL;
using System.Windows.Controls;
using Util.Exceptions;
using Newtonsoft.Json;
using System.Xml.Linq;
using Util.Extensions;
using static Entity.Extensions;

namespace MibeVio.Comercial
{
    public partial class SaidaUI_CartaCorrecaoNFe : DevExpress.Xpf.Core.ThemedWindow
    {
        private String strHistory = string.Empty;
        private String strCartaCorrecao = string.Empty;
        /// <summary>
        /// Replaced on each send by a Progress created on the UI thread, so its callbacks run on
        /// that thread; the first instance has no handler.
        /// </summary>
        private static IProgress<Int32> progressList = new Progress<Int32>();
        private Movimento obj;
        /// <summary>
        /// Zero means no letter has been sent from this window, which keeps print hidden on the
        /// send tab.
        /// </summary>
        private Int32 sequenciaCartaEnviada;
        /// <summary>
        /// Holds the send that is running, so a second click gets that task back instead of
        /// starting another send.
        /// </summary>
        private Task initialTask;
        /// <summary>
        /// Set by the worker and read on completion to decide whether the typed text is cleared.
        /// </summary>
        private Boolean envioFalhou;

        public SaidaUI_CartaCorrecaoNFe(Movimento obj)
        {
            InitializeComponent();
            this.lblCondicao.Inlines.Add("A Carta de Correção é disciplinada pelo § 1o-A do art. 7o do Convênio S/N, de 15 de dezembro de 1970 e pode ser utilizada " +
                                         "para regularização de erro ocorrido na emissão de documento fiscal, desde que o erro não esteja relacionado com:");
            this.lblCondicao.Inlines.Add(new LineBreak());
            this.lblCondicao.Inlines.Add("I - as variáveis que determinam o valor do imposto tais como: base de cálculo, alíquota, diferença de preço, quantidade, valor da operação ou da prestação; ");
            this.lblCondicao.Inlines.Add(new LineBreak());
            this.lblCondicao.Inlines.Add("II - a correção de dados cadastrais que implique mudança do remetente ou do destinatário;");
            this.lblCondicao.Inlines.Add(new LineBreak());
            this.lblCondicao.Inlines.Add("III - a data de emissão ou de saída.");

            this.sequenciaCartaEnviada = 0;

            // Must run before updateGrid and showSendPrint, since both read this list.
            obj.Dados_NFe.CartasCorrecao = MovimentoNFeCartaCorrecaoBLL.list(obj.Dados_NFe.Ide);

            this.obj = obj;
            this.updateGrid();

            gpbNFe_Status.Visibility = Visibility.Collapsed;

            this.lblHistorico.Text = string.Empty;
            this.strHistory = string.Empty;
            this.txtCartaCorrecao.Focus();

            // Sets the buttons for whichever tab is selected at startup.
            showSendPrint();
        }

        private void showSendPrint()
        {
            // On the send tab, print appears only after a send in this window; on the
            // earlier-letters tab it appears when any letters exist.
            if ((tabCartaCorrecao.SelectedItem as DevExpress.Xpf.Core.DXTabItem).Name.Equals(tabEnviar.Name))
            {
                this.btnEnviar.Visibility = Visibility.Visible;
                this.btnImprimir.Visibility = sequenciaCartaEnviada.isNotZero() ? Visibility.Visible : Visibility.Collapsed;
            }
            else if ((tabCartaCorrecao.SelectedItem as DevExpress.Xpf.Core.DXTabItem).Name.Equals(tabAnteriores.Name))
            {
                this.btnEnviar.Visibility = Visibility.Collapsed;
                this.btnImprimir.Visibility = this.obj.Dados_NFe.CartasCorrecao.Any() ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        private void validForm()
        {
            // Texts of 15 characters pass; 14 characters throw.
            if (txtCartaCorrecao.Text.Length < 15)
                throw new ExceptionFP("Carta de Correção deve ter mais de 15 caracteres");

            // Only a situation equal to "A" is accepted.
            if (!obj.Dados_NFe.NFe_Situacao.Equals('A'.ToString()))
                throw new ExceptionFP($"Carta de Correção é permitida apenas para notas Autorizadas");
        }

        private void btnEnviar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                validForm();

                gpbNFe_Status.Visibility = Visibility.Visible;
                this.btnEnviar.IsEnabled = false;

                strHistory = $"1>   Preparando Carta de Correção{Environment.NewLine}";
                lblHistorico.Text = this.strHistory;
                // Copied into a field because the worker runs on a pool thread and cannot read WPF
                // controls.
                strCartaCorrecao = this.txtCartaCorrecao.Text;
                App.DoEvents();

                // Not awaited, so the handler returns while sending continues; errors from the
                // send are handled inside asyncWork, not by this catch.
                callInitialTask();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
                this.btnEnviar.IsEnabled = true;
            }

            App.DoEvents();
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e) => this.Close();

        private void BtnImprimir_Click(object sender, RoutedEventArgs e)
        {
            NFe_Print report = null;
            if ((tabCartaCorrecao.SelectedItem as DevExpress.Xpf.Core.DXTabItem).Name.Equals(tabEnviar.Name))
            {
                report = new NFe_Print(obj, NFe_Print.TIPO_REPORT.CARTA_CORRECAO, this.sequenciaCartaEnviada);
            }
            else if ((tabCartaCorrecao.SelectedItem as DevExpress.Xpf.Core.DXTabItem).Name.Equals(tabAnteriores.Name))
            {
                // Uses the sequence stored in the selected row of the earlier-letters grid.
                report = new NFe_Print(obj, NFe_Print.TIPO_REPORT.CARTA_CORRECAO, gridAnteriores.getIntValueFromSelectedItem("SequenciaCartaCorrecao"));
            }
            report.ShowDialog();
        }

        private void TabCartaCorrecao_SelectionChanged(object sender, DevExpress.Xpf.Core.TabControlSelectionChangedEventArgs e)
        {
            // Recomputes the buttons only when the tab index really changes.
            if (!e.NewSelectedIndex.Equals(e.OldSelectedIndex)) showSendPrint();
        }

        private void updateGrid()
        {
            gridAnteriores.ItemsSource = obj.Dados_NFe.CartasCorrecao;
            gridAnteriores.RefreshData();
        }

        public Task callInitialTask()
        {
            if (initialTask != null)
            {
                return initialTask;
            }

            initialTask = startInitialWork();

            return initialTask;
        }

        public async Task startInitialWork()
        {
            progressList = new Progress<Int32>((perc) =>
            {
                asyncProgress(perc);
            });

            // After the await, execution resumes on the UI thread, so asyncComplete can touch
            // controls; clearing initialTask allows the next send.
            await Task.Run(() => asyncWork(progressList));
            asyncComplete();
            initialTask = null;
        }

        private async Task asyncWork(IProgress<Int32> progress)
        {
            // Lowers the priority of the pool thread that runs the send.
            Thread.CurrentThread.Priority = ThreadPriority.Lowest;

            try
            {
                this.envioFalhou = false;
                // The BLL appends its steps to strHistory by reference and reports progress; its
                // result becomes the sequence used for printing.
                this.sequenciaCartaEnviada = MovimentoNFeCartaCorrecaoBLL.sendCartaCorrecao(this.strCartaCorrecao, obj, progress, ref this.strHistory);
            }
            catch (Exception ex)
            {
                // On failure the error is appended and 100 is reported so the label shows it;
                // sequenciaCartaEnviada keeps its earlier value.
                this.envioFalhou = true;
                this.strHistory += $"Error: {ex.getExceptionMessage()}";
                progress.Report(100);
            }
        }

        private void asyncProgress(Int32 progress)
        {
            // The reported percentage is ignored; the label simply shows the full history so far
            // and scrolls to its end.
            lblHistorico.Text = this.strHistory;
            scrollViewer1.ScrollToEnd();
            App.DoEvents();
        }

        private void asyncComplete()
        {
            this.btnEnviar.IsEnabled = true;
            // The text is kept after a failure so it can be edited and sent again.
            if (!this.envioFalhou)
                this.txtCartaCorrecao.EditValue = string.Empty;
            // Rebinds the grid and re-evaluates the buttons, so print shows once the sequence is
            // non-zero.
            this.updateGrid();
            showSendPrint();
        }
    }
}
