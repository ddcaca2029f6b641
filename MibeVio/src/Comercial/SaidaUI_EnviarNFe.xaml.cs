/*
 * Runs the issuing of one fiscal document inside a themed window. The window title names it NF-e,
 * NFC-e, CF-e or MDF-e from the movement's type. The constructor starts a BackgroundWorker whose
 * DoWork validates, saves, builds, signs and transmits the document. Each step writes strStatus
 * and strHistory and calls ReportProgress, and the dispatcher copies both texts to the labels.
 * RunWorkerCompleted then picks buttons, printing and closing from the final status code. With
 * Multi-NF on, the window only waits: a System.Timers timer polls the stored record until it stops
 * being pending or the try limit runs out. Buttons for retry, print, e-mail, validator and
 * contingency all act on the shared selObject.
 */
using DevExpress.XtraReports.UI;
using Entity;
using MibeVio.Comercial.MdfeUIs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BLL;
using BLL.NFe.XML;
using Util;
using Util.Exceptions;
using MibeVio.Comercial.SaidaUIs;
using Util.Extensions;

namespace MibeVio.Comercial {
    /// <summary>
    /// Interaction logic for SaidaUI_EnviarNFe.xaml
    /// </summary>
    public partial class SaidaUI_EnviarNFe : DevExpress.Xpf.Core.ThemedWindow {
        /// <summary>
        /// The movement being issued. Every step reads and changes its Dados_NFe in place, so the
        /// worker, the timer callback and the button handlers all share this one object.
        /// </summary>
        public Entity.Movimento selObject;
        /// <summary>
        /// Runs the whole send in DoWork. Retry and NF-e contingency call RunWorkerAsync on this
        /// same instance again.
        /// </summary>
        private BackgroundWorker worker = new BackgroundWorker();
        /// <summary>
        /// One-line current status shown in lblResult. It is written from the worker and timer
        /// threads and reaches the screen only through refreshHistoryAndStatus.
        /// </summary>
        private string strStatus        = string.Empty;
        /// <summary>
        /// Accumulated numbered log shown in lblHistorico. Each entry is prefixed with "passo&gt;".
        /// </summary>
        private string strHistory       = string.Empty;
        private bool blnAutoClose       = false;
        private bool blnNaoImprimir     = false;
        private bool printChaveAcesso   = false;
        /// <summary>
        /// Signed XML for NF-e, NFC-e and MDF-e, or the SAT return XML for CF-e. The validator
        /// button sends it for every model except CF-e.
        /// </summary>
        private string xml_final        = string.Empty;
        /// <summary>
        /// Unsigned XML from NfAutorizacaoBLL.getXML. For CF-e it is stored as XML_Documento and is
        /// the file the validator receives.
        /// </summary>
        private string xml_sat          = string.Empty;
        
        /// <summary>
        /// When true, DoWork signs the XML but skips transmission and calls enviarContingencia
        /// instead. DoWork rejects it for CF-e before anything is generated.
        /// </summary>
        private bool blnEnviarContingencia = false;
        /// <summary>
        /// Switches DoWork to the waiting path, where the window polls the stored record. It also
        /// enables the retry button.
        /// </summary>
        private bool blnMultiNf = false;
        private bool blnPrintMovSequencia = false;
        private bool blnEnviarEmail = false;
        private bool blnForceCloseOnEnd = false;
        /// <summary>
        /// Emission date the document had before DoWork moved it to now. The default value means
        /// "not set" and is tested with isNotDefaultDate before any retry uses it.
        /// </summary>
        private DateTime dataEmissaoOriginal = Tool.getDefaultDateTime();
        /// <summary>
        /// Emission date DoWork set for this run. The duplicate branch returns to it after trying
        /// the other dates.
        /// </summary>
        private DateTime dataEmissaoAtual = Tool.getDefaultDateTime();
        /// <summary>
        /// Step number prefixed to each history line. DoWork sets it to 1 at start, and every later
        /// helper only increments it.
        /// </summary>
        private int passo = 0;
        /// <summary>
        /// Number of Multi-NF polls in this run. It is compared with PDV.TimeoutRetornoMultiNf, so
        /// the limit is a count of tries, not seconds.
        /// </summary>
        private int timerCounter = 0;
        /// <summary>
        /// Polls for the Multi-NF result. It is disposed when polling ends, and trySendMultiNf
        /// replaces it with a new instance.
        /// </summary>
        System.Timers.Timer timerMultiNf = new System.Timers.Timer();
        public SaidaUI_EnviarNFe(Movimento obj, bool autoclose, bool naoimprimir = false, bool print_chave_acesso = false,
            bool enviarContingencia = false, bool multiNf = false, bool printMovSequencia = false, 
            bool enviarEmailAutomatico = false, bool forceCloseOnEnd = false) {
            // The theme is set before InitializeComponent, so controls are created with the user's
            // theme.
            DevExpress.Xpf.Core.ThemeManager.SetThemeName(this, Login.get.User.getTheme());
            // All options are copied into fields before InitializeWindow, because that call starts
            // the worker at once and DoWork reads these fields.
            selObject = obj;
            blnAutoClose = autoclose;
            blnForceCloseOnEnd = forceCloseOnEnd;
            blnNaoImprimir = naoimprimir;
            printChaveAcesso = print_chave_acesso;
            blnEnviarContingencia = enviarContingencia;
            blnMultiNf = multiNf;
            blnPrintMovSequencia = printMovSequencia;
            blnEnviarEmail = enviarEmailAutomatico;
            this.InitializeWindow();
            // Runs after InitializeWindow, which is where InitializeComponent creates gpxTroco and
            // lblTroco.
            this.configureTroco();
        }

