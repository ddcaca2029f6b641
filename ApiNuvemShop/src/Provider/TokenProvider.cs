/*
 * Exchanges an authorization code for an access token by posting a TokenRequest to TOKEN_URI, with
 * no user id in the path.
 */
using ApiNuvemShop.Request;
using ApiNuvemShop.Response;
using System.Text;

namespace ApiNuvemShop.Provider
{
    public class TokenProvider : Api
    {
        public TokenResponse generateAccessToken(TokenRequest token)
        {
            StringBuilder uri = new StringBuilder(TOKEN_URI);

            return requestPost<TokenResponse, TokenRequest>(uri, token);
        }
    }
}
