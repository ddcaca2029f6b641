/*
 * Queries a city by its codigoIbge. It builds a URI starting from CidadeRequest.cidadeUri, adds
 * the code through addUriParameter, and issues a GET whose body is read as JSON into a
 * CidadeResponse.
 */
using ApiPlugNotas.Models;
using ApiPlugNotas.Requests;
using ApiPlugNotas.Responses;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Web;

namespace ApiPlugNotas.Providers
{
    public class CidadeProvider : Api
    {
        public CidadeResponse validCidadeHomologada(CidadeRequest request)
        {
            var uri = new StringBuilder(CidadeRequest.cidadeUri);
            // The StringBuilder is a reference type, so whatever this call adds is part of the uri
            // that requestGet receives.
            addUriParameter(uri, request.codigoIbge);
            return requestGet<CidadeResponse>(uri, ResponseType.JSON);
        }
    }
}
