/*
 * Talks to the sales service in JSON through typed helpers that all go through send. send hands
 * back the undisposed response on success so that callers can read its headers: withId takes the
 * created record's id after POST or PUT, and requestGetList reads the truncation header to decide
 * whether to fetch more. The base address switches between sandbox and production on the shared
 * ModoDebug flag, read each time a client is built. On failure the body is read, and if it
 * contains the maintenance marker the exception carries only that marker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using ConstantManager.Requests.Mercos;
using Newtonsoft.Json;

namespace ApiMercos
{
    /// <summary>
    /// Base for the providers of the sales-ordering service: every request carries the application
    /// and company tokens in headers; a created record's id comes back in the MeusPedidosID header, and
    /// a list that the service cut short is read on from the last change date it returned.
    /// </summary>
    public class Api
    {
        /// <summary>
        /// Instance field read by createHttpClient; a change applies only to this instance's later
        /// requests.
        /// </summary>
        public TimeSpan TIMEOUT = TimeSpan.FromSeconds(60);

        public static string URL_PRODUCAO = "https://app.mercos.com/api/v1/";
        public static string URL_SANDBOX = "https://sandbox.mercos.com/api/v1/";
        public static string APPLICATION_TOKEN = "YOUR_APPLICATION_TOKEN";

        /// <summary>
        /// Evaluated on each access, so toggling ModoDebug redirects the very next request.
        /// </summary>
        public static string URL => ConnectionMercosCore.get.ModoDebug ? URL_SANDBOX : URL_PRODUCAO;

        /// <summary>
        /// The date format matches the one used for the alterado_apos query parameter, and it
        /// applies both when writing request bodies and when reading answers.
        /// </summary>
        private static readonly JsonSerializerSettings jsonSettings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore, MissingMemberHandling = MissingMemberHandling.Ignore, DateFormatString = "yyyy-MM-dd HH:mm:ss" };

        public static void addUriPathParameter(StringBuilder requestUri, string value)
        {
            // Uri.EscapeDataString throws ArgumentNullException on null, as it does in
            // addUriQueryParameter.
            requestUri.Append("/" + Uri.EscapeDataString(value));
        }

        public static void addUriQueryParameter(StringBuilder requestUri, string parameter, string value)
        {
            requestUri.Append($"{(requestUri.ToString().Contains("?") ? "&" : "?")}{parameter}={Uri.EscapeDataString(value)}");
        }

        protected T requestGet<T>(StringBuilder requestUri) where T : ModelBaseMercos, new()
        {
            // The using disposes the response returned by send once the body has been read.
            using (var response = send(HttpMethod.Get, requestUri.ToString(), null))
                return JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result, jsonSettings) ?? new T();
        }

        /// <summary>
        /// Records changed after <paramref name="alteradoApos"/>; while the service flags the list as cut
        /// short, the next call starts at the last change date received.
        /// </summary>
        protected List<T> requestGetList<T>(string resourceUri, DateTime alteradoApos) where T : ModelBaseMercos, new()
        {
            var result = new List<T>();
            while (true)
            {
                // A fresh builder each pass keeps exactly one alterado_apos parameter in the URI.
                var uri = new StringBuilder(resourceUri);
                addUriQueryParameter(uri, "alterado_apos", alteradoApos.ToString("yyyy-MM-dd HH:mm:ss"));
                using (var response = send(HttpMethod.Get, uri.ToString(), null))
                {
                    var page = JsonConvert.DeserializeObject<List<T>>(response.Content.ReadAsStringAsync().Result, jsonSettings) ?? new List<T>();
                    result.AddRange(page);
                    IEnumerable<string> limitou;
                    // Fetching stops on an empty page, a missing truncation header or any header
                    // value other than "1"; e.g. a page of 3 records with the header "1" leads to
                    // another call.
                    if (!page.Any() || !response.Headers.TryGetValues(MercosRequestConstantBase.MeusPedidosLimitouRegistros, out limitou) || limitou.FirstOrDefault() != "1")
                        return result;
                    // The next request starts from the latest change date in this page, whatever
                    // the order of its items.
                    alteradoApos = page.Max(i => i.ultima_alteracao);
                }
            }
        }

        protected T requestPost<T, K>(StringBuilder requestUri, K request) where T : ModelBaseMercos, new() where K : ModelBaseMercos
        {
            using (var response = send(HttpMethod.Post, requestUri.ToString(), request))
                return withId<T>(response);
        }

        protected T requestPut<T, K>(StringBuilder requestUri, K request) where T : ModelBaseMercos, new() where K : ModelBaseMercos
        {
            using (var response = send(HttpMethod.Put, requestUri.ToString(), request))
                return withId<T>(response);
        }

        private static T withId<T>(HttpResponseMessage response) where T : ModelBaseMercos, new()
        {
            // The body is not read: the result has only IdMercos set (null when the header is
            // missing) and default values everywhere else.
            var result = new T();
            IEnumerable<string> id;
            if (response.Headers.TryGetValues(MercosRequestConstantBase.MeusPedidosIdMercos, out id))
                result.IdMercos = id.FirstOrDefault();
            return result;
        }

        private HttpResponseMessage send(HttpMethod method, string requestUri, object request)
        {
            using (var httpClient = createHttpClient())
            using (var message = new HttpRequestMessage(method, requestUri))
            {
                if (request != null)
                    message.Content = new StringContent(JsonConvert.SerializeObject(request, jsonSettings), Encoding.UTF8, "application/json");
                // On success the response is returned undisposed; the caller owns it and disposes
                // it through its using.
                var response = httpClient.SendAsync(message).Result;
                if (response.IsSuccessStatusCode)
                    return response;
                string body = response.Content.ReadAsStringAsync().Result;
                // The response is disposed before throwing; StatusCode stays readable afterwards
                // for the exception.
                response.Dispose();
                if (body.Contains(MercosRequestConstantBase.SistemaEmManutencao))
                    throw new ApiRequestException((int)response.StatusCode, MercosRequestConstantBase.SistemaEmManutencao);
                throw new ApiRequestException((int)response.StatusCode, body);
            }
        }

        private HttpClient createHttpClient()
        {
            var httpClient = new HttpClient { Timeout = TIMEOUT, BaseAddress = new Uri(URL) };
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            httpClient.DefaultRequestHeaders.Add(MercosRequestConstantBase.ApplicationToken, APPLICATION_TOKEN);
            // A null company token is sent as an empty header value.
            httpClient.DefaultRequestHeaders.Add(MercosRequestConstantBase.CompanyToken, ConnectionMercosCore.get.CompanyToken ?? string.Empty);
            return httpClient;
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

    public class ModelBaseMercos
    {
        /// <summary>
        /// The id of a created record, from the MeusPedidosID header.
        /// </summary>
        [JsonIgnore]
        public string IdMercos { get; set; }

        /// <summary>
        /// A default DateTime is left out when serializing, so records without a change date do not
        /// send one.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public DateTime ultima_alteracao { get; set; }
    }

    /// <summary>
    /// Process-wide settings: the branch's company token and whether the sandbox is used.
    /// </summary>
    public class ConnectionMercosCore
    {
        private static ConnectionMercosCore instance;

        public string CompanyToken { get; set; }
        public bool ModoDebug { get; set; }

        private ConnectionMercosCore()
        {
            CompanyToken = string.Empty;
        }

        /// <summary>
        /// The single instance is created on first access and shared by every caller afterwards.
        /// </summary>
        public static ConnectionMercosCore get
        {
            get
            {
                if (instance == null)
                    instance = new ConnectionMercosCore();
                return instance;
            }
        }
    }
}
