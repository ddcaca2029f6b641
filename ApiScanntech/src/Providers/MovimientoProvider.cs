/*
 * Movement calls. Each method builds the URI from the request's MovimientoUrl, adds the id
 * segments chosen by its REQUEST_TYPE and the endpoint name, then sends through the base API
 * helpers.
 */
using ApiScanntech.Enums;
using ApiScanntech.Providers.Parameters;
using ApiScanntech.Requests;
using ApiScanntech.Response;
using ApiScanntech.Utilities;
using Entity;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace ApiScanntech.Providers {
    public class MovimientoProvider : API {
        /// <summary>
        /// POST of one movement. Because the caja segment reads ConnectionScanntechCore.get.IdCaja,
        /// the request should come from fillForSendMovimento, which sets that id.
        /// </summary>
        public MovivimientoResponse sendMovimiento(MovimientoRequest obj) {
            StringBuilder       requestUri  = new StringBuilder(obj.MovimientoUrl);
            addRequestPathParameters(requestUri, REQUEST_TYPE.ENVIAR_MOVIMENTO);
            addUriEndPoint(requestUri, MovimientoRequest.MovimientosEndPoint);

            return request<MovivimientoResponse, MovimientoRequest>(HttpMethod.Post, requestUri, obj);
        }

        /// <summary>
        /// GET that asks which movements must be resent; the reply is read as a list.
        /// </summary>
        public List<SolicitudeResponse> checkReenvioMovimiento(SolicitudeRequest obj) {
            StringBuilder       requestUri  = new StringBuilder(obj.MovimientoUrl);
            addRequestPathParameters(requestUri, REQUEST_TYPE.SOLICITACAO_REENVIO_MOVIMENTO);
            addUriEndPoint(requestUri, SolicitudeRequest.SolicitudeMovimientosEndPoint);

            return requestList<SolicitudeResponse, SolicitudeRequest>(HttpMethod.Get, requestUri, obj);
        }
    }
}
