namespace ApiWs
{
    /// <summary>
    /// Base exception for when some Web API request fails.
    /// </summary>
    public class ApiRequestException : ApiException
    {
        /// <summary>
        /// HTTP Status Code returned by the request response
        /// </summary>
        public int HTTPStatusCode { get; protected set; }

        /// <summary>
        /// Data about the response error returned
        /// </summary>
        public ErrorResponse Error { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">The exception message</param>
        public ApiRequestException(string message) : base(message)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="httpStatusCode">HTTP Status Code returned by the request response</param>
        /// <param name="responseBody">Raw body returned from the request response</param>
        public ApiRequestException(int httpStatusCode, string responseBody) : base(string.Format("Erro na requisição (HTTP Code {0}): {1}", httpStatusCode, responseBody))
        {
            // Only the status code is kept; Error stays null for this constructor, and the raw
            // body survives only inside the message text.
            HTTPStatusCode = httpStatusCode;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="httpStatusCode">HTTP Status Code returned by the request response</param>
        /// <param name="error">Error data returned from the request response</param>
        public ApiRequestException(int httpStatusCode, ErrorResponse error) : base(string.Format("Erro na requisição (HTTP Code {0}): {1}", httpStatusCode, error.ErrorMessage))
        {
            // The error parameter must be non-null, because the base call reads error.ErrorMessage
            // before this body runs.
            HTTPStatusCode = httpStatusCode;
            // Error is set only here, so callers can test it for null to tell a parsed error body
            // from a raw one.
            Error = error;
        }
    }
}
