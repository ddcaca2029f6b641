/*
 * Runs one sync pass with the Ccm Pedido service on a BackgroundWorker, keeping the step count,
 * logs, worker and config in shared static fields. runSyncCcmPedido resets that state, validates
 * the configuration, fetches orders and then pushes pending delivery statuses. insertLog numbers
 * each line and reports progress.
 */
using System;
using System.ComponentModel;
using System.Linq;
using ApiCcmPedido;
using Entity;
using DALCore;
using System.Collections.Generic;
using Util.Exceptions;
using Util.Extensions;
using Entity.Configs;

namespace BLL.CcmPedido
{
    public class CcmPedidoBLL
    {
        public static DateTime DateToSync;
        public static int step = 0;
        public static string logHistory = string.Empty;
        public static string errorHistory = string.Empty;
        public static string ping = string.Empty;
        public static BackgroundWorker worker = new BackgroundWorker();
        public static Bridge_Config configCcm = new Bridge_Config();


        /// <summary>
        /// The checks run in this order, and the first one that fails throws ExceptionFP: sync
        /// switched off, no serial for the module at the current branch, then an empty token.
        /// </summary>
        private static void isValidForRunCcmPedido(Bridge_Config config)
        {
            if (!config.isCcmPedido)
                throw new ExceptionFP("> A sincronia do Ccm Pedido está desativada.");

            if (KeysBLL.getSerial(Keys.TIPO.CCM_PEDIDO, Login.get.Filial).Serie.isEmpty())
                throw new ExceptionFP("Não foi encontrado serial para o módulo do Ccm Pedido, verifique!");

            if (config.TokenCcmPedido.isEmpty())
                throw new ExceptionFP("Deve configurar um Token válido.");
        }


        public static void runSyncCcmPedido(Bridge_Config config, BackgroundWorker workerCcmPedido, DateTime initialDateToSync)
        {
            Connection.Instance.changeToLocal();

            step = 0;
            logHistory = errorHistory = string.Empty;
            DateToSync = initialDateToSync;
            // This must be assigned before the first insertLog, which reports progress through
            // this field.
            worker = workerCcmPedido;
            configCcm = config;
            
            insertLog("> Validando as credencias...");
            // The token is copied to the shared connection before validation, so it stays set even
            // when validation then throws.
            fillToken(config);
            isValidForRunCcmPedido(config);

            BridgeBLL.fillCaixaMovForIntegracoes();
            if (workerCcmPedido.CancellationPending) return;

            ping = PingBLL.eventPing();

            PedidosBLL.getCcmPedido();
            syncStatusMovimentoPendende();

            // Any collected error text ends the run without saving the last sync or logging
            // completion. A log that contains "Erro" still finishes but skips the save.
            if (errorHistory.Any()) return;
            if (!logHistory.Contains("Erro")) BLL.Configs.Bridge_ConfigBLL.saveLastSyncCcmPedido();

            insertLog("> Finalizada sincronia dos pedidos no Ccm Pedido");
        }


        private static void syncStatusMovimentoPendende()
        {
            List<Movimento> pedidos = MovimentoBLL.listPedidosCcmPedidoPendentes();
            foreach(var d in pedidos)
            {
                try
                {
                    // Each of these three statuses sends its matching confirmation. Orders in any
                    // other status get no call but are still marked as no longer pending below.
                    if (d.Delivery_Status.Equals(Movimento_Delivery_Status.DELIVERY_STATUS.Preparo.toInt()))
                        insertLog($">------ Pedido: {d.NroPedidoCcm}{Environment.NewLine} Sequência: {d.getSeqOrIde}{Environment.NewLine} Confirmação: {PedidosBLL.confirmPreparacao(d.NroPedidoCcm)}");
                    else if (d.Delivery_Status.Equals(Movimento_Delivery_Status.DELIVERY_STATUS.Saiu_para_Entrega.toInt()))
                        insertLog($">------ Pedido: {d.NroPedidoCcm}{Environment.NewLine} Sequência: {d.getSeqOrIde}{Environment.NewLine} Saiu para entrega: {PedidosBLL.confirmDespacho(d.NroPedidoCcm)}");
                    else if (d.Delivery_Status.Equals(Movimento_Delivery_Status.DELIVERY_STATUS.Pedido_Entregue.toInt()))
                        insertLog($">------ Pedido: {d.NroPedidoCcm}{Environment.NewLine} Sequência: {d.getSeqOrIde}{Environment.NewLine} Recebido: {PedidosBLL.confirmRecebimento(d.NroPedidoCcm)}");

                    MovimentoBLL.updateToNotPendenteCcmPedido(d);
                }
                catch (Exception e)
                {
                    insertLog($">------ Pedido: {d.NroPedidoCcm} - {d.getSeqOrIde}{Environment.NewLine} {e.getExceptionMessage()}");

                    // A failure whose message mentions 404 also clears the pending flag, so the
                    // order is not retried. Other failures leave the order pending for the next
                    // run.
                    if (e.getExceptionMessage().Contains("404")) MovimentoBLL.updateToNotPendenteCcmPedido(d);
                }

            }
        }

        public static void insertLog(string log, bool addStep = true)
        {
            // With addStep false the line reuses the current step number; for example, step 3 with
            // "> x" appends "3> x".
            if (addStep) step++;
            logHistory += $"{step}{log}{Environment.NewLine}";
            worker.ReportProgress(10);
        }

        private static void fillToken(Bridge_Config config) => ConnectionCcmPedidosCore.get.TokenCcmPedido = config.TokenCcmPedido;

    }

}
