/*
 * Declares one WCF operation, called by HTTP GET and answered as JSON, that lists the adicionais
 * of the product given by codProduto.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using ConstantManager.Requests.Ws;

namespace WS
{
    [ServiceContract]
    public interface IAdicionalWS
    {
        [OperationContract]
        [WebGet(UriTemplate = AdicionalWsRequestConstant.ListAdicionaisByProdutoUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string listAdicionaisByProduto(string token, string droidVersion, string codProduto);
    }
}
