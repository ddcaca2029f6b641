/*
 * Runs the send of one service invoice (NFS-e) for a Movimento in a window and shows its progress.
 * After the window renders, callInitialTask starts startInitialWork, which runs asyncWork on a
 * pool thread. asyncWork validates the invoice, numbers it on the first send, and then sends and
 * polls it through either the third-party PlugNotas service or the web service. The worker writes
 * its progress into the shared strStatus and strHistory strings, and each progress report copies
 * them into the labels on the UI thread. When the work ends, asyncComplete chooses which buttons
 * to show from the final Descricao_Status.
 */
namespace MibeVio.Comercial
{
    #region

    using System;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using BLL;
    using BLL.NFe.XML;
    using Entity;
    using Util;
    using Util.Exceptions;
    using System.Windows.Controls;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.LayoutControl;
    using Util.Extensions;

    #endregion

    /// <summary>
    ///     Lógica interna para SaidaUIEnviarNFSe.xaml
    /// </summary>
    public partial class SaidaUIEnviarNFSe : DXWindow
    {
        /// <summary>
        ///     Guarda instância do objeto enviado para atualização
        /// </summary>
        public Movimento selObject;

        /// <summary>
        /// Set only in the constructor. When true and the invoice ends authorized, asyncComplete
        /// opens the print preview and then closes this window.
        /// </summary>
        private readonly bool blnAutoClose = false;
        /// <summary>
        /// Static, so every window of this class shares one field. startInitialWork replaces it
        /// before each run with a Progress bound to this window's asyncProgress, and the worker
        /// methods report through this field rather than their parameter.
        /// </summary>
        private static IProgress<int> progressList = new Progress<int>();

        /// <summary>
        /// Holds the running send so repeated triggers reuse it; startInitialWork clears it when
        /// the run finishes, which lets btnEnviar start a new run.
        /// </summary>
        private Task initialTask;

        /// <summary>
        ///     Texto com o retorno da operação
        /// </summary>
        private string strHistory = string.Empty;

        /// <summary>
        ///     Texto com o retorno da operação
        /// </summary>
        private string strStatus = string.Empty;
        /// <summary>
        /// Step counter put in front of each history line; asyncWork resets it to 1 on every run.
        /// </summary>
        private int passo = 0;
        /// <summary>
        /// Signed XML from the latest web service send; the same text is also stored in
        /// Dados_NFe.XML_Documento.
        /// </summary>
        private string xmlFinal = string.Empty;



        /// <summary>
        ///     Construtor padrão
        /// </summary>
        /// <param name="obj">Objeto para envio</param>
        /// <param name="autoclose">Imprime e fecha a janela após a autorização</param>
        public SaidaUIEnviarNFSe(Movimento obj, bool autoclose)
        {
            // Both fields must be set before InitializeWindow and configureTroco, because both
            // read selObject.
            selObject = obj;
            blnAutoClose = autoclose;
            InitializeWindow();
            configureTroco();
        }

        /// <summary>
        ///     Inicializa janela
        /// </summary>
        private void InitializeWindow()
        {
            // Runs before InitializeComponent, so any exception it throws leaves the constructor
            // before the controls exist.
            selObject.isValidSendDfe();
            InitializeComponent();
            // With no arguments, setupButtons only hides every button until a run decides what to
            // show.
            setupButtons();

            lblResult.Text = string.Empty;
            lblHistorico.Text = string.Empty;
            //Guarda informações considerando que não tem retorno

            strHistory = string.Empty;
            strStatus = string.Empty;
        }

        /// <summary>
        ///     Após a inicialização do conteúdo, disparar a persistência
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DXWindow_ContentRendered(object sender, EventArgs e) => callInitialTask();

        /// <summary>
        ///     Método que exibe o troco somente quando houver valor a devolver
        /// </summary>
        private void configureTroco()
        {
            // With a change value of 12.5, the "n" format shows it with the current culture's
            // group and decimal separators, for example "12.50".
            decimal troco = selObject.Recebido_Troco;
            if (troco.isZero())
                this.gpxTroco.Visibility = Visibility.Hidden;
            else
            {
                // Hidden rather than Collapsed, so the group keeps its layout space when no change
                // is due.
                this.gpxTroco.Visibility = Visibility.Visible;
                this.lblTroco.Text = troco.ToString("n");
            }
        }

