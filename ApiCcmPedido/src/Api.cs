/*
 * Sends JSON requests to the ordering service and maps the answers onto ModelBaseCcmPedido types.
 * requestGet and requestPost deserialize the body and return a new T when deserialization gives
 * null, so their callers never receive null. requestPostText returns the raw body for calls that
 * answer with text. All three go through send, which reads the token from the shared
 * ConnectionCcmPedidosCore instance each time it builds a client, so a token changed there applies
 * from the next request on.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;

namespace ApiCcmPedido
{
    /// <summary>
    /// Base for the providers of the online ordering service: every request opens a new HttpClient
    /// carrying the company token, blocks on its result and turns a non-success status into an
    /// ApiRequestException whose message holds the HTTP code.
    /// </summary>
    public class Api
    {
        /// <summary>
        /// Instance field read by createHttpClient, so changing it affects only later requests made
        /// through this instance.
        /// </summary>
        public TimeSpan TIMEOUT = TimeSpan.FromSeconds(60);

        /// <summary>
        /// Static and shared by every instance; new Uri in createHttpClient needs it to be an
        /// absolute address.
        /// </summary>
        public static string URL = "https://ccmpedido.example/api/";

        protected T requestGet<T>(StringBuilder requestUri) where T : ModelBaseCcmPedido, new()
        {
            return ModelBaseCcmPedido.fromJson<T>(send(HttpMethod.Get, requestUri, null)) ?? new T();
        }

        protected T requestPost<T, K>(StringBuilder requestUri, K request) where T : ModelBaseCcmPedido, new() where K : ModelBaseCcmPedido
        {
            return ModelBaseCcmPedido.fromJson<T>(send(HttpMethod.Post, requestUri, request)) ?? new T();
        }

        /// <summary>
        /// For the calls whose answer is a plain text message.
        /// </summary>
        protected string requestPostText<K>(StringBuilder requestUri, K request) where K : ModelBaseCcmPedido
        {
            return send(HttpMethod.Post, requestUri, request);
        }

        /// <summary>
        /// A null request sends no content at all, which is what GET calls rely on.
        /// </summary>
        private string send(HttpMethod method, StringBuilder requestUri, object request)
        {
            using (HttpClient httpClient = createHttpClient())
            using (var message = new HttpRequestMessage(method, requestUri.ToString()))
            {
                if (request != null)
                    message.Content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                using (HttpResponseMessage response = httpClient.SendAsync(message).Result)
                {
                    // The body is read before the status check so that a failure's exception
                    // message can include what the server answered.
                    string responseBody = response.Content.ReadAsStringAsync().Result;
                    if (!response.IsSuccessStatusCode)
                        throw new ApiRequestException((int)response.StatusCode, responseBody);
                    return responseBody;
                }
            }
        }

        private HttpClient createHttpClient()
        {
            var httpClient = new HttpClient { Timeout = TIMEOUT, BaseAddress = new Uri(URL) };
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // A null token is sent as an empty header value rather than leaving the header out.
            httpClient.DefaultRequestHeaders.Add("token", ConnectionCcmPedidosCore.get.TokenCcmPedido ?? string.Empty);
            return httpClient;
        }

        public static void addUriPathParameter(StringBuilder requestUri, string value)
        {
            // The value is percent-encoded, e.g. "a b" is appended as "/a%20b";
            // Uri.EscapeDataString throws ArgumentNullException on a null value.
            requestUri.Append("/" + Uri.EscapeDataString(value));
        }
    }

    public class ApiRequestException : Exception
    {
        public int HTTPStatusCode { get; private set; }

        public ApiRequestException(int httpStatusCode, string responseBody)
            : base(string.Format("Erro na requisição (HTTP Code {0}): {1}", httpStatusCode, responseBody))
        {
            HTTPStatusCode = httpStatusCode;
        }
    }
}