        void InitializeWindow() {
            // The send check runs first, before any control exists and before the worker is wired.
            selObject.isValidSendDfe();
            InitializeComponent();
            
            // Models other than NF-e, NFC-e and CF-e all get the MDF-e title.
            if (selObject.isNfe()) {
                this.Title = "Enviar NF-e";
            } else if (selObject.isNfce()) {
                this.Title = "Enviar NFC-e";
            } else if (selObject.isCfe()) {
                this.Title = "Enviar CF-e";
            } else {
                this.Title = "Enviar MDF-e";
            }
            this.setupButtons(TIPO_BUTTONS.VOLTAR);
            lblResult.Text = string.Empty;
            lblHistorico.Text = string.Empty;
            this.strHistory = string.Empty;
            this.strStatus = string.Empty;
            // Handlers are attached before RunWorkerAsync. WorkerReportsProgress must be true, or
            // every ReportProgress call in DoWork throws InvalidOperationException.
            worker.DoWork += worker_DoWork;
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += OnProgressChanged;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Shows the change box only for a nonzero change. The "n" format gives group separators
        /// and two decimals in the current culture, for example 12.5 becomes 12.50.
        /// </summary>
        private void configureTroco() {
            var troco = this.selObject.Recebido_Troco;
            if (troco == 0) {
                this.gpxTroco.Visibility = Visibility.Collapsed;
                return;
            }

            this.gpxTroco.Visibility = Visibility.Visible;            
            this.lblTroco.Text = troco.ToString("n");
        }

        /// <summary>
        /// Selects which button set setupButtons shows. VOLTAR is also the fallback for any other
        /// value.
        /// </summary>
        enum TIPO_BUTTONS { SUCESSO = 0, TENTAR_NOVAMENTE = 1, VOLTAR = 2, SEM_RESPOSTA = 3 }
        /// <summary>
        /// Runs on a thread-pool thread, so all UI changes go through setupButtons and
        /// refreshHistoryAndStatus, which post to the dispatcher. Validation and send failures
        /// thrown inside the try become status text in the two catch blocks.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e) {
            try {
                // Resetando o tipo de emissao para Normal
                if (Login.get.AtivarContingenciaNFe) {
                    // With contingency switched on globally, the branch's SVC type is used.
                    // Otherwise the type goes back to normal unless it is already FSDA, so an FSDA
                    // choice survives a retry.
                    selObject.Dados_NFe.Tipo_Emissao = selObject.Filial.getTipoContingenciaSVC();
                } else {
                    if (!selObject.Dados_NFe.isTipoEmissaoFSDA) {
                        selObject.Dados_NFe.Tipo_Emissao = Movimento_NFe.TIPO_EMISSAO.TipoNormal.toInt();
                    }
                }
                // Only Voltar is visible while the send runs.
                this.setupButtons(TIPO_BUTTONS.VOLTAR);
                passo = 1;
                // Both texts are cleared each run, so a retry starts a fresh history.
                strStatus = strHistory = string.Empty;
                // Optional first line that names the movement by its sequence or ID.
                if (this.blnPrintMovSequencia) {
                    this.strStatus = $"Mov. {BLL.MovimentoBLL.getTypeSeqOrIde(selObject.getSeqOrIde).ToLower()} {selObject.getSeqOrIde}...";
                    this.strHistory = $"{passo}>   Mov. {BLL.MovimentoBLL.getTypeSeqOrIde(selObject.getSeqOrIde).ToLower()} {selObject.getSeqOrIde} {Environment.NewLine}";
                    passo++;
                }
                // Appends rather than assigns, because strStatus may already hold the movement
                // line.
                this.strStatus += "Validando nota...";
                this.strHistory += $"{passo}>   Validando nota" + Environment.NewLine;
                worker.ReportProgress(10);
                // These checks throw on failure, which ends the run in the catch blocks below.
                selObject.isValidNF();
                Movimento_NFeBLL.isValidNfeOnlyForEntrada(selObject);
                Movimento_NFeBLL.isValidEmissao(selObject);
                //Se a nota não tem identificador, a mesma estaria apenas como rascunho
                passo++;
                // The status is replaced, while the history keeps growing.
                strStatus = "Gerando XML...";
                strHistory += $"{passo}>   Gerando XML" + Environment.NewLine;
                worker.ReportProgress(20);
                // CF-e contingency is refused before any save, XML or SAT call happens.
                if (selObject.setTipo_NFe_Emissao.Equals(Movimento_NFe.MODELO.CFe) && blnEnviarContingencia) {                    
                    // CF-e-SAT nao tem contingencia. Nao realiza emissao com o mesmo numero em modo nao-fiscal depois
                    throw new ExceptionFP("Não é possível emissão de CF-e-SAT em contingência.");
                }


                // An empty Ide means the fiscal record was never saved, so saveNfeTransaction
                // creates it. If the save fails, Dados_NFe is replaced and the identifier for the
                // movement's type is cleared, so a retry starts from nothing; then the error is
                // rethrown.
                if (selObject.Dados_NFe.Ide.isEmpty()) {
                    try {
                        MovimentoBLL.saveNfeTransaction(selObject, blnMultiNf);
                    } catch {
                        selObject.Dados_NFe = new Movimento_NFe();
                        if (selObject.isMdfe()) {
                            selObject.MDFeIdentificador = Guid.Empty;
                        } else if (selObject.isNfe()) {
                            selObject.NFe_Identificador = Guid.Empty;
                        } else if (selObject.isCfe()) {
                            selObject.CFeIdentificador = Guid.Empty;
                        } else if (selObject.isNfce()) {
                            selObject.NFCe_Identificador = Guid.Empty;
                        }

                        throw;
                    } finally {
                        // The finally block runs on both success and failure. After a failed save
                        // it reads the dates from the fresh Movimento_NFe.
                        Financeiro_ContaBLL.updateNumeroNFeInFinanceiroConnta(selObject);
                        this.dataEmissaoOriginal = this.dataEmissaoAtual = selObject.Dados_NFe.Data_Emissao;
                    }

                } else {
                    // For a record saved before, the emission date moves to now and the key is
                    // rebuilt, while the old date is kept for the duplicate retries. Documents in
                    // contingency and CF-e keep their date.
                    if (!selObject.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.CONTINGENCIA.toStringDescription()) && 
                        !selObject.setTipo_NFe_Emissao.Equals(Movimento_NFe.MODELO.CFe)) {

                        this.dataEmissaoOriginal = selObject.Dados_NFe.Data_Emissao;
                        this.dataEmissaoAtual = DateTime.Now;
                        atualizaDataEmissao(dataEmissaoAtual);
                    }
                }
                // Multi-NF waits unless this is a contingency send. CF-e waits even in
                // contingency, since CF-e contingency was already refused above.
                if (blnMultiNf && (!blnEnviarContingencia || selObject.Dados_NFe.getModelo.Equals(Movimento_NFe.MODELO.CFe))) {
                    // A document already in contingency is only reported. RunWorkerCompleted then
                    // decides buttons from its status.
                    if (selObject.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.CONTINGENCIA.toStringDescription())) {
                        passo++;
                        this.strStatus = $"Documento fiscal emitido em contingência.";
                        this.strHistory += $"{passo}>   {this.strStatus}{Environment.NewLine}";
                        worker.ReportProgress(90);
                        return;
                    }

                    // The first poll runs inside the worker. The timer is started only if the
                    // record is still pending afterwards.
                    this.timerCounter = 0;
                    passo++;
                    this.strStatus = $"Aguardando o retorno do Multi-NF...";
                    this.strHistory += $"{passo}>   {this.strStatus}{Environment.NewLine}";
                    worker.ReportProgress(90);
                    checkEnvioMultiNf();
                    configTimerMultiNf(true);
                    return;
                }
                // Stored in xml_sat before signing, so the validator can later receive the
                // unsigned CF-e XML.
                string xmlGerado = NfAutorizacaoBLL.getXML(selObject);
                xml_sat = xmlGerado;

