/*
 * Imports units from CSV lines on a background thread while a modal window shows progress. The
 * constructor runs permission checks, wires handlers to a static BackgroundWorker and starts it at
 * once. worker_DoWork fetches the lines from UnidadeBLL.GetCSV and imports them one by one,
 * writing text into the static status field, which OnProgressChanged copies to the label. On
 * completion the close button appears and the worker is replaced, so a later window starts with a
 * fresh one.
 */
using System;
using System.ComponentModel;
using System.Windows;
using DevExpress.Xpf.Core;
using Entity;
using BLL;
using Util.Exceptions;
using System.Windows.Controls;
using Util;

namespace MibeVio.Estoque.UnidadesUI
{
    /// <summary>
    /// Tela de importação de unidades
    /// </summary>
    public partial class UnidadeUI_Import : DXWindow
    {
        public static BackgroundWorker worker = new BackgroundWorker();
        public static string status = string.Empty;
        public UnidadeUI_Import()
        {
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissaoNegativa(Tela.NaoPermiteImportarUnidade, Tipo.Extra);

            InitializeComponent();

            // Stays hidden until worker_RunWorkerCompleted shows it, so this button cannot close
            // the window mid-import.
            btnFechar.Visibility = System.Windows.Visibility.Collapsed;

            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += new ProgressChangedEventHandler(OnProgressChanged);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);

            worker.RunWorkerAsync();
        }
        /// <summary>
        /// Importa as unidades a partir das linhas do arquivo CSV
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string[] arrayCSV = UnidadeBLL.GetCSV();

                int cont = 0;
                foreach (string linha in arrayCSV)
                {
                    cont += 1;
                    status = "Importando linha " + cont.ToString();
                    // OnProgressChanged ignores the percentage and shows only status, so status
                    // must be set before this call.
                    worker.ReportProgress(23);

                    UnidadeBLL.importUnidade(linha, false);
                }

            }
            catch (ExceptionFP ex)
            {
                status = "Erro: " + ex.getExceptionMessage();
                // Any non-null Result marks failure; the completed handler then leaves the error
                // text in the label instead of the success message.
                e.Result = true;
            }
            catch (Exception ex)
            {
                status = "Error: " + ex.getExceptionMessage();
                e.Result = true;
            }
            finally
            {
                // Runs after the catch blocks, so an error message set there is the last status
                // displayed.
                worker.ReportProgress(100);
            }
        }

        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lblStatus.Content = status;
            App.DoEvents();
        }

        /// <summary>
        /// Evento que é disparado quando o processamento é concluído
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnFechar.Visibility = System.Windows.Visibility.Visible;
            if (e.Result == null)
                lblStatus.Content = "Processo concluído";

            // Handlers were attached to the static instance; replacing it keeps the next window's
            // handlers from stacking on this one's.
            worker = new BackgroundWorker();
        }
        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
