/*
 * Sends requests to the service with partner login and password headers and maps JSON answers onto
 * BaseResponse types. Providers fill a path through addRequestParameters, which hands the work to
 * ProviderFactory, and then call request or requestPost. Both go to the private request, which
 * picks the HTTP verb, waits synchronously for the answer and deserializes it through
 * ModelBaseImendes.fromJson. A failed status is parsed as ErrorResponse and thrown inside
 * ApiRequestException together with the status code.
 */
using ApiImendes.Enums;
using ApiImendes.Exceptions;
using ApiImendes.Models;
using ApiImendes.Providers;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Util.Extensions;
namespace ApiImendes
{
    public class Api
    {
        static public string Url = @"http://consultatributos.com.br:8080/api/v1/public/";
        static public string CnpjParceiro = "<CNPJ_PARCEIRO>";
        static public string SenhaParceiro = "<SENHA_PARCEIRO>";
        /// <summary>
        /// Built on every read, so a later change to Url takes effect for clients created after it.
        /// </summary>
        static protected Uri EndPoint { get => new Uri(Url); }

        public HttpMessageHandler MessageHandler { private get; set; }
        /// <summary>
        /// Built once per instance from EndPoint at construction time, so a later change to Url
        /// does not alter it.
        /// </summary>
        public StringBuilder RequestUri = new StringBuilder($"{Api.EndPoint}/");
        public TimeSpan TimeOut = TimeSpan.FromMinutes(5);


        public Api()
        {
        }

        protected T request<T, K>(StringBuilder requestUri) where T : BaseResponse, new() where K : ModelBaseImendes
            => this.request<T, K>(HttpMethod.Get, requestUri);

        protected T requestPost<T, K>(StringBuilder requestUri, K requestBody) where T : BaseResponse, new() where K : ModelBaseImendes
            => this.request<T, K>(HttpMethod.Post, requestUri, requestBody);

        private T request<T, K>(HttpMethod method, StringBuilder requestUri, K requestBody = null) where T : BaseResponse, new() where K : ModelBaseImendes
        {
            // Without a body an empty JSON content is prepared; GetAsync does not send it.
            HttpContent httpContent = new StringContent("", Encoding.UTF8, ContentType.ApplicationJson.toStringDescription());
            if (requestBody != null)
            {
                var toJson = Newtonsoft.Json.JsonConvert.SerializeObject(requestBody);
                httpContent = new StringContent(toJson, Encoding.UTF8, ContentType.ApplicationJson.toStringDescription());
            }

            using (HttpClient httpClient = createHttpClient())
            {
                httpClient.Timeout = TimeOut;
                HttpResponseMessage response = new HttpResponseMessage();

                // Any method other than POST, PUT or GET is sent as PATCH with the prepared
                // content, e.g. DELETE would go out as PATCH.
                if (method.Equals(HttpMethod.Post))
                    response = httpClient.PostAsync(requestUri.ToString(), httpContent).Result;

                else if (method.Equals(HttpMethod.Put))
                    response = httpClient.PutAsync(requestUri.ToString(), httpContent).Result;

                else if (method.Equals(HttpMethod.Get))
                    response = httpClient.GetAsync(requestUri.ToString()).Result;

                else
                    response = httpClient.PatchAsync(requestUri.ToString(), httpContent).Result;

                using (response)
                {
                    int httpStatusCode = response.StatusCode.toInt();

                    HttpContent content = response.Content;
                    string responseBody = content.ReadAsStringAsync().Result;

                    // Only a success status is deserialized into T; any other status is parsed as
                    // ErrorResponse and thrown instead of returned.
                    if (response.IsSuccessStatusCode)
                        return this.getResponse<T>(responseBody);

                    else
                    {
                        var error = this.getResponse<ErrorResponse>(responseBody);
                        throw new ApiRequestException(httpStatusCode, error);
                    }
                }
            }
        }

        public static void addUriParameter(StringBuilder requestUri, String parameter, String value)
        {
            // The separator is "&" unless the builder already ends in "?", so callers must append
            // "?" before the first parameter; an empty builder makes the index -1 and throws. The
            // value is appended as given, so callers must pass it already encoded.
            String cont = requestUri[requestUri.Length - 1] == '?' ? "" : "&";
            requestUri.Append(cont + parameter + "=" + value);
        }

        protected void addTokenUriParameter(StringBuilder requestUri)
        {
        }

        private HttpClient createHttpClient()
        {
            // With disposeHandler false, a supplied handler outlives each client disposed by
            // request.
            var http = MessageHandler == null ? new HttpClient() : new HttpClient(MessageHandler, false);
            http.DefaultRequestHeaders.Accept.Clear();
            // The partner credentials travel as plain headers on every request built here.
            http.DefaultRequestHeaders.Add("login", CnpjParceiro);
            http.DefaultRequestHeaders.Add("senha", SenhaParceiro);
            http.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            http.BaseAddress = EndPoint;

            return http;
        }

        private T getResponse<T>(String responseBody)
            => ModelBaseImendes.fromJson<T>(responseBody);

        protected void addRequestParameters(StringBuilder requestUri, RequestType requestType, ModelBaseImendes entity)
            => ProviderFactory.makeFactory(requestUri, requestType, entity);
    }
}
