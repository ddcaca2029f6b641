using System;
using System.Collections.Generic;
using Entity;

namespace ApiWs.Responses
{
    /// <summary>
    /// API WS response for Combinado
    /// </summary>    
    public class CombinadoResponseWs : BaseResponseWS
    {
        /// <summary>
        /// The request's response data
        /// </summary>
        public List<Classificacao_MercadologicaWrapper> Combinados { get; set; }        

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="token">Token with which the request to the Web API has been accepted</param>
        /// <returns>The new instance of Combinado Response WS </returns>
        public CombinadoResponseWs(Guid token)
        {
            // The list starts empty rather than null, so a response with no combos serializes as
            // an empty array and callers can add items without a null check.
            Combinados = new List<Classificacao_MercadologicaWrapper>();
            Token = token;            
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="token">Token with which the request to the Web API has been accepted</param>
        /// <param name="error">Error description if some exception occurred trying to respond the request</param>  
        /// <returns>The new instance of Combinado Response WS </returns>
        public CombinadoResponseWs(Guid token, string error)
        {
            // The error response keeps an empty list, so the payload has the same shape whether or
            // not the request failed.
            Combinados = new List<Classificacao_MercadologicaWrapper>();
            Token = token;
            Error = error;
        }
    }
}
