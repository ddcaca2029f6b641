/*
 * Builds query-string requests to the service and deserializes JSON answers into BaseResponseDroid
 * types. The constructor copies URL, token, version and timeout from the shared ConnectionWSCore
 * settings into fields, and the URL, token and version fields are static, so constructing any
 * instance changes them for all instances. Providers append the path, call addRequestParameters to
 * add token, version and entity-specific parameters through ProviderFactory, then call request,
 * which appends datatype=JSON and sends. A failed status does not throw: the caller gets a new T
 * whose Error holds the response body.
 */
using ApiDroid.Providers;
using ApiDroid.Requests;
using ApiDroid.Responses;
using ApiDroid.Util;
using System;
using System.Linq;
using System.Text;
using System.Net.Http.Headers;
using System.Net.Http;

namespace ApiDroid
{
    public class Api
    {
        public TimeSpan TIMEOUT = TimeSpan.FromSeconds(100);
        public static string URL = "http://localhost";
        public static Guid TOKEN = Guid.Empty;
        public static string VERSION = string.Empty;
        /// <summary>
        /// When set, createHttpClient passes this handler with disposeHandler false, so disposing
        /// each client leaves the handler usable for the next request.
        /// </summary>
        public HttpMessageHandler MessageHandler { private get; set; }

        protected static Uri EndPoint
        {
            // Built on every read, so it follows the URL most recently set by a constructor.
            get { return new Uri(URL); }
        }

        public Api()
        {
            URL = ConnectionWSCore.get.getUrlConnection;
            TOKEN = ConnectionWSCore.get.Token;
            VERSION = "9";
            // A configured timeout of 0 or less falls back to 100 seconds; e.g. a setting of 30
            // gives 30 seconds.
            TIMEOUT = ConnectionWSCore.get.Timeout > 0 ? TimeSpan.FromSeconds(ConnectionWSCore.get.Timeout) : TimeSpan.FromSeconds(100);
        }

        protected T request<T>(StringBuilder requestUri) where T : BaseResponseDroid, new()
        {
            return request<T>(HttpMethod.Get, requestUri);
        }

        private T request<T>(HttpMethod method, StringBuilder requestUri) where T : BaseResponseDroid, new()
        {
            try
            {
                ResponseType responseType = ResponseType.JSON;
                // This appends to the caller's builder, so passing the same builder to a second
                // request adds datatype a second time.
                addUriParameter(requestUri, "datatype", responseType.ToString());

                // Only the POST branch sends this content, and it is an empty body.
                HttpContent content = new StringContent("");
                using (HttpClient httpClient = createHttpClient())
                {
                    httpClient.Timeout = TIMEOUT;
                    using (HttpResponseMessage response = method == HttpMethod.Get ? httpClient.GetAsync(requestUri.ToString()).Result : httpClient.PostAsync(requestUri.ToString(), content).Result)
                    {
                        HttpContent stream = response.Content;
                        string responseBody = stream.ReadAsStringAsync().Result;
                        if (response.IsSuccessStatusCode)
                        {
                            // On success the deserialized object is stamped with the request URI
                            // and raw body for the caller.
                            T data = getResponse<T>(responseType, responseBody);
                            data.HttpRequest = requestUri.ToString();
                            data.JsonResponse = responseBody;
                            return data;
                        }

                        // No exception on a failed status: the body is returned as Error, so
                        // callers must check Error themselves.
                        return new T
                        {
                            HttpRequest = requestUri.ToString(),
                            JsonResponse = responseBody,
                            Error = responseBody
                        };
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private HttpClient createHttpClient()
        {
            var client = MessageHandler == null ? new HttpClient() : new HttpClient(MessageHandler, false);
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(
                new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Add("X-Requested-With", "XD");

            client.BaseAddress = EndPoint;

            return client;
        }

        private T getResponse<T>(ResponseType responseType, string responseBody)
        {
            // responseType is not consulted; the body is always parsed as JSON.
            return ModelBaseDroid.FromJson<T>(responseBody);
        }

        protected void addCommonUriParameter(StringBuilder requestUri)
        {
            addUriParameter(requestUri, "token", TOKEN.ToString());
            addUriParameter(requestUri, "droidVersion", VERSION.ToString());
        }

        protected void addRequestParameters(StringBuilder requestUri, RequestType requestType, ModelBaseDroid entity)
        {
            addCommonUriParameter(requestUri);
            ProviderFactory.makeFactory(requestUri, requestType, entity);
        }

        public static void addUriParameter(StringBuilder requestUri, string parameter, string value)
        {
            // The first parameter gets "?" and later ones "&", e.g. "x" becomes
            // "x?token=...&droidVersion=9"; a null value is sent as an empty string.
            string outputFormat = requestUri.ToString().Contains("?") ? "&" : "?";
            requestUri.Append(outputFormat + parameter + "=" + Uri.EscapeDataString(value ?? string.Empty));
        }
    }
}
