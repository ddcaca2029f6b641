/*
 * Imports ICMS rates from CSV lines on a BackgroundWorker while the window shows progress. The
 * constructor checks the bridge mode and the import permission, logs the action, hides the close
 * button, wires handlers to the static worker and starts it. DoWork passes each line from
 * ICMS_UFsBLL.GetCSV to importICMS and writes progress text into the static status field, which
 * OnProgressChanged copies to the label. The completion handler shows the close button, and shows
 * the success text only when no error was flagged.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Entity;

namespace MibeVio.Estoque.ImpostoUIs
{
    public partial class ICMS_UFs_Import : DevExpress.Xpf.Core.DXWindow
    {
        /// <summary>
        /// Because the worker is static, it and its event lists outlive this window. The Closed
        /// handler removes this instance's handlers so that a later import window does not also
        /// call them.
        /// </summary>
        public static readonly BackgroundWorker worker = new BackgroundWorker();
        /// <summary>
        /// Written by DoWork and read by OnProgressChanged; the progress value itself is not used
        /// for the text.
        /// </summary>
        public static string status = string.Empty;
        
        public ICMS_UFs_Import()
        {
            InitializeComponent();
            BLL.CommonBLL.verifBlockedByModoBridge();
            BLL.CommonBLL.valPermissao(Tela.ICMS_UFs_Import, BLL.Tipo.Importar);
            BLL.LogBLL.save(BLL.Tipo.Importar, Tela.ICMS_UFs_Import.logPermitiu("Importou ICMS dos destinatários"), Tela.ICMS_UFs_Import);
            btnFechar.Visibility = Visibility.Collapsed;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += new ProgressChangedEventHandler(OnProgressChanged);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            this.Closed += (s, e) =>
            {
                worker.DoWork -= worker_DoWork;
                worker.ProgressChanged -= OnProgressChanged;
                worker.RunWorkerCompleted -= worker_RunWorkerCompleted;
            };
            worker.RunWorkerAsync();
            
        }

        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string[] arq = BLL.ICMS_UFsBLL.GetCSV();
                int i = 0;
                // i starts at 1, so the first line reports "Importando linha 1". The first
                // exception ends the loop, and later lines never reach importICMS.
                foreach (var line in arq)
                {
                    i++;
                    status = "Importando linha " + i.ToString();
                    worker.ReportProgress(23);

                    BLL.ICMS_UFsBLL.importICMS(line);
                }
            }
            catch(Util.Exceptions.ExceptionFP ex)
            {
                // A non-null Result marks failure, so worker_RunWorkerCompleted keeps the error
                // text in the label instead of the success message.
                e.Result = true;
                status = "Erro: " + ex.getExceptionMessage(); 
            }
            catch (Exception ex)
            {
                e.Result = true;
                status = "Error: "+ ex.getExceptionMessage();
            }
            finally
            {
                // Reports from finally so the last status, including an error message, always
                // reaches the label before RunWorkerCompleted runs.
                worker.ReportProgress(100);
            }
        }

        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lblStatus.Content = status;

            App.DoEvents();
        }

        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnFechar.Visibility = Visibility.Visible;
            // Result stays null only when neither catch block ran.
            if (e.Result == null)
                lblStatus.Content = "Processo concluído";
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
