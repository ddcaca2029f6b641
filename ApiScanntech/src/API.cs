/*
 * Sends JSON requests to the Scanntech service, choosing among the base URLs in
 * ConnectionScanntechCore.get.Urls and moving to the next one when a request times out. Creating
 * an API instance resets the shared static position and points URL at the first entry. request and
 * requestList build a client with Basic credentials and version headers, send a POST or GET
 * synchronously, and turn the status into a parsed response, a response carrying appErrorCode, or
 * an exception. The static helpers append endpoint, path and query parts to a StringBuilder. A
 * timeout retry rewrites the URL prefix inside that builder.
 */
using ApiScanntech.Models;
using ApiScanntech.Providers;
using ApiScanntech.Response;
using ApiScanntech.Utilities;
using Entity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Util.Exceptions;
using Util.Extensions;
using ApiScanntech.Enums;
using static Entity.Extensions;

namespace ApiScanntech
{
    public class API
    {
        /// <summary>
        /// Index into ConnectionScanntechCore.get.Urls of the URL in use, or null when none has
        /// been picked. It is static, so every instance shares it and it keeps its value between
        /// requests: after a timeout, later requests stay on the newer URL.
        /// </summary>
        public static int? ActiveUrl = null;
        public static string URL;
        /// <summary>
        /// Set on each client in request and requestList. When it runs out, the request moves to
        /// the next URL.
        /// </summary>
        public TimeSpan TIMEOUT = TimeSpan.FromSeconds(40);
        /// <summary>
        /// A 2xx status counts as success only if it is in this list. Any other 2xx status falls
        /// through to the ExceptionFP branch.
        /// </summary>
        private List<int> successStatuses = new List<int>
        {
        STATUS_CODE.OK.toInt(),
        STATUS_CODE.ALREADY_REPORTED.toInt(),
    };

        public static string USERNAME_PRODUCAO = "integrador_prod@integration.example";
        public static string PASSWORD_PRODUCAO = "<PRODUCTION_PASSWORD>";
        public static string DEFAULT_URLS__SANDBOX_PRODUCAO = "" +
            "http://parceiro.scanntech.com;" +
            "http://parceiro1.scanntech.com;" +
            "http://parceiro2.scanntech.com";

        public static string DEFAULT_URLS_SANDBOX = "" +
         "http://br.homo.apipdv.scanntech.com;" +
         "http://br.homo.apipdv.scanntech.com;" +
         "http://br.homo.apipdv.scanntech.com";

        public static string USERNAME_SANDBOX = "integrador_test@integration.example";
        public static string PASSWORD_SANDBOX = "<SANDBOX_PASSWORD>";


        /// <summary>
        /// These static initializers read ModoDebug once, when the type is first used. Changing
        /// ModoDebug later does not change USERNAME or PASSWORD.
        /// </summary>
        public static string USERNAME = ConnectionScanntechCore.get.ModoDebug ? USERNAME_SANDBOX : USERNAME_PRODUCAO;
        public static string PASSWORD = ConnectionScanntechCore.get.ModoDebug ? PASSWORD_SANDBOX : PASSWORD_PRODUCAO;

        public API()
        {
            // Clearing the index first makes getBaseUrl return Urls[0]. If Urls is empty, it
            // throws the exhausted-attempts ExceptionFP instead.
            ActiveUrl = null;
            URL = getBaseUrl();
        }

