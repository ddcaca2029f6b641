using EntityDroid;
using System.Collections.Generic;
using System;

namespace ApiWs.Responses
{
    /// <summary>
    /// API WS response for AreasImpressao    
    /// </summary>    
    public class AreaImpressaoResponseWS : BaseResponseWS  
    {
        /// <summary>
        /// The request's response data
        /// </summary>
        public List<AreasImpressaoDroid> AreasImpressao { get; set; }
       
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="token">Token with which the request to the Web API has been accepted</param>
        /// <returns>The new instance of AreasImpressao Response WS </returns>
        public AreaImpressaoResponseWS(Guid token)
        {
            // The list starts empty rather than null, so a response with no print areas serializes
            // as an empty array and callers can add items without a null check.
            AreasImpressao = new List<AreasImpressaoDroid>();
            Token = token;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="token">Token with which the request to the Web API has been accepted</param>
        /// <param name="error">Error description if some exception occurred trying to respond the request</param>  
        /// <returns>The new instance of AreasImpressao Response WS </returns>
        public AreaImpressaoResponseWS(Guid token, string error)
        {
            // The error response keeps an empty list, so the payload has the same shape whether or
            // not the request failed.
            AreasImpressao = new List<AreasImpressaoDroid>();
            Token = token;
            Error = error;
        }
    }
}
