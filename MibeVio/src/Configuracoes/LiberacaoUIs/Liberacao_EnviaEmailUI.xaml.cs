/*
 * Sends an email through a web service, with the request running on a BackgroundWorker so the
 * window stays responsive. The click handler validates the address, starts a new history and
 * copies the address into strEmailDest, then starts the worker. The worker encrypts machine and
 * user identifiers, builds a query URL, calls it with WebClient and appends each step to
 * strHistory. Each ReportProgress lets OnProgressChanged copy strHistory into the label on the UI
 * thread, and RunWorkerCompleted enables the send button again. strHistory and strEmailDest are
 * the state shared between the UI thread and the worker.
 */
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Ribbon;
using Entity;
using System;
using System.ComponentModel;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using Util;
using Util.Exceptions;

namespace MibeVio.Configuracoes.LiberacaoUIs
{
    /// <summary>
    /// Interaction logic for Liberacao_EnviaEmailUI.xaml
    /// </summary>
    public partial class Liberacao_EnviaEmailUI : DXRibbonWindow
    {
        /// <summary>
        /// A single worker is reused for every send; RunWorkerAsync throws
        /// InvalidOperationException while it is busy, which the disabled button prevents.
        /// </summary>
        private readonly BackgroundWorker worker = new BackgroundWorker();
        /// <summary>
        /// Appended to by the worker and copied to the label by OnProgressChanged.
        /// </summary>
        string strHistory = String.Empty;
        /// <summary>
        /// Captured on the UI thread so the worker never reads txtEmail.
        /// </summary>
        string strEmailDest = String.Empty;

        public Liberacao_EnviaEmailUI()
        {
            InitializeComponent();
            // Replaces the window's resources with the "subWindowResources" dictionary held inside
            // them.
            this.Resources = (ResourceDictionary)this.Resources["subWindowResources"];

            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            // Without this flag ReportProgress throws InvalidOperationException.
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += new ProgressChangedEventHandler(OnProgressChanged);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            txtEmail.Focus();
        }

        private void validForm()
        {
            // Any non-empty text passes; an address the service rejects shows up as the step-4
            // failure line.
            if (String.IsNullOrEmpty(txtEmail.Text))
                throw new ExceptionFP("E-mail é obrigatório");
        }

        private void btnEnviar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                validForm();

                gpbNFe_Status.Visibility = Visibility.Visible;
                btnEnviar.IsEnabled = false;
                
                // Each send starts a fresh history instead of adding to the previous one.
                strHistory = "1>   Preparando envio do e-mail" + Environment.NewLine;
                lblHistorico.Text = strHistory;

                strEmailDest = txtEmail.Text;
                App.DoEvents();

                worker.RunWorkerAsync();
            }
            catch (ExceptionFP f)
            {
                System.Windows.MessageBox.Show(f.getExceptionMessage());
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }

            // The button stays disabled while the worker runs; worker_RunWorkerCompleted
            // re-enables it when the send finishes.
            btnEnviar.IsEnabled = !worker.IsBusy;
            App.DoEvents();
        }

        private void btnFechar_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                strHistory += "2>   Criando cabeçalho e-mail" + Environment.NewLine;
                // The percentages only trigger a refresh; OnProgressChanged ignores the number.
                worker.ReportProgress(20);

                // Seven identifiers are each passed through Crypto.Criptografar before going into
                // the query string.
                String newSerial = Crypto.Criptografar(KeysBLL.getSerial(Keys.TIPO.Versao).Serie);
                String codEmpresa = Crypto.Criptografar(KeysBLL.getComercial_CodEmpresa());                
                String macAddress = Crypto.Criptografar(KeysBLL.getMAC_ADDRESS());
                String macAddressPC = Crypto.Criptografar(Tool.getMACAdderess());
                String ipPC= Crypto.Criptografar(Tool.getIP_Local());
                String userID = Crypto.Criptografar(Login.get.User.Codigo.ToString());
                String nomePC = Crypto.Criptografar(Login.get.Machine_Name);

                // Keys s, e, r, m, i, u and n carry the encrypted values, while l carries the
                // destination address and f the branch name as plain text.
                String restSend = Keys.URL_WERBSERVICE + "/Service.svc/sendEmail?s=" + newSerial + "&e=" + codEmpresa + "&r=" + macAddress + "&m=" + macAddressPC + "&i=" + ipPC + "&u=" + userID + "&n=" + nomePC + "&l=" + strEmailDest + "&f=" + Login.get.Filial.Nome;

                strHistory += "3>   Enviando e-mail" + Environment.NewLine;
                worker.ReportProgress(30);

                using (WebClient client = new WebClient())
                {
                    // The response body must read "true" or "false" (case-insensitive);
                    // Boolean.Parse throws FormatException on other text, which the general catch
                    // records in the history.
                    string msg = client.DownloadString(restSend);

                    if (msg != null)
                    {
                        Boolean valor = Boolean.Parse(msg.ToString());

                        if (valor)
                        {
                            strHistory += "4>   E-mail enviado com sucesso" + Environment.NewLine;
                            worker.ReportProgress(40);
                        }
                        else
                        {
                            strHistory += "4>   Não foi póssivel enviar o e-mail, certifique-se de que inseriu um e-mail válido." + Environment.NewLine;
                            worker.ReportProgress(40);
                        }
                    }
                }

                // Every path, errors included, ends with ReportProgress(100), so the last history
                // line always reaches the label.
                worker.ReportProgress(100);
            }
            catch (ExceptionFP ex)
            {
                strHistory += "Erro: " + ex.getExceptionMessage();
                worker.ReportProgress(100);
            }
            catch (Exception ex)
            {
                strHistory += "Error: " + ex.getExceptionMessage();
                worker.ReportProgress(100);
            }
        }

        /// <summary>
        /// Runs on the UI thread and replaces the label with the whole history, scrolled to its
        /// end.
        /// </summary>
        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lblHistorico.Text = strHistory;
            scrollViewer1.ScrollToEnd();

            App.DoEvents();
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs even after a failed send, because DoWork catches its own exceptions.
            btnEnviar.IsEnabled = true;
        }        
    }
}
