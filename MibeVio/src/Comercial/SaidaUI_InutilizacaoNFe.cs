/*
 * Runs a window that requests inutilização of one NF-e/NFC-e number or a range of numbers for the
 * logged-in branch, and records the result on the affected Movimento records. The constructor
 * prefills model, series and numbers from the given Movimento, or from the branch defaults when
 * the Movimento has no Ide. In single-note mode it also locks those fields and checks the note's
 * state. On send, the click handler validates the form, builds the Movimento list, captures the
 * justification and the clipboard text, and starts the BackgroundWorker. The worker builds, signs
 * and sends the XML through callInutilizacao and appends each step to strHistory, which
 * OnProgressChanged copies to the history label; completion re-enables the send button.
 */
using DevExpress.Xpf.Editors;
using DevExpress.XtraReports.UI;
using Entity;
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Collections.Generic;
using Util;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Comercial
{
    /// <summary>
    /// Lógica interna para SaidaUI_InutilizacaoNFe.xaml
    /// </summary>
    public partial class SaidaUI_InutilizacaoNFe
    {
        #region Public properties
        /// <summary>
        /// The Movimento given to the constructor; in single-note mode it is the only entry sent.
        /// </summary>
        public Movimento selObj;

        /// <summary>
        /// Notes in the current request. callInutilizacao builds and signs the XML from its first
        /// entry and, on success, marks every entry. The list is rebuilt on each click and for each
        /// clipboard number.
        /// </summary>
        List<Movimento> listObjs;
        /// <summary>
        /// Model used for lookup, XML and sending. It starts from the Movimento and then follows
        /// the type combo.
        /// </summary>
        Movimento_NFe.MODELO modelo;
        bool varUnicaNF;
        #endregion

        #region Validations (for opening view)
        /// <summary>
        /// Throws ExceptionFP when a note is not eligible: in single-note mode a zero note number
        /// is rejected, and any situation other than pending is rejected. Called from the
        /// constructor and for each looked-up Movimento that has an Ide.
        /// </summary>
        void validOpen(Entity.Movimento mov)
        {
            if (varUnicaNF)
            {
                if (mov.Dados_NFe.Numero_Nota.isZero())
                    throw new ExceptionFP("Não conseguimos localizar o número da nota, verifique se gerou a nota.");
            }

            if(!mov.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.PENDENTE.toStringDescription())
                && !mov.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.PENDENTE.toStringDescription()))
                throw new ExceptionFP("Não é permitido inutilizar notas Canceladas, Autorizadas, já Inutilizadas ou Não Enviadas.");            
        }
        #endregion

        readonly BackgroundWorker worker = new BackgroundWorker();
        /// <summary>
        /// Accumulated log text. The worker thread appends to it, and OnProgressChanged shows it on
        /// the UI thread.
        /// </summary>
        string strHistory = string.Empty;
        string strJustificativa = string.Empty;
        /// <summary>
        /// Range placed in the XML. It is copied from the textboxes on click and overwritten per
        /// number in clipboard mode.
        /// </summary>
        int nfINI = 0;
        int nfFIN = 0;
        int serie = 0;
        /// <summary>
        /// Read from the clipboard on the UI thread at click time; the worker only uses this copy.
        /// </summary>
        string clipboard = string.Empty;

        #region Constructors
        public SaidaUI_InutilizacaoNFe(Entity.Movimento obj, bool unicaNF = true)
        {
            InitializeComponent();
            selObj = obj;
            varUnicaNF = unicaNF;
            modelo = obj.setTipo_NFe_Emissao;

            // An existing Movimento fills in its type, its series and its own number as both ends
            // of the range; otherwise the branch's NFe series is used and the numbers are left
            // empty.
            if (obj.Ide.isNotEmpty()) {
                if (obj.setTipo_NFe_Emissao.Equals(Movimento_NFe.MODELO.NFe)) {
                    cbTipoNF.SelectedIndex = 0;
                    txtSerie.Text = obj.NFe__Serie.ToString();
                    txtNotaIni.Text = obj.NFe__Numero_Nota.ToString();
                    txtNotaFin.Text = obj.NFe__Numero_Nota.ToString();
                }
                else if (obj.setTipo_NFe_Emissao.Equals(Movimento_NFe.MODELO.NFCe)) {

                    cbTipoNF.SelectedIndex = 1;
                    txtSerie.Text = obj.NFCe__Serie.ToString();
                    txtNotaIni.Text = obj.NFCe__Numero_Nota.ToString();
                    txtNotaFin.Text = obj.NFCe__Numero_Nota.ToString();
                }
            }
            else
            {
                cbTipoNF.SelectedIndex = 0;
                txtSerie.Text = Login.get.Filial.NFe_Serie.ToString();
                txtNotaIni.Text=string.Empty;
                txtNotaFin.Text=string.Empty;
            }

            // Single-note mode locks the fields and runs validOpen, which may throw out of the
            // constructor for an ineligible note.
            if (unicaNF)
            {
                txtSerie.IsEnabled = false;
                txtNotaIni.IsEnabled = false;
                txtNotaFin.IsEnabled = false;
                cbTipoNF.IsEnabled = false;
                validOpen(obj);
                txtJustificativa.Focus();
            }
            else
                txtSerie.Focus();                
            gpbNFe_Status.Visibility = Visibility.Hidden;
            lblHistorico.Text = string.Empty;
            strHistory = string.Empty;

            // Handlers are attached once here; every click reuses the same worker through
            // RunWorkerAsync.
            worker.DoWork += worker_DoWork;
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += OnProgressChanged;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;

            // A note that was already voided shows its stored protocol and date, and the
            // justification input is hidden.
            if (obj.Dados_NFe.Inutilizada)
            {
                lblHistorico.Text = "*** ATENÇÃO ***" + Environment.NewLine + Environment.NewLine;
                lblHistorico.Text += ">  Nota fiscal já foi inutilizada" + Environment.NewLine;
                lblHistorico.Text += ">  Protocolo inutilização: " + obj.Dados_NFe.Protocolo_Inutilizada + Environment.NewLine;
                lblHistorico.Text += ">  Data inutilização: " + obj.Dados_NFe.Data_Inutilizada.ToString() + Environment.NewLine;

                gpbNFe_Status.Visibility = Visibility.Visible;
                llyJustificativa.Visibility = Visibility.Hidden;
            }
        }
        #endregion

        /// <summary>
        /// int.Parse throws on empty or non-numeric text, and btnEnviar_Click catches that. The
        /// rules are: series not negative (0 passes), start not above end, and a justification of
        /// at least 15 characters.
        /// </summary>
        void validForm()
        {
            if (int.Parse(txtSerie.Text.ToString()) < 0)
            {
                txtSerie.Focus();
                throw new ExceptionFP("Informe o numero da série");
            }
            if (int.Parse(txtNotaIni.Text.ToString()) > int.Parse(txtNotaFin.Text.ToString()))
            {
                txtNotaIni.Focus();
                throw new ExceptionFP("Nota inicial deve ser menor ou igual á final");
            }
            if (txtJustificativa.Text.ToString().Length < 15)
            {
                txtJustificativa.Focus();
                throw new ExceptionFP("Justificativa deve ter mais de 15 caracteres");
            }
        }

        /// <summary>
        /// Runs on a pool thread. When nfINI is -666, the clipboard text is split on ';' and each
        /// parseable entry is looked up, prepared and sent as its own one-number request. Otherwise
        /// the list prepared by the click is sent once. Errors are appended to strHistory instead
        /// of being thrown.
        /// </summary>
        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (nfINI == -666 && nfINI == -666)
                {
                    // Example: "12;15;x" sends separate requests for 12 and 15. "x" is skipped
                    // silently because there is more than one entry, while a lone unparseable
                    // entry raises the format error.
                    string[] lstNotas = clipboard.Split(';');
                    foreach (string strNota in lstNotas)
                    {
                        try
                        {
                            listObjs = new List<Movimento>();
                            int intNota = 0;

                            if (int.TryParse(strNota, out intNota))
                            {
                                nfINI = int.Parse(strNota);
                                nfFIN = int.Parse(strNota);

                                strHistory += "1>   Carregando NF " + nfINI + " a NF final " + nfFIN + Environment.NewLine;
                                worker.ReportProgress(10);

                                Movimento mov = BLL.MovimentoBLL.get(Login.get.Filial.Codigo, modelo, serie, intNota);
                                updateMovimentoInutilizar(mov);

                                if (mov.Ide.isNotEmpty())
                                    validOpen(mov);

                                listObjs.Add(mov);

                                callInutilizacao();
                            }
                            else
                            {
                                if (lstNotas.Count() <= 1)
                                    throw new ExceptionFP("Hacker não está no formato correto, verifique nosso manual on-line para mais informações de como montar o Hacker de Inutilização em lote.");
                            }
                        }
                        catch (ExceptionFP exEP)
                        {
                            strHistory += "Erro: " + exEP.getExceptionMessage() + Environment.NewLine;
                            worker.ReportProgress(100);
                        }
                    }
                }
                else
                    callInutilizacao();
            }
            catch (ExceptionFP ex)
            {
                strHistory += "Erro: " + ex.getExceptionMessage();
                worker.ReportProgress(100);
            }
            catch (System.Exception ex)
            {
                strHistory += "Error: " + ex.getExceptionMessage();
                worker.ReportProgress(100);
            }
        }

        /// <summary>
        /// Runs on the UI thread, so the label is refreshed from strHistory here; the percentage
        /// value is not read.
        /// </summary>
        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lblHistorico.Text = strHistory;
            scrollViewer1.ScrollToEnd();
            App.DoEvents();
        }

        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnEnviar.IsEnabled = true;
        }

        #region ButtonsEvents
        /// <summary>
        /// Validates the form and collects the numbers, series and clipboard text on the UI thread,
        /// prepares listObjs, then hands the sending to the worker.
        /// </summary>
        void btnEnviar_Click(object sender, RoutedEventArgs e)
        {
            try
            {           
                validForm();
                listObjs = new List<Movimento>();

                nfINI = txtNotaIni.getIntValue();
                nfFIN = txtNotaFin.getIntValue();
                serie = txtSerie.getIntValue();
                clipboard = Clipboard.GetText();

                gpbNFe_Status.Visibility = Visibility.Visible;
                btnEnviar.IsEnabled = false;

                // Range mode loads and prepares each number from nfINI to nfFIN; for example, 10
                // to 12 loads three Movimentos. Any Movimento with an Ide goes through validOpen,
                // and the first ineligible one aborts the whole click. When either end is -666,
                // nothing is loaded here.
                if(!varUnicaNF && nfINI != -666 && nfFIN != -666)
                {
                    for (int i = nfINI; i <= nfFIN; i++)
                    {
                        Movimento mov = BLL.MovimentoBLL.get(Login.get.Filial.Codigo, modelo, serie, i);
                        updateMovimentoInutilizar(mov);
                        if(!mov.Ide.Equals(Guid.Empty))
                            validOpen(mov);
                        listObjs.Add(mov);
                    }
                }
                else if(varUnicaNF)
                {
                    updateMovimentoInutilizar(selObj);
                    listObjs.Add(selObj);
                }
                strHistory = "1>  Preparando inutilização" + Environment.NewLine;
                lblHistorico.Text = strHistory;
                strJustificativa = txtJustificativa.Text.Trim();
                App.DoEvents();
                worker.RunWorkerAsync();
            }
            catch (ExceptionFP ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
            catch (System.Exception ex)
            {
                // Parse failures whose message starts with this prefix are reported as an invalid
                // number format, and focus moves to the start number.
                if (ex.Message.StartsWith("A cadeia"))
                {
                    txtNotaIni.Focus();
                    MessageBox.Show("Formato de número inválido.");
                }
                else
                {
                    MessageBox.Show(ex.getExceptionMessage());
                }
            }
            // If the worker started, the button stays disabled until RunWorkerCompleted; after an
            // error it is enabled again.
            btnEnviar.IsEnabled = !worker.IsBusy;
            App.DoEvents();
        }

        /// <summary>
        /// Stamps the current model and series, the environment that Filial gives for that model,
        /// and the Filial taken from Login.get.copyFilial onto the Movimento before its XML is
        /// built.
        /// </summary>
        void updateMovimentoInutilizar(Movimento mov)
        {
            
            Filial _filial = Login.get.copyFilial;
            
            mov.setTipo_NFe_Emissao = modelo;
            mov.Dados_NFe.Serie = serie;
            mov.Dados_NFe.Tipo_Ambiente = _filial.getNFe_Ambiente(modelo);
            mov.Filial = _filial;
        }

        /// <summary>
        /// Builds the request XML from the justification, the first Movimento and the nfINI–nfFIN
        /// range, signs its infInut element, sends it for modelo, and reports progress at 10, 20,
        /// 30 and 100.
        /// </summary>
        void callInutilizacao()
        {
            strHistory += "2>   Gerando XML de inutilização NF inicial " + nfINI + " a NF final " + nfFIN + Environment.NewLine;
            worker.ReportProgress(10);
            string _strXml = BLL.NFeBLL.getXML_Inutilizacao(strJustificativa, listObjs.FirstOrDefault(), nfINI, nfFIN);

            strHistory += "3>   Assinando XML" + Environment.NewLine;
            worker.ReportProgress(20);
            string _strXmlAssinado = BLL.NFe.XML.NfBLL.AssinarXML(Login.get.Filial, _strXml
                                                                      , "infInut"
                                                                      , listObjs.FirstOrDefault()
                                                                      , false);

            strHistory += "4>   Enviando pedido de inutilização"  + Environment.NewLine;
            worker.ReportProgress(30);

            Movimento_NFe nfe = BLL.NFeBLL.NFeInutilizacaoNFe(modelo, _strXmlAssinado);

            // Only status 102 updates the notes: each gets the protocol, date, signed XML and
            // response XML, and only those with an Ide are saved. Any other status is only logged.
            if (nfe.Codigo_Status == 102)
            {
                foreach (Movimento mov in listObjs)
                {
                    mov.Dados_NFe.Inutilizada = true;
                    mov.Dados_NFe.Protocolo_Inutilizada = nfe.Protocolo_Cancelamento;
                    // Reads the date from fixed character positions: year 0–3, month 5–6, day 8–9,
                    // hour 11–12, minute 14–15, second 17–18. A shorter or differently laid out
                    // text throws here.
                    mov.Dados_NFe.Data_Inutilizada = 
                        new DateTime(int.Parse(nfe.Data_Hora_Recebimento.Substring(0, 4)),     //ano 
                                    int.Parse(nfe.Data_Hora_Recebimento.Substring(5, 2)),      //mes
                                    int.Parse(nfe.Data_Hora_Recebimento.Substring(8, 2)),      //dia
                                    int.Parse(nfe.Data_Hora_Recebimento.Substring(11, 2)),     //hora
                                    int.Parse(nfe.Data_Hora_Recebimento.Substring(14, 2)),     //min
                                    int.Parse(nfe.Data_Hora_Recebimento.Substring(17, 2)));    //seg

                    mov.Dados_NFe.XML_Inutilizada = _strXmlAssinado;
                    mov.Dados_NFe.XML_Retorno_Inutilizada = nfe.XML_Retorno_Canc;

                    if (mov.Ide.isNotEmpty())
                        BLL.MovimentoBLL.saveNfeTransaction(mov, false);
                }
                
                strHistory += "5>   Protocolo: " + nfe.Protocolo_Cancelamento + Environment.NewLine;
                strHistory += "5>   " + nfe.Codigo_Status + " - " + nfe.Descricao_Status + Environment.NewLine;
            }
            else
                strHistory += "5>   " + nfe.Codigo_Status + " - " + nfe.Descricao_Status + Environment.NewLine;

            worker.ReportProgress(100);
        }

        void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Index 0 selects NFe and any other index selects NFCe. The series is reset to the branch
        /// default for the selected model.
        /// </summary>
        private void cbTipoNF_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            if (cbTipoNF.SelectedIndex == 0)
            {
                txtSerie.Text = Login.get.Filial.NFe_Serie.ToString();
                modelo = Entity.Movimento_NFe.MODELO.NFe;
            }
            else
            {
                txtSerie.Text = Login.get.Filial.NFCe_Serie.ToString();
                modelo = Entity.Movimento_NFe.MODELO.NFCe;
            }
        }
        #endregion
    }
}
