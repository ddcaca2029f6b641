/*
 * Turns remote order events into local sales and cancellations. A new order is read, built into an
 * outgoing sale from session defaults and the open cash register, filled with customer, items,
 * payments and benefits, and saved with its delivery fee. Integration is then confirmed remotely.
 * A cancellation marks the matching sale as cancelled, reverses it if it was completed, and
 * confirms integration. Both paths end quietly on errors whose message carries a conflict, server
 * error or not-found code, and rethrow all others. The remaining methods each post one status
 * change for an order.
 */
using BLL.Ifood.Order;
using ApiIfood.Providers;
using System.Net;
using ApiIfood.Responses;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace BLL.Ifood
{
    public class OrderIfoodBLL
    {
        public static void createMovimentoByOrder(string correlationId)
        {
            // The order is read before the try, so a failed read reaches the caller, which leaves
            // the event unacknowledged to be read again on the next run.
            OrderResponse orderResponse = getOrder(correlationId);

            try
            {
                // Each call gets a fresh Ide. Nothing in this method looks for an existing sale
                // for the same order.
                Movimento movimento = new Movimento()
                {
                    Ide = System.Guid.NewGuid(),
                    Tipo = Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription(),
                    Filial = Login.get.Bridge.FilialPadraoObj,
                    Vendedor = Login.get.Bridge.FuncionarioIfood,
                    Operacao = Login.get.Bridge.OperacaoIfood,
                    Tabela_Preco = Login.get.Bridge.TabelaPrecoIfood.Nome,
                    Tipo_Operacao = Login.get.Bridge.OperacaoIfood.Tipo,
                    IdIfood = orderResponse.id,
                    Ref_Interna = orderResponse.shortReference.ToString(),
                    ReferenceIfood = orderResponse.reference.ToString(),
                    RetiradaLoja = orderResponse.deliveryMethod.mode.Equals(ApiIfood.Responses.Order.OrderDeliveryMethod.MODE.PICK_UP.toStringDescription()) || orderResponse.deliveryMethod.deliveredBy.Equals(ApiIfood.Responses.Order.OrderDeliveryMethod.DELIVERED_BY.MERCHANT.toStringDescription()),
                    Caixa = Login.get.CaixaMov.CaixaObj,
                    Caixa_MovIde = Login.get.CaixaMov.Ide,
                    Data = TimeZoneInfo.ConvertTimeFromUtc(orderResponse.createdAt, TimeZoneInfo.Local)
                };

                // The parsers fill movimento in place, and none of it is stored until the save
                // below.
                CustomerIfoodBLL.parseCustomerToCliFor(movimento, orderResponse.customer, orderResponse.deliveryAddress);

                ItemIfoodBLL.parseItemsToMovimentoProduto(movimento, orderResponse.items);

                PaymentIfoodBLL.parsePaymentsToMovimentoFinanceiro(movimento, orderResponse.payments);

                BenefitIfoodBLL.parseBenefits(movimento, orderResponse.benefits);

                DeliveryBLL.saveMovimentoForDeliveryTransaction(movimento, movimento.RetiradaLoja ? 0m : orderResponse.deliveryFee);

                // Integration is confirmed only after the save returns. A conflict, server error
                // or not-found failure here is swallowed below, and the saved sale stays.
                confirmIntegracao(correlationId);
            }
            catch (Exception ex)
            {
                // The match is on message text. A message containing "HttpResponse:500" ends
                // quietly, while one containing "HttpResponse:400" is rethrown.
                List<string> listMessage = new List<string>()
                {
                    string.Format("HttpResponse:{0}", HttpStatusCode.Conflict.toInt()),
                    string.Format("HttpResponse:{0}", HttpStatusCode.InternalServerError.toInt()),
                    string.Format("HttpResponse:{0}", HttpStatusCode.NotFound.toInt())
                };

                // Conflict, server error and not found responses after the read end the call
                // quietly; the event is still acknowledged by the caller, so a sale already saved
                // is not made again.
                if (listMessage.Any(i => ex.Message.Contains(i)))
                    return;

                // A bare throw rethrows the same exception with its stack trace kept.
                throw;
            }
        }

        public static void cancelaMovimentoByOrder(string correlationId)
        {
            try
            {
                Movimento movimento = MovimentoBLL.getByReferenceIfoodWithFill(correlationId);

                // When no local sale matches, nothing changes locally, but integration is still
                // confirmed so the event is settled.
                if (movimento.Ide.isNotEmpty())
                {
                    MovimentoBLL.updateDeliveryStatus(movimento, Movimento_Delivery_Status.DELIVERY_STATUS.CANCELADO, true);

                    // The delivery status is set to cancelled first in every case. The sale is
                    // reversed only when it was completed and has not already been reversed.
                    if (movimento.isEfetivado() && !movimento.Desefetivado)
                        MovimentoBLL.desefetivarSaidaTransaction(movimento, Tela.Configuracao_Bridge, false);
                }

                confirmIntegracao(correlationId);
            }
            catch (Exception ex)
            {
                List<string> listMessage = new List<string>()
                {
                    string.Format("HttpResponse:{0}", HttpStatusCode.Conflict.toInt()),
                    string.Format("HttpResponse:{0}", HttpStatusCode.InternalServerError.toInt()),
                    string.Format("HttpResponse:{0}", HttpStatusCode.NotFound.toInt())
                };

                if (listMessage.Any(i => ex.Message.Contains(i)))
                    return;

                throw;
            }
        }

        /// <summary>
        /// Shared by the create and cancel paths as their last step.
        /// </summary>
        private static void confirmIntegracao(string correlationId)
        {
            new OrderProvider().postIntegration(correlationId);
        }

        /// <summary>
        /// This and the next two methods each post a single status change. They do not catch
        /// errors, so any failure reaches the caller.
        /// </summary>
        public static void confirmPreparacao(string correlationId)
        {
            new OrderProvider().postConfirmation(correlationId);
        }

        public static void confirmDespacho(string correlationId)
        {
            new OrderProvider().postDispatch(correlationId);
        }

        public static void notifyProntoParaRetirada(string correlationId)
        {
            new OrderProvider().postReadyToDeliver(correlationId);
        }

        /// <summary>
        /// Errors from this read are not caught here.
        /// </summary>
        private static OrderResponse getOrder(string correlationId)
        {
            return new OrderProvider().get(correlationId);
        }
    }
}
