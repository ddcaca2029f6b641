/*
 * Base exception for this library's errors, offering the usual parameterless, message and
 * message-with-cause constructors that the derived exceptions build on.
 */
using System;
using System.Net.Http;

namespace ApiPlugNotas
{
    public class ApiException : Exception
    {
        public ApiException()
        {
        }

        public ApiException(string message) : base(message)
        {
        }

        public ApiException(string message, Exception e) : base(message, e)
        {
        }
    }
}
