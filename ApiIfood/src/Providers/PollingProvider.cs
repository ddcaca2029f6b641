/*
 * Fetches polling events as a list with a GET to PollingRequest.pollingUri; the URI is built only
 * from that static value.
 */
using ApiIfood.Requests;
using ApiIfood.Responses;
using System.Collections.Generic;
using System.Text;

namespace ApiIfood.Providers
{
    public  class PollingProvider : API
    {
        public List<PollingResponse> getPolling(PollingRequest polling)
        {
            StringBuilder uri = new StringBuilder(PollingRequest.pollingUri);
            return requestGetList<PollingResponse>(uri);
        }
    }
}
