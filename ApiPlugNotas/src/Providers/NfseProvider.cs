/*
 * Wraps NFS-e calls around the inherited Api helpers. Each method starts a new StringBuilder from
 * NfseRequest.nfseUri, may add a fixed segment such as nfseXmlUri, then adds the request's
 * idIntegracao, and passes the builder to requestGet, requestGetList, requestPost or
 * requestPostList. The XML, PDF and JSON status queries all return NfseResponse, and only the
 * ResponseType argument tells them apart.
 */
using ApiPlugNotas.Entities;
using ApiPlugNotas.Requests;
using ApiPlugNotas.Responses;
using Newtonsoft.Json;
using System.Text;

namespace ApiPlugNotas.Providers
{
    public class NfseProvider : Api
    {
        public NfseProvider() : base() { }
        /// <summary>
        /// Emitir NFS-e
        /// </summary>
        public NfseResponse postNfse(System.Collections.Generic.List<NfseRequest> nfse)
        {
            // The whole list goes in one POST to the base URI with no id added, and a single
            // NfseResponse comes back for the batch.
            var uri = new StringBuilder(NfseRequest.nfseUri);
            return requestPostList<NfseResponse, NfseRequest>(uri, nfse);
        }
        public NfseResponse getStatusNfseById(NfseRequest nfse)
        {
            var uri = new StringBuilder(NfseRequest.nfseUri);
            addUriParameter(uri, nfse.idIntegracao);
            return requestGet<NfseResponse>(uri, ResponseType.JSON);
        }
        public System.Collections.Generic.List<NfseResumidaResponse> getStatusResumidoNfseById(NfseRequest nfse)
        {
            var uri = new StringBuilder(NfseRequest.nfseUri);
            // The fixed segment is added before idIntegracao, and swapping the two calls would
            // build a different URI. Unlike getStatusNfseById, this method returns a list.
            addUriParameter(uri, NfseRequest.nfseConsultarUri);
            addUriParameter(uri, nfse.idIntegracao);
            return requestGetList<NfseResumidaResponse>(uri);
        }
        public NfseResponse getXmlNfseById(NfseRequest nfse)
        {
            var uri = new StringBuilder(NfseRequest.nfseUri);
            addUriParameter(uri, NfseRequest.nfseXmlUri);
            addUriParameter(uri, nfse.idIntegracao);
            return requestGet<NfseResponse>(uri, ResponseType.XML);

        }
        public NfseResponse getPdfNfseById(NfseRequest nfse)
        {
            var uri = new StringBuilder(NfseRequest.nfseUri);
            addUriParameter(uri, NfseRequest.nfsePdfUri);
            addUriParameter(uri, nfse.idIntegracao);
            return requestGet<NfseResponse>(uri, ResponseType.PDF);
        }
        public NfseResponse postCancelarNfseById(NfseRequest nfse)
        {
            var uri = new StringBuilder(NfseRequest.nfseUri);
            addUriParameter(uri, NfseRequest.nfseCancelarUri);
            addUriParameter(uri, nfse.idIntegracao);
            // Cancelling sends the request object itself as the body and passes null as the third
            // argument.
            return requestPost<NfseResponse, NfseRequest>(uri, nfse, null);
        }
    }
}
