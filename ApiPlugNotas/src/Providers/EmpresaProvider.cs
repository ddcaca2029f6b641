/*
 * Company calls on the empresa endpoint: create with a JSON body, read and partial updates keyed
 * by cpfCnpj, and a logo upload sent as a multipart form. Each method builds its URI from the
 * static empresaUri of the request class and passes it to the matching Api helper.
 */
using System.Net.Http;
using ApiPlugNotas.Models;
using ApiPlugNotas.Requests;
using ApiPlugNotas.Responses;

namespace ApiPlugNotas.Providers
{
    public class EmpresaProvider : Api
    {
        public const string FILE_VALUE = "arquivo";

        public EmpresaProvider()
        {
        }

        public EmpresaResponse postEmpresa(EmpresaRequest empresa)
        {
            var requestUri = new System.Text.StringBuilder(EmpresaRequest.empresaUri);
            return this.requestPost<EmpresaResponse, EmpresaRequest>(requestUri, empresa);
        }

        public EmpresaResponse getEmpresa(EmpresaRequest empresa)
        {
            var requestUri = new System.Text.StringBuilder(EmpresaRequest.empresaUri);
            addUriParameter(requestUri, empresa.cpfCnpj);

            return this.requestGet<EmpresaResponse>(requestUri);
        }

        /// <summary>
        /// Sends the whole EmpresaRequest as the PATCH body. Null members are omitted, but
        /// simplesNacional, a bool, is always sent, and a logo that is set goes along as base64.
        /// </summary>
        public EmpresaResponse pacthEmpresa(EmpresaRequest empresa)
        {
            var requestUri = new System.Text.StringBuilder(EmpresaRequest.empresaUri);
            addUriParameter(requestUri, empresa.cpfCnpj);

            return this.requestPatch<EmpresaResponse, EmpresaRequest>(requestUri, empresa);
        }

        /// <summary>
        /// The body holds at most cpfCnpj and nfse, because EmpresaRpsRequest has no other members.
        /// </summary>
        public EmpresaResponse pacthEmpresaRps(EmpresaRpsRequest empresa)
        {
            var requestUri = new System.Text.StringBuilder(EmpresaRpsRequest.empresaUri);
            addUriParameter(requestUri, empresa.cpfCnpj);

            return this.requestPatch<EmpresaResponse, EmpresaRpsRequest>(requestUri, empresa);
        }

        public EmpresaResponse postLogoEmpresa(EmpresaRequest empresa)
        {
            var requestUri = new System.Text.StringBuilder(EmpresaRequest.empresaUri);
            addUriParameter(requestUri, empresa.cpfCnpj);
            addUriParameter(requestUri, EmpresaRequest.empresaLogoUri);

            MultipartFormDataContent content = new MultipartFormDataContent();
            // For cpfCnpj "123" the URI ends in "/empresa/123/logotipo" and the "arquivo" part is
            // named "logo123"; logo must be non-null.
            content.Add(new ByteArrayContent(empresa.logo), FILE_VALUE, "logo" + empresa.cpfCnpj);

            return this.requestPost<EmpresaResponse, EmpresaRequest>(requestUri, null, content);
        }
    }
}
