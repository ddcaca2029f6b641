using Entity;
using System;

namespace ApiWs.Responses
{
    /// <summary>
    /// API WS response for Movimento
    /// </summary>    
    public class MovimentoResponseWs : BaseResponseWS
    {

        /// <summary>
        /// Both objects are created as empty instances in every constructor, so they are never null
        /// right after construction.
        /// </summary>
        public Movimento Movimento { get; set; }

        public Movimento_Produto Movimento_Produto { get; set; }

        /// <summary>
        /// Defaults to false unless set.
        /// </summary>
        public bool SelecionaItemAuto { get; set; }

        /// <summary>
        /// Defaults to false unless set.
        /// </summary>
        public bool MesaCancelada { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="token">Token with which the request to the Web API has been accepted</param>
        /// <returns>The new instance of Movimento Response WS </returns>
        public MovimentoResponseWs(Guid token)
        {         
            // Empty instances are created before the token is set, so both objects exist even when
            // the request yields no data.
            Movimento = new Movimento();  
            Movimento_Produto = new Movimento_Produto(); 
            Token = token;            
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="token">Token with which the request to the Web API has been accepted</param>
        /// <param name="error">Error description if some exception occurred trying to respond the request</param>  
        /// <returns>The new instance of Movimento Response WS </returns>
        public MovimentoResponseWs(Guid token, string error)
        {            
            // The error response still holds empty Movimento and Movimento_Produto objects,
            // keeping the same shape as a success.
            Movimento = new Movimento();
            Movimento_Produto = new Movimento_Produto(); 
            Token = token;
            Error = error;
        }
    }
}
