/*
 * Adds PATCH overloads to HttpClient. The string and token-less overloads all funnel into the last
 * one, which builds a PATCH request and sends it with SendAsync.
 */
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Util.Extensions
{
    public static class HttpClientExtension
    {
        public static Task<HttpResponseMessage> PatchAsync(this HttpClient client, string requestUri, HttpContent content)
        {
            return client.PatchAsync(CreateUri(requestUri), content);
        }

        public static Task<HttpResponseMessage> PatchAsync(this HttpClient client, System.Uri requestUri, HttpContent content)
        {
            return client.PatchAsync(requestUri, content, CancellationToken.None);
        }

        public static Task<HttpResponseMessage> PatchAsync(this HttpClient client, string requestUri, HttpContent content, CancellationToken cancellationToken)
        {
            return client.PatchAsync(CreateUri(requestUri), content, cancellationToken);
        }

        public static Task<HttpResponseMessage> PatchAsync(this HttpClient client, System.Uri requestUri, HttpContent content, CancellationToken cancellationToken)
        {
            // The request owns the content; HttpClient resolves a relative URI against
            // BaseAddress.
            var request = new HttpRequestMessage(new HttpMethod("PATCH"), requestUri)
            {
                Content = content
            };

            return client.SendAsync(request, cancellationToken);
        }

        private static System.Uri CreateUri(string uri)
        {
            // Text for which isEmpty holds becomes a null URI, so the request relies on
            // BaseAddress alone, and SendAsync throws InvalidOperationException when none is set.
            return uri.isEmpty() ? null : new System.Uri(uri, System.UriKind.RelativeOrAbsolute);
        }
    }
}
