/*
 * Wraps the merchant service's REST calls. Providers build a relative path with
 * addUriPathParameter and addUriQueryParameter, then call one of the typed request methods, all of
 * which go through send. Bodies are serialized and parsed with one shared settings object, and
 * fromJson turns a blank body into default so each caller falls back to a new T or an empty list.
 * Host and bearer token are read from ConnectionIfoodCore every time a client is built, so a token
 * stored after the token call applies to the following requests.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using ApiIfood.Enums;
using ApiIfood.Providers.Parameters;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace ApiIfood
{
    /// <summary>
    /// Base for the providers: every request opens a new HttpClient on the connection's host with the
    /// session token, blocks on its result and turns a non-success status into an ApiRequestException
    /// whose message carries "HttpResponse:{status}".
    /// </summary>
    public class API
    {
        /// <summary>
        /// Instance field read in createHttpClient, so a change affects only this instance's later
        /// requests.
        /// </summary>
        public TimeSpan TIMEOUT = TimeSpan.FromSeconds(60);

        /// <summary>
        /// Used only when the connection's Host is empty.
        /// </summary>
        public static string URL = "https://merchant-api.ifood.com.br/";

        /// <summary>
        /// Shared by send and fromJson: null properties are left out of request bodies, and JSON
        /// members with no matching property are skipped when reading.
        /// </summary>
        private static readonly JsonSerializerSettings jsonSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            ContractResolver = new DefaultContractResolver()
        };

        public static void addUriQueryParameter(StringBuilder requestUri, string parameter, string value)
        {
            // The first parameter gets "?" and later ones "&", e.g. "orders" with ("status", "A
            // B") becomes "orders?status=A%20B"; null is sent as empty.
            requestUri.Append($"{(requestUri.ToString().Contains("?") ? "&" : "?")}{parameter}={Uri.EscapeDataString(value ?? string.Empty)}");
        }

        public static void addUriPathParameter(StringBuilder requestUri, string value)
        {
            // A null value still appends "/", giving an empty path segment.
            requestUri.Append("/" + Uri.EscapeDataString(value ?? string.Empty));
        }

        /// <summary>
        /// Only the token request type adds parameters; any other type leaves the URI unchanged.
        /// </summary>
        protected void addRequestParameters(StringBuilder requestUri, REQUEST_TYPE requestType, ModelBaseIfood entity)
        {
            switch (requestType)
            {
                case REQUEST_TYPE.POST_CREDENCIAIS_FOR_TOKEN: TokenProviderParameter.addTokenParameters(requestUri, entity); break;
            }
        }

        protected T requestGet<T>(StringBuilder requestUri) where T : ModelBaseIfood, new()
        {
            return fromJson<T>(send(HttpMethod.Get, requestUri, null)) ?? new T();
        }

        protected List<T> requestGetList<T>(StringBuilder requestUri) where T : ModelBaseIfood, new()
        {
            return fromJson<List<T>>(send(HttpMethod.Get, requestUri, null)) ?? new List<T>();
        }

        protected T requestPost<T, K>(StringBuilder requestUri, K request) where T : ModelBaseIfood, new() where K : ModelBaseIfood
        {
            return fromJson<T>(send(HttpMethod.Post, requestUri, request)) ?? new T();
        }

        /// <summary>
        /// The body is a JSON array of K, while the answer is read as a single T.
        /// </summary>
        protected T requestPostList<T, K>(StringBuilder requestUri, List<K> request) where T : ModelBaseIfood, new() where K : ModelBaseIfood
        {
            return fromJson<T>(send(HttpMethod.Post, requestUri, request)) ?? new T();
        }

        protected T requestPut<T, K>(StringBuilder requestUri, K request) where T : ModelBaseIfood, new() where K : ModelBaseIfood
        {
            return fromJson<T>(send(HttpMethod.Put, requestUri, request)) ?? new T();
        }

        protected T requestPatch<T, K>(StringBuilder requestUri, K request) where T : ModelBaseIfood, new() where K : ModelBaseIfood
        {
            return fromJson<T>(send(new HttpMethod("PATCH"), requestUri, request)) ?? new T();
        }

        private static T fromJson<T>(string body)
        {
            // A whitespace-only body gives default (null for a class), which the request methods
            // replace with their own fallback.
            return body.Trim().Length == 0 ? default(T) : JsonConvert.DeserializeObject<T>(body, jsonSettings);
        }

        private string send(HttpMethod method, StringBuilder requestUri, object request)
        {
            using (HttpClient httpClient = createHttpClient())
            using (var message = new HttpRequestMessage(method, requestUri.ToString()))
            {
                // Content is always attached, an empty string when request is null, so GET
                // requests also carry a JSON content type.
                message.Content = new StringContent(request == null ? string.Empty : JsonConvert.SerializeObject(request, jsonSettings), Encoding.UTF8, "application/json");
                using (HttpResponseMessage response = httpClient.SendAsync(message).Result)
                {
                    string responseBody = response.Content.ReadAsStringAsync().Result;
                    if (!response.IsSuccessStatusCode)
                        throw new ApiRequestException((int)response.StatusCode, responseBody);
                    return responseBody;
                }
            }
        }

        private HttpClient createHttpClient()
        {
            string host = string.IsNullOrEmpty(ConnectionIfoodCore.get.Host) ? URL : ConnectionIfoodCore.get.Host;
            var httpClient = new HttpClient { Timeout = TIMEOUT, BaseAddress = new Uri(host.EndsWith("/") ? host : host + "/") };
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // With no session token the Authorization header is left out entirely, as on the call
            // that obtains the token.
            if (!string.IsNullOrEmpty(ConnectionIfoodCore.get.SessionToken))
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", ConnectionIfoodCore.get.SessionToken);
            return httpClient;
        }
    }

    public class ApiRequestException : Exception
    {
        public const string MENSAGEM_ERRO_SERVIDOR = "Ocorreu um erro durante a requisição. Entre em contato com o suporte do IFood ou tente novamente mais tarde.";

        public int HTTPStatusCode { get; private set; }
        public ErrorResponse Error { get; private set; }

        /// <summary>
        /// A server failure gets the support message; any other status carries the error body's message.
        /// </summary>
        public ApiRequestException(int httpStatusCode, string responseBody)
            : base(string.Format("HttpResponse:{0} - {1}", httpStatusCode, httpStatusCode >= (int)STATUS_CODE.INTERNAL_SERVER_ERROR ? MENSAGEM_ERRO_SERVIDOR : ErrorResponse.parse(responseBody).getMessage()))
        {
            HTTPStatusCode = httpStatusCode;
            // Error is kept for every status, including the ones whose message was replaced by the
            // support text.
            Error = ErrorResponse.parse(responseBody);
        }
    }

    public class ErrorResponse
    {
        public ErrorDetail error { get; set; }

        public class ErrorDetail
        {
            public string code { get; set; }
            public string message { get; set; }
        }

        public static ErrorResponse parse(string body)
        {
            // Malformed JSON, or a body that deserializes to null, gives an ErrorResponse whose
            // message is the raw body, so the constructor above does not throw on a JsonException.
            try { return JsonConvert.DeserializeObject<ErrorResponse>(body) ?? new ErrorResponse { error = new ErrorDetail { message = body } }; }
            catch (JsonException) { return new ErrorResponse { error = new ErrorDetail { message = body } }; }
        }

        /// <summary>
        /// A null code leaves a leading space that Trim removes, e.g. code null and message "x"
        /// give "x"; a null error gives an empty string.
        /// </summary>
        public string getMessage() => error == null ? string.Empty : $"{error.code} {error.message}".Trim();
    }
}
