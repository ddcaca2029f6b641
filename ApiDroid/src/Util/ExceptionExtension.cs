/*
 * Follows InnerException down to the innermost exception and returns its message. For example, an
 * ApiInvalidException wrapping a serializer error yields the serializer's message.
 */
using System;

namespace ApiDroid.Util
{
    public static class ExceptionExtension
    {
        public static string getExceptionCustomMessage(this Exception ex)
        {
            if (ex.InnerException == null)
                return ex.Message;

            return getExceptionCustomMessage(ex.InnerException);
        }
    }
}
