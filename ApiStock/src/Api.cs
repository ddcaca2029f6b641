/*
 * Sends GET requests that return typed models. addUriQueryParameter appends escaped query pairs to
 * a StringBuilder, and requestGet then sends that text through a client from createHttpClient,
 * whose BaseAddress resolves it against URL.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using ApiStock.Models;

namespace ApiStock
{
    /// <summary>
    /// Base for the providers of the exchange-rate service: every request opens a new HttpClient,
    /// blocks on its result and turns a non-success status into an ApiRequestException.
    /// </summary>
    public class Api
    {
        /// <summary>
        /// An instance field read each time a client is created, so changing it affects only that
        /// instance's later requests.
        /// </summary>
        public TimeSpan TIMEOUT = TimeSpan.FromSeconds(60);

        /// <summary>
        /// Static and writable, so a change applies to clients created afterwards by any instance.
        /// </summary>
        public static string URL = "https://exchange-rate.example/api/";

        protected T requestGet<T>(StringBuilder requestUri) where T : ModelBaseStock, new()
        {
            using (HttpClient httpClient = createHttpClient())
            using (HttpResponseMessage response = httpClient.GetAsync(requestUri.ToString()).Result)
            {
                string responseBody = response.Content.ReadAsStringAsync().Result;
                // The body is read before the status check so that, on failure, it can still be
                // parsed into the ErrorResponse the exception carries.
                if (!response.IsSuccessStatusCode)
                    throw new ApiRequestException((int)response.StatusCode, ModelBaseStock.fromJson<ErrorResponse>(responseBody));
                // A body that parses to null yields a default T, which the new() constraint
                // allows.
                return ModelBaseStock.fromJson<T>(responseBody) ?? new T();
            }
        }

        private HttpClient createHttpClient()
        {
            var httpClient = new HttpClient { Timeout = TIMEOUT, BaseAddress = new Uri(URL) };
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            return httpClient;
        }

        public static void addUriQueryParameter(StringBuilder requestUri, string parameter, string value)
        {
            // The separator depends on whether a '?' is already present: adding a=1 then b=2 to
            // "rates" gives "rates?a=1&b=2". A null value goes out as an empty parameter.
            requestUri.Append($"{(requestUri.ToString().Contains("?") ? "&" : "?")}{parameter}={Uri.EscapeDataString(value ?? string.Empty)}");
        }
    }
}
