/*
 * Runs a Multi-NF sync pass from a BackgroundWorker. When enabled, it switches Connection to
 * local, checks for documents pending Multi-NF and tries each listed movement as NFCe, NFe and CTe
 * through NFeBLL.sendAutorizacaoNF. It then calls updateAllPendenteMultiNfAutorizadas. Progress
 * text builds up in the static logHistory and errorHistory with a running step number, and
 * percentages go to worker.ReportProgress. sendDfe catches every error, records it through
 * createExceptionStrings and always stores the document's pending flag.
 */
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Configs;
using Entity.Reports;
using Muxx.Lib;
using Util.Extensions;
using Util.Exceptions;
using System.Windows.Forms;

namespace BLL
{
    public class MultiNfBLL
    {
        #region Comunicação        
        /// <summary>
        /// These static fields are shared by every call in the process and are cleared only at the
        /// start of runSyncMultiNf.
        /// </summary>
        public static string logHistory = string.Empty;
        public static string errorHistory = string.Empty;
        /// <summary>
        /// Prefixes each log line. It grows per phase and once per document actually sent, so line
        /// numbers depend on how many documents are pending.
        /// </summary>
        public static int step = 0;

        public static void runSyncMultiNf(Bridge_Config config, BackgroundWorker worker)
        {
            step = 1;
            logHistory = errorHistory = string.Empty;

            // When disabled, the message is written without a step prefix or newline, progress 10
            // is reported, and the method returns before the connection changes or the closing
            // line is written.
            if (!config.isMultiNf)
            {
                logHistory += "A sincronia do Multi-NF está desativada.";
                worker.ReportProgress(10);
                return;
            }

            // Every query that follows runs against the local connection; this method does not
            // switch it back.
            Connection.Instance.changeToLocal();

            logHistory += $"{step}{"> Verificando documentos fiscais com o envio pendente..."}" + Environment.NewLine;
            worker.ReportProgress(20);
            step++;

            if (Movimento_NFeBLL.hasAnyPendenteMultiNf())
            {
                // A pending document may exist but not appear for config.FilialPadrao; both this
                // branch and the outer else then log the same "not found" text.
                List<Guid> lide = MovimentoBLL.listIdeForMultiNf(config.FilialPadrao);
                if (!lide.Any())
                {
                    logHistory += $"{step}{"> Não foram encontradas documentos fiscais para serem enviados."}" + Environment.NewLine;
                }                    
                else
                {
                    logHistory += $"{step}{"> Enviando documentos fiscais pendentes..."}" + Environment.NewLine;
                    foreach (Guid ide in lide)
                    {
                        Movimento selObj = MovimentoBLL.get(ide);
                        // Every movement is tried with all three models in fixed order; sendDfe
                        // sends only those whose Dados_NFe is still pending after the model is
                        // set.
                        sendDfe(selObj, Movimento_NFe.MODELO.NFCe, worker);
                        sendDfe(selObj, Movimento_NFe.MODELO.NFe, worker);
                        sendDfe(selObj, Movimento_NFe.MODELO.CTe, worker);
                    }
                }
                step++;
                logHistory += $"{step}{"> Corrigindo documentos fiscais já autorizados que estejam com o status de pendente..."}" + Environment.NewLine;
                worker.ReportProgress(30);
                // Runs even when some sends failed.
                Movimento_NFeBLL.updateAllPendenteMultiNfAutorizadas();
            }
            else
            {
                logHistory += $"{step}{"> Não foram encontradas documentos fiscais para serem enviados."}" + Environment.NewLine;
            }
            logHistory += $"{"====== Processo concluído ======"}" + Environment.NewLine;
        }

        /// <summary>
        /// Exceptions never leave this method, so one failed document does not stop the loop over
        /// the others.
        /// </summary>
        private static void sendDfe(Movimento selObj, Movimento_NFe.MODELO modelo, BackgroundWorker worker)
        {
            bool autorizado = false;
            try
            {
                selObj.setTipo_NFe_Emissao = modelo;

                if (selObj.Dados_NFe.isPendenteMultiNF())
                {
                    step++;
                    logHistory += $"{step}{$"> Enviando {modelo.toStringDescription()} do movimento {MovimentoBLL.getTypeSeqOrIde(selObj.getSeqOrIde).ToLower()} {selObj.getSeqOrIde}..."}" + Environment.NewLine;
                    // Reports 10 before sending and 20 in finally, so the percentage rises and
                    // falls with each document rather than climbing across the run.
                    worker.ReportProgress(10);

                    NFeBLL.sendAutorizacaoNF(selObj);
                    // The document counts as authorized only if it is no longer pending after
                    // sendAutorizacaoNF returns; still pending without an exception is logged as
                    // an error.
                    if (!selObj.Dados_NFe.isPendenteMultiNF())
                    {
                        autorizado = true;
                        logHistory += $"{step}{">------ Documento fiscal autorizado e disponível para impressão."}" + Environment.NewLine;
                    }
                    else
                    {
                        createExceptionStrings(selObj);
                    }
                }
            }
            catch (Exception ex)
            {
                createExceptionStrings(selObj, ex);
            }
            finally
            {
                worker.ReportProgress(20);
                // Runs on success and on failure. Only an authorized document stops being pending;
                // one that failed is retried by the next run.
                if (autorizado)
                    selObj.Dados_NFe.PendenteMultiNf = false;
                Movimento_NFeBLL.updatePendenteMultiNf(selObj.Dados_NFe);
            }
        }

        /// <summary>
        /// Without an exception the text is "Erro: code - description"; for example, Codigo_Status
        /// 7 and Descricao_Status "Falha" give "Erro: 7 - Falha". With an exception, the
        /// exception's message is used only when Descricao_Status is empty.
        /// </summary>
        private static void createExceptionStrings(Movimento selObj, Exception ex = null)
        {
            string log_error = string.Empty;
            if (ex == null)
                log_error = $"Erro: {selObj.Dados_NFe.Codigo_Status} - {selObj.Dados_NFe.Descricao_Status}";
            else
                log_error = selObj.Dados_NFe.Descricao_Status.isEmpty() ? ex.getExceptionMessage() : $"Erro: {selObj.Dados_NFe.Codigo_Status} - {selObj.Dados_NFe.Descricao_Status}";

            // Overwrites Descricao_Status, so the Dados_NFe that sendDfe passes to
            // updatePendenteMultiNf carries this text.
            selObj.Dados_NFe.Descricao_Status = log_error;

            logHistory += $"{step}{$">------ {log_error}."}" + Environment.NewLine;
            // errorHistory lines include the movement's type and sequence or Ide, while logHistory
            // lines carry only the step prefix.
            errorHistory += log_error + ". " + MovimentoBLL.getTypeSeqOrIde(selObj.getSeqOrIde) + " " + selObj.getSeqOrIde + " " + Environment.NewLine;
        }
        #endregion
    }
}
