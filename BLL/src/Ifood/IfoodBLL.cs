/*
 * Drives one iFood sync run and holds its static shared state: a step counter, the accumulated log
 * text, the progress worker and the start date that category queries read. runSyncIfood resets
 * that state and validates the setup. It then prepares cash data and a token, pushes pending order
 * status changes in date order, and polls iFood events to acknowledge them against those orders.
 * insertLog numbers each message and reports through the current worker, so the worker must be
 * assigned before any logging.
 */
using BLL.Configs;
using Entity.Enumerators;
using static Entity.Keys;
using Entity;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using DAL;
using Util.Extensions;
using Util.Exceptions;
using Entity.Configs;

namespace BLL.Ifood
{
    public class IfoodBLL
    {
        #region Propriedades Públicas

        public static int step = 0;
        public static string logHistory = string.Empty;
        public static string errorHistory = string.Empty;
        /// <summary>
        /// Replaced by runSyncIfood each run; ReportProgress on it works only when
        /// WorkerReportsProgress is true.
        /// </summary>
        public static BackgroundWorker worker = new BackgroundWorker();
        public static string oauthToken = string.Empty;
        /// <summary>
        /// Lower bound for change dates in CategoriaIfoodBLL's query; assigned by runSyncIfood.
        /// </summary>
        public static DateTime DateToSync;

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Checks in order and throws ExceptionFP at the first failure: iFood disabled on the
        /// login's Bridge, then an empty serial for the TIPO.ALMOFADA key of the current Filial,
        /// then Bridge_ConfigBLL.validIfood.
        /// </summary>
        public static void isValidRunIfood()
        {
            bool validIfood = Entity.Login.get.Bridge.isIfood;

            if (!validIfood)
                throw new ExceptionFP("A sincronia do IFood está desativada.");

            string serial = KeysBLL.getSerial(TIPO.ALMOFADA, Login.get.Filial).Serie;
            if (serial.isEmpty())
                throw new ExceptionFP("Não foi encontrado serial para o módulo do IFood, verifique!");

            Bridge_ConfigBLL.validIfood(Entity.Login.get.Bridge);
        }

        #endregion

        #region Métodos Públicos

        public static void runSyncIfood(BackgroundWorker workerIfood, DateTime initialDateToSync, Bridge_Config configBridge)
        {
            Connection.Instance.changeToLocal();

            // Reset before logging so numbering restarts at 1 and earlier text is dropped.
            step = 0;
            logHistory = errorHistory = string.Empty;
            DateToSync = initialDateToSync;
            // Assigned before the first insertLog, which reports through it.
            worker = workerIfood;

            insertLog("> Validando as credencias...", true);
            isValidRunIfood();

            BridgeBLL.fillCaixaMovForIntegracoes();

            TokenIfoodBLL.generateAuthToken();

            // The full pending list, including orders whose send failed, goes to the event step.
            List<Movimento_Delivery_Status> listDeliveryPendente = uploadDeliverysPendentes();
            PollingIfoodBLL.eventPolling(listDeliveryPendente);

            // The last-sync date is saved only if no log text contains Erro; order failures log
            // their exception message, so they block saving only when that message contains it.
            if (!logHistory.Contains("Erro"))
                Bridge_ConfigBLL.saveLastSyncIfood();

            insertLog("> Finalizada sincronia dos registros do IFood.", true);
        }

        private static List<Movimento_Delivery_Status> uploadDeliverysPendentes()
        {
            insertLog("> Iniciando a sincronia dos pedidos...", true);
            List<Movimento_Delivery_Status> listMovimentosPendente = Movimento_Delivery_StatusBLL.listMovimentosPendenteIfood();

            if (listMovimentosPendente.isEmpty())
            {
                insertLog(">------ Não foram encontrados registros para serem sincronizados.", false);
                return new List<Movimento_Delivery_Status>();
            }

            // Oldest first, so status changes reach iFood in the order they happened; each order
            // gets at most one call, chosen by its first matching status.
            foreach (var deliveryStatus in listMovimentosPendente.OrderBy(i => i.Data))
            {
                try
                {
                    if (deliveryStatus.isPreparacao())
                        OrderIfoodBLL.confirmPreparacao(deliveryStatus.Movimento.ReferenceIfood);
                    else if (deliveryStatus.isAguardandoRetirada())
                        OrderIfoodBLL.notifyProntoParaRetirada(deliveryStatus.Movimento.ReferenceIfood);
                    else if (deliveryStatus.isSaiuPraEntrega())
                        OrderIfoodBLL.confirmDespacho(deliveryStatus.Movimento.ReferenceIfood);
                    else if (deliveryStatus.isSolicitandoCancelamento())
                        CancellationIfoodBLL.requestCancellation(deliveryStatus.Movimento.ReferenceIfood, deliveryStatus.Movimento.MotivoCancelamento__Codigo);

                    // Reached only when the call did not throw; orders with none of the four
                    // statuses are logged here without any call.
                    insertLog(">------ Mov. " + deliveryStatus.Movimento.getSeqOrIde + " - " + ((Movimento_Delivery_Status.DELIVERY_STATUS)deliveryStatus.Status_Delivery).toStringDescription() + "...", true);
                }
                catch (Exception exc)
                {
                    // A failure is logged and the loop moves on to the next order.
                    insertLog(">------ Movimento: " + deliveryStatus.Movimento.getSeqOrIde + " - " + exc.getExceptionMessage(), true);
                }
            }

            insertLog(">------ Pedidos sincronizados com sucesso! (" + listMovimentosPendente.Count + " registros)", false);
            return listMovimentosPendente;

        }

        /// <summary>
        /// Categories get only non-Adicional products, products get the full list, and the field
        /// update runs after all three pushes.
        /// </summary>
        public static void syncTabelas()
        {
            insertLog("> Sincronia dos registros...", true);
            List<Produto> listProdutosForIfood = ProdutoBLL.listJoinForIfood();
            List<Adicional> listAdicionaisForIfood = AdicionalBLL.listAdicionaisForIfood();

            CategoriaIfoodBLL.syncCategorias(listProdutosForIfood.Where(i => !i.Adicional).ToList());
            ProdutoIfoodBLL.syncProdutos(listProdutosForIfood);
            OptionGroupIfoodBLL.syncComplementos(listAdicionaisForIfood);

            ProdutoIfoodBLL.updateProdutoFields(listProdutosForIfood, listAdicionaisForIfood);
        }

        /// <summary>
        /// With addStep false the line reuses the last number: after step 3 a sub-line logs as
        /// "3&gt;------ ...". Each call reports the same value, 10.
        /// </summary>
        public static void insertLog(string log, bool addStep = true)
        {
            if (addStep) step++;

            logHistory += string.Format("{0}{1}{2}", step, log, Environment.NewLine);
            worker.ReportProgress(10);
        }

        #endregion
    }
}
