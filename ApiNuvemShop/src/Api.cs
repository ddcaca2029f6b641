/*
 * Sends JSON requests to the store service and returns typed BaseResponse results. Every helper
 * calls send, which returns the body together with the x-total-count header value, 0 when the
 * header is missing or unparsable; only requestGetList uses that count. A failure body is parsed
 * into ErrorResponse when possible, otherwise the raw body becomes its message, and then
 * ApiRequestException is thrown. No BaseAddress is set, so every request URI must be absolute,
 * e.g. built from URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using ApiNuvemShop.Enums;
using ApiNuvemShop.Exceptions;
using ApiNuvemShop.Model;
using ApiNuvemShop.Response;

namespace ApiNuvemShop
{
    /// <summary>
    /// Base for the providers: every request opens a new HttpClient with the store's access token,
    /// blocks on its result and turns a non-success status into an ApiRequestException.
    /// </summary>
    public class Api
    {
        public TimeSpan TIMEOUT = TimeSpan.FromSeconds(60);

        /// <summary>
        /// Store API base; the providers append the user id and the resource.
        /// </summary>
        public static string URL = "https://api.tiendanube.com/v1";

        /// <summary>
        /// Where an authorization code is exchanged for an access token.
        /// </summary>
        public static string TOKEN_URI { get { return ModelBaseNuvemShop.URL; } }

        /// <summary>
        /// The path is appended without escaping, so callers must pass it already encoded.
        /// </summary>
        public static void addUriPath(StringBuilder requestUri, string path)
        {
            requestUri.Append("/" + path);
        }

        /// <summary>
        /// The parameter carries its own separator and "=", e.g. "?page=" or ModelBaseNuvemShop.PerPage.
        /// </summary>
        public static void addUriParameter(StringBuilder requestUri, string parameter, string value)
        {
            // Plain concatenation, e.g. ("?page=", "2") gives "?page=2"; the value is not escaped.
            requestUri.Append(parameter + value);
        }

        protected T requestPost<T, K>(StringBuilder requestUri, K request) where T : BaseResponse, new() where K : ModelBaseNuvemShop
        {
            // Item1 is the body; the total count in Item2 is not needed here.
            return ModelBaseNuvemShop.fromJson<T>(send(HttpMethod.Post, requestUri, request).Item1) ?? new T();
        }

        protected T requestPut<T, K>(StringBuilder requestUri, K request) where T : BaseResponse, new() where K : ModelBaseNuvemShop
        {
            return ModelBaseNuvemShop.fromJson<T>(send(HttpMethod.Put, requestUri, request).Item1) ?? new T();
        }

        protected T requestDelete<T>(StringBuilder requestUri) where T : BaseResponse, new()
        {
            string body = send(HttpMethod.Delete, requestUri, null).Item1;
            // A body that does not start with "{", such as an empty one or "[]", gives a new T
            // without any parsing.
            return body.Trim().StartsWith("{") ? ModelBaseNuvemShop.fromJson<T>(body) : new T();
        }

        /// <summary>
        /// Each item gets the total count that the service reports in the x-total-count header.
        /// </summary>
        protected List<T> requestGetList<T>(StringBuilder requestUri) where T : BaseResponse, new()
        {
            var answer = send(HttpMethod.Get, requestUri, null);
            var list = ModelBaseNuvemShop.fromJsonList<T>(answer.Item1) ?? new List<T>();
            // Every item gets the same total, e.g. a header of 57 sets itemsTotal to 57 on each
            // element of the page.
            list.ForEach(i => i.itemsTotal = answer.Item2);
            return list;
        }

        private Tuple<string, int> send(HttpMethod method, StringBuilder requestUri, ModelBaseNuvemShop request)
        {
            using (var httpClient = createHttpClient())
            using (var message = new HttpRequestMessage(method, requestUri.ToString()))
            {
                // The model serializes itself, so the JSON shape is whatever its ToJson produces.
                if (request != null)
                    message.Content = new StringContent(request.ToJson(), Encoding.UTF8, "application/json");
                using (var response = httpClient.SendAsync(message).Result)
                {
                    string responseBody = response.Content.ReadAsStringAsync().Result;
                    if (!response.IsSuccessStatusCode)
                    {
                        ErrorResponse error = null;
                        // A parse failure is swallowed on purpose here; a null error falls back to
                        // the raw body as the message.
                        try { error = ModelBaseNuvemShop.fromJson<ErrorResponse>(responseBody); } catch (Exception) { }
                        throw new ApiRequestException((int)response.StatusCode, error ?? new ErrorResponse { message = responseBody });
                    }
                    IEnumerable<string> total;
                    int itemsTotal = 0;
                    if (response.Headers.TryGetValues("x-total-count", out total))
                        int.TryParse(total.FirstOrDefault(), out itemsTotal);
                    return Tuple.Create(responseBody, itemsTotal);
                }
            }
        }

        private HttpClient createHttpClient()
        {
            var httpClient = new HttpClient { Timeout = TIMEOUT };
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            if (!string.IsNullOrEmpty(ConnectionNuvemShopCore.get.AccessToken))
                httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Authentication", "bearer " + ConnectionNuvemShopCore.get.AccessToken);
            // Every request carries a User-Agent built from the client id.
            httpClient.DefaultRequestHeaders.TryAddWithoutValidation("User-Agent", "Bridge (" + ModelBaseNuvemShop.CLIENT_ID + ")");
            return httpClient;
        }
    }
}
