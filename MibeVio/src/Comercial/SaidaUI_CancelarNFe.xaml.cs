/*
 * Cancels the fiscal document held in a Movimento, choosing the route by its model: NFS-e goes
 * through PlugNotas or a webservice, and every other model, CF-e included, through one XML flow.
 * confirmForm checks the rules in validForm, copies the justification and starts a
 * BackgroundWorker. The worker methods append numbered steps to the shared strHistory and call
 * ReportProgress, and OnProgressChanged, running on the UI thread, copies that text into
 * lblHistorico. On success the updated Movimento is saved through MovimentoBLL.saveNfeTransaction,
 * and the send button is re-enabled when the worker finishes.
 */
namespace MibeVio.Comercial
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using BLL;
    using BLL.NFe.XML;
    using DevExpress.Xpf.Core;
    using Entity;
    using Util.Exceptions;
    using Util.Extensions;

    /// <summary>
    /// Lógica interna para SaidaUI_CancelarNFe.xaml
    /// </summary>
    public partial class SaidaUI_CancelarNFe : DXWindow
    {
        /// <summary>
        /// RunWorkerAsync throws if the worker is still busy, so btnEnviar is disabled before each
        /// run and re-enabled only in worker_RunWorkerCompleted.
        /// </summary>
        private readonly BackgroundWorker worker = new BackgroundWorker();

        /// <summary>
        /// Log written on the worker thread and read on the UI thread in OnProgressChanged; each
        /// step appends a line, and confirmForm resets it to the first line on each run.
        /// </summary>
        private string strHistory = string.Empty;
        private Movimento mov;

        /// <summary>
        /// Copy of txtJustificativa.Text taken on the UI thread in confirmForm, because the worker
        /// thread cannot read WPF controls.
        /// </summary>
        private string strJustificativa = string.Empty;

        public SaidaUI_CancelarNFe(Movimento obj)
        {
            initializeWindow(obj);
        }

        /// <summary>
        /// Starts the cancellation at once with the given justification and hides the header;
        /// confirmForm rethrows validation errors, so they leave this constructor to the caller
        /// instead of showing a message box.
        /// </summary>
        public SaidaUI_CancelarNFe(Movimento obj, string justificativa)
        {
            this.initializeWindow(obj);
            this.ResizeMode = ResizeMode.NoResize;
            this.txtJustificativa.Text = justificativa;
            this.layCabecalho.Visibility = Visibility.Hidden;
            this.confirmForm();
        }

        /// <summary>
        /// Both constructors call this once, so the worker handlers are attached once per window. A
        /// CF-e needs no justification, so its input is hidden and the status area shown from the
        /// start; other models show the justification box and keep the status area hidden until
        /// confirmForm runs.
        /// </summary>
        void initializeWindow(Movimento obj)
        {
            this.InitializeComponent();

            this.mov = obj;

            gpbNFe_Status.Visibility = Visibility.Hidden;
            this.lblHistorico.Text = string.Empty;
            this.strHistory = string.Empty;

            worker.DoWork += worker_DoWork;
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += OnProgressChanged;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;

            if (mov.Dados_NFe.getModelo.Equals(Movimento_NFe.MODELO.CFe))
            {
                this.Title = "Cancelar CF-e";
                txtJustificativa.Visibility = lblJustificativa.Visibility = Visibility.Hidden;
                gpbNFe_Status.Visibility = lblHistorico.Visibility = Visibility.Visible;
            }
            else
            {
                lblJustificativa.Visibility = txtJustificativa.Visibility = Visibility.Visible;
                gpbNFe_Status.Visibility = lblHistorico.Visibility = Visibility.Hidden;
                txtJustificativa.Focus();
            }
        }

        void validForm()
        {
            // On an NF-e a 14-character justification throws and 15 or more passes. CF-e skips
            // this check and the Situacao check, but must instead carry status code 6000.
            if (this.txtJustificativa.Text.Length < 15 && !mov.Dados_NFe.getModelo.Equals(Movimento_NFe.MODELO.CFe))
                throw new ExceptionFP("Justificativa deve ter mais de 15 caracteres");
            if (!mov.Dados_NFe.NFe_Situacao.Equals("A") && !mov.Dados_NFe.getModelo.Equals(Movimento_NFe.MODELO.CFe))
                throw new ExceptionFP("Nota Fiscal deve estar Autorizada para ser cancelada");
            if (!mov.Dados_NFe.Codigo_Status.Equals(6000) && mov.Dados_NFe.getModelo.Equals(Movimento_NFe.MODELO.CFe))
                throw new ExceptionFP("Cupom Fiscal deve estar Autorizado para ser cancelado");
        }

        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Only NFS-e is routed by the branch's integration type; every other model goes
            // through callCancelNF.
            if (mov.Dados_NFe.getModelo.Equals(Movimento_NFe.MODELO.NFSe))
            {
                if (Login.get.Filial.NfseTipoIntegracao.Equals(Filial.TIPO_INTEGRACAO_NFSE._PLUGNOTAS.toInt()))
                    callCancelNfseTerceiros();
                else
                    callCancelNfseWebsevice();
            }
            else
                callCancelNF();
        }

        void callCancelNF()
        {
            try
            {
                strHistory = strHistory + "2>   Gerando XML de cancelamento" + Environment.NewLine;
                worker.ReportProgress(10);

                string xml = NfCancelamentoBLL.getXMLCancelamento(strJustificativa, mov);

                strHistory = strHistory + "3>   Assinando XML" + Environment.NewLine;
                worker.ReportProgress(20);

                string assinado = string.Empty;
                // CF-e XML is sent unsigned, and its send call gets an extra argument built from
                // "CFe" plus the access key.
                if (!mov.Dados_NFe.getModelo.Equals(Movimento_NFe.MODELO.CFe))
                    assinado = NfCancelamentoBLL.AssinarXML(Login.get.Filial, xml, mov);
                else
                    assinado = xml;

                strHistory = strHistory + "4>   Enviando pedido de cancelamento" + Environment.NewLine;
                worker.ReportProgress(30);

                Movimento_NFe retorno = new Movimento_NFe();

                if (!mov.Dados_NFe.getModelo.Equals(Movimento_NFe.MODELO.CFe))
                    retorno = NfCancelamentoBLL.NFCancelamentoEnviar(assinado, mov.Dados_NFe.Lote, mov);
                else
                    retorno = NfCancelamentoBLL.NFCancelamentoEnviar(assinado, mov.Dados_NFe.Lote, mov, "CFe" + mov.Dados_NFe.Chave_Acesso);

                Movimento_NFe nfe = mov.Dados_NFe;

                // Either code takes the success branch; any other code only logs status and
                // description, and nothing is saved.
                if (retorno.Codigo_Status == 135 || retorno.Codigo_Status == 7000) //Tem Protocolo
                {
                    string info = "Protocolo";
                    string valorinfo = string.Empty;

                    nfe.Cancelado = true;

                    if (mov.Dados_NFe.getModelo.Equals(Movimento_NFe.MODELO.CFe)) //CFe
                    {
                        nfe.Data_Cancelamento = retorno.Data_Cancelamento;
                        nfe.Hora_Cancelamento = retorno.Hora_Cancelamento;
                        nfe.NumeroCupomCancelamento = retorno.NumeroCupomCancelamento;
                        nfe.ChaveAcessoCancelamento = retorno.ChaveAcessoCancelamento;
                        nfe.NumeroSerieSatCancelamento = retorno.NumeroSerieSatCancelamento;
                        nfe.AssinaturaQRCodeCupomCancelado = retorno.AssinaturaQRCodeCupomCancelado;
                        nfe.DigestValueCFeCancelamento = retorno.DigestValueCFeCancelamento;

                        info = "Chave cancelamento";
                        valorinfo = nfe.ChaveAcessoCancelamento;
                    }
                    else
                    {
                        // Date parts come from fixed positions in Data_Hora_Recebimento: year at
                        // indexes 0 to 3, month at 5 to 6, day at 8 to 9; the time is the seven
                        // characters from index 11. A reply shorter than 18 characters makes
                        // Substring throw, which the general catch logs as an error.
                        nfe.Data_Cancelamento =
                            new DateTime(
                                int.Parse(retorno.Data_Hora_Recebimento.Substring(0, 4)),
                                int.Parse(retorno.Data_Hora_Recebimento.Substring(5, 2)),
                                int.Parse(retorno.Data_Hora_Recebimento.Substring(8, 2)));

                        nfe.Hora_Cancelamento = retorno.Data_Hora_Recebimento.Substring(11, 7);
                        nfe.Protocolo_Cancelamento = retorno.Protocolo_Cancelamento;

                        valorinfo = nfe.Protocolo_Cancelamento;
                    }

                    nfe.XML_Canc = assinado;
                    nfe.XML_Retorno_Canc = retorno.XML_Retorno_Canc;

                    mov.Dados_NFe = nfe;

                    // The save runs on the worker thread before the result lines are logged, so a
                    // failed save skips them and the exception is logged instead.
                    MovimentoBLL.saveNfeTransaction(mov, false);

                    strHistory = strHistory + "5>   " + info + ": " + valorinfo + Environment.NewLine;
                    strHistory = strHistory + String.Format("5>   {0} - {1}{2}", retorno.Codigo_Status, retorno.Descricao_Status, Environment.NewLine);
                }
                else
                {
                    strHistory = strHistory + String.Format("5>   {0} - {1}{2}", retorno.Codigo_Status, retorno.Descricao_Status, Environment.NewLine);
                }
                worker.ReportProgress(100);
            }
            catch (ExceptionFP ex)
            {
                // Exceptions are logged, not rethrown, so the worker completes normally with the
                // message in the log; only the prefix differs from the general catch below.
                strHistory = strHistory + "Erro: " + ex.getExceptionMessage();
                worker.ReportProgress(100);
            }
            catch (Exception ex)
            {
                strHistory = strHistory + "Error: " + ex.getExceptionMessage();
                worker.ReportProgress(100);
            }
        }

        void callCancelNfseWebsevice()
        {
            try
            {
                strHistory = strHistory + "2>   Gerando XML de cancelamento" + Environment.NewLine;
                worker.ReportProgress(10);

                // Unlike callCancelNF, the generated and signed XML is stored straight on
                // mov.Dados_NFe and the send's return value is ignored; the outcome is read back
                // from mov.Dados_NFe.
                mov.Dados_NFe.XML_Canc = NfCancelamentoBLL.getXMLCancelamento(strJustificativa, mov);

                strHistory = strHistory + "3>   Assinando XML" + Environment.NewLine;
                worker.ReportProgress(20);

                mov.Dados_NFe.XML_Canc = NfCancelamentoBLL.AssinarXML(Login.get.Filial, mov.Dados_NFe.XML_Canc, mov);

                strHistory = strHistory + "4>   Enviando pedido de cancelamento" + Environment.NewLine;
                worker.ReportProgress(30);

                NfCancelamentoBLL.NFCancelamentoEnviar(mov.Dados_NFe.XML_Canc, mov.Dados_NFe.Lote, mov);

                // cMsg equal to 1 is the only case that saves and logs status code and
                // description; otherwise cMsg and strMensagemRetorno are logged and nothing is
                // saved.
                if (mov.Dados_NFe.cMsg.Equals(1))
                {
                    MovimentoBLL.saveNfeTransaction(mov, false);
                    strHistory = strHistory + String.Format("5>   {0} - {1}{2}", mov.Dados_NFe.Codigo_Status, mov.Dados_NFe.Descricao_Status, Environment.NewLine);
                }
                else
                    strHistory = strHistory + String.Format("5>   {0} - {1}{2}", mov.Dados_NFe.cMsg, mov.Dados_NFe.strMensagemRetorno, Environment.NewLine);

                worker.ReportProgress(100);
            }
            catch (Exception ex)
            {
                strHistory = strHistory + "Erro: " + ex.getExceptionMessage();
                worker.ReportProgress(100);
            }
        }

        void callCancelNfseTerceiros()
        {
            try
            {
                // No XML is generated or signed on this route, so the log runs from step 1
                // straight to the send as step 2.
                strHistory = strHistory + "2>   Enviando pedido de cancelamento" + Environment.NewLine;
                worker.ReportProgress(30);
                BLL.PlugNotas.NfsePlugNotasBLL.sendCancelamentoNfse(mov.Dados_NFe, strJustificativa);

                // Saved whenever sendCancelamentoNfse returns without throwing; no status is
                // checked first.
                MovimentoBLL.saveNfeTransaction(mov, false);

                strHistory = strHistory + "3>   Protocolo: " + mov.Dados_NFe.Protocolo_Cancelamento + Environment.NewLine;
                strHistory = strHistory + String.Format("3>   Nota: {0} - {1}{2}", mov.Dados_NFe.Numero_Nota, mov.Dados_NFe.Descricao_Status, Environment.NewLine);
                worker.ReportProgress(100);
            }
            catch (Exception ex)
            {
                strHistory = strHistory + "Error: " + ex.getExceptionMessage();
                worker.ReportProgress(100);
            }
        }

        /// <summary>
        /// The percentage is ignored; on each report the whole strHistory is copied to the label
        /// and scrolled to its end.
        /// </summary>
        void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.lblHistorico.Text = strHistory;
            this.scrollViewer1.ScrollToEnd();
            App.DoEvents();
        }

        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after every run, successful or not, because the worker methods catch their own
            // exceptions.
            btnEnviar.IsEnabled = true;
        }

        private void btnEnviar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Validation failures rethrown by confirmForm end up here as a message box; errors
                // inside the worker never reach this handler.
                confirmForm();
            }
            catch (ExceptionFP ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        void confirmForm()
        {
            try
            {
                validForm();

                gpbNFe_Status.Visibility = Visibility.Visible;
                lblHistorico.Visibility = Visibility.Visible;
                // Disabled before RunWorkerAsync so a second click cannot start the busy worker
                // again.
                btnEnviar.IsEnabled = false;

                strJustificativa = txtJustificativa.Text;
                strHistory = "1>   Preparando pedido de cancelamento" + Environment.NewLine;
                lblHistorico.Text = strHistory;
                App.DoEvents();
                worker.RunWorkerAsync();
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
