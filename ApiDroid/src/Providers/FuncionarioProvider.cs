/*
 * Client call to the FuncionarioWS listGarcom operation; note that the path is singular while the
 * method name is plural. The builder and request go through addRequestParameters, and the result
 * comes back as a FuncionarioResponseDroid.
 */
using ApiDroid.Requests;
using ApiDroid.Responses;
using System.Text;

namespace ApiDroid.Providers
{
    public class FuncionarioProvider : Api
    {
        #region Constructor
        public FuncionarioProvider() : base() { }
        #endregion

        #region Public Methods
        public FuncionarioResponseDroid listGarcons(FuncionarioRequest obj)
        {
            StringBuilder requestUri = new StringBuilder(Api.URL + "/FuncionarioWS.svc/listGarcom");

            addRequestParameters(requestUri, RequestType.LIST_GARCONS, obj);

            return request<FuncionarioResponseDroid>(requestUri);
        }
        #endregion
    }
}