                passo++;
                // CF-e goes to the SAT through CFeBLL. Only return code 6000 copies the SAT data
                // into Dados_NFe and saves; any other code is not copied here.
                if (selObject.setTipo_NFe_Emissao == Movimento_NFe.MODELO.CFe) {
                    strStatus = "Transmitindo cupom...";
                    strHistory += $"{passo}>   Transmitindo cupom" + Environment.NewLine;
                    worker.ReportProgress(40);
                    CFeRespostaSat cFeRespostaSat = CFeBLL.EmissaoCFe(xmlGerado);
                    passo++;
                    if (cFeRespostaSat.Codigo == 6000) {
                        Movimento_NFe cfe = cFeRespostaSat.MovimentoNFe;

                        this.xml_final = cFeRespostaSat.Xml;
                        selObject.Dados_NFe.Codigo_Status = cFeRespostaSat.Codigo;
                        selObject.Dados_NFe.Descricao_Status = cFeRespostaSat.Mensagem;
                        selObject.Dados_NFe.Tipo_Ambiente = cfe.Tipo_Ambiente;
                        selObject.Dados_NFe.Serie = cfe.Serie;
                        selObject.Dados_NFe.Numero_Nota = cfe.Numero_Nota;
                        // The SAT emission date is used for both emission and authorization.
                        selObject.Dados_NFe.Data_Emissao = selObject.Dados_NFe.Data_Autorizacao = cfe.Data_Emissao;
                        selObject.Dados_NFe.Lote = cfe.Lote;
                        selObject.Dados_NFe.Chave_Acesso = cfe.Chave_Acesso;
                        selObject.Dados_NFe.Modelo = cfe.Modelo;
                        selObject.Dados_NFe.NumeroSerieSatEmissao = cfe.NumeroSerieSatEmissao;
                        selObject.Dados_NFe.Digest_Value = cfe.Digest_Value;
                        selObject.Dados_NFe.AssinaturaQRCodeCupom = cfe.AssinaturaQRCodeCupom;
                        // Document XML is the generated one and authorization XML is the SAT
                        // return.
                        selObject.Dados_NFe.XML_Documento = xml_sat;
                        selObject.Dados_NFe.XML_Autorizacao = xml_final;

                        saveReturnNF();
                    }
                } else {
                    // All other models are signed here, and the signed XML is stored as the
                    // document XML before sending.
                    this.strStatus = "Assinando nota... ";
                    this.strHistory += $"{passo}>   Assinando nota{Environment.NewLine}";
                    worker.ReportProgress(30);
                    this.xml_final = NfAutorizacaoBLL.AssinarXML(Login.get.Filial, xmlGerado, selObject, true);
                    selObject.Dados_NFe.XML_Documento = this.xml_final;
                    
                    passo++;
                    // In both branches the authorization call fills Dados_NFe.Codigo_Status and
                    // Descricao_Status, which the code below reads.
                    if (!blnEnviarContingencia) {
                        strStatus = "Transmitindo nota...";
                        strHistory += $"{passo}>   Transmitindo nota" + Environment.NewLine;
                        worker.ReportProgress(40);
                        if (selObject.Dados_NFe.isAssincrona) {
                            NfAutorizacaoBLL.NFeEnviarAutorizacaoAssincrona(selObject);
                        } else {
                            NfAutorizacaoBLL.NfEnviarAutorizacao(selObject);
                        }
                        // The code treats 100 or 150 as authorized and persists the result.
                        if (selObject.Dados_NFe.Codigo_Status == 100 || selObject.Dados_NFe.Codigo_Status == 150) {
                            this.saveReturnNF();
                            
                        } else if ((selObject.Dados_NFe.Codigo_Status == 204 || selObject.Dados_NFe.Codigo_Status == 539) && 
                            !selObject.setTipo_NFe_Emissao.Equals(Movimento_NFe.MODELO.NFSe)) {
                            /* Duplicidade de NF-e - Novos Tratamentos Familia passa a retornar 539 e Td continua como 204*/
                            passo++;
                            // On a duplicate, the note may already be authorized under a key built
                            // from another date. Protocol queries run in this order and stop at
                            // the first 100 or 150: current key, original date, movement date,
                            // then the same three after flipping the emission type.
                            strStatus = "Nota identificada como duplicada";
                            strHistory += $"{passo}>   Nota Fiscal identificada como duplicada." + Environment.NewLine;
                                                        
                            worker.ReportProgress(100);

                            passo++;
                            strStatus = "Conectando no servidor da SEFAZ";
                            strHistory += $"{passo}>   Tentando atualizar nota duplicada." + Environment.NewLine;
                            worker.ReportProgress(100);
                            // The first query uses the key built in this run with the current
                            // date.
                            string XML_ConsultaProtocolo = NFeBLL.getXML_ConsultaProtocolo(selObject);
                            NFeBLL.nfeConsultaProtocolo(selObject, XML_ConsultaProtocolo);

                            if (selObject.Dados_NFe.Codigo_Status == 100 || selObject.Dados_NFe.Codigo_Status == 150) {
                                saveReturnNF();

                            } else {
                                // The original date is tried only if it was set and differs from
                                // the current one in year or month (yyMM). A different day in the
                                // same month is skipped.
                                if(dataEmissaoOriginal.isNotDefaultDate() && 
                                    !selObject.Dados_NFe.Data_Emissao.ToString("yyMM").Equals(dataEmissaoOriginal.ToString("yyMM"))) {
                                    atualizaDataEmissao(dataEmissaoOriginal);
                                    XML_ConsultaProtocolo = NFeBLL.getXML_ConsultaProtocolo(selObject);
                                    NFeBLL.nfeConsultaProtocolo(selObject, XML_ConsultaProtocolo);
                                }

                                if (selObject.Dados_NFe.Codigo_Status == 100 || selObject.Dados_NFe.Codigo_Status == 150) {
                                    this.saveReturnNF();

                                } else {
                                    // Next the movement's own Data is tried, again only when its
                                    // yyMM differs.
                                    if (!selObject.Dados_NFe.Data_Emissao.ToString("yyMM").Equals(selObject.Data.ToString("yyMM"))) {
                                        atualizaDataEmissao(selObject.Data);
                                        XML_ConsultaProtocolo = NFeBLL.getXML_ConsultaProtocolo(selObject);
                                        NFeBLL.nfeConsultaProtocolo(selObject, XML_ConsultaProtocolo);
                                    }

                                    if (selObject.Dados_NFe.Codigo_Status == 100 || selObject.Dados_NFe.Codigo_Status == 150) {
                                        this.saveReturnNF();

                                    } else {
                                        // The type flips: normal NFC-e becomes NFC-e contingency,
                                        // and anything else becomes normal. For example, an NF-e
                                        // in SVC goes back to normal.
                                        selObject.Dados_NFe.Tipo_Emissao = 
                                            selObject.Dados_NFe.Tipo_Emissao.Equals(Movimento_NFe.TIPO_EMISSAO.TipoNormal.toInt()) && selObject.Dados_NFe.isNfce() ? 
                                            Movimento_NFe.TIPO_EMISSAO.TipoContigenciaNFCe.toInt() : 
                                            Movimento_NFe.TIPO_EMISSAO.TipoNormal.toInt();

                                        // Back to the current date under the flipped type.
                                        // atualizaDataEmissao rebuilds the key before the query.
                                        atualizaDataEmissao(dataEmissaoAtual);
                                        XML_ConsultaProtocolo = NFeBLL.getXML_ConsultaProtocolo(selObject);
                                        NFeBLL.nfeConsultaProtocolo(selObject, XML_ConsultaProtocolo);

                                        if (selObject.Dados_NFe.Codigo_Status == 100 || selObject.Dados_NFe.Codigo_Status == 150) {
                                            this.saveReturnNF();
                                        } else {
                                            // The same original-date and movement-date ladder is
                                            // repeated under the flipped type.
                                            if (dataEmissaoOriginal.isNotDefaultDate() &&
                                                !selObject.Dados_NFe.Data_Emissao.ToString("yyMM").Equals(dataEmissaoOriginal.ToString("yyMM"))) {
                                                atualizaDataEmissao(dataEmissaoOriginal);
                                                XML_ConsultaProtocolo = NFeBLL.getXML_ConsultaProtocolo(selObject);
                                                NFeBLL.nfeConsultaProtocolo(selObject, XML_ConsultaProtocolo);
                                            }
                                            if (selObject.Dados_NFe.Codigo_Status == 100 || selObject.Dados_NFe.Codigo_Status == 150) {
                                                this.saveReturnNF();

                                            } else {
                                                if (!selObject.Dados_NFe.Data_Emissao.ToString("yyMM").Equals(selObject.Data.ToString("yyMM"))) {
                                                    atualizaDataEmissao(selObject.Data);
                                                    XML_ConsultaProtocolo = NFeBLL.getXML_ConsultaProtocolo(selObject);
                                                    NFeBLL.nfeConsultaProtocolo(selObject, XML_ConsultaProtocolo);
                                                }
                                                if (selObject.Dados_NFe.Codigo_Status == 100 || selObject.Dados_NFe.Codigo_Status == 150) {
                                                    this.saveReturnNF();
                                                } else {
                                                    // Every attempt failed, so the last returned code
                                                    // and text are shown.
                                                    this.strStatus    = "Erro ao enviar: " + selObject.Dados_NFe.Codigo_Status.ToString() + " - " + selObject.Dados_NFe.Descricao_Status;
                                                    strHistory += "Erro ao enviar: " + selObject.Dados_NFe.Codigo_Status.ToString() + " - " + selObject.Dados_NFe.Descricao_Status;
                                                    worker.ReportProgress(100);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        } else {
                            // Any other rejection code ends here. RunWorkerCompleted then shows
                            // the retry buttons.
                            this.strStatus  = "Erro ao enviar: " + selObject.Dados_NFe.Codigo_Status.ToString() + " - " + selObject.Dados_NFe.Descricao_Status;
                            strHistory      += "Erro ao enviar: " + selObject.Dados_NFe.Codigo_Status.ToString() + " - " + selObject.Dados_NFe.Descricao_Status;
                            worker.ReportProgress(100);
                        }
                    } else {
                        this.strStatus     = "Enviando em modo contingência...";
                        // Contingency is started from inside DoWork. For NF-e, enviarContingencia
                        // calls RunWorkerAsync on this same worker.
                        strHistory += $"{passo}>   Gerando contingência {Environment.NewLine}";
                        worker.ReportProgress(40);
                        enviarContingencia();
                    }
                }
                
            } catch (ExceptionFP exc) {
                // CF-e data without a number is discarded and the splash screen closed, so the
                // window shows the error.
                clearCamposCFe();
                App.hideSplashScreen();
                this.strStatus    = exc.getExceptionMessage();
                strHistory += "Erro: " + exc.getExceptionMessage();
                worker.ReportProgress(100);
            } catch (Exception exc) {
                this.clearCamposCFe();
                App.hideSplashScreen();
                this.strStatus    = "Error: " + exc.getExceptionMessage();
                strHistory += "Error: " + exc.getExceptionMessage();
                // This one connection-reset message is replaced by a hint about SSL in the
                // branch's settings.
                if(exc.getExceptionMessage().Equals("Foi forçado o cancelamento de uma conexão existente pelo host remoto")) {
                    strStatus   = "Ative o modo envio por SSL automatico no cadastro da Filial e reinicie o sistema.";
                    strHistory     += ". " + strStatus;
                }
                worker.ReportProgress(100);
            }
        }

        private void configTimerMultiNf(bool starTimer = false) {            
            // The PDV interval is in seconds, for example 5 gives 5000 ms. The timer is set only
            // when that is positive and the record is still pending.
            var interval = Login.get.PDV.IntervaloConsultaMultiNf * 1000;
            if (interval.isGreaterThanZero() && selObject.Dados_NFe.PendenteMultiNf) {
                this.timerMultiNf.Interval = interval;
                this.timerMultiNf.Elapsed += OnTimedEventMultiNf;
                // The first tick fires once. OnTimedEventMultiNf turns AutoReset on after each
                // check that is still pending.
                this.timerMultiNf.AutoReset = false;
                if (starTimer) {
                    this.timerMultiNf.Start();
                }
            }
        }
        /// <summary>
        /// Reloads Dados_NFe from storage by Ide, replacing the object. It then ends in one of
        /// three ways: finished (authorized, not numbered, or error), timed out, or still pending.
        /// </summary>
        private void checkEnvioMultiNf() {
            timerCounter++;
            // The status shows the try number, for example "3ª tentativa" on the third poll.
            strStatus = $"{"Aguardando o retorno do Multi-NF:"}  {timerCounter}ª tentativa...";
            refreshHistoryAndStatus();
            this.selObject.Dados_NFe = Movimento_NFeBLL.get(selObject.Dados_NFe.Ide);

            // The other process has finished, so polling stops before the result is reported.
            if (!selObject.Dados_NFe.PendenteMultiNf) {
                disposeTimer();
                passo++;
                if (selObject.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.AUTORIZADA.toStringDescription())) {
                    this.returnDfeAutorizado();

                    // While the worker still runs (the check right after saving), its completion
                    // handler sees the same status and prints, so only a timer tick prints here.
                    if (selObject.setTipo_NFe_Emissao == Movimento_NFe.MODELO.NFCe && !this.blnNaoImprimir && !worker.IsBusy) {
                        TicketBLL.printTermicaNfce(selObject, this.printChaveAcesso);

                    } else if (selObject.setTipo_NFe_Emissao == Movimento_NFe.MODELO.CFe && !this.blnNaoImprimir && !worker.IsBusy) {
                        TicketBLL.printCfe(selObject);

                    } else if (this.blnNaoImprimir) {
                        // When no print is wanted, the success buttons are shown here, since no
                        // completion handler may follow a timer tick.
                        this.setupButtons(TIPO_BUTTONS.SUCESSO);
                    }
                    // Closing is posted to the dispatcher because this method runs on the worker
                    // or timer thread.
                    this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => {                        
                        if (this.blnAutoClose) {
                            this.Close();
                        }
                    }));
                } else if (!selObject.Dados_NFe.getModelo.Equals(Movimento_NFe.MODELO.CFe) && 
                    !selObject.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.AUTORIZADA.toStringDescription()) &&
                    selObject.Dados_NFe.Numero_Nota.isZero()) {

                    // The document is not CF-e, not authorized and still has number zero. Its
                    // situation is reported so the user can retry.
                    this.strStatus = $"O documento fiscal {selObject.Dados_NFe.Serie}-{selObject.Dados_NFe.Numero_Nota} se encontra {selObject.Dados_NFe.getNFe_Situacao.ToLower()}.";
                    strHistory += $"{passo}>   {strStatus}{Environment.NewLine}";
                    setupButtons(TIPO_BUTTONS.TENTAR_NOVAMENTE);
                }else {
                    // A zero code is left out together with its dash. Code 301 gives "Erro ao
                    // enviar: 301 - text.", and code 0 gives "Erro ao enviar:  text.".
                    var codStatus = selObject.Dados_NFe.Codigo_Status.isZero() ? string.Empty : selObject.Dados_NFe.Codigo_Status.ToString();                    
                    this.strStatus = $"Erro ao enviar: {codStatus}{(codStatus.isEmpty() ? string.Empty : " -")} {selObject.Dados_NFe.Descricao_Status}.";

                    strHistory += $"{passo}>   {strStatus}{Environment.NewLine}";
                    setupButtons(TIPO_BUTTONS.TENTAR_NOVAMENTE);
                }
            } else if (timerCounter > Login.get.PDV.TimeoutRetornoMultiNf) {
                disposeTimer();
                passo++;
                this.strStatus = "Não houve resposta do Multi-NF, tente novamente mais tarde.";
                strHistory += $"{passo}>   {strStatus}{Environment.NewLine}";
                this.setupButtons(TIPO_BUTTONS.SEM_RESPOSTA);
            } else {
                // Still pending within the limit. The status was already pushed above, so nothing
                // else is refreshed.
                return;
            }
            refreshHistoryAndStatus();
        }
        /// <summary>
        /// Callable from any thread. It posts to the dispatcher and scrolls the history to its end.
        /// </summary>
        void refreshHistoryAndStatus() {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => {
                lblResult.Text = this.strStatus;
                lblHistorico.Text = this.strHistory;
                this.scrollViewer1.ScrollToEnd();
            }));
        }
        void disposeTimer() {
            // AutoReset is cleared before Stop, so a handler running at that moment does not rearm
            // the timer.
            this.timerMultiNf.AutoReset = false;
            this.timerMultiNf.Stop();
            this.timerMultiNf.Dispose();
        }

        /// <summary>
        /// Runs on a thread-pool thread for each tick. It stops polling once the record is done or
        /// the limit is passed, and otherwise lets the timer keep firing at its interval.
        /// </summary>
        private void OnTimedEventMultiNf(Object source, System.Timers.ElapsedEventArgs e) {
            try {
                checkEnvioMultiNf();               

                if (!selObject.Dados_NFe.PendenteMultiNf || this.timerCounter > Login.get.PDV.TimeoutRetornoMultiNf) {
                    disposeTimer();
                    return;
                }
                this.timerMultiNf.AutoReset = true;
            }catch (Exception exc) {
                // After an error polling keeps going, and the message box is shown from the timer
                // thread.
                this.timerMultiNf.AutoReset = true;
                MessageBox.Show("Erro: " + exc.getExceptionMessage());
            }
        }
        
        private void clearCamposCFe() {
            // Only outside Multi-NF and only while the CF-e has no number. The CF-e data and
            // identifier are reset so a retry does not reuse them.
            if (!blnMultiNf && this.selObject.CFe.Numero_Nota.Equals(0)) {
                this.selObject.CFe = new Movimento_NFe();
                this.selObject.CFeIdentificador = Guid.Empty;
            }
        }
        
        /// <summary>
        /// Writes the authorized texts only. Callers increment passo before calling it.
        /// </summary>
        private void returnDfeAutorizado() {
            if (selObject.setTipo_NFe_Emissao == Movimento_NFe.MODELO.CFe) {
                this.strStatus = $"Cupom Fiscal Eletrônico autorizado";
                strHistory += $"{passo}>   Cupom Fiscal Eletrônico autorizado e disponível para impressão.{Environment.NewLine}";
            } else {
                this.strStatus = $"Nota Eletrônica autorizada";
                strHistory += $"{passo}>   Nota Fiscal autorizada e disponível para impressão.{Environment.NewLine}";
            }
        }
        /// <summary>
        /// Persists the authorization data with the Multi-NF flag off, reports the print step, and
        /// optionally e-mails the document.
        /// </summary>
        private void saveReturnNF() {
            passo++;
            this.strStatus     = "Salvando dados autorização: " + selObject.Dados_NFe.Codigo_Status.ToString() + " - " + selObject.Dados_NFe.Descricao_Status;
            strHistory += $"{passo}>   Salvando dados autorização {Environment.NewLine}";
            
            worker.ReportProgress(50);
            MovimentoBLL.saveNfeTransaction(selObject, false);
            
            passo++;
            this.strStatus = "Preparando impressão";
            strHistory += $"{passo}>   Preparando impressão.{Environment.NewLine}";
            worker.ReportProgress(50);
            passo++;
            returnDfeAutorizado();
            worker.ReportProgress(50);

            // E-mail is sent only when the flag is set and the client has an NF-e address. NF-e
            // and NFS-e get their own reports, and every other model gets MdfeReport.
            if (blnEnviarEmail && selObject.Cli_For.getEmailNFe.isNotEmpty()) {
                XtraReport nfe;
                if (selObject.Dados_NFe.isNfe()) {
                    nfe = new NFe_Report(selObject);                    
                }else if (selObject.Dados_NFe.isNFSe()) {
                    nfe = new NFSeReport(selObject);
                    
                } 
                else {
                    nfe = new MdfeReport(selObject);
                }
                EmailNFeBLL.sendEmailNf(selObject, selObject.Cli_For.getEmailNFe, true, nfe);
                passo++;
                this.strStatus = "E-mail enviado";
                strHistory += $"{passo}>   E-mail enviado.{Environment.NewLine}";
            }
            worker.ReportProgress(100);
        }

        /// <summary>
        /// The percentage is ignored. Each report only refreshes both labels.
        /// </summary>
        private void OnProgressChanged(object sender, ProgressChangedEventArgs e) {
            refreshHistoryAndStatus();
        }

        /// <summary>
        /// Runs on the UI thread after DoWork returns. An emission type of 9 with autoclose just
        /// closes the window. Codes 100, 150 and 6000 mean success, and anything else shows retry
        /// or Voltar.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            if (selObject.Dados_NFe.Tipo_Emissao.Equals(9) && this.blnAutoClose) {
                this.Close();
            } else if ((selObject.Dados_NFe.Codigo_Status == 100 || selObject.Dados_NFe.Codigo_Status == 150) ||
                selObject.Dados_NFe.Codigo_Status == 6000) {
                this.setupButtons(TIPO_BUTTONS.SUCESSO);
                // NF-e prints only with autoclose. The operation's label layout is used if one is
                // set, otherwise the print dialog opens.
                if (selObject.setTipo_NFe_Emissao == Movimento_NFe.MODELO.NFe) {
                    if (this.blnAutoClose) {                        
                        if (selObject.Operacao.LayoutNFe__Ide.isNotEmpty()) {
                            EtiquetaBLL.printLayoutNFe(selObject, EtiquetaReportBLL.get(selObject.Operacao.LayoutNFe__Ide));
                        }else {
                            NFe_Print Print = new NFe_Print(selObject);
                            Print.ShowDialog();
                        }
                    }
                } else if (selObject.setTipo_NFe_Emissao == Movimento_NFe.MODELO.NFCe) {
                    // NFC-e and CF-e print a ticket unless printing is off. In that case the
                    // window either closes (force close) or waits on the print button.
                    if (!blnNaoImprimir) {
                        TicketBLL.printNfce(this.selObject, this.printChaveAcesso);
                        if (this.blnAutoClose)
                            this.Close();
                    } else {
                        if (this.blnForceCloseOnEnd) 
                            this.Close();                        
                        else 
                            this.btnImprimir.Focus();
                    }
                } else if (selObject.setTipo_NFe_Emissao == Movimento_NFe.MODELO.CFe) {
                    if (!this.blnNaoImprimir) {
                        TicketBLL.printCfe(this.selObject);
                        if (this.blnAutoClose)
                            this.Close();
                    } else {
                        if (this.blnForceCloseOnEnd)
                            this.Close();
                        else
                            this.btnImprimir.Focus();
                    }
                }
            } else {
                if(this.blnForceCloseOnEnd)
                    this.Close();
                else {
                    // A record still pending in Multi-NF keeps only Voltar, because the timer may
                    // still resolve it.
                    if (blnMultiNf && selObject.Dados_NFe.PendenteMultiNf) {
                        this.setupButtons(TIPO_BUTTONS.VOLTAR);
                    } else {
                        this.setupButtons(TIPO_BUTTONS.TENTAR_NOVAMENTE);
                    }
                }
            }
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e) {
            printDocumento();
        }
        
        /// <summary>
        /// Chooses printing by model. NF-e and NFS-e open the print dialog, NFC-e and CF-e print
        /// tickets, and other models print nothing.
        /// </summary>
        private void printDocumento() {
                        
            if (selObject.setTipo_NFe_Emissao == Movimento_NFe.MODELO.NFe) {                
                NFe_Print Print = new NFe_Print(selObject);
                Print.ShowDialog();

            } else if (selObject.setTipo_NFe_Emissao == Movimento_NFe.MODELO.NFCe) {
                TicketBLL.printNfce(this.selObject, this.printChaveAcesso);

            } else if (selObject.setTipo_NFe_Emissao == Movimento_NFe.MODELO.NFSe) {                
                NFe_Print Print = new NFe_Print(selObject);
                Print.ShowDialog();

            }
            else if (selObject.setTipo_NFe_Emissao.Equals(Movimento_NFe.MODELO.CFe)) {
                TicketBLL.printCfe(this.selObject, this.printChaveAcesso);
            }
        }
        private void DXWindow_Closing(object sender, CancelEventArgs e) {
            try {
                // Disposes the timer even if it was never started.
                this.disposeTimer();
            } catch {
                throw;
            }
            
        }

        /// <summary>   Tentar Reenviar a nota e processar um Multi-Nf. </summary>
        private void trySendMultiNf() {
            // A new timer replaces the one disposeTimer may have disposed. A document not yet
            // authorized is marked pending again with status and emission type cleared and saved,
            // and then the whole DoWork runs again.
            if (this.blnMultiNf) {
                this.timerMultiNf = new System.Timers.Timer();
                
                if (!Movimento_NFeBLL.checkDfeIsAutorizado(selObject)) {
                    this.selObject.Dados_NFe.PendenteMultiNf = true;
                    this.selObject.Dados_NFe.Codigo_Status = 0;
                    this.selObject.Dados_NFe.Descricao_Status = string.Empty;
                    this.selObject.Dados_NFe.Tipo_Emissao = 0;
                    Movimento_NFeBLL.updatePendenteMultiNf(selObject.Dados_NFe);
                }
                
                worker.RunWorkerAsync();
            } else {
                // The retry button catches this and writes it to the history.
                throw new Exception("Multi-NF está desabilitado!");
            }
        }

        /// <summary>
        /// Errors from the retry are added as a numbered history line instead of a dialog.
        /// </summary>
        private void btnTentarNovamente_Click(object sender, RoutedEventArgs e) {
            try {
                trySendMultiNf();
            }catch (Exception exc) {
                passo++;
                this.strStatus     = exc.getExceptionMessage();
                strHistory += $"{passo}>   {exc.getExceptionMessage()}{Environment.NewLine}";
                this.refreshHistoryAndStatus();
            }
        }

        private void btnEnviar_Email_Click(object sender, RoutedEventArgs e) {
            // Opens the manual e-mail dialog for the same movement, modally.
            SaidaUI_Enviar_EmailNFe wind = new SaidaUI_Enviar_EmailNFe(this.selObject);
            wind.ShowDialog();
        }

        private void btnContingenciaFSDA_Click(object sender, RoutedEventArgs e) {
            // FSDA contingency: the type is set, the key is rebuilt, the pending flag is cleared,
            // and the record is saved before printing.
            selObject.Dados_NFe.Tipo_Emissao = Movimento_NFe.TIPO_EMISSAO.TipoContigenciaFSDA.toInt();
            selObject.Dados_NFe.Chave_Acesso = selObject.genChave_AcessoNF();
            selObject.Dados_NFe.PendenteMultiNf = false;
            MovimentoBLL.saveNfeTransaction(selObject, false);
            printDocumento();
        }
        private void btnVoltar_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }

        private void DXWindow_KeyUp(object sender, KeyEventArgs e) {
            // Escape hides the window instead of closing it.
            if (e.Key == Key.Escape)
                this.Hide();
            else if (e.Key == Key.Return && this.btnEnviar_Contingencia.Visibility == Visibility.Visible && !this.btnEnviar_Contingencia.IsKeyboardFocused) {
                btnEnviar_Contingencia_Click(sender, e);

            }
        }

        private void btnAbrirValidador_Click(object sender, RoutedEventArgs e) {
            try {
                // CF-e sends the unsigned xml_sat to an external web page. Other models copy
                // xml_final and open the in-app validator, with the flag true only for NF-e and
                // NFC-e.
                if (selObject.setTipo_NFe_Emissao.Equals(Movimento_NFe.MODELO.CFe)) {                    
                    Movimento_NFeBLL.copiarXmlParaValidador(selObject, this.xml_sat);
                    System.Diagnostics.Process.Start("http://bematechpartners.com.br/wp01/validador_XML_Web/index2.html");
                } else {
                    var completePath = Movimento_NFeBLL.copiarXmlParaValidador(selObject, this.xml_final);

                    var saidaUiValidador = new List<Movimento_NFe.MODELO> { Movimento_NFe.MODELO.NFe, Movimento_NFe.MODELO.NFCe }.Contains(selObject.setTipo_NFe_Emissao);
                    SaidaUIs.SaidaUI_WebValidador wind = new SaidaUIs.SaidaUI_WebValidador(saidaUiValidador, completePath);
                    wind.setTitle("Validador sefaz RS");
                    wind.Show();
                }
            }catch (Exception exc) {                
                MessageBox.Show(exc.getCompleteExceptionMessage());
            }
        }

        /// <summary>
        /// Contingency errors are added as a numbered history line after a blank line.
        /// </summary>
        private void btnEnviar_Contingencia_Click(object sender, RoutedEventArgs e) {
            try {
                enviarContingencia();
            } catch (Exception exc) {
                passo++;
                this.strStatus = exc.getExceptionMessage();
                strHistory += $"{Environment.NewLine}{passo}>   {exc.getExceptionMessage()}{Environment.NewLine}";
                this.refreshHistoryAndStatus();
            }
        }

        private void enviarContingencia() {
            // The check runs before anything changes. NF-e then gets the branch's SVC type and
            // every other model gets NFC-e contingency. The key is rebuilt for the new type, and
            // the record is saved with the pending flag cleared.
            Movimento_NFeBLL.validEnviarNotaContingencia(selObject);
            selObject.Dados_NFe.Tipo_Emissao = selObject.isNfe() ? selObject.Filial.getTipoContingenciaSVC() : Movimento_NFe.TIPO_EMISSAO.TipoContigenciaNFCe.toInt();
            selObject.Dados_NFe.Chave_Acesso = selObject.genChave_AcessoNF();
            selObject.Dados_NFe.PendenteMultiNf = false;
            MovimentoBLL.saveNfeTransaction(selObject, false);
            // NF-e reruns the worker to transmit under SVC. Other models print locally and close
            // once the dispatcher is idle when autoclose is set.
            if (selObject.isNfe()) {
                worker.RunWorkerAsync();
            } else {
                printDocumento();
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, (Action)(() => {
                    if (blnAutoClose) {
                        this.Close();
                    }
                }));
                
            }

        }
        
        private void hideAllButton() {
            // btnVoltar is not in this list, so once shown it stays visible through later button
            // sets.
            this.btnImprimir.Visibility =
            this.btnEnviar_Email.Visibility =
            this.btnTentarNovamente.Visibility =
            this.btnAbrirValidador.Visibility =
            this.btnEnviar_Contingencia.Visibility =
            this.btnContingenciaFSDA.Visibility =
            Visibility.Collapsed;
        }
        /// <summary>
        /// Posts to the dispatcher so it can be called from the worker and timer threads. Every
        /// call hides the other buttons first.
        /// </summary>
        private void setupButtons(TIPO_BUTTONS tipoBtns) {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => {
                this.hideAllButton();
                
                if (tipoBtns.Equals(TIPO_BUTTONS.SUCESSO)) {
                    this.btnImprimir.Visibility = 
                    this.btnEnviar_Email.Visibility = Visibility.Visible;
                    this.btnImprimir.Focus();
                } else if (tipoBtns.Equals(TIPO_BUTTONS.TENTAR_NOVAMENTE)) {
                    // Retry appears only with Multi-NF, contingency only for NFC-e, and FSDA only
                    // for NF-e when the branch enables it.
                    this.btnTentarNovamente.Visibility = this.blnMultiNf ? Visibility.Visible : Visibility.Collapsed;
                    this.btnAbrirValidador.Visibility = Visibility.Visible;
                    this.btnEnviar_Contingencia.Visibility = selObject.isNfce() ? Visibility.Visible : Visibility.Collapsed;
                    this.btnContingenciaFSDA.Visibility = selObject.isNfe() && Login.get.Filial.AtivaContingenciaFSDA ? Visibility.Visible : Visibility.Collapsed;
                    // CF-e has no contingency, so that button is disabled instead of focused.
                    if (selObject.setTipo_NFe_Emissao.Equals(Movimento_NFe.MODELO.CFe))
                        this.btnEnviar_Contingencia.IsEnabled = false;
                    else
                        this.btnEnviar_Contingencia.Focus();
                } else if (tipoBtns.Equals(TIPO_BUTTONS.SEM_RESPOSTA)) {
                    // With no Multi-NF answer, retry is always offered, plus contingency for
                    // NFC-e.
                    this.btnTentarNovamente.Visibility = Visibility.Visible;
                    this.btnEnviar_Contingencia.Visibility = selObject.isNfce() ? Visibility.Visible : Visibility.Collapsed;
                    if (selObject.isNfce())
                        this.btnEnviar_Contingencia.Focus();
                    else
                        this.btnEnviar_Contingencia.IsEnabled = selObject.isNfce();
                } else { // TIPO_BUTTONS.VOLTAR
                    this.btnVoltar.Visibility = Visibility.Visible;
                    this.btnVoltar.Focus();
                }

            }));
            
        }

        /// <summary>
        /// Sets the emission date, derives the exit date from it, and rebuilds the access key.
        /// Every protocol query in DoWork follows one of these calls.
        /// </summary>
        private void atualizaDataEmissao(DateTime dataEmissao) {
            selObject.Dados_NFe.Data_Emissao = dataEmissao;
            selObject.Dados_NFe.Data_Saida = selObject.getData_SaidaForNFe(selObject.Dados_NFe.Data_Emissao);
            selObject.Dados_NFe.Chave_Acesso = selObject.genChave_AcessoNF();
        }
    }
}
