/*
 * Carries the HTTP status code and the parsed error body of a failed request; when the error is
 * null, its message shows as empty text.
 */
using System;

namespace ApiStock
{
    public class ApiRequestException : Exception
    {
        public int HTTPStatusCode { get; private set; }
        public ErrorResponse Error { get; private set; }

        public ApiRequestException(int httpStatusCode, ErrorResponse error)
            : base(string.Format("Erro na requisição (HTTP Code {0}): {1}", httpStatusCode, error?.message))
        {
            HTTPStatusCode = httpStatusCode;
            Error = error;
        }
    }

    public class ErrorResponse
    {
        public string message { get; set; }
    }
}
