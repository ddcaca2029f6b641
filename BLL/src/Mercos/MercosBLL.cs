/*
 * Runs one synchronisation pass with a remote sales API on a BackgroundWorker. It checks bridge
 * mode, the module serial and the company token, and copies the token into the shared
 * ConnectionMercosCore. When sync is enabled and not cancelled, it sets the date window, uploads
 * seven tables in a fixed order, then downloads three. Progress is kept in public static fields:
 * the text log, the error log and a step counter that prefixes each log line. It calls
 * ReportProgress with a constant 10 after each step. The last-sync mark is saved only when
 * errorHistory is empty and the log has no "Erro" text.
 */
using ApiMercos;
using BLL.Configs;
using Entity;
using Entity.Configs;
using static Entity.Keys;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Util.Collections;
using Util.Exceptions;
using Util.Extensions;
using static ApiMercos.ConnectionMercosCore;

namespace BLL.Mercos
{
    public class MercosBLL
    {
        /// <summary>
        /// Set by setDateRange at each run; its start and end decide which wording the start and
        /// end messages use.
        /// </summary>
        public static DateRange DateRangeToSync;
       
        /// <summary>
        /// Cleared at the start of every run and built up line by line, so after a run it holds
        /// only that run's log.
        /// </summary>
        public static string logHistory = string.Empty;
        public static string errorHistory = string.Empty;
        /// <summary>
        /// Counts log lines across runSyncMercos, uploads and downloads, and is reset to 0 once
        /// both phases finish.
        /// </summary>
        public static int step = 0;
        /// <summary>
        /// Replaced by the caller's worker at the start of runSyncMercos. Because worker and
        /// workerMercos are then the same object, steps that call ReportProgress on both report
        /// twice.
        /// </summary>
        public static BackgroundWorker worker = new BackgroundWorker();

        public static void runSyncMercos(Bridge_Config config, BackgroundWorker workerMercos, DateTime initialDateToSync)
        {
            worker = workerMercos;
            logHistory = string.Empty;
            errorHistory = string.Empty;
            // These checks run before config.isMercos is read, so a missing serial or token throws
            // even when sync is disabled.
            CommonBLL.verifBlockedByModoBridge();

            isValidForRunMercos();
            fillToken();

            if (!config.isMercos)
            {
                logHistory += "A sincronia do Mercos está desativada.";
                worker.ReportProgress(10);
                return;
            }

            // Cancellation is checked only here; once the date range is set, the remaining steps
            // run to the end.
            if (workerMercos.CancellationPending)
                return;

            // Moves the start back 15 minutes. For example, an initial date of 10:00 gives a
            // window from 09:45 to now, so records changed in those 15 minutes are included again.
            setDateRange(initialDateToSync.AddMinutes(-15));

            step++;
            // The step number is joined directly to the message, giving lines such as "2>
            // Iniciando sincronia...".
            logHistory += $"{step}{getMensagemInicioSincronia()}";
            workerMercos.ReportProgress(10);

            step++;
            logHistory += $"{step}{"> Upload das tabelas..."}{Environment.NewLine}";
            worker.ReportProgress(10);
            workerMercos.ReportProgress(10);            
            // uploads and downloads return Tasks that are waited on here, so their errors surface.
            // Their bodies contain no await, so they still run to completion before the next line.
            uploads(workerMercos).GetAwaiter().GetResult();

            step++;
            logHistory += $"{step}{"> Download das tabelas..."}{Environment.NewLine}";
            worker.ReportProgress(10);
            workerMercos.ReportProgress(10);
            downloads(workerMercos).GetAwaiter().GetResult();

            // step is not incremented here, so the closing line reuses the number left by
            // downloads.
            logHistory += $"{step}{getMensagemFimSincronia()}";
            step = 0;

            // On a string, Any() is true when at least one character was written to errorHistory
            // during the run.
            if (errorHistory.Any())
                return;

            if (!logHistory.Contains("Erro"))            
                Bridge_ConfigBLL.saveLastSyncMercos(); 
        }

        private static void isValidForRunMercos()
        {
            if (KeysBLL.getSerial(TIPO.SINCRONIA_MERCOS, Login.get.Filial).Serie.isEmpty())
                throw new ExceptionFP("Não foi encontrado serial para o módulo do Mercos, verifique!");

            if (Login.get.Filial.CompanyTokenMercos.isEmpty())
                throw new ExceptionFP("O company token não é válido.");
        }

