/*
 * Appends the five credential fields of a token request to a request URI as query parameters, in
 * the order client_id, grant_type, client_secret, username, password.
 */
using ApiIfood.Requests;
using System.Text;

namespace ApiIfood.Providers.Parameters
{
    public class TokenProviderParameter
    {
        public static void addTokenParameters(StringBuilder requestUri, ModelBaseIfood entity)
        {

            // The as cast gives null for any entity that is not a TokenRequest, and the first
            // field read below then throws NullReferenceException, so callers must pass a
            // TokenRequest.
            TokenRequest tokenRequest = entity as TokenRequest;

            API.addUriQueryParameter(requestUri, "client_id"    , tokenRequest.client_id    );
            API.addUriQueryParameter(requestUri, "grant_type"   , tokenRequest.grant_type   );
            API.addUriQueryParameter(requestUri, "client_secret", tokenRequest.client_secret);
            API.addUriQueryParameter(requestUri, "username"     , tokenRequest.username     );
            API.addUriQueryParameter(requestUri, "password"     , tokenRequest.password     );

        }
    }
}
