using Entity;
using System.Collections.Generic;
using System;

namespace ApiWs.Responses
{
    /// <summary>
    /// API WS response for Mesa    
    /// </summary>    
    public class MesaResponseWS : BaseResponseWS  
    {
        /// <summary>
        /// The request's response data
        /// </summary>
        public List<MesaWrapper> Mesas { get; set; }

        /// <summary>
        /// The request's response data
        /// </summary>
        public MesaWrapper Mesa { get; set; }



        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="token">Token with which the request to the Web API has been accepted</param>
        /// <returns>The new instance of Mesa Response WS </returns>
        public MesaResponseWS(Guid token)
        {
            // Only Mesas is initialized; Mesa stays null until a single table is assigned.
            Mesas = new List<MesaWrapper>();
            Token = token;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="token">Token with which the request to the Web API has been accepted</param>
        /// <param name="error">Error description if some exception occurred trying to respond the request</param>  
        /// <returns>The new instance of Mesa Response WS </returns>
        public MesaResponseWS(Guid token, string error)
        {
            // In the error case Mesa is left null and Mesas is empty, so consumers must null-check
            // Mesa but not the list.
            Token = token;
            Error = error;
            Mesas = new List<MesaWrapper>();
        }
    }
}
