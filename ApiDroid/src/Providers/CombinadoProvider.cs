/*
 * Client call that lists a product's combinados. It appends the CombinadoWS operation to Api.URL,
 * runs the builder and request through addRequestParameters, and returns request's result as a
 * CombinadoResponseDroid.
 */
using ApiDroid.Requests;
using ApiDroid.Responses;
using System.Text;

namespace ApiDroid.Providers
{
    public class CombinadoProvider : Api
    {
        #region Constructor
        public CombinadoProvider() : base() { }
        #endregion

        #region Public Methods
        public CombinadoResponseDroid listCombinadosByProduto(CombinadoRequest combinadoRequest)
        {
            StringBuilder requestUri = new StringBuilder(Api.URL + "/CombinadoWS.svc/listCombinadosByProduto");

            addRequestParameters(requestUri, RequestType.ListCombinadosByProduto, combinadoRequest);

            return request<CombinadoResponseDroid>(requestUri);
        }
        #endregion
    }
}
