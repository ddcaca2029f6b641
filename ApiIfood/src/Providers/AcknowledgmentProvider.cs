/*
 * Sends a batch of acknowledgment requests in one POST to AcknowledgmentRequest.ackUri through the
 * inherited requestPostList helper, returning its typed response.
 */
using ApiIfood.Requests;
using ApiIfood.Responses;
using System.Collections.Generic;
using System.Text;

namespace ApiIfood.Providers
{
    public  class AcknowledgmentProvider : API
    {
        public AcknowledgmentProvider()
        {

        }

        public AcknowledgmentResponse postAcknowledgment(List<AcknowledgmentRequest> listAcknowledgment)
        {
            StringBuilder uri = new StringBuilder(AcknowledgmentRequest.ackUri);
            // The whole list goes out in a single call, with no request per item.
            return requestPostList<AcknowledgmentResponse,AcknowledgmentRequest>(uri,listAcknowledgment);
        }

    }
}
