/*
 * Defines two enums. NfseProvider passes ResponseType to requestGet to choose JSON, XML or PDF.
 * STATUS_CODE values equal the HTTP status codes they name, and each carries a Description text.
 */
using System.ComponentModel;

namespace ApiPlugNotas
{
    public enum ResponseType
    {
        JSON = 0,
        XML = 1,
        PDF = 2
    }
    /// <summary>
    /// Because the values match HTTP codes, an int status casts directly to a member, so
    /// (STATUS_CODE)404 gives NOT_FOUND, while an unlisted code such as 403 casts to an unnamed
    /// value.
    /// </summary>
    public enum STATUS_CODE
    {
        [Description("OK")]
        OK = 200,
        [Description("CREATED")]
        CREATE = 201,
        [Description("BAD REQUEST")]
        BAD_REQUEST = 400,
        [Description("Unauthorized")]
        UNAUTHORIZED = 401,
        [Description("NOT FOUND")]
        NOT_FOUND = 404,
        [Description("TIMEOUT")]
        TIMEOUT = 408,
        [Description("PRECONDITTION FAILED")]
        PRECONDITION_FAILED = 412,
        [Description("429")]
        TOO_MANY_REQUEST = 429,
        [Description("INTERNAL SERVER ERROR")]
        INTERNAL_SERVER_ERROR = 500,
        [Description("SERVICE UNAVAILABLE")]
        SERVICE_UNAVAILABLE = 503
    }
}
