using System;

namespace ApiWs
{
    /// <summary>
    /// Base exception thrown when some API operation fails.
    /// </summary>
    public class ApiException : Exception
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public ApiException() : base()
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message to be included in the exception</param>
        /// <returns>The new instance of application exception</returns>
        public ApiException(string message) : base(message)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message to be included in the exception</param>
        /// <param name="e">Inner exception</param>
        /// <returns>The new instance of application exception</returns>
        public ApiException(string message, Exception e) : base(message, e)
        { }
    }
}
