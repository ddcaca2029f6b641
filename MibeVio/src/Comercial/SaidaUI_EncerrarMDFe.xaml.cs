/*
 * Closes an MDF-e, either one already loaded as a Movimento or one identified only by an access
 * key and protocol typed by the user. Given a movement, the constructor fills both fields and
 * starts the send at once. The parameterless constructor uses an empty Movimento and waits for a
 * button. confirmForm copies the fields, validates, locks the inputs and starts the worker, which
 * builds, signs and sends the closing request. On status 135 the worker stores the closing data on
 * a loaded record, and it appends progress lines that ProgressChanged shows.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

using Util.Exceptions;

using Entity;
using ConstantManager;

using BLL;
using DAL;
using Util;

namespace MibeVio.Comercial
{
    /// <summary>
    /// Lógica interna para SaidaUI_EncerrarMDFe.xaml
    /// </summary>
    public partial class SaidaUI_EncerrarMDFe : DevExpress.Xpf.Core.DXWindow
    {
        readonly BackgroundWorker worker = new BackgroundWorker();
        string strHistory = string.Empty;
        /// <summary>
        /// An Ide equal to Guid.Empty marks manual mode, where the MDF-e is known only by the typed
        /// key and protocol.
        /// </summary>
        Movimento selObj;
        /// <summary>
        /// Key and protocol are copied from the text fields in confirmForm before validation, and
        /// the worker reads these copies in manual mode.
        /// </summary>
        string chaveCancelar;
        string protocoloCancelar;
        public SaidaUI_EncerrarMDFe(Movimento obj)
        {
            initializeWindow(obj);

            ResizeMode = ResizeMode.NoResize;

            confirmForm();
        }
        public SaidaUI_EncerrarMDFe()
        {
            initializeWindow(new Movimento());

            ResizeMode = ResizeMode.NoResize;
        }
        private void initializeWindow(Movimento obj)
        {
            App.valCurrentUserActive();

            InitializeComponent();

            selObj = obj;

            // Only a loaded movement pre-fills the key and protocol; in manual mode the fields
            // start empty.
            if(!selObj.Ide.Equals(Guid.Empty))
            {
                txtChaveNFe.EditValue = selObj.Dados_NFe.Chave_Acesso;
                txtProtocolo.EditValue = selObj.Dados_NFe.Protocolo_Autorizacao;
            }

            lblHistorico.Text = string.Empty;
            strHistory = string.Empty;

            worker.DoWork += worker_DoWork;
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += OnProgressChanged;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
        }
        void validForm()
        {
            // A loaded movement must be authorized; in manual mode both the typed key and protocol
            // must be non-empty.
            if (!selObj.Ide.Equals(Guid.Empty))
            {
                if (!selObj.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.NFE_SITUACAO.A.ToString()))
                    throw new ExceptionFP("MDF-e deve estar Autorizada para ser encerrada");
            }
            else
            {
                if (chaveCancelar.Equals(string.Empty))
                    throw new ExceptionFP("Informe a chave do MDF-e a ser cancelado");

                if (protocoloCancelar.Equals(string.Empty))
                    throw new ExceptionFP("Informe o protocolo do MDF-e a ser cancelado");
            }
        }
        #region Envio asincrono
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                strHistory += "2>   Gerando XML de encerramento" + Environment.NewLine;
                worker.ReportProgress(10);
                string strXml;
                string pedido;
                Movimento_NFe strRetorno;

                Movimento_NFe nf;

                // Manual mode builds the XML from the key and protocol alone, then finds the
                // record using the series and number cut from fixed positions of the key.
                if (selObj.Ide.Equals(Guid.Empty))
                {
                    strXml = BLL.NFe.XML.NfEnceraramentoBLL.getXMLEncerramento(chaveCancelar,protocoloCancelar);

                    // Series is the two characters from index 23 and number the nine from index
                    // 25; a non-numeric slice throws and ends up in the log.
                    int serie = int.Parse(chaveCancelar.Substring(23, 2));
                    int numeroDoc = int.Parse(chaveCancelar.Substring(25,9));

                    // selObj is replaced by the record found for the logged-in branch and model
                    // MDFE, so signing and the Ide checks below work on that record, not on the
                    // empty one.
                    selObj = BLL.MovimentoBLL.get(Login.get.Filial.Codigo,
                    Entity.Movimento_NFe.MODELO.MDFE, serie, numeroDoc);
                    selObj.setTipo_NFe_Emissao = Entity.Movimento_NFe.MODELO.MDFE;
                }
                else
                    strXml = BLL.NFe.XML.NfEnceraramentoBLL.getXMLEncerramento(selObj);

                strHistory += "3>   Assinando XML" + Environment.NewLine;
                worker.ReportProgress(20);
                pedido = BLL.NFe.XML.NfEnceraramentoBLL.AssinarXML(Login.get.Filial, strXml, selObj, false);

                strHistory += "4>   Enviando pedido de encerramento" + Environment.NewLine;
                worker.ReportProgress(30);
                strRetorno = BLL.NFe.XML.NfEnceraramentoBLL.NFeEnviarEncerramento(pedido);

                nf = selObj.Dados_NFe;

                // Only status 135 counts as success; closing data is stored only when selObj has a
                // non-empty Ide.
                if (strRetorno.Codigo_Status == 135)
                {
                    if (!selObj.Ide.Equals(Guid.Empty))
                    {
                        nf.Encerrado = true;
                        nf.ProtocoloEncerramento = strRetorno.ProtocoloEncerramento;
                        // The receipt time is read by fixed offsets: year 0–3, month 5–6, day 8–9,
                        // hour 11–12, minute 14–15, second 17–18; anything after index 18 is
                        // ignored, and a shorter string throws into the log.
                        nf.DataEncerramento = new DateTime(int.Parse(strRetorno.Data_Hora_Recebimento.Substring(0, 4)),
                        int.Parse(strRetorno.Data_Hora_Recebimento.Substring(5, 2)),
                        int.Parse(strRetorno.Data_Hora_Recebimento.Substring(8, 2)),
                        int.Parse(strRetorno.Data_Hora_Recebimento.Substring(11, 2)),
                        int.Parse(strRetorno.Data_Hora_Recebimento.Substring(14, 2)),
                        int.Parse(strRetorno.Data_Hora_Recebimento.Substring(17, 2)));

                        // Both the signed request and the service reply are kept with the record.
                        nf.XMLEncerramento = pedido;
                        nf.XMLRetornoEncerramento = strRetorno.XMLRetornoEncerramento;

                        selObj.Dados_NFe = nf;

                        if (!selObj.Ide.Equals(Guid.Empty)) BLL.MovimentoBLL.saveNfeTransaction(selObj, false);
                    }

                    // The closing protocol is reported in both modes, whether or not a record was
                    // saved.
                    strHistory += "5>   Protocolo: " + strRetorno.ProtocoloEncerramento + Environment.NewLine;

                    strHistory += "5>   " + strRetorno.Codigo_Status.ToString() + " - " + strRetorno.Descricao_Status + Environment.NewLine;
                }
                else
                    strHistory += "5>   " + strRetorno.Codigo_Status.ToString() + " - " +
                            strRetorno.Descricao_Status + Environment.NewLine;


                worker.ReportProgress(100);
            }
            catch (ExceptionFP Ex)
            {
                
                // Errors from key slicing, date parsing or the service calls are written to the
                // log instead of being raised.
                strHistory += "Erro: " + Ex.getExceptionMessage();
                worker.ReportProgress(100);
            }
            catch (Exception Ex)
            {
                
                strHistory += "Error: " + Ex.getExceptionMessage();
                worker.ReportProgress(100);
            }
        }
        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lblHistorico.Text = strHistory;
            scrollViewer1.ScrollToEnd();
            App.DoEvents();
        }
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Fields and Fechar are unlocked after every run, successful or not; btnConfirmar
            // stays disabled as confirmForm left it.
            txtChaveNFe.IsEnabled = true;
            txtProtocolo.IsEnabled = true;
            btnFechar.IsEnabled = true;
        }
        #endregion
        #region Botoes
        private void btnEnviar_Click(object sender, RoutedEventArgs e)
        {
            try { confirmForm(); }
            catch (ExceptionFP pEx) { MessageBox.Show(pEx.getExceptionMessage()); }
            catch (Exception pEx) { MessageBox.Show(pEx.getExceptionMessage()); }
        }
        /// <summary>
        /// Called from the constructor for a loaded movement and from both send buttons.
        /// </summary>
        private void confirmForm()
        {
            try
            {
                chaveCancelar = txtChaveNFe.Text;
                protocoloCancelar = txtProtocolo.Text;
                validForm();

                // Inputs are locked so the key and protocol cannot be edited while the worker uses
                // the copied values.
                txtChaveNFe.IsEnabled = false;
                txtProtocolo.IsEnabled = false;
                btnConfirmar.IsEnabled = false;
                btnFechar.IsEnabled = false;

                strHistory = "1>   Preparando pedido de encerramento" + Environment.NewLine;
                lblHistorico.Text = strHistory;
                App.DoEvents();

                worker.RunWorkerAsync();
            }
            catch (System.Exception)
            {
                // On a validation error the controls are unlocked before rethrowing, so the user
                // can correct the fields after the message box.
                txtChaveNFe.IsEnabled = true;
                txtProtocolo.IsEnabled = true;
                btnConfirmar.IsEnabled = true;
                btnFechar.IsEnabled = true;
                throw;
            }

            App.DoEvents();
        }
        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            // As in btnEnviar_Click, a validation error raised by confirmForm is shown to the
            // user.
            try { confirmForm(); }
            catch (ExceptionFP pEx) { MessageBox.Show(pEx.getExceptionMessage()); }
            catch (Exception pEx) { MessageBox.Show(pEx.getExceptionMessage()); }
        }
        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion
    }
}
