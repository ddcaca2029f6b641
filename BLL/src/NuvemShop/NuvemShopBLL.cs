/*
 * Runs one NuvemShop sync pass. runSyncNuvemShop stores the worker, config and date in static
 * fields, sets the API credentials, checks that the integration is enabled, runs the upload steps
 * in order and then records the sync date. The step classes share this state: they append to
 * logHistory and errorHistory with step as a prefix and report progress through worker. Because
 * everything is static, each run resets the counter and logs, and concurrent runs would share one
 * set of them.
 */
using ApiNuvemShop;
using BLL.Configs;
using DAL.DataRecords;
using Entity;
using Entity.Configs;
using Util.Exceptions;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Util;
using Util.Extensions;

namespace BLL.NuvemShop
{
    public class NuvemShopBLL
    {
        /// <summary>
        /// Accumulated text of the current run; the word "Erro" anywhere in it stops the sync date
        /// from being saved.
        /// </summary>
        public static string logHistory = string.Empty;
        public static string errorHistory = string.Empty;
        public static int totalReg = 0;
        public static int step = 0;

        /// <summary>
        /// Replaced by the caller's worker on each run; ReportProgress throws if that worker does
        /// not have WorkerReportsProgress enabled.
        /// </summary>
        public static BackgroundWorker worker = new BackgroundWorker();

        public static Bridge_Config configNuvemShop = new Bridge_Config();
        public static DateTime DateToSync;

        public static void runSyncNuvemShop(Entity.Configs.Bridge_Config config, BackgroundWorker workerNuvemShop, DateTime initialDateToSync)
        {
            worker = workerNuvemShop;
            configNuvemShop = config;
            DateToSync = initialDateToSync;

            step = 0;
            logHistory = errorHistory = string.Empty;

            step++; logHistory += $"{step}> Iniciando processo de sincronia NuvemShop {Environment.NewLine}";
            worker.ReportProgress(10);

            // The date passed in is overwritten here with Tool.getDefaultDateTime().
            DateToSync = Tool.getDefaultDateTime();

            //Conectar API NuvemShop
            fillConnectionNuvemShop();

            //Validar configurações para executar integração
            validRunNuvemShop();

            step++; logHistory += $"{step}{"> Iniciando processo de envio de informações para NuvemShop."}{Environment.NewLine}";
            worker.ReportProgress(10);

            //Atualizar informações no NuvemShop
            worker.ReportProgress(10);
            // uploads is async but holds no await, so it runs here before the log check below;
            // GetResult rethrows what it throws, so a failed run does not save the sync date.
            uploads().GetAwaiter().GetResult();

            //Salvar sincronia realizada
            if (!logHistory.Contains("Erro")) Bridge_ConfigBLL.saveLastSyncNuvemShop();
        }

        private static void fillConnectionNuvemShop()
        {
            // The stored token is decrypted before it is placed on the shared connection object.
            ConnectionNuvemShopCore.get.AccessToken = Crypto.Descriptografar(configNuvemShop.AccessTokenNuvemShop);
            ConnectionNuvemShopCore.get.UserId = configNuvemShop.UserIdNuvemShop;
        }

        private static void validRunNuvemShop()
        {
            // Throws before anything is uploaded; runSyncNuvemShop does not catch it, so it
            // reaches the caller and no sync date is saved.
            if (!configNuvemShop.isNuvemShop) throw new ExceptionFP("A sincronia do NuvemShop está desativada.");
        }

        public static async Task uploads()
        {
            step++;
            logHistory += $"{step}{"> Efetuando envio das categorias de produtos."} {Environment.NewLine}";
            worker.ReportProgress(10);
            // Categories go first and products follow. Unused categories are cleared only after
            // the products are sent, and customers come last.
            CategoryNuvemShopBLL.sendCategories();

            step++;
            logHistory += $"{step}{"> Efetuando envio dos produtos."} {Environment.NewLine}";
            worker.ReportProgress(10);
            // Products are priced from the configured price table.
            ProductNuvemShopBLL.sendProducts(configNuvemShop.TabelaPrecoNuvemShop__Ide);

            step++;
            logHistory += $"{step}{"> Limpando categorias não utilizadas."} {Environment.NewLine}";
            worker.ReportProgress(10);
            CategoryNuvemShopBLL.limparCategories();

            step++;
            logHistory += $"{step}{"> Efetuando envio dos clientes."} {Environment.NewLine}";
            worker.ReportProgress(10);
            CustomerNuvemShopBLL.sendCustomer();
        }
    }
}