        /// <summary>
        ///     Esta função chama a task sendo que caso já exista tarefa em execução armazenada no campo initialTask simplesmente
        ///     vai retornar
        ///     e não vai chamar novamente o método assincróno
        /// </summary>
        public Task callInitialTask()
        {
            //Somente pode chamar durante a inicialização do formulário
            if (initialTask != null)
                return initialTask;
            // startInitialWork returns at its first await, so the task is stored here while the
            // worker is still running.
            initialTask = startInitialWork();
            return initialTask;
        }

        /// <summary>
        ///     Chamada assíncrona inicial
        /// </summary>
        /// <returns></returns>
        public async Task startInitialWork()
        {
            // Created on the UI thread, so the Progress posts its callbacks back to that thread's
            // synchronization context.
            progressList = new Progress<int>(perc =>
            {
                // The percentage only triggers a refresh; what appears on screen comes from the
                // shared strings.
                asyncProgress(perc);
            });

            //Executa as operações assíncronas
            await Task.Run(() => asyncWork(progressList));

            //Método de progressão...
            asyncComplete();
            // Clearing the field allows the Enviar button to start a new run through
            // callInitialTask.
            initialTask = null;
        }

        /// <summary>
        ///     Chamada da barra de processamento executado dentro do asyncWork
        /// </summary>
        /// <param name="progress"></param>
        private void asyncProgress(int progress)
        {
            // Background priority lets input and rendering go first, so several quick reports may
            // show only the latest text.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                //Guarda em todos os momentos a string status
                lblResult.Text = strStatus;
                lblHistorico.Text = strHistory;
                // Keeps the newest history line in view as the history grows.
                scrollViewer1.ScrollToEnd();
            }));
        }

        /// <summary>
        ///     Método que termina impressão caso todos os processos foram finalizados
        /// </summary>
        private void asyncComplete()
        {
            // Runs on the UI thread after the await. Only the exact AUTORIZADO description counts
            // as authorized here, so a JA_ENVIADO result from the query loops goes to the else
            // branch and shows Enviar and Validador.
            if (selObject.Dados_NFe.Descricao_Status.Equals(Movimento_NFe.STATUS_NFSE.AUTORIZADO.toStringDescription()))
            {
                setupButtons(showImprimir: true);
                if (blnAutoClose)
                {
                    // ShowDialog blocks until the preview closes, and only then is this window
                    // closed.
                    NFe_Print f = new NFe_Print(selObject);
                    f.ShowDialog();
                    Close();
                }
            }
            else
                setupButtons(showEnviar: true, showValidador: true);
        }

        /// <summary>
        /// Called from the worker thread, so the query runs off the UI thread and only the label
        /// updates are sent to the Dispatcher.
        /// </summary>
        private void checkLimiteNota()
        {
            try
            {
                var alertNotasEmitidas = Movimento_NFeBLL.calcQuantNFSeMensal();
                // Send is the highest dispatcher priority, so the alert is queued ahead of pending
                // progress refreshes.
                Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                {
                    // A non-empty alert text shows the limit group; an empty text hides it.
                    if (alertNotasEmitidas.isNotEmpty())
                    {
                        gbxLimiteNota.Visibility = Visibility.Visible;
                        lblLimiteNotas.Text = alertNotasEmitidas;
                        gbxLimiteNota.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#1b4478");
                    }
                    else
                        gbxLimiteNota.Visibility = Visibility.Hidden;
                }));
            }
            catch (Exception e)
            {
                // The query's own message is shown in the limit group before the send is stopped.
                Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                {
                    gbxLimiteNota.Visibility = Visibility.Visible;
                    lblLimiteNotas.Text = e.Message;
                    gbxLimiteNota.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#202123");
                }));
                // Rethrowing ends asyncWork through its catch, so a failed limit check stops the
                // send and shows this text as the error.
                throw new ExceptionFP(string.Format("Validar total de NFSe emitidas"));
            }
        }

        /// <summary>
        ///     Método que concentra o processo que acontece em outra thread
        /// </summary>
        /// <param name="progress"></param>
        private async Task asyncWork(IProgress<int> progress)
        {
            try
            {
                // The limit check runs first, so a failure stops the run before any validation,
                // numbering or transmission.
                checkLimiteNota();
                setupButtons();
                passo = 1;
                // Clears the texts from a previous run, because a retry runs this method again
                // from the start.
                strStatus = strHistory = string.Empty;

                strStatus += "Validando nota...";
                strHistory += $"{passo++}>   Validando nota{Environment.NewLine}";
                progressList.Report(10);
                // Both validations report failure by throwing, and the catch below turns the
                // exception into the error status.
                Movimento_NFeBLL.isValidEmissao(selObject);
                selObject.isValidNF();

                // An empty Ide marks a first send. Later runs skip this block, so a retry keeps
                // the RPS batch and number it already received.
                if (selObject.Dados_NFe.Ide.isEmpty())
                {
                    selObject.Dados_NFe.Ide = Guid.NewGuid();
                    selObject.Dados_NFe.Save_Machine_Name = selObject.Save_Machine_Name;
                    // Falls back to the movement date when the exit date holds the default value.
                    selObject.Dados_NFe.Data_Emissao = selObject.Data_Saida.isDefaultDate() ? selObject.Data : selObject.Data_Saida;
                    selObject.Dados_NFe.Tipo_Ambiente = Login.get.DebugMode ? (int)Movimento_NFe.AMBIENTE.HOMOLOGACAO : (int)Movimento_NFe.AMBIENTE.PRODUCAO;
                    // The batch and the number both come from the Filial of the movement.
                    selObject.Dados_NFe.RpsLote = FilialBLL.upLastNfseRpsLote(selObject.Filial.Codigo);
                    selObject.Dados_NFe.RpsSerie = selObject.Filial.NfseRpsSerie;
                    selObject.Dados_NFe.RpsTipo = Movimento_NFe.TIPO_RPS.RPS.toStringDescription();
                    selObject.Dados_NFe.RpsNumero = FilialBLL.upLastNfseRpsNumero(selObject.Filial.Codigo);
                    selObject.NFSeIdentificador = selObject.Dados_NFe.Ide;

                    // The new identifiers are saved before transmission, so they survive a failure
                    // in any later step.
                    MovimentoBLL.saveNfeTransaction(selObject);
                }

                // The route depends on the logged-in Filial, not on selObject.Filial.
                if (Login.get.Filial.NfseTipoIntegracao == (int)Filial.TIPO_INTEGRACAO_NFSE.TERCEIROS)
                    sendNfseTerceiros();
                else
                    sendNfseWebservice();
            }
            catch (Exception e)
            {
                // The splash screen is hidden here in case it is still open when the error occurs.
                App.hideSplashScreen();
                //Variável guarda o texto que será exibido
                strStatus = "Error: " + e.getExceptionMessage();
                strHistory += "Error: " + e.getExceptionMessage();
                // Reporting sends the error text to the labels; asyncComplete then shows Enviar
                // and Validador for a retry.
                progressList.Report(100);
            }
        }

        private void sendNfseWebservice()
        {
            // An empty protocol or the ENVIAR status means the invoice must be built and sent. Any
            // other state means it was already sent, so the code only polls.
            if (selObject.Dados_NFe.NfseProtocolo.isEmpty() || selObject.Dados_NFe.Descricao_Status.Equals(Movimento_NFe.STATUS_NFSE.ENVIAR.toStringDescription()))
            {
                strStatus = "Gerando XML... ";
                strHistory += $"{passo++}>   Gerando XML{Environment.NewLine}";
                progressList.Report(20);
                string xml = NfAutorizacaoBLL.getXML(selObject);

                strStatus = "Assinando nota... ";
                strHistory += $"{passo++}>   Assinando nota{Environment.NewLine}";
                progressList.Report(30);
                // The signed text replaces the document XML, which the Validador button then
                // copies.
                xmlFinal = NfAutorizacaoBLL.AssinarXML(Login.get.Filial, xml, selObject, true);
                selObject.Dados_NFe.XML_Documento = xmlFinal;

                strStatus = "Transmitindo nota...";
                strHistory += $"{passo++}>   Transmitindo nota{Environment.NewLine}";
                progressList.Report(40);
                NfAutorizacaoBLL.NfEnviarAutorizacao(selObject);
                // A zero Codigo_Status after sending is treated as accepted: the result is saved
                // and then polled. Any other code ends the run with the error and the return
                // message.
                if (selObject.Dados_NFe.Codigo_Status.isZero())
                {
                    MovimentoBLL.saveNfeTransaction(selObject);
                    consultaNfseWebservice();
                }
                else
                {
                    strStatus = $"Erro ao enviar: {selObject.Dados_NFe.Codigo_Status} - {selObject.Dados_NFe.Descricao_Status}";
                    strHistory += $"Erro ao enviar: {selObject.Dados_NFe.Codigo_Status} - {selObject.Dados_NFe.Descricao_Status}{Environment.NewLine}{selObject.Dados_NFe.strMensagemRetorno}";
                    progressList.Report(100);
                }
            }
            else
                consultaNfseWebservice();
        }

        /// <summary>
        /// Polls at most 5 times and sleeps 15 seconds between attempts but not after the last, so
        /// it can wait about 60 seconds plus the call times. The sleep blocks the worker thread,
        /// not the UI.
        /// </summary>
        private void consultaNfseWebservice()
        {
            for (int i = 0; i < 5; i++)
            {
                strStatus = $"Consultando lote - Tentativa {i + 1}";
                strHistory += $"{passo++}>   Consultando lote: {selObject.Dados_NFe.RpsLote} - Protocolo: {selObject.Dados_NFe.NfseProtocolo} - Tentativa {i + 1}{Environment.NewLine}";
                progressList.Report(50);
                NfAutorizacaoBLL.NfConsultarAutorizacao(selObject);
                // Both AUTORIZADO and JA_ENVIADO count as success here: the result is saved and
                // the loop ends.
                if (selObject.Dados_NFe.Descricao_Status.Equals(Movimento_NFe.STATUS_NFSE.AUTORIZADO.toStringDescription())
                    || selObject.Dados_NFe.Descricao_Status.Equals(Movimento_NFe.STATUS_NFSE.JA_ENVIADO.toStringDescription()))
                {
                    strStatus = $"Salvando dados autorização: {selObject.Dados_NFe.Codigo_Status} - {selObject.Dados_NFe.Descricao_Status}";
                    strHistory += $"{passo++}>   Salvando dados autorização{Environment.NewLine}";
                    progressList.Report(50);
                    MovimentoBLL.saveNfeTransaction(selObject);
                    
                    //Prepara impressão
                    strStatus = "Preparando impressão";
                    strHistory += $"{passo++}>   Preparando impressão.{Environment.NewLine}";
                    progressList.Report(100);

                    strStatus = "Nota Eletrônica autorizada";
                    strHistory += $"{passo++}>   Nota Fiscal autorizada e disponível para impressão.{Environment.NewLine}";
                    progressList.Report(100);
                    break;
                }

                // ASSINADO or ENVIAR ends polling with the service's message. Any other status
                // retries after the sleep.
                if (selObject.Dados_NFe.Descricao_Status.Equals(Movimento_NFe.STATUS_NFSE.ASSINADO.toStringDescription()) || selObject.Dados_NFe.Descricao_Status.Equals(Movimento_NFe.STATUS_NFSE.ENVIAR.toStringDescription()))
                {
                    MovimentoBLL.saveNfeTransaction(selObject);
                    strStatus = "Retorno";
                    // This line does not increment passo, so both return lines share one step
                    // number; with passo 5 both show "5>" and passo becomes 6.
                    strHistory += $"{passo}>   Retorno: {selObject.Dados_NFe.Descricao_Status}{Environment.NewLine}";
                    strHistory += $"{passo++}>   Retorno: {selObject.Dados_NFe.strMensagemRetorno}{Environment.NewLine}";
                    progressList.Report(100);
                    break;
                }
                else
                {
                    if (i < 4)
                        System.Threading.Thread.Sleep(15000);
                }
            }
            // Runs after every exit from the loop, including when all five attempts fail, so the
            // labels always get the last texts.
            progressList.Report(100);
        }

        private void sendNfseTerceiros()
        {
            // Same test as the web service path, but it uses NfseId, the service's identifier,
            // instead of the protocol.
            if (selObject.Dados_NFe.NfseId.isEmpty() || selObject.Dados_NFe.Descricao_Status.Equals(Movimento_NFe.STATUS_NFSE.ENVIAR.toStringDescription()))
            {
                strStatus = "Transmitindo NFS-e...";
                strHistory += $"{passo++}>   Transmitindo NFS-e{Environment.NewLine}";
                progressList.Report(30);
                // Only a true result saves the returned status and starts polling. On false the
                // run ends with the transmit texts already on screen.
                if (BLL.PlugNotas.NfsePlugNotasBLL.sendNfse(selObject))
                {
                    strStatus = $"Salvando protocolo: {selObject.Dados_NFe.Codigo_Status} - {selObject.Dados_NFe.Descricao_Status}";
                    strHistory += $"{passo++}>   Salvando protocolo: {selObject.Dados_NFe.Codigo_Status} - {selObject.Dados_NFe.Descricao_Status}{Environment.NewLine}";
                    progressList.Report(40);
                    MovimentoBLL.saveNfeTransaction(selObject);                    
                    consultaNfseTerceiros();
                }
            }
            else
                consultaNfseTerceiros();
        }

        /// <summary>
        /// Same five-attempt, 15-second loop as consultaNfseWebservice, using the service's status
        /// query.
        /// </summary>
        private void consultaNfseTerceiros()
        {
            for (int i = 0; i < 5; i++)
            {
                strStatus = $"Consultando protocolo: {selObject.Dados_NFe.NfseId} - Tentativa {i + 1}";
                strHistory += $"{passo++}>   Consultando protocolo: {selObject.Dados_NFe.NfseId} - Tentativa {i + 1}{Environment.NewLine}";
                progressList.Report(50);
                // The status query updates Dados_NFe itself, and the checks below read it.
                BLL.PlugNotas.NfsePlugNotasBLL.getNfseStatus(selObject.Dados_NFe);
                if (selObject.Dados_NFe.Descricao_Status.Equals(Movimento_NFe.STATUS_NFSE.AUTORIZADO.toStringDescription()) || selObject.Dados_NFe.Descricao_Status.Equals(Movimento_NFe.STATUS_NFSE.JA_ENVIADO.toStringDescription()))
                {
                    strStatus = $"Baixando XML protocolo: {selObject.Dados_NFe.NfseId}";
                    strHistory += $"{passo++}>   Baixando XML protocolo: {selObject.Dados_NFe.NfseId}{Environment.NewLine}";
                    progressList.Report(60);
                    // The downloaded XML fills both the document and the authorization XML before
                    // the save.
                    selObject.Dados_NFe.XML_Documento = selObject.Dados_NFe.XML_Autorizacao = BLL.PlugNotas.NfsePlugNotasBLL.getNfseXml(selObject.Dados_NFe);
                    MovimentoBLL.saveNfeTransaction(selObject);
                    strStatus = "Preparando impressão";
                    strHistory += $"{passo++}>   Preparando impressão.{Environment.NewLine}";
                    // This branch does not report, so the report after the loop shows these texts.
                    break;
                }

                if (selObject.Dados_NFe.Descricao_Status.Equals(Movimento_NFe.STATUS_NFSE.ASSINADO.toStringDescription()) || selObject.Dados_NFe.Descricao_Status.Equals(Movimento_NFe.STATUS_NFSE.ENVIAR.toStringDescription()))
                {
                    MovimentoBLL.saveNfeTransaction(selObject);
                    strStatus = "Retorno";
                    // The three return lines share one step number, and only the last increments
                    // passo.
                    strHistory += $"{passo}>   Retorno: {selObject.Dados_NFe.NfseId}{Environment.NewLine}";
                    strHistory += $"{passo}>   Retorno: {selObject.Dados_NFe.Descricao_Status}{Environment.NewLine}";
                    strHistory += $"{passo++}>   Retorno: {selObject.Dados_NFe.strMensagemRetorno}{Environment.NewLine}";
                    progressList.Report(100);
                    break;
                }
                else
                {
                    if (i < 4)
                        System.Threading.Thread.Sleep(15000);
                }
            }

            // Runs after every exit from the loop, including the authorized branch, which does not
            // report on its own.
            progressList.Report(100);
        }

        /// <summary>
        ///     Evento que dispara impressão
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnImprimir_Click(object sender, RoutedEventArgs e)
            => printDocumento();

        /// <summary>
        ///     Método que exibe o preview da impressão da nota fiscal
        /// </summary>
        private void printDocumento()
        {
            // Opens a modal print preview for the current movement.
            NFe_Print f = new NFe_Print(selObject);
            f.ShowDialog();
        }

        #region Evento Click -  Imprimir

        private void btnEnviar_Email_Click(object sender, RoutedEventArgs e)
        {
            // Opens a modal window for sending the invoice by e-mail.
            SaidaUI_Enviar_EmailNFe f = new SaidaUI_Enviar_EmailNFe(selObject);
            f.ShowDialog();
        }
        #endregion

        /// <summary>
        /// Closes the window, unlike Escape, which only hides it.
        /// </summary>
        private void btnVoltar_Click(object sender, RoutedEventArgs e) => Close();

        /// <summary>
        /// Escape hides the window and does not close it, so the instance keeps its state.
        /// </summary>
        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyUp is used, so the key acts when it is released.
            if (e.Key == Key.Escape)
                Hide();
        }

        /// <summary>
        /// setupButtons calls this first, so every layout starts from all buttons hidden.
        /// </summary>
        private void hideAllButton()
        {
            // Hidden keeps each button's space, so the layout does not shift.
            btnEnviar.Visibility = btnImprimir.Visibility = btnAbrirValidador.Visibility = btnEnviar_Email.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Callable from any thread because all changes go through the Dispatcher. When several
        /// buttons are shown, the last one focused keeps focus: Validador over Enviar, and Imprimir
        /// when shown alone.
        /// </summary>
        private void setupButtons(bool showEnviar = false, bool showImprimir = false, bool showValidador = false)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                hideAllButton();
                if (showEnviar)
                {
                    btnEnviar.Visibility = Visibility.Visible;
                    btnEnviar.Focus();
                }
                if (showImprimir)
                {
                    // Printing and e-mail are offered together only for an authorized invoice.
                    btnImprimir.Visibility = btnEnviar_Email.Visibility = Visibility.Visible;
                    btnImprimir.Focus();
                }
                if (showValidador)
                {
                    btnAbrirValidador.Visibility = Visibility.Visible;
                    btnAbrirValidador.Focus();
                }
            }));
        }

        /// <summary>
        /// Starts a new run, or returns the running one if a send is still in progress.
        /// </summary>
        private void btnEnviar_Click(object sender, RoutedEventArgs e) => callInitialTask();

        /// <summary>
        /// Copies the payload for the active route to the clipboard: the third-party JSON, or the
        /// stored document XML for the web service.
        /// </summary>
        private void btnAbrirValidador_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same logged-in Filial test as asyncWork, so the copied content matches the
            // route that was used.
            if (Login.get.Filial.NfseTipoIntegracao == (int)Filial.TIPO_INTEGRACAO_NFSE.TERCEIROS)
                Clipboard.SetDataObject(BLL.PlugNotas.NfsePlugNotasBLL.getJsonNfse(selObject));
            else
                Clipboard.SetDataObject(selObject.Dados_NFe.XML_Documento);
        }

    }
}
