/*
 * Error details from a failed request; ApiRequestException puts ExceptionMessage into its own
 * message.
 */
namespace ApiImendes.Models
{
    public class ErrorResponse
    {
        public string Message { get; set; }
        public string ExceptionMessage { get; set; }
        public string ExceptionType { get; set; }
        public string StackTrace { get; set; }
    }
}
