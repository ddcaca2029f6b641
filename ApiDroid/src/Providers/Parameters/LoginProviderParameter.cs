using ApiDroid.Providers;
using ApiDroid.Requests;
using System.Text;

namespace ApiDroid.Providers.Parameters
{
    /// <summary>
    /// Classe que gera os parâmetros da requisição de login
    /// </summary> 
    public class LoginProviderParameter
    {

        /// <summary>
        /// Adiciona à URI da requisição de login o ide e a senha
        /// </summary> 
        public static void addStartLoginParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            // The entity must be a LoginRequest. Senha is passed without ToString, so a null value
            // reaches addUriParameter as is.
            LoginRequest obj = (entity as LoginRequest);
            Api.addUriParameter(requestUri, "ide", obj.Ide.ToString());
            Api.addUriParameter(requestUri, "senha", obj.Senha);
        }

    }
}
