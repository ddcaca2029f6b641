/*
 * Daily-closure calls. Each method starts from the request's MovimientoUrl, passes its
 * REQUEST_TYPE to addRequestPathParameters, appends the endpoint name and hands the URI and
 * request object to the base API helpers.
 */
using ApiScanntech.Enums;
using ApiScanntech.Providers.Parameters;
using ApiScanntech.Requests;
using ApiScanntech.Response;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace ApiScanntech.Providers {
    public class CierreDiarioProvider : API {
        /// <summary>
        /// Posts the closure to the cierresDiarios endpoint; its REQUEST_TYPE routes to the builder
        /// that adds empresa, local and caja ids.
        /// </summary>
        public CierreDiarioResponse sendCierreDiario(CierreDiarioRequest obj) {
            StringBuilder       requestUri  = new StringBuilder(obj.MovimientoUrl);
            addRequestPathParameters(requestUri, REQUEST_TYPE.ENVIAR_FECHAMENTO_DIARIO);
            addUriEndPoint(requestUri, "cierresDiarios");

            return request<CierreDiarioResponse, CierreDiarioRequest>(HttpMethod.Post, requestUri, obj);
        }

        /// <summary>
        /// GET on the resend-check endpoint, which adds no caja id; the reply is read as a list of
        /// SolicitudeResponse.
        /// </summary>
        public List<SolicitudeResponse> checkReenvioCierreDiarios(SolicitudeRequest obj) {
            StringBuilder       requestUri  = new StringBuilder(obj.MovimientoUrl);
            addRequestPathParameters(requestUri, REQUEST_TYPE.SOLICITACAO_REENVIO_FECHAMENTO_DIARIO);
            addUriEndPoint(requestUri, SolicitudeRequest.SolicitudeCierresDiariosEndPoint);

            return requestList<SolicitudeResponse, SolicitudeRequest>(HttpMethod.Get, requestUri, obj);
        }
    }
}
