/*
 * Client call for a product's adicionais. It appends the AdicionalWS operation to Api.URL and
 * hands that builder, with the request, to addRequestParameters. It then returns request's result
 * as an AdicionalResponseDroid.
 */
using ApiDroid.Requests;
using ApiDroid.Responses;
using System.Text;

namespace ApiDroid.Providers
{
    public class AdicionalProvider : Api
    {
        #region Constructor
        public AdicionalProvider() : base() { }
        #endregion

        #region Public Methods
        public AdicionalResponseDroid listAdicionaisByProduto(AdicionalRequest obj)
        {
            StringBuilder requestUri = new StringBuilder(Api.URL + "/AdicionalWS.svc/listAdicionaisByProduto");

            addRequestParameters(requestUri, RequestType.LIST_ADICIONAIS_BY_PRODUTO, obj);

            return request<AdicionalResponseDroid>(requestUri);
        }
        #endregion
    }
}
