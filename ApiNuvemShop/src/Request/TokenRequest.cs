/*
 * Body posted to exchange an authorization code for a token. The constructor that takes a code
 * copies the client credentials from ModelBaseNuvemShop's static fields.
 */
using Newtonsoft.Json;

namespace ApiNuvemShop.Request
{
    public class TokenRequest : Model.ModelBaseNuvemShop
    {
        [JsonProperty("client_id")]
        public string ClienteId { get; set; }

        [JsonProperty("client_secret")]
        public string ClientSecret { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("grant_type")]
        public static string GrantType { get { return "authorization_code"; } }

        public TokenRequest()
        {

        }
        /// <summary>
        /// Credentials are copied once, so later changes to CLIENT_ID or CLIENT_SECRET do not reach
        /// a request already built.
        /// </summary>
        public TokenRequest(string code)
        {
            ClienteId = ApiNuvemShop.Model.ModelBaseNuvemShop.CLIENT_ID;
            ClientSecret = ApiNuvemShop.Model.ModelBaseNuvemShop.CLIENT_SECRET;
            Code = code;
        }
    }
}