        /// <summary>
        /// Any method other than Post is sent as GET. The body is the JSON of request, or an empty
        /// string when request is null.
        /// </summary>
        public T request<T, K>(HttpMethod method, StringBuilder requestUri, K request = null)
            where T : BaseResponseScanntech, new()
            where K : ModelBaseScanntech, new()
        {
            try
            {
                HttpContent body = new StringContent("");

                if (request != null)
                {
                    var xmlBodyRequest = JsonConvert.SerializeObject(request);
                    body = new StringContent(
                     xmlBodyRequest,
                     Encoding.UTF8,
                     "application/json");
                }

                using (var httpClient = createHttpClient())
                {
                    httpClient.Timeout = TIMEOUT;
                    using (HttpResponseMessage response = method.Equals(HttpMethod.Post) ? httpClient.PostAsync(requestUri.ToString(), body).Result : httpClient.GetAsync(requestUri.ToString()).Result)
                    {
                        HttpContent _Body = response.Content;
                        string responseBody = _Body.ReadAsStringAsync().Result;

                        // A 400 is handled like a success, so its body is parsed into T and
                        // returned to the caller. A 401 returns a T with only appErrorCode set.
                        if ((response.IsSuccessStatusCode && successStatuses.Contains((int)response.StatusCode)) || response.StatusCode.Equals(HttpStatusCode.BadRequest))
                        {
                            // If the body parses to null, a new T is returned instead, so this
                            // branch never returns null.
                            var _response = this.getResponse<T>(responseBody) ?? new T();
                            // Only the 400 case is logged here, together with the request that
                            // caused it.
                            if (response.StatusCode.Equals(HttpStatusCode.BadRequest))
                                ToolScanntech.saveLog(new ScanntechLog(request, _response));
                            return _response;
                        }
                        else if (response.StatusCode.Equals(HttpStatusCode.Unauthorized))
                        {
                            return new T { appErrorCode = "Usuário ou senha Scanntech incorretos. Verifique as configurações." };

                        }
                        else
                        {
                            throw new ExceptionFP("Houve uma falha no envio da requisição.");
                        }

                    }
                }
            }
            catch (AggregateException ex)
            {
                // A cancelled token is how the elapsed Timeout shows up, and only that case is
                // retried. Any other AggregateException is rethrown.
                if ((ex.InnerException as TaskCanceledException)?.CancellationToken.IsCancellationRequested == true)
                {
                    // The retry goes to the next URL, so the base of the built URI changes with it.
                    string failedUrl = URL;
                    URL = getBaseUrl();
                    // Replace swaps every occurrence of the old base. If requestUri does not
                    // contain it, the retry resends the same URI. With three URLs starting at
                    // index 0, timeouts move ActiveUrl to 1 and then 2, and a third timeout makes
                    // getBaseUrl throw. That throw happens inside this catch, so it leaves the
                    // method directly.
                    requestUri.Replace(failedUrl, URL);
                    return this.request<T, K>(method, requestUri, request);
                }

                throw ex;
            }
            catch (Exception ex)
            {
                throw ex.getInnerException();
            }
        }

        /// <summary>
        /// Follows the same flow as request, with three differences: a 400 body is not logged, a
        /// null parse yields an empty list, and a 401 yields a one-item list carrying appErrorCode.
        /// </summary>
        public List<T> requestList<T, K>(HttpMethod method, StringBuilder requestUri, K request = null)
         where T : BaseResponseScanntech, new()
         where K : ModelBaseScanntech, new()
        {
            try
            {
                HttpContent body = new StringContent("");

                if (request != null)
                {
                    var xmlBodyRequest = JsonConvert.SerializeObject(request);
                    body = new StringContent(
                     xmlBodyRequest,
                     Encoding.UTF8,
                     "application/json");
                }

                using (var httpClient = createHttpClient())
                {
                    httpClient.Timeout = TIMEOUT;
                    using (HttpResponseMessage response = (method.Equals(HttpMethod.Post)) ? httpClient.PostAsync(requestUri.ToString(), body).Result : httpClient.GetAsync(requestUri.ToString()).Result)
                    {
                        HttpContent _Body = response.Content;
                        string responseBody = _Body.ReadAsStringAsync().Result;

                        if ((response.IsSuccessStatusCode && successStatuses.Contains((int)response.StatusCode)) || response.StatusCode.Equals(HttpStatusCode.BadRequest))
                            return this.getResponseList<T>(responseBody) ?? new List<T>();
                        if (response.StatusCode.Equals(HttpStatusCode.Unauthorized))

                        {
                            return new List<T>() { new T() { appErrorCode = "Usuário ou senha Scanntech incorretos. Verifique as configurações." } };
                        }
                        else
                            throw new ExceptionFP("Houve uma falha no envio da requisição.");
                    }
                }
            }
            catch (AggregateException ex)
            {
                if ((ex.InnerException as TaskCanceledException)?.CancellationToken.IsCancellationRequested == true)
                {
                    string failedUrl = URL;
                    URL = getBaseUrl();
                    requestUri.Replace(failedUrl, URL);
                    return this.requestList<T, K>(method, requestUri, request);
                }

                throw ex;
            }
            catch (Exception ex)
            {
                throw ex.getInnerException();
            }
        }

