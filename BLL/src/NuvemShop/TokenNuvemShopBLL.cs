/*
 * Exchanges a NuvemShop authorization code for an access token and saves the response through
 * Bridge_ConfigBLL.
 */
using ApiNuvemShop.Provider;
using ApiNuvemShop.Request;
using BLL.Configs;

namespace BLL.NuvemShop
{
    public class TokenNuvemShopBLL
    {
        public static void generateAccessToken(string authorizationCode)
        {
            var response = (new TokenProvider()).generateAccessToken(new TokenRequest(authorizationCode));
            Bridge_ConfigBLL.saveAuthorizationDataNuvemShop(response);
        }
    }
}
