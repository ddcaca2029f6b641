using Entity;
using System.Collections.Generic;
using System;

namespace ApiWs.Responses
{
    /// <summary>
    /// API WS response for Funcionario
    /// </summary>    
    public class FuncionarioResponseWs : BaseResponseWS   
    {
        /// <summary>
        /// The request's response data
        /// </summary>
        public List<Funcionario> Funcionarios;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="token">Token with which the request to the Web API has been accepted</param>
        /// <returns>The new instance of Funcionario Response WS </returns>
        public FuncionarioResponseWs(Guid token)
        {           
            // Funcionarios is not initialized here, so it stays null until assigned; callers must
            // create the list before adding to it.
            Token = token;         
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="token">Token with which the request to the Web API has been accepted</param>
        /// <param name="error">Error description if some exception occurred trying to respond the request</param>  
        /// <returns>The new instance of Funcionario Response WS </returns>
        public FuncionarioResponseWs(Guid token, string error)
        {            
            // In the error case Funcionarios also stays null, unlike the other responses, which
            // return an empty list.
            Token = token;
            Error = error;
        }
    }
}
