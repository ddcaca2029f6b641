/*
 * Exception type raised for validation and comparison failures; all three constructors only pass
 * their arguments to Exception.
 */
using System;

namespace Util.Exceptions
{
    public class ExceptionFP : Exception
    {
        public ExceptionFP() { }
        public ExceptionFP(string message)
            : base(message) { }
        public ExceptionFP(string message, Exception inner)
            : base(message, inner) { }
    }
}