        private T getResponse<T>(string responseBody)
        {
            return ModelBaseScanntech.fromJson<T>(responseBody);
        }

        private List<T> getResponseList<T>(string responseBody)
        {
            return ModelBaseScanntech.fromJsonList<T>(responseBody);
        }

        private static string getBaseUrl()
        {
            // Null becomes 0; otherwise the index moves up by one.
            ActiveUrl = ActiveUrl != null ? ActiveUrl + 1 : 0;
            int availableUrls = ConnectionScanntechCore.get.Urls.Count;
            if (ActiveUrl >= availableUrls)
            {
                // Resetting before the throw means the next call starts again at Urls[0].
                ActiveUrl = null;
                throw new ExceptionFP("Esgotadas tentativas de envio. Tente novamente em alguns instantes.");
            }

            return ConnectionScanntechCore.get.Urls[ActiveUrl.Value];
        }

        public HttpClient createHttpClient()
        {
            // Each client gets a new handler that decompresses gzip and deflate bodies. No
            // BaseAddress is set, so requestUri must be an absolute URI.
            var httpClientHandler = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate };

            var httpClient = new HttpClient(httpClientHandler);
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // The credentials and both version headers are read from ConnectionScanntechCore each
            // time a client is built, so changes there apply from the next request on.
            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", ConnectionScanntechCore.get.getHttpAuthorization());
            httpClient.DefaultRequestHeaders.Add("pdv-version", ConnectionScanntechCore.get.PdvVersion);
            httpClient.DefaultRequestHeaders.Add("backend-version", ConnectionScanntechCore.get.BackendVersion);
            return httpClient;
        }

        protected void addRequestPathParameters(StringBuilder requestUri, REQUEST_TYPE requestType)
        {
            ProviderFactory.makePathFactory(requestUri, requestType);
        }

        public static void addUriEndPoint(StringBuilder requestUri, string endPoint)
        {
            // Appended as given, with no separator added and no escaping.
            requestUri.Append($"{endPoint}");
        }

        public static void addUriPathParameter(StringBuilder requestUri, string parameter, string value)
        {
            // Every pair ends with a slash. Appending ("empresas", "7") to "x/" gives
            // "x/empresas/7/". No escaping is done.
            requestUri.Append($"{parameter}/{value}/");
        }

        public static void addUriQueryParameter(StringBuilder requestUri, string parameter, string value)
        {

            // The first parameter opens with "?" and later ones with "&". Starting from "a/",
            // adding ("p","1") and then ("q","2") gives "a/?p=1&q=2". Any "?" already in the
            // string, even one inside an earlier value, counts as an existing query.
            requestUri.Append($"{(requestUri.ToString().Contains("?") ? "&" : "?")}{parameter}={value}");
        }

        public static void addEmpresaAndLocalParameters(StringBuilder requestUri)
        {
            // The company pair is appended before the local pair. With names "emp" and "loc" and
            // ids 3 and 9, this appends "emp/3/loc/9/".
            addUriPathParameter(requestUri, ConnectionScanntechCore.get.getIdEmpresaParameter(), ConnectionScanntechCore.get.IdEmpresa.ToString());
            addUriPathParameter(requestUri, ConnectionScanntechCore.get.getIdLocalParameter(), ConnectionScanntechCore.get.IdLocal.ToString());
        }

    }
}
