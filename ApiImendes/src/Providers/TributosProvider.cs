/*
 * Builds the request URI from TributosRequest.TributosUri and passes it with the request to the
 * inherited requestPost, which returns a TributosResponse.
 */
using ApiImendes;
using ApiImendes.Enums;
using ApiImendes.Models;
using ApiImendes.Requests;
using ApiImendes.Responses;
using System.Text;
using static ApiImendes.Requests.TributosRequest;

namespace ApiIMendes.Providers
{
    public class TributosProvider : Api
    {
        public TributosProvider()
        {
        }

        public TributosResponse postTributos(TributosRequest Tributos)
        {
            // A new builder per call keeps anything requestPost appends local to this request.
            StringBuilder request = new StringBuilder(TributosUri);

            return requestPost<TributosResponse, TributosRequest>(request, Tributos);
        }
    }
}
