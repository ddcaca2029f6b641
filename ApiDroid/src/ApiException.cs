/*
 * Root exception type of the library; ApiInvalidException derives from it, so catching
 * ApiException also catches that.
 */
using System;

namespace ApiDroid
{
    public class ApiException : Exception
    {
        public ApiException() : base() { }

        public ApiException(string message) : base(message) { }

        public ApiException(string message, Exception e) : base(message, e) { }
    }
}
