/*
 * Client call to the LoginDroidWS startLogin operation. The builder and a LoginRequest go through
 * addRequestParameters before request returns a LoginResponseDroid.
 */
using ApiDroid.Requests;
using ApiDroid.Responses;
using System.Text;

namespace ApiDroid.Providers
{
    public class LoginProvider : Api
    {
        #region Constructor
        public LoginProvider() : base() { }
        #endregion

        #region Public Methods
        public LoginResponseDroid startLogin(LoginRequest obj)
        {
            StringBuilder requestUri = new StringBuilder(Api.URL + "/LoginDroidWS.svc/startLogin");

            addRequestParameters(requestUri, RequestType.START_LOGIN, obj);

            return request<LoginResponseDroid>(requestUri);
        }
        #endregion
    }
}