        /// <summary>
        /// Uploads price tables, classes, products, product prices, customers, financial accounts
        /// and carriers in that order, logging one numbered line before each.
        /// </summary>
        public async static Task uploads(BackgroundWorker workerMercos)
        {
            step++;
            logHistory += $"{step}{"> Iniciando upload da tabela "}{"TABELA PRECO "}{Environment.NewLine}";
            worker.ReportProgress(10);           
            TabelaPrecoMercosBLL.upTabelaPreco(workerMercos);

            step++;
            logHistory += $"{step}{"> Iniciando upload da tabela "}{"CLASSE "}{Environment.NewLine}";   
            worker.ReportProgress(10);
            ClasseMercosBLL.upClasse(workerMercos);

            step++;
            logHistory += $"{step}{"> Iniciando upload da tabela "}{"PRODUTO "}{Environment.NewLine}";
            worker.ReportProgress(10);
            ProdutoMercosBLL.upProduto(workerMercos);

            step++;
            logHistory += $"{step}{"> Iniciando upload da tabela "}{"PRODUTO PRECO "}{Environment.NewLine}";
            worker.ReportProgress(10);
            ProdutoPrecoMercosBLL.upProdutoPreco(workerMercos);

            step++;
            logHistory += $"{step}{"> Iniciando upload da tabela "}{"CLIENTE "}{Environment.NewLine}";
            worker.ReportProgress(10);
            ClienteMercosBLL.upCliente(workerMercos);

            step++;
            logHistory += $"{step}{"> Iniciando upload da tabela "}{"FINANCEIRO CONTA "}{Environment.NewLine}";
            worker.ReportProgress(10);
            FinanceiroContaMercosBLL.upFinanceiroConta(workerMercos);

            step++;
            logHistory += $"{step}{"> Iniciando upload da tabela "}{"TRANSPORTADORAS "}{Environment.NewLine}";
            worker.ReportProgress(10);
            TransportadoraMercosBLL.upTransportadora(workerMercos);

            // This trailing increment makes the next phase's first line start at a fresh step
            // number.
            step++;
        }

        /// <summary>
        /// Downloads users, then customers, then movements, logging one numbered line before each.
        /// </summary>
        public async static Task downloads(BackgroundWorker workerMercos)
        {
            step++;
            logHistory += $"{step}{"> Iniciando download da tabela "}{"USUÁRIO "}{Environment.NewLine}";
            worker.ReportProgress(10);
            UsuarioMercosBLL.downUsuarios(workerMercos);
            
            step++;
            logHistory += $"{step}{"> Iniciando download da tabela "}{"CLIENTE "}{Environment.NewLine}";
            worker.ReportProgress(10);                        
            ClienteMercosBLL.downClientes(workerMercos);
            
            step++;
            logHistory += $"{step}{"> Iniciando download da tabela "}{"MOVIMENTO "}{Environment.NewLine}";
            worker.ReportProgress(10);
            MovimentoMercosBLL.downMovimento(workerMercos);

            step++;
        }

        /// <summary>
        /// Copies the logged-in filial's token into the shared connection object; runSyncMercos
        /// calls it before any upload or download runs.
        /// </summary>
        private static void fillToken() => ConnectionMercosCore.get.CompanyToken = Login.get.Filial.CompanyTokenMercos.ToString();

        public static void setDateRange(DateTime startDate) => DateRangeToSync = new DateRange(startDate, DateTime.Now);

        /// <summary>
        /// A default start date selects the "all records" wording; any other start date selects the
        /// "modified records" wording.
        /// </summary>
        public static string getMensagemInicioSincronia() => DateRangeToSync.StartDate.isDefaultDate() ? $"> Iniciando sincronia de todos os registros do Mercos. { Environment.NewLine}" : $"> Iniciando sincronia de registros modificados { Environment.NewLine}";

        /// <summary>
        /// Tests EndDate, which setDateRange sets to DateTime.Now, so after setDateRange this gives
        /// the "modified records" wording.
        /// </summary>
        public static string getMensagemFimSincronia() => DateRangeToSync.EndDate.isDefaultDate() ? $"> Finalizada sincronia de todos os registros do Mercos { Environment.NewLine}" : $"> Finalizada sincronia de registros modificados { Environment.NewLine}";
    }
}
