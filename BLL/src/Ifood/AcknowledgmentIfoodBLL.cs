/*
 * Records a batch of polled order events and then acts on every stored acknowledgment record by
 * its event type: a cancellation request cancels the matching sale, a placed event creates the
 * sale, and a picked-up event marks the delivery done. The handled records are then acknowledged
 * to the remote service in one request and marked locally. Delivery statuses waiting on one of the
 * listed event types then lose their pending flag. The steps run in a fixed order (save, list,
 * act, post, mark) so that this batch is among the records read back by list().
 */
using ApiIfood.Enums;
using ApiIfood.Providers;
using ApiIfood.Requests;
using ApiIfood.Responses;
using Entity;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace BLL.Ifood
{
    public class AcknowledgmentIfoodBLL
    {
        /// <summary>
        /// An empty listPolling saves nothing, but the records that list() returns are still
        /// processed and posted.
        /// </summary>
        public static void makeAcknowledgment(List<PollingResponse> listPolling, List<Movimento_Delivery_Status> listDeliveryStatus)
        {
            saveAcknowledgmets(listPolling);

            List<MovimentoDeliveryIfoodConhecimento> listAcknowledgment = MovimentoDeliveryIfoodConhecimentoBLL.list();
            // New orders whose read failed with a server error or not found are left out of the
            // acknowledgment below, so they are read again on the next run.
            var listNaoLidos = new List<MovimentoDeliveryIfoodConhecimento>();

            foreach (MovimentoDeliveryIfoodConhecimento acknowledgment in listAcknowledgment)
            {
                // Tipo holds the enum as an int, so each branch compares it with the int form of
                // one TIPO_EVENTO member.
                if (acknowledgment.Tipo.Equals(TIPO_EVENTO.CANCELLATION_REQUEST_REQUESTED.toInt()))
                    OrderIfoodBLL.cancelaMovimentoByOrder(acknowledgment.CorrelationId);
                else if (acknowledgment.Tipo.Equals(TIPO_EVENTO.PLACED.toInt()))
                {
                    try { OrderIfoodBLL.createMovimentoByOrder(acknowledgment.CorrelationId); }
                    catch (ApiIfood.ApiRequestException ex) when (ex.HTTPStatusCode == 500 || ex.HTTPStatusCode == 404) { listNaoLidos.Add(acknowledgment); }
                }
                else if (acknowledgment.Tipo.Equals(TIPO_EVENTO.PICKED_UP.toInt()))
                {
                    Movimento mov = MovimentoBLL.getByReferenceIfood(acknowledgment.CorrelationId);

                    // An empty Ide means no local sale matches the correlation id. A sale already
                    // marked as delivered is skipped, so a repeated picked-up event does not
                    // update it a second time.
                    if (mov.Ide.isNotEmpty() && !mov.Delivery_Status.Equals(Movimento_Delivery_Status.DELIVERY_STATUS.ENTREGA_REALIZADA.toInt()))
                        MovimentoBLL.updateDeliveryStatus(mov, Movimento_Delivery_Status.DELIVERY_STATUS.ENTREGA_REALIZADA, true);
                }
            }

            // Every listed event but the unread orders is acknowledged, including events whose type
            // matched none of the branches above.
            var listAcknowledgmetIfood = listAcknowledgment.Except(listNaoLidos).Select(i => i.IdIfood).ToList();

            // The remote post comes before the local update, so if the post throws, the records
            // stay unmarked locally.
            new AcknowledgmentProvider().postAcknowledgment(new AcknowledgmentRequest().createRequest(listAcknowledgmetIfood));

            MovimentoDeliveryIfoodConhecimentoBLL.updateStatus(listAcknowledgmetIfood);

            // A delivery status is picked when its sale's ReferenceIfood equals the CorrelationId
            // of a listed record whose Tipo is the type that status waits for. For example, a
            // status on order R waiting for type X matches a record with CorrelationId R and Tipo
            // X. The full list is searched here, unread orders included, and Distinct drops
            // repeated Ides.
            var listWaitingAcknowledgment = listDeliveryStatus.Where(i => listAcknowledgment.Where(j => i.Movimento.ReferenceIfood.Equals(j.CorrelationId)).Select(k => k.Tipo).Contains(i.acknowledgmetIfoodWaiting())).Select(i => i.Ide).Distinct().ToList();

            if (listWaitingAcknowledgment.Any())
                Movimento_Delivery_StatusBLL.updateToNotPendenteIfood(listWaitingAcknowledgment);
        }

        private static void saveAcknowledgmets(List<PollingResponse> listPedidos)
        {
            // Events are saved oldest first, by their creation time converted to local time.
            foreach (PollingResponse polling in listPedidos.OrderBy(i => i.createdAt.ToLocalTime()))
            {
                MovimentoDeliveryIfoodConhecimento acknowledgment = new MovimentoDeliveryIfoodConhecimento()
                {
                    IdIfood = polling.id,
                    CorrelationId = polling.correlationId,
                    Tipo = ((TIPO_EVENTO)polling.code.getValueFromDescription<TIPO_EVENTO>()).toInt(),
                    DataCriacao = polling.createdAt.ToLocalTime(),
                    DataAlteracao = System.DateTime.Now
                };

                MovimentoDeliveryIfoodConhecimentoBLL.save(acknowledgment);
            }
        }
    }
}
