/*
 * Base exception for this API client; the invalid-model and failed-request exceptions derive from
 * it and add only constructors.
 */
using System;

namespace ApiImendes.Exceptions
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
