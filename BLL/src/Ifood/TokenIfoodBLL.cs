/*
 * Gets a new access token only when the shared connection's current token is not valid. The token
 * and its lifetime are stored on the shared connection and copied to IfoodBLL.oauthToken.
 */
using ApiIfood;
using ApiIfood.Providers;
using ApiIfood.Responses;
using Entity;
using System;
using Util.Extensions;

namespace BLL.Ifood
{
    public class TokenIfoodBLL
    {
        public static void generateAuthToken()
        {
            IfoodBLL.insertLog("> Autenticando com o servidor do IFood...", true);

            if (!ConnectionIfoodCore.get.isValidToken)
            {
                // The time is taken before the request, so the expiry counts from before the call.
                // For example, 12:00:00 with expires_in 3600 gives 13:00:00.
                DateTime dateTimeNow = DateTime.Now;

                TokenResponse tokenResponse = new TokenProvider().postCredencias(new ApiIfood.Requests.TokenRequest().createRequest());

                // An empty token leaves the session unchanged and raises no error.
                if (tokenResponse.access_token.isNotEmpty())
                {
                    ConnectionIfoodCore.get.SessionToken = IfoodBLL.oauthToken = tokenResponse.access_token;
                    ConnectionIfoodCore.get.SessionLifetime = dateTimeNow.AddSeconds((double)tokenResponse.expires_in);
                }
            }
        }
    }
}
