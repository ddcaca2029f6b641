// Stands in for the remote web services the API clients call: one HttpListener on 127.0.0.1 (port from the setting SERVICES_REPLACEMENT_PORT, else a free one), a service per path prefix.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ServicesReplacement
{
    public class Request
    {
        public string Method { get; set; }
        /// <summary>Path segments after the service prefix.</summary>
        public string[] Path { get; set; }
        public NameValueCollection Query { get; set; }
        public NameValueCollection Headers { get; set; }
        public string ContentType { get; set; }
        public byte[] RawBody { get; set; }
        public string Body { get { return Encoding.UTF8.GetString(RawBody ?? new byte[0]); } }

        public string Segment(int i) { return i < Path.Length ? Uri.UnescapeDataString(Path[i]) : null; }

        /// <summary>The body as JSON, or null when it is empty or not JSON.</summary>
        public JToken Json
        {
            get
            {
                // Dates stay the text that was sent.
                try { return Body.Trim().Length == 0 ? null : JToken.ReadFrom(new JsonTextReader(new StringReader(Body)) { DateParseHandling = DateParseHandling.None }); }
                catch (JsonReaderException) { return null; }
            }
        }

        /// <summary>Reads the named text parts of a multipart/form-data body; file parts give their length.</summary>
        public Dictionary<string, string> FormParts()
        {
            var parts = new Dictionary<string, string>();
            int b = (ContentType ?? "").IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (b < 0) return parts;
            string boundary = "--" + ContentType.Substring(b + 9).Trim('"');
            foreach (var part in Encoding.GetEncoding("ISO-8859-1").GetString(RawBody).Split(new[] { boundary }, StringSplitOptions.RemoveEmptyEntries))
            {
                int split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (split < 0) continue;
                string head = part.Substring(0, split);
                int n = head.IndexOf("name=", StringComparison.OrdinalIgnoreCase);
                if (n < 0) continue;
                string name = head.Substring(n + 5).Split(';', '\r')[0].Trim('"', ' ');
                string value = part.Substring(split + 4).TrimEnd('\r', '\n', '-');
                parts[name] = head.Contains("filename") ? value.Length.ToString() : Encoding.UTF8.GetString(Encoding.GetEncoding("ISO-8859-1").GetBytes(value));
            }
            return parts;
        }
    }

    public class Reply
    {
        public int Status { get; set; }
        public string ContentType { get; set; }
        public byte[] Body { get; set; }
        public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>();

        public static Reply Json(int status, object body)
        {
            string text = body is JToken ? ((JToken)body).ToString(Formatting.None) : JsonConvert.SerializeObject(body);
            return new Reply { Status = status, ContentType = "application/json", Body = Encoding.UTF8.GetBytes(text) };
        }

        public static Reply Text(int status, string text, string contentType = "text/plain")
        {
            return new Reply { Status = status, ContentType = contentType, Body = Encoding.UTF8.GetBytes(text ?? "") };
        }
    }

    /// <summary>One remote service: answers the requests whose first path segment is its Prefix.</summary>
    public abstract class Service
    {
        public abstract string Prefix { get; }
        public abstract Reply Handle(Request request);
        protected readonly object sync = new object();
    }

    public class Server : IDisposable
    {
        public const string PORT_SETTING = "SERVICES_REPLACEMENT_PORT";

        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, Service> services = new Dictionary<string, Service>(StringComparer.OrdinalIgnoreCase);
        private Thread thread;

        public int Port { get; private set; }

        public Server(int port = 0)
        {
            Port = port > 0 ? port : portFromSetting();
            listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
        }

        private static int portFromSetting()
        {
            int port;
            if (int.TryParse(Environment.GetEnvironmentVariable(PORT_SETTING), out port) && port > 0) return port;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>Base URL of a service, ending in "/".</summary>
        public string Url(Service service) { return $"http://127.0.0.1:{Port}/{service.Prefix}/"; }

        public T Add<T>(T service) where T : Service
        {
            services[service.Prefix] = service;
            return service;
        }

        public Server Start()
        {
            listener.Start();
            thread = new Thread(loop) { IsBackground = true };
            thread.Start();
            return this;
        }

        private void loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => answer(context));
            }
        }

        private void answer(HttpListenerContext context)
        {
            Reply reply;
            try
            {
                var segments = context.Request.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                Service service;
                if (segments.Length == 0 || !services.TryGetValue(segments[0], out service))
                    reply = Reply.Json(404, new { message = "Unknown service" });
                else
                {
                    byte[] body;
                    using (var ms = new MemoryStream())
                    {
                        context.Request.InputStream.CopyTo(ms);
                        body = ms.ToArray();
                    }
                    reply = service.Handle(new Request
                    {
                        Method = context.Request.HttpMethod.ToUpperInvariant(),
                        Path = segments.Skip(1).ToArray(),
                        Query = context.Request.QueryString,
                        Headers = context.Request.Headers,
                        ContentType = context.Request.ContentType,
                        RawBody = body
                    });
                }
            }
            catch (Exception ex)
            {
                reply = Reply.Json(500, new { message = ex.Message });
            }
            try
            {
                context.Response.StatusCode = reply.Status;
                context.Response.ContentType = reply.ContentType;
                foreach (var header in reply.Headers) context.Response.AddHeader(header.Key, header.Value);
                context.Response.ContentLength64 = reply.Body.Length;
                context.Response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
                context.Response.Close();
            }
            catch (Exception) { }
        }

        public void Dispose()
        {
            try { listener.Stop(); listener.Close(); } catch (Exception) { }
        }
    }
}
