/*
 * Carries a failed request's HTTP status and, when available, the server's error details, folding
 * either the raw body or the error's exception message into the exception message.
 */
using ApiImendes.Models;
using System;

namespace ApiImendes.Exceptions
{
    public class ApiRequestException : ApiException
    {
        /// <summary>
        /// Stays 0 when the exception is built from a message alone.
        /// </summary>
        public int HTTPStatusCode { get; protected set; }
        /// <summary>
        /// Set only by the ErrorResponse constructor, so it is null otherwise.
        /// </summary>
        public ErrorResponse Error { get; private set; }

        public ApiRequestException(String message) : base(message)
        {
        }

        public ApiRequestException(int httpStatusCode, String responseBody)
           : base(String.Format("Erro na requisição (HTTP Code {0}): {1}", httpStatusCode, responseBody))
        {
            HTTPStatusCode = httpStatusCode;
        }

        /// <summary>
        /// error must not be null, because its ExceptionMessage is read while the base message is
        /// formatted.
        /// </summary>
        public ApiRequestException(int httpStatusCode, ErrorResponse error)
           : base(String.Format("Erro na requisição (HTTP Code {0}): {1}", httpStatusCode, error.ExceptionMessage))
        {
            HTTPStatusCode = httpStatusCode;
            Error = error;
        }

    }
}
