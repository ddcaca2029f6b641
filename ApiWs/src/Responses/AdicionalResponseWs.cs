using System;
using System.Collections.Generic;
using Entity;

namespace ApiWs.Responses
{
    /// <summary>
    /// API WS response for Adicional
    /// </summary>    
    public class AdicionalResponseWs : BaseResponseWS       
    {        
        /// <summary>
        /// The request's response data
        /// </summary>
        public List<Adicional> Adicionais { get; set; }        

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="token">Token with which the request to the Web API has been accepted</param>
        /// <returns>The new instance of Adicional Response WS </returns>
        public AdicionalResponseWs(Guid token)
        {
            // The list starts empty rather than null, so a response with no add-ons serializes as
            // an empty array and callers can add items without a null check.
            Adicionais = new List<Adicional>();
            Token = token;             
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="token">Token with which the request to the Web API has been accepted</param>
        /// <param name="error">Error description if some exception occurred trying to respond the request</param>  
        /// <returns>The new instance of Adicional Response WS </returns>
        public AdicionalResponseWs(Guid token, string error)
        {
            // The error response still carries an empty list, so consumers get the same shape
            // whether or not the request failed.
            Adicionais = new List<Adicional>();
            Token = token;
            Error = error;
        }
    }
}
