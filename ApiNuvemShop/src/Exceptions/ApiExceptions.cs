/*
 * Exception types for the API layer: ApiException is the general base, and ApiRequestException
 * adds the HTTP status and parsed error body of a failed call.
 */
using ApiNuvemShop.Response;
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace ApiNuvemShop.Exceptions
{
    public class ApiException : Exception
    {
        public ApiException() { }

        public ApiException(string message) : base(message) { }

        public ApiException(string message, Exception e) : base(message, e) { }
       
    }

    public class ApiRequestException : ApiException
    {
        public int HTTPStatusCode { get; protected set; }
        public ErrorResponse Error { get; private set; }
        /// <summary>
        /// Leaves HTTPStatusCode at 0 and Error null.
        /// </summary>
        public ApiRequestException(string message) : base(message) { }
        /// <summary>
        /// The base message is built before the body runs, so error must not be null; e.g. status
        /// 422 with message "x" gives "Erro na requisição (HTTP Status Code 422): x".
        /// </summary>
        public ApiRequestException(int httpStatusCode, ErrorResponse error) : this(string.Format("Erro na requisição (HTTP Status Code {0}): {1}", httpStatusCode, error.message))
        {
            HTTPStatusCode = httpStatusCode;
            Error = error;
        }
    }
}
