/*
 * Emails boletos for a Movimento or a Financeiro_Conta, or sends a test mail through a given
 * Servidor_Email, without blocking the window. Each of the three constructors stores its source
 * object, and the two document constructors prefill the address from EmailNFe, then Email.
 * initializeWindow loads the server list with a default entry at index 0 and wires the
 * BackgroundWorker. On click, the form is validated, and the address and server index are copied
 * into fields, since the worker thread does not read controls. The worker appends progress lines
 * to strHistory, ProgressChanged copies them to the label on the UI thread, and completion
 * re-enables the button.
 */
using Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Util;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Comercial
{
    public partial class SaidaUI_Enviar_EmailBoleto : DevExpress.Xpf.Core.ThemedWindow
    {
        Entity.Movimento selObj = new Entity.Movimento();
        Entity.Financeiro_Conta selFin = new Entity.Financeiro_Conta();
        Entity.Servidor_Email selEmailTeste = new Entity.Servidor_Email();
        List<Servidor_Email> listServidorEmail = new List<Entity.Servidor_Email>();
        readonly BackgroundWorker worker = new BackgroundWorker();
        string strHistory = string.Empty;
        string strEmailDest = string.Empty;
        /// <summary>
        /// This is an index into listServidorEmail, where 0 is the default entry inserted by
        /// initializeWindow.
        /// </summary>
        int indexServidorEmail = 0;

        public SaidaUI_Enviar_EmailBoleto(Entity.Movimento obj)
        {
            InitializeComponent();
            selObj = obj;
            // For example, an empty EmailNFe with Email "x@y" prefills "x@y", and both empty
            // leaves the box blank.
            txtEmail.Text = obj.Cli_For.EmailNFe.isNotEmpty() ? obj.Cli_For.EmailNFe : obj.Cli_For.Email.isNotEmpty() ? obj.Cli_For.Email : string.Empty;            
            initializeWindow();
        }

        public SaidaUI_Enviar_EmailBoleto(Entity.Financeiro_Conta obj)
        {
            InitializeComponent();
            selFin = obj;
            txtEmail.Text = obj.Cliente.EmailNFe.isNotEmpty() ? obj.Cliente.EmailNFe : obj.Cliente.Email.isNotEmpty() ? obj.Cliente.Email : string.Empty;            
            initializeWindow();
        }

        public SaidaUI_Enviar_EmailBoleto(Entity.Servidor_Email obj)
        {
            InitializeComponent();
            // initializeWindow must run first because it fills listServidorEmail, and the
            // selection below searches that list. FirstOrDefault yields null when no server has
            // the same Codigo.
            initializeWindow();
            selEmailTeste = obj;
            cbrServidorEmail.SelectedItem = listServidorEmail.Where(i => i.Codigo.Equals(obj.Codigo)).FirstOrDefault();
            cbrServidorEmail.IsEnabled = false;            
        }

        void initializeWindow()
        {
            gpbNFe_Status.Visibility = Visibility.Hidden;
            lblHistorico.Text = String.Empty;
            strHistory = String.Empty;
            listServidorEmail = BLL.Servidor_EmailBLL.listServidorEmail();
            // The default entry sits at index 0 with Codigo 0, so the combo's SelectedIndex maps
            // directly to a list position.
            listServidorEmail.Insert(0, new Entity.Servidor_Email { Codigo = 0, Configuracao = "Padrão do E-Trade" });
            cbrServidorEmail.ItemsSource = listServidorEmail;
            cbrServidorEmail.SelectedIndex = 0;

            // Intializes the object to support multi-thread.
            worker.DoWork += worker_DoWork;
            // Without this, ReportProgress in worker_DoWork would throw InvalidOperationException.
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += OnProgressChanged;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
            txtEmail.Focus();
        }

        void validForm()
        {
            if (string.IsNullOrEmpty(txtEmail.Text)) throw new ExceptionFP("E-mail é obrigatório");
        }

        #region "multiThread"

        /// <summary>
        /// This runs on a background thread, so it uses strEmailDest and indexServidorEmail
        /// captured in btnEnviar_Click instead of the controls.
        /// </summary>
        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                strHistory += "2>   Enviando e-mail " + Environment.NewLine;
                worker.ReportProgress(40);
                // A nonzero Codigo selects the test send. In every send, commas in the address
                // become semicolons, so "a@x,b@y" becomes "a@x;b@y".
                if (selEmailTeste.Codigo.isNotZero())
                    BLL.Servidor_EmailBLL.sendMailTeste(selEmailTeste, strEmailDest.Replace(',', ';'));
                else
                {
                    Servidor_Email servidor_Email = listServidorEmail[indexServidorEmail];

                    // The Movimento takes precedence. If neither object has an Ide, no send call
                    // is made.
                    if (selObj.Ide.isNotEmpty())
                        BLL.Financeiro_ContaBLL.sendMailBoletos(selObj, strEmailDest.Replace(',', ';'), servidor_Email);
                    else if (selFin.Ide.isNotEmpty())
                        BLL.Financeiro_ContaBLL.sendMailBoletos(selObj, selFin, strEmailDest.Replace(',', ';'), servidor_Email);
                }
                strHistory += "3>   E-mail enviado com sucesso " + Environment.NewLine;
                worker.ReportProgress(100);
            }
            catch (ExceptionFP exFP)
            {
                // Errors are recorded in the history instead of rethrown, and ReportProgress(100)
                // pushes the message to the label.
                strHistory += "Erro: " + exFP.Message;
                worker.ReportProgress(100);
            }
            catch (Exception ex)
            {
                strHistory += "Error: " + ex.Message;
                worker.ReportProgress(100);
            }
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that called RunWorkerAsync, which is the UI
        /// thread here, so the controls can be updated.
        /// </summary>
        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lblHistorico.Text = strHistory;
            scrollViewer1.ScrollToEnd();
            App.DoEvents();
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnEnviar.IsEnabled = true;
        }

        #endregion

        private void btnEnviar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                validForm();
                gpbNFe_Status.Visibility = Visibility.Visible;
                btnEnviar.IsEnabled = false;

                // The history restarts on each click, so earlier logs are discarded.
                strHistory = "1>   Preparando envio do e-mail" + Environment.NewLine;
                lblHistorico.Text = strHistory;
                strEmailDest = txtEmail.Text;
                // The worker later indexes listServidorEmail with this value.
                indexServidorEmail = cbrServidorEmail.SelectedIndex;
                App.DoEvents();
                // A second RunWorkerAsync while the worker is busy would throw
                // InvalidOperationException. Disabling the button above prevents that call.
                worker.RunWorkerAsync();
            }
            catch (Exception error)
            {
                // A validation failure such as an empty address lands here, and the worker is not
                // started.
                bStatus.Content = error.getExceptionMessage();
            }
            finally
            {
                // The button stays disabled while the worker runs; worker_RunWorkerCompleted
                // re-enables it when the send finishes.
                btnEnviar.IsEnabled = !worker.IsBusy;
                App.DoEvents();
            }
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
