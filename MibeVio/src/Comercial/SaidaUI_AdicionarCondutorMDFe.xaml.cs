/*
 * Sends an additional-driver event for an authorized MDF-e and shows each step in a log label. The
 * constructor wires a BackgroundWorker and calls confirmForm at once, which validates the
 * movement, shows the status group and starts the worker. The worker builds the driver XML, signs
 * it and sends it. On status 135 it saves the movement and marks the driver as no longer pending.
 * Log lines are appended to strHistory on the worker thread and copied to the label in
 * ProgressChanged on the UI thread.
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
    /// Lógica interna para SaidaUI_AdicionarCondutorMDFe.xaml
    /// </summary>
    public partial class SaidaUI_AdicionarCondutorMDFe : DevExpress.Xpf.Core.DXWindow
    {
        /// <summary>
        /// A BackgroundWorker throws if RunWorkerAsync is called while it is still busy, so a
        /// second send can start only after the first has finished.
        /// </summary>
        readonly BackgroundWorker worker = new BackgroundWorker();
        /// <summary>
        /// Shared log: the worker thread appends to it and OnProgressChanged displays it.
        /// </summary>
        string strHistory = string.Empty;
        Movimento o;
        /// <summary>
        /// Driver record whose name and CPF fill the form and whose CondutorPendente flag is
        /// cleared after a successful send.
        /// </summary>
        MovimentoMDFe selCondutor;
        public SaidaUI_AdicionarCondutorMDFe(Movimento obj,MovimentoMDFe condutor)
        {
            initializeWindow(obj,condutor);

            ResizeMode = ResizeMode.NoResize;

            confirmForm();
        }
        private void initializeWindow(Movimento obj, MovimentoMDFe condutor)
        {
            InitializeComponent();

            o = obj;
            selCondutor = condutor;

            txtCondutorNome.EditValue= selCondutor.CondutorNome;
            txtCondutorCPF.EditValue= selCondutor.CondutorCPF;

            gpbNFe_Status.Visibility = Visibility.Collapsed;
            lblHistorico.Text = string.Empty;
            strHistory = string.Empty;

            worker.DoWork += worker_DoWork;
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += OnProgressChanged;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
        }
        void validForm()
        {
            // Only a movement whose NFe_Situacao equals the name of NFE_SITUACAO.A may receive a
            // driver.
            if (!o.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.NFE_SITUACAO.A.ToString()))
                throw new ExceptionFP("MDF-e deve estar Autorizada para ser encerrada");
        }
        #region Envio asincrono
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The event sequence is raised before the XML is built so the new event carries
                // the next number; it is lowered again below if the reply is not 135.
                o.Dados_NFe.UltimaSequenciaEvento += 1;

                strHistory += "2>   Gerando XML de condutor adicional" + Environment.NewLine;
                worker.ReportProgress(10);
                string strXml = BLL.NFe.XML.NfCondutorBLL.getXMLCondutor(o,selCondutor);

                strHistory += "3>   Assinando XML" + Environment.NewLine;
                worker.ReportProgress(20);
                string pedido = BLL.NFe.XML.NfCondutorBLL.AssinarXML(Login.get.Filial, strXml, o, false);

                strHistory += "4>   Enviando pedido de condutor adicional" + Environment.NewLine;
                worker.ReportProgress(30);
                Movimento_NFe strRetorno = BLL.NFe.XML.NfCondutorBLL.NFeEnviarCondutor(pedido);

                // 135 is the only status treated as success here; the movement is saved with the
                // raised sequence, then the driver is saved as no longer pending.
                if (strRetorno.Codigo_Status == 135)
                {
                    BLL.MovimentoBLL.saveNfeTransaction(o, false);

                    selCondutor.CondutorPendente = false;
                    BLL.MovimentoMDFeBLL.saveTransaction(selCondutor);

                    strHistory += "5>   Protocolo: " + strRetorno.Protocolo_Autorizacao + Environment.NewLine;

                    strHistory += "5>   " + strRetorno.Codigo_Status.ToString() + " - " +
                        strRetorno.Descricao_Status + Environment.NewLine;
                }
                else
                {
                    // Restores the earlier sequence so a later attempt reuses the same number;
                    // nothing is saved on this path.
                    o.Dados_NFe.UltimaSequenciaEvento -= 1;

                    strHistory += "5>   " + strRetorno.Codigo_Status.ToString() + " - " +
                                strRetorno.Descricao_Status + Environment.NewLine;
                }

                worker.ReportProgress(100);
            }
            catch (ExceptionFP Ex)
            {
                
                // Exceptions stay inside the worker and only end up in the log, so
                // RunWorkerCompleted runs as if the work had succeeded.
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
            // Shows the whole accumulated log rather than only the newest line, then scrolls to
            // the end.
            lblHistorico.Text = strHistory;
            scrollViewer1.ScrollToEnd();
            App.DoEvents();
        }
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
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
        /// Called from the constructor and from the Enviar button; validation errors are rethrown,
        /// and the button handler turns them into a message box.
        /// </summary>
        private void confirmForm()
        {
            try
            {
                validForm();

                gpbNFe_Status.Visibility = Visibility.Visible;
                btnFechar.IsEnabled = false;

                // Starts a fresh history for each send.
                strHistory = "1>   Preparando pedido de encerramento" + Environment.NewLine;
                lblHistorico.Text = strHistory;
                App.DoEvents();

                // Returns at once; generation, signing and sending continue on the worker thread.
                worker.RunWorkerAsync();
            }
            catch (System.Exception)
            {
                throw;
            }

            btnFechar.IsEnabled = true;
            App.DoEvents();
        }
        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion
    }
}
