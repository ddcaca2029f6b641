// SPED's main window: nothing else starts SpedBLL.gerarSPED, the
// settings window or the field adjustments.
using System;
using System.ComponentModel;
using System.Windows;
using BLL;
using BLL.Configs;
using BLL.Sped;
using DevExpress.Xpf.Core;
using Entity;
using Entity.Configs;
using Util.Collections;
using Util.Exceptions;
using Util.Extensions;

namespace SPED
{
    public partial class SpedUI : DXWindow
    {
        /// <summary>
        /// gerarSPED receives this worker, and WorkerReportsProgress must stay true for it to raise
        /// ProgressChanged, because BackgroundWorker.ReportProgress throws
        /// InvalidOperationException when it is false.
        /// </summary>
        private readonly BackgroundWorker worker = new BackgroundWorker() { WorkerReportsProgress = true };
        /// <summary>
        /// The constructor replaces this with SPED_ConfigBLL.get(), and it is reloaded after the
        /// settings dialog closes, so btnGerar_Click saves the folder on top of the latest stored
        /// settings.
        /// </summary>
        private SPED_Config config = new SPED_Config();

        public SpedUI()
        {
            InitializeComponent();

            // The program runs only where the branch holds the SPED module's serial, for a user
            // whom MibeVio's menu would let open it.
            if (KeysBLL.getSerial(Keys.TIPO.Sped, Login.get.Filial).Serie.isEmpty())
                throw new ExceptionFP(SpedBLL.SERIAL_NAO_ENCONTRADO);
            CommonBLL.valPermissaoNegativa(Tela.NaoPermiteAbrirSped);

            // The previous month is the period an EFD file covers.
            DateTime inicio = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1);
            // The current month's day 1 minus one month; in January this gives day 1 of the
            // previous year's December.
            txtDataIN.EditValue = inicio;
            // Going one month forward and then one day back lands on the last day of the start
            // month, whether that month has 28, 29, 30 or 31 days.
            txtDataFN.EditValue = inicio.AddMonths(1).AddDays(-1);
            // The inventory date defaults to the day before the period starts, which is the last
            // day of the month before it.
            txtDataInventario.EditValue = inicio.AddDays(-1);

            config = SPED_ConfigBLL.get();
            txtCaminho.EditValue = config.CaminhoPadrao;

            worker.DoWork += worker_DoWork;
            // This handler runs on the UI thread because the worker is started from it, so it may
            // set controls; it re-reads the static strHistory, which gerarSPED fills while it
            // runs.
            worker.ProgressChanged += (s, e) => { progressBar.Value = e.ProgressPercentage; txtHistorico.Text = SpedBLL.strHistory; };
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
        }

        /// <summary>
        /// This is recomputed from the two date editors on every read, so it always reflects the
        /// current input.
        /// </summary>
        private DateRange periodo => new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue());

        /// <summary>
        /// Throws ExceptionFP on the first broken rule, and the caller shows the message in
        /// bStatus; equal start and end dates pass.
        /// </summary>
        private void validForm()
        {
            if (txtDataIN.getDateTimeValue() > txtDataFN.getDateTimeValue())
                throw new ExceptionFP("Data inicial deve ser menor do que a final!");
            if (txtCaminho.Text.isEmpty())
                throw new ExceptionFP("Pasta de destino inválida");
            if (chkIcmsIpi.IsChecked != true && chkContribuicoes.IsChecked != true)
                throw new ExceptionFP("Selecione ao menos um modelo de SPED");
        }

        private void btnGerar_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                validForm();

                // The folder chosen becomes the default for the next run.
                config.CaminhoPadrao = txtCaminho.Text;
                SPED_ConfigBLL.save(config);

                // Each checked model adds its toInt() value and an unchecked one adds 0; validForm
                // has already made sure at least one box is checked.
                int modelos = (chkIcmsIpi.IsChecked == true ? SpedBLL.MODELO_SPED.EFD_ICMS_IPI.toInt() : 0)
                            | (chkContribuicoes.IsChecked == true ? SpedBLL.MODELO_SPED.EFD_CONTRIBUICOES.toInt() : 0);

                // The static histories are cleared first so that the completion text holds only
                // this run's messages.
                SpedBLL.strHistory = string.Empty;
                SpedBLL.errorHistory.Clear();
                // RunWorkerAsync throws while the worker is busy, so the button stays disabled
                // until worker_RunWorkerCompleted turns it back on.
                btnGerar.IsEnabled = false;
                // Control values are read here on the UI thread, since DoWork runs elsewhere;
                // worker_DoWork unpacks this array by position, so the order and types must match
                // there.
                worker.RunWorkerAsync(new object[] { txtCaminho.Text, periodo, modelos, chkInventario.IsChecked == true,
                                                     txtDataInventario.getDateTimeValue(), txtMotivoInventario.getIntValue() });
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] a = (object[])e.Argument;
            // An exception from gerarSPED ends DoWork and arrives as e.Error in
            // worker_RunWorkerCompleted.
            SpedBLL.gerarSPED((string)a[0], (DateRange)a[1], (int)a[2], (bool)a[3], (DateTime)a[4], (int)a[5], worker);
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnGerar.IsEnabled = true;
            // Runs after both success and failure, adding the collected errors after the history
            // text.
            txtHistorico.Text = SpedBLL.strHistory + string.Join(Environment.NewLine, SpedBLL.errorHistory);
            bStatus.Content = e.Error == null ? "SPED gerado em " + txtCaminho.Text : e.Error.getExceptionMessage();
        }

        private void btnConfiguracoes_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (SPED_ConfigUI ui = new SPED_ConfigUI() { Owner = this })
                    ui.ShowDialog();
                // Reloaded so that a later save in btnGerar_Click keeps what the dialog stored.
                config = SPED_ConfigBLL.get();
            }
            catch (Exception ex) { bStatus.Content = ex.getExceptionMessage(); }
        }

        private void btnAjustes_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The dialog receives the period currently typed, read through periodo.
                new SpedFieldConfigUI(periodo.StartDate, periodo.EndDate) { Owner = this }.ShowDialog();
            }
            catch (Exception ex) { bStatus.Content = ex.getExceptionMessage(); }
        }
    }
}
