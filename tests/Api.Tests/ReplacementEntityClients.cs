/*
 * Implements the partial step that the static constructor calls. It points the NuvemShop, iFood
 * and Mercos clients at the local server and gives them the credentials their replacements were
 * created with. The token endpoint path is appended to the server URL, while the NuvemShop API URL
 * drops its trailing slash.
 */
namespace Api.Tests
{
    public static partial class Replacement
    {
        static partial void pointEntityClients()
        {
            ApiNuvemShop.Model.ModelBaseNuvemShop.CLIENT_ID = ApiNuvemShopClientId;
            ApiNuvemShop.Model.ModelBaseNuvemShop.CLIENT_SECRET = NuvemShop.ClientSecret;
            ApiNuvemShop.Model.ModelBaseNuvemShop.URL = Server.Url(NuvemShop) + "apps/authorize/token";
            ApiNuvemShop.Api.URL = Server.Url(NuvemShop).TrimEnd('/');
            ApiIfood.API.URL = Server.Url(Ifood);
            ApiMercos.Api.URL_PRODUCAO = ApiMercos.Api.URL_SANDBOX = Server.Url(Mercos);
            ApiMercos.Api.APPLICATION_TOKEN = Mercos.ApplicationToken;
        }
    }
}
