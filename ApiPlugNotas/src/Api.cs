/*
 * Wraps the HTTP calls to the PlugNotas REST service in blocking generic helpers for GET, POST,
 * PUT and PATCH, which the providers inherit. Each helper builds a new HttpClient through
 * createHttpClient. That method applies the timeout, the JSON Accept header, the x-api-key token
 * and the base address, with the environment chosen by ConnectionPlugNotasCore.get.ModoDebug. The
 * helper then waits on the task with .Result. A successful reply is parsed through
 * ModelBasePlugNotas into a BaseResponse subtype and flagged with success. Any other status goes
 * to handleError, which always throws ApiRequestException, and a cancelled task is turned into a
 * timeout ApiRequestException that carries the request URI.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using ApiPlugNotas.Enums;
using Newtonsoft.Json;
using Util.Extensions;

namespace ApiPlugNotas
{
    /// <summary>
    /// Base class of the providers; each instance has its own TIMEOUT and MessageHandler, while the
    /// environment URLs and tokens are static and shared by every instance in the process.
    /// </summary>
    public class Api
    {
        /// <summary>
        /// Copied into every HttpClient that createHttpClient builds for this instance, so a change
        /// affects only later calls; a request cancelled this way is reported by the catch blocks
        /// as the timeout ApiRequestException.
        /// </summary>
        public TimeSpan TIMEOUT = TimeSpan.FromSeconds(120);

        //URL de Produção
        public static string URL_PRODUCAO = "https://api.plugnotas.com.br/";
        /// <summary>
        /// Sent as the x-api-key header whenever ModoDebug is false, through the APPLICATION_TOKEN
        /// property.
        /// </summary>
        public static string APPLICATION_TOKEN_PRODUCAO = "YOUR_PRODUCTION_API_KEY";
        //URL de Teste
        public static string URL_SANDBOX = "https://api.sandbox.plugnotas.com.br/";
        /// <summary>
        /// Sent as the x-api-key header whenever ModoDebug is true.
        /// </summary>
        public static string APPLICATION_TOKEN_SANDBOX = "YOUR_SANDBOX_API_KEY";

        /// <summary>
        /// Evaluated on each read: ModoDebug true yields URL_SANDBOX, false yields URL_PRODUCAO.
        /// The request classes copy it into their static URI fields once, the first time each class
        /// is used, so ModoDebug has to be set before that or those URIs keep the earlier
        /// environment.
        /// </summary>
        public static string URL { get { return ConnectionPlugNotasCore.get.ModoDebug == true ? URL_SANDBOX : URL_PRODUCAO; } }
        /// <summary>
        /// Uses the same ModoDebug switch as URL, but it is read on every createHttpClient call, so
        /// it follows later changes of ModoDebug, unlike the URIs already copied by the request
        /// classes.
        /// </summary>
        public static string APPLICATION_TOKEN { get { return ConnectionPlugNotasCore.get.ModoDebug == true ?  APPLICATION_TOKEN_SANDBOX : APPLICATION_TOKEN_PRODUCAO; } }

        /// <summary>
        /// No indentation, so request bodies are compact.
        /// </summary>
        private Formatting jsonFormat = Formatting.None;
        /// <summary>
        /// Null properties are left out of request bodies, so optional fields that were never set
        /// are not sent; non-nullable members such as bool are always written, even with their
        /// default value.
        /// </summary>
        private JsonSerializerSettings jsonSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore
        };

        /// <summary>
        /// Optional handler given to every HttpClient with disposeHandler false, so disposing each
        /// per-call client leaves the handler usable for the next call; when it is null, each
        /// client gets its own default handler, which is disposed with it.
        /// </summary>
        public HttpMessageHandler MessageHandler { private get; set; }

        /// <summary>
        /// Metodo responsavel por comunicar com um GET
        /// </summary>
        /// <param name="requestUri">StringBuilder. URI da requisição.</param>
        /// <returns>T. Response.</returns>
        public T requestGet<T>(StringBuilder requestUri, ResponseType responseType = ResponseType.JSON) where T : BaseResponse, new()
        {
            // Both the send and the content read block with .Result, so their failures arrive
            // wrapped in AggregateException and are handled by the catch blocks below.
            try
            {
                HttpContent requestContent = new StringContent("");

                //Client HTTP
                using (HttpClient httpClient = createHttpClient())
                {
                    //Resposta da Requisição
                    using (var response = httpClient.GetAsync(requestUri.ToString()).Result)
                    {
                        // Starts from a new T so that PDF and XML results, which are not parsed,
                        // still carry the defaults from the BaseResponse constructor, such as an
                        // empty message.
                        T result = new T();

                        if (response.IsSuccessStatusCode)
                        {
                            HttpContent content = response.Content;
                            // The response type decides how the body is used: PDF keeps the raw
                            // bytes in arquivoBytes, JSON replaces result with the parsed object,
                            // and XML keeps the text in arquivoTexto. Any other ResponseType
                            // leaves the defaults in place, and only success is set.
                            if (responseType.Equals(ResponseType.PDF))
                                result.arquivoBytes = response.Content.ReadAsByteArrayAsync().Result;
                            else
                            {
                                string responseData = content.ReadAsStringAsync().Result;
                                if (responseType.Equals(ResponseType.JSON))
                                    result = getResponse<T>(responseData);
                                else if (responseType.Equals(ResponseType.XML))
                                    result.arquivoTexto = responseData;
                            }
                            // Set after parsing because success is not read from the body and
                            // getResponse returns a fresh object; here it is always true, since
                            // this branch runs only for success codes.
                            result.success = response.IsSuccessStatusCode;
                        }
                        else
                        {
                            // handleError always throws, so a non-success status never reaches the
                            // return below.
                            handleError(response);
                        }
                        return result;
                    }
                }
            }
            catch (AggregateException e)
            {
                // A TaskCanceledException whose token reports a requested cancellation is treated
                // as a timeout. It becomes an ApiRequestException with the STATUS_CODE.TIMEOUT
                // code and description plus the request URI, and any other aggregate is rethrown.
                if (e.InnerException is TaskCanceledException &&
                    ((TaskCanceledException)e.InnerException).CancellationToken.IsCancellationRequested)
                {
                    throw new ApiRequestException(STATUS_CODE.TIMEOUT.toInt(), STATUS_CODE.TIMEOUT.toStringDescription(), requestUri.ToString());
                }
                throw e;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Metodo responsavel por comunicar com um GET
        /// </summary>
        /// <param name="requestUri">StringBuilder. URI da requisição.</param>
        /// <returns>List&lt;T&gt;. Response.</returns>
        public List<T> requestGetList<T>(StringBuilder requestUri) where T : BaseResponse, new()
        {
            try
            {
                HttpContent requestContent = new StringContent("");

                //Client HTTP
                using (HttpClient httpClient = createHttpClient())
                {
                    //Resposta da Requisição
                    using (var response = httpClient.GetAsync(requestUri.ToString()).Result)
                    {
                        // Starts empty and is replaced by the parsed list on success.
                        List<T> result = new List<T>();
                        if (response.IsSuccessStatusCode)
                        {
                            HttpContent content = response.Content;
                            string responseData = content.ReadAsStringAsync().Result;
                            // The body must be a JSON array. Only the first element gets success,
                            // since a list has no flag of its own. An empty list, or null from a
                            // body that is the JSON literal null, is returned without any success
                            // indication.
                            result = getResponseList<T>(responseData);
                            if (result != null && result.Count > 0)
                                result[0].success = response.IsSuccessStatusCode;
                        }
                        else
                        {
                            // Always throws, so error statuses never return a list.
                            handleError(response);
                        }
                        return result;
                    }
                }
            }
            catch (AggregateException e)
            {
                // Same timeout translation as in requestGet.
                if (e.InnerException is TaskCanceledException &&
                    ((TaskCanceledException)e.InnerException).CancellationToken.IsCancellationRequested)
                {
                    throw new ApiRequestException(STATUS_CODE.TIMEOUT.toInt(), STATUS_CODE.TIMEOUT.toStringDescription(), requestUri.ToString());
                }
                throw e;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Metodo responsavel por comunicar com um POST
        /// </summary>
        /// <param name="requestUri">StringBuilder. URI da requisição.</param>
        /// <param name="request">K. Opcional. Request da requisição. Default: null</param>
        /// <param name="multiPartContent">MultipartFormDataContent. Opcional. Request do tipo MultipartFormDataContent. Default: null</param>
        /// <returns>T. Response.</returns>
        public T requestPost<T, K>(StringBuilder requestUri, K request = null, MultipartFormDataContent multiPartContent = null) where T : BaseResponse, new() where K : Models.BaseEntity, new()
        {
            try
            {
                // Empty body used when neither request nor multiPartContent is given; when
                // multiPartContent is passed, it is sent instead of this content and any
                // serialized request is ignored.
                HttpContent requestContent = new StringContent("");

                // A non-null request is serialized with jsonSettings, so its null properties are
                // omitted, and it is sent as UTF-8 with the JSON content type from CONTENT_TYPE.
                if (request != null)
                {
                    string requestBody = JsonConvert.SerializeObject(request, this.jsonFormat, this.jsonSettings);
                    requestContent = new StringContent(requestBody, Encoding.UTF8, Enums.CONTENT_TYPE.APPLICATION_JSON.toStringDescription());
                }

                //Client HTTP
                using (HttpClient httpClient = createHttpClient())
                {
                    //Resposta da Requisição
                    using (var response = httpClient.PostAsync(requestUri.ToString(), multiPartContent == null ? requestContent : multiPartContent).Result)
                    {
                        T result = new T();
                        if (response.IsSuccessStatusCode)
                        {
                            HttpContent content = response.Content;
                            string responseData = content.ReadAsStringAsync().Result;
                            // Replaces the placeholder with the object parsed from the body;
                            // success is set afterwards because the body does not carry it.
                            result = getResponse<T>(responseData);
                            result.success = response.IsSuccessStatusCode;
                        }
                        else
                        {
                            // Always throws, so a failed POST never returns a result.
                            handleError(response);
                        }
                        return result;
                    }
                }
            }
            catch (AggregateException e)
            {
                // Same timeout translation as in requestGet.
                if (e.InnerException is TaskCanceledException &&
                    ((TaskCanceledException)e.InnerException).CancellationToken.IsCancellationRequested)
                {
                    throw new ApiRequestException(STATUS_CODE.TIMEOUT.toInt(), STATUS_CODE.TIMEOUT.toStringDescription(), requestUri.ToString());
                }
                throw e;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Metodo responsavel por comunicar com um POST
        /// </summary>
        /// <param name="requestUri">StringBuilder. URI da requisição.</param>
        /// <param name="request">List&lt;K&gt;. Request da requisição.</param>
        /// <returns>T. Response.</returns>
        public T requestPostList<T, K>(StringBuilder requestUri, List<K> request) where T : BaseResponse, new() where K : Models.BaseEntity, new()
        {
            try
            {
                HttpContent requestContent = new StringContent("");

                // The whole list is serialized as one JSON array with null properties omitted, yet
                // the reply is still parsed as a single T rather than as a list.
                string requestBody = JsonConvert.SerializeObject(request, this.jsonFormat, this.jsonSettings);
                requestContent = new StringContent(requestBody, Encoding.UTF8, Enums.CONTENT_TYPE.APPLICATION_JSON.toStringDescription());

                //Client HTTP
                using (HttpClient httpClient = createHttpClient())
                {
                    //Resposta da Requisição
                    using (var response = httpClient.PostAsync(requestUri.ToString(), requestContent).Result)
                    {
                        T result = new T();
                        if (response.IsSuccessStatusCode)
                        {
                            HttpContent content = response.Content;
                            string responseData = content.ReadAsStringAsync().Result;
                            result = getResponse<T>(responseData);
                            result.success = response.IsSuccessStatusCode;
                        }
                        else
                        {
                            // Always throws for error statuses.
                            handleError(response);
                        }
                        return result;
                    }
                }
            }
            catch (AggregateException e)
            {
                // Same timeout translation as in requestGet.
                if (e.InnerException is TaskCanceledException &&
                    ((TaskCanceledException)e.InnerException).CancellationToken.IsCancellationRequested)
                {
                    throw new ApiRequestException(STATUS_CODE.TIMEOUT.toInt(), STATUS_CODE.TIMEOUT.toStringDescription(), requestUri.ToString());
                }
                throw e;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Metodo responsavel por comunicar com um PATCH
        /// </summary>
        /// <param name="requestUri">StringBuilder. URI da requisição.</param>
        /// <param name="request">K. Request da requisição.</param>
        /// <returns>T. Response.</returns>
        public T requestPatch<T, K>(StringBuilder requestUri, K request) where T : BaseResponse, new() where K : Models.BaseEntity, new()
        {
            try
            {
                // The request is serialized without the null check used in requestPost, so a null
                // request is sent as the JSON literal null.
                string requestBody = JsonConvert.SerializeObject(request, this.jsonFormat, this.jsonSettings);
                HttpContent requestContent = new StringContent(requestBody, Encoding.UTF8, Enums.CONTENT_TYPE.APPLICATION_JSON.toStringDescription());

                //Client HTTP
                using (HttpClient httpClient = createHttpClient())
                {
                    //Resposta da Requisição
                    using (var response = httpClient.PatchAsync(requestUri.ToString(), requestContent).Result)
                    {
                        T result = new T();

                        if (response.IsSuccessStatusCode)
                        {
                            HttpContent content = response.Content;
                            string responseData = content.ReadAsStringAsync().Result;
                            result = getResponse<T>(responseData);
                            result.success = response.IsSuccessStatusCode;
                        }
                        else
                        {
                            // Always throws for error statuses.
                            handleError(response);
                        }
                        return result;
                    }
                }
            }
            catch (AggregateException e)
            {
                // Same timeout translation as in requestGet.
                if (e.InnerException is TaskCanceledException &&
                    ((TaskCanceledException)e.InnerException).CancellationToken.IsCancellationRequested)
                {
                    throw new ApiRequestException(STATUS_CODE.TIMEOUT.toInt(), STATUS_CODE.TIMEOUT.toStringDescription(), requestUri.ToString());
                }
                throw e;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Metodo responsavel por comunicar com um PUT
        /// </summary>
        /// <param name="requestUri">StringBuilder. URI da requisição.</param>
        /// <param name="request">K. Request da requisição.</param>
        /// <returns>T. Response.</returns>
        public T requestPut<T, K>(StringBuilder requestUri, K request = null, MultipartFormDataContent multiPartContent = null) where T : BaseResponse, new() where K : Models.BaseEntity, new()
        {
            try
            {
                // Same body choice as in requestPost: multiPartContent wins over the serialized
                // request, and with neither of them an empty body is sent.
                HttpContent requestContent = new StringContent("");

                if (request != null)
                {
                    string requestBody = JsonConvert.SerializeObject(request, this.jsonFormat, this.jsonSettings);
                    requestContent = new StringContent(requestBody, Encoding.UTF8, Enums.CONTENT_TYPE.APPLICATION_JSON.toStringDescription());
                }

                //Client HTTP
                using (HttpClient httpClient = createHttpClient())
                {
                    //Resposta da Requisição
                    using (var response = httpClient.PutAsync(requestUri.ToString(), multiPartContent == null ? requestContent : multiPartContent).Result)
                    {
                        T result = new T();

                        if (response.IsSuccessStatusCode)
                        {
                            HttpContent content = response.Content;
                            string responseData = content.ReadAsStringAsync().Result;
                            result = getResponse<T>(responseData);
                            result.success = response.IsSuccessStatusCode;
                        }
                        else
                        {
                            // Always throws for error statuses.
                            handleError(response);
                        }
                        return result;
                    }
                }
            }
            catch (AggregateException e)
            {
                // Same timeout translation as in requestGet.
                if (e.InnerException is TaskCanceledException &&
                    ((TaskCanceledException)e.InnerException).CancellationToken.IsCancellationRequested)
                {
                    throw new ApiRequestException(STATUS_CODE.TIMEOUT.toInt(), STATUS_CODE.TIMEOUT.toStringDescription(), requestUri.ToString());
                }
                throw e;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds a new client for each request, and the caller owns it and disposes it with using.
        /// Headers are read at call time, so the token follows the current ModoDebug. BaseAddress
        /// only applies to relative URIs, and the helpers receive absolute ones built from Api.URL
        /// by the request classes, which take precedence.
        /// </summary>
        public HttpClient createHttpClient()
        {
            HttpClient httpClient = new HttpClient();

            httpClient = MessageHandler == null
                ? new HttpClient()
                : new HttpClient(MessageHandler, false);

            // Setup.
            httpClient.Timeout = this.TIMEOUT;
            // Cleared first so that JSON is the only Accept value sent.
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(CONTENT_TYPE.APPLICATION_JSON.toStringDescription()));
            // Added to DefaultRequestHeaders, so every request made by this client carries the
            // token.
            httpClient.DefaultRequestHeaders.Add("x-api-key", Api.APPLICATION_TOKEN);
            httpClient.BaseAddress = new Uri(Api.URL);
            return httpClient;
        }

        /// <summary>
        /// Metodo responsavel por passar o response para o objeto T
        /// </summary>
        /// <param name="responseBody">string. Response da requisição.</param>
        /// <returns>T. Objeto.</returns>
        private T getResponse<T>(string responseBody)
        {
            // Shared parser for successful bodies and for the ErrorResponse in handleError; the
            // Json.NET settings come from ModelBasePlugNotas.FromJson.
            return ModelBasePlugNotas.FromJson<T>(responseBody);
        }

        /// <summary>
        /// Metodo responsavel por passar o response para o objeto T
        /// </summary>
        /// <param name="responseBody">string. Response da requisição.</param>
        /// <returns>List&lt;T&gt;. Objeto.</returns>
        private List<T> getResponseList<T>(string responseBody)
        {
            // List counterpart of getResponse, used only by requestGetList.
            return ModelBasePlugNotas.FromJsonList<T>(responseBody);
        }

        /// <summary>
        /// Appends a path segment with a leading slash, so the base should not end with a slash. A
        /// base ending in "/empresa" with value "abc" gives "/empresa/abc". A null value adds just
        /// "/", because string concatenation treats null as empty, and the value is appended
        /// without URL encoding.
        /// </summary>
        public static void addUriParameter(StringBuilder requestUri, string value)
        {
            requestUri.Append("/" + value);
        }

        /// <summary>
        /// Always throws. The body is read first so that both paths can use it. A 500 puts the raw
        /// body text in the message, while other statuses are parsed as ErrorResponse, whose
        /// getMessageError text becomes the message and which is kept in Error.
        /// </summary>
        private void handleError(HttpResponseMessage httpResponse)
        {
            HttpContent content = httpResponse.Content;
            string responseBody = content.ReadAsStringAsync().Result;

            if (httpResponse.StatusCode.Equals(System.Net.HttpStatusCode.InternalServerError))
            {
                throw new ApiRequestException(httpResponse.StatusCode.toInt(), responseBody);
            }
            ErrorResponse errorDetail = this.getResponse<ErrorResponse>(responseBody);

            throw new ApiRequestException(httpResponse.StatusCode.toInt(), errorDetail);

        }
    }
}
