/*
 * Holds a generic response wrapper with data, a success flag and an error text, an empty type for
 * responses that carry no data, and a WebClient whose requests ask for gzip or deflate bodies and
 * unpack them automatically.
 */
using Newtonsoft.Json;
using System;
using System.Diagnostics.Eventing.Reader;
using System.Net;
using System.Runtime.Remoting.Messaging;
using System.Security.Cryptography;
using System.Web;

namespace ElasticEmail
{
    public class ApiResponse<T>
    {
        public T Data { get; set; }

        public bool success = false;
        public string error = null;
    }

    public class VoidApiResponse
    {

    }

    /// <summary>
    /// Custom object to perform web requests with additional headers.
    /// </summary>
    public class CustomWebClient : WebClient
    {
        protected override WebRequest GetWebRequest(Uri address)
        {
            var webRequest = (HttpWebRequest)base.GetWebRequest(address);
            webRequest.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip, deflate");
            // Without this, a compressed body requested above would reach callers still
            // compressed.
            webRequest.AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;

            return webRequest;
        }
    }
}
