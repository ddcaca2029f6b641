/*
 * Base for Scanntech responses, keeping the raw request and JSON text alongside appErrorCode. A
 * non-empty code means the call failed, and validResponse turns it into an ExceptionFP with a
 * readable message.
 */
using ApiScanntech.Models;
using System;
using System.Linq;
using Util;
using Util.Exceptions;
using Util.Extensions;
using static Entity.Extensions;
using ApiScanntech.Enums;

namespace ApiScanntech.Response
{
    public class BaseResponseScanntech : ModelBaseScanntech
    {
        public string HttpRequest { get; set; }
        public string JsonResponse { get; set; }
        public string appErrorCode { get; set; }

        public BaseResponseScanntech()
        {
            this.HttpRequest = string.Empty;
            this.JsonResponse = string.Empty;
            this.appErrorCode = string.Empty;
        }

        public void validResponse()
        {
            if (hasError())
                throw new ExceptionFP(getErrorMessage());
        }

        public bool hasError() => appErrorCode.isNotEmpty();

        public string getErrorMessage()
        {
            // Drops everything up to and including the first dot, so "abc.XYZ" becomes "XYZ". A
            // code without a dot is used whole.
            string appErrorCode = this.appErrorCode.Contains(".") ? this.appErrorCode.Substring(this.appErrorCode.IndexOf('.') + 1) : this.appErrorCode;
            ERROR_MESSAGE_400 errorMessage400;
            // A name that matches ERROR_MESSAGE_400 yields that member's description; otherwise
            // the stripped code itself becomes the message.
            if (Enum.TryParse(appErrorCode, out errorMessage400))
                return errorMessage400.toStringDescription();
            else
                return appErrorCode;
        }
    }
}
