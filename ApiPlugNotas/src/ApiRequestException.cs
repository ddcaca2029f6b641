/*
 * Describes a failed PlugNotas request with the HTTP status code, the parsed ErrorResponse when
 * the body had one, and a TYPEApiException for failures that have no HTTP reply. Api throws it
 * from handleError and for timeouts. showConfigurationDB tells whether the exception stands for
 * one of the two failure kinds that have no reply.
 */
using System;
using System.Collections.Generic;
using ApiPlugNotas.Responses;

namespace ApiPlugNotas
{
    public class ApiRequestException : ApiException
    {
        public int HTTPStatusCode { get; protected set; }
        public ErrorResponse Error { get; private set; }
        
        /// <summary>
        ///  0 = Erro ao conectar ao webservice, -1 = timeout
        /// </summary>
        public TYPEApiException TypeException { get; protected set; }

        public ApiRequestException(string message) : base(message)
        {
        }

        public ApiRequestException(int httpStatusCode, string responseBody)
            : base(string.Format("Erro na requisição (HTTP Code {0}): {1}", httpStatusCode, responseBody))
        {
            HTTPStatusCode = httpStatusCode;
        }

        public ApiRequestException(int httpStatusCode, string responseBody, string requestUri)
            : base(string.Format("Erro na requisição (HTTP Code {0}): {1} - Requisicao: {2}", httpStatusCode, responseBody, requestUri))
        {
            HTTPStatusCode = httpStatusCode;
        }

        public ApiRequestException(int httpStatusCode, ErrorResponse error)
            : base(string.Format("Erro na requisição (HTTP Code {0}): {1}", httpStatusCode, error.getMessageError()))
        {
            HTTPStatusCode = httpStatusCode;
            Error = error;
        }

        /// <summary>
        /// HTTPStatusCode receives the enum's number, 0 or -1, so both fields agree and
        /// showConfigurationDB returns true.
        /// </summary>
        public ApiRequestException(TYPEApiException typeEx)
            : base("Erro na requisição (HTTP Type " + typeEx.ToString() + ")")
        {
            HTTPStatusCode = (int)typeEx;
            TypeException = typeEx;
        }

        public enum TYPEApiException
        {
            CONNECTION_WS = 0,
            TIMEOUT = -1
        }

        /// <summary>
        /// True only when HTTPStatusCode equals the number of TypeException. TypeException defaults
        /// to CONNECTION_WS, so an exception built from status 404 compares 404 with 0 and returns
        /// false. One built from TYPEApiException.TIMEOUT holds -1 in both fields and returns true.
        /// </summary>
        public bool showConfigurationDB()
        {
            List<TYPEApiException> Lista = new List<TYPEApiException>() {TYPEApiException.CONNECTION_WS, TYPEApiException.TIMEOUT };
            return Lista.Contains(TypeException) && HTTPStatusCode == (int)TypeException;
        }
    }
}
