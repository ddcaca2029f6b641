/*
 * Client calls to the ImpressaoWS service: one sends a kitchen message and one lists areas. Both
 * return AreaImpressaoResponseDroid, and both take an AreaImpressaoRequest that
 * fillMensagemCozinha or the plain constructor can build.
 */
using ApiDroid.Requests;
using ApiDroid.Responses;
using System.Text;

namespace ApiDroid.Providers
{
    public class AreaImpressaoProvider : Api
    {
        #region Constructor

        public AreaImpressaoProvider() : base() { }
        #endregion

        #region Public Methods
        public AreaImpressaoResponseDroid printMensagemCozinha(AreaImpressaoRequest obj)
        {
            StringBuilder requestUri = new StringBuilder(Api.URL + "/ImpressaoWS.svc/printMensagemCozinha");

            // The same builder goes first to addRequestParameters and then to request, so the call
            // uses the builder as the parameter step left it; both methods keep this order.
            addRequestParameters(requestUri, RequestType.PrintMessagemCozinha, obj);

            return request<AreaImpressaoResponseDroid>(requestUri);
        }

        public AreaImpressaoResponseDroid listAreasImpressao(AreaImpressaoRequest obj)
        {
            StringBuilder requestUri = new StringBuilder(Api.URL + "/ImpressaoWS.svc/listAreasImpressao");

            addRequestParameters(requestUri, RequestType.ListAreasImpressao, obj);

            return request<AreaImpressaoResponseDroid>(requestUri);
        }
        #endregion
    }
}
