using System;
using System.Collections.Generic;
using Entity;

namespace ApiWs.Responses
{
    /// <summary>
    /// API WS response for Classificacao Mercadologica
    /// </summary>    
    public class ClassificacaoMercadologicaResponseWs : BaseResponseWS
    {   
        /// <summary>
        /// The request's response data
        /// </summary>        
        public List<Classificacao_MercadologicaWrapper> Wrapper;

        /// <summary>
        /// The request's response data
        /// </summary>
        public Classificacao_Mercadologica ClassificacaoMercadologica;
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="token">Token with which the request to the Web API has been accepted</param>
        /// <returns>The new instance of Classificacao Mercadologica Response WS </returns>
        public ClassificacaoMercadologicaResponseWs(Guid token)
        {
            // Only Wrapper is initialized; ClassificacaoMercadologica stays null until set, so a
            // single-item result and a list result can be told apart by which is filled.
            Wrapper = new List<Classificacao_MercadologicaWrapper>();
            Token = token;            
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="token">Token with which the request to the Web API has been accepted</param>
        /// <param name="error">Error description if some exception occurred trying to respond the request</param>  
        /// <returns>The new instance of Classificacao Mercadologica Response WS </returns>
        public ClassificacaoMercadologicaResponseWs(Guid token, string error)
        {
            // In the error case ClassificacaoMercadologica is also left null, while Wrapper is an
            // empty list, so readers must null-check the single item but not the list.
            Wrapper = new List<Classificacao_MercadologicaWrapper>();
            Token = token;
            Error = error;
        }
    }
}
