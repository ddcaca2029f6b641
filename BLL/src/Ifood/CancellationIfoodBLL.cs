/*
 * Posts a cancellation request for one order and returns the service's response. The numeric
 * reason is cast to the CANCELLATION enum to build the request, and the call is sent under the
 * order's reference.
 */
using ApiIfood.Enums;
using ApiIfood.Providers;
using ApiIfood.Requests;
using ApiIfood.Responses;

namespace BLL.Ifood
{
    public class CancellationIfoodBLL
    {
        public static CancellationResponse requestCancellation(string referenceIfood, int motivoCodigo)
        {

            // A plain enum cast never fails, so an int that is not a named member still passes
            // through.
            CANCELLATION motivoCancelamento = (CANCELLATION)motivoCodigo;

            CancellationResponse cancellationResponse = new CancellationProvider().postCancellationRequest(
                    new CancellationRequest().createRequest(motivoCancelamento)
                    , referenceIfood
                );

            return cancellationResponse;
        }
    }
}
