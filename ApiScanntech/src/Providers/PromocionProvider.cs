/*
 * Promotion listing. The call starts from PromocionUrl, adds id segments and the endpoint name,
 * then adds the state filter as a query parameter.
 */
using ApiScanntech.Enums;
using ApiScanntech.Providers.Parameters;
using ApiScanntech.Requests;
using ApiScanntech.Response;
using Entity;
using System.Net.Http;
using System.Text;

namespace ApiScanntech.Providers {
    public class PromocionProvider : API{
        public NuevasPromocionesResponse listNovas(PromocionRequest obj) {
            StringBuilder   requestUri  = new StringBuilder(obj.PromocionUrl);
            addRequestPathParameters(requestUri, REQUEST_TYPE.LIST_NOVAS_PROMOCOES);
            addUriEndPoint(requestUri, PromocionRequest.nuevasPromocionesEndPoint);
            // The value is Estado as set by fillForListPromocoes; the query parameter name comes
            // from the shared connection object.
            addUriQueryParameter(requestUri, ConnectionScanntechCore.get.getEstadoPromocionParameter(), obj.Estado);

            // The reply is read as a single NuevasPromocionesResponse, not a list.
            return request<NuevasPromocionesResponse, PromocionRequest>(HttpMethod.Get, requestUri, obj);
        }
    }
}
