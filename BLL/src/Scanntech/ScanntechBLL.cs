/*
 * Runs one Scanntech sync pass on a BackgroundWorker through static shared state. runSyncScanntech
 * stores the worker, config and start date, fills the connection singleton and validates it. It
 * then sends sales movements and daily closings, checks resend requests for closings and
 * movements, and reads accepted and rejected promotions. Each stage bumps the shared step counter,
 * appends a numbered line to logHistory and reports progress 10. All fields are static, so a run's
 * state stays visible until the next runSyncScanntech resets it.
 */
using ApiScanntech;
using Entity;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Util.Exceptions;

namespace BLL.Scanntech
{
    public class ScanntechBLL
    {
        /// <summary>
        /// Collects the numbered step lines of the current run; runSyncScanntech clears it at the
        /// start and scans it at the end to decide whether to record the sync.
        /// </summary>
        public static string logHistory = string.Empty;
        public static string errorHistory = string.Empty;
        public static int totalReg = 0;
        public static BackgroundWorker worker = new BackgroundWorker();
        public static Entity.Configs.Bridge_Config configScanntech = new Entity.Configs.Bridge_Config();
        /// <summary>
        /// Counter prefixed to each log line; it is reset to 0 at the start of a run, so the first
        /// line reads 1&gt;.
        /// </summary>
        public static int step = 0;
        public static DateTime DateToSync;
        /// <summary>
        /// TAKE is set from the connection batch size on each run, while resetValues only puts SKIP
        /// back to 0.
        /// </summary>
        public static int SKIP = 0, TAKE = 0;
        public static void resetValues()
        {
            SKIP = 0;
        }

        public static void runSyncScanntech(Entity.Configs.Bridge_Config config, BackgroundWorker workerScanntech, DateTime initialDateToSync)
        {
            // These must be stored first, because the helper methods read worker and
            // configScanntech from the static fields rather than from parameters.
            worker = workerScanntech;
            configScanntech = config;
            DateToSync = initialDateToSync;
            step = 0;
            logHistory = errorHistory = string.Empty;
            TAKE = ConnectionScanntechCore.get.BatchSize;
            step++;
            logHistory += step + "> Iniciando processo de sincronia Scanntech " + Environment.NewLine;
            // ReportProgress throws InvalidOperationException if the worker was not created with
            // WorkerReportsProgress set to true.
            worker.ReportProgress(10);

            // The connection is filled before validation. If the config is disabled, the run stops
            // here with an ExceptionFP before anything is sent.
            fillConnectionScanntech();
            validRunScanntech();

            step++;
            logHistory += step + "> Iniciando processo de envio de movimentos e informações de fechamento de caixa." + Environment.NewLine;
            worker.ReportProgress(10);
            worker.ReportProgress(10);

            // uploads is async and is waited on here so any exception reaches this run. Its body
            // contains no await, so it runs synchronously up to its end before the next step starts.
            uploads().GetAwaiter().GetResult();

            step++;
            logHistory += step + "> Iniciando processo de solicitações de reenvio de informações." + Environment.NewLine;
            worker.ReportProgress(10);

            solicitacoesReenvio();

            step++;
            logHistory += step + "> Iniciando processo de promoções." + Environment.NewLine;
            worker.ReportProgress(10);

            syncPromocoes();

            // This is a case-sensitive substring match on the whole log. Any line containing Erro
            // skips saving the last sync, but lowercase erro does not.
            if (!logHistory.Contains("Erro"))
                BLL.Configs.Bridge_ConfigBLL.saveLastSyncScanntech();
        }

        private static void fillConnectionScanntech()
        {
            ConnectionScanntechCore.get.Username = API.USERNAME;
            ConnectionScanntechCore.get.Password = API.PASSWORD;
            ConnectionScanntechCore.get.IdEmpresa = configScanntech.IdEmpresaScanntech;
            ConnectionScanntechCore.get.IdLocal = Login.get.Filial.IdLocalScanntech;
            ConnectionScanntechCore.get.Urls = configScanntech.getUrlsScanntech();
            ConnectionScanntechCore.get.PdvVersion = "1.32.02";
            ConnectionScanntechCore.get.BackendVersion = "1.32.02";
        }

        private static void validRunScanntech()
        {
            if (!configScanntech.isScanntech)
                throw new ExceptionFP("A sincronia do Scanntech está desativada.");

            ConnectionScanntechCore.isValid();
        }

        public static string getDefaultUrls()
        {
            // Turns the semicolon-separated sandbox list into one URL per line; for example, a;b
            // becomes a, a line break, then b.
            return API.DEFAULT_URLS_SANDBOX.Replace(";", Environment.NewLine);
        }

        public static async Task uploads()
        {
            step++;
            logHistory += step + "> Efetuando envio dos movimentos de venda. " + Environment.NewLine;
            worker.ReportProgress(10);
            // Movements are sent before daily closings, and both calls run synchronously inside
            // this async method.
            MovimientoScanntechBLL.sendMovimentos();

            step++;
            logHistory += step + "> Efetuando envio dos fechamentos diários. " + Environment.NewLine;
            worker.ReportProgress(10);
            CierreDiarioScanntechBLL.sendFechamentosDiarios();
        }

        private static void solicitacoesReenvio()
        {
            step++;
            logHistory += step + "> Verificando solicitações de reenvio de fechamentos diários. " + Environment.NewLine;
            worker.ReportProgress(10);

            // Closings are checked for resend before movements, the reverse of the upload order.
            CierreDiarioScanntechBLL.checkReenvioFechamentosDiarios();

            step++;
            logHistory += step + "> Verificando solicitações de reenvio de movimentos. " + Environment.NewLine;
            worker.ReportProgress(10);

            MovimientoScanntechBLL.checkReenvioMovimentos();
        }

        private static void syncPromocoes()
        {
            step++;
            logHistory += step + "> Verificando se há promoções aceitas no Clube de Promoções. " + Environment.NewLine;
            worker.ReportProgress(10);
            PromocionScanntechBLL.listPromocoesAceitas();

            step++;
            logHistory += step + "> Verificando se há promoções rejeitadas no Clube de Promoções. " + Environment.NewLine;
            worker.ReportProgress(10);
            PromocionScanntechBLL.listPromocoesRecusadas();
        }

    }
}
