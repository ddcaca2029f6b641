using Entity;
using System.Collections.Generic;
using System;

namespace ApiWs.Responses
{
    /// <summary>
    /// API WS response for Login
    /// </summary>    
    public class LoginResponseWs : BaseResponseWS
    {
        /// <summary>
        /// The request's response data
        /// </summary>
        public List<Filial> Filial { get; set; }
        /// <summary>
        /// Public field rather than a property; the JSON serializer still includes it.
        /// </summary>
        public Funcionario Funcionario;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="token">Token with which the request to the Web API has been accepted</param>
        /// <returns>The new instance of Login Response WS </returns>
        public LoginResponseWs(Guid token)
        {
            // Funcionario and Filial are filled with empty instances, so consumers can read them
            // without null checks.
            Token = token;
            Funcionario = new Funcionario();
            Filial = new List<Filial>();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="token">Token with which the request to the Web API has been accepted</param>
        /// <param name="error">Error description if some exception occurred trying to respond the request</param>  
        /// <returns>The new instance of Login Response WS </returns>
        public LoginResponseWs(Guid token, string error)
        {
            // Even on error, empty Funcionario and Filial objects are returned, so the response
            // shape matches the success case.
            Token = token;
            Error = error;
            Funcionario = new Funcionario();
            Filial = new List<Filial>();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="error">Error description if some exception occurred trying to respond the request</param>  
        /// <returns>The new instance of Login Response WS </returns>
        public LoginResponseWs(string error)
        {
            // This overload leaves Token as Guid.Empty, for failures where no request token is
            // available.
            Error = error;
            Funcionario = new Funcionario();
            Filial = new List<Filial>();
        }
    }
}
