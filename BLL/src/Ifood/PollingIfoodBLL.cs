/*
 * Fetches pending iFood events once and hands them, with the order statuses just sent, to
 * AcknowledgmentIfoodBLL; a null or empty result only logs that nothing is pending.
 */
using ApiIfood.Providers;
using ApiIfood.Requests;
using ApiIfood.Responses;

using Entity;

using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Ifood
{
    public class PollingIfoodBLL
    {
        #region Métodos Públicos

        public static void eventPolling(List<Movimento_Delivery_Status> listDeliveryStatus)
        {
            IfoodBLL.insertLog("> Buscando eventos pendentes...", true);
            List<PollingResponse> listPolling = new PollingProvider().getPolling(new PollingRequest());

            if (listPolling == null || !listPolling.Any())
                IfoodBLL.insertLog(">------ Não foram encontrados eventos pendentes.", false);
            else
            {
                // The count goes on a sub-line that keeps the current step number.
                IfoodBLL.insertLog(string.Format(">------ Foram encontrados {0} eventos pendentes.", listPolling.Count()), false);
                AcknowledgmentIfoodBLL.makeAcknowledgment(listPolling, listDeliveryStatus);
            }
        }

        #endregion
    }
}
