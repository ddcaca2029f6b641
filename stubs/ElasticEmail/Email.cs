// Stand-in for the ElasticEmail API client (not served by any registry): posts to {ElasticEmailApiUri}/email/send, /email/getstatus and /email/status and reads the JSON answer {success, error, data}.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using ElasticEmail.ApiTypes;
using Newtonsoft.Json.Linq;

namespace ElasticEmail.Api
{
    public static class Email
    {
        private static readonly HttpClient cliente = new HttpClient { Timeout = TimeSpan.FromSeconds(100) };

        /// <summary>Base address of the mail service, from the ElasticEmailApiUri setting.</summary>
        public static string ApiUri { get; set; } = ConfigurationManager.AppSettings["ElasticEmailApiUri"];

        /// <summary>Account key sent with each request, from the ElasticEmailApiKey setting (none when empty).</summary>
        public static string ApiKey { get; set; } = ConfigurationManager.AppSettings["ElasticEmailApiKey"];

        /// <summary>
        /// Sends one message to the recipients in to; null arguments are left out of the request.
        /// Returns the transaction id the service gave the send.
        /// </summary>
        public static EmailSend Send(string subject = null, string from = null, string fromName = null,
            string senderEmail = null, string senderName = null, string headerFrom = null, string headerFromName = null,
            string replyTo = null, string replyToName = null, IEnumerable<string> to = null,
            IEnumerable<string> visibleTo = null, IEnumerable<string> cc = null, IEnumerable<string> bcc = null,
            IEnumerable<string> listNames = null, IEnumerable<string> segmentNames = null,
            string mergeFileName = null, string channelName = null, string bodyHtml = null, string bodyText = null,
            string charset = null, string htmlCharset = null, string textCharset = null,
            EncodingType encodingType = EncodingType.None, string templateName = null,
            IEnumerable<FileData> attachmentFiles = null, Dictionary<string, string> customHeaders = null,
            string postBack = null, Dictionary<string, string> mergeFields = null, string delayMinutes = null,
            string poolName = null, bool isTransactional = false)
        {
            var campos = new Dictionary<string, string>
            {
                ["subject"] = subject, ["from"] = from, ["fromName"] = fromName,
                ["sender"] = senderEmail, ["senderName"] = senderName,
                ["headerFrom"] = headerFrom, ["headerFromName"] = headerFromName,
                ["replyTo"] = replyTo, ["replyToName"] = replyToName,
                ["to"] = juntar(to), ["visibleTo"] = juntar(visibleTo), ["cc"] = juntar(cc), ["bcc"] = juntar(bcc),
                ["lists"] = juntar(listNames), ["segments"] = juntar(segmentNames),
                ["mergeFileName"] = mergeFileName, ["channel"] = channelName,
                ["bodyHtml"] = bodyHtml, ["bodyText"] = bodyText,
                ["charset"] = charset, ["htmlCharset"] = htmlCharset, ["textCharset"] = textCharset,
                ["encodingType"] = ((int)encodingType).ToString(), ["template"] = templateName,
                ["postBack"] = postBack, ["delayMinutes"] = delayMinutes, ["poolName"] = poolName,
                ["isTransactional"] = isTransactional ? "true" : "false"
            };
            foreach (var h in customHeaders ?? new Dictionary<string, string>())
                campos["headers_" + h.Key] = h.Value;
            foreach (var m in mergeFields ?? new Dictionary<string, string>())
                campos["merge_" + m.Key] = m.Value;

            var conteudo = new MultipartFormDataContent();
            foreach (var c in campos.Where(c => c.Value != null).Concat(chave()))
                conteudo.Add(new StringContent(c.Value), c.Key);
            foreach (var arquivo in attachmentFiles ?? Enumerable.Empty<FileData>())
            {
                var parte = new ByteArrayContent(arquivo.Content ?? new byte[0]);
                parte.Headers.ContentType = MediaTypeHeaderValue.Parse(string.IsNullOrEmpty(arquivo.ContentType) ? "application/octet-stream" : arquivo.ContentType);
                conteudo.Add(parte, "attachments", arquivo.FileName ?? "anexo");
            }

            return dados(cliente.PostAsync(endereco("/email/send"), conteudo).Result).ToObject<EmailSend>();
        }

        /// <summary>Status of a send job; the flags pick which message lists the service reports.</summary>
        public static EmailJobStatus GetStatus(string transactionID, bool showFailed = false, bool showSent = false,
            bool showDelivered = false, bool showPending = false, bool showOpened = false, bool showClicked = false,
            bool showAbuse = false, bool showUnsubscribed = false, bool showErrors = false, bool showMessageIDs = false)
        {
            var consulta = new Dictionary<string, string>
            {
                ["transactionID"] = transactionID,
                ["showFailed"] = texto(showFailed), ["showSent"] = texto(showSent), ["showDelivered"] = texto(showDelivered),
                ["showPending"] = texto(showPending), ["showOpened"] = texto(showOpened), ["showClicked"] = texto(showClicked),
                ["showAbuse"] = texto(showAbuse), ["showUnsubscribed"] = texto(showUnsubscribed),
                ["showErrors"] = texto(showErrors), ["showMessageIDs"] = texto(showMessageIDs)
            };
            return dados(cliente.PostAsync(endereco("/email/getstatus"), new FormUrlEncodedContent(consulta.Concat(chave()))).Result).ToObject<EmailJobStatus>();
        }

        /// <summary>Status of one message.</summary>
        public static EmailStatus Status(string messageID)
        {
            var consulta = new Dictionary<string, string> { ["messageID"] = messageID };
            return dados(cliente.PostAsync(endereco("/email/status"), new FormUrlEncodedContent(consulta.Concat(chave()))).Result).ToObject<EmailStatus>();
        }

        private static string texto(bool valor) => valor ? "true" : "false";

        private static string juntar(IEnumerable<string> valores) => valores == null ? null : string.Join(";", valores);

        private static IEnumerable<KeyValuePair<string, string>> chave()
        {
            if (!string.IsNullOrEmpty(ApiKey))
                yield return new KeyValuePair<string, string>("apikey", ApiKey);
        }

        private static Uri endereco(string caminho)
        {
            // When the ElasticEmailApiUri setting is missing or blank, every call throws here. The
            // ElasticEmail client instead starts out with the service's public address as its
            // ApiUri.
            if (string.IsNullOrWhiteSpace(ApiUri))
                throw new InvalidOperationException("Serviço de e-mail não configurado (ElasticEmailApiUri).");
            return new Uri(ApiUri.TrimEnd('/') + caminho);
        }

        /// <summary>The data of a successful answer; an HTTP error or success=false throws with the service's message.</summary>
        private static JToken dados(HttpResponseMessage resposta)
        {
            string corpo = resposta.Content.ReadAsStringAsync().Result;
            // An HTTP error status is turned into an ApplicationException that carries the status
            // code and body. The ElasticEmail client's WebClient-based requests throw a
            // WebException in that case.
            if (!resposta.IsSuccessStatusCode)
                throw new ApplicationException($"Serviço de e-mail respondeu {(int)resposta.StatusCode}: {corpo}");
            JObject json = JObject.Parse(corpo);
            if (!(json.Value<bool?>("success") ?? false))
                throw new ApplicationException(json.Value<string>("error") ?? "Falha no serviço de e-mail.");
            return json["data"] ?? new JObject();
        }
    }
}
