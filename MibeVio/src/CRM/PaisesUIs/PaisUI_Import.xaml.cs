/*
 * Imports countries in the background as soon as the window is built. Each line returned by
 * PaisBLL.GetCSV is passed to PaisBLL.importPais on a BackgroundWorker. A shared status string is
 * written by the worker, and each progress report copies it to the label on the UI thread. When
 * the work ends, the close button appears and the final outcome is shown.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using BLL;
using Entity;
using Util.Exceptions;

namespace MibeVio.CRM.PaisesUIs
{
    public partial class PaisUI_Import
    {
        public readonly BackgroundWorker worker = new BackgroundWorker();
        /// <summary>
        /// Static, so every instance shares it. The worker thread writes it and OnProgressChanged
        /// reads it on the UI thread.
        /// </summary>
        public static string status = string.Empty;

        public  PaisUI_Import()
        {
            InitializeComponent();
            // Hidden until worker_RunWorkerCompleted, so the window can't be closed from this
            // button mid-import.
            btnFechar.Visibility = Visibility.Hidden;

            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += new ProgressChangedEventHandler(OnProgressChanged);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            // Handlers are attached before the worker starts, so no event is missed.
            worker.RunWorkerAsync();
        }
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                
                            string[] arr = PaisBLL.GetCSV();
                
                                int cont = 0;

                                foreach (var item in arr)
                                {
                                    cont++;
                                    status = "Importando linha " + cont;
                                    // OnProgressChanged ignores the percentage. Each report only
                                    // makes the label show the current status, for example
                                    // "Importando linha 3" on the third line.
                                    worker.ReportProgress(23);


                                    PaisBLL.importPais(item);

                                }


            }
            catch (ExceptionFP ex)
            {
                // Only ExceptionFP is caught here, and it stops the loop at the failing line. Any
                // other exception reaches worker_RunWorkerCompleted as e.Error.
                status = "Erro: " + ex.getExceptionMessage();
                e.Result = status;
            }
            
            finally
            {
                // Sends a last refresh so the label shows the final status, including the error
                // text.
                worker.ReportProgress(100);
            }
        }
        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lblStatus.Content = status;
            App.DoEvents();
        }
        /// <summary>
        /// Runs after the finally block: "Processo concluído" shows only when the import ended
        /// without error; a caught ExceptionFP message or any other error from the worker is shown instead.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
                btnFechar.Visibility = Visibility.Visible;
                if (e.Error != null)
                    lblStatus.Content = "Erro: " + e.Error.Message;
                else
                    lblStatus.Content = e.Result as string ?? "Processo concluído";
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {

            Close();

        }


    }
}
